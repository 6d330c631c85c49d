/*
 * Keeps a RectTransform's size, scale and anchored position in step with the screen through a
 * coroutine that runs once per frame while the component is enabled. Awake caches the
 * RectTransform and OnEnable starts the loop. Each pass applies up to three independent updates,
 * chosen by the serialized flags.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class fcScreenSizeChange : MonoBehaviour
{
	// 다이렉트로 크기를 적용한다.
	[SerializeField]
	bool _isStretchSize = false;

	// 비율으로 크기를 변경한다.
	[SerializeField]
	bool _isUpdateScale=false;

	// 해상도에 따른 위치를 변경한다.
	[SerializeField]
	bool _isUpdatePosition=false;

	// Screen의 Height값이 특정값 이하일 경우에 minHeight값을 기준으로 State Scale이 설정되도록 한다.
	// 0 이하일 경우에는 Screen의 Height에 맞게 변경 되도록 한다.
	RectTransform _rectTransform = null;
	[SerializeField]
	float _minHeight = 360;
	/// <summary>
	/// Upper clamp for activeHeight; a value of 0 or less turns this bound off.
	/// </summary>
	[SerializeField]
	float _maxHeignt = 1920;

	// 해상도에 따른 위치 값이 먹기 위해서는 _isUpdateScale 값이 true 가 되어야 한다.
	[SerializeField]
	Vector2 _landscapeSize = new Vector2(1280, 720);
	[SerializeField]
	Vector2 _portraitSize = new Vector2(720, 1280);

	/// <summary>
	/// Base anchored offset, multiplied each frame by the current local scale when
	/// _isUpdatePosition is set.
	/// </summary>
	[SerializeField]
	Vector2 _scalePosition = Vector2.zero;
	Vector2 _screenSize = Vector2.zero;

	Vector3 _anchorPosition = Vector3.zero;       
	Vector3 _localScale = Vector3.one;

	public bool isStretchSize {
		get {
			return _isStretchSize;
		} set {
			_isStretchSize = value;
		}
	}

	public bool isUpdateScale {
		get {
			return _isUpdateScale;
		} set {
			_isUpdateScale = value;
		}
	}

	public bool isUpdatePosition {
		get {
			return _isUpdatePosition;
		} set {
			_isUpdatePosition = value;
		}
	}

	public float minHeight {
		get {
			return _minHeight;
		} set {
			_minHeight = value;
		}
	}

	public float maxHeight {
		get {
			return _maxHeignt;
		} set {
			_maxHeignt = value;
		}
	}

	/// <summary>
	/// Awake runs before OnEnable, so _rectTransform is assigned before the coroutine first reads
	/// it.
	/// </summary>
	void Awake() {
		_rectTransform = gameObject.GetComponent<RectTransform> ();
		_localScale = _rectTransform.localScale;
		_anchorPosition = _rectTransform.anchoredPosition3D;
	}

	/// <summary>
	/// Screen height clamped to the min and max bounds, each ignored when 0 or less; a 300-pixel
	/// screen with _minHeight 360 gives 360.
	/// </summary>
	float activeHeight
	{
		get {
			float height = Screen.height;
			if ( _minHeight > 0f && height < _minHeight ) {
				height = _minHeight;
			} else if ( _maxHeignt > 0f && height > _maxHeignt ) {
				height = _maxHeignt;
			}
			return height;
		}
	}

	void OnEnable()
	{
		StartCoroutine ("_UpdateSize");
	}

	IEnumerator _UpdateSize()
	{
		// Size 값 갱신.
		while ( true )
		{
			// Stretch takes priority over orientation; otherwise the fixed portrait or landscape
			// size is used, and each size is written only when it differs from the current one.
			if ( _isStretchSize ) {
				_screenSize.x = Screen.width;
				_screenSize.y = Screen.height;
				if ( _rectTransform.sizeDelta != _screenSize ) {
					_rectTransform.sizeDelta = _screenSize;
				}
			} else if ( fcUIUtil.IsScreenOrientationVertical() ) {
				if ( _rectTransform.sizeDelta != _portraitSize ) {
					_rectTransform.sizeDelta = _portraitSize;
				}
			} else {
				if ( _rectTransform.sizeDelta != _landscapeSize ) {
					_rectTransform.sizeDelta = _landscapeSize;
				}
			}

			if ( _isUpdateScale ) {               
				// With a clamped height of 1080, every axis becomes 2/1080, about 0.00185.
				_localScale.x = _localScale.y = _localScale.z = 2.0f / activeHeight;
				if ( _rectTransform.localScale != _localScale ) {
					_rectTransform.localScale = _localScale;
				}
			}

			if ( _isUpdatePosition ) {
				// Reads the scale already on the transform, so a scale written just above takes
				// effect in the same pass; z is kept as it is.
				_anchorPosition.x = _scalePosition.x * _rectTransform.localScale.x;
				_anchorPosition.y = _scalePosition.y * _rectTransform.localScale.y;
				_anchorPosition.z = _rectTransform.anchoredPosition3D.z;
				if ( _rectTransform.anchoredPosition3D != _anchorPosition ) {
					_rectTransform.anchoredPosition3D = _anchorPosition;
				}
			}
			
			yield return new WaitForEndOfFrame();
		}
	}
}

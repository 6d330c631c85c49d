/*
 * Fades a UI object by the on-screen distance between itself and a configured world point. While
 * the component is enabled, _UpdateAlpha runs every 0.1 seconds. It projects the object's position
 * through the root Canvas's worldCamera and gets a rate from _ComputeAlphaRate. It writes that
 * rate to a CanvasGroup on this object, or, when _isAllowAllGraphic is false, to a CanvasGroup on
 * the target graphic's object. Missing CanvasGroups are added on demand.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_GraphicAlpha : MonoBehaviour 
{
	[SerializeField] private Graphic _targetGraphic = null;
	[SerializeField] private float _minimumDistance = 0f;
	[SerializeField] private float _alphaDistance = 0f;
	[SerializeField] private CanvasGroup _canvasGroup = null;

	[SerializeField] private bool _isAllowAllGraphic = true;
	[SerializeField] private Vector3 _screenPosition = Vector3.zero;
    
	public Vector3 _currentScreenPosition = Vector3.zero;
	
	public bool isAllowAllGraphic
	{
		get {return _isAllowAllGraphic;}
		set	{_isAllowAllGraphic = value;}
	}
	public Graphic targetGraphic
	{
		get {return _targetGraphic;}
		set {_targetGraphic = value;}
	}
	public Vector3 screenPosition
	{
		get {return _screenPosition;}
		set {_screenPosition = value;}
	}
	public float minimumDistance
	{
		get {return _minimumDistance;}
		set {_minimumDistance = value;}
	}
	public float alphaDistance
	{
		get {return _alphaDistance;}
		set {_alphaDistance = value;}
	}
	public CanvasGroup canvasGroup
	{
		// Finds or adds the CanvasGroup lazily and caches it for later calls.
		get
		{
			if(_canvasGroup == null)
			{
				_canvasGroup = gameObject.GetComponent<CanvasGroup>();
				if(_canvasGroup == null)
				{
					_canvasGroup = gameObject.AddComponent<CanvasGroup>();
				}
			}
			return _canvasGroup;
		}
	}

	void _UpdateAlpha()
	{
		// The root object must hold a Canvas with a worldCamera. The stored result is the point
		// _ComputeAlphaRate measures from.
		_currentScreenPosition = gameObject.transform.root.GetComponent<Canvas>().worldCamera.WorldToScreenPoint(gameObject.transform.position);
		if(_isAllowAllGraphic)
		{
			float alphaRate = _ComputeAlphaRate();
			if(canvasGroup.alpha != alphaRate)
			{
				canvasGroup.alpha = alphaRate;
			}
		}
		else
		{
			if(_targetGraphic != null)
			{
				CanvasGroup targetCanvasGroup = _targetGraphic.gameObject.GetComponent<CanvasGroup>();
				if(targetCanvasGroup == null)
				{
					targetCanvasGroup = _targetGraphic.gameObject.AddComponent<CanvasGroup>();
				}
				
				float alphaRate = _ComputeAlphaRate();			
				if(targetCanvasGroup.alpha != alphaRate)
				{
					targetCanvasGroup.alpha = alphaRate;
				}
			}			
		}
	}

	float _ComputeAlphaRate()
	{
		Camera mainCamera = gameObject.transform.root.GetComponent<Canvas>().worldCamera;
		// _screenPosition is treated as a world point and projected again on every call, so camera
		// movement is followed.
		Vector3 specificScreenPosition = mainCamera.WorldToScreenPoint(_screenPosition);
		
		float distance = Vector3.Distance(_currentScreenPosition, specificScreenPosition);

		float alphaRate = 0f;
		if(distance <= _minimumDistance)
		{
			alphaRate = 1.0f;
		}
		else
		{
			// This is a linear fade past the minimum. With a minimum of 50, an alphaDistance of
			// 100 and a distance of 100, the rate is (100-50)/100 = 0.5. Any distance of 150 or
			// more clamps to 0.
			alphaRate = Mathf.Max(0f, (_alphaDistance - (distance - _minimumDistance)) / _alphaDistance);
		}
		return alphaRate;
	}

	void OnEnable() 
	{
		// The IsInvoking check keeps repeated enables from stacking several timers.
		if(!IsInvoking("_UpdateAlpha"))
			InvokeRepeating("_UpdateAlpha", 0f, 0.1f);
	}
	
	void OnDisable()
	{
		CancelInvoke("_UpdateAlpha");
	}
	
}

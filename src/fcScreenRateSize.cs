using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Scales this object's transform to fit the screen. Instances register themselves in a static list
/// so UpdateSize can be re-run on all of them after the screen changes.
/// </summary>
public class fcScreenRateSize : MonoBehaviour
{
	// 디버그용 내용 출력
	public Text _debugText;
	// 최소 크기 비율/ 0일경우 무시
	public float _minimumScale = 0;
	// 최대 크기 비율/ 0일경우 무시
	public float _maximumScale = 0;
	// 크기 변경되지 않도록.
	public bool _isDisableResize = false;
	// 세로 모드일때 고정되도록할 픽셀 폭 설정
	public int _fixedPortraitWidth=0;
	// 세로 모드일때 여백 설정
	public int _fixedPortraitMarginPixel=0;
	// 세로 모드인 경우 세로 상태일때 폭을 기준으로 고정적으로 보인다. 
	public bool _isFixedPortraitWidthScale=false;
	// 화면 비율 상관 없이 최대 폭과 높이에 따라 비율에 맞게 유연하게 대응할 수 있도록.. 기준 크기는 standardWidth, standardHeight
	// 16대 9 같이 특정 화면 비율 기준으로 최대 폭과 높이에 대응해 나가야 할때 사용할 값
	public bool _isFlexibleResize = false;
	// 설정한 기준 해상도 비율대로 fit 되도록 조정 하는 기능. 최대 해상도에 가득 차지는 않지만 비율은 유지되도록.
	public bool _isFixedAspectResize = false;
	public int _standardWidth = 720;
	public int _standardHeight = 1280;
	// 화면이 세로인 경우 또는 가로인 경우에 기준 해상도 크기가 자동으로 바뀐다.
	public bool _isAutoSwapStandardSize = false;

	Vector3 _originalScale = Vector3.zero;
	Vector3 _updateScale = new Vector3();

	bool _isInitializeStart = false;
	public Vector3 OriginalScale
	{
		set{ _originalScale = value;}
	}

	public bool isInitializeStart
	{
		get{ return _isInitializeStart;}
		set{ _isInitializeStart = value;}
	}
	
	/// <summary>
	/// Holds every live instance from Awake until OnDestroy, including disabled ones; UpdateSize
	/// returns early for those.
	/// </summary>
	static List<fcScreenRateSize>_lstUpdateObject = new List<fcScreenRateSize>();
	static public List<fcScreenRateSize> lstUpdateObject
	{
		get { return _lstUpdateObject; }
	}

	void Awake()
	{
		_lstUpdateObject.Add( this );
	}
	
	void OnDestroy()
	{
			
		_lstUpdateObject.Remove( this );
	}
	
	void Start()
	{
		// Only after this flag is set will UpdateSize do anything, so calls made before Start are
		// ignored.
		_isInitializeStart = true;
		_originalScale = gameObject.transform.localScale;
		// A zero scale would make every computed scale zero, so it falls back to one.
		if ( _originalScale == Vector3.zero )
		{
			_originalScale = new Vector3( 1,1,1);
		}
		_updateScale =_originalScale;
		UpdateSize();
	}
	// size 변경

	public void UpdateSize()
	{
		// Does nothing before Start has recorded the original scale, or while the component is
		// disabled.
		if ( _isInitializeStart ==false  || enabled == false)
			return;
		
		float rate=1;
		Vector3 rateAll = Vector3.zero;
		
		bool bIsScreenOrientationVertical = fcUIUtil.IsScreenOrientationVertical();
		// 세로 모드인 경우 세로 상태일때 폭을 기준으로 고정적으로 보인다. 
		if (_isFixedPortraitWidthScale && bIsScreenOrientationVertical)
		{
			// 고정 폭 값이 0 보다 작거나 0 이면 기본 
			if ( _fixedPortraitWidth <= 0 )
			{
				rate = 1;
			}
			else
			{
				// Example: a 1080 pixel wide screen with a 40 pixel margin and a fixed width of
				// 520 gives a rate of 2.
				rate = (float)(Screen.width-_fixedPortraitMarginPixel) / (float)_fixedPortraitWidth;
			}
		}
		else if (_isFixedAspectResize)
		{
			// Takes the smaller ratio so the whole standard area fits. A 1080x1920 screen with a
			// 720x1280 standard gives min(1.5, 1.5) = 1.5.
			float fitScale = Mathf.Min((float)Screen.width / (float)standardWidth, (float)Screen.height / (float)standardHeight );
			rateAll.Set( fitScale, fitScale, fitScale );
		}
		else if ( _isFlexibleResize)
		{
			// 최대폭과 최대 높이를 가진 상태로 스케일 조정한다. 
			rateAll.Set( Screen.width / (float)standardWidth , Screen.height / (float)standardHeight, 1.0f);
			if ( _minimumScale != 0 )
			{
				rateAll.Set( Mathf.Max(_minimumScale, rateAll.x) , Mathf.Max(_minimumScale, rateAll.y) , 1.0f);
			}
			if ( _maximumScale != 0 )
			{
				rateAll.Set( Mathf.Min(_maximumScale, rateAll.x) , Mathf.Min(_maximumScale, rateAll.y) , 1.0f);
			}
		}
		else
		{

			// This path ignores standardWidth and standardHeight. The reference size is fixed
			// here.
			rate = fcUIUtil.ComputeScreenRate(1280f,720f);
			
			// 최대 비율에는 한계를 둔다.
			if ( _maximumScale != 0 )
			{
				rate = Mathf.Min( rate, _maximumScale );
			}
			
			if ( _debugText != null )
			{
				float standardViewRate = Mathf.Sqrt(Mathf.Pow(standardWidth,2) + Mathf.Pow(standardHeight,2));
				float screenViewRate = Mathf.Sqrt(Mathf.Pow(Screen.width,2) + Mathf.Pow(Screen.height,2));
				_debugText.text ="StandardViewRate("+ standardViewRate.ToString()+"), ScreenViewRate("+screenViewRate.ToString()+")\n";
			}
		}

		if ( _isDisableResize == false )
		{
			if (_isFixedPortraitWidthScale && bIsScreenOrientationVertical)
			{
				_updateScale = _originalScale*rate;
			}
			else if (_isFixedAspectResize)
			{
				_updateScale = _originalScale*rateAll.x;
			}
			else if ( _isFlexibleResize)
			{
				// This replaces the scale outright rather than multiplying the original scale, so
				// the original scale is dropped in flexible mode.
				_updateScale = rateAll;
			}
			else
			{
				_updateScale = _originalScale*rate;
			}
			
			gameObject.transform.localScale = _updateScale;
		}	
		if ( _debugText != null )
		{
			_debugText.text +="ScreenSize(" +Screen.width.ToString() + ", " + Screen.height.ToString()+")";
			_debugText.text +="\n";
			_debugText.text +="UpdateScreenRate(" + rate.ToString() +")";
		}
	}

	public int standardWidth
	{
		get
		{
			if ( _isAutoSwapStandardSize == false )
				return _standardWidth;
			// In portrait the configured width and height swap, so the longer side always lines up
			// with the screen's longer side.
			return fcUIUtil.IsScreenOrientationVertical() ? _standardHeight : _standardWidth;
		}
	}

	public int standardHeight
	{
		get
		{
			if ( _isAutoSwapStandardSize == false )
				return _standardHeight;
			return fcUIUtil.IsScreenOrientationVertical()?_standardWidth:_standardHeight;
		}
	}
}

/*
 * Shows a horizontal or a vertical view object to match the screen orientation. Start hides both,
 * and when exactly one is assigned, that one is shown for good and never swapped. A poll every
 * half second then either broadcasts UpdateChangeViewOnEnable once to that single view, or swaps
 * the two views when the orientation changes.
 */
using UnityEngine;

public class fcScreenUIViewChange : MonoBehaviour {
	// 가로 뷰이미지 표시
	public GameObject _horizontalViewObject;
	// 세로 뷰
	public GameObject _verticalViewObject;

	GameObject _currentViewObject=null;
	bool _isFirstViewChange = false;
	
	void Start () 
	{
		if ( _horizontalViewObject != null )
		{
			_horizontalViewObject.SetActive( false );
		}
		if ( _verticalViewObject != null )
		{
			_verticalViewObject.SetActive( false );
		}
		
		if ( (_horizontalViewObject != null) != (_verticalViewObject != null) )
		{
			if ( _horizontalViewObject != null )
			{
				_horizontalViewObject.SetActive( true );
				_currentViewObject = _horizontalViewObject;
			}
			else
			{
				_verticalViewObject.SetActive( true );
				_currentViewObject = _verticalViewObject;
			}
		}
		// There is no initial delay, so the first check runs right after Start, and that is when
		// paired views get their first shown object.
		InvokeRepeating("_UpdateShowObject", 0.0f, 0.5f);
	}
	
	// 보일 오브젝트 화면 갱신 
	void _UpdateShowObject()
	{
		if(!gameObject.activeInHierarchy)
		{
			return;
		}

		if ( (_horizontalViewObject != null) != (_verticalViewObject != null) )
		{
			// 하나의 오브젝트만 설정되어 있을때는 실행시에만 뷰가 변경된다.
			if ( _currentViewObject != null && _isFirstViewChange == false )
			{
				_isFirstViewChange = true;
				_currentViewObject.BroadcastMessage("UpdateChangeViewOnEnable",SendMessageOptions.DontRequireReceiver); 
			}
			
			return;
		}
		
		
		if ( fcUIUtil.IsScreenOrientationVertical() )
		{
			// Switching only when the target is inactive makes the swap and the broadcast happen
			// once per orientation change rather than on every poll.
			if ( _verticalViewObject.activeInHierarchy == false )
			{
				
				_verticalViewObject.SetActive( true );
				_horizontalViewObject.SetActive( false );
				_currentViewObject = _verticalViewObject;
				_currentViewObject.BroadcastMessage("UpdateChangeViewOnEnable",SendMessageOptions.DontRequireReceiver); 
			}
		}
		else
		{
			if ( _horizontalViewObject.activeInHierarchy == false )
			{
				_horizontalViewObject.SetActive( true );
				_verticalViewObject.SetActive( false );
				_currentViewObject = _horizontalViewObject;
				_currentViewObject.BroadcastMessage("UpdateChangeViewOnEnable",SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

/*
 * Extends Unity's ScrollRect with a click event, a drag lock, drag event hooks and vertical scroll
 * helpers. Once a drag travels at least 20 units, it is classified a single time: if a parent
 * scroll is set and the movement is mostly horizontal, the drag events go to the parent instead of
 * scrolling this view. A coroutine started in OnEnable keeps the normalized scroll rate in step
 * with the content offset. After SetAutoScrollRate or SetFocusChildObject, it eases that rate
 * toward a target. The UpdateContentObjectSize overloads grow the content to fit its children or
 * grid cells while keeping the current offset.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

public class fcUI_ScrollRect : ScrollRect, IPointerClickHandler{
	
	// 되도록이면 InitComponent에서 할당해서 사용하자
	// 두번클릭하다 버그나기 쉽다
	protected fcUI_Scroll _parentScrollRect = null;//상위 top스크롤
	/// <summary>
	/// Set once per drag when the 20-unit threshold is crossed and cleared only in OnBeginDrag, so
	/// OnEndDrag, OnInitializePotentialDrag and OnScroll still see the last drag's direction.
	/// </summary>
	protected bool _isFixedDragScrollHorizontal = false;//인터페이스 잡기
	/// <summary>
	/// True from the threshold crossing until OnEndDrag; while it is set, OnPointerClick raises no
	/// click.
	/// </summary>
	protected bool _isDragged = false;//인터페이스 잡기
	
	//Click
	private UnityEvent _onClickListener = new UnityEvent();
	
	//Lock
	protected bool _isLockDragging = false;

	//Scroll
	[SerializeField] protected float _autoScrollSpeedRate = 1.0f;
	[SerializeField] protected Vector2 _defaultContentSize = Vector2.zero;
	/// <summary>
	/// Normalized vertical position from 0 to 1, refreshed by the coroutine as contentScroll
	/// divided by contentScrollSize.
	/// </summary>
	protected float _scrollRate = 0.0f;
	/// <summary>
	/// Asks the coroutine to ease _scrollRate toward _autoScrollRate; it is cleared on arrival, by
	/// an immediate SetAutoScrollRate, or when a drag begins.
	/// </summary>
	protected bool _isAutoScrollRate = false;
	protected float _autoScrollRate = 0.0f;
	
	//Margine, Height
	[SerializeField] protected float _contentMarginHeight = 0.0f;
	
	//LateUpdate
	bool _isUpdateLate = false;

	fcUI_ScrollRectDragEvent _listenerBeginDrag = new fcUI_ScrollRectDragEvent();
	fcUI_ScrollRectDragEvent _listenerOnDrag = new fcUI_ScrollRectDragEvent();
	fcUI_ScrollRectDragEvent _listenerEndDrag = new fcUI_ScrollRectDragEvent();
	fcUI_ScrollRectDragEvent _listenerLateUpdate = new fcUI_ScrollRectDragEvent();
	protected RectTransform _rectTransform = null;
	#region Info

	//TopScrollRectSet
	public fcUI_Scroll parentScrollRect{
		set{ _parentScrollRect = value; }
	}

	//LockSet
	public bool IsLockDragging { get { return _isLockDragging; } set { _isLockDragging = value; } }
	public UnityEvent onClickListener { get { return _onClickListener; } }

	//Accseers;
	public bool isAutoScrollRate { get{ return _isAutoScrollRate; } }

	public float autoScrollSpeedRate { get{ return(_autoScrollSpeedRate); } set{ _autoScrollSpeedRate = value; } }

	public Vector2 defaultContentSize {
		get{ return(_defaultContentSize); }
		set{ _defaultContentSize = value; }
	}

	//Height
	public float contentMarginHeight{
		get{ return(_contentMarginHeight); }
		set{ _contentMarginHeight = value; }
	}

	/// <summary>
	/// 기본 컴포넌트
	/// </summary>
	public RectTransform rectTransformBase{
		get{
			// Fetched once and cached; Unity's null check refetches it if the cached component was
			// destroyed.
			if(!_rectTransform) _rectTransform = GetComponent<RectTransform>();
			return(_rectTransform);
		}
	}

	//Scroll
	public float contentScroll{
		get{ return(null == content ? 0.0f : content.anchoredPosition3D.y); }
		set{
			if(content){
				// 임시방편. 비율로 들어온 경우는 예외 처리
				if(value > 0.0f){
					// Positive offsets are capped only when the content is no taller than this
					// rect, and then max_value is 0: content 300 high in a 400-high rect turns 50
					// into 0, while taller content is not capped here.
					if(content.sizeDelta.y <= rectTransformBase.sizeDelta.y){
						float max_value = Mathf.Max(0.0f, content.sizeDelta.y - rectTransformBase.sizeDelta.y);
						value = Mathf.Min(value, max_value);
					}
				}
				content.anchoredPosition3D = new Vector3(content.anchoredPosition3D.x, value, content.anchoredPosition3D.z);
			}
		}
	}

	//Scroll
	public virtual float contentScrollRate{
		get{ return(_scrollRate); }
		set{
			_scrollRate = value;
			if(content){
				// Without content the rate is stored unclamped; with content it is clamped and
				// turned into an offset, e.g. rate 0.5 with scroll size 600 sets contentScroll to
				// 300.
				_scrollRate = Mathf.Clamp(_scrollRate, 0.0f, 1.0f);
				contentScroll = contentScrollSize * _scrollRate;
			}
		}
	}

	public float contentScrollSize{
		get{
			if(null == content )
				return(0.0f);
			// With a viewport the range is content height minus viewport height, floored at 0;
			// without one it uses this rect, but content that fits returns its full height instead
			// of 0.
			if( viewport != null )
				return(Mathf.Max(0.0f, content.sizeDelta.y - viewport.sizeDelta.y));
			else if( content.sizeDelta.y > rectTransformBase.sizeDelta.y )
				return(Mathf.Max(content.sizeDelta.y  - rectTransformBase.sizeDelta.y, 0.0f));
			else
				return(content.sizeDelta.y );
		}
	}

	public fcUI_ScrollRectDragEvent listenerBeginDrag { get { return _listenerBeginDrag;	} }
	public fcUI_ScrollRectDragEvent listenerOnDrag { get { return _listenerOnDrag;	} }
	public fcUI_ScrollRectDragEvent listenerEndDrag { get { return _listenerEndDrag; } }
	public fcUI_ScrollRectDragEvent listenerLateUpdate { get { return _listenerLateUpdate; } }

	#endregion

	#region 消滅

	protected override void OnDestroy()
	{	
		base.OnDestroy();
		// Drops every listener added through the public event properties.
		_onClickListener.RemoveAllListeners();
		_listenerBeginDrag.RemoveAllListeners();
		_listenerOnDrag.RemoveAllListeners();
		_listenerEndDrag.RemoveAllListeners();
		_listenerLateUpdate.RemoveAllListeners();
	}
	#endregion

	#region 情報更新

	// scroll rate 
	protected virtual System.Collections.IEnumerator _ComputeContenScrollRate(){
		while(true){
			if(_isAutoScrollRate){
				// At exactly 1 the rate is re-derived from the content's anchored y over the
				// content-minus-rect range, so easing starts from the real position.
				if(_scrollRate == 1.0f){
					if(content.sizeDelta.y > rectTransformBase.sizeDelta.y){
						_scrollRate = Mathf.Min(1.0f, content.anchoredPosition.y / (content.sizeDelta.y  - rectTransformBase.sizeDelta.y));
					}
				}
				
				if(_scrollRate != _autoScrollRate){
					// Each frame covers a fraction speed times max(5*dt, gap*dt) of the gap: speed
					// 1, dt 0.016, going 0 to 1 gives max(0.08, 0.016) = 0.08, so the rate becomes
					// 0.08. Easing ends once the gap measured before the step is under 0.001.
					float minusRate = Mathf.Abs(_scrollRate - _autoScrollRate);
					//100% 문제 떄문인지, deltaTime에 소수가 좀 많다. 증감 가속도를 보정해주자
					contentScrollRate = Mathf.Lerp(_scrollRate, _autoScrollRate, (_autoScrollSpeedRate) * Mathf.Max(5.0f * Time.deltaTime, minusRate * Time.deltaTime));
					//완료 기준치를 조절해주자
					if(minusRate < 0.001f) _isAutoScrollRate = false;
				}
				else{
					_isAutoScrollRate = false;
				}

				// The rate is read back from the real offset after each step, so clamping or
				// dragging is reflected; a zero range forces 0 instead of dividing by zero.
				if(contentScrollSize == 0.0f){
					_scrollRate = 0.0f;
				}
				else{
					_scrollRate = Mathf.Abs(contentScroll) / contentScrollSize;
				}
				yield return null;
			}
			else{
				if(contentScrollSize == 0.0f){
					_scrollRate = 0.0f;
				}
				else{
					_scrollRate = Mathf.Abs(contentScroll) / contentScrollSize;
				}
				yield return new WaitForEndOfFrame(); // 최대한 한 프레임 지나고 계산하자. 슬롯에서 우리의 값을 참조해서 계산하는 경우가 많다
			}
		}
	}

	/// <summary>
	/// Autoes the scroll process.
	/// </summary>
	/// <param name="scrollRate">Scroll rate.</param>
	/// <param name="isImmediately">If set to<c>true</c> is immediately.</param>
	public virtual void SetAutoScrollRate(float scrollRate, bool isImmediately = false){
		// Immediate calls stop any easing and jump through contentScrollRate; otherwise only the
		// target is stored and the coroutine moves toward it.
		scrollRate = Mathf.Clamp(scrollRate, 0.0f, 1.0f);
		
		_isAutoScrollRate = !isImmediately;
		if(isImmediately){
			contentScrollRate = scrollRate;
		}
		else{
			_autoScrollRate = scrollRate;
		}
	}

	/// <summary>
	/// Sets the focus child object.
	/// </summary>
	/// <param name="childObject">Child object.</param>
	/// <param name="isImmediately">If set to<c>true</c> is immediately.</param>
	public virtual void SetFocusChildObject(GameObject childObject, bool isImmediately = false){
		GameObject focusChild = childObject;
		if(!focusChild) return;
		
		RectTransform rectTransform_FocusChild = focusChild.transform as RectTransform;
		float computeY = fcUIUtil.ComputeRealLocalPositionRecursively(rectTransform_FocusChild, content).y;
		// Turns the child's top edge into a downward distance from the content top, matching
		// contentScroll: local y -250, height 100, pivot y 0.5 gives top 200 and bottom 300.
		float localPositionY_FocusChildTop = computeY * -1.0f - (1.0f - rectTransform_FocusChild.pivot.y) * rectTransform_FocusChild.rect.height;
		float localPositionY_FocusChildBottom = localPositionY_FocusChildTop + rectTransform_FocusChild.rect.height;
		
		// A child above the visible area is aligned to the top; one whose bottom passes offset
		// plus this rect's height is aligned to the bottom (offset 0, height 400, bottom 500
		// targets 100 over the scroll size); a visible child changes nothing.
		if(contentScroll > localPositionY_FocusChildTop){
			SetAutoScrollRate(localPositionY_FocusChildTop / contentScrollSize, isImmediately);
		}
		else if(contentScroll + rectTransformBase.rect.height < localPositionY_FocusChildBottom){
			SetAutoScrollRate((localPositionY_FocusChildBottom - rectTransformBase.rect.height) / contentScrollSize, isImmediately);
		}
	}

	#endregion

	#region Override

	public override void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
	{
		// A begin drag resets the direction and drag flags and stops auto scrolling.
		if(_isLockDragging) return;

		base.OnBeginDrag(eventData);
		
		_isFixedDragScrollHorizontal = false;
		_isDragged = false;
		
		_isAutoScrollRate = false;

		_listenerBeginDrag.Invoke(this);
	}

	public override void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
	{
		if(_isLockDragging) return;

		// Decided on the first event at least 20 units from the press point, using that event's
		// delta; without a parent the drag always stays here.
		if(!_isDragged && 20.0f <= Vector2.Distance(eventData.pressPosition, eventData.position)){
			
			if(_parentScrollRect)
				_isFixedDragScrollHorizontal = Mathf.Abs(eventData.delta.x) > Mathf.Abs(eventData.delta.y);
			else
				_isFixedDragScrollHorizontal = false;

			if(_isFixedDragScrollHorizontal && _parentScrollRect){
				// The parent's drag starts at the press point plus this event's delta, not at the
				// pointer's current position.
				eventData.position = eventData.pressPosition + eventData.delta;
				_parentScrollRect.OnBeginDrag(eventData);
			}

			_isDragged = true;
		}			
		
		// Below the threshold neither scroll moves, but OnDrag listeners still run.
		if(_isDragged){
			if(!_isFixedDragScrollHorizontal) base.OnDrag(eventData);
			else if(_parentScrollRect) _parentScrollRect.OnDrag(eventData);
		}

		_listenerOnDrag.Invoke(this);
	}

	public override void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData)
	{
		// Not gated by the lock; the end goes to whichever scroll took the drag.
		if(!_isFixedDragScrollHorizontal) base.OnEndDrag(eventData);
		else if(_parentScrollRect) _parentScrollRect.OnEndDrag(eventData);
		
		_isDragged = false;

		_listenerEndDrag.Invoke(this);
	}

	//◀OnDrag Flow
	//가로세로가 혼재된 처리: 가로 드래그로 고정된 경우 상위 스크롤로 넘긴다
	public override void OnInitializePotentialDrag(UnityEngine.EventSystems.PointerEventData eventData)
	{
		if(_isLockDragging) return;

		// This runs on press, before OnBeginDrag resets the flag, so the previous drag's direction
		// decides the target.
		if(!_isFixedDragScrollHorizontal){
			base.OnInitializePotentialDrag(eventData);
		}
		else if(_parentScrollRect){
			_parentScrollRect.OnInitializePotentialDrag(eventData);
		}
	}

	public override void OnScroll(PointerEventData data){
		if(_isLockDragging) return;

		// Wheel input is dropped while the last drag stays fixed horizontal.
		if(!_isFixedDragScrollHorizontal){
			base.OnScroll(data);
		}
	}

	public virtual void OnPointerClick(PointerEventData eventData){
		if(!_isDragged){
			onClickListener.Invoke();
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// The LateUpdate delay is scheduled only until it has completed once, so later enables run
		// LateUpdate at once.
		if(!_isUpdateLate){
			StartCoroutine(StartDelayLateUpdate());
		}
		StartCoroutine(_ComputeContenScrollRate());
	}
	#endregion

	#region public

	/// <summary>
	/// Updates the content object size. 
	/// </summary>
	public virtual void UpdateContentObjectSize(){
		// _defaultContentSize acts as a minimum. Each child needs anchored x plus half its width,
		// and minus anchored y plus height times pivot y: y -200, height 100, pivot y 1 needs 300.
		if(content == null) return;

		//기본 사이즈 쓰나.
		Vector2 sizeDelta = _defaultContentSize;
		
		//숫자가 많아지는 경우를 대비적으로 수식화
		for(int i=0; i<content.childCount ; ++i){
			RectTransform rectTransform = content.GetChild(i) as RectTransform;
			
			//기준 anchor가 다른 경우 anchoredPosition는 다르게 작동한다
			//pivot에 따라서 다르게 회귀값이 돌아가므로 처리가 달라진다
			sizeDelta.x = Mathf.Max(sizeDelta.x, rectTransform.anchoredPosition.x + rectTransform.rect.width * 0.5f);
			sizeDelta.y = Mathf.Max(sizeDelta.y, rectTransform.anchoredPosition.y*-1 + rectTransform.rect.height * rectTransform.pivot.y);
		}

		//margine 처리
		if(content.transform.childCount > 0){
			// The margin is added once, only when there is a child.
			sizeDelta.y += _contentMarginHeight;
		}

		//변경전 내용을 잠깐 보관해 놓자
		float tempContentScroll = contentScroll;
		// The old offset goes back through the contentScroll setter, which caps positive offsets
		// to 0 if the content now fits.
		content.sizeDelta = sizeDelta;
		
		//변경되면 스크롤값이 변경될수 있으니까
		contentScroll = tempContentScroll;
	}

	/// <summary>
	/// Updates the content object size.
	/// </summary>
	/// <param name="groupItem">Group item.</param>
	/// <param name="itemCount">Item count.</param>
	public virtual void UpdateContentObjectSize(fcUI_GridLayoutGroup groupItem, int itemCount, float childPivotY = 1.0f, bool isUpdateGroupItem = true){
		// Same sizing from the grid's computed positions for itemCount cells, with childPivotY in
		// place of each child's pivot; the grid's panel is then resized unless isUpdateGroupItem
		// is false.
		if(content == null) return;

		//기본 사이즈 쓰나.
		Vector2 sizeDelta = _defaultContentSize;
		
		//숫자가 많아지는 경우를 대비적으로 수식화
		for(int i=0; i<itemCount ; ++i){
			//주의 transform의 영향과 anchorposition과는 별도게임ㅅ.
			sizeDelta.x = Mathf.Max(sizeDelta.x, groupItem.GetAnchorPositionX(i) + groupItem._cellSize.x * 0.5f);
			sizeDelta.y = Mathf.Max(sizeDelta.y, groupItem.GetAnchorPositionY(i)*-1 + groupItem._cellSize.y * childPivotY); // anchoredPosition은 좌상단 기준이다
		}
		
		//margine 처리
		if(itemCount > 0){
			sizeDelta.y += _contentMarginHeight;
		}

		//변경전 내용을 잠깐 보관해 놓자
		float tempContentScroll = contentScroll;
		content.sizeDelta = sizeDelta;
		
		//변경되면 스크롤값이 변경될수 있으니까
		contentScroll = tempContentScroll;

		if(groupItem && isUpdateGroupItem){
			groupItem._UpdatePanelSize(itemCount);
		}
	}

	//(정책상) 트윈이 풀리면서 스크롤영역이 상하로 튀는듯한 행동 때문에 아예 응칠을 추가하자
	public virtual void ResetMovePosition(){
		if(content){
			// Stopping velocity first keeps inertia from moving the content after the reset; each
			// enabled axis returns to 0.
			this.StopMovement();

			if(horizontal){
				this.SetContentAnchoredPosition(new Vector2(0.0f, content.anchoredPosition.y));
			}
			if(vertical){
				this.SetContentAnchoredPosition(new Vector2(content.anchoredPosition.x, 0.0f));
			}
		}
	}
	
	#endregion
	

	IEnumerator StartDelayLateUpdate()
	{
		//update 순서가 꼬일수 있으니까..
		yield return new WaitForSeconds(0.1f);
		// Until set, LateUpdate skips the base update and the LateUpdate listeners.
		_isUpdateLate = true;
	}

	protected override void LateUpdate()
	{
		if(!_isUpdateLate){
			return;
		}

		base.LateUpdate();
		if(_listenerLateUpdate != null ){
			_listenerLateUpdate.Invoke(this);
		}
	}

	public void SetEnableDrag(bool enable)
	{
		// Disables the whole component, so LateUpdate and event callbacks stop too.
		this.enabled = enable;
	}
}

/*
 * Shows a long data list with a fixed pool of ScrollItem children that are reused as the view
 * scrolls. AddScrollItem places each new child in its grid cell and counts it, and ResetPosition
 * sorts the pool back into the order it was added and lays it out again. Each frame, Update
 * compares the parent's vertical offset with the value from the last frame. When the view has
 * moved, it rotates items from one end of _lstScrollItem to the other, places them with
 * CalcItemPosition and raises onUpdateItem with their data index. _currentItemNo tracks one past
 * the last bound data index and is capped by maxCount.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
using System.Collections.Generic;

public class fcUI_ReuseGridLayoutGroup : fcUI_GridLayoutGroup, IInfiniteScrollSetup {

    [NonSerialized]
    private List<ScrollItem> _lstScrollItem = new List<ScrollItem>();
    public List<ScrollItem> lstScrollItem { get { return _lstScrollItem; } }

    /// <summary>
    /// 스크롤이 생성되면서 어떤게 시트 데이터 인지 전달 받아야 한다.
    /// FrameUpdate() 가 호출될 때 참고하여 ScrollItem 의 데이터가 변경이 되어야 한다.
    /// index: 시트 데이터의 index 값.
    /// T: 현재 스크롤 배치되는 ScrollItem
    /// </summary>
    [Serializable]
    public class OnItemPositionChange : UnityEvent<int, ScrollItem>
    {
    }

    /// <summary>
    /// Listeners receive the data index and the item being rebound to it. Awake adds OnUpdateItem,
    /// and OnDestroy removes every listener.
    /// </summary>
    public fcUI_ReuseGridLayoutGroup.OnItemPositionChange onUpdateItem = new fcUI_ReuseGridLayoutGroup.OnItemPositionChange();

    /// <summary>
    /// Reused scratch offset. It is only rewritten when _constrainCount &gt; 0, so otherwise it
    /// keeps its previous value.
    /// </summary>
    protected Vector3 itemPos = Vector3.zero;

    protected RectTransform _scrollRectTransform;
    /// <summary>
    /// Found lazily on first read, which requires an fcUI_ScrollRect among the parents.
    /// </summary>
    public RectTransform scrollRectTransform {
        get {
            if (_scrollRectTransform == null) {
                fcUI_ScrollRect scrollRect = GetComponentInParent<fcUI_ScrollRect>();
                _scrollRectTransform = scrollRect.rectTransformBase;
            }
            return _scrollRectTransform;
        }
    }

    private RectTransform _parentRectTrasnform;
    /// <summary>
    /// Negated y of the parent's anchoredPosition, so the value falls below zero as content is
    /// pulled up. For example, a parent y of 250 reads as -250.
    /// </summary>
    private float anchoredPosition {
        get {
            if (_parentRectTrasnform == null) {
                _parentRectTrasnform = transform.parent.GetComponent<RectTransform>();
            }

            return -_parentRectTrasnform.anchoredPosition.y;
        }
    }
    /// <summary>
    /// Offset at the last recycle, computed as -(row of the top data index) × item height. Update
    /// subtracts it so its thresholds are measured from the last rotation.
    /// </summary>
    private float _diffPreFramePosition;
    /// <summary>
    /// Height of the tallest child, with spacing added in AddScrollItem and ResetPosition. Update
    /// adds it to the offset as a one-row margin.
    /// </summary>
    protected float _diffEndCreateItemPosition;
    private int _currentItemNo;
    // 현재 스크롤 상의 데이터의 index. 일반적으로는 갱신되는 UIGrid 의 데이터 개수.
    protected int currentItemNo {
        set {
            _currentItemNo = value;
        }
        get {
            return _currentItemNo;
        }
    }

    private float _gapValue;
    public float gapValue {
        get {
            // The read value adds contentTransform's current y to the stored gap, so it changes
            // whenever that transform moves.
            return _gapValue + contentTransform.anchoredPosition.y;
        }
        set {
            _gapValue = value;
        }
    }

    private int _maxCount;
    public int maxCount {
        get { return _maxCount; }
        set {
            _maxCount = value;
        }
    }
    /// <summary>
    /// Offset seen in the previous Update, used to detect the scroll direction. ResetPosition
    /// zeroes it.
    /// </summary>
    private float _moveScroll;
    public float moveScroll {
        set {
            _moveScroll = value;
        }
    }

    /// <summary>
    /// Layout element 가 row 형태로 보이는 경우에 몇개의 layout element 가 인스턴스 될 지 반환하는 프로퍼티. 이는 스크롤의 맨 위에 보이게 될 수 있는 layout element 의 개수이다.
    /// </summary>
    protected virtual int instantiateItemCount {
        get {
            // Example: a viewport height of 600 with itemScale 110 gives (int)5.45 = 5 rows, +3 =
            // 8 rows, ×3 columns = 24 items.
            return ((int)(scrollRectTransform.sizeDelta.y / itemScale) + 3) * _constrainCount;
        }
    }

    public virtual float itemScale {
        get {
            return _cellSize.y + _spacing.y;
        }
    }
    public virtual float scroolUpItemScale {
        get {
            return _cellSize.y + _spacing.y;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        // Registering here means OnUpdateItem runs for every rebind made by later scrolling.
        OnPostSetupItems();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        onUpdateItem.RemoveAllListeners();
    }

    public override void AddScrollItem(GameObject goChild){

        base.AddScrollItem(goChild);

        // The child just added is taken as the last entry of lstChildren, so its index equals the
        // number of children before it.
        int itemCount = lstChildren.Count - 1;
        RectTransform childRectTransform = lstChildren[itemCount];

        fcUIUtil.SetAnchorPreset(ref childRectTransform, fcUIUtil.AnchorType.Top_Left);
        fcUIUtil.SetLocalScale(childRectTransform, _cellSize);

        ScrollItem scrollItem = goChild.GetComponent<ScrollItem>();
        scrollItem.index = itemCount;
        scrollItem.realIndex = itemCount;
        lstScrollItem.Add(scrollItem);

        childRectTransform.anchoredPosition = CalcItemPosition(itemCount);
        // Counts one more bound data index, clamped to be at least 0.
        _currentItemNo = Mathf.Max(++_currentItemNo, 0);

        _CalcEndCreateItemPosition();
    }

    /// <summary>
    /// update ui 하면 다시 그리기 위해서.
    /// </summary>
    protected void _CalcEndCreateItemPosition() {
        // Rebuilt from every child, so a single tall cell raises the margin that Update applies.
        _diffEndCreateItemPosition = 0;

        for (int i = 0; i < lstChildren.Count ; i++) {
            if (_diffEndCreateItemPosition < Mathf.Abs(lstChildren[i].sizeDelta.y)) {
                _diffEndCreateItemPosition = Mathf.Abs(lstChildren[i].sizeDelta.y) + _spacing.y;
            }
        }
    }

    /// <summary>
    /// 아이템 갯수에 따라 스크롤 아이템 위치 및 값을 계산해서 반환.
    /// </summary>
    public virtual Vector3 CalcItemPosition(int index, bool isSetStartPosition = true) {
        // Recycling passes false so that it keeps the gap-adjusted startPosition that Update sets
        // each frame.
        if (isSetStartPosition) {
            // Centre of the first cell. Example: cell 100×80, left 10, top 5 gives (60, -45).
            // Index 5 with 2 columns and spacing 4 then adds (104, -168), giving (164, -213).
            startPosition = new Vector3(_rectOffset.left + _cellSize.x * 0.5f,
                -(_cellSize.y * 0.5f + _rectOffset.top), 0f);
        }

        if (_constrainCount > 0) {
            itemPos.Set((_cellSize.x + _spacing.x) * (index % _constrainCount), -(_cellSize.y + _spacing.y) * (int)(index / _constrainCount), 0f);
        }
        return startPosition + itemPos;
    }

    public override void DetachScrollItem(GameObject goChild){

        base.DetachScrollItem (goChild);

        // Matched by the instance id of the ScrollItem component on the detached object.
        ScrollItem removeScrollItem = _lstScrollItem.Find(child => child.GetInstanceID() == ( goChild.GetComponent<ScrollItem>()).GetInstanceID());
        _lstScrollItem.Remove(removeScrollItem);

        // Decrement clamped at 0.
        currentItemNo = Mathf.Max(--_currentItemNo, 0);

        _diffEndCreateItemPosition = 0;

        for (int i = 0; i < lstChildren.Count ; i++) {
            if (_diffEndCreateItemPosition < Mathf.Abs(lstChildren[i].sizeDelta.y)) {
                _diffEndCreateItemPosition = Mathf.Abs(lstChildren[i].sizeDelta.y);
            }
        }

    }

    public override void _UpdatePanelSize(int count){
        base._UpdatePanelSize(count);

        // Alpha is refreshed after a delay rather than during the resize itself.
        UpdateCanvasRenderAlpha();
    }
    protected void UpdateCanvasRenderAlpha(){

        // A pending refresh is stopped first, so only one runs, one second after the last resize.
        if( _updateCanvasRender != null)
            StopCoroutine(_updateCanvasRender);

        _updateCanvasRender = StartCoroutine(UpdateCanvasRenderAlpha_Co());
    }
    Coroutine _updateCanvasRender;
    System.Collections.IEnumerator UpdateCanvasRenderAlpha_Co(){

        yield return new WaitForSeconds (1);

        for (int i = 0; i < lstScrollItem.Count; i++) {
            lstScrollItem [i].UpdateCanvasRenderAlpha ();
        }

    }

    protected virtual float GetAddFramePositionValue(int index, float value){
        // Row of the index times value. Example: index 7 with 3 columns gives row 2; with value
        // -110 the result is -220.
        return (int)(index / _constrainCount) * value;
    }

    void Update()
    {
        // Recomputed every frame, before the early returns, so the next recycle places items
        // relative to the current gap.
        startPosition.Set(_rectOffset.left + _cellSize.x * 0.5f,
            -(_cellSize.y * 0.5f + _rectOffset.top) + gapValue, 0f);

        if (_lstScrollItem.Count == 0) {
            return;
        }
        
        int scrollDirection = 0;

        // scrollDirection is -1 when the view moved up since the last frame and 1 when it moved down; an
        // unchanged position leaves the frame without work.
        if (anchoredPosition != _moveScroll) {
            scrollDirection = anchoredPosition > _moveScroll ? -1 : 1;
            _moveScroll = anchoredPosition;
        }
        if (0 == scrollDirection) {

            return;
        }

        /// 한 프레임 전의 현재 스크롤 데이터 index.
        int pre_current_itemno = _currentItemNo;

        // Scrolling down: each pass moves _constrainCount items from the top to the bottom.
        // Example: itemScale 110, gap 0, margin 110 and _diffPreFramePosition 0 loop only while
        // the offset is below -220.
        if (scrollDirection > 0) {
            // 그냥 scroll 했을 때.
            while (anchoredPosition + _diffEndCreateItemPosition - _diffPreFramePosition < -itemScale + gapValue && _currentItemNo < maxCount) {
                // scroll 되면 아이템 위치 조정해서 다시 배치한다.
                _currentItemNo = GetLastIndexCurrentScroll();

                if (UpdateScrollDown(_constrainCount)) {
                    // Data index now shown in the top slot.
                    int scrollUpItemNo = Mathf.Max(_currentItemNo - lstScrollItem.Count, 0);

                    // Moves the threshold down one row per recycled row, so the next pass needs
                    // another 110 units of scroll.
                    _diffPreFramePosition = GetAddFramePositionValue(scrollUpItemNo, -itemScale);
                }
            }
        } else if (scrollDirection < 0) {
            // Data index in the top slot. Zero means the start of the list is already shown, so
            // nothing is recycled upward.
            int current_itemno = Mathf.Max(_currentItemNo - lstScrollItem.Count, 0);
        
            while (anchoredPosition + _diffEndCreateItemPosition - _diffPreFramePosition - gapValue > 0 && current_itemno > 0) {
                _currentItemNo = GetLastIndexCurrentScroll();
                current_itemno = Mathf.Max(_currentItemNo - lstScrollItem.Count, 0);

                // scroll 이 start 로 이동하면 아이템 위치 조정해서 다시 배치한다.
                if (UpdateScrollUp(ref current_itemno, GetScrollUpUpdateItemCount())) {
                    // Threshold for the new top row, using the scroll-up item height.
                    _diffPreFramePosition = GetAddFramePositionValue(current_itemno, -scroolUpItemScale);
                }
            }
        }

        // Alpha is recomputed only when the bound indices changed this frame.
        if (pre_current_itemno != _currentItemNo) {
            // 스크롤 포지션에 변화가 생겨서 인덱스가 변경됬으면 알파 다시 계산해야함.
            for (int i = 0; i < lstScrollItem.Count; i++) {
                lstScrollItem[i].UpdateCanvasRenderAlpha();
            }
        }
    }

    /// <summary>
    /// 반환값은 스크롤 아래로 내렸는지 여부.
    /// </summary>
    protected bool UpdateScrollUp(ref int current_no, int count, bool isUpdateItem = true) {

        // Moves the bottom item to the front and binds it to the index above the current top.
        // Example: pool 12 and _currentItemNo 20 drop to 19, so the moved item shows data 7. With
        // isUpdateItem false the list only rotates.
        if (count <= 0) {
            return false;
        }

        // No data lies above the pool when every bound index fits within it.
        if (_currentItemNo - _lstScrollItem.Count <= 0) {
			return false;
		}

        bool isScrollUp = false;
        for (int i = 0; i < count; i++) {
            if (current_no <= 0) {
                break;
            }

            isScrollUp = true;
            _currentItemNo--;
            current_no = Mathf.Max(_currentItemNo - lstScrollItem.Count, 0);
            ScrollItem currentScrollItem = _lstScrollItem[_lstScrollItem.Count - 1];
            _lstScrollItem.RemoveAt(_lstScrollItem.Count - 1);
            _lstScrollItem.Insert(0,currentScrollItem);

            if (isUpdateItem) {
                currentScrollItem.rectTransform.anchoredPosition = CalcItemPosition(current_no, false);

                onUpdateItem.Invoke(current_no, currentScrollItem);
            }
        }

        return isScrollUp;
    }

    protected bool UpdateScrollDown(int count, bool isUpdateItem = true) {

        if (count <= 0) {
            return false;
        }

        bool isScrollDown = false;
        for (int i = 0; i < count; i++) {
            // Stops at maxCount so no item is bound past the end of the data.
            if (_currentItemNo >= maxCount) {
                break;
            }

            isScrollDown = true;
            ScrollItem currentScrollItem = _lstScrollItem[0];
            _lstScrollItem.RemoveAt(0);
            _lstScrollItem.Add(currentScrollItem);

            // Binds the front item to the next index before incrementing. Example: _currentItemNo
            // 12 places data 12 at its cell and then becomes 13.
            currentScrollItem.rectTransform.anchoredPosition = CalcItemPosition(_currentItemNo, false);
            onUpdateItem.Invoke(_currentItemNo, currentScrollItem);

            _currentItemNo += 1;
        }

        return isScrollDown;
    }
    
    protected void InitScrollItem(int count){

        // Items whose data index is at or past the new count are hidden.
        List<ScrollItem> listScrollItem = _lstScrollItem.FindAll(item => item.index >= count);

        for (int i = 0; i < listScrollItem.Count; i++) {
            listScrollItem[i].gameObject.SetActive(false);
        }

        maxCount = count;

        int current_no = currentItemNo;
        // Rotates back up by the excess of bound indices over the new count. A count of zero or
        // less does nothing.
        UpdateScrollUp(ref current_no, current_no - maxCount);
        currentItemNo = Mathf.Min(maxCount, GetLastIndexCurrentScroll());
    }

    /// <summary>
    /// One past the highest index among active items, or 0 when none are active.
    /// </summary>
    protected int GetLastIndexCurrentScroll() {
        int index = 0;

        for (int i = 0; i < _lstScrollItem.Count; i++) {
            if (_lstScrollItem [i].IsActiveSelf) {

                index = Mathf.Max (index, _lstScrollItem [i].index + 1);
            }
        }

        return index;
    }

    private int GetScrollUpUpdateItemCount() {

        // 스크롤 맨처음 ~ 맨끝 사이의 y 위치 중 가장 큰 y 위치값.
        float diffPos = 0;
        // Finds the lowest row by the largest |y|. The number of children on it sets how many
        // items each upward step rotates. Matching is exact float equality against -diffPos.
        for (int i = 0; i < lstChildren.Count ; i++) {
            if (diffPos < Mathf.Abs(lstChildren[i].anchoredPosition.y)) {
                diffPos = Mathf.Abs(lstChildren[i].anchoredPosition.y);
            }
        }

        List<RectTransform> bottomRowChildren = lstChildren.FindAll(item => item.anchoredPosition.y == -diffPos);

        return bottomRowChildren.Count;
    }

    /// <summary>
    /// AddScrollItem 을 한 후에 scroll item 을 추가해줘야 하므로.
    /// </summary>
    public void OnPostSetupItems()
    {
        onUpdateItem.AddListener(OnUpdateItem);
    }

    public virtual void ResetPosition() {
        _diffPreFramePosition = 0;
        _moveScroll = 0;
        // Set before lstChildren is cleared, so it equals the number of children held at that
        // point.
        _currentItemNo = lstChildren.Count;

        // Sorting by realIndex restores the order from AddScrollItem before each item is
        // renumbered to its slot.
        lstScrollItem.Sort(delegate(ScrollItem x, ScrollItem y) {
            if (x.realIndex > y.realIndex) {
                return 1;
            } else if (x.realIndex < y.realIndex) {
                return -1;
            }
            return 0;
        });

        lstChildren.Clear();

        for (int i = 0; i < lstScrollItem.Count; i++) {
            lstScrollItem[i].index = i;
            lstScrollItem[i].rectTransform.anchoredPosition = CalcItemPosition(i, true);
            lstChildren.Add(lstScrollItem[i].rectTransform);
        }

        _diffEndCreateItemPosition = 0;

        for (int i = 0; i < lstChildren.Count ; i++) {
            if (_diffEndCreateItemPosition < Mathf.Abs(lstChildren[i].sizeDelta.y)) {
                _diffEndCreateItemPosition = Mathf.Abs(lstChildren[i].sizeDelta.y) + _spacing.y;
            }
        }
    }

    public virtual void OnUpdateItem(int index, ScrollItem obj)
    {
        // An item is hidden only when its index exceeds maxCount. An index equal to maxCount stays
        // active.
        bool isEnable = index > maxCount;

        obj.index = index;
        obj.SetItemActive(!isEnable);
    }
}

/*
 * Runs the scroll view for the arena opponent list. Awake finds the group item under the content,
 * and UpdateContentObjectSize stacks each player row from top to bottom and sizes the content to
 * fit. The scroll position is kept as a rate, the scroll offset divided by the scrollable size.
 * The coroutine eases that rate toward a target set by SetAutoScrollRate while _isAutoScrollRate
 * is on, and otherwise only works the rate out again from the current offset. RefreshItemList and
 * RefreshItem stop any easing before rebuilding, and RefreshItem then scrolls the refreshed row
 * into view through SetFocusChildObject.
 */
using UnityEngine;
using System.Collections;

public class fcUI_Battle_ArenaBattleScrollRect : fcUI_ScrollRect
{
    private fcUI_Battle_ArenaBattleGroupItem _arenaBattleGroupItem = null;

    /// <summary>
    /// Returns 0 until Awake has found the group item.
    /// </summary>
    public int itemCount { get { return _arenaBattleGroupItem == null ? 0 : _arenaBattleGroupItem.itemCount; } }

    public override float contentScrollRate
    {
        get
        {
            return _scrollRate;
        }
        set
        {
            _scrollRate = value;
            if (content)
            {
                // The setter writes both the stored rate and the real offset; with a scrollable
                // size of 400 and a rate of 0.25 the offset becomes 100. Without content only the
                // stored rate changes.
                contentScroll = contentScrollSize * _scrollRate;
            }
        }
    }

    protected override void Awake()
    {
        base.Awake();
        // Awake depends on a child named "ArenaBattleGroupItem" directly under the content.
        _arenaBattleGroupItem = content.Find("ArenaBattleGroupItem").GetComponent<fcUI_Battle_ArenaBattleGroupItem>();
    }

    protected override void Start()
    {
        base.Start();
        _parentScrollRect = fcUI_MainSlidePanelView.instance;
    }

    protected override IEnumerator _ComputeContenScrollRate()
    {
        while (true)
        {
            if (_isAutoScrollRate)
            {
                // 보간중이면
                if (_scrollRate != _autoScrollRate)
                {
                    // diff is the absolute gap between the current and target rates.
                    var diff = Mathf.Abs(_scrollRate - _autoScrollRate);
                    // The lerp factor is the speed rate times the larger of 5·dt and diff·dt, so
                    // each step has a floor. At 60 fps (dt about 0.0167) with diff 0.5, the max is
                    // 0.083, so with a speed rate of 1 the rate covers about 8% of the remaining
                    // gap this frame.
                    contentScrollRate = Mathf.Lerp(
                        _scrollRate,
                        _autoScrollRate,
                        _autoScrollSpeedRate * Mathf.Max((5f * Time.deltaTime), diff * Time.deltaTime));

                    // diff is measured before the step, so easing turns off on the frame after the
                    // gap is already under 0.001, leaving the rate a tiny bit short of the exact
                    // target.
                    if (diff < 0.001f)
                    {
                        _isAutoScrollRate = false;
                    }
                }
                else
                {
                    _isAutoScrollRate = false;
                }

                // 한개도 없을 때는 0으로 계산.
                if (contentScrollSize == 0)
                {
                    _scrollRate = 0;
                }
                else
                {
                    // The rate is worked out from the offset again every frame, so any change made
                    // to the offset elsewhere shows up in _scrollRate.
                    _scrollRate = contentScroll / contentScrollSize;
                }

                // While easing, the loop waits only one frame; when idle it waits for the end of
                // the frame.
                yield return null;
            }
            else
            {
                // 한개도 없을 때는 0으로 계산.
                if (contentScrollSize == 0)
                {
                    _scrollRate = 0;
                }
                else
                {
                    _scrollRate = contentScroll / contentScrollSize;
                }

                yield return new WaitForEndOfFrame();
            }
        }
    }

    // 보간 움직임 값 지정.
    public override void SetAutoScrollRate(float scrollRate, bool isImmediately = false)
    {
        // An immediate call turns easing off and jumps straight to the rate. Otherwise only the
        // target is stored, and the coroutine moves toward it on later frames.
        _isAutoScrollRate = !isImmediately;
        if (isImmediately)
        {
            contentScrollRate = scrollRate;
        }
        else
        {
            _autoScrollRate = scrollRate;
        }
    }

    #region 컨텐츠 설정
    public void RefreshItemList(bool isAttackList = true)
    {
        if (_arenaBattleGroupItem)
        {
            _arenaBattleGroupItem.SetData();
        }

        // Stops easing so the coroutine cannot pull the offset back toward an old target after the
        // list is rebuilt.
        _isAutoScrollRate = false;
        UpdateContentObjectSize(_arenaBattleGroupItem, _arenaBattleGroupItem.itemCount, 0.5f, true);
    }

    public void RefreshItem(int index, bool isEnable)
    {
        fcUI_Battle_ArenaPlayerItem item = null;
        _isAutoScrollRate = false;
        {
            if (_arenaBattleGroupItem)
            {
                item = _arenaBattleGroupItem.RefreshItem(index);
            }
        }

        // Layout runs before focusing, so the row position and the scrollable size read by
        // SetFocusChildObject already reflect the row's new height, for example after its detail
        // section opens.
        UpdateContentObjectSize();

        if (item != null)
        {
            SetFocusChildObject(item.gameObject, false);
        }
    }

    /// <summary>
    /// 컨텐츠 사이즈를 재조정한다.
    /// </summary>
    public override void UpdateContentObjectSize()
    {
        if (content == null)
        {
            return;
        }

        // Width starts from the default size and grows to the widest row. Height becomes the
        // larger of the default height and the stacked row heights.
        Vector2 newSize = _defaultContentSize;
        Vector2 tempPosition = Vector2.zero;
        Vector2 startPosition = _arenaBattleGroupItem.startPosition;

        foreach (var item in _arenaBattleGroupItem.lstArenaPlayer)
        {
            item.rectTransform.anchoredPosition = startPosition + tempPosition;
            // Each row is placed at startPosition plus the running offset, and then the offset
            // moves down by its preferred height plus vertical spacing. For example, rows of 100
            // and 180 with spacing 10 sit at y offsets 0 and -110, and the total becomes 300.
            tempPosition.y -= (item.preferredHeight + _arenaBattleGroupItem._spacing.y);
            newSize.x = Mathf.Max(newSize.x, item.preferredWidth);
        }

        newSize.y = Mathf.Max(newSize.y, Mathf.Abs(tempPosition.y));

        if (content.transform.childCount > 0)
        {
            // The bottom margin is added only when the content has children.
            newSize.y += _contentMarginHeight;
        }

        // 현재 스크롤 값을 유지시켜주자
        float oldScroll = contentScroll;

        // The offset is saved before the resize and put back afterwards, so changing sizeDelta
        // does not shift what is in view.
        content.sizeDelta = newSize;

        contentScroll = oldScroll;
        _arenaBattleGroupItem._UpdatePanelSize(_arenaBattleGroupItem.itemCount);
    }

    /// <summary>
    /// 아이템의 아래쪽을 표시하는 함수
    /// </summary>
    public override void SetFocusChildObject(GameObject childObject, bool isImmediately = false)
    {
        fcUI_Battle_ArenaPlayerItem groupItem = childObject.GetComponent<fcUI_Battle_ArenaPlayerItem>();
        if (!groupItem)
        {
            return;
        }
        // top is the row's distance down from the content top: its local y negated, minus half its
        // rect height, minus 5 units of padding. bottom adds the preferred height plus 10, which
        // is 5 units of padding on each side.
        float top = fcUIUtil.ComputeRealLocalPositionRecursively(groupItem.rectTransform, content).y * -1f - (groupItem.rectTransform.rect.height * 0.5f) - 5f;
        float bottom = top + groupItem.preferredHeight + 10f;

        // Returns before any division when there is nothing to scroll.
        if (contentScrollSize <= 0f)
        {
            return;
        }

        // If the row starts above the visible window, the view scrolls so the row's top lines up
        // with the window top.
        if (contentScroll > top)
        {
            SetAutoScrollRate(top / contentScrollSize, isImmediately);
        }
        // This check applies only when the top of the item is already in view.
        else if (contentScroll + rectTransformBase.rect.height < bottom)
        {
            // Lines the row's bottom up with the window bottom. For example, a bottom of 900, a
            // view height of 600 and a scrollable size of 1200 give a rate of 0.25.
            SetAutoScrollRate((bottom - rectTransformBase.rect.height) / contentScrollSize, isImmediately);
        }
    }
    #endregion
}

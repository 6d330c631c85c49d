/*
 * Lays out adventure stage items in a reusable scrolling grid where groups of items are separated
 * by extra vertical space. RefreshItemList stores the per-group item counts and the stage keys,
 * then fills or reuses only as many item objects as the base class instantiates. IsTab uses the
 * group counts to find the first item of each group, and CalcItemPosition and
 * GetAddFramePositionValue add or subtract the group spacing at those items. _UpdatePanelSize
 * sizes the content and this object's RectTransform, adding _groupCount times the group spacing to
 * the height. OnUpdateItem refreshes recycled items by their stored key.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_Battle_AdventureGroupItem : fcUI_ReuseGridLayoutGroup
{
    [SerializeField]
    int     _groupCount;

    [SerializeField]
    int     _groupConstrainCount;

    [SerializeField]
    float   _group_SpacingY;

    /// <summary>
    /// Prefab name loaded in RefreshItemList when new stage items are needed.
    /// </summary>
    [SerializeField]
    string  _dragItemName = "UI_AdventureStageItem";

    /// <summary>
    /// Children that carry fcUI_Battle_AdventureItem. RefreshItemList reuses them by their index.
    /// </summary>
    List<fcUI_Battle_AdventureItem> _lstDragItem = new List<fcUI_Battle_AdventureItem>();
    /// <summary>
    /// Stage key for each list position. OnUpdateItem passes it to recycled items.
    /// </summary>
    List<int> _lstItemKey = new List<int>();
    /// <summary>
    /// Item count of each group, in order. IsTab walks this list to find where each group starts.
    /// </summary>
    List<int> _lstGroupConstainCount = new List<int>();

    public int groupConstrainCount
    {
        get { return _groupConstrainCount; }
    }

    public float group_SpacingY
    {
        get { return _group_SpacingY; }
    }

    /// <summary>
    /// Children without fcUI_Battle_AdventureItem are still passed to the base class but are not
    /// tracked for reuse. Tracked children get unit scale.
    /// </summary>
    public override void AddScrollItem(GameObject goChild)
    {
        base.AddScrollItem(goChild);

        fcUI_Battle_AdventureItem com = goChild.GetComponent<fcUI_Battle_AdventureItem>();
        if (com == null) return;

        goChild.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
        _lstDragItem.Add(com);
    }

    /// <summary>
    /// Removes the child from both tracking lists by instance id, then unparents and deactivates
    /// it.
    /// </summary>
    public override void DetachScrollItem(GameObject goChild)
    {
        RectTransform rt = _lstChildren.Find((RectTransform child) => { return child.GetInstanceID() == goChild.GetComponent<RectTransform>().GetInstanceID(); });
        fcUI_Battle_AdventureItem com = _lstDragItem.Find((fcUI_Battle_AdventureItem child) => { return child.GetInstanceID() == goChild.GetComponent<fcUI_Battle_AdventureItem>().GetInstanceID(); });

        _lstDragItem.Remove(com);
        _lstChildren.Remove(rt);

        goChild.transform.SetParent(null);
        goChild.SetActive(false);
    }

    public void RefreshItemList(List<fcDataInfoStage> lstAdventure, List<int> lstGroupConstainCount, fcUI_ScrollRect sroll_rect, Vector3 tooltipPos)
	{
        GameObject goPrefab = fcResourceManager.LoadPrefab(_dragItemName);
        _lstGroupConstainCount.Clear();
        _lstGroupConstainCount.AddRange(lstGroupConstainCount);

        _lstItemKey.Clear();
        for (int i = 0; i < lstAdventure.Count; ++i)
        {
            _lstItemKey.Add(lstAdventure[i]._key);
        }

        InitScrollItem(lstAdventure.Count);

        // startIndex is the data index of the first visible item and never drops below 0. It
        // advances only when an item actually receives data.
        int startIndex = Mathf.Max(currentItemNo - lstChildren.Count, 0);
        int maxHeroCount = lstAdventure.Count > instantiateItemCount ? instantiateItemCount : lstAdventure.Count;
        for (int i = 0; i < maxHeroCount; ++i)
        {
            fcUI_Battle_AdventureItem com = null;
            // Existing items are reused by matching their index to startIndex; if none matches,
            // the slot is skipped and startIndex stays the same. Past the existing count, new
            // items are instantiated and registered.
            if (i < _lstDragItem.Count)
            {
                com = _lstDragItem.Find((item) => { return item.index == startIndex; });
            }
            else
            {
                GameObject go = GameObject.Instantiate(goPrefab);
                com = go.GetComponent<fcUI_Battle_AdventureItem>();
                com.FindCanvasRenderer();

                AddScrollItem(go);
            }

            if (com != null)
            {
                // An item beyond the end of the data is deactivated and gets no data.
                com.gameObject.SetActive(lstAdventure.Count > startIndex);
                if (com.IsActiveSelf)
                {
                    com.SetData(lstAdventure[startIndex], tooltipPos);
                    com.rectTransform.anchoredPosition = CalcItemPosition(startIndex);
                    ++startIndex;
                }
            }
        }

        _UpdatePanelSize(_lstItemKey.Count);
	}

	/// <summary>
	/// Example for the grid branch: 7 items with _constrainCount 3 give 3 rows (7 / 3 = 2, plus 1
	/// for the remainder). With fewer items than _constrainCount, one row is used and the width
	/// follows the actual child count. A non-zero _minimumSize is a lower bound on both axes.
	/// </summary>
	public override void _UpdatePanelSize(int count)
	{
        Vector2 sizeDelta = _minimumSize;
        if (count > 0 && _contentTransform.gameObject.activeSelf)
        {
            if (count >= _constrainCount)
            {
                sizeDelta.x = _spacing.x + (_cellSize.x + _spacing.x) * _constrainCount;                
                sizeDelta.y = _rectOffset.top + _rectOffset.bottom + (_cellSize.y + _spacing.y) * (((count / _constrainCount) + (count % _constrainCount != 0 ? 1 : 0)));
            }
            else
            {
                sizeDelta.x = _spacing.x + (_cellSize.x + _spacing.x) * gameObject.transform.childCount;
                sizeDelta.y = _rectOffset.top + _rectOffset.bottom + (_cellSize.y + _spacing.y) * 1;
            }

            if (_minimumSize != Vector2.zero)
            {
                sizeDelta.Set(Mathf.Max(sizeDelta.x, _minimumSize.x), Mathf.Max(sizeDelta.y, _minimumSize.y));
            }
        }

        _contentTransform.sizeDelta = sizeDelta;

        // Unless the position is fixed, the content is centred vertically, shifted down by the
        // title bar height when the title bar is active.
        if (!_isFixedPosition)
        {
            if (goTitleBar != null && goTitleBar.activeSelf)
            {
                _contentTransform.anchoredPosition3D = new Vector3(_contentTransform.anchoredPosition3D.x, -(_imgTitleBar.GetComponent<RectTransform>().sizeDelta.y + _contentTransform.sizeDelta.y * 0.5f), 0.0f);
            }
            else
            {
                _contentTransform.anchoredPosition3D = new Vector3(_contentTransform.anchoredPosition3D.x, -(_contentTransform.sizeDelta.y * 0.5f), 0.0f);
            }
        }

        _preferredHeight = 0.0f;
        _preferredWidth = 0.0f;

        if (goTitleBar != null && goTitleBar.activeSelf)
        {
            RectTransform rt = _imgTitleBar.GetComponent<RectTransform>();
            rt.sizeDelta = new Vector2(_minimumSize.x, rt.sizeDelta.y);
            _preferredHeight = Mathf.Max(rt.anchoredPosition3D.y * -1.0f + rt.sizeDelta.y, _minimumSize.y);
            _preferredWidth = Mathf.Max(_preferredWidth, rt.rect.width);

            if (_contentTransform.sizeDelta.y == 0)
            {
                _preferredHeight += _rectOffset.bottom;
            }
        }

        if (_contentTransform.sizeDelta.y > 0 && _contentTransform.gameObject.activeSelf)
        {
            _preferredWidth = Mathf.Max(_preferredWidth, _contentTransform.sizeDelta.x);

            if(_contentTransform != rectTransform)
            {
                _preferredHeight = Mathf.Max(_preferredHeight, _contentTransform.anchoredPosition3D.y * -1.0f + _contentTransform.sizeDelta.y);
            }
            else
            {
                _preferredHeight += _contentTransform.sizeDelta.y;
            }
        }

        // Each group adds its spacing once to the preferred height; for example, 2 groups with
        // spacing 20 add 40.
        if(_groupCount > 0)
        {
            _preferredHeight += _groupCount * _group_SpacingY;
        }

        rectTransform.sizeDelta = new Vector2(_preferredWidth, _preferredHeight);
        UpdateCanvasRenderAlpha();
    }

    /// <summary>
    /// Returns true when itemIndex is the first item of its group, and also for any index past the
    /// sum of the group counts. Example with counts [3, 2]: indices 0 and 3 are tabs, 1, 2 and 4
    /// are not, and 5 and above return true.
    /// </summary>
    bool IsTab(int itemIndex)
    {
        int startItemIndex = 0;
        for (int i = 0; i < _lstGroupConstainCount.Count; ++i)
        {
            int count = _lstGroupConstainCount[i];
            for(int j = 0; j < count; ++j)
            {
                if(startItemIndex == itemIndex)
                {
                    return j == 0;
                }

                ++startItemIndex;
            }
        }

        return true;
    }

    public override Vector3 CalcItemPosition(int index, bool isSetStartPosition = true)
    {
        if (isSetStartPosition)
        {
            startPosition.Set(_rectOffset.left + _cellSize.x * 0.5f, -(_cellSize.y * 0.5f + _rectOffset.top), 0.0f);
        }

        if (_constrainCount > 0)
        {
            // Grouped layout: every earlier item adds itemScale to the y offset, and each group
            // start after index 0 adds _group_SpacingY. Example with counts [3, 2], itemScale 100
            // and spacing 20: index 3 sums 100 + 100 + 120 = 320, so it sits at y -320 below the
            // start position. x still follows the column, index % _constrainCount.
            if (_groupConstrainCount > 0)
            {
                float tempInvolveGroupSpacing = 0.0f;
                for (int i = 0; i <= index; ++i)
                {
                    if (i > 0)
                    {
                        bool isTab = IsTab(i);
                        tempInvolveGroupSpacing += itemScale + (isTab ? _group_SpacingY : 0.0f);
                    }
                }
                itemPos.Set((_cellSize.x + _spacing.x) * (index % _constrainCount), -tempInvolveGroupSpacing, 0.0f);
            }
            else
            {
                // Ungrouped layout: a new row starts every _constrainCount items.
                itemPos.Set((_cellSize.x + _spacing.x) * (index % _constrainCount), -itemScale * (index / _constrainCount), 0.0f);
            }
        }

        return startPosition + itemPos;
    }

    /// <summary>
    /// Adds value for each earlier item, minus _group_SpacingY at each group start after index 0.
    /// With counts [3, 2], value 100 and spacing 20, index 3 gives 100 + 100 + 80 = 280.
    /// </summary>
    protected override float GetAddFramePositionValue(int index, float value)
    {
        float tempInvolveGroupSpacing = 0.0f;

        for (int i = 0; i <= index; ++i)
        {
            if (i > 0)
            {
                bool isTab = IsTab(i);
                tempInvolveGroupSpacing += value - (isTab ? _group_SpacingY : 0.0f);
            }
        }

        return tempInvolveGroupSpacing;
    }

	/// <summary>
	/// Sets the group count, the per-group constraint and the spacing used for sizing and
	/// positioning. It only assigns them and does not lay out existing items.
	/// </summary>
	public void SetGroupTabData(int count, int constrainCount, float spacing)
	{
		_groupCount = count;
		_groupConstrainCount = constrainCount;
		_group_SpacingY = spacing;
	}

	public override void OnUpdateItem(int index, ScrollItem obj)
	{
		base.OnUpdateItem(index, obj);

		// Recycled items receive the stage key at their index. An inactive item, or an index
		// beyond the key list, is left as the base class set it.
		if(obj.IsActiveSelf && _lstItemKey.Count > index)
		{
			obj.UpdateItem((ulong)_lstItemKey[index]);
		}
	}
}

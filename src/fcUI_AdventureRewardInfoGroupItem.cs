/*
 * Lays out a recycled vertical list of stage reward cards whose heights differ by how many reward
 * rows each stage has. RefreshList computes every card's position up front into _lstItemPos, fills
 * a pool of at most five card instances starting at the current scroll index, then sizes the
 * panel. The scroll overrides read those stored positions instead of a fixed cell pitch.
 * OnUpdateItem later rebinds a recycled card by the stage key saved in _lstStageKey, so
 * RefreshList has to run before scrolling.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class fcUI_AdventureRewardInfoGroupItem : fcUI_ReuseGridLayoutGroup
{
	[SerializeField]
	private GameObject _goTooltipAnchor = null;

	bool _IsOverItemConstraintCount = false;
	float _lastItemHeight = 0;
	/// <summary>
	/// At most five cards exist at once; cards scrolled out of view are reused for other stages.
	/// </summary>
	protected override int instantiateItemCount{ get { return 5; } }
	public override float itemScale
	{
		get
		{
			// Step size is the gap between the two stored positions just above the current index,
			// negated because y grows more negative down the list; it falls back to the base value
			// when currentItemNo is 2 or less or past the list.
			if(_lstItemPos.Count > currentItemNo && currentItemNo - 2 > 0)
				return -(_lstItemPos[currentItemNo - 1].y - _lstItemPos[currentItemNo - 2].y);

			return base.itemScale;
		}
	}

	public override float scroolUpItemScale
	{
		get
		{
			// Scrolling up uses the gap between the positions at currentItemNo+1 and
			// currentItemNo+2, or the base value when they do not exist.
			if(_lstItemPos.Count > currentItemNo + 2)
				return -(_lstItemPos[currentItemNo + 2].y - _lstItemPos[currentItemNo + 1].y);

			return base.scroolUpItemScale;
		}
	}

	protected string _dragResourceName = "UI_AdventureRewardInfoItem";
	List<fcUI_AdventureRewardInfoItem> _lstAdventureReward = new List<fcUI_AdventureRewardInfoItem>();
	List<int> _lstStageKey = new List<int>();
	List<Vector3> _lstItemPos = new List<Vector3>();
	public List<Vector3> lstItemPos{ get{ return _lstItemPos; } }

	fcUI_AdventureRewardInfoItem AddItem(GameObject goPrefab)
	{
		GameObject goReward = null;
		fcUIUtil.CreateUIInstanceObject(out goReward, goPrefab, null);
		AddScrollItem(goReward);

        goReward.transform.localScale = Vector3.one;
        
        return goReward.GetComponent<fcUI_AdventureRewardInfoItem>();
	}

	public override void AddScrollItem(GameObject goChild)
	{
		// Every card gets the shared tooltip anchor and is tracked in _lstAdventureReward before
		// the base class registers it.
		var item = goChild.GetComponent<fcUI_AdventureRewardInfoItem>();
		item.SetTooltipAnchor(_goTooltipAnchor);
		_lstAdventureReward.Add(item);
		base.AddScrollItem(goChild);
	}

    public void RefreshList(List<fcDataInfoStage> lstStage)
    {
        GameObject goPrefab = fcResourceManager.LoadPrefab(_dragResourceName, fcE_Preload_Type.None, true);
        if (goPrefab == null)
            return;

        _lstItemPos.Clear();
		_lstStageKey.Clear();

		InitScrollItem(lstStage.Count);
		// First stage to show is the current scroll index minus the pooled child count, floored at
		// 0.
		int startIndex = Mathf.Max(currentItemNo - lstChildren.Count, 0);
		int instanceCount = Mathf.Min(maxCount, instantiateItemCount);
		// The first pooled card serves as the measuring template for pivot, tab and grid sizes, so
		// one is created when the pool is empty.
		if(_lstAdventureReward.Count == 0)
		{
			AddItem(goPrefab);
        }
		
		float diffTempY = 0;        
		Vector3 offset = Vector3.zero;
            
		var firstData = _lstAdventureReward[0];
		// Places the first card's pivot inside the top and left padding; for example cell height
		// 200, pivot y 0.5 and top 10 give y = -(100 + 10) = -110.
		float sizeheight = _cellSize.y * (1 - firstData.rectTransform.pivot.y) + _rectOffset.top;
		startPosition = new Vector3(_rectOffset.left + _cellSize.x * (1 - firstData.rectTransform.pivot.x), -sizeheight, 0);
        
        for (int iStage = 0; iStage < lstStage.Count; ++iStage)
        {
            _lstStageKey.Add(lstStage[iStage]._key);
	        List<fcDataInfoReward> lstGroupReward = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(lstStage[iStage]._rewardGroupKey);
	        List<fcDataInfoReward> lstReward = new List<fcDataInfoReward>();
	        for (int i = 0; i < lstGroupReward.Count; ++i)
	        {
				// Same filter as the card's own SetData: NoGain rewards are dropped and only the
				// first jewel of each type and rarity is kept, so the measured row count matches
				// what the card shows.
				if (lstGroupReward[i]._rewardType != fcE_REWARD_TYPE.NoGain)
				{
					bool isAdd = true;
					if(lstGroupReward[i].p_is_Jewel)
						isAdd = lstReward.FindIndex(item => item._rewardType == lstGroupReward[i]._rewardType && item._itemOutputRarity == lstGroupReward[i]._itemOutputRarity) == -1;
					if(isAdd)
	            		lstReward.Add(lstGroupReward[i]);
				}
	        }

            RectTransform rtBaseItem = firstData.rectTransform;
            RectTransform rtTab = firstData.rtTab;
            GridLayoutGroup grid = firstData.grid;
			// Example: 7 rewards with constraintCount 5 give 2 rows; with cell height 100, spacing
			// 10 and tab height 50, height is 50 + 220 = 270.
			int gridLineCount = Mathf.CeilToInt((float)lstReward.Count / (float)grid.constraintCount);
			float gridSizeY = (grid.cellSize.y + grid.spacing.y) * gridLineCount;
			float height = rtTab.sizeDelta.y + gridSizeY;
			offset.Set(0, -diffTempY, 0);
			_lstItemPos.Add(startPosition + offset);
			// The next card moves down by this card's height times pivot y plus spacing and top
			// padding; with the numbers above, pivot 0.5, spacing 10 and top 5 add 135 + 10 + 5 =
			// 150.
			diffTempY += height * rtBaseItem.pivot.y + _spacing.y + _rectOffset.top;
			if(iStage == lstStage.Count - 1)		//마지막 아이템 행수 체크
			{
					// Kept for _UpdatePanelSize, which adds the last card's height below its
					// stored position.
					_IsOverItemConstraintCount = Mathf.CeilToInt((float)lstReward.Count / (float)grid.constraintCount) > 1;
					_lastItemHeight = height;
			}
	    }

		//만큼 순회해서 테이블에 셋팅
		for ( int j = 0; j < instanceCount; j++) {

            fcUI_AdventureRewardInfoItem item = null;
			if (j < _lstAdventureReward.Count)
			{
				// Reused cards are matched by the index they carry, not by their slot; if none
				// carries startIndex, the slot is skipped and startIndex does not advance.
				item = _lstAdventureReward.Find(rewardItem => rewardItem.index == startIndex);
			}
			else
			{
				item = AddItem(goPrefab);
			}
			
            if (item  != null)
            {
                // Slots past the stage count are hidden.
                item.gameObject.SetActive(maxCount > startIndex);
			
                if (item.IsActiveSelf)
                {
                    item.SetData(lstStage[startIndex]);
                    // Positions the same item found by index above.
                    item.rectTransform.anchoredPosition3D = CalcItemPosition(startIndex);
                    startIndex += 1;
                }
            }
		}
		
        _UpdatePanelSize(maxCount);

		// 아이템 생성 완료 이후에는 사전 예측 값을 빼준다.
        _diffEndCreateItemPosition = 0;
    }

	public override float GetAnchorPositionY(int count)
	{
		// Counts past the position table return 0 instead of throwing.
		if(_lstItemPos.Count <= count)
			return 0;

		return _lstItemPos[count].y;
	}
	
	public bool IsOverItemConstraintCount()
	{
		return _IsOverItemConstraintCount;
	}

	public override Vector3 CalcItemPosition(int index, bool isSetStartPosition = true)
	{
		// Positions come only from the table built in RefreshList; indexes past it give the
		// origin, and isSetStartPosition is ignored.
		if(_lstItemPos.Count <= index)
			return Vector3.zero;

		return _lstItemPos[index];
	}

    public override void _UpdatePanelSize(int count)
    {
        Vector2    psize = _minimumSize;
        
        //로직 수행
        if (count > 0 && _contentTransform.gameObject.activeSelf)
        {
            // With at least _constrainCount items, width spans that many columns and the height
            // reads the last entry of _lstItemPos.
            if (count >= _constrainCount)
            {                
                psize.x = _spacing.x + (_cellSize.x + _spacing.x) * _constrainCount;
					// Height runs to the bottom of the last stored position plus the last stage's
					// height, since item heights vary.
					psize.y = Mathf.Abs(_lstItemPos[_lstItemPos.Count - 1].y) + _lastItemHeight;
					psize.y += _rectOffset.top + _rectOffset.bottom;
            }
            else
            {
                // With fewer items than the constraint, width follows the number of child
                // transforms and height is a single cell row.
                psize.x = _spacing.x + (_cellSize.x + _spacing.x) * gameObject.transform.childCount;
                psize.y = _rectOffset.top + _rectOffset.bottom + (_cellSize.y  + _spacing.y);
            }
            
            // A non-zero minimum size acts as a floor on both axes.
            if(_minimumSize != Vector2.zero)
                psize.Set(Mathf.Max(psize.x, _minimumSize.x), Mathf.Max(psize.y, _minimumSize.y));
        }

        _contentTransform.sizeDelta = psize;

        // Unless the position is fixed, the content is centred half its height below the title
        // bar, or below the top when no title bar is shown.
        if (_isFixedPosition == false)
        {
            if(goTitleBar != null && goTitleBar.activeSelf)
                _contentTransform.anchoredPosition3D = new Vector3(_contentTransform.anchoredPosition3D.x, -(_imgTitleBar.GetComponent<RectTransform>().sizeDelta.y + _contentTransform.sizeDelta.y * 0.5f), 0);
            else
                _contentTransform.anchoredPosition3D = new Vector3(_contentTransform.anchoredPosition3D.x, -(_contentTransform.sizeDelta.y * 0.5f), 0);
        }

        _preferredHeight = 0;
        _preferredWidth  = 0;

        if(goTitleBar != null && goTitleBar.activeSelf)
        {
            RectTransform rt = _imgTitleBar.GetComponent<RectTransform>();
            rt.sizeDelta = new Vector2(_minimumSize.x, rt.sizeDelta.y);
            // Preferred height starts at the title bar's bottom edge, at least the minimum height;
            // bottom padding is added when the content has no height.
            _preferredHeight = Mathf.Max(rt.anchoredPosition3D.y * -1 + rt.sizeDelta.y, _minimumSize.y);

            _preferredWidth = Mathf.Max(_preferredWidth, rt.rect.width);

            if(_contentTransform.sizeDelta.y == 0)
                _preferredHeight += _rectOffset.bottom;
        }

        if (_contentTransform.sizeDelta.y > 0 && _contentTransform.gameObject.activeSelf)
        {
            _preferredWidth  = Mathf.Max(_preferredWidth, _contentTransform.sizeDelta.x);

            // When the content is a separate child, its bottom edge sets the height; when it is
            // this transform, its height is added to the title bar height.
            if(_contentTransform != rectTransform)
                _preferredHeight = Mathf.Max(_preferredHeight, _contentTransform.anchoredPosition3D.y * -1 + _contentTransform.sizeDelta.y);
            else
                _preferredHeight += _contentTransform.sizeDelta.y;
        }

        rectTransform.sizeDelta = new Vector2(_preferredWidth, _preferredHeight);
    }

    public override void OnUpdateItem(int index, ScrollItem obj)
    {
        base.OnUpdateItem(index, obj);

		// Recycled cards rebuild themselves from the saved stage key; inactive cards and indexes
		// past the saved keys are left as they are.
		if (obj.IsActiveSelf && _lstStageKey.Count > index)
        {
            obj.UpdateItem((ulong)_lstStageKey[index]);
        }
    }
}

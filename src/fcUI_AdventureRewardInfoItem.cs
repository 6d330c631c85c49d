/*
 * Shows one stage's reward card: a title plus a grid of reward icons drawn from the stage's reward
 * group. SetData filters the rewards, reuses or creates icon items under the grid, then resizes
 * the grid and the card so their height matches the row count the list group measured.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class fcUI_AdventureRewardInfoItem : ScrollItem
{
	GameObject _goTooltipAnchor = null;
	[SerializeField]
	RectTransform _rtTab = null;
	[SerializeField]
	RectTransform _rtGrid = null;
	GridLayoutGroup _grid = null;
	public RectTransform rtTab{ get { return _rtTab; } }
	public RectTransform rtGrid{ get { return _rtGrid; } }
	public GridLayoutGroup grid { get { return _grid; } }

	[SerializeField]
	Text _txtTitle = null;

	List<fcUI_RewardCommonItem> _lstItem = new List<fcUI_RewardCommonItem>();

	protected override void _OnAwake()
	{
		base._OnAwake ();
		// Cached here because UpdateSize and IsOverItemConstraintCount divide by its
		// constraintCount.
		_grid = _rtGrid.GetComponent<GridLayoutGroup> ();
	}
    
	public void SetTooltipAnchor(GameObject goTooltip)
	{
		_goTooltipAnchor = goTooltip;
	}

	public void SetData(fcDataInfoStage stageData)
	{
		if (_txtTitle)
			_txtTitle.text = stageData._stageName;
		
		GameObject goRewardItemPrefab = fcResourceManager.LoadPrefab(AssetName.Prefab.REWARD_COMMON_ITEM, fcE_Preload_Type.None, true);
		if (goRewardItemPrefab == null)
			return;
		List<fcDataInfoReward> lstGroupReward = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(stageData._rewardGroupKey);
		List<fcDataInfoReward> lstReward = new List<fcDataInfoReward> ();
		for (int i = 0; i < lstGroupReward.Count; ++i)
		{
			// NoGain rewards are dropped; jewels are shown once per type and rarity, keeping the
			// first one met.
			if (lstGroupReward[i]._rewardType != fcE_REWARD_TYPE.NoGain)
			{
				bool isAdd = true;
				if(lstGroupReward[i].p_is_Jewel)
					isAdd = lstReward.FindIndex(item => item._rewardType == lstGroupReward[i]._rewardType && item._itemOutputRarity == lstGroupReward[i]._itemOutputRarity) == -1;
				if(isAdd)
					lstReward.Add(lstGroupReward[i]);
			}
		}
			
		if (lstReward != null)
		{
			// When the pool is larger than needed, every icon is hidden first and the loop below
			// reactivates only as many as there are rewards.
			if(_lstItem.Count > lstReward.Count)
			{
				for(int i = 0; i < _lstItem.Count; ++i)
				{
					fcUIUtil.SetActive(_lstItem[i], false);
				}
			}

			int rewardIdx = 0;
			for (int i = 0; i < lstReward.Count; ++i)
			{
				fcUI_RewardCommonItem rewardItem = null;
				// Pooled icons are reused in order; new ones are parented to the grid so its
				// layout places them.
				if (i < _lstItem.Count)
				{
					rewardItem = _lstItem[rewardIdx];
				}
				else
				{
					GameObject goReward = null;
					fcUIUtil.CreateUIInstanceObject(out goReward, goRewardItemPrefab, _rtGrid.gameObject);
					rewardItem = goReward.GetComponent<fcUI_RewardCommonItem>();
					AddItem (rewardItem);
				}
				
				if( rewardItem != null )
				{
					rewardItem.gameObject.SetActive(lstReward.Count > rewardIdx);
					
					if ( rewardItem.IsActiveSelf )
					{
						rewardItem.SetData_RewardData(lstReward[rewardIdx], false);
						++rewardIdx;
					}
				}
			}
		}

		UpdateSize ();
	}

	void UpdateSize()
	{
		var lstActive = _lstItem.FindAll (item => item.IsActiveSelf);
		// Rows round up, e.g. 6 icons with 5 per row give 2 rows; card height is tab height plus
		// rows times cell height plus spacing, matching the group's measurement.
		int gridLineCount = Mathf.CeilToInt((float)lstActive.Count / (float)_grid.constraintCount);
		
		if (_rtGrid) 
		{
			_rtGrid.sizeDelta = new Vector2(_rtGrid.sizeDelta.x, (_grid.cellSize.y + _grid.spacing.y) * gridLineCount);
		}

		if (rectTransform)
		{
			rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, _rtTab.sizeDelta.y + _rtGrid.sizeDelta.y);
		}
	}

	void AddItem(fcUI_RewardCommonItem item)
	{
		item.rectTransform.localScale = Vector3.one;
		item.AttachToolTip();
		// The tooltip is placed 400 units above the icon.
		item.SetPosTooltipPos(Vector3.up * 400);
		_lstItem.Add(item);
	}

	public bool IsOverItemConstraintCount()
	{
		// Counts every pooled icon, hidden ones included.
		return Mathf.CeilToInt((float)_lstItem.Count / (float)_grid.constraintCount) > 1;
	}
	
	public override void UpdateItem(ulong key)
	{
		// Called when a card is recycled; the key is a stage key saved by the list group.
		var stageData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>((int)key, fcE_DATAINFO_TYPE.Stage);
		SetData(stageData);
	}
}

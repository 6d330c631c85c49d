/*
 * Lists a guild reward table in a scroll view, using the notorious boss table or the guild battle
 * table as chosen by the value passed on open. Each listing clears the scroll content, sets the
 * title, builds one row per table entry and resizes the content. Any other value closes the popup
 * at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_GuildRewardListPopup : fcUI_PopupBase
{
	[SerializeField]
	private fcUIButton _coverX;
	[SerializeField]
	private fcUIButton _X_button;

	[SerializeField]
	private Text _titleText;
	[SerializeField]
	private RectTransform _rewardScroll;
	[SerializeField]
	private fcUI_ScrollRect _rewardScrollRect;

	public override fcE_UI_Type p_ui_type
	{
		get { return fcE_UI_Type.Popup_Hero_Lobby_Guild_RewardList; }
	}

	protected override void OnAwake()
	{
		base.OnAwake();

		_coverX.onClick.AddListener(_CloseWindow);
		_X_button.onClick.AddListener(_CloseWindow);
	}

	/// <summary>
	/// Rebuilds the rows for the notorious boss table, where each entry's index sets its crown and
	/// background.
	/// </summary>
	private void _OpenNotoriusBossReward()
	{
		fcUIUtil.DestroyChildren(_rewardScroll.transform);

		_titleText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_RewardListTitle_Notorious");

		GameObject item_Prefab = fcResourceManager.LoadPrefab("UI_GuildRewardListItem");

		// Row order follows the enumeration order of the dictionary's values.
		Dictionary<int, fcDataInfoBase> dicInfo = fcSingleton<fcDataManager>.Instance.GetDataInfoList(fcE_DATAINFO_TYPE.NotoriousBossReward);
		int cnt = 0;
		foreach (fcDataInfoBase valueData in dicInfo.Values)
		{
			fcDataInfoNotoriousBossReward data = valueData as fcDataInfoNotoriousBossReward;

			GameObject obj = null;
			fcUIUtil.CreateUIInstanceObject(out obj, item_Prefab, _rewardScroll.gameObject, "RewardItem_" + cnt.ToString());

			fcUI_GuildRewardListItem item = obj.GetComponent<fcUI_GuildRewardListItem>();
			if (item != null)
			{
				// The index gives crowns to the first three rows and a background to even rows,
				// such as rows 0, 2 and 4.
				item.SetData(data, cnt, (cnt % 2) == 0);
			}

			++cnt;
		}

		// Content height is recomputed after all rows exist, and then the scroll position is
		// reset.
		fcUIUtil.ResizeVerticalScroll(_rewardScroll, 6.0f);
		_rewardScrollRect.contentScrollRate = 0;
	}

	/// <summary>
	/// Same build as _OpenNotoriusBossReward, but with the guild battle table and title.
	/// </summary>
	private void _OpenGuildBattleSeasonReward()
	{
		fcUIUtil.DestroyChildren(_rewardScroll.transform);

		_titleText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_RewardListTitle_GuildBattle");

		GameObject item_Prefab = fcResourceManager.LoadPrefab("UI_GuildRewardListItem");

		Dictionary<int, fcDataInfoBase> dicInfo = fcSingleton<fcDataManager>.Instance.GetDataInfoList(fcE_DATAINFO_TYPE.GuildBattleReward);
		int cnt = 0;
		foreach (fcDataInfoBase valueData in dicInfo.Values)
		{
			fcDataInfoGuildBattleReward data = valueData as fcDataInfoGuildBattleReward;

			GameObject obj = null;
			fcUIUtil.CreateUIInstanceObject(out obj, item_Prefab, _rewardScroll.gameObject, "RewardItem_" + cnt.ToString());

			fcUI_GuildRewardListItem item = obj.GetComponent<fcUI_GuildRewardListItem>();
			if (item != null)
			{
				item.SetData(data, cnt, (cnt % 2) == 0);
			}

			++cnt;
		}

		fcUIUtil.ResizeVerticalScroll(_rewardScroll, 6.0f);
		_rewardScrollRect.contentScrollRate = 0;
	}

	protected override void _OpenUI(object param = null)
	{
		base._OpenUI(param);

		// param must be a boxed fcE_DATAINFO_TYPE, because unboxing null or another type throws.
		fcE_DATAINFO_TYPE rewardType = (fcE_DATAINFO_TYPE)param;
		if (rewardType == fcE_DATAINFO_TYPE.NotoriousBossReward)
		{
			_OpenNotoriusBossReward();
		}
		else if (rewardType == fcE_DATAINFO_TYPE.GuildBattleReward)
		{
			_OpenGuildBattleSeasonReward();
		}
		else
		{
			// An unknown table type closes the popup and skips the scroll reset.
			_CloseWindow();
			return;
		}
		_rewardScrollRect.contentScrollRate = 0;
	}

	protected override void _CloseWindow()
	{
		base._CloseWindow();
	}
}

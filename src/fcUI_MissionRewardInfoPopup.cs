/*
 * Popup that lists region rewards per level. Opening it with an fcDataInfoRegionReward collects
 * one reward group key per level and hands that list, together with the tooltip layer's position,
 * to the reward scroll rect. Starting a drag on the list or closing the popup closes the player
 * tooltip.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class fcUI_MissionRewardInfoPopup : fcUI_PopupBase
{
	[SerializeField] private Text					_title;
	[SerializeField] private fcUIButton				_btn_cover_background;
	[SerializeField] private fcUIButton				_btn_close;
	[SerializeField] private Text					_btn_close_text;
	[SerializeField] private GameObject				_goToolTipLayer;
	[SerializeField] private fcUI_StageRewardScrollRect	_scrollRect;

	//-------------------------------------------------------------------------------------------------------
	override public fcE_UI_Type	p_ui_type
	{
		get { return fcE_UI_Type.Popup_Mission_Minimap_RegionRewardInfo; }
	}

	//-------------------------------------------------------------------------------------------------------
	protected override void OnAwake()
	{
		// Any drag that starts on the reward list closes an open tooltip.
		if (_scrollRect)
		{
			_scrollRect.listenerBeginDrag.AddListener(_OnHandleBeginDrag);
		}

		if (_btn_cover_background != null)
		{
			_btn_cover_background.onClick.AddListener(_CloseWindow);
		}

		if (_btn_close != null)
		{
			_btn_close.onClick.AddListener(_CloseWindow);
		}

		if (_btn_close_text != null)
		{
			_btn_close_text.text = fcSingleton<fcGameText>.Instance.GetText("GT_OK");
		}

		if (_title != null)
		{
			_title.text = fcSingleton<fcGameText>.Instance.GetText("UI_RegionRewardInfo");
		}
	}

	//-------------------------------------------------------------------------------------------------------
	protected override void _OpenUI(object param = null)
	{
		base._OpenUI(param);

		// A missing or wrong-typed param stops after the base open, which leaves the scroll rect's
		// previous list in place.
		fcDataInfoRegionReward region_reward_info = param as fcDataInfoRegionReward;
		if (region_reward_info == null)
		{
			return;
		}

		if(_scrollRect)
		{
			List<int> reward_group_key_list = new List<int>();

			// Levels start at 1 and continue until the goal point lookup returns 0. For example,
			// nonzero goals for levels 1 to 3 and 0 for level 4 give three keys in level order.
			int check_level = 1;
			while (true)
			{
				int goal_point = fcSingleton<fcDataManager>.Instance._other_data.GetRegionRewardGoalPoint(check_level);
				if(goal_point == 0)
				{
					break;
				}

				int reward_group_key = region_reward_info.GetRewardGroupKeyFromLevel(check_level);
				reward_group_key_list.Add(reward_group_key);
				check_level++;
			}

			_scrollRect.SetTooltipPos(_goToolTipLayer.transform.localPosition);
			_scrollRect.SetRewardGroupKeyList(reward_group_key_list);
		}
	}

	protected override void _CloseWindow()
	{
		base._CloseWindow();
		if (_scrollRect)
		{
			_scrollRect.SetAutoScrollRate(0);
		}
		fcUI_PlayerTooltip.p_instance.CloseTooltip(true);
	}

	private void _OnHandleBeginDrag(fcUI_ScrollRect scrollRect)
	{
		fcUI_PlayerTooltip.p_instance.CloseTooltip(false);
	}
}

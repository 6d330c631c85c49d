/*
 * Opening with a boxed int group key loads that group's story steps. It shows the title and the
 * progress as the reached step over the last step's number, and rebuilds one row per step from a
 * hidden template. A row counts as cleared when its step is at or below the player's reached step.
 * Only uncleared rows show a start button, which sends the start request for that story's key.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A hero's story book (Popup_Hero_Lobby_StoryBook_Mission, opened with the story's group key): its
/// steps, cleared up to the step the player's story has reached, each with the heroes it needs and
/// its battle (StartHeroStoryReq).
/// </summary>
public class fcUI_HeroStoryPopup : fcUI_PopupBase
{
	[SerializeField] Text _txtTitle = null;
	[SerializeField] Text _txtProgress = null;
	[SerializeField] fcUIButton _btnClose = null;
	[SerializeField] fcUI_ScrollRect _scrollRect = null;
	[SerializeField] GameObject _goStepItem = null;

	public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_Hero_Lobby_StoryBook_Mission; } }

	protected override void OnAwake()
	{
		_btnClose.onClick.AddListener(_CloseWindow);
		fcUIUtil.SetActive(_goStepItem, false);
	}

	protected override void _OpenUI(object param)
	{
		base._OpenUI(param);

		// A parameter that isn't an int, or a group with no steps, leaves the popup showing
		// whatever it last held.
		List<fcDataInfoHeroStory> stories = param is int ? fcSingleton<fcDataManager>.Instance.GetHeroStoryByGroupKey((int)param) : null;
		if (stories == null || stories.Count == 0)
			return;

		HeroStoryInfo info = fcSingleton<fcPlayerInfo>.Instance.GetHeroStoryInfo(stories[0]._groupKey);
		// With no stored progress the reached step is 0, so every step counts as uncleared.
		int step = info == null ? 0 : info._page_step;

		_txtTitle.text = stories[0]._titleText;
		fcGameText.SetText("UI_HeroStoryPopup_Progress");
		fcGameText.Replace("{Value}", step.ToString());
		fcGameText.Replace("{Max}", stories[stories.Count - 1]._stageStep.ToString());
		_txtProgress.text = fcGameText.p_temp_text;

		// Rows from an earlier opening are destroyed before the rebuild.
		fcUIUtil.DestroyChildren(_scrollRect.content);
		foreach (fcDataInfoHeroStory story in stories)
		{
			GameObject go = null;
			fcUIUtil.CreateUIInstanceObject(out go, _goStepItem, _scrollRect.content.gameObject, "Step" + story._stageStep);
			go.SetActive(true);

			fcGameText.SetText("UI_HeroStoryPopup_Step");
			fcGameText.Replace("{Value}", story._stageStep.ToString());
			fcUIUtil.SetTextToChild(go, "Name", fcGameText.p_temp_text);

			List<string> heroes = new List<string>();
			for (int i = 0; i < story._lstHeroKey.Count; ++i)
			{
				fcDataInfoHero hero = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(story._lstHeroKey[i], fcE_DATAINFO_TYPE.Hero);
				// A hero key with no data gives an empty name, and a key without a matching level
				// entry gives level 0.
				heroes.Add(string.Format("{0} Lv.{1}", hero == null ? string.Empty : hero._name, i < story._lstHeroLevel.Count ? story._lstHeroLevel[i] : 0));
			}
			fcUIUtil.SetTextToChild(go, "Heroes", string.Join(", ", heroes.ToArray()));
			fcUIUtil.SetGameTextToChild(go, "State", story._stageStep <= step ? "UI_HeroStoryPopup_Clear" : "UI_HeroStoryMission_Condition");

			fcUIButton btnStart = fcUIUtil.FindComponent<fcUIButton>(go, "Btn_Start");
			fcUIUtil.SetActive(btnStart, story._stageStep > step);
			fcUIUtil.SetGameTextToChild(btnStart, "Text", "UI_Battle_Start");
			// The key is copied per row, so each button's lambda sends its own story.
			int key = story._key;
			btnStart.onClick.AddListener(() => fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_StartHeroStroyReq(key, false));
		}
	}
}

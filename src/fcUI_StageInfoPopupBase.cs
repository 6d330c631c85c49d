/*
 * Abstract base for stage-info popups: it resolves the stage name and hero deck, shows the deck's
 * heroes and combined score, and offers an animated drop-down of talent point presets. OnAwake
 * builds one hero info view per deck slot and up to five preset items, and wires the toggles and
 * buttons. Opening runs _SetStageData, picks a deck index, then SetData, which applies the preset
 * and selects the deck toggle. The toggle's change event is what recomputes the deck display.
 * Preset changes and the talent popup request arrive as messages handled in _BindFunction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public abstract class fcUI_StageInfoPopupBase : fcUI_PopupBase
{
	/// <summary>
	/// Sub types of UI messages sent to this popup; _BindFunction acts on SelectPreset,
	/// RefreshPreset and OpenTalentPopup.
	/// </summary>
	public enum fcE_Sub_Type
	{
		RefreshAutoReplay,
		SelectPreset,
		RefreshPreset,
		RefreshHero,
		OpenTalentPopup,
		SetTalentPresetIndex,
		ShowNotEnoughJewelInventoryMessage
	}

	protected fcDataInfoStage _stageData;

	[SerializeField]
	protected Text _txtStageName;

	[SerializeField]
	protected fcUIButton _btnCoverBackground;

	[SerializeField]
	protected fcUIButton _btnClose;

	[SerializeField]
	protected fcUIButton _btnBattleStart;

	[SerializeField]
	protected List<GameObject> _lstHeroDeckSlot;

	/// <summary>
	/// Index into the player's deckInfo: fixed at 6 for Arena and 5 for Adventure, otherwise the
	/// deck last recorded for the stage type.
	/// </summary>
	protected int _heroDeckIndex;

	[SerializeField]
	protected Text _txtHeroDeckDescription;

	[SerializeField]
	protected List<fcUIToggle> _lstHeroDeckSlotToggle;

	[SerializeField]
	protected Text _txtHeroDeckPointLabel;

	[SerializeField]
	protected Text _txtHeroDeckPointValue;

	[SerializeField]
	protected fcUIButton _btnPreset;

	protected RectTransform _rtArrow;

	[SerializeField]
	private Text _txtSelectedPreset;

	[SerializeField]
	protected fcUI_ScrollRect _presetScrollList;

	protected GridLayoutGroup _presetGrid;

	protected RectTransform _rtPresetContent;

	[SerializeField]
	protected fcTweenUIPosition _presetTweenPos;

	[SerializeField]
	private fcTweenCanvasGroupFade _presetTweenFade;

	/// <summary>
	/// Selected talent point preset. Index 4 is labeled with the arena preset text, 5 with the
	/// guild battle title, and any other index with its preset name or number.
	/// </summary>
	protected byte _presetIndex;

	protected bool _isOpenPreset;

	protected List<fcUI_HeroCommonInfo> _lstHeroDragInfo = new List<fcUI_HeroCommonInfo>();

	private string _stagename = string.Empty;

	/// <summary>
	/// Five preset item slots filled in OnAwake; an entry stays null when the prefab or scroll list
	/// is missing.
	/// </summary>
	protected fcUI_TalentPointPresetItem[] _lstPresetItem = new fcUI_TalentPointPresetItem[5];

	protected override void OnAwake()
	{
		if (this._txtHeroDeckDescription)
		{
			this._txtHeroDeckDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_StageInfoPopup_HeroDeck", true);
		}
		if (this._btnBattleStart)
		{
			fcUIUtil.SetGameTextToChild(this._btnBattleStart.gameObject, "Text", "UI_Battle_Mission_Start");
			this._btnBattleStart.p_inputSkipInterval = 2f;
		}
		if (this._txtHeroDeckPointLabel)
		{
			this._txtHeroDeckPointLabel.text = fcSingleton<fcGameText>.Instance.GetText("UI_StageInfoPopup_HeroDeckPoint", true);
		}
		if (this._btnCoverBackground)
		{
			this._btnCoverBackground.onClick.AddListener(new UnityEngine.Events.UnityAction(this._CloseWindow));
		}
		if (this._btnClose)
		{
			this._btnClose.onClick.AddListener(new UnityAction(this._CloseWindow));
		}
		// Each deck slot gets its own hero info view, kept in slot order so _UpdatePartyDeckInfo
		// can match views to deck positions.
		using (List<GameObject>.Enumerator enumerator = this._lstHeroDeckSlot.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				GameObject goDeckSlot = enumerator.Current;
				GameObject goHeroInfo = null;
				fcUIUtil.CreateUIInstanceObject(out goHeroInfo, fcResourceManager.LoadPrefab(AssetName.Prefab.HERO_COMMON_INFO, fcE_Preload_Type.None, true), goDeckSlot, string.Empty);
				fcUI_HeroCommonInfo heroCommonInfo = goHeroInfo.GetComponent<fcUI_HeroCommonInfo>();
				heroCommonInfo.rectTransform.localPosition = Vector3.zero;
				fcUIUtil.SetLocalScale(heroCommonInfo.rectTransform, goHeroInfo.GetComponent<RectTransform>().sizeDelta);
				this._lstHeroDragInfo.Add(heroCommonInfo);
			}
		}
		for (int i = 0; i < this._lstHeroDeckSlotToggle.Count; i++)
		{
			// Copying the loop index gives each listener its own deck index; capturing i would
			// make every toggle report the loop's final value.
			int heroDeckIndex = i;
			this._lstHeroDeckSlotToggle[i].onValueChanged.AddListener(delegate(bool isOn)
			{
				this._OnHandleChangeHeroDeck(isOn, heroDeckIndex);
			});
		}
		if (this._btnPreset)
		{
			this._btnPreset.onClick.AddListener(new UnityEngine.Events.UnityAction(this._OnHandle_OpenPreset));
			this._rtArrow = fcUIUtil.FindComponent<RectTransform>(this._btnPreset.gameObject, "Arrow");
		}
		GameObject goTalentpointSlot = fcUIUtil.FindChild(base.gameObject, "TalentpointSlot");
		this._rtPresetContent = fcUIUtil.FindComponent<RectTransform>(goTalentpointSlot, "Content");
		GameObject presetItemPrefab = fcResourceManager.LoadPrefab(AssetName.Prefab.TALENTPOINT_PRESETITEM, fcE_Preload_Type.None, true);
		int presetItemCount = 0;
		for (int j = 0; j < 5; j++)
		{
			if (presetItemPrefab != null && this._presetScrollList != null)
			{
				GameObject goPresetItem = null;
				fcUIUtil.CreateUIInstanceObject(out goPresetItem, presetItemPrefab, this._presetScrollList.content.gameObject, string.Empty);
				this._lstPresetItem[j] = goPresetItem.GetComponent<fcUI_TalentPointPresetItem>();
				presetItemCount++;
			}
		}
		if (this._presetScrollList && this._presetScrollList.content)
		{
			this._presetGrid = this._presetScrollList.content.GetComponent<GridLayoutGroup>();
			// Content height fits the created items: with cell height 60, spacing 10 and 5 items
			// it is 60*5 + 10*4 = 340. The tween panel is then set 6 taller and the talent point
			// content 18 taller than that.
			this._presetScrollList.content.sizeDelta = new Vector2(this._presetScrollList.content.sizeDelta.x, this._presetGrid.cellSize.y * (float)presetItemCount + this._presetGrid.spacing.y * (float)(presetItemCount - 1));
		}
		if (this._presetTweenPos)
		{
			this._presetTweenPos.rectTransform.sizeDelta = new Vector2(this._presetTweenPos.rectTransform.sizeDelta.x, this._presetScrollList.content.sizeDelta.y + 6f);
		}
		if (this._rtPresetContent)
		{
			this._rtPresetContent.sizeDelta = new Vector2(this._rtPresetContent.sizeDelta.x, this._presetScrollList.content.sizeDelta.y + 18f);
		}
	}

	protected override void _OpenUI(object param)
	{
		// With no stage data, base._OpenUI is skipped and nothing else is set.
		this._SetStageData(param as fcDataInfoStage);
		if (this._stageData == null)
		{
			return;
		}
		base._OpenUI(param);
		if (this._txtStageName && this._stagename != string.Empty)
		{
			this._txtStageName.text = this._stagename;
		}
		// Arena and Adventure use fixed deck indexes; other types reuse the deck last recorded for
		// their stage type.
		if (this._stageData._stageType == StageType.Arena)
		{
			this._heroDeckIndex = 6;
		}
		else if (this._stageData._stageType == StageType.Adventure)
		{
			this._heroDeckIndex = 5;
		}
		else
		{
			this._heroDeckIndex = fcSingleton<fcPlayerInfo>.Instance.GetContentUseHeroDeckIndex(this._stageData._stageType);
		}
		this.SetData(this._heroDeckIndex);
	}

	/// <summary>
	/// The preset is applied before the deck toggle is selected, so the score computed by the
	/// toggle's handler uses the current preset.
	/// </summary>
	public virtual void SetData(int heroDeckIndex)
	{
		this._heroDeckIndex = heroDeckIndex;
		this.SetTalentPointPreset();
		this._SetHeroDeckToggle(this._heroDeckIndex);
		this._isOpenPreset = false;
	}

	/// <summary>
	/// Collapses the preset list, reapplies the preset through SetTalentPointPreset and recomputes
	/// the deck score.
	/// </summary>
	public void SetPresetIndex(int presetIndex)
	{
		this._presetIndex = (byte)presetIndex;
		this._isOpenPreset = false;
		this.SetTalentPointPreset();
		this._UpdatePartyDeckInfo();
	}

	protected void SetTalentPointPreset()
	{
		// Arena always uses preset 4. Other stages take the player's saved preset, capped at 4,
		// and CheckTalentPointPresetPremium may adjust it through the ref.
		this._presetIndex = (byte)((this._stageData._stageType != StageType.Arena) ? fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset : 4);
		this._presetIndex = (byte)Mathf.Min((int)this._presetIndex, 4);
		fcSingleton<fcPlayerInfo>.Instance.CheckTalentPointPresetPremium(ref this._presetIndex, false);
		this._isOpenPreset = false;
		// Passing true snaps the list closed instead of animating it.
		this._SelectPresetIndex((int)this._presetIndex, true);
	}

	protected virtual void _SetPresetItem(int subType)
	{
		for (int i = 0; i < 5; i++)
		{
			if (this._lstPresetItem[i])
			{
				// The last argument is true only for index 4, the slot labeled as the arena
				// preset.
				this._lstPresetItem[i].SetData(this.p_ui_type, subType, i, i == 4);
			}
		}
	}

	protected void _OnHandleChangeHeroDeck(bool isOn, int heroDeckIndex)
	{
		if (isOn)
		{
			this._heroDeckIndex = heroDeckIndex;
			this._UpdatePartyDeckInfo();
		}
	}

	protected virtual float _UpdatePartyDeckInfo()
	{
		// Walks deck positions up to the number of hero views. Views for empty positions (null or
		// hero_no 0) are hidden, and the scores of the rest are summed with the current preset.
		// The total is shown truncated to an int and returned to overrides.
		HeroInfo[] deckHeroes = fcSingleton<fcPlayerInfo>.Instance.deckInfo[this._heroDeckIndex];
		float totalScore = 0f;
		for (int i = 0; i < deckHeroes.Length; i++)
		{
			if (i >= this._lstHeroDragInfo.Count)
			{
				break;
			}
			fcUI_HeroCommonInfo heroCommonInfo = this._lstHeroDragInfo[i];
			bool hasHero = deckHeroes != null && deckHeroes[i] != null && deckHeroes[i].hero_no != 0UL;
			heroCommonInfo.gameObject.SetActive(hasHero);
			if (hasHero)
			{
				HeroInfo heroInfo = deckHeroes[i];
				totalScore += fcUIUtil.ComputeHeroScore((int)this._presetIndex, heroInfo.hero_key, heroInfo.hero_no);
				heroCommonInfo.SetData(heroInfo, false, false, false, true);
			}
		}
		if (this._txtHeroDeckPointValue)
		{
			fcGameText.SetText("UI_StageInfoPopup_HeroDeckPointValue");
			fcGameText.Replace("{Value}", fcUIUtil.ConvertNumberToString((int)totalScore));
			this._txtHeroDeckPointValue.text = fcGameText.p_temp_text;
		}
		return totalScore;
	}

	protected void _SetStageData(fcDataInfoStage data_stage)
	{
		this._stageData = data_stage;
		this._stagename = string.Empty;
		if (this._stageData != null)
		{
			if (this._stageData._stageType == StageType.Outpost)
			{
				// Outposts take their name from outpost data for the player's wday at step 1. When
				// that data is missing or its name is empty, the stage's own name is used.
				fcDataInfoOutpost outpostData = fcSingleton<fcDataManager>.Instance.GetOutpostData(fcSingleton<fcPlayerInfo>.Instance.outpostInfo.wday, 1);
				if (outpostData != null)
				{
					this._stagename = outpostData._name;
				}
			}
			if (this._stagename == string.Empty)
			{
				this._stagename = this._stageData._stageName;
			}
		}
	}

	protected void _SetHeroDeckToggle(int hero_deck_index)
	{
		if (hero_deck_index >= 0 && hero_deck_index < this._lstHeroDeckSlotToggle.Count)
		{
			// Setting isOn to the value it already has raises no change event. An already-on
			// toggle therefore has its event invoked by hand, so the deck display still refreshes.
			if (!this._lstHeroDeckSlotToggle[hero_deck_index].isOn)
			{
				this._lstHeroDeckSlotToggle[hero_deck_index].isOn = true;
			}
			else
			{
				this._lstHeroDeckSlotToggle[hero_deck_index].onValueChanged.Invoke(true);
			}
		}
	}

	private void _OnHandle_OpenPreset()
	{
		this._isOpenPreset = !this._isOpenPreset;
		this._SetOpenPresetList(false);
	}

	protected void _SelectPresetIndex(int index, bool Immediately = false)
	{
		this._presetIndex = (byte)index;
		fcSingleton<fcPlayerInfo>.Instance.CheckTalentPointPresetPremium(ref this._presetIndex, true);
		if (this._txtSelectedPreset)
		{
			// Label example: index 2 with no custom preset name shows the numbered preset text
			// with {Value} replaced by 3.
			if (this._presetIndex == 4)
			{
				this._txtSelectedPreset.text = fcSingleton<fcGameText>.Instance.GetText("PlayerTalentPopup_Talent_PresetArena", true);
			}
			else if (this._presetIndex == 5)
			{
				this._txtSelectedPreset.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_Title", true);
			}
			else
			{
				string text = string.Empty;
				// The length check sends indexes beyond the player's preset array to the numbered
				// fallback.
				if (fcSingleton<fcPlayerInfo>.Instance.playerTalentInfo._player_talent_info_preset.Length > (int)this._presetIndex)
				{
					text = fcNetManager.ConvertString(fcSingleton<fcPlayerInfo>.Instance.playerTalentInfo._player_talent_info_preset[(int)this._presetIndex]._preset_name);
				}
				if (text == string.Empty)
				{
					this._txtSelectedPreset.text = fcSingleton<fcGameText>.Instance.GetText("PlayerTalentPopup_Talent_PresetIndex", true);
					this._txtSelectedPreset.text = this._txtSelectedPreset.text.Replace("{Value}", (this._presetIndex + 1).ToString());
				}
				else
				{
					this._txtSelectedPreset.text = text;
				}
			}
		}
		this._SetOpenPresetList(Immediately);
	}

	private void _SetOpenPresetList(bool Immediately = false)
	{
		if (this._rtArrow)
		{
			// When open, the arrow lifts 5 units and turns 180 degrees, and the panel slides to y
			// 0 and fades to alpha 1. When closed, the panel sits at y 300 with alpha 0.
			this._rtArrow.anchoredPosition = new Vector2(this._rtArrow.anchoredPosition.x, (float)((!this._isOpenPreset) ? 0 : 5));
			this._rtArrow.localRotation = Quaternion.Euler(new Vector3(0f, 0f, (float)((!this._isOpenPreset) ? 0 : 180)));
		}
		if (this._presetTweenPos)
		{
			this._presetTweenPos._targetValue = new Vector3(0f, (float)((!this._isOpenPreset) ? 300 : 0), 0f);
			// With Immediately the end values are applied directly; otherwise the tweens animate
			// to them.
			if (Immediately)
			{
				this._presetTweenPos.rectTransform.anchoredPosition = (Vector2)this._presetTweenPos._targetValue;
			}
			else
			{
				this._presetTweenPos.PlayAnimation();
			}
		}
		if (this._presetTweenFade)
		{
			this._presetTweenFade._targetValue = ((!this._isOpenPreset) ? 0 : 1);
			if (Immediately)
			{
				this._presetTweenFade._target.alpha = this._presetTweenFade._targetValue;
			}
			else
			{
				this._presetTweenFade.PlayAnimation();
			}
		}
		// Preset items are refreshed only when the list opens.
		if (this._isOpenPreset)
		{
			for (int i = 0; i < 5; i++)
			{
				if (this._lstPresetItem[i])
				{
					this._lstPresetItem[i].SetData(i);
				}
			}
		}
	}

	protected override void _BindFunction(fcUIMessage_Basic ui_info)
	{
		base._BindFunction(ui_info);
		// SelectPreset closes the list, selects the index in _data_int1 and recomputes the score.
		// RefreshPreset saves _data_int1 as the player's preset and reapplies it.
		switch ((fcE_Sub_Type)ui_info._sub_type)
		{
		case fcE_Sub_Type.SelectPreset:
			this._isOpenPreset = false;
			this._SelectPresetIndex(ui_info._data_int1, false);
			this._UpdatePartyDeckInfo();
			break;
		case fcE_Sub_Type.RefreshPreset:
			fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset = ui_info._data_int1;
			this.SetTalentPointPreset();
			this._UpdatePartyDeckInfo();
			break;
		case fcE_Sub_Type.OpenTalentPopup:
		{
			// Records the focused popup's type, or None when there is none, as the return point
			// for the talent shortcut. If the talent popup is found, it is then told to select the
			// current preset.
			fcE_UI_Type shortcutBeforeContent = (!(fcSingleton<fcUIManager>.Instance.p_currentFocusPopup == null)) ? fcSingleton<fcUIManager>.Instance.p_currentFocusPopup.p_ui_type : fcE_UI_Type.None;
			fcSingleton<fcUIManager>.Instance.SetShortcutContent(ShortcutContent.Popup_TalentPoint, shortcutBeforeContent);
			fcUI_TalentPointPopup ui = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_TalentPointPopup>(fcE_UI_Type.Popup_Hero_Lobby_Talent);
			if (ui != null)
			{
				fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Talent, (int)fcUI_TalentPointPopup.fcE_Sub_Type.SelectPreset, (int)this._presetIndex);
			}
			break;
		}
		}
	}
}

/*
 * Drives the adventure mode panel: the player cycles through regions from a configured region
 * list, sees the best cleared step, picks a step from a foldable list, and opens the stage info,
 * reward list, help or hero preference popups. _OnAwake wires the buttons and restores the last
 * region index from game config. Opening the panel and changing region both go through
 * SetAdventureMainImg, which maps _curRegionIndex to the region key _curRegion, and then
 * RefreshList, which filters stages for that region and ends in SetAdventureStep. SetAdventureStep
 * stores the selected stage key, which the battle start and reward handlers read later. Other UIs
 * steer the panel through _BindFunction messages, one of which saves the region index back to
 * config.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class fcUI_Battle_Adventure : fcUIBase, fcUI_ISubPanel
{
    [SerializeField]
    Text    _txtTitle;

    [SerializeField]
    Text    _txtBestStep;

    [SerializeField]
    Image   _imgAdventureRegion;

    [SerializeField]
    Text    _txtCurrentStep;

    [SerializeField]
    fcUIButton  _btnHelp;

    [SerializeField]
    fcUIButton  _btnPrevRegion;

    [SerializeField]
    fcUIButton  _btnNextRegion;

    [SerializeField]
    fcUIButton  _btnBattleStart;

    [SerializeField]
    fcUIButton  _btnSelectStep;

    [SerializeField]
    fcUIButton  _btnRewardList;

    [SerializeField]
    fcUIButton  _btnHeroPreference;

    [SerializeField]
    fcUI_ScrollRect _scrollList;

    [SerializeField]
    fcUI_Battle_AdventureSelectStepGroupItem    _groupItem;

    [SerializeField]
    GameObject  _goAttributeBase;

    /// <summary>
    /// Three attribute slots by default. SetAttributeIcon fills them in order from the stage
    /// sector's feature list and ignores features beyond the array length.
    /// </summary>
    [SerializeField]
    fcUI_StageAttributeInfo[]   _lstStageAttributeInfo = new fcUI_StageAttributeInfo[3];

    [SerializeField]
    GameObject  _goAttribute;

    [SerializeField]
    RectTransform   _rtSelectStep;

    [SerializeField]
    CanvasGroup _canvasGroupSelectStep;

    [SerializeField]
    fcTweenScale _tweenScale;

    [SerializeField]
    fcTweenCanvasGroupFade  _tweenFade;

    [SerializeField]
    GameObject  _goResist;

    [SerializeField]
    fcUIButton  _btnResistJewel;

    [SerializeField]
	Image   _imgResistJewel;

    /// <summary>
    /// Upper bound on the selectable step in RefreshList. It caps maxAdventureStep but not the
    /// filter level used to build the list.
    /// </summary>
    const int MAX_STAGE = 20;

    /// <summary>
    /// True while the select-step panel is expanded (y-scale 1, alpha 1); false collapses it. It is
    /// changed only through SetFoldState.
    /// </summary>
    bool    _isFold;
    /// <summary>
    /// Position in the data manager's lstAdventureRegionImg list, not a region key. _OnAwake's
    /// range check and the wrapping in _OnHandle_MoveRegion keep it inside that list.
    /// </summary>
    int     _curRegionIndex;
    /// <summary>
    /// Stage key of the selected step. SetAdventureStep sets it, and the battle start and reward
    /// list handlers read it.
    /// </summary>
    int     _curStageKey;
    int     _rewardGroupKey;

    Vector3 _resistJewelTooltipPos = Vector3.zero;
    /// <summary>
    /// Tooltip text for the resist jewel icon. It is emptied on each region change so that a region
    /// without a description shows no tooltip.
    /// </summary>
    string  _txtResistJewelTooltip = string.Empty;

    /// <summary>
    /// Region key taken from the current lstAdventureRegionImg entry. Stages are matched to it by
    /// _regionGroupKey and player records by _region.
    /// </summary>
    int _curRegion = 1;

    /// <summary>
    /// Message sub types handled in _BindFunction; senders pass their integer value as _sub_type.
    /// </summary>
    public enum fcE_Sub_Type
    {
        SelectRegion,
        SelectStep,
        SaveCurRegion,
        OpenAdventurePreference,
    }

    public override fcE_UI_Type p_ui_type
    {
        get { return fcE_UI_Type.Slide_Mission_Adventure; }
    }

    protected override void _OnAwake()
    {
        if (_txtBestStep)
        {
            fcUIUtil.SetGameTextToChild(_txtBestStep.gameObject, "BestStepDesc", "UI_Outpost_BestStep");
            _txtBestStep.text = "--";
        }

        if (_btnNextRegion)
        {
            _btnNextRegion.onClick.AddListener(() =>
            {
                _OnHandle_MoveRegion(true);
            });
        }

        if (_btnPrevRegion)
        {
            _btnPrevRegion.onClick.AddListener(() =>
            {
                _OnHandle_MoveRegion(false);
            });
        }

        if(_btnBattleStart)
        {
            fcUIUtil.SetGameTextToChild(_btnBattleStart.gameObject, "Text", "UI_Battle_WorldBoss_Start");
            _btnBattleStart.onClick.AddListener(_OnHandleBattleStart);
        }

        if (_btnSelectStep)
        {
            fcUIUtil.SetGameTextToChild(_btnSelectStep.gameObject, "BestStepDesc", "UI_Adventure_SelectStep");
            _btnSelectStep.onClick.AddListener(OnHandleFoldMenu);
        }

        if (_tweenScale)
        {
            fcUIUtil.SetGameTextToChild(_tweenScale.gameObject, "Text", "UI_Adventure_SelectStep");
        }

        if (_btnRewardList)
        {
            fcUIUtil.SetGameTextToChild(_btnRewardList.gameObject, "Text", "UI_Battle_WorldBoss_ShowReward");
            _btnRewardList.onClick.AddListener(_OnHandle_ShowRewardList);
        }

        if (_btnHelp)
        {
            _btnHelp.onClick.AddListener(_ShowHelp);
        }

        if(_btnHeroPreference)
        {
            _btnHeroPreference.onClick.AddListener(OnHandle_OpenHeroPreference);
            fcUIUtil.SetGameTextToChild(_btnHeroPreference.gameObject, "Text", "UI_Preference_Title");
        }

        if(_goAttribute)
        {
            fcUIUtil.SetGameTextToChild(_goAttribute, "AttributeText", "UI_Label_Property");
        }

        // The tooltip position is computed once here, relative to the attribute group, and every
        // attribute slot shares it.
        var tooltipPos = fcUI_PlayerTooltip.p_instance.CalcTooltipPosition(fcUI_PlayerTooltip.TooltipType.Normal, _goAttribute, new Vector3(-150.0f, 50.0f), gameObject);
        for (var i = 0; i < _lstStageAttributeInfo.Length; ++i)
        {
            if (_lstStageAttributeInfo[i] != null)
            {
                _lstStageAttributeInfo[i].SetTooltipPos(tooltipPos);
            }
        }

        // The resist jewel tooltip position is also fixed here. Pressing the button shows the
        // tooltip and releasing it closes the tooltip.
        _resistJewelTooltipPos = fcUI_PlayerTooltip.p_instance.CalcTooltipPosition(fcUI_PlayerTooltip.TooltipType.Normal, _goResist, new Vector3(-150.0f, 100.0f), gameObject);
        if (_btnResistJewel)
        {
            _btnResistJewel.onPressDown.AddListener(_ShowResistJewelTooltip);
            _btnResistJewel.onPressUp.AddListener(_CloseResistJewelTooltip);
        }

        // Attribute icons stay hidden until SetAttributeIcon finds at least one feature on the
        // selected stage.
        fcUIUtil.SetActive(_goAttributeBase, false);

        // Restores the index saved by the SaveCurRegion message. An index at or beyond the region
        // list count is reset to 0, both in memory and in config.
        fcGameConfig.Get("LAST_PLAY_ADVENTURE_INDEX", ref _curRegionIndex);
        if (fcSingleton<fcDataManager>.Instance._other_data.lstAdventureRegionImg.Count <= _curRegionIndex)
        {
            fcGameConfig.Set("LAST_PLAY_ADVENTURE_INDEX", 0);
            _curRegionIndex = 0;
        }

        fcUIUtil.SetGameTextToChild(gameObject, "ResistText", "UI_Label_ResProperty");

        _curRegion = 1;
    }

    /// <summary>
    /// Every open starts with the step list collapsed and no animation. It then rebuilds the image,
    /// the step list and the selected step from the stored region index.
    /// </summary>
    protected override void _OpenUI(System.Object param)
    {
        base._OpenUI(param);

        _isFold = false;
        SetFoldState(false, true);
        SetAdventureMainImg(_curRegionIndex);
        RefreshList(_curRegion, true);
    }

    /// <summary>
    /// Rebuilds the step list for a region from the stage table and the player's progress, then
    /// selects the highest selectable step. With isUpdateScroll the scroll and the group item go
    /// back to their start; otherwise any ongoing scroll motion is only stopped.
    /// </summary>
    void RefreshList(int region, bool isUpdateScroll = true)
	{
        if(isUpdateScroll)
        {
            if (_scrollList)
            {
                _scrollList.ResetMovePosition();
            }

            if (_groupItem)
            {
                _groupItem.ResetPosition();
            }
        }
        else
        {
            if (_scrollList)
            {
                _scrollList.StopMovement();
            }
        }

		List<fcDataInfoStage> lstAdventure = fcSingleton<fcDataManager>.Instance._dataAdventureStages;
        List<AdventureInfo> adventureInfo = new List<AdventureInfo>();
        // Works on a copy of the player's adventure records. Find returns null when the player has
        // no record for this region.
        adventureInfo.AddRange(fcSingleton<fcPlayerInfo>.Instance._adventure_info_list);
        AdventureInfo userAdventureInfo = adventureInfo.Find((item) => { return item._region == region; });

        // userAdventureStep is at least 3. maxAdventureStep is the highest selectable step:
        // cleared level plus one, at most MAX_STAGE, and 1 with no record. createlevel lists one
        // step more once three are reachable. Example: level 5 gives 6, 6 and 7, so stages 1 to 7
        // are listed and step 6 is selected; no record gives 3, 1 and 3.
        int userAdventureStep = userAdventureInfo == null ? 3 : Mathf.Max(userAdventureInfo._region_level + 1, 3);
        int maxAdventureStep = Mathf.Min(MAX_STAGE, userAdventureInfo == null ? 1 : userAdventureInfo._region_level + 1);

        int createlevel = maxAdventureStep >= 3 ? userAdventureStep + 1 : userAdventureStep;
        lstAdventure = lstAdventure.FindAll((fcDataInfoStage item) => { return item._adventureStep <= createlevel && item._regionGroupKey == region; });

        if (_txtBestStep)
        {
            // Level 0 counts as no clear and shows the unranked text instead of a step.
            if(userAdventureInfo == null || userAdventureInfo._region_level == 0)
            {
                _txtBestStep.text = fcSingleton<fcGameText>.Instance.GetText("UI_Lobby_ArenaRanking_Unranked");
            }
            else
            {
                _txtBestStep.text = fcSingleton<fcGameText>.Instance.GetText("UI_Outpost_Step");
                _txtBestStep.text = _txtBestStep.text.Replace("{Step}", userAdventureInfo._region_level.ToString());
            }            
        }

		if(_groupItem)
		{
			// The group item receives the listed stages together with the highest selectable step.
			// The scroll content is then resized to the group item's maxCount.
			_groupItem.RefreshList(lstAdventure, maxAdventureStep);
			_scrollList.UpdateContentObjectSize(_groupItem, _groupItem.maxCount);
		}

        // Selects the highest selectable step, which also loads its stage info and attribute
        // icons.
        SetAdventureStep(maxAdventureStep);
    }

    /// <summary>
    /// Maps a region list index to _curRegion and shows that region's main and resist jewel
    /// sprites. An index outside the list only clears the tooltip text and leaves _curRegion and
    /// the sprites unchanged. A sprite that fails to load keeps the previous one.
    /// </summary>
    void SetAdventureMainImg(int index)
    {
        _txtResistJewelTooltip = string.Empty;

        if (fcSingleton<fcDataManager>.Instance._other_data.lstAdventureRegionImg.Count > index)
        {
            fcAdventureRegionInfo adventureRegion = fcSingleton<fcDataManager>.Instance._other_data.lstAdventureRegionImg[index];
            _curRegion = adventureRegion.region;

            if (_imgAdventureRegion != null)
            {
                Sprite sp = fcResourceManager.Load<Sprite>(adventureRegion.resName);
                if (sp != null)
                    _imgAdventureRegion.sprite = sp;
            }

            if (_imgResistJewel != null)
            {
                Sprite sp = fcResourceManager.Load<Sprite>(adventureRegion.resName2);
                if (sp != null)
                    _imgResistJewel.sprite = sp;
            }

            // txtDesc is a game text key. The tooltip text stays empty when the key is null or
            // empty.
            if (adventureRegion.txtDesc != null && adventureRegion.txtDesc != string.Empty)
            {
                _txtResistJewelTooltip = fcSingleton<fcGameText>.Instance.GetText(adventureRegion.txtDesc);
            }
        }
    }

    /// <summary>
    /// A null sector, or one without features, hides the whole attribute group. Otherwise slot i is
    /// shown only if the sector has an i-th feature and dicStageFeature contains it. Example: with
    /// two features and the second missing from the dictionary, only slot 0 shows.
    /// </summary>
    void SetAttributeIcon(fcStageSector sector)
    {
        var iconCount = sector == null ? 0 : sector._stage_feature_types.Count;
        fcUIUtil.SetActive(_goAttributeBase, iconCount > 0);

        if (iconCount > 0)
        {
            for (var i = 0; i < _lstStageAttributeInfo.Length; i++)
            {
                var isShow = iconCount > i;
                if (isShow)
                {
                    isShow = fcSingleton<fcDataManager>.Instance._other_data.dicStageFeature.ContainsKey(sector._stage_feature_types[i]);
                }
                fcUIUtil.SetActive(_lstStageAttributeInfo[i], isShow);

                if(isShow)
                {
                    _lstStageAttributeInfo[i].SetData(fcSingleton<fcDataManager>.Instance._other_data.dicStageFeature[sector._stage_feature_types[i]]);
                }
            }
        }
    }

    /// <summary>
    /// Finds the stage with the current region and the given step and makes it the selected stage:
    /// title, step label, stage key and reward group key. The sector is read only after
    /// LoadStageInfoOnly has run for the new key.
    /// </summary>
    void SetAdventureStep(int step)
    {
        List<fcDataInfoStage> lstAdventure = fcSingleton<fcDataManager>.Instance._dataAdventureStages;
        fcDataInfoStage adventureInfo = lstAdventure.Find((item) => { return item._regionGroupKey == _curRegion && item._adventureStep == step; });

        if (_txtTitle)
        {
            _txtTitle.text = adventureInfo._stageName;
        }

        if (_txtCurrentStep)
        {
            _txtCurrentStep.text = fcSingleton<fcGameText>.Instance.GetText("UI_Adventure_CurScelectStep");
            _txtCurrentStep.text = _txtCurrentStep.text.Replace("{Value}", adventureInfo._adventureStep.ToString());
        }

        _curStageKey = adventureInfo._key;
        _rewardGroupKey = adventureInfo._rewardGroupKey;

        fcSingleton<fcStageManager>.Instance.LoadStageInfoOnly(_curStageKey);
        SetAttributeIcon(fcSingleton<fcStageManager>.Instance.sector);
    }

    void OnHandleFoldMenu()
    {
        SetFoldState(!_isFold, false);
    }

    /// <summary>
    /// Steps the region index with wraparound. Example with four regions: previous from 0 gives -1,
    /// plus 4 is 3; next from 3 gives 4, and 4 % 4 is 0. The index is not written to config here;
    /// the SaveCurRegion message does that. An open step list collapses with animation.
    /// </summary>
    void _OnHandle_MoveRegion(bool isNext)
    {
        _curRegionIndex = isNext ? ++_curRegionIndex : --_curRegionIndex;
        if (_curRegionIndex < 0)
            _curRegionIndex = fcSingleton<fcDataManager>.Instance._other_data.lstAdventureRegionImg.Count + _curRegionIndex;

        _curRegionIndex = _curRegionIndex % fcSingleton<fcDataManager>.Instance._other_data.lstAdventureRegionImg.Count;
        
        SetAdventureMainImg(_curRegionIndex);
        RefreshList(_curRegion, true);

        if (_isFold)
            SetFoldState(false, false);
    }

    void _ShowHelp()
    {
        // Reuses the message box popup if it already exists and loads it only on first use.
        fcUI_MessageBoxScroll ui = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_MessageBoxScroll>(fcE_UI_Type.Popup_Common_MessageBoxScroll);
        if (ui == null)
        {
            ui = fcSingleton<fcUIManager>.Instance.LoadUI<fcUI_MessageBoxScroll>(
                        fcE_UI_Type.Popup_Common_MessageBoxScroll,
                        fcE_Canvas_SortOrder.Popup,
                        false,
                        false,
                        false);
        }

        ui.SetData(fcSingleton<fcGameText>.Instance.GetText("UI_StageIcon_StageTypeAdventure"),
                    fcSingleton<fcGameText>.Instance.GetText("UI_Adventure_Help"));
        fcUIManager.OpenUI(ui);
    }

    void _OnHandleBattleStart()
    {
        // Passes the stage record for the selected step's key to the stage info UI.
        fcDataInfoStage data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>(_curStageKey, fcE_DATAINFO_TYPE.Stage);
        fcSingleton<fcUIManager>.Instance.OpenStageInfoUI(data);
    }

    void _OnHandle_ShowRewardList()
    {
        // The popup is opened with the region first. The SelectStep message is sent after that and
        // carries the selected stage's step, or 0 when no stage record is found.
        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Adventure_RegionRewardInfo, _curRegion, fcE_Canvas_SortOrder.Popup);
        fcDataInfoStage data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>(_curStageKey, fcE_DATAINFO_TYPE.Stage);
        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Adventure_RegionRewardInfo, (int)fcUI_AdventureRewardInfoPopup.fcE_Sub_Type.SelectStep, data == null ? 0 : data._adventureStep);
    }

    void OnHandle_OpenHeroPreference()
    {
        // If the adventure favorite hero ranking is not up to date, a server request is sent
        // instead of opening the popup. The OpenAdventurePreference message in _BindFunction opens
        // it through the same _OpenHeroPreference path.
        if (!fcSingleton<fcPlayerInfo>.Instance.IsUpdateFavoriteHeroRankAdventure())
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Hero.GetFavoriteHeroRankAdventureReq();
        }
        else
        {
            _OpenHeroPreference();
        }
    }

    void _OpenHeroPreference()
    {
        fcUI_HeroPreferencePopup ui = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_HeroPreferencePopup>(fcE_UI_Type.Popup_Common_HeroPrefrence);
        if (ui == null)
        {
            ui = fcSingleton<fcUIManager>.Instance.LoadUI<fcUI_HeroPreferencePopup>(fcE_UI_Type.Popup_Common_HeroPrefrence, fcE_Canvas_SortOrder.Popup, false, false, false);
        }

        // The popup receives the region list index plus one, not the region key. The value is set
        // before OpenUI is called.
        ui.adventureSelectRegionIndex = _curRegionIndex + 1;
        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_HeroPrefrence, (int)fcUI_HeroPreferencePopup.HeroPreferenceType.Adventure, fcE_Canvas_SortOrder.Popup);
    }

    /// <summary>
    /// isSkipAnimation applies the end state at once. It is used when the panel opens or a region
    /// is chosen by message.
    /// </summary>
    void SetFoldState(bool fold, bool isSkipAnimation = false)
    {
        _isFold = fold;
        SetFoldAnimation(isSkipAnimation);
    }

    void SetFoldAnimation(bool isSkip = false)
    {
        if (isSkip)
        {
            _rtSelectStep.localScale = new Vector3(1.0f, _isFold ? 1 : 0, 1.0f);
            _canvasGroupSelectStep.alpha = _isFold ? 1 : 0;
        }
        else
        {
            // The fade runs from the opposite alpha to the target. Only the scale tween's target
            // is set.
            _tweenScale._targetValue = new Vector3( 1.0f, _isFold ? 1 : 0, 1.0f );
            _tweenFade._startValue = _isFold ? 0 : 1;
            _tweenFade._targetValue = _isFold ? 1 : 0;
            _tweenFade.SetData();
            _tweenFade.PlayAnimation();
			_tweenScale.PlayAnimation();
        }
    }

    void _ShowResistJewelTooltip()
    {
        // Regions without a description have an empty tooltip text, so pressing the icon shows
        // nothing.
        if (_txtResistJewelTooltip == string.Empty)
        {
            return;
        }

        fcUI_PlayerTooltip.p_instance.ShowNormalTooltip(null, _txtResistJewelTooltip, _resistJewelTooltipPos, null);
    }

    void _CloseResistJewelTooltip()
    {
        fcUI_PlayerTooltip.p_instance.CloseTooltip(false);
    }
    
    public void Enter() { }
    /// <summary>
    /// Leaving this slide tab sends the main slide panel back to its first tab.
    /// </summary>
    public void Leave()
    {
        fcUI_MainSlidePanelView.instance.GoBackToTheFirstTab(p_ui_type);
    }
    public void SlideCompletion() { }

    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        switch ((fcE_Sub_Type)ui_info._sub_type)
        {
            case fcE_Sub_Type.SelectRegion:
                {
                    // Finds the list index whose region key equals _data_int1. An unknown region
                    // falls back to index 0.
                    int select_index = 0;
                    for (int i=0; i < fcSingleton<fcDataManager>.Instance._other_data.lstAdventureRegionImg.Count; ++i)
                    {
                        if(fcSingleton<fcDataManager>.Instance._other_data.lstAdventureRegionImg[i].region == ui_info._data_int1)
                        {
                            select_index = i;
                            break;
                        }
                    }
                    _curRegionIndex = select_index;
                    SetFoldState(false, true);
                    SetAdventureMainImg(_curRegionIndex);
                    RefreshList(_curRegion, true);
                }
                break;
            case fcE_Sub_Type.SelectStep:
                // _data_int1 is a step within the current region. After it is applied, the step
                // list collapses with animation.
                SetAdventureStep(ui_info._data_int1);
                SetFoldState(false, false);
                break;
            case fcE_Sub_Type.SaveCurRegion:
                // Persists the list index that _OnAwake reads the next time this panel is created.
                fcGameConfig.Set("LAST_PLAY_ADVENTURE_INDEX", _curRegionIndex);
                break;
            case fcE_Sub_Type.OpenAdventurePreference:
                _OpenHeroPreference();
                break;
        }
    }
}

/*
 * Renders one row of a reward-source list and navigates to that source when the move button is
 * clicked. SetData stores a fcUI_RewardPlaceInfo and a stage difficulty, then re-renders.
 * _UpdateRenderInfo switches on the place type to choose an icon sprite, a description text and
 * whether the move button is interactable. For some enabled stages it shows a monster portrait in
 * place of the icon. _OnHandle_ClickContentMove switches on the same type again and either sets a
 * shortcut content or focuses a slide panel, sometimes also sending that panel a message built
 * from the stored value. Both switches cast rewardPlaceValue according to the place type, so the
 * value's runtime type has to match it.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
//===============================================
public class fcUI_RewardPlaceDragItem : fcMono {
    //==================================================
    [SerializeField]
    Image _imgIcon;
    [SerializeField]
    Text _txtPlaceDescription;
    [SerializeField]
    fcUIButton _btnMove;
    [SerializeField]
    Text _txtButtonLabel;

    [SerializeField]
    GameObject _goMissionNumber;
    [SerializeField]
    Text _txtMissionNumber;

    [SerializeField]
    RectTransform _rtHeroIconPosition;
    //==================================================
    fcUI_MonsterInfo _scMonsterInfo;
    /// <summary>
    /// Data for the current row. Rendering and the click handler both return early while it is
    /// null.
    /// </summary>
    fcUI_RewardPlaceInfo _rewardPlaceInfo;
    //==================================================
    CanvasGroup _canvasGroup;
    RectTransform _rectTransform;
    /// <summary>
    /// Requested difficulty from SetData. It is read only by the RegionReward branches: for the
    /// lock check when rendering, and in the FocusRegion message on click.
    /// </summary>
    int _stage_difficulty;
    //==================================================
    public CanvasGroup canvasGroup { get { return _canvasGroup; } }
    public RectTransform rectTransform { get { return _rectTransform; } }
    //==================================================
    void Awake() {
        if(_txtButtonLabel) {
            // The button label is set once at creation, whatever place type is shown later.
            _txtButtonLabel.text = fcGameText.Instance.GetText("UI_RewardPlacePopup_Move");
        }
        if(_btnMove) {
            _btnMove.onClick.AddListener(_OnHandle_ClickContentMove);
        }
        // Exposed through the canvasGroup property for callers.
        _canvasGroup = fcUIUtil.CreateComponent<CanvasGroup>(gameObject);
        _rectTransform = gameObject.GetComponent<RectTransform>();

        // Hidden by default. Only Normal stages in _UpdateRenderInfo turn the mission number on.
        fcUIUtil.SetActive(_goMissionNumber, false);
    }
    void OnDestroy() {
        // With the info cleared, a click that arrives late hits the null check in the handler and
        // does nothing.
        _rewardPlaceInfo = null;
    }
    //==================================================
    public void SetData (fcUI_RewardPlaceInfo rewardPlaceInfo, int stage_difficulty) {
        _rewardPlaceInfo = rewardPlaceInfo;
        _stage_difficulty = stage_difficulty;
        // Rendering happens at once, so calling SetData again on a reused row replaces everything
        // that the new place type's branch sets.
        _UpdateRenderInfo();
    }
    //==================================================
    void _UpdateRenderInfo() {
        if(_rewardPlaceInfo == null) {
            // A null info leaves whatever was rendered before untouched.
            return;
        }

        // Reset on every render, because a reused row may previously have shown a Normal stage.
        fcUIUtil.SetActive(_goMissionNumber, false);
        // The portrait survives only for Mission rows. For any other type, including Adventure, it
        // is destroyed, so a reused row never shows a stale monster.
        if (_rewardPlaceInfo.rewardPlaceType != fcUI_Define.UI_RewardPlace.RewardPlaceType.Mission) {
            if(_scMonsterInfo) {
                fcUIUtil.DestroyObject(_scMonsterInfo.gameObject);
                _scMonsterInfo = null;
            }
        }

        // Place types without a case keep the state left by the resets above. Cases that break
        // early keep that state as well.
        switch(_rewardPlaceInfo.rewardPlaceType) {
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.Mission:
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.Adventure:
            {
                // For Mission and Adventure rows the value must be a fcDataInfoStage. Any other
                // value breaks out with the icon, text and button as they were.
                fcDataInfoStage stageInfo = _rewardPlaceInfo.rewardPlaceValue as fcDataInfoStage;

                if ( stageInfo == null ) {
                    break;
                }

                if ( _imgIcon ) {
                    fcUIUtil.SetActive(_imgIcon, true);
                    // The portrait starts hidden. Only the enabled other-stage branch below shows
                    // it again.
                    fcUIUtil.SetActive(_scMonsterInfo, false);

                    // An empty name means no sprite is loaded further down, and the image keeps
                    // its previous sprite.
                    string sprite_name = string.Empty;

                    if ( stageInfo._stageType == StageType.Arena ) {
                        sprite_name = AssetName.Ui_Global.SPRITE_REWARD_PLACE_ARENA;
                    } else if ( stageInfo._stageType == StageType.Outpost ) {
                        sprite_name = AssetName.Ui_Global.SPRITE_REWARD_PLACE_OUTPOST;
                    } else if ( stageInfo._stageType == StageType.WorldBoss ) {
                        sprite_name = AssetName.Ui_Global.SPRITE_REWARD_PLACE_WORLDBOSS;
                    } else if ( stageInfo._stageType == StageType.Adventure ) {
                        sprite_name = fcUIUtil.GetStageIconSpriteName(stageInfo);
                    } else {
                        // This branch covers stage types other than Arena, Outpost, WorldBoss and
                        // Adventure. An enabled stage hides the icon and shows the first display
                        // monster of its sector instead. A stage that is not enabled shows the
                        // stage icon.
                        if(stageInfo.IsEnableStage()) {
                            _imgIcon.gameObject.SetActive(false);

                            // Runs before sector is read, so the sector taken from the stage
                            // manager on the next line reflects this stage's key.
                            fcSingleton<fcStageManager>.Instance.LoadStageInfoOnly(stageInfo._key);

                            fcStageSector sectorInfo = fcSingleton<fcStageManager>.Instance.sector;

                            if(_rtHeroIconPosition != null) {
                                if(sectorInfo != null) {
                                    if(sectorInfo._display_monster.Count > 0) {
                                        // Only the first entry of _display_monster is used. An
                                        // empty list leaves no portrait shown.
                                        fcDataInfoMonster monsterInfo = fcDataManager.Instance.GetDataInfo<fcDataInfoMonster>(sectorInfo._display_monster[0], fcE_DATAINFO_TYPE.Monster);

                                        // The portrait prefab is instantiated only once, under the
                                        // hero icon position, and is reused on later renders.
                                        if(_scMonsterInfo == null) {
                                            GameObject monsterinfoObj = null;
                                            fcUIUtil.CreateUIInstanceObject(out monsterinfoObj, fcResourceManager.LoadPrefab(AssetName.Prefab.MONSTERINFO_DRAGINFO), _rtHeroIconPosition.gameObject);

                                            _scMonsterInfo = monsterinfoObj.GetComponent<fcUI_MonsterInfo>();
                                        }

                                        if (_scMonsterInfo) {
                                            fcUIUtil.SetActive(_scMonsterInfo, true);
                                            // Scales the portrait to match the size of the hero
                                            // icon position.
                                            fcUIUtil.SetLocalScale(_scMonsterInfo.rectTransform, _rtHeroIconPosition.sizeDelta);
                                            _scMonsterInfo.SetData(monsterInfo);
                                        }
                                    }
                                }
                            }
                        } else {
                            // When the stage is not enabled, the plain stage icon replaces the
                            // portrait.
                            sprite_name = fcUIUtil.GetStageIconSpriteName(stageInfo);
                            _imgIcon.gameObject.SetActive(true);
                            
                            fcUIUtil.SetActive(_scMonsterInfo, false);
                        }
                    }

                    // In the enabled-portrait branch sprite_name stays empty, so the hidden icon's
                    // sprite is left alone.
                    if(!string.IsNullOrEmpty(sprite_name)) {
                        _imgIcon.sprite = fcResourceManager.Load<Sprite>(sprite_name);
                    }
                }

                if ( _txtPlaceDescription ) {
                    _txtPlaceDescription.text = stageInfo._stageName;
                }

                // Normal stages show their sector index counted from one: a _sectorIndex of 0 is
                // displayed as "1". This happens whichever icon branch ran above.
                if(stageInfo._stageType == StageType.Normal) {
                    fcUIUtil.SetActive(_goMissionNumber, true);

                    if(_txtMissionNumber) {
                        _txtMissionNumber.text = string.Format("{0}", stageInfo._sectorIndex + 1);
                    }
                }

                if ( _btnMove) {
                    // The button follows IsEnableStage, so a locked stage shows its row but can't
                    // be entered.
                    _btnMove.interactable = stageInfo.IsEnableStage();
                }
            }
            break;
            //===========
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.MissionRegion:
            {
                fcDataInfoStage stageInfo = _rewardPlaceInfo.rewardPlaceValue as fcDataInfoStage;

                if ( stageInfo == null ) {
                    break;
                }

                // The region is looked up by the stage's continent group and region group keys. If
                // no region is found, the row keeps its reset state.
                fcDataInfoStageRegion region = fcDataManager.Instance.GetStageRegionData(stageInfo._continentGroupKey, stageInfo._regionGroupKey);
                if ( region == null ) {
                    break;
                }

                if ( _imgIcon ) {
                    _imgIcon.gameObject.SetActive(true);
                    _imgIcon.sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetStageIconSpriteName(stageInfo));
                }

                if ( _txtPlaceDescription ) {
                    // SetText and Replace work on a shared static buffer that is read through
                    // p_temp_text. The three calls and the read that follows them must stay
                    // together, with no other text built in between.
                    fcGameText.SetText("UI_RewardPlaceTypeDesc_MissionRegion");
                    fcGameText.Replace("{Difficult}", fcUIUtil.GetStageDifficultText(stageInfo));
                    fcGameText.Replace("{Region}", region._name);

                    _txtPlaceDescription.text = fcGameText.p_temp_text;
                }

                if ( _btnMove ) {
                    _btnMove.interactable = stageInfo.IsEnableStage();
                }
            }
            break;
            //===========
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.RegionReward: {
                // RegionReward rows carry a wrapper object, not the region itself, so both the
                // wrapper and its region are null-checked.
                fcUI_RewardPlaceInfo_RegionReward regionReward = _rewardPlaceInfo.rewardPlaceValue as fcUI_RewardPlaceInfo_RegionReward;
                if(regionReward == null) {
                    break;
                }

                if(regionReward.p_stage_region == null) {
                    break;
                }

                fcDataInfoStageRegion region = regionReward.p_stage_region;
                int region_max_difficulty = region.EnableLastDifficulty();
                // A region counts as enabled only if it is enabled and its last enabled difficulty
                // reaches the requested one. For example, EnableLastDifficulty returning 2 with
                // _stage_difficulty 3 gives a locked row.
                bool is_enable_region = region.IsEnableRegion() && region_max_difficulty >= this._stage_difficulty;

                if ( _imgIcon ) {
                    _imgIcon.gameObject.SetActive(true);

                    string icon_sprite_key = string.Empty;
                    if(is_enable_region) {
                        icon_sprite_key = region._region_icon;
                    } else {
                        // A locked row picks its lock icon by continent: continent 1 uses the
                        // mission lock sprite, and any other continent uses the planet lock
                        // sprite.
                        if(region._continent == 1) {
                            icon_sprite_key = "UIW_MissionIcon_Lock";
                        } else {
                            icon_sprite_key = "UIW_PlanetIcon_Lock";
                        }
                    }

                    _imgIcon.sprite = fcResourceManager.Load<Sprite>(icon_sprite_key);
                }

                if ( _txtPlaceDescription ) {
                    fcGameText.SetText("UI_RewardPlaceTypeDesc_RegionReward");
                    fcGameText.Replace("{Region}", region._name);

                    _txtPlaceDescription.text = fcGameText.p_temp_text;
                }

                if ( _btnMove ) {
                    // The button matches the lock state computed above, not IsEnableStage.
                    _btnMove.interactable = is_enable_region;
                }
            }
            break;

            //===========
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.Company: {
                fcDataInfoCompanyProduct companyProduct = _rewardPlaceInfo.rewardPlaceValue as fcDataInfoCompanyProduct;
                if (companyProduct == null) {
                    break;
                }

                int product_one_key = 0;
                // The product key must map to a company key in the data manager. Otherwise the row
                // keeps its reset state.
                if(!fcDataManager.Instance._companyKeyByProductKey.TryGetValue(companyProduct._key, out product_one_key)) {
                    break;
                }

                int level_key = 0;
                if(!fcDataManager.Instance._productKeyByPlayerLevel.TryGetValue(companyProduct._key, out level_key)) {
                    level_key = 0;
                }

                // The company record supplies the description name. This case leaves the move
                // button's interactable state as it was.
                fcDataInfoCompany product_one = fcDataManager.Instance.GetDataInfo<fcDataInfoCompany>(product_one_key, fcE_DATAINFO_TYPE.Company);
                if (product_one == null) {
                    break;
                }

                if ( _imgIcon ) {
                    _imgIcon.gameObject.SetActive(true);
                    _imgIcon.sprite = fcResourceManager.Load<Sprite>(AssetName.Ui_Global.SPRITE_REWARD_PLACE_MAKING);
                }

                if(_txtPlaceDescription) {
                    _txtPlaceDescription.text = product_one._name;
                }
            }
            break;
            //===========
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.Shop: {
                fcDataInfoShopBase shopdata = _rewardPlaceInfo.rewardPlaceValue as fcDataInfoShopBase;
                if (shopdata == null) {
                    break;
                }

                // Jewel and card-exp-potion products show the generic shop icon with a "Shop -
                // category" label. Every other product uses its own image and product name. The
                // button is enabled in all three cases.
                if(shopdata._product_type == ProductType.Jewel) {
                    if ( _imgIcon ) {
                        _imgIcon.gameObject.SetActive(true);
                        _imgIcon.sprite = fcResourceManager.Load<Sprite>(AssetName.Ui_Global.SPRITE_REWARD_PLACE_SHOP);
                    }
                    if ( _txtPlaceDescription ) {
                        _txtPlaceDescription.text = string.Format("{0} - {1}"
                            , fcGameText.Instance.GetText("UX_Global_Bottom_Shop")
                            , fcGameText.Instance.GetText("ShopClassName_Jewel"));
                    }
                } else if(shopdata._product_type == ProductType.Item_CardExpPotion) {
                    if ( _imgIcon ) {
                        _imgIcon.gameObject.SetActive(true);
                        _imgIcon.sprite = fcResourceManager.Load<Sprite>(AssetName.Ui_Global.SPRITE_REWARD_PLACE_SHOP);
                    }
                    if ( _txtPlaceDescription ) {
                        _txtPlaceDescription.text = string.Format("{0} - {1}"
                            , fcGameText.Instance.GetText("UX_Global_Bottom_Shop")
                            , fcGameText.Instance.GetText("SYSTEM_Mileage"));

                    }
                } else {
                    if ( _imgIcon ) {
                        _imgIcon.gameObject.SetActive(true);
                        _imgIcon.sprite = fcResourceManager.Load<Sprite>(shopdata._product_res_img);
                    }
                    if ( _txtPlaceDescription ) {
                        _txtPlaceDescription.text = shopdata._product_name;
                    }
                }

                if ( _btnMove ) {
                    _btnMove.interactable = true;
                }
            }
            break;
            //===========
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.EquipmentBreak: {
                // rewardPlaceValue must hold a boxed rarity value here. A null value or a
                // different boxed type makes the unboxing cast throw.
                ITEM_RARITY_TYPE rarity_type = (ITEM_RARITY_TYPE)_rewardPlaceInfo.rewardPlaceValue;
                if ( _imgIcon ) {
                    _imgIcon.gameObject.SetActive(true);
                    _imgIcon.sprite = fcResourceManager.Load<Sprite>(AssetName.Ui_Global.SPRITE_REWARD_PLACE_EQUIPMENTBREAK);
                }
                if ( _txtPlaceDescription ) {
                    fcGameText.SetText("UI_RewardPlaceTypeDesc_EquipmentBreak");
                    // The text key is built from the enum member's name, so each rarity member
                    // needs a matching "UI_ItemRarity_" entry.
                    fcGameText.Replace("{Rarity}", fcGameText.Instance.GetText("UI_ItemRarity_" + rarity_type.ToString()));

                    _txtPlaceDescription.text = fcGameText.p_temp_text;
                }

                if ( _btnMove ) {
                    _btnMove.interactable = true;
                }
            }
            break;
            //===========
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.EquipmentBreakRarityAll:
            // The "RarityAll" variants need no value and show a fixed description.
            if ( _imgIcon ) {
                _imgIcon.gameObject.SetActive(true);
                _imgIcon.sprite = fcResourceManager.Load<Sprite>(AssetName.Ui_Global.SPRITE_REWARD_PLACE_EQUIPMENTBREAK);
            }
            if ( _txtPlaceDescription ) {
                _txtPlaceDescription.text = fcGameText.Instance.GetText("UI_RewardPlaceTypeDesc_EquipmentBreak_All");
            }

            if ( _btnMove ) {
                _btnMove.interactable = true;
            }
            break;
            //===========
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.HeroBreak: {
                HERO_RARITY_TYPE rarity_type = (HERO_RARITY_TYPE)_rewardPlaceInfo.rewardPlaceValue;

                if ( _imgIcon ) {
                    _imgIcon.gameObject.SetActive(true);
                    _imgIcon.sprite = fcResourceManager.Load<Sprite>(AssetName.Ui_Global.SPRITE_REWARD_PLACE_HEROBREAK);
                }
                if ( _txtPlaceDescription ) {
                    fcGameText.SetText("UI_RewardPlaceTypeDesc_HeroBreak");
                    fcGameText.Replace("{Rarity}", fcGameText.Instance.GetText("UI_HeroRarity_" + rarity_type.ToString()));

                    _txtPlaceDescription.text = fcGameText.p_temp_text;
                }

                if ( _btnMove ) {
                    _btnMove.interactable = true;
                }
            }
            break;
            //===========
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.HeroBreakRarityAll:
            if ( _imgIcon ) {
                _imgIcon.gameObject.SetActive(true);
                _imgIcon.sprite = fcResourceManager.Load<Sprite>(AssetName.Ui_Global.SPRITE_REWARD_PLACE_HEROBREAK);
            }
            if ( _txtPlaceDescription ) {
                _txtPlaceDescription.text = fcGameText.Instance.GetText("UI_RewardPlaceTypeDesc_HeroBreak_All");
            }

            if ( _btnMove ) {
                _btnMove.interactable = true;
            }
            break;
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.JewelBreak: {
                // Jewel break reuses the equipment break icon and the item rarity text keys, with
                // only its own description key.
                ITEM_RARITY_TYPE rarity_type = (ITEM_RARITY_TYPE)_rewardPlaceInfo.rewardPlaceValue;
                if ( _imgIcon ) {
                    _imgIcon.gameObject.SetActive(true);
                    _imgIcon.sprite = fcResourceManager.Load<Sprite>(AssetName.Ui_Global.SPRITE_REWARD_PLACE_EQUIPMENTBREAK);
                }
                if ( _txtPlaceDescription ) {
                    fcGameText.SetText("UI_RewardPlaceTypeDesc_JewelBreak");
                    fcGameText.Replace("{Rarity}", fcGameText.Instance.GetText("UI_ItemRarity_" + rarity_type.ToString()));

                    _txtPlaceDescription.text = fcGameText.p_temp_text;
                }

                if ( _btnMove ) {
                    _btnMove.interactable = true;
                }
            }
            break;
            //===========
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.JewelBreakRarityAll:
            if ( _imgIcon ) {
                _imgIcon.gameObject.SetActive(true);
                _imgIcon.sprite = fcResourceManager.Load<Sprite>(AssetName.Ui_Global.SPRITE_REWARD_PLACE_EQUIPMENTBREAK);
            }
            if ( _txtPlaceDescription ) {
                _txtPlaceDescription.text = fcGameText.Instance.GetText("UI_RewardPlaceTypeDesc_JewelBreak_All");
            }

            if ( _btnMove ) {
                _btnMove.interactable = true;
            }
            break;
            //===========
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.StarGate:
            if ( _imgIcon ) {
                _imgIcon.gameObject.SetActive(true);
                _imgIcon.sprite = fcResourceManager.Load<Sprite>(AssetName.Ui_Global.SPRITE_REWARD_PLACE_STARGATE);
            }
            if ( _txtPlaceDescription ) {
                _txtPlaceDescription.text = fcGameText.Instance.GetText("UI_HotTime_Popup_Title");
            }

            if ( _btnMove ) {
                fcStarGateInfo info = fcPlayerInfo.Instance.p_StarGateInfo;

                // Both times are compared against local DateTime.Now. The button is enabled only
                // while now lies between _startRemain and _endRemain. For example, a start 10
                // seconds ahead gives diffTime_Start = 10 > 0, so the row is disabled. An end 5
                // seconds past gives a negative diffTime_End, so it is also disabled.
                double diffTime_Start = (info._startRemain - DateTime.Now).TotalSeconds;
                TimeSpan diffTime_End = (info._endRemain - DateTime.Now);

                bool is_not_start = (diffTime_Start > 0) || (diffTime_End.TotalSeconds < 0);

                _btnMove.interactable = !is_not_start;
            }
            break;
            //===========
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.MiniMap:
            if ( _imgIcon ) {
                _imgIcon.gameObject.SetActive(true);
                _imgIcon.sprite = fcResourceManager.Load<Sprite>(AssetName.Ui_Global.SPRITE_REWARD_PLACE_MINIMAP);
            }
            if ( _txtPlaceDescription ) {
                _txtPlaceDescription.text = fcGameText.Instance.GetText("UI_RewardPopupReason_MinimapEvent");
            }

            if ( _btnMove ) {
                _btnMove.interactable = true;
            }
            break;
            //===========
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.RegionBoss:
            if ( _imgIcon ) {
                _imgIcon.gameObject.SetActive(true);
                _imgIcon.sprite = fcResourceManager.Load<Sprite>(AssetName.Ui_Global.SPRITE_REWARD_PLACE_REGIONBOSS);
            }
            if ( _txtPlaceDescription ) {
                _txtPlaceDescription.text = fcGameText.Instance.GetText("UI_RegionBoss_StageIcon_Text");
            }

            if ( _btnMove ) {
                // The button is enabled only when the player has at least one region boss in the
                // display list.
                _btnMove.interactable = fcPlayerInfo.Instance._region_boss_display_list.Count > 0 ? true : false;
            }
            break;
        }
    }
    //==================================================
    void _OnHandle_ClickContentMove() {
        // The click handler switches on the same place type as rendering. Most cases focus a slide
        // panel; Mission and Adventure set a shortcut instead.
        if(_rewardPlaceInfo == null) {
            return;
        }

        switch(_rewardPlaceInfo.rewardPlaceType) {
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.Mission:
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.Adventure:
            {
                fcDataInfoStage stageInfo = _rewardPlaceInfo.rewardPlaceValue as fcDataInfoStage;

                // Normal and RegionBoss stages open the mission shortcut with the stage key, and
                // Adventure passes the region group key. WorldBoss, Arena and Outpost need no key.
                // Any other stage type does nothing.
                switch(stageInfo._stageType) {
                    case StageType.Normal:
                    case StageType.RegionBoss: {
                        fcUIManager.Instance.SetShortcutContent(ShortcutContent.Battle_Mission, stageInfo._key);
                    }
                    break;
                    //===========
                    case StageType.Adventure: {
                        fcUIManager.Instance.SetShortcutContent(ShortcutContent.Battle_Adventure, stageInfo._regionGroupKey);
                    }
                    break;
                    //===========
                    case StageType.WorldBoss: {
                        fcUIManager.Instance.SetShortcutContent(ShortcutContent.Battle_WorldBoss, null);
                    }
                    break;
                    //===========
                    case StageType.Arena: {
                        fcUIManager.Instance.SetShortcutContent(ShortcutContent.Battle_Arena, null);
                    }
                    break;
                    //===========
                    case StageType.Outpost: {
                        fcUIManager.Instance.SetShortcutContent(ShortcutContent.Battle_Suppression, null);
                    }
                    break;
                }
            }
            break;
            
            //===========
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.MissionRegion: {
                // The target slide panel is focused first, and then sent a sub-type message.
                // RegionReward and Company follow the same two steps.
                fcUI_MainSlidePanelView.instance.SetFocusPanel(fcE_UI_Type.Slide_Mission_Minimap, false, true);

                fcDataInfoStage stageInfo = _rewardPlaceInfo.rewardPlaceValue as fcDataInfoStage;

                fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Minimap, (int)fcUI_Battle_Mission.fcE_Sub_Type.FocusStage, stageInfo._key);
            }
            break;
            //===========
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.RegionReward: {
                fcUI_MainSlidePanelView.instance.SetFocusPanel(fcE_UI_Type.Slide_Mission_Minimap, false, true);

                fcUI_RewardPlaceInfo_RegionReward regionReward = _rewardPlaceInfo.rewardPlaceValue as fcUI_RewardPlaceInfo_RegionReward;

                // The region comes from the same wrapper that set the lock state, and the
                // difficulty is the one stored by SetData.
                fcDataInfoStageRegion region = regionReward.p_stage_region;
                // FocusRegion carries continent, region key and the requested difficulty.
                fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Minimap,(int)fcUI_Battle_Mission.fcE_Sub_Type.FocusRegion, region._continent, region._regionKey, this._stage_difficulty);
            }
            break;
            //===========
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.Company: {
                fcUI_MainSlidePanelView.instance.SetFocusPanel(fcE_UI_Type.Slide_Npc_Making, false, true);
                fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Npc_Making,(int)fcUI_Company_MakingPanel.fcE_Sub_Type.FocusProduct, (_rewardPlaceInfo.rewardPlaceValue as fcDataInfoCompanyProduct)._key);
            }
            break;
            //===========
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.Shop: {
                fcDataInfoShopBase data = _rewardPlaceInfo.rewardPlaceValue as fcDataInfoShopBase;

                // Navigation for shop rows, Jewel products included, is left entirely to
                // GoToShopItem.
                fcUIUtil.GoToShopItem(data);
            }
            break;
            //===========
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.EquipmentBreak:
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.EquipmentBreakRarityAll: {
                // Each break variant, with or without a rarity, opens the same break panel. The
                // rarity is not passed on.
                fcUI_MainSlidePanelView.instance.SetFocusPanel(fcE_UI_Type.Slide_Npc_BreakEquipment, false, true);
            }
            break;
            //===========
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.HeroBreak:
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.HeroBreakRarityAll: {
                fcUI_MainSlidePanelView.instance.SetFocusPanel(fcE_UI_Type.Slide_Npc_BreakHero, false, true);
            }
            break;
            //===========
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.JewelBreak:
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.JewelBreakRarityAll: {
                fcUI_MainSlidePanelView.instance.SetFocusPanel(fcE_UI_Type.Slide_Npc_BreakJewel, false, true);
            }
            break;
            //===========
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.StarGate: {
                // StarGate rows open the hero lobby panel.
                fcUI_MainSlidePanelView.instance.SetFocusPanel(fcE_UI_Type.Slide_Hero_Lobby, false, true);
            }
            break;
            //===========
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.MiniMap: {
                fcUI_MainSlidePanelView.instance.SetFocusPanel(fcE_UI_Type.Slide_Mission_Minimap, false, true);
            }
            break;
            //===========
            case fcUI_Define.UI_RewardPlace.RewardPlaceType.RegionBoss: {
                fcUI_MainSlidePanelView.instance.SetFocusPanel(fcE_UI_Type.Slide_Mission_Minimap, false, true);
            }
            break;
        }
    }
    //==================================================
}

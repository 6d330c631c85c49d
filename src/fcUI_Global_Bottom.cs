/*
 * Bottom bar of the main scene. It has four tab buttons that focus slide panels, their "new"
 * badges, and a main-quest button. _OnAwake builds tab entries in a fixed order, and
 * _SetNewIconAmount indexes that list by a category's integer value, so the list order is what
 * maps categories to tabs. While enabled in the main scene, a coroutine recomputes badge counts
 * every half second. Start and UpdateMainQuest messages set the quest button from a StateType, and
 * a click acts on the last state stored.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_Global_Bottom : fcUIBase
{
    public enum fcE_Sub_Type
    {
        ChangeMainSlidePanel = 0,
        UpdateMainQuest,
        UpdateNewIconStatus,
    };

    /// <summary>
    /// Holds references for one tab, found by child name in _AddButton. _select_image marks the
    /// focused tab. _new_icon and _new_amount form its badge.
    /// </summary>
    public class ButtonInfo
    {
        public fcE_UI_Type _ui_type;
        public fcUIButton _tab_button;
        public string _tab_name = string.Empty;
        public GameObject _select_image;
        public Image _new_icon;
        public Text _new_amount;
    }

    /// <summary>
    /// Set on awake and cleared on destroy, so instance is null whenever no bar is alive.
    /// </summary>
    static fcUI_Global_Bottom _instance = null;

    [SerializeField]
    fcUI_Global_Bottom_Indicator _viewHelpSlider = null;
    [SerializeField]
    fcUIButton _btnMainQuest = null;
    [SerializeField]
    Image _imgMainQuest = null;
    [SerializeField]
    Text _txtMainQuest = null;
    [SerializeField]
    fcUI_ClickAction_Wave _actionMainQuest = null;

    fcEffectObject _effectReward = null;

    /// <summary>
    /// The last state given to UpdateMainQuestStatus. OnHandle_OpenMainQuest branches on it.
    /// </summary>
    fcUI_Define.UI_MainQuestState.StateType _eMainQuestType;

    List<ButtonInfo> _button_list = new List<ButtonInfo>();

    Coroutine _coUpdateNewIconStatus = null;

    /// <summary>
    /// Every badge uses the Completed sprite by default. Prepared appears only on the NPC tab when
    /// no company product is complete.
    /// </summary>
    Sprite _sprite_Company_Completed;
    Sprite _sprite_Company_Prepared;

    /// <summary>
    /// GetMainQuestState sets this when a current main quest exists. The End state consumes it
    /// once. Since GetMainQuestState runs only in Start, the rocket effect plays only if a quest
    /// existed at Start and End arrives later.
    /// </summary>
    bool _is_show_rocket_button = false;

    #region Properties

    public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Panel_Main_Bottom; } }

    static public fcUI_Global_Bottom instance
    {
        get { return _instance; }
    }

    #endregion

    #region Initialize & Finalize

    protected override void _OnAwake()
    {
        // The _AddButton call order fixes list indices 0 to 3 as NPC, Hero, Battle and Shop.
        _instance = this;

        _AddButton(fcE_UI_Type.Slide_Npc_Panel, "Tab_NPC", "UX_Global_Bottom_NPC", AssetName.Sound.UISOUND_COMMON_MENU_BUTTONCLICK_1);
        _AddButton(fcE_UI_Type.Slide_Hero_Panel, "Tab_Hero", "UX_Global_Bottom_Hero", AssetName.Sound.UISOUND_COMMON_MENU_BUTTONCLICK_1);
        _AddButton(fcE_UI_Type.Slide_Mission_Panel, "Tab_Battle", "UX_Global_Bottom_Battle", AssetName.Sound.UISOUND_COMMON_MENU_BUTTONCLICK_1);
        _AddButton(fcE_UI_Type.Slide_Shop_Panel, "Tab_Shop", "UX_Global_Bottom_Shop", AssetName.Sound.UISOUND_COMMON_MENU_BUTTONCLICK_1);

        // This replaces the serialized reference with the first indicator found among the
        // children, then hands it every tab.
        _viewHelpSlider = gameObject.GetComponentInChildren<fcUI_Global_Bottom_Indicator>();
        _viewHelpSlider.Init(_button_list.ToArray());

        if(_btnMainQuest)
        {
            _btnMainQuest.soundNamePressRelease = fcSingleton<fcSoundManager>.Instance.GetFileName( fcE_SOUND_TYPE.COMMON_PROGRESS_BUTTON_1 );
            _btnMainQuest.onClick.AddListener(OnHandle_OpenMainQuest);
        }

        _sprite_Company_Completed = fcResourceManager.Load<Sprite>(AssetName.Ui_Global.SPRITE_COMPANY_MAKE_COMPLETED);
        _sprite_Company_Prepared = fcResourceManager.Load<Sprite>(AssetName.Ui_Global.SPRITE_COMPANY_MAKE_PREPARED);
    }

    void _AddButton(fcE_UI_Type ui_type, string tab_name, string button_name, string soundName)
    {
        ButtonInfo info = new ButtonInfo();
        info._ui_type = ui_type;
        info._tab_button = fcUIUtil.FindComponent<fcUIButton>(gameObject, tab_name);
        info._tab_name = tab_name;
        // An empty sound name leaves the button's existing press sound in place.
        if (soundName != string.Empty && info._tab_button )
        {
            info._tab_button.soundNamePressRelease = soundName ;
        }
        fcSingleton<fcUIManager>.Instance.SetUILabel(info._tab_button.gameObject, "Text", fcSingleton<fcGameText>.Instance.GetText(button_name));
        // Each lambda captures its own ui_type, so every tab focuses its own panel.
        info._tab_button.onClick.AddListener(() => { _ChangeHeroInfoType(ui_type); });

        // The badge image is a NewTag child of the tab, and its count text is a NewAmount child of
        // the badge. Both start hidden.
        info._new_icon = fcUIUtil.FindComponent<Image>(info._tab_button.gameObject, "NewTag");
        info._new_amount = fcUIUtil.FindComponent<Text>(info._new_icon.gameObject, "NewAmount");
        fcUIUtil.SetActive(info._new_icon, false);

        info._select_image = fcUIUtil.FindChild(info._tab_button.gameObject, "Select");

        _button_list.Add(info);
    }

    public ButtonInfo GetButtonInfo(fcE_UI_Type ui_type)
    {
        // Returns null when no tab has that UI type.
        return _button_list.Find(item => item._ui_type == ui_type);
    }

    protected override void _OnDestroy()
    {
        _instance = null;
        _sprite_Company_Completed = null;
        _sprite_Company_Prepared = null;
    }

    void Start()
    {
        // This is the only call to GetMainQuestState. Later updates come from UpdateMainQuest
        // messages with an explicit state.
        UpdateMainQuestStatus( GetMainQuestState() );
    }

    void OnEnable()
    {
        // Enabling restarts the badge loop, and OnDisable stops it, so badges refresh only while
        // the bar is enabled.
        _UpdateNewIconStatus();
    }

    void OnDisable()
    {
        if (_coUpdateNewIconStatus != null)
            StopCoroutine(_coUpdateNewIconStatus);
        _coUpdateNewIconStatus = null;
    }

    #endregion

    void _ChangeHeroInfoType(fcE_UI_Type ui_type)
    {
        fcUI_MainSlidePanelView.instance.SetFocusPanel(ui_type, false, true);
    }

    void _UpdateFocusPanel()
    {
        fcUI_MainSlidePanelView.PanelInfo panelview = fcUI_MainSlidePanelView.instance.GetCurrentPanelInfo();

        for (int i = 0; i < _button_list.Count; i++)
        {
            // Only the tab whose type matches the current panel shows its Select image. If none
            // matches, all are hidden.
            if (_button_list[i]._ui_type == panelview._panel.p_ui_type)
            {
                _button_list[i]._select_image.SetActive(true);
            }
            else
            {
                _button_list[i]._select_image.SetActive(false);
            }
        }
    }

    public void UpdateFocusPanelHelper(fcUI_MainPanelBase focusPanelInfo)
    {
        if (focusPanelInfo == null)
            return;

        _viewHelpSlider.SetData(focusPanelInfo);
    }

    #region _UpdateNewIconStatus

    void _UpdateNewIconStatus()
    {
        // Outside MainScene no loop starts, so badges keep their last values.
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAME_SCENE_TYPE.MainScene)
            return;

        if (_coUpdateNewIconStatus != null)
            StopCoroutine(_coUpdateNewIconStatus);
        _coUpdateNewIconStatus = StartCoroutine(_UpdateNewIconStatus_Co());
    }

    IEnumerator _UpdateNewIconStatus_Co()
    {
        while (true)
        {
            // NPC
            int complatedCount = fcSingleton<fcPlayerInfo>.Instance.GetComplanyProductCompleteCount();
            // When the company panel instance is missing, the can-make count is treated as 0.
            int canMakeProductCount = fcUI_CompanyScrollPanel.instance == null ? 0 : fcUI_CompanyScrollPanel.instance.GetCanMakeProductCount();

            bool showComplateIcon = complatedCount > 0;
            // For example, 2 completed and 5 makeable shows 2 with the Completed sprite. 0
            // completed and 5 makeable shows 5 with the Prepared sprite. If both are 0, the badge
            // hides.
            int showCount = showComplateIcon ? complatedCount : canMakeProductCount;
            _SetNewIconAmount( fcUI_Define.UI_MainSlidePanel.PanelCategory.NPC, showCount > 0, showCount, showComplateIcon );
            
            // Hero
            int newtag = 0;
            // Sums the new-tag counts of every activity category from Friend up to, but not
            // including, Max.
            for (fcUI_Define.UI_ActivityPanel.PanelCategory i = fcUI_Define.UI_ActivityPanel.PanelCategory.Friend; i < fcUI_Define.UI_ActivityPanel.PanelCategory.Max; i++)
            {
                newtag += fcSingleton<fcUIManager>.Instance.GetUpdateHeroTabNewtagCount(i);
            }
            _SetNewIconAmount(fcUI_Define.UI_MainSlidePanel.PanelCategory.Hero, newtag > 0, newtag );

            // Shop
            newtag = 0;
            fcUI_ShopPanel shopPanel = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_ShopPanel>(fcE_UI_Type.Slide_Shop_Panel);
            // When the shop or battle panel is not loaded, its badge is left untouched instead of
            // cleared.
            if (shopPanel != null)
            {
                newtag = shopPanel.GetFreeCountTotal();
                _SetNewIconAmount(fcUI_Define.UI_MainSlidePanel.PanelCategory.Shop, newtag > 0, newtag);
            }

			// Battle
			newtag = 0;
			fcUI_BattlePanel battlePanel = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_BattlePanel>(fcE_UI_Type.Slide_Mission_Panel);
			if (battlePanel != null)
			{
				newtag = battlePanel.GetNewAmount();
				_SetNewIconAmount(fcUI_Define.UI_MainSlidePanel.PanelCategory.Battle, newtag > 0, newtag);
			}

			yield return new WaitForSeconds(0.5f);
        }
    }

    void _SetNewIconAmount(fcUI_Define.UI_MainSlidePanel.PanelCategory category, bool isEnable, int amount, bool showComplete = true)
    {
        // The category's integer value is used directly as the index into _button_list.
        int index = (int)category;
        Image target = _button_list[index]._new_icon;

        if (target == null)
            return;

        target.sprite = showComplete ? _sprite_Company_Completed : _sprite_Company_Prepared;

        fcUIUtil.SetActive(target, isEnable);
        // The count text is written only when the badge is shown, so a hidden badge keeps its old
        // number.
        if (isEnable)
            _button_list[index]._new_amount.text = amount.ToString();

        return;
    }
    #endregion

    /// <summary>
    /// The checks run in order: no current quest gives End, no active quest info gives Open, a
    /// completed one gives Complete, and anything else gives InProgress.
    /// </summary>
    fcUI_Define.UI_MainQuestState.StateType GetMainQuestState()
    {
        fcDataInfoQuest cur_main_quest = fcSingleton<fcPlayerInfo>.Instance.GetCurrentMainQuest();
        if (cur_main_quest == null)
        {
            // if there is no reference main quest, That is game is end
            // 메인 퀘스트가 없으면 게임의 끝이라고 가정 합니다.
            return fcUI_Define.UI_MainQuestState.StateType.End;
        }
        _is_show_rocket_button = true;

        ActiveQuestInfo Info = fcSingleton<fcPlayerInfo>.Instance.GetActiveQuestInfo(cur_main_quest._key);
        if (Info == null)
        {
            return fcUI_Define.UI_MainQuestState.StateType.Open;
        }

        if (Info._is_completed)
        {
            // completed 상태, 보상을 받아도 됨.
            return fcUI_Define.UI_MainQuestState.StateType.Complete;
        }

        return fcUI_Define.UI_MainQuestState.StateType.InProgress;
    }

    void UpdateMainQuestStatus(fcUI_Define.UI_MainQuestState.StateType state, bool isMainQuestEnd = false)
    {
        _eMainQuestType = state;

        // If _imgMainQuest is null, the switch is skipped and isCompleted stays false, so the
        // reward effect turns off even for Complete.
        bool isCompleted = false;

        if (_imgMainQuest)
        {
            switch (state)
            {
                case fcUI_Define.UI_MainQuestState.StateType.Open:
                case fcUI_Define.UI_MainQuestState.StateType.ShortCutContent:
                case fcUI_Define.UI_MainQuestState.StateType.InProgress:
                    _imgMainQuest.sprite = fcResourceManager.Load<Sprite>("UI_MainQuestIcon_Orange");
                    break;
                case fcUI_Define.UI_MainQuestState.StateType.Complete:
                case fcUI_Define.UI_MainQuestState.StateType.ReceiveReward:
                    isCompleted = true;
                    _imgMainQuest.sprite = fcResourceManager.Load<Sprite>("UI_MainQuestIcon_Green");
                    break;
                case fcUI_Define.UI_MainQuestState.StateType.End: 
                    { 
                        _imgMainQuest.sprite = fcResourceManager.Load<Sprite>("UI_MainQuestIcon_Rocket");
                        // End hides the text object, and no branch here shows it again.
                        _txtMainQuest.gameObject.SetActive(false); 

                        if( _is_show_rocket_button )
                        {
                            _is_show_rocket_button = false;
                            fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.Show_Rocket_button, _imgMainQuest.gameObject );
                        }
                    } break;
            }
        }

        if (_txtMainQuest)
        {
            // The text key is built from the state name, for example Complete becomes
            // "UI_MainQuest_Complete".
            _txtMainQuest.text = fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_MainQuest_{0}", state.ToString()));

            string replacedText = string.Empty;
            fcDataInfoQuest Info = fcSingleton<fcPlayerInfo>.Instance.GetCurrentMainQuest();
            if (Info != null)
            {
                ActiveQuestInfo actvieQuestInfo = fcSingleton<fcPlayerInfo>.Instance.GetActiveQuestInfo(Info._key);
                int progressValue = actvieQuestInfo != null ? actvieQuestInfo._value : 0; // Slider drag value.
                int fixValue = 0;
                // Progress is capped at the goal. For example, a value of 7 with a condition of 5
                // shows 5 of 5.
                fixValue = Mathf.Min(progressValue, Info._questConditionValue); // For the initial value for safety 
                // SetText loads the template into fcGameText's shared buffer, each Replace edits
                // it, and p_temp_text reads the result, so this order is required.
                fcGameText.SetText("UI_QuestDragInfo_ProgressNum");
                fcGameText.Replace("{currentValue}", fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Small, fixValue));
                fcGameText.Replace("{needValue}", fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Small, Info._questConditionValue));
                replacedText = fcGameText.p_temp_text;
            }
            // With no current quest, replacedText stays empty and {Value} is removed.
            _txtMainQuest.text = _txtMainQuest.text.Replace("{Value}", replacedText);
        }

        _SetRecieveRewardState(isCompleted);
    }

    void _SetRecieveRewardState(bool active)
    {
        // The effect is created once, on the first active call, and marked non-life-cycle. Later
        // calls only toggle it.
        if (_effectReward == null && active)
        {
            _effectReward = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.MainQuestComplete, _btnMainQuest.gameObject);
            _effectReward.isNonLifeCycleEffect = true;
            _effectReward.transform.localScale = Vector3.one;
        }
        fcUIUtil.SetActive(_effectReward, active);
    }

    void OnHandle_OpenMainQuest()
    {
        fcUI_MainQuestPopup _dragPopup = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_MainQuestPopup>(fcE_UI_Type.Popup_Hero_Lobby_MainQuest);

        // The popup is loaded on demand for every state except End. End opens planet selection
        // instead.
        if (_dragPopup == null && _eMainQuestType != fcUI_Define.UI_MainQuestState.StateType.End)
            _dragPopup = fcSingleton<fcUIManager>.Instance.LoadUI<fcUI_MainQuestPopup>(fcE_UI_Type.Popup_Hero_Lobby_MainQuest, fcE_Canvas_SortOrder.Popup);

        switch (_eMainQuestType)
        {
            // These states open the quest popup normally. ShortCutContent and ReceiveReward call
            // methods on the popup object directly.
            case fcUI_Define.UI_MainQuestState.StateType.Normal:
            case fcUI_Define.UI_MainQuestState.StateType.Open:
            case fcUI_Define.UI_MainQuestState.StateType.InProgress:
            case fcUI_Define.UI_MainQuestState.StateType.Complete:
            case fcUI_Define.UI_MainQuestState.StateType.Reward:
                fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_MainQuest, null, fcE_Canvas_SortOrder.Popup);
                break;
            case fcUI_Define.UI_MainQuestState.StateType.ShortCutContent:    
                _dragPopup.SetShortCutContent(); 
                break;
            case fcUI_Define.UI_MainQuestState.StateType.ReceiveReward: 
                _dragPopup.GetQuestReward();   
                break;
            case fcUI_Define.UI_MainQuestState.StateType.End:                
                fcSingleton<fcUIManager>.Instance.OpenUI( fcE_UI_Type.Popup_Planet_Select, null, fcE_Canvas_SortOrder.Popup );
                // After planet selection opens, the icon switches from the rocket to the planet
                // sprite.
                _imgMainQuest.sprite = fcResourceManager.Load<Sprite>("UI_MainQuestIcon_Planet");
                break;
        }
    }

    #region BindFunction

    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        switch ((fcE_Sub_Type)ui_info._sub_type)
        {
            case fcE_Sub_Type.ChangeMainSlidePanel:
                _UpdateFocusPanel();
                break;

            case fcE_Sub_Type.UpdateMainQuest:
                // _data_int1 is cast to the quest state, and _data_bool1 is passed as
                // isMainQuestEnd.
                UpdateMainQuestStatus((fcUI_Define.UI_MainQuestState.StateType)ui_info._data_int1, ui_info._data_bool1);
                break;

            case fcE_Sub_Type.UpdateNewIconStatus:
                _UpdateNewIconStatus();
                break;
        }
    }

    #endregion
}

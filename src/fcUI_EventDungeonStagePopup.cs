/*
 * Shows one event dungeon's entry popup: its deck slots, point gauge with four claimable
 * milestones, remaining challenges, event stamina cost, talent-point preset picker, stage
 * attribute icons and an auto-replay toggle. OnAwake builds child widgets and wires listeners
 * once. _OpenUI then takes an EventDungeonDetailInfo, copies it into _eventDetailInfo, pairs it
 * with the player's event entry and the static fcDataInfoEventDungeon row, fills every panel and
 * starts a stamina polling coroutine. Later _BindFunction messages re-copy the details and redraw
 * deck and rewards, apply a preset chosen elsewhere, or resync the replay toggle. _SetReward fills
 * _lstReceiveAbleReward, which the reward press and click handlers then check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_EventDungeonStagePopup : fcUI_PopupBase
{
    /// <summary>
    /// The numeric order of these values matters because _BindFunction casts the incoming integer
    /// _sub_type straight to this enum.
    /// </summary>
    public enum fcE_Sub_Type
    {
        Refresh = 0,
        SelectPreset,
        RefreshAutoReplay,
    }

    [Serializable]
    public class DeckSlot
    {
        public GameObject _goSlot;
        public fcUIButton _btnHero;
        public GameObject _goHeroPosition;
        public Image _imgCondition;
        public GameObject _goNotOwned;
    }

    [Serializable]
    public class EventReward
    {
        public fcUIButton _btnReward;
        public RectTransform _rtBtnReward;
        public Text _TxtRewardPoint;
        public GameObject _goCheck;
        public fcEffectObject _effReceiveReward;
    }

    #region Inspector
    [SerializeField] private fcUIButton _btnCover;
    [SerializeField] private fcUIButton _btnClose;
    [SerializeField] private Text _txtTitle;
    [SerializeField] private fcUIButton _btnDeckSetting;
    [SerializeField] private Text _txtDeckSettingCondition;
    [SerializeField] private Text _txtEventGoal;
    [SerializeField] private Slider _sldRewardGuage;
    [SerializeField] private Text _txtDescTitle;
    [SerializeField] private GameObject _goEventInfo;
    [SerializeField] private fcUI_ScrollRect _scrollRect_Desc;
    [SerializeField] private Text _txtDesc;
    [SerializeField] private Text _txtChallengeCount;
    [SerializeField] private fcUIButton _btnBattleStart;
    [SerializeField] private fcUIToggle _toggle_replay;
    [SerializeField] private Text _toggle_replay_text;
    [SerializeField] private Text _txtStamina;
    [SerializeField] private Text _txtAttributeAndDesc;
    [SerializeField] private Text _txtCurPointTitle;
    [SerializeField] private Text _txtCurPoint;

    [SerializeField] private DeckSlot[] _lstDeckSlot = new DeckSlot[5];
    /// <summary>
    /// Filled in OnAwake with one hero info widget per deck slot, created under that slot's hero
    /// position object, so each index matches _lstDeckSlot.
    /// </summary>
    private fcUI_HeroCommonInfo[] _lstDeckInfo = new fcUI_HeroCommonInfo[5];

    [SerializeField] private GameObject _goEventRewardInfo;

    [SerializeField] private EventReward[] _lstEventReward = new EventReward[4];
    /// <summary>
    /// Created lazily by _SetReward the first time a milestone becomes claimable, then kept and
    /// only toggled on or off.
    /// </summary>
    private fcEffectObject[] _lstEventRewardEffect = new fcEffectObject[4];

    #region Attribute
    [SerializeField] private fcUI_StageAttributeInfo[] _lstStageAttributeInfo = new fcUI_StageAttributeInfo[6];
    #endregion

    #region Talent Point Preset
    [SerializeField] private fcUIButton _btnPreset;
    private RectTransform _rtArrow = null;
    [SerializeField] private Text _txtSelectedPreset;
    private fcUI_TalentPointPresetItem[] _lstPresetItem = new fcUI_TalentPointPresetItem[5];

    [SerializeField] private GameObject _goAttributeBase;
    [SerializeField] private GameObject _goAttribute;


    [SerializeField] private fcUI_ScrollRect _presetScrollList = null;
    private GridLayoutGroup _presetGrid = null;
    private RectTransform _rtPresetContent = null;

    [SerializeField] private fcTweenUIPosition _presetTweenPos = null;
    [SerializeField] private fcTweenCanvasGroupFade _presetTweenFade = null;

    protected byte _presetIndex = 0;
    protected bool _isOpenPreset = false;
    #endregion Talent Point Preset

    #endregion
    private fcUI_RewardTooltip _toolTip = null;

    private EventDungeonInfo _eventDungeonInfo = null;
    private fcDataInfoEventDungeon _eventDungeonData = null;

    /// <summary>
    /// Set from the last achievement threshold in _OpenUI; reaching it counts as finishing the
    /// event, so it also disables battle start and caps the shown current point.
    /// </summary>
    private int _max_rewardPoint = 0;

    private const int _baseHeightCount = 5;
    /// <summary>
    /// Height of one description text row; SetCellHeight multiplies it by the row count.
    /// </summary>
    private float _addHeightSize = 28;

    private EventDungeonDetailInfo _eventDetailInfo = new EventDungeonDetailInfo();

    private const float startTxtSize = (float)152.2;
    private const float oneTxtSize = 24F;
    private const float baseTxtOffsetMin = (float)25.5;

    /// <summary>
    /// Indices of milestones reached but not yet claimed, rebuilt on every _SetReward; a press on
    /// one of these claims it instead of showing its tooltip.
    /// </summary>
    List<int> _lstReceiveAbleReward = new List<int>();

    private StringBuilder _sbStaminaValue = new StringBuilder();

    bool _isToggleImpossible = false;
    /// <summary>
    /// True while server time is still before the event start; blocks deck editing, automatic deck
    /// setup and battle start.
    /// </summary>
    bool _isPrevEventStart = false;

    fcUI_HeroSettingMenu _heroMenu;
    /// <summary>
    /// -1 means no hero drop menu is open; otherwise the deck slot the menu is attached to, so a
    /// second tap on that slot closes it.
    /// </summary>
    int _currentSelectHeroIndex = -1;

    #region properties

    #region override properties

    public override fcE_UI_Type p_ui_type
    {
        get { return fcE_UI_Type.Popup_EventDungeonStagePopup; }
    }

    #endregion override properties

    #endregion properties

    #region Unity messages
    protected override void OnAwake()
    {
        if (_btnCover)
        {
            _btnCover.onClick.AddListener(_CloseWindow);
        }

        if (_btnClose)
        {
            _btnClose.onClick.AddListener(_CloseWindow);
        }

        if (_btnDeckSetting)
        {
            _btnDeckSetting.onClick.AddListener(_OnHandle_DeckSetting);
            fcUIUtil.SetGameTextToChild(_btnDeckSetting.gameObject, "Text", "UI_Battle_Arena_SetDeckShortcut");
        }

        if (_btnBattleStart)
        {
            fcUIUtil.SetGameTextToChild(_btnBattleStart.gameObject, "Text", "UI_Battle_Mission_Start");
            _btnBattleStart.p_inputSkipInterval = 2.0f;
            _btnBattleStart.onClick.AddListener(_OnHandle_BattleStart);
        }

        if (_txtAttributeAndDesc)
        {
            _txtAttributeAndDesc.text = fcSingleton<fcGameText>.Instance.GetText("UI_EventDungeon_TalentIcon");
        }

        if (_txtCurPointTitle)
        {
            _txtCurPointTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_EventDungeon_CurrentPoint_Title");
        }

        //event reward
        for (int i = 0; i < _lstEventReward.Length; i++)
        {
            // The for variable is shared by every iteration, so each closure needs its own copy to
            // report the right reward slot.
            int index = i;

            // Holding a reward button shows its contents and releasing hides them, while a full
            // click tries to claim it.
            _lstEventReward[i]._btnReward.onPressDown.AddListener(() => { this._OnHandle_ShowToolTip(index); });
            _lstEventReward[i]._btnReward.onPressUp.AddListener(() => { this._OnHandle_CloseTooltip(); });
            _lstEventReward[i]._btnReward.onClick.AddListener(() => { this._OnHandle_ReceiveReward(index); });
            _lstEventReward[i]._rtBtnReward = _lstEventReward[i]._btnReward.GetComponent<RectTransform>();
        }

        #region Tooltip Create
        GameObject toolTip = null;
        fcUIUtil.CreateUIInstanceObject(out toolTip, fcResourceManager.LoadPrefab("UIH_RewardToolTip"), _goEventRewardInfo, string.Empty);
        _toolTip = toolTip.GetComponent<fcUI_RewardTooltip>();

        if (_toolTip)
        {
            _toolTip.CloseToolTip();
            _toolTip.close_delayTime = 0.5f;
        }
        #endregion

        //deck
        for (int i = 0; i < _lstDeckSlot.Length; i++)
        {
            // Per-iteration copy so each slot's click closure opens the menu for its own index.
            int index = i;

            if (_lstDeckInfo[i] == null)
            {
                GameObject goInfo = null;
                fcUIUtil.CreateUIInstanceObject(out goInfo, fcResourceManager.LoadPrefab(AssetName.Prefab.HERO_COMMON_INFO), _lstDeckSlot[i]._goHeroPosition, string.Empty);
                _lstDeckInfo[i] = goInfo.GetComponent<fcUI_HeroCommonInfo>();
            }

            if (_lstDeckSlot[i]._btnHero)
            {
                _lstDeckSlot[i]._btnHero.onClick.AddListener(() => { this._ShowHeroDropMenu(index); });
            }

            if(_lstDeckSlot[i]._goNotOwned)
            {
                fcUIUtil.SetGameTextToChild(_lstDeckSlot[i]._goNotOwned, "Text", "UI_HeroDragInfo_NotOwned");
            }
        }

        #region Preset
        if (_btnPreset)
        {
            _btnPreset.onClick.AddListener(_OnHandle_OpenPreset);
            _rtArrow = fcUIUtil.FindComponent<RectTransform>(_btnPreset.gameObject, "Arrow");
        }

        GameObject presetSlot = fcUIUtil.FindChild(this.gameObject, "TalentpointSlot");
        _rtPresetContent = fcUIUtil.FindComponent<RectTransform>(presetSlot, "Content");

        GameObject go = fcResourceManager.LoadPrefab(AssetName.Prefab.TALENTPOINT_PRESETITEM);
        int count = 0;
        // Four preset items are built; the content height below uses the same count, e.g. cell
        // height 60 and spacing 10 give 60*4 + 10*3 = 270.
        for (int i = 0; i < 4; i++)
        {
            if (go != null && _presetScrollList != null)
            {
                GameObject goItem = null;
                fcUIUtil.CreateUIInstanceObject(out goItem, go, _presetScrollList.content.gameObject, string.Empty);
                _lstPresetItem[i] = goItem.GetComponent<fcUI_TalentPointPresetItem>();
                count++;
            }
        }

        _SetPresetItem(1);

        if (_presetScrollList && _presetScrollList.content)
        {
            _presetGrid = _presetScrollList.content.GetComponent<GridLayoutGroup>();
            _presetScrollList.content.sizeDelta = new Vector2(_presetScrollList.content.sizeDelta.x, _presetGrid.cellSize.y * count + _presetGrid.spacing.y * (count - 1));
        }
        #endregion Preset

        if (_toggle_replay_text != null)
        {
            _toggle_replay_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Repeat_Toggle");
        }

        // The position is computed once from _goAttribute with a 150-unit leftward offset and
        // shared by all attribute icons.
        Vector3 attributeTooltipPos = fcUI_PlayerTooltip.p_instance.CalcTooltipPosition(fcUI_PlayerTooltip.TooltipType.Normal, _goAttribute, new Vector3(-150f, 0f), this.gameObject);
        for (int i = 0; i < _lstStageAttributeInfo.Length; i++)
        {
            if (_lstStageAttributeInfo[i])
            {
                _lstStageAttributeInfo[i].SetTooltipPos(attributeTooltipPos);
            }
        }

        if (_goAttributeBase != null)
        {
            fcUIUtil.SetActive(_goAttributeBase, false);
        }

        // The hero drop menu is a single shared instance, parented to this popup until a deck slot
        // tap moves it under that slot.
        GameObject goHeroMenu = fcResourceManager.LoadPrefabAndInstantiate("UI_HeroSettingMenu");
        _heroMenu = goHeroMenu.GetComponent<fcUI_HeroSettingMenu>();
        _heroMenu.p_rtTransform.SetParent(this.transform);
    }
    /// <summary>
    /// Briefly activates the menu so its Canvas can be set to stop overriding sorting and follow
    /// this popup's order, then hides it until a slot is tapped.
    /// </summary>
    void Start()
    {
        _heroMenu.gameObject.SetActive(true);
        var v = _heroMenu.GetComponent<Canvas>();
        if (v != null)
        {
            v.overrideSorting = false;
        }
        _heroMenu.gameObject.SetActive(false);
    }

    #endregion
    #region Method
    /// <summary>
    /// Expects param to be an EventDungeonDetailInfo; when the player has no matching event entry
    /// it stops after copying, leaving the other panels as they were.
    /// </summary>
    protected override void _OpenUI(object param = null)
    {
        base._OpenUI(param);

        _eventDetailInfo.Copy((EventDungeonDetailInfo)param);

        _eventDungeonInfo = fcSingleton<fcPlayerInfo>.Instance.p_lstEventDungeon.Find(item => item._event_no == _eventDetailInfo._event_no);

        if (_eventDungeonInfo == null)
        {
            return;
        }

        // Compare below zero means the current server time is earlier than the event start, so the
        // event has not begun yet.
        _isPrevEventStart = DateTime.Compare(fcSingleton<fcPlayerInfo>.Instance.GetCurServerTime(), _eventDungeonInfo._event_start_time) < 0;

		_eventDungeonData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEventDungeon>(_eventDungeonInfo._event_key, fcE_DATAINFO_TYPE.EventDungeon);

        if (_eventDungeonData != null)
        {
            if (_btnDeckSetting)
            {
                // A Hero-type deck is fixed by the event data and never editable; other deck types
                // become editable once the event has started.
                _btnDeckSetting.interactable = _eventDungeonData._eventDungeonDeckType == fcE_EventDungeonDeckType.Hero ? false : !_isPrevEventStart;
            }

            if (_txtTitle)
            {
                _txtTitle.text = _eventDungeonData._name;
            }

            if (_txtDescTitle)
            {
                _txtDescTitle.text = _eventDungeonData._name;
            }

            if (_txtDesc)
            {
                _txtDesc.text = _eventDungeonData._storyDescription;
            }

            _SetDeckSettingCondition(_eventDungeonData._eventDungeonDeckType);

            _SetRewardCondition(_eventDungeonData._eventDungeonRewawrdCondition);

            bool isCostDeck = _eventDungeonData._eventDungeonDeckType == fcE_EventDungeonDeckType.Cost;

            for (int i = 0; i < _lstDeckSlot.Length; i++)
            {
                // A Cost deck shows the cost icon on every slot; otherwise a slot shows a
                // condition icon only when the event data lists a non-None condition for that
                // index.
                bool show = isCostDeck || (_eventDungeonData._eventDungeonDeckTypeValue1.Length > i && _eventDungeonData._eventDungeonDeckTypeValue1[i] != fcE_EventDungeonDeckTypeValue.None);

                fcUIUtil.SetActive(_lstDeckSlot[i]._imgCondition, show);

                string imgName = string.Empty;

                if (isCostDeck)
                {
                    imgName = "UI_HeroCostIcon";
                }
                else if (show)
                {
                    imgName = fcUIUtil.GetSpriteImgNameByEventDungeonType(_eventDungeonData._eventDungeonDeckTypeValue1[i]);
                }

                if (_lstDeckSlot[i]._imgCondition != null && imgName != string.Empty)
                {
                    _lstDeckSlot[i]._imgCondition.sprite = fcResourceManager.Load<Sprite>(imgName);
                }
            }

            #region Event Reward
            
            for (int i = 0; i < _lstEventReward.Length; i++)
            {
                if (_lstEventReward[i] == null)
                {
                    continue;
                }

                // Reward buttons beyond the number of configured thresholds keep their old text.
                if (_eventDungeonData._lstAhievePointValue.Count <= i)
                {
                    continue;
                }

                if (_lstEventReward[i]._TxtRewardPoint != null)
                {
                    _lstEventReward[i]._TxtRewardPoint.text = string.Format("{0}", fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Big, _eventDungeonData._lstAhievePointValue[i]));
                }

                fcUIUtil.SetActive(_lstEventReward[i]._goCheck, false);
            }

            _max_rewardPoint = _eventDungeonData._lstAhievePointValue[_eventDungeonData._lstAhievePointValue.Count - 1];

            _SetDeck();

            _SetReward();

            #endregion

        }

        if (_btnBattleStart)
        {
            // Battle start is allowed only before the maximum point is reached and after the event
            // has begun; e.g. thresholds ending at 400 with 400 points disable it.
            _btnBattleStart.interactable = _eventDetailInfo._point < _max_rewardPoint && !_isPrevEventStart;
        }

        // Runs after _SetDeck, so any server-side deck change arrives later through a Refresh
        // message.
        _AutoDeckSettingByHeroType();

        SetTalentPointPreset();

        if (_txtChallengeCount != null)
        {
            string msg = fcSingleton<fcGameText>.Instance.GetText("UI_EventDungeon_ChallengeCount");

            // Remaining challenges never show below zero: a limit of 5 with 7 plays displays 0.
            msg = msg.Replace("{currentValue}", (_eventDetailInfo == null ? 0 : Mathf.Max(0, _eventDungeonData._maxDungeonPlayCount - _eventDetailInfo._play_cnt)).ToString());
            msg = msg.Replace("{MaxValue}", (_eventDungeonData == null ? 0 : _eventDungeonData._maxDungeonPlayCount).ToString());
            _txtChallengeCount.text = msg;
        }

        if (_txtCurPoint != null)
        {
            // The displayed point is capped at the final threshold, so 450 points against a 400
            // maximum shows 400.
            _txtCurPoint.text = fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Big, Mathf.Min(_max_rewardPoint, _eventDetailInfo == null ? 0 : _eventDetailInfo._point));
        }

        if (_toggle_replay)
        {
            // Listeners are removed before isOn is set so restoring the saved state does not open
            // the auto-replay settings popup.
            _toggle_replay.onValueChanged.RemoveAllListeners();
            _toggle_replay.isOn = _IsAutoReplay();
            _toggle_replay.onValueChanged.AddListener(_ToggleReplay);
        }

        if (_eventDungeonData != null)
        {
            // Loads the stage's sector data so its feature types can be read for the attribute
            // icons.
            fcSingleton<fcStageManager>.Instance.LoadStageInfoOnly(_eventDungeonData._stageKey);
            SetAttributeIcon(fcSingleton<fcStageManager>.Instance.sector);
        }
        else
        {
            fcUIUtil.SetActive(_goAttributeBase, false);
        }

        SetCellHeight();

        StartCoroutine("_UpdateAdventureStaminaInfo");
    }

    /// <summary>
    /// Waits one frame, then refreshes every half second while the popup runs: the stamina label
    /// shows the stage cost, red when the player's event stamina is below it.
    /// </summary>
    IEnumerator _UpdateAdventureStaminaInfo()
    {
        yield return null;

        fcDataInfoStage stageData = _eventDungeonData == null ? null : fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>(_eventDungeonData._stageKey, fcE_DATAINFO_TYPE.Stage);

        int useStamina = stageData == null ? 0 : stageData._staminaValue;

        StaminaInfo stamina_info = null;

        while (true)
        {
            fcSingleton<fcPlayerInfo>.Instance.GetStaminaInfo(STAMINA_TYPE.Event, out stamina_info);

            // Missing stamina info counts as zero stamina, so any nonzero cost is shown in red.
            int maxStamina = stamina_info == null ? 0 : (int)stamina_info._stamina;

            bool isEnableStamina = maxStamina >= useStamina;

            if (_txtStamina)
            {
                fcGameText.SetText("UI_StageInfoPopup_TicketAmount");
                string strAmount = fcUIUtil.ConvertNumberToString(useStamina);

                string_Expension.Reset(_sbStaminaValue);

                if (isEnableStamina)
                {
                    _sbStaminaValue.Append(strAmount);
                }
                else
                {
                    _sbStaminaValue.Append("<color=" + fcUIUtil.ConvertColorString(Color.red) + ">");
                    _sbStaminaValue.Append(strAmount);
                    _sbStaminaValue.Append("</color>");
                }

                fcGameText.Replace("{currentValue}", _sbStaminaValue.ToString());
                fcGameText.Replace("{needValue}", fcUIUtil.ConvertNumberToString(useStamina));

                _txtStamina.text = _sbStaminaValue.ToString();


                // For deck types other than Hero the start time is rechecked on every tick, so the
                // deck setting button unlocks once the event begins while the popup stays open.
                if (_eventDungeonInfo != null && _eventDungeonData != null && _eventDungeonData._eventDungeonDeckType != fcE_EventDungeonDeckType.Hero)
                {
                    _isPrevEventStart = DateTime.Compare(fcSingleton<fcPlayerInfo>.Instance.GetCurServerTime(), _eventDungeonInfo._event_start_time) < 0;

                    if (_btnDeckSetting)
                    {
                        _btnDeckSetting.interactable = !_isPrevEventStart;
                    }
                }
            }

            yield return new WaitForSeconds(0.5f);
        }
    }


    #region Deck

    /// <summary>
    /// Builds the label as "title - value", where the value text key ends with the deck type's enum
    /// name.
    /// </summary>
    void _SetDeckSettingCondition(fcE_EventDungeonDeckType type)
    {
        if (_txtDeckSettingCondition)
        {
            string title = fcSingleton<fcGameText>.Instance.GetText("UI_EventDungeon_DeckSettingCondition_Title");

            string value = fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_EventDungeon_DeckSettingCondition_{0}", type));

            _txtDeckSettingCondition.text = string.Format("{0} - {1}", title, value);
        }
    }

    /// <summary>
    /// Same "title - value" pattern as the deck condition, keyed by the reward condition's enum
    /// name.
    /// </summary>
    void _SetRewardCondition(fcE_EventDungeonRewardCondition type)
    {
        if (_txtEventGoal)
        {
            string title = fcSingleton<fcGameText>.Instance.GetText("UI_EventDungeon_EventTargetCondition_Title");

            string value = fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_EventDungeon_EventTargetCondition_{0}", type));

            _txtEventGoal.text = string.Format("{0} - {1}", title, value);
        }
    }

    /// <summary>
    /// Closes any open hero menu first, since it may be parented under a slot widget that is about
    /// to be refilled.
    /// </summary>
    void _SetDeck()
    {
        _ResetDropMenu();

        for (int i = 0; i < _lstDeckSlot.Length; i++)
        {
            bool notOwned = false;
            bool grayScale = false;

            // For a Hero deck each slot is a fixed hero key from the event data: key 0 hides the
            // slot, an unowned key shows that hero grayed with the not-owned marker, and an owned
            // one shows the player's hero.
            if (_eventDungeonData._eventDungeonDeckType == fcE_EventDungeonDeckType.Hero)
            {
                fcUIUtil.SetActive(_lstDeckSlot[i]._btnHero, true);

                HeroInfo hi = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(_eventDungeonData._eventDungeonDeckTypeValue2[i]);

                grayScale = notOwned = (hi == null);

                if (_eventDungeonData._eventDungeonDeckTypeValue2[i] == 0)
                {
                    fcUIUtil.SetActive(_lstDeckSlot[i]._btnHero, false);
                    // An empty key is grayed but without the not-owned marker, since there is no
                    // hero to own.
                    notOwned = false;
                }
                else if (hi == null)
                {
                    _lstDeckInfo[i].SetData(_eventDungeonData._eventDungeonDeckTypeValue2[i], false, 0);
                }
                else
                {
                    _lstDeckInfo[i].SetData(hi.hero_no, false, false, false, true);
                }
            }
            else
            {
                // For other deck types the slot shows the hero the player placed there, and the
                // button is hidden when that entry is missing or zero.
                fcUIUtil.SetActive(_lstDeckSlot[i]._btnHero, _eventDetailInfo._hero_no.Length > i && _eventDetailInfo._hero_no[i] != 0);

                _lstDeckInfo[i].SetData(_eventDetailInfo._hero_no[i], false, false, false, true);
            }

            _lstDeckInfo[i].SetGrayScale(grayScale);

            fcUIUtil.SetActive(_lstDeckSlot[i]._goNotOwned, notOwned);
        }
    }

    #endregion

    #region Reward

    /// <summary>
    /// Turns the point total into a gauge split into four equal quarters, one per threshold, then
    /// marks each milestone as claimed, claimable or locked; it reads thresholds 0 to 3, so it
    /// expects at least four.
    /// </summary>
    void _SetReward()
    {
        float fillTargetSize = 0;
        float oneSliderWidth = 1F / 4F;

        int currentPoint = _eventDetailInfo._point;

        for (int i = 0; i < 4; i++)
        {
            // While the total has passed threshold i (only the first three are checked), the
            // leftover above that threshold becomes the progress into the next segment.
            if (i < 3 && _eventDungeonData._lstAhievePointValue[i] - _eventDetailInfo._point < 0)
            {
                currentPoint = _eventDetailInfo._point - _eventDungeonData._lstAhievePointValue[i];
            }
            else
            {
                // Example with thresholds 100, 200, 300, 400 and 250 points: i=1 leaves 50, then
                // at i=2 the segment is 300-200=100, rate 0.5, fill 0.25*2 + 0.5*0.25 = 0.625.
                float segmentWidth = (float)_eventDungeonData._lstAhievePointValue[i] - (float)(i == 0 ? 0 : _eventDungeonData._lstAhievePointValue[i - 1]);
                float rate = (float)currentPoint / segmentWidth;

                fillTargetSize = Mathf.Max(0, oneSliderWidth * (float)i + (rate * oneSliderWidth));
                break;
            }
        }

        if (_sldRewardGuage)
        {
            // The fill is scaled by 0.95, so 0.625 becomes 0.59375; totals past the last threshold
            // can exceed 1 and the Slider clamps to its maximum.
            _sldRewardGuage.value = fillTargetSize * (1F - 0.05F);
        }

        _lstReceiveAbleReward.Clear();

        for (int i = 0; i < _lstEventReward.Length; i++)
        {
            // A missing claimed flag counts as not claimed.
            bool isReceiveReward = _eventDetailInfo.is_rewarded.Length > i && _eventDetailInfo.is_rewarded[i];

            bool receiveAble = false;

            fcUIUtil.SetActive(_lstEventReward[i]._goCheck, isReceiveReward);

            if (_lstEventReward[i]._btnReward)
            {
                _lstEventReward[i]._btnReward.interactable = !isReceiveReward;
            }

            if (isReceiveReward == false)
            {
                // An unclaimed milestone is claimable once the point total reaches its threshold;
                // e.g. 250 points makes thresholds 100 and 200 claimable.
                receiveAble = _eventDetailInfo._point >= _eventDungeonData._lstAhievePointValue[i];

                if (receiveAble)
                {
                    _lstReceiveAbleReward.Add(i);
                }
            }

            if (receiveAble && _lstEventRewardEffect[i] == null)
            {
                _lstEventRewardEffect[i] = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.AttendanceTimeReward, _lstEventReward[i]._btnReward.gameObject, 1);
                _lstEventRewardEffect[i].isNonLifeCycleEffect = true;
                _lstEventRewardEffect[i].transform.localScale = Vector3.one;
            }

            fcUIUtil.SetActive(_lstEventRewardEffect[i], receiveAble);
        }
    }
    #endregion

    /// <summary>
    /// Sizes the description box by row count: preferred width 2500 in a 400-wide box gives 7 rows,
    /// so 7*28 + 8 = 204; fewer rows are raised to 5, giving 148.
    /// </summary>
    public void SetCellHeight()
    {
        int rowCountTarget = Mathf.CeilToInt(_txtDesc.preferredWidth / _txtDesc.rectTransform.rect.width);

        rowCountTarget = Mathf.Max(rowCountTarget, _baseHeightCount);
        _txtDesc.rectTransform.sizeDelta = new Vector2(_txtDesc.rectTransform.sizeDelta.x, (rowCountTarget * _addHeightSize) + 8F);
    }

    //각 영웅 키와 매칭되는 히어로가 없을 경우 빈 dequip을 넣어준 상태로 만들어버림
    //물론 실행 후 서버로 체크해서 PlayerEventDungeonInfo를 세팅함
    private void _AutoDeckSettingByHeroType()
    {
        // Deck changes are not sent before the event starts.
        if (_isPrevEventStart)
        {
            return;
        }

        if (_eventDungeonData._eventDungeonDeckType == fcE_EventDungeonDeckType.Hero)
        {
            bool isChanged = false;

            // Built fresh each time: an owned hero goes into its fixed slot and an unowned one
            // leaves 0.
            ulong[] deck = new ulong[5];

            for (int i = 0; i < 5; i++)
            {
                HeroInfo hi = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(_eventDungeonData._eventDungeonDeckTypeValue2[i]);

                //하나라도 값이 바뀔시
                if (hi != null)
                {
                    // Only slots holding an owned hero are compared; one mismatch is enough to
                    // send the whole deck once.
                    if (isChanged == false)
                    {
                        isChanged = (_eventDetailInfo._hero_no[i] != hi.hero_no);
                    }

                    deck[i] = hi.hero_no;
                }
                else
                {
                    deck[i] = 0;
                }
            }

            if (isChanged)
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Event.Packet_SetEventDungeonDeckInfoReq(_eventDetailInfo._event_no, deck);
            }
        }
    }

    #region Delegate Method

    private void _OnHandle_DeckSetting()
    {
        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_EventDungeonDeckSettingPopup, fcSingleton<fcPlayerInfo>.Instance.p_currentEventDungeonInfo, fcE_Canvas_SortOrder.Popup);
    }

    /// <summary>
    /// The preset index chosen in this popup is sent with the start request.
    /// </summary>
    private void _OnHandle_BattleStart()
    {
        if (_isPrevEventStart)
        {
            return;
        }

        fcDataInfoStage stageData = _eventDungeonData == null ? null : fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>(_eventDungeonData._stageKey, fcE_DATAINFO_TYPE.Stage);

        // Every failing check except equipment and jewel shows its own message box before
        // returning false.
        if (IsStageEnter(stageData) == false)
        {
            return;
        }

        // With a replay toggle present, the stored auto-replay settings for this stage type are
        // sent as a repeat battle request before the start request.
        if (_toggle_replay != null)
        {
            fcUserConfig.AutoReplayInfo autoReplayInfo = fcSingleton<fcUserConfig>.Instance.GetAutoReplayInfo(stageData._stageType);

            fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.RepeatBattleReq(autoReplayInfo._auto_battle_type, autoReplayInfo._repeat_count, stageData._key);
        }

        fcSingleton<fcNetManager>.Instance.m_packetHandler_Event.Packet_StartEventDungeonReq(_eventDetailInfo._event_no, false, _presetIndex);
    }

    /// <summary>
    /// 보상 받기
    /// </summary>
    /// <param name="index">_lstEventReward에 들어갈 리스트 인덱스</param>
    private void _OnHandle_ReceiveReward(int index)
    {
        // Clicks on locked or already claimed milestones send nothing; the server request uses the
        // reward slot index.
        if (_lstReceiveAbleReward.Count > 0 && _lstReceiveAbleReward.FindIndex(item => item == index) != -1)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Event.Packet_ReceiveEventDungeonRewardReq(_eventDetailInfo._event_no, index);
        }
    }

    /// <summary>
    /// 툴팁 보여주기
    /// </summary>
    /// <param name="index">_lstEventReward에 들어갈 리스트 인덱스</param>
    private void _OnHandle_ShowToolTip(int index)
    {
        // Claimable milestones show no tooltip, so pressing them only leads to the claim on click.
        if (_lstReceiveAbleReward.Count > 0 && _lstReceiveAbleReward.FindIndex(item => item == index) != -1)
        {
            return;
        }

        List<fcUI_RewardTooltip.RewardTooltipData> totalValueData = new List<fcUI_RewardTooltip.RewardTooltipData>();

        int rewardGroupKeyValue = _eventDungeonData._lstRewardGroupKey[index];

        List<fcDataInfoReward> lstData = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(rewardGroupKeyValue);

        if (lstData == null)
        {
            return;
        }

        for (int i = 0; i < lstData.Count; i++)
        {
            int checkValue = -1;

            //key값이 없으면 타입으로만 검사
            if (lstData[i]._rewardKey == 0)
            {
                checkValue = totalValueData.FindIndex(item => item._rewardType == lstData[i]._rewardType);
            }
            else //key값이 있으면 Key값으로 검사
            {
                checkValue = totalValueData.FindIndex(item => item._key == lstData[i]._rewardKey);
            }

            //획득할 리스트에 있는 값과 같으면 값만 추가
            if (checkValue != -1)
            {
                totalValueData[checkValue]._value += lstData[i]._rewardValue;
            }
            else //없으면 새로 추가
            {
                totalValueData.Add( new fcUI_RewardTooltip.RewardTooltipData(lstData[i]));
            }
        }

        // Each milestone also lists its event coin amount, taken from the coin values at the same
        // index.
        totalValueData.Add( new fcUI_RewardTooltip.RewardTooltipData( fcE_REWARD_TYPE.Item_Key, _eventDungeonData == null ? 99 : _eventDungeonData._eventCoinKey, _eventDungeonData._lstEventCoinValue[index],
                            ITEM_RARITY_TYPE.Common));

        if (totalValueData.Count > 0)
        {
            Vector3 pos = Vector3.down * 50;

            // The shared player tooltip is closed first so the two tooltips are not shown
            // together.
            fcUI_PlayerTooltip.p_instance.CloseTooltip(true);

            _toolTip.Show(base.gameObject, _lstEventReward[index]._rtBtnReward, totalValueData, pos);
        }
    }

    private void _OnHandle_CloseTooltip()
    {
        if (_toolTip && _toolTip.IsActiveSelf)
        {
            _toolTip.CloseToolTip();
        }
    }
    #endregion Delegate Method

    #region Talent Point Preset
    /// <summary>
    /// Checks run in order: data present, at least one hero in the deck, enough event stamina,
    /// final point not reached, play limit not reached, then equipment and jewel counts.
    /// </summary>
    bool IsStageEnter(fcDataInfoStage stageData)
    {
        bool ret = true;

        if (_eventDungeonData == null)
        {
            return false;
        }

        if (stageData == null)
        {
            return false;
        }

        bool isDeckEmpty = true;

        // Stops at the first nonzero hero; an all-zero or empty deck stays empty and blocks entry.
        for (int i = 0; i < _eventDetailInfo._hero_no.Length; i++)
        {
            isDeckEmpty = _eventDetailInfo._hero_no[i] == 0;

            if (isDeckEmpty == false)
            {
                break;
            }
        }

        if (isDeckEmpty)
        {
            string message = fcSingleton<fcGameText>.Instance.GetText("UI_Message_BattleStartFailed_NotEnoughDeck");

            message = message.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetText("UI_BattlePanelButton_EventDungeon"));
            message = message.Replace("{Count}", "1");

            fcSingleton<fcUIManager>.Instance.ShowMessageBox(message);

            return false;
        }

        StaminaInfo staminaData = null;
        fcSingleton<fcPlayerInfo>.Instance.GetStaminaInfo(STAMINA_TYPE.Event, out staminaData);

        int myStamina = staminaData == null ? 0 : (int)staminaData._stamina;

        // Example: 3 stamina against a cost of 5 blocks entry with the not-enough-stamina message.
        if (myStamina < stageData._staminaValue)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Stamina_EventDungeon_NotEnough"));
            return false;
        }

        if (_max_rewardPoint <= _eventDetailInfo._point)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("SYSTEM_EVENTDUNGEON_ERR3"));
            return false;
        }

        if (_eventDungeonData._maxDungeonPlayCount <= _eventDetailInfo._play_cnt)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_EventDungeon_EnterOverCount"));
            return false;
        }

        if (fcSingleton<fcPlayerInfo>.Instance.CheckEquipmentCount(stageData) == false)
        {
            return false;
        }

        if (fcSingleton<fcPlayerInfo>.Instance.CheckJewelCount(stageData) == false)
        {
            return false;
        }

        return ret;
    }

    /// <summary>
    /// Starts from the player's saved preset, lets the premium check adjust it, and snaps the list
    /// closed without animation.
    /// </summary>
    protected void SetTalentPointPreset()
    {
        _presetIndex = (byte)fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset;
        //프리미엄 인덱스 검사
        fcSingleton<fcPlayerInfo>.Instance.CheckTalentPointPresetPremium(ref _presetIndex, false);

        _isOpenPreset = false;
        _SelectPresetIndex(_presetIndex, true);
    }

    protected void _SetPresetItem(int subType)
    {
        for ( int i = 0; i < _lstPresetItem.Length; ++i )
        {
            if (_lstPresetItem[i] && _lstPresetItem[i] != null)
            {
                // Passes the popup type and sub type to every item, flagging the item at the last
                // array index.
                _lstPresetItem[i].SetData(this.p_ui_type, subType, i, i == _lstPresetItem.Length - 1);
            }
        }
    }

    /// <summary>
    /// Each press flips the list between open and closed.
    /// </summary>
    private void _OnHandle_OpenPreset()
    {
        _isOpenPreset = !_isOpenPreset;
        this._SetOpenPresetList();
    }

    // 팝업 창에서 프리셋을 선택했을 경우 버튼에 보여지는 텍스트를 바꿔주고 프리셋 리스트를 다시 갱신
    protected void _SelectPresetIndex(int index, bool Immediately = false)
    {
        _presetIndex = (byte)index;
        // The premium check may change _presetIndex through the ref before it is labeled and later
        // sent with battle start.
        fcSingleton<fcPlayerInfo>.Instance.CheckTalentPointPresetPremium(ref _presetIndex, true);

        // 현재 선택된 프리셋 이름 보여주기
        if (_txtSelectedPreset)
        {
            // Index 4 gets the fixed arena preset label instead of a player-named preset.
            if (_presetIndex == 4)
            {
                _txtSelectedPreset.text = fcSingleton<fcGameText>.Instance.GetText("PlayerTalentPopup_Talent_PresetArena");
            }
            else
            {
                string presetName = "";
                if (fcSingleton<fcPlayerInfo>.Instance.playerTalentInfo._player_talent_info_preset.Length > _presetIndex)
                {
                    presetName = fcNetManager.ConvertString(fcSingleton<fcPlayerInfo>.Instance.playerTalentInfo._player_talent_info_preset[_presetIndex]._preset_name);
                }

                // Unnamed presets fall back to a numbered label shown one-based, so index 0 reads
                // as 1.
                if (presetName == "")
                {
                    _txtSelectedPreset.text = fcSingleton<fcGameText>.Instance.GetText("PlayerTalentPopup_Talent_PresetIndex");
                    _txtSelectedPreset.text = _txtSelectedPreset.text.Replace("{Value}", (_presetIndex + 1).ToString());
                }
                else
                {
                    _txtSelectedPreset.text = presetName;
                }
            }
        }

        this._SetOpenPresetList(Immediately);
    }

    /// <summary>
    /// Open puts the arrow 5 units up and turned 180 degrees, tweens the list to y 0 and alpha 1;
    /// closed moves it to y 300 and alpha 0, and Immediately applies the end values without a
    /// tween.
    /// </summary>
    private void _SetOpenPresetList(bool Immediately = false)
    {
        if (_rtArrow)
        {
            _rtArrow.anchoredPosition = new Vector2(_rtArrow.anchoredPosition.x, _isOpenPreset ? 5 : 0);
            _rtArrow.localRotation = Quaternion.Euler(new Vector3(0f, 0f, _isOpenPreset ? 180 : 0));
        }

        if (_presetTweenPos)
        {
            _presetTweenPos._targetValue = new Vector3(0f, _isOpenPreset ? 0 : 300, 0f);
            if (Immediately)
            {
                _presetTweenPos.rectTransform.anchoredPosition = _presetTweenPos._targetValue;
            }
            else
            {
                _presetTweenPos.PlayAnimation();
            }
        }

        if (_presetTweenFade)
        {
            _presetTweenFade._targetValue = _isOpenPreset ? 1 : 0;
            if (Immediately)
            {
                _presetTweenFade._target.alpha = _presetTweenFade._targetValue;
            }
            else
            {
                _presetTweenFade.PlayAnimation();
            }
        }

        // Items are refreshed only when opening, so they show current preset data each time the
        // list appears.
        if (_isOpenPreset)
        {
            for (int i = 0; i < _lstPresetItem.Length; i++)
            {
                if (_lstPresetItem[i])
                {
                    _lstPresetItem[i].SetData(i);
                }
            }
        }
    }

    #endregion Talent Point Preset

    #region Attribute
    /// <summary>
    /// 스테이지 속성 아이콘들 세팅
    /// </summary>
    private void SetAttributeIcon(fcStageSector sector)
    {
        // A null sector counts as having no features, which hides the whole attribute area.
        int attributeCount = (sector == null ? 0 : sector._stage_feature_types.Count);

        fcUIUtil.SetActive(_goAttributeBase, attributeCount > 0);

        if (attributeCount > 0)
        {
            for (int i = 0; i < _lstStageAttributeInfo.Length; i++)
            {
                // A slot is shown only when the stage has that many features and the feature type
                // exists in the stage feature table; features past the sixth slot are not shown.
                bool activeSelf = attributeCount > i;

                if (activeSelf)
                {
                    activeSelf = fcSingleton<fcDataManager>.Instance._other_data.dicStageFeature.ContainsKey(sector._stage_feature_types[i]);
                }

                fcUIUtil.SetActive(_lstStageAttributeInfo[i], activeSelf);

                if (activeSelf)
                {
                    _lstStageAttributeInfo[i].SetData(fcSingleton<fcDataManager>.Instance._other_data.dicStageFeature[sector._stage_feature_types[i]]);
                }
            }
        }
    }
    #endregion Attribute

    private void _ToggleReplay(bool is_on)
    {
        if (_isToggleImpossible == true)
        {
            if (is_on)
            {
                // Setting isOn inside the listener calls it again with false, which just returns.
                _toggle_replay.isOn = false;
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Repeat_Check_Clear"));
            }
            return;
        }

        // Any other change, on or off, opens the auto-replay settings popup for event dungeons
        // instead of changing the setting here.
        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_AutoReplaySetting, StageType.EventDungeon_Normal, fcE_Canvas_SortOrder.Popup);
    }

    private bool _IsAutoReplay()
    {
        fcUserConfig.AutoReplayInfo autoReplayInfo = fcSingleton<fcUserConfig>.Instance.GetAutoReplayInfo(StageType.EventDungeon_Normal);

        // Auto replay counts as on whenever the saved battle type for event dungeons is anything
        // but None.
        return autoReplayInfo._auto_battle_type != REPEATE_BATTLE_TYPE.None;
    }

    #region 히어로 드롭메뉴 관련
    /// <summary>
    /// 히어로 선택창 초기화(닫는게 아님)
    /// </summary>
    private void _ResetDropMenu()
    {
        // Clears the selected slot too, so the next tap on any slot opens the menu fresh.
        _currentSelectHeroIndex = -1;
        _heroMenu.gameObject.SetActive(false);
    }

    /// <summary>
    /// 히어로 드롭메뉴 표시
    /// </summary>
    /// <param name="index">덱슬롯 index</param>
    private void _ShowHeroDropMenu(int index)
    {
        if (_lstDeckInfo.Length > index && _lstDeckInfo[index] != null)
        {
            // The menu is hidden first, so tapping a new slot moves it and tapping the same slot
            // again leaves it closed.
            if (_heroMenu.gameObject.activeInHierarchy)
            {
                _heroMenu.gameObject.SetActive(false);
            }

            if (_currentSelectHeroIndex != index)
            {
                _currentSelectHeroIndex = index;

                // The menu is filled from the slot widget's character key and moved under that
                // slot at zero offset and unit scale.
                _heroMenu.SetData_HeroKey(_lstDeckInfo[index].characterData._key);
                _heroMenu.p_rtTransform.SetParent(_lstDeckInfo[index].transform);

                _heroMenu.transform.localPosition = Vector3.zero;
                _heroMenu.transform.localScale = Vector3.one;
                _heroMenu.gameObject.SetActive(true);
            }
            else
            {
                _currentSelectHeroIndex = -1;
            }
        }
    }
    #endregion

    protected override void _CloseWindow()
    {
        // The hero menu and the shared player tooltip are closed before the base close.
        _ResetDropMenu();
        fcUI_PlayerTooltip.p_instance.CloseTooltip(true);
        base._CloseWindow();
    }
    #endregion

    #region Overrides

    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        switch ((fcE_Sub_Type)ui_info._sub_type)
        {
            case fcE_Sub_Type.Refresh:
                // A refresh only redraws deck and rewards; challenge count, current point and the
                // battle button keep the values set in _OpenUI.
                _eventDetailInfo.Copy((EventDungeonDetailInfo)ui_info._data_object);

                _SetDeck();
                _SetReward();

                break;

            case fcE_Sub_Type.SelectPreset:
                // A preset picked in another window closes the list with its tween and shows the
                // new selection.
                _isOpenPreset = false;
                _SelectPresetIndex(ui_info._data_int1);
                break;

            case fcE_Sub_Type.RefreshAutoReplay:
                {
                    if (_toggle_replay)
                    {
                        // Same listener swap as in _OpenUI, so syncing the toggle to saved
                        // settings does not reopen the settings popup.
                        _toggle_replay.onValueChanged.RemoveAllListeners();
                        _toggle_replay.isOn = _IsAutoReplay();
                        _toggle_replay.onValueChanged.AddListener(_ToggleReplay);
                    }
                }
                break;
        }
    }

    #endregion Overrides
}

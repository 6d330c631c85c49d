/*
 * Drives the world boss mission panel. _OnAwake caches the child widgets and wires the buttons
 * once. Every later redraw reads the shared fcBattleManager worldBossInfo, ranking and damage
 * values instead of keeping its own copy of the boss state. World boss info is requested from
 * _OpenUI (throttled), SetShow and Update, and _BindFunction routes incoming UI messages to
 * _UpdateWorldBossInfo and the other update methods. Update ticks the start and rank countdowns
 * each frame, while a coroutine started in OnEnable polls World Boss stamina. CheckLockStatus
 * swaps the main content for a lock overlay until the content is open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Also serves as a sub panel of the main slide view; Enter, Leave and SlideCompletion are the sub
/// panel hooks, and only Leave does any work.
/// </summary>
public class fcUI_Battle_WorldBoss : fcUIBase, fcUI_ISubPanel
{
    /// <summary>
    /// Each value selects one branch of _BindFunction after ui_info._sub_type is cast to this enum,
    /// so the values must stay in step with whatever sends these messages.
    /// </summary>
    public enum fcE_Sub_Type
    {
        UpdateWorldBossInfo,
        UpdateWorldBossReward,
        UpdateWorldBossRank,
		Refresh,
    }

    DateTime _startTime = DateTime.Now + TimeSpan.FromDays(3);
    /// <summary>
    /// Placeholder five minutes ahead; _UpdateWorldBossInfo sets it again each time the Started
    /// state arrives, and Update compares it against the current time.
    /// </summary>
    DateTime _rankUpdateTime = DateTime.Now + TimeSpan.FromMinutes(5);
	/// <summary>
	/// Created on the first ShowPopup call and reused after that; _UpdateWorldBossRank only touches
	/// it when it exists and is active in the hierarchy.
	/// </summary>
	fcUI_Battle_WorldBoss_Popup _popup = null;

    GameObject _topPenel = null;
    Text _stateText = null;
    Image _stateImage = null;

    Slider _hpSlider = null;
    Text _hpBarText = null;

    fcUIButton _startButton = null;
    fcUIButton _receiveRewardButton = null;
    fcUIButton _helpButton = null;
    
    GameObject _bottomPanel = null;
    GameObject _timeBar = null;
    Text _timeBarText = null;
    Text _maxDamageText = null;
    Text _prevRankText = null;
    Text _currentRankText = null;
    Text _rankUpdateTimeText = null;
    fcUIButton _showRankButton = null;
    fcUIButton _showRewardButton = null;

    [SerializeField]
    fcUIButton _btnHeroPreference = null;

    /// <summary>
    /// Latch that lets Update send a single info request per expired rank countdown;
    /// _UpdateWorldBossInfo clears it on every call, even when the info is null.
    /// </summary>
    bool _isRankUpated = false;

    [SerializeField]
    CanvasGroup _mainCanvasGroup;
    [SerializeField]
    CanvasGroup _lockCanvasGroup;
    [SerializeField]
    Text _txtLockPlayerLevel;
    [SerializeField]
    Text _txtLockDescription;

    [SerializeField]
    GameObject _goAttributeBase;
    [SerializeField]
    GameObject _goAttribute;
    [SerializeField]
    GameObject _goSkillIcon;
    [SerializeField]
    fcUI_StageAttributeInfo[] _lstStageAttributeInfo = new fcUI_StageAttributeInfo[3];

    /// <summary>
    /// Pool of skill icon wrappers that grows on demand through _GetSkillIconInfo and never
    /// shrinks; entries are hidden before each refill.
    /// </summary>
    List<WB_SkillIcon> _lstSkillIcon = new List<WB_SkillIcon>();
    [SerializeField]
    GridLayoutGroup _skillIcon_Grid;

    /// <summary>
    /// Throttles the repeated info requests Update sends in the Waiting and Finished states; it is
    /// reset after each request.
    /// </summary>
    fcSimpleTimer _watiTimer = new fcSimpleTimer();

    public fcUI_Battle_WorldBoss_Popup popup
    {
        get
        {
            return this._popup;
        }
    }

    /// <summary>
    /// Wraps one instantiated skill icon: pressing it shows the skill description in the shared
    /// player tooltip, and releasing it closes the tooltip.
    /// </summary>
    internal class WB_SkillIcon
    {
        GameObject _obj;
        Image _skillIcon;
        fcUIButton _btn;

        fcDataInfoSkill _skillData = null;

        /// <summary>
        /// The Image and the button are both looked up on the child named SkillIcon. The listeners
        /// are added here, so each wrapper must be built once per object, which is how
        /// _GetSkillIconInfo uses it.
        /// </summary>
        public WB_SkillIcon(GameObject obj)
        {
            _obj = obj;
            _skillIcon = fcUIUtil.FindComponent<Image>(_obj, "SkillIcon");
            _btn = fcUIUtil.FindComponent<fcUIButton>(_obj, "SkillIcon");
            _btn.onPressDown.AddListener(_showToolTip);
            _btn.onPressUp.AddListener(_closeToolTip);
        }
        public void SetData(fcDataInfoSkill skillData)
        {
            // A null skill leaves the previous data and sprite in place, so a reused icon keeps
            // showing what it last held.
            if (skillData == null)
            {
                return;
            }
            this._skillData = skillData;
            this._skillIcon.sprite = fcResourceManager.Load<Sprite>(skillData._skill_icon);
        }
        public void SetActive(bool onOff)
        {
            _obj.SetActive(onOff);
        }

        private void _showToolTip()
        {
            if (this._skillData == null)
            {
                return;
            }
            // The tooltip is anchored to this icon's object, offset 50 units upward.
            fcUI_PlayerTooltip.p_instance.ShowShopToolTip(_obj, this._skillData._skill_desc, new Vector3(0, 50, 0));

        }
        private void _closeToolTip()
        {
            // Same guard as _showToolTip, so an icon that never received data neither opens nor
            // closes the tooltip.
            if (this._skillData == null)
            {
                return;
            }
            fcUI_PlayerTooltip.p_instance.CloseTooltip();
        }
    }
    // Use this for initialization
    protected override void _OnAwake()
    {
        // The child names are fixed and must match the prefab hierarchy. The rank and damage texts
        // get placeholder values here, which stay visible until the first _UpdateWorldBossInfo
        // call replaces them.
        this._topPenel = fcUIUtil.FindChild(this.gameObject, "Top_WorldbossBattle");
        this._stateText = fcUIUtil.FindComponent<Text>(this._topPenel, "WBText");
        this._stateText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_State_Waiting");
        this._stateImage = fcUIUtil.FindComponent<Image>(this._topPenel, "WorldBossImage");
        GameObject hpBar = fcUIUtil.FindChild(this._topPenel, "WBHPbar");
        this._hpSlider = hpBar.GetComponent<Slider>();
        this._hpBarText = fcUIUtil.FindComponent<Text>(hpBar, "HPText");
        fcUIUtil.FindComponent<fcUIButton>(this._topPenel, "Btn_WBStart", ref this._startButton, false);
        fcUIUtil.SetGameTextToChild(this._startButton.gameObject, "Text", "UI_Battle_WorldBoss_Start");
        this._startButton.onClick.AddListener(this._OnClick_Start);
        fcUIUtil.FindComponent<fcUIButton>(this._topPenel, "Btn_Reward", ref this._receiveRewardButton, false);
        fcUIUtil.SetGameTextToChild(this._receiveRewardButton.gameObject, "Text", "UI_Battle_WorldBoss_ReceiveReward");
        this._receiveRewardButton.onClick.AddListener(this._OnClick_RewardReceive);
        fcUIUtil.FindComponent<fcUIButton>(this._topPenel, "Btn_Reward", ref this._helpButton, false);
        this._helpButton.onClick.AddListener(this._OnClick_Help);

        this._timeBar = fcUIUtil.FindChild(this._topPenel, "WorldBossRemainTime");
        this._timeBarText = fcUIUtil.FindComponent<Text>(this._timeBar, "RemainTimeText");

        GameObject prevRank = fcUIUtil.FindChild(this._topPenel, "PrevRanking");
        fcUIUtil.SetGameTextToChild(prevRank, "PrevRankingDesc", "UI_Battle_WorldBoss_PrevRank");
        this._prevRankText = fcUIUtil.FindComponent<Text>(prevRank, "PrevRankingText");
        // The previous rank gets placeholder text, but both the text and its parent are then
        // hidden, and nothing in this class shows them again.
        this._prevRankText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_Rank").Replace("{rank}", "99");
        this._prevRankText.gameObject.SetActive(false);
        prevRank.SetActive(false);

        GameObject currentRank = fcUIUtil.FindChild(this._topPenel, "NowRanking");
        fcUIUtil.SetGameTextToChild(currentRank, "RankingDesc", "UI_Battle_WorldBoss_CurrentRank");
        this._currentRankText = fcUIUtil.FindComponent<Text>(currentRank, "RankingText");
        this._currentRankText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_Rank").Replace("{rank}", "99");

        this._bottomPanel = fcUIUtil.FindChild(this.gameObject, "Bottom_WorldbossInfo");
        GameObject maxDamage = fcUIUtil.FindChild(this._bottomPanel, "BestScore");
        fcUIUtil.SetGameTextToChild(maxDamage, "BestStepDesc", "UI_Battle_WorldBoss_MaxDamageDesc");
        this._maxDamageText = fcUIUtil.FindComponent<Text>(maxDamage, "BestStepText");
        this._maxDamageText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_Point").Replace("{point}", "999");
        GameObject rankUpdateTime = fcUIUtil.FindChild(this._bottomPanel, "Refresh");
        this._rankUpdateTimeText = fcUIUtil.FindComponent<Text>(rankUpdateTime, "RefreshText");
        fcUIUtil.SetGameTextToChild(rankUpdateTime, "RefreshDesc", "UI_Battle_WorldBoss_RankUpdateTimeDesc");
        fcUIUtil.FindComponent<fcUIButton>(this._bottomPanel, "BestRanking", ref this._showRankButton, false);
        fcUIUtil.SetGameTextToChild(this._showRankButton.gameObject, "BestScoreDesc", "UI_Battle_WorldBoss_ShowRank");
        this._showRankButton.onClick.AddListener(this._OnClick_ShowRank);
        fcUIUtil.FindComponent<fcUIButton>(this._bottomPanel, "Btn_RankingReward", ref this._showRewardButton, false);
        fcUIUtil.SetGameTextToChild(this._showRewardButton.gameObject, "Text", "UI_Battle_WorldBoss_ShowReward");
        this._showRewardButton.onClick.AddListener(this._OnClick_ShowReward);

        GameObject goHelp = fcUIUtil.FindChild(this.gameObject, "Btn_Help");
        fcUIButton btnHelp = goHelp.GetComponent<fcUIButton>();
        btnHelp.onClick.AddListener(this._ShowHelp);

        // Serialized references are optional, so each one is tested through Unity's object
        // truthiness before use.
        if (this._txtLockPlayerLevel)
        {
            this._txtLockPlayerLevel.text = fcSingleton<fcGameText>.Instance.GetText("UI_OpenContentsLock");
        }

        // The open content level for World Boss is only used here, to fill the lock screen
        // description.
        fcOtherData.fcOpenContentsLevel openContent = fcSingleton<fcDataManager>.Instance._other_data.GetOpenContentLevel(CONTENT_TYPE.WorldBoss);
        if (this._txtLockDescription)
        {
            this._txtLockDescription.text = openContent.GetDesc();
        }
        if (this._btnHeroPreference)
        {
            this._btnHeroPreference.onClick.AddListener(this._OnClick_OpenHeroPreference);
            fcUIUtil.SetGameTextToChild(this._btnHeroPreference.gameObject, "Text", "UI_Preference_Title");
        }

        // The lock overlay is left active; whether it is visible is then decided by the alpha and
        // raycast settings in CheckLockStatus, not by active state.
        if(this._lockCanvasGroup != null)
        {
            this._lockCanvasGroup.gameObject.SetActive(true);
        }

        if(this._goAttribute)
        {
            fcUIUtil.SetGameTextToChild(this._goAttribute, "AttributeText", "UI_Label_Property");
        }

        Vector3 toolTipPos = fcUI_PlayerTooltip.p_instance.CalcTooltipPosition(fcUI_PlayerTooltip.TooltipType.Normal, this._goAttribute, new Vector3(-150.0f, 50.0f), this.gameObject);

        for(int i=0; i< this._lstStageAttributeInfo.Length; ++i)
        {
            if(this._lstStageAttributeInfo[i])
            {
                this._lstStageAttributeInfo[i].SetTooltipPos(toolTipPos);
            }
        }

        // Stays hidden until SetAttributeIcon finds at least one stage feature.
        fcUIUtil.SetActive(this._goAttributeBase, false);
    }

    /// <summary>
    /// Returns the pooled wrapper at index, or creates one when the pool is too short. A new
    /// wrapper is appended at the end, so callers must ask for indices in order. Example: with two
    /// pooled, index 2 creates the third, while index 1 returns the existing second.
    /// </summary>
    private WB_SkillIcon _GetSkillIconInfo(int index)
    {
        WB_SkillIcon res = null;

        if(this._lstSkillIcon.Count <= index)
        {
            //생성

            GameObject obj = GameObject.Instantiate(this._goSkillIcon);
            // Passing false keeps the prefab's local transform so that the grid layout positions
            // the icon.
            obj.transform.SetParent(this._skillIcon_Grid.transform, false);

            res = new WB_SkillIcon(obj);
            this._lstSkillIcon.Add(res);
        }
        else
        {
            res = this._lstSkillIcon[index];
        }
        return res;
    }

    /// <summary>
    /// Redraws from whatever info is already cached, then starts the stamina loop. Unity stops a
    /// GameObject's coroutines when it is deactivated, so each enable starts a fresh loop rather
    /// than stacking them.
    /// </summary>
    private void OnEnable()
    {
        this._RefreshUI();
        base.StartCoroutine(_UpdateStaminaInfo());
    }

    /// <summary>
    /// Real time of the last info request sent from _OpenUI; zero means none has been sent yet.
    /// </summary>
    private float _infoRefreshTime = 0.0f;

    /// <summary>
    /// Marks the battle manager as being in the world boss stage type. When the content is unlocked
    /// it also requests info, at most once every two seconds of real time. Example: requests at
    /// 10.0 s, a reopen at 11.5 s is skipped, and one at 12.1 s sends again.
    /// </summary>
    protected override void _OpenUI(object param)
    {
        base._OpenUI(param);
		fcSingleton<fcBattleManager>.Instance.currentStageType = StageType.WorldBoss;

        if (this.CheckLockStatus() == false)
        {
            if(this._infoRefreshTime == 0.0f || Time.realtimeSinceStartup - this._infoRefreshTime > 2.0f)
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_WorldBoss.GetWorldBossInfoReq();
                this._infoRefreshTime = Time.realtimeSinceStartup;
            }
        }
    }

    void Update()
    {
        // Reads the shared info every frame, so a response that replaces it is picked up without
        // any call into this panel.
        WorldBossInfo info = fcSingleton<fcBattleManager>.Instance.worldBossInfo;
        if (info == null)
        {
            return;
        }
        switch ((WorldBossState)info._state)
        {
            case WorldBossState.Waiting:
            case WorldBossState.Finished:
                {
                    // _startTime starts three days ahead and is set from the server in the
                    // Waiting and Finished states.
                    double remainTime = (this._startTime - DateTime.Now).TotalSeconds;
                    this._timeBarText.text = fcUIUtil.GetTimeSpanText(TimeSpan.FromSeconds(remainTime));
                    this._rankUpdateTimeText.text = "0";
                    // Only polls when the server has supplied a start time. Once the timer's
                    // elapsed value passes 60, the request is sent and the timer is reset, so the
                    // polls repeat at that interval for as long as this state lasts.
                    if (info._start_time > 0 && this._watiTimer.Get_Elapse() > 60)
                    {
                        this._watiTimer.Reset();
                        fcSingleton<fcNetManager>.Instance.m_packetHandler_WorldBoss.GetWorldBossInfoReq();
                    }
                }
                break;
            case WorldBossState.Started:
                {
                    // Counts down to the rank refresh time; when it goes negative, one info
                    // request is sent, and the latch blocks further requests until the response
                    // runs _UpdateWorldBossInfo.
                    TimeSpan remainTime = this._rankUpdateTime - DateTime.Now;
                    this._rankUpdateTimeText.text = fcUIUtil.GetTimeSpanText(remainTime);
                    if (remainTime < TimeSpan.Zero && this._isRankUpated == false)
                    {
                        this._isRankUpated = true;
                        fcSingleton<fcNetManager>.Instance.m_packetHandler_WorldBoss.GetWorldBossInfoReq();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Activating the object also runs OnEnable, which redraws from cached data. The request sent
    /// here is not throttled, unlike the one in _OpenUI.
    /// </summary>
    public void SetShow(bool isShow)
    {
        this.gameObject.SetActive(isShow);
        if (isShow == true)
        {
            if (CheckLockStatus() == false)
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_WorldBoss.GetWorldBossInfoReq();
            }
        }
    }

    public void ShowPopup(fcUI_Battle_WorldBoss_Popup.PopupType popupType)
    {
        // 팝업 하나만 만들어서 재사용한다.
        if (this._popup == null)
        {
            this._popup = fcSingleton<fcUIManager>.Instance.LoadUI<fcUI_Battle_WorldBoss_Popup>(fcE_UI_Type.Popup_Mission_WorldBoss_Info, fcE_Canvas_SortOrder.Popup, false, false, false);
        }
        // The position is reset on every open, not only when the popup is first loaded.
        this._popup.transform.localPosition = Vector3.zero;

        fcUIManager.OpenUI(_popup, popupType);
	}

    void _OnClick_Start()
    {
		// Always opens the first entry of _dataWorldBossStage, so that table must hold at least
		// one stage.
		fcSingleton<fcUIManager>.Instance.OpenStageInfoUI(fcSingleton<fcDataManager>.Instance._dataWorldBossStage[0]);
    }

    void _OnClick_RewardReceive()
    {
        // Only sends the request; nothing here changes the panel, which is redrawn when an
        // UpdateWorldBossReward message reaches _BindFunction.
        fcSingleton<fcNetManager>.Instance.m_packetHandler_WorldBoss.GetWorldBossRewardReq();
    }

    void _OnClick_Help()
    {
    }

    void _OnClick_ShowRank()
    {
        this.ShowPopup(fcUI_Battle_WorldBoss_Popup.PopupType.Rank);
    }

    void _OnClick_ShowReward()
    {
        this.ShowPopup(fcUI_Battle_WorldBoss_Popup.PopupType.Reward);
    }

    void _OnClick_OpenHeroPreference()
    {
        // When the favorite hero ranking is not yet up to date, this click only sends the request;
        // the preference popup opens from here only on a click made after that check passes.
        if(fcSingleton<fcPlayerInfo>.Instance.IsUpdateFavoriteHeroRankWorldBoss() == false)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Hero.GetFavoriteHeroRankWorldBossReq();
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_HeroPrefrence, (int)fcUI_HeroPreferencePopup.HeroPreferenceType.WorldBoss, fcE_Canvas_SortOrder.Popup);
        }
    }

    /// <summary>
    /// Main redraw. Each state sets the status text, start button, time bar and slider, then the
    /// shared part fills in damage and rank. When a boss key is set, it also fills the state image,
    /// boss name, skill icons and stage attributes.
    /// </summary>
    void _UpdateWorldBossInfo()
    {
        this._isRankUpated = false;
        WorldBossInfo info = fcSingleton<fcBattleManager>.Instance.worldBossInfo;
        if (info == null)
        {
            return;
        }
        switch ((WorldBossState)info._state)
        {
            case WorldBossState.Waiting:
                // In Waiting, the start button is disabled and the slider is full, then
                // _CheckReward may relabel or hide the button.
                this._startTime = info._worldBoss_start_time;
                this._stateText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_State_Waiting");
                this._startButton.interactable = false;
                this._timeBarText.text = fcSingleton<fcGameText>.Instance.GetTimeShortString(this._startTime - DateTime.Now);
                this._hpSlider.value = 1.0f;
                this._CheckReward();
                break;
            case WorldBossState.Started:
                // The refresh is scheduled five seconds after the server's interval, with the
                // interval raised to at least 10. Example: 30 gives 35 s from now, and 0 gives 15
                // s.
                this._rankUpdateTime = DateTime.Now + TimeSpan.FromSeconds(Math.Max(10, info._rank_update_time_sec) + 5);
                fcUIUtil.SetGameTextToChild(this._startButton.gameObject, "Text", "UI_Battle_WorldBoss_Start");
                this._stateText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_State_Started");
                this._startButton.interactable = true;
                this._startButton.gameObject.SetActive(true);
                this._timeBarText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_RemainTimeDesc_Started");
                // The slider is set to _finish_time in seconds divided by the play time converted
                // from minutes to seconds. Example: _finish_time 900 with a 30 minute play time
                // gives 900 / 1800 = 0.5.
                TimeSpan elapsedTime = TimeSpan.FromSeconds(info._finish_time);
                TimeSpan wholeTime = TimeSpan.FromMinutes(fcSingleton<fcDataManager>.Instance._other_data._worldBoss_PlayTime);
                float hp = (float)elapsedTime.TotalSeconds / (float)wholeTime.TotalSeconds;
                this._hpSlider.value = hp;
                break;
            case WorldBossState.Finished:
                this._startTime = info._worldBoss_start_time;
                this._stateText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_State_Finished");
                this._hpSlider.value = 1.0f;
                this._CheckReward();

                // The Finished state uses the same time bar text key as Started.
                this._timeBarText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_RemainTimeDesc_Started");
                break;
        }
        this._maxDamageText.text = fcUIUtil.ConvertNumberToString(fcSingleton<fcBattleManager>.Instance.worldBossMaxDamage);
        // A current ranking of zero is treated as not having taken part.
        if (fcSingleton<fcBattleManager>.Instance.worldBossCurrentRanking == 0)
        {
            this._currentRankText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_NotEntered");
        }
        else
        {
            int currentRank = fcSingleton<fcBattleManager>.Instance.worldBossCurrentRanking;
            // maxRanking becomes the largest _maxRank among the Ranking type reward rows; any rank
            // up to it is shown as a plain number.
            var dic = fcSingleton<fcDataManager>.Instance.GetDataInfoList(fcE_DATAINFO_TYPE.WorldBossReward);
            int maxRanking = 0;
            foreach (fcDataInfoBase dataInfo in dic.Values)
            {
                fcDataInfoWorldBossReward rewardInfo = dataInfo as fcDataInfoWorldBossReward;
                if (rewardInfo._rankType == WorldBossRankType.Ranking)
                {
                    if (maxRanking < rewardInfo._maxRank)
                    {
                        maxRanking = rewardInfo._maxRank;
                    }
                }
            }
            // A rank beyond the fixed bands becomes a percentile of the players below them.
            // Example: with p_worldBossMaxRaning 1100 and maxRanking 100, rank 350 gives total
            // 1000, offset 250, rate 25, so fixedRate is 25. Rank 105 gives rate 0.5, which is
            // lifted to 1.
            if (currentRank > maxRanking)
            {
                int total = fcSingleton<fcBattleManager>.Instance.p_worldBossMaxRaning - maxRanking;
                currentRank -= maxRanking;
                float rate = ((float)currentRank / (float)total) * 100;
                float fixedRate = rate > 1 ? Mathf.Floor(rate) : 1; // 상위 1%는 1%도 포함 0~1%를 1등으로 계산
                fcDataInfoWorldBossReward rewardInfo = null;
                // The first Ratio band whose [min, max] range holds fixedRate is taken. If none
                // matches, only the rank is shown.
                foreach (fcDataInfoBase dataInfo in dic.Values)
                {
                    fcDataInfoWorldBossReward data = dataInfo as fcDataInfoWorldBossReward;
                    if (data._rankType == WorldBossRankType.Ratio && data._minRank <= fixedRate && data._maxRank >= fixedRate)
                    {
                        rewardInfo = data;
                        break;
                    }
                }
                // The displayed number is the original ranking, not the offset used for the
                // percentile.
                string desc = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_Rank").Replace("{rank}", fcSingleton<fcBattleManager>.Instance.worldBossCurrentRanking.ToString());
                if (rewardInfo != null)
                {
                    // Appends the band bounds in parentheses; a band with min 21 and max 30 adds
                    // "(21%~30%)".
                    desc = String.Format("{0}({1}%~{2}%)",
                        desc,
                        rewardInfo._minRank,
                        rewardInfo._maxRank);
                }
                this._currentRankText.text = desc;
            }
            else
            {
                this._currentRankText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_Rank").Replace("{rank}", fcSingleton<fcBattleManager>.Instance.worldBossCurrentRanking.ToString());
            }
        }

        // With no boss key, the state image, name, skill icons and stage attributes keep whatever
        // an earlier call set.
        if (info._boss_key == 0)
        {
            return;
        }

        string stateImage = string.Empty;
        // When the boss data is missing, the slider is reset to full, the name is cleared, and
        // stage key 0 is loaded further down.
        fcDataInfoWorldBossData bossData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoWorldBossData>(info._boss_key, fcE_DATAINFO_TYPE.WorldBossData);
        if (bossData != null)
        {
            switch ((WorldBossState)info._state)
            {
                case WorldBossState.Waiting:
                    stateImage = bossData._waitingImage;
                    break;
                case WorldBossState.Started:
                    stateImage = bossData._startedImage;
                    break;
                case WorldBossState.Finished:
                    stateImage = bossData._finishedImage;
                    break;
            }

            fcDataInfoMonster monsterInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMonster>(bossData._monsterKey, fcE_DATAINFO_TYPE.Monster);
            if (monsterInfo != null)
            {
                this._hpBarText.text = monsterInfo._name;

                // All pooled icons are hidden first, so that a boss with fewer skills than the
                // last one leaves no stale icons showing.
                this._lstSkillIcon.ForEach(x => {
                    x.SetActive(false);
                });

                List<fcDataInfoSkill> lstMonsterSkillIcon = monsterInfo.GetSkillDataList();
                int dataCount = 0;
                foreach(fcDataInfoSkill skillData in lstMonsterSkillIcon)
                {
                    WB_SkillIcon skillIcon = this._GetSkillIconInfo(dataCount);
                    skillIcon.SetData(skillData);

                    skillIcon.SetActive(true);
                    ++dataCount;
                    // At most four skill icons are shown, whatever the length of the monster's
                    // skill list.
                    if(dataCount >= 4)
                    {
                        break;
                    }
                }
            }
        }
        else
        {
            this._hpSlider.value = 1.0f;
            this._hpBarText.text = string.Empty;
        }

        // An empty image key leaves the current sprite unchanged.
        if (string.IsNullOrEmpty(stateImage) == false)
        {
            this._stateImage.sprite = fcResourceManager.Load<Sprite>(stateImage);
        }

        // The sector is read right after this load call, so the load must come first for the
        // attribute icons to follow the boss stage key, or key 0 when there is no boss data.
        fcSingleton<fcStageManager>.Instance.LoadStageInfoOnly(bossData == null ? 0 : bossData._stageKey);
        this.SetAttributeIcon(fcSingleton<fcStageManager>.Instance.sector);
    }

    /// <summary>
    /// Slot i is shown only when the sector has more than i features and the feature type has an
    /// entry in dicStageFeature. Example: two features with three slots leaves slot 2 hidden. If
    /// the features exist but none are in the dictionary, the base shows with every slot hidden.
    /// </summary>
    void SetAttributeIcon(fcStageSector sector)
    {
        int attributeCount = sector == null ? 0 : sector._stage_feature_types.Count;

        fcUIUtil.SetActive(this._goAttributeBase, attributeCount > 0);
        if (attributeCount > 0)
        {
            for(int i=0; i<this._lstStageAttributeInfo.Length; ++i)
            {
                bool bActive = attributeCount > i;

                bActive = bActive && fcSingleton<fcDataManager>.Instance._other_data.dicStageFeature.ContainsKey(sector._stage_feature_types[i]);

                fcUIUtil.SetActive(this._lstStageAttributeInfo[i], bActive);
                if (bActive == true)
                {
                    this._lstStageAttributeInfo[i].SetData(fcSingleton<fcDataManager>.Instance._other_data.dicStageFeature[sector._stage_feature_types[i]]);
                }
            }
        }
    }

    /// <summary>
    /// Outside the Started state, the start button doubles as a reward status label: it shows no
    /// reward for a player who did not take part, reward complete once collected, and is hidden
    /// otherwise. It is never interactable in any of these cases.
    /// </summary>
    void _CheckReward()
    {
        if (fcSingleton<fcBattleManager>.Instance.worldBossCurrentRanking == 0)
        {
            this._startButton.interactable = false;
            this._startButton.gameObject.SetActive(true);
            fcUIUtil.SetGameTextToChild(this._startButton.gameObject, "Text", "UI_Battle_WorldBoss_NoReward");
        }
        else if (fcSingleton<fcBattleManager>.Instance.worldBossReweardGet)
        {
            this._startButton.interactable = false;
            this._startButton.gameObject.SetActive(true);
            fcUIUtil.SetGameTextToChild(this._startButton.gameObject, "Text", "UI_Battle_WorldBoss_RewardComplete");
        }
        else
        {
            this._startButton.interactable = false;
            this._startButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the start button disabled; _BindFunction runs _UpdateWorldBossInfo right after, which
    /// may relabel or hide it through _CheckReward.
    /// </summary>
    void _UpdateWorldBossReward()
    {
        this._startButton.interactable = false;
        this._startButton.gameObject.SetActive(true);
    }

    void _UpdateWorldBossRank()
    {
        // The rank list is only refreshed when the popup is already open, and it is not loaded
        // just to refresh.
        if (null != this._popup && this._popup.gameObject.activeInHierarchy)
        {
            this._popup.UpdateUi_List(fcUI_Battle_WorldBoss_Popup.PopupType.Rank);
        }
    }

    void _ShowHelp()
    {
        // An existing message box is reused; it is loaded only when the UI manager does not have
        // one yet.
        fcUI_MessageBoxScroll messageBox = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_MessageBoxScroll>(fcE_UI_Type.Popup_Common_MessageBoxScroll);
        if (messageBox == null)
        {
            messageBox = fcSingleton<fcUIManager>.Instance.LoadUI<fcUI_MessageBoxScroll>(fcE_UI_Type.Popup_Common_MessageBoxScroll, fcE_Canvas_SortOrder.Popup);
        }
        messageBox.SetData(fcSingleton<fcGameText>.Instance.GetText("UI_HeroPartyDeck_Tab_WorldBoss"), fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_Help"));
        fcUIManager.OpenUI(messageBox);
    }

    /// <summary>
    /// Returns true when World Boss is still locked. The main and lock canvas groups are set to
    /// opposite alpha and raycast states, so only one of them can take input. _OpenUI, SetShow and
    /// _RefreshUI all call it.
    /// </summary>
    bool CheckLockStatus()
    {
        bool isOpenContent = fcSingleton<fcPlayerInfo>.Instance.IsOpenContents(CONTENT_TYPE.WorldBoss);

        if (this._mainCanvasGroup)
        {
            this._mainCanvasGroup.alpha = isOpenContent ? 1.0f : 0.0f;
            this._mainCanvasGroup.blocksRaycasts = isOpenContent;
        }

        if (this._lockCanvasGroup)
        {
            this._lockCanvasGroup.alpha = isOpenContent ? 0.0f : 1.0f;
            this._lockCanvasGroup.blocksRaycasts = isOpenContent == false;
        }

        return isOpenContent == false;
    }

    void _RefreshUI()
    {
        // The info redraw runs first and the lock state is set afterwards, so the panel is filled
        // even when it ends up hidden behind the lock overlay.
        this._UpdateWorldBossInfo();
        this.CheckLockStatus();
    }

    public override fcE_UI_Type p_ui_type
    {
        get
        {
            // Leave passes this value so that the slide view knows which panel is leaving.
            return fcE_UI_Type.Slide_Mission_WorldBoss;
        }
    }

    public void Enter()
    {
    }

    public void Leave()
    {
        // The tooltip is closed before leaving, so one opened from a skill icon does not stay on
        // screen over another tab.
        fcUI_PlayerTooltip.p_instance.CloseTooltip(true);
        fcUI_MainSlidePanelView.instance.GoBackToTheFirstTab(this.p_ui_type);
    }

    public void SlideCompletion()
    {
    }

    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        switch ((fcE_Sub_Type)ui_info._sub_type)
        {
            case fcE_Sub_Type.UpdateWorldBossInfo:
                this._UpdateWorldBossInfo();
                break;
            // A reward update shows the start button first, and then the full redraw decides its
            // final label and visibility.
            case fcE_Sub_Type.UpdateWorldBossReward:
                this._UpdateWorldBossReward();
                this._UpdateWorldBossInfo();
                break;
            case fcE_Sub_Type.UpdateWorldBossRank:
                this._UpdateWorldBossRank();
                break;
            case fcE_Sub_Type.Refresh:
                this._RefreshUI();
                break;
        }
    }

    [SerializeField]
    Text _worldBoss_TicketAmount;
    [SerializeField]
    Text _txtStaminaRemainTime;
    /// <summary>
    /// Latch for a pending stamina request; _getStaminaRequestAtTime is the moment, five seconds
    /// after sending, when another request is allowed.
    /// </summary>
    bool _isRequestGetStamina;
    DateTime _getStaminaRequestAtTime = DateTime.Now;

    /// <summary>
    /// Loops until Unity stops it on deactivation. The use cost is read once at the start, while
    /// the maximum is read again on every pass.
    /// </summary>
    IEnumerator _UpdateStaminaInfo()
    {
        StringBuilder sbArenaStaminaValue = new StringBuilder();
        int useStamina = fcSingleton<fcDataManager>.Instance._other_data.GetStaminaContentUseNumber(STAMINA_TYPE.WorldBoss);

        while (true)
        {
            StaminaInfo stamina_info = null;
            int maxStamina = fcSingleton<fcDataManager>.Instance.GetMaxStamina(fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level, STAMINA_TYPE.WorldBoss);

            if (fcSingleton<fcPlayerInfo>.Instance.GetStaminaInfo(STAMINA_TYPE.WorldBoss, out stamina_info) == true)
            {
                // Rich text stays off while the label is built and is switched on only when the
                // amount carries a color tag.
                _worldBoss_TicketAmount.supportRichText = false;
                if (this._worldBoss_TicketAmount)
                {
                    // The label is built by loading the key through fcGameText.SetText, applying
                    // the two Replace calls, and reading p_temp_text; the order of these calls
                    // matters.
                    fcGameText.SetText("UI_StageInfoPopup_TicketAmount");

                    // Enough means the current stamina covers one entry's cost. Example: with 0
                    // stamina and a cost of 1, the amount is wrapped in a red color tag.
                    bool isEnough = stamina_info._stamina >= useStamina;
                    string amountStr = fcUIUtil.ConvertNumberToString(stamina_info._stamina);
                    sbArenaStaminaValue.Reset();

                    if (isEnough == true)
                    {
                        sbArenaStaminaValue.Append(amountStr);
                    }
                    else
                    {
                        sbArenaStaminaValue.Append("<color=" + fcUIUtil.ConvertColorString(Color.red) + ">");
                        sbArenaStaminaValue.Append(amountStr);
                        sbArenaStaminaValue.Append("</color>");
                    }

                    _worldBoss_TicketAmount.supportRichText = !isEnough;
                    fcGameText.Replace("{currentValue}", sbArenaStaminaValue.ToString());
                    // The second value shown is the maximum stamina, not the entry cost used for
                    // the color check.
                    fcGameText.Replace("{needValue}", fcUIUtil.ConvertNumberToString(maxStamina));
                    _worldBoss_TicketAmount.text = fcGameText.p_temp_text;
                }

                // Time left until the next recovery; the remaining time text is shown only while
                // stamina is below the maximum and is updated only while this value is not
                // negative.
                TimeSpan passTime = stamina_info._recovery_dateTime - DateTime.Now;
                fcUIUtil.SetActive(_txtStaminaRemainTime.gameObject, (stamina_info._stamina < maxStamina));

                if (passTime.TotalSeconds >= 0 && this._txtStaminaRemainTime)
                {
                    _txtStaminaRemainTime.text = fcSingleton<fcGameText>.Instance.GetTimeShortString(passTime);
                }

                // When below the maximum and the recovery time has passed, one request is sent and
                // the latch is held. Example: a request at t sets the deadline to t+5, the passes
                // in between send nothing, the pass at t+5 clears the latch, and the next pass at
                // t+5.5 sends again.
                if (stamina_info._stamina < maxStamina)
                {
                    if (passTime.TotalSeconds <= 0)
                    {
                        if (!_isRequestGetStamina)
                        {
                            _isRequestGetStamina = true;
                            _getStaminaRequestAtTime = DateTime.Now.AddSeconds(5);
                            fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_GetStaminaByType((byte)STAMINA_TYPE.WorldBoss);
                        }
                        else if (_getStaminaRequestAtTime.Subtract(DateTime.Now).TotalSeconds <= 0)
                        {
                            _isRequestGetStamina = false;
                        }
                    }
                    else
                    {
                        // When the recovery time is still in the future, the latch is cleared so
                        // that the next expiry sends at once.
                        _isRequestGetStamina = false;
                    }
                }
            }
            else
            {
                // Without stamina info, a red zero over the maximum is shown, the remaining time
                // is hidden, and the same five second latch is used to request the info.
                _worldBoss_TicketAmount.supportRichText = true;
                if (this._worldBoss_TicketAmount)
                {
                    _worldBoss_TicketAmount.text = string.Format("<color={0}>0</color> / {1}",
                        fcUIUtil.ConvertColorString(Color.red), maxStamina);
                }

                fcUIUtil.SetActive(this._txtStaminaRemainTime.gameObject, false);

                if (!_isRequestGetStamina)
                {
                    _isRequestGetStamina = true;
                    _getStaminaRequestAtTime = DateTime.Now.AddSeconds(5);
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_GetStaminaByType((byte)STAMINA_TYPE.WorldBoss);
                }
                else if (_getStaminaRequestAtTime.Subtract(DateTime.Now).TotalSeconds <= 0)
                {
                    _isRequestGetStamina = false;
                }
            }

            // WaitForSeconds uses scaled time, so the half second interval follows Time.timeScale.
            yield return new WaitForSeconds(0.5f);
        }
    }
}

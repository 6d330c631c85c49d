/*
 * Training-stage option popup: three nested controllers each bind a group of toggles, show
 * localized labels and keep the enum of the last toggle switched on, for mode, monster grade and
 * time limit. OnAwake builds them and wires the buttons. _OpenUI restores the player's saved
 * choices through each SetData, then shows the two-button row outside the battle scene or the
 * three-button row inside it. Choices are written back as ints to p_CurrentTrainingInfo on start,
 * and also on close in the main scene. Start then opens the stage info UI in the main scene, or
 * else sends a training start request.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;


public class fcUI_TrainningStageOptionPopup : fcUI_PopupBase, fcI_AutoSetUIComp
{
    #region Create

    /// <summary>
    /// Clicking the background cover is wired to _CloseWindow in OnAwake, like the close button
    /// below it.
    /// </summary>
    [fcUIAttrAutoSetUICompAttribute("CoverBackground", "")]
    fcUIButton _coverX;

    [fcUIAttrAutoSetUICompAttribute("Btn_Close", "")]
    fcUIButton _X_btn;

    [fcUIAttrAutoSetUICompAttribute("StageNameText", "")]
    UnityEngine.UI.Text _TitleText;

    #region AutoSetUIComp (Mode)

    [fcUIAttrAutoSetUICompAttribute("Mode", "TrainningStageOptionList")]
    GameObject _modeObj;

    /// <summary>
    /// Created in OnAwake from _modeObj; its p_ModeType is read whenever the choice is saved.
    /// </summary>
    Setting_Mode _modeControl;

    /// <summary>
    /// The fields with attributes are dereferenced straight after Reflection_UI_AutoSetComp(obj,
    /// this), with no null checks.
    /// </summary>
    internal class Setting_Mode : fcI_AutoSetUIComp
    {
        internal GameObject _obj;

        [fcUIAttrAutoSetUICompAttribute("Text", "")]
        internal UnityEngine.UI.Text _title;

        [fcUIAttrAutoSetUICompAttribute("Attack", "")]
        internal UnityEngine.UI.Toggle _toggle_Attack;

        [fcUIAttrAutoSetUICompAttribute("Defense", "")]
        internal UnityEngine.UI.Toggle _toggle_Defense;

        [fcUIAttrAutoSetUICompAttribute("Label", "Attack")]
        internal UnityEngine.UI.Text _toggleText_Attack;

        [fcUIAttrAutoSetUICompAttribute("Label", "Defense")]
        internal UnityEngine.UI.Text _toggleText_Defense;

        /// <summary>
        /// Values 0 and 1 match the SetData indices and are what gets saved as int, so a saved
        /// choice round-trips: Defense is stored as 1, and SetData(1) turns the Defense toggle back
        /// on.
        /// </summary>
        public enum ModeType
        {
            Attack,
            Defense,
            Count,
        }

        public Setting_Mode(GameObject obj)
        {
            _obj = obj;
            fcUIUtil.Reflection_UI_AutoSetComp(_obj, this);

            _toggle_Attack.onValueChanged.AddListener(_onToggleAttack);
            _toggle_Defense.onValueChanged.AddListener(_onToggleDefense);

            _title.text = fcSingleton<fcGameText>.Instance.GetText("UI_TrainningStagePopup_Mode_Title");
            _toggleText_Attack.text = fcSingleton<fcGameText>.Instance.GetText("UI_TrainningStagePopup_Mode_Attack");
            _toggleText_Defense.text = fcSingleton<fcGameText>.Instance.GetText("UI_TrainningStagePopup_Mode_Defence");
        }

        /// <summary>
        /// Starts at Attack, the enum default, and changes only when a toggle's onValueChanged
        /// reports true.
        /// </summary>
        private ModeType _modeType;
        public ModeType p_ModeType
        {
            get { return _modeType; }
        }
        /// <summary>
        /// Setting isOn raises onValueChanged when the value changes, which updates _modeType
        /// through the handlers below; indices other than 0 and 1 change nothing.
        /// </summary>
        public void SetData(int toggleindex)
        {
            switch (toggleindex)
            {
                case 0: _toggle_Attack.isOn = true; break;
                case 1: _toggle_Defense.isOn = true; break;
                default: break;
            }
        }
        void _onToggleAttack(bool on)
        {
            // The off event of the toggle being left is ignored, so the field keeps the toggle
            // that turned on.
            if(on == false)
                return;
            _modeType = ModeType.Attack;
        }

        void _onToggleDefense(bool on)
        {
            if (on == false)
                return;
            _modeType = ModeType.Defense;
        }
    }

    #endregion


    #region AutoSetUIComp (Grade)

    [fcUIAttrAutoSetUICompAttribute("TrainningGrade", "TrainningStageOptionList")]
    GameObject _gradeObj;

    Setting_Grade _GradeControl;
    internal class Setting_Grade : fcI_AutoSetUIComp
    {
        internal GameObject _obj;

        [fcUIAttrAutoSetUICompAttribute("Text", "")]
        internal UnityEngine.UI.Text _title;

        [fcUIAttrAutoSetUICompAttribute("Grade_B", "")]
        internal UnityEngine.UI.Toggle _toggle_Grade_B;

        [fcUIAttrAutoSetUICompAttribute("Grade_A", "")]
        internal UnityEngine.UI.Toggle _toggle_Grade_A;

        [fcUIAttrAutoSetUICompAttribute("Grade_S", "")]
        internal UnityEngine.UI.Toggle _toggle_Grade_S;

        [fcUIAttrAutoSetUICompAttribute("Grade_SS", "")]
        internal UnityEngine.UI.Toggle _toggle_Grade_SS;


        [fcUIAttrAutoSetUICompAttribute("Label", "Grade_B")]
        internal UnityEngine.UI.Text _toggleText_Grade_B;

        [fcUIAttrAutoSetUICompAttribute("Label", "Grade_A")]
        internal UnityEngine.UI.Text _toggleText_Grade_A;

        [fcUIAttrAutoSetUICompAttribute("Label", "Grade_S")]
        internal UnityEngine.UI.Text _toggleText_Grade_S;

        [fcUIAttrAutoSetUICompAttribute("Label", "Grade_SS")]
        internal UnityEngine.UI.Text _toggleText_Grade_SS;

        [fcUIAttrAutoSetUICompAttribute("StatusList", "")]
        internal GameObject _statusList;

        /// <summary>
        /// Parallel lists filled in the constructor, one label Text and one value Text per status
        /// cell found under _statusList.
        /// </summary>
        internal List<UnityEngine.UI.Text> _showStatus_label = new List<UnityEngine.UI.Text>();
        internal List<UnityEngine.UI.Text> _showStatus_value = new List<UnityEngine.UI.Text>();
        /// <summary>
        /// Each name before Count is also the child object name searched under _statusList, and its
        /// numeric value is the index into the status lists.
        /// </summary>
        public enum ShowStatus
        {
            Attack,
            Defense,
            MagicDefense,
            ResPoisonRate,
            ResFireRate,
            ResIceRate,
            ResLightningRate,
            Count,
        }

        /// <summary>
        /// Values 0 to 3 match the SetData indices and are compared as int with _grade of the
        /// training grade table in _ShowStatus.
        /// </summary>
        public enum GradeType
        {
            Grade_B = 0,
            Grade_A,
            Grade_S,
            Grade_SS
        }

        public Setting_Grade(GameObject obj)
        {
            _obj = obj;
            fcUIUtil.Reflection_UI_AutoSetComp(_obj, this);

            // Iterates Attack through ResLightningRate. A cell that is not found is not added, so
            // the entries after it move down one place and no longer line up with their ShowStatus
            // value.
            for (ShowStatus i = ShowStatus.Attack; i < ShowStatus.Count; i++ )
            {
                GameObject statusCell = fcUIUtil.FindChild(_statusList, i.ToString());
                if(statusCell != null)
                {
                    _showStatus_label.Add(fcUIUtil.FindComponent<UnityEngine.UI.Text>(statusCell, "StatLabel"));
                    _showStatus_value.Add(fcUIUtil.FindComponent<UnityEngine.UI.Text>(statusCell, "Number"));
                }                  
            }
            // The Attack label is left for _ShowStatus, because it switches between attack and
            // magic attack with the monster.
            _SetStausLabel(ShowStatus.Defense, fcSingleton<fcGameText>.Instance.GetText("UI_Stat_Defense"));
            _SetStausLabel(ShowStatus.MagicDefense,  fcSingleton<fcGameText>.Instance.GetText("UI_Stat_ResMagic"));

            _SetStausLabel(ShowStatus.ResPoisonRate,  fcSingleton<fcGameText>.Instance.GetText("UI_TrainningStagePopup_ResPoisonPCT"));
            _SetStausLabel(ShowStatus.ResFireRate, fcSingleton<fcGameText>.Instance.GetText("UI_TrainningStagePopup_ResFirePCT"));
            _SetStausLabel(ShowStatus.ResIceRate, fcSingleton<fcGameText>.Instance.GetText("UI_TrainningStagePopup_ResIcePCT"));
            _SetStausLabel(ShowStatus.ResLightningRate, fcSingleton<fcGameText>.Instance.GetText("UI_TrainningStagePopup_ResLightningPCT"));

            _toggle_Grade_B.onValueChanged.AddListener(_onToggleB);
            _toggle_Grade_A.onValueChanged.AddListener(_onToggleA);
            _toggle_Grade_S.onValueChanged.AddListener(_onToggleS);
            _toggle_Grade_SS.onValueChanged.AddListener(_onToggleSS);


            _title.text = fcSingleton<fcGameText>.Instance.GetText("UI_TrainningStagePopup_Grade_Title");
            _toggleText_Grade_B.text = fcSingleton<fcGameText>.Instance.GetText("UI_TrainningStagePopup_Grade_B");
            _toggleText_Grade_A.text = fcSingleton<fcGameText>.Instance.GetText("UI_TrainningStagePopup_Grade_A");
            _toggleText_Grade_S.text = fcSingleton<fcGameText>.Instance.GetText("UI_TrainningStagePopup_Grade_S");
            _toggleText_Grade_SS.text = fcSingleton<fcGameText>.Instance.GetText("UI_TrainningStagePopup_Grade_SS");
        }

        /// <summary>
        /// Starts at Grade_B until a toggle turns on; each on event also refreshes the status
        /// values.
        /// </summary>
        private GradeType _gradeType;
        public GradeType p_GradeType
        {
            get { return _gradeType; }
        }

        void _SetStausLabel(ShowStatus index, string text)
        {
            // Out-of-range indices are ignored, which covers a status cell that never made it into
            // the list.
            if(_showStatus_label.Count <= (int)index || (int)index < 0)
                return;
            _showStatus_label[(int)index].text = text;
        }

        void _SetStausValue(ShowStatus index, string text)
        {
            if (_showStatus_value.Count <= (int)index || (int)index < 0)
                return;
            _showStatus_value[(int)index].text = text;
        }

        /// <summary>
        /// Turning a toggle on runs its handler, which sets _gradeType and calls _ShowStatus;
        /// indices outside 0 to 3 leave the selection as it was.
        /// </summary>
        public void SetData(int toggleindex)
        {
            switch (toggleindex)
            {
                case 0: _toggle_Grade_B.isOn = true; break;
                case 1: _toggle_Grade_A.isOn = true; break;
                case 2: _toggle_Grade_S.isOn = true; break;
                case 3: _toggle_Grade_SS.isOn = true; break;
                default: break;
            }
        }

        void _onToggleB(bool on)
        {
            // The off event of the previously chosen toggle is dropped, so only the newly chosen
            // grade is stored and shown.
            if(on == false)
                return;
            _gradeType = GradeType.Grade_B;
            _ShowStatus();
        }
        void _onToggleA(bool on)
        {
            if (on == false)
                return;
            _gradeType = GradeType.Grade_A;
            _ShowStatus();
        }
        void _onToggleS(bool on)
        {
            if (on == false)
                return;
            _gradeType = GradeType.Grade_S;
            _ShowStatus();
        }
        void _onToggleSS(bool on)
        {
            if (on == false)
                return;
            _gradeType = GradeType.Grade_SS;
            _ShowStatus();
        }


        /// <summary>
        /// Looks up grade entry, then monster, then stat group. A miss at any step returns and
        /// leaves the numbers shown before in place.
        /// </summary>
        void _ShowStatus()
        {
            // Compared as int, so a GradeType value selects the entry whose _grade has the same
            // number.
            fcTraining_Grade dataGradeInfo = fcSingleton<fcDataManager>.Instance._other_data.p_LstTrainingGrade.Find(x => (int)x._grade == (int)_gradeType);
            if (dataGradeInfo == null)
                return;

            fcDataInfoMonster monsterDataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMonster>(dataGradeInfo._monsterKey, fcE_DATAINFO_TYPE.Monster);
            if (monsterDataInfo == null)
                return;

            fcDataInfoMonsterStat monsterStat = fcSingleton<fcDataManager>.Instance.GetMonsterStatData(monsterDataInfo._statGroupKey);
            if (monsterStat != null)
             {
                // Monsters whose _attackType is HERO_ATTACK_TYPE.Attack show base attack; any
                // other type shows magic attack, under the magic attack label, in the same row.
                if(monsterDataInfo._attackType == HERO_ATTACK_TYPE.Attack)
                {
                    _SetStausLabel(ShowStatus.Attack, fcSingleton<fcGameText>.Instance.GetText("UI_Stat_Attack"));
                    _SetStausValue(ShowStatus.Attack, ((int)(monsterStat._base_attack)).ToString().ConvertNumberToString());
                }
                else
                {
                    _SetStausLabel(ShowStatus.Attack, fcSingleton<fcGameText>.Instance.GetText("UI_Stat_MagicAttack"));
                    _SetStausValue(ShowStatus.Attack, (((int)(monsterStat._base_magic_attck))).ToString().ConvertNumberToString());
                }

                _SetStausValue(ShowStatus.Defense, ((int)(monsterStat._base_defense)).ToString().ConvertNumberToString());
                _SetStausValue(ShowStatus.MagicDefense, ((int)(monsterStat._base_res_magic)).ToString().ConvertNumberToString());

                // Rates are cast to int before formatting and get % appended afterwards: a value
                // of 12.7 becomes 12, and the cell reads ConvertNumberToString of "12" followed by
                // %.
                _SetStausValue(ShowStatus.ResFireRate, (((int)monsterStat._base_res_firePct_rate)).ToString().ConvertNumberToString() + "%");
                _SetStausValue(ShowStatus.ResIceRate, (((int)monsterStat._base_res_icePct_rate)).ToString().ConvertNumberToString() + "%");
                _SetStausValue(ShowStatus.ResLightningRate, ((int)(monsterStat._base_res_lightningPct_rate)).ToString().ConvertNumberToString() + "%");
                _SetStausValue(ShowStatus.ResPoisonRate, ((int)(monsterStat._base_res_poisonPct_rate)).ToString().ConvertNumberToString() + "%");
            }
        }
    }
    #endregion


    #region AutoSetUIComp (Timer)

    [fcUIAttrAutoSetUICompAttribute("Timer", "TrainningStageOptionList")]
    GameObject _timerObj;

    Setting_Timer _TimerControl;
    internal class Setting_Timer : fcI_AutoSetUIComp
    {
        internal GameObject _obj;

        [fcUIAttrAutoSetUICompAttribute("Text", "")]
        internal UnityEngine.UI.Text _title;

        [fcUIAttrAutoSetUICompAttribute("60s", "")]
        internal UnityEngine.UI.Toggle _toggle_60;

        [fcUIAttrAutoSetUICompAttribute("120s", "")]
        internal UnityEngine.UI.Toggle _toggle_120;

        [fcUIAttrAutoSetUICompAttribute("180s", "")]
        internal UnityEngine.UI.Toggle _toggle_180;

        [fcUIAttrAutoSetUICompAttribute("Label", "60s")]
        internal UnityEngine.UI.Text _toggleText_60;
        [fcUIAttrAutoSetUICompAttribute("Label", "120s")]
        internal UnityEngine.UI.Text _toggleText_120;
        [fcUIAttrAutoSetUICompAttribute("Label", "180s")]
        internal UnityEngine.UI.Text _toggleText_180;

        /// <summary>
        /// Index of the chosen toggle, not a number of seconds; the seconds shown on the labels
        /// come from the timer table.
        /// </summary>
        public enum TimeType
        {
            Time60,
            Time120,
            Time180,
        }

        public Setting_Timer(GameObject obj)
        {
            _obj = obj;
            fcUIUtil.Reflection_UI_AutoSetComp(_obj, this);

            _toggle_60.onValueChanged.AddListener(_onToggle60);
            _toggle_120.onValueChanged.AddListener(_onToggle120);
            _toggle_180.onValueChanged.AddListener(_onToggle180);

            // Labels are filled only when the table has at least three entries, with indices 0 to
            // 2 matching the 60s, 120s and 180s toggles; otherwise they keep their existing text.
            if (fcSingleton<fcDataManager>.Instance._other_data.p_LstTrainingTimer.Count >= 3)
            {
                // {Value} in the Seconds2 text is replaced with the entry's _timeSecond, so an
                // entry of 120 gives that text with 120 in place of the placeholder.
                _toggleText_60.text = fcSingleton<fcGameText>.Instance.GetText("Seconds2").Replace("{Value}", fcSingleton<fcDataManager>.Instance._other_data.p_LstTrainingTimer[0]._timeSecond.ToString());
                _toggleText_120.text = fcSingleton<fcGameText>.Instance.GetText("Seconds2").Replace("{Value}", fcSingleton<fcDataManager>.Instance._other_data.p_LstTrainingTimer[1]._timeSecond.ToString());
                _toggleText_180.text = fcSingleton<fcGameText>.Instance.GetText("Seconds2").Replace("{Value}", fcSingleton<fcDataManager>.Instance._other_data.p_LstTrainingTimer[2]._timeSecond.ToString());
            }

            _title.text = fcSingleton<fcGameText>.Instance.GetText("UI_TrainningStagePopup_Timer_Title");

        }

        private TimeType _TimeType;
        public TimeType p_TimeType
        {
            get { return _TimeType; }
        }

        /// <summary>
        /// Same pattern as the other controllers: indices 0 to 2 turn on a toggle whose handler
        /// stores the TimeType, and other indices do nothing.
        /// </summary>
        public void SetData(int toggleindex)
        {
            switch (toggleindex)
            {
                case 0: _toggle_60.isOn = true; break;
                case 1: _toggle_120.isOn = true; break;
                case 2: _toggle_180.isOn = true; break;
                default: break;
            }
        }

        void _onToggle60(bool on)
        {
            // Off events are ignored, so _TimeType holds the toggle that was switched on last.
            if(on == false)
                return;
            _TimeType = TimeType.Time60;
        }
        void _onToggle120(bool on)
        {
            if (on == false)
                return;
            _TimeType = TimeType.Time120;
        }
        void _onToggle180(bool on)
        {
            if (on == false)
                return;
            _TimeType = TimeType.Time180;
        }
    }
    #endregion


    #region AutoSetUIComp 
    [fcUIAttrAutoSetUICompAttribute("Btn_Cancel", "Two_Btn")]
    fcUIButton _cancelBtn1;

    [fcUIAttrAutoSetUICompAttribute("Btn_Cancel", "Three_Btn")]
    fcUIButton _cancelBtn2;

    [fcUIAttrAutoSetUICompAttribute("Btn_GameStart", "Two_Btn")]
    fcUIButton _startBtn1;

    [fcUIAttrAutoSetUICompAttribute("Btn_GameStart", "Three_Btn")]
    fcUIButton _startBtn2;

    [fcUIAttrAutoSetUICompAttribute("Btn_Lobby", "Three_Btn")]
    fcUIButton _backtoLobbyBtn;


    #endregion

    /// <summary>
    /// Text children of the buttons, looked up in OnAwake only to set their localized captions.
    /// </summary>
    UnityEngine.UI.Text _cancelText1;
    UnityEngine.UI.Text _cancelText2;
    UnityEngine.UI.Text _startText1;
    UnityEngine.UI.Text _startText2;
    UnityEngine.UI.Text _backToLobbyText;

    #endregion


    #region FUNCTIONS

    /// <summary>
    /// Identifies this popup as Popup_TrainningStageOptionPopup to code that works with
    /// fcE_UI_Type.
    /// </summary>
    public override fcE_UI_Type p_ui_type
    {
        get { return fcE_UI_Type.Popup_TrainningStageOptionPopup; }
    }

    protected override void OnAwake()
    {
        // The base call comes first; after it, the attributed button and object fields are
        // dereferenced without null checks.
        base.OnAwake();

        _cancelText1 = fcUIUtil.FindComponent<UnityEngine.UI.Text>(_cancelBtn1.gameObject, "Text");
        _cancelText2 = fcUIUtil.FindComponent<UnityEngine.UI.Text>(_cancelBtn2.gameObject, "Text");
        _startText1 = fcUIUtil.FindComponent<UnityEngine.UI.Text>(_startBtn1.gameObject, "Text");
        _startText2 = fcUIUtil.FindComponent<UnityEngine.UI.Text>(_startBtn2.gameObject, "Text");
        _backToLobbyText = fcUIUtil.FindComponent<UnityEngine.UI.Text>(_backtoLobbyBtn.gameObject, "Text");

        _cancelText1.text = fcSingleton<fcGameText>.Instance.GetText("UI_SYSTEM_Cancel");
        _cancelText2.text = fcSingleton<fcGameText>.Instance.GetText("UI_SYSTEM_Cancel");
        _startText1.text = fcSingleton<fcGameText>.Instance.GetText("UI_SYSTEM_Confirm");
        _startText2.text = fcSingleton<fcGameText>.Instance.GetText("UI_SYSTEM_Confirm");
        _backToLobbyText.text = fcSingleton<fcGameText>.Instance.GetText("UI_TrainningStagePopup_Exit");

        // Controllers are built once here, so their listeners and labels are set up once per popup
        // instance, not on each open.
        _modeControl = new Setting_Mode(_modeObj);
        _GradeControl = new Setting_Grade(_gradeObj);
        _TimerControl = new Setting_Timer(_timerObj);

        // Every close path, including the background cover, goes through _CloseWindow, so the
        // pause and save steps there apply to each.
        _coverX.onClick.AddListener(_CloseWindow);
        _X_btn.onClick.AddListener(_CloseWindow);
        _cancelBtn1.onClick.AddListener(_CloseWindow);
        _cancelBtn2.onClick.AddListener(_CloseWindow);
        _startBtn1.onClick.AddListener(_OnClickStart);
        _startBtn2.onClick.AddListener(_OnClickStart);
        _backtoLobbyBtn.onClick.AddListener(_OnClickBackToLobby);

        _TitleText.text = fcSingleton<fcGameText>.Instance.GetText("UI_TrainningStagePopup_Title");
    }

    protected override void _OpenUI(object param = null)
    {
        base._OpenUI(param);

        if(fcSingleton<fcDataManager>.Instance._dataTrainingStage == null)
            _CloseWindow();

        // Restores the last saved ints. Each SetData turns on the matching toggle, so the
        // controllers' fields and the grade stats follow.
        _modeControl.SetData(fcSingleton<fcPlayerInfo>.Instance.p_CurrentTrainingInfo.p_Mode);
        _GradeControl.SetData(fcSingleton<fcPlayerInfo>.Instance.p_CurrentTrainingInfo.p_Grade);
        _TimerControl.SetData(fcSingleton<fcPlayerInfo>.Instance.p_CurrentTrainingInfo.p_Time);
        // True in the battle scene, where the three-button row with the lobby exit is shown.
        _buttonOnOff(fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.BattleScene);
    }

    /// <summary>
    /// The two rows are mutually exclusive: outside battle only the first cancel and start buttons
    /// are active, and in battle the second pair plus the lobby button.
    /// </summary>
    void _buttonOnOff(bool isBattleScene)
    {
        _cancelBtn1.gameObject.SetActive(isBattleScene == false);
        _startBtn1.gameObject.SetActive(isBattleScene == false);

        _cancelBtn2.gameObject.SetActive(isBattleScene == true);
        _startBtn2.gameObject.SetActive(isBattleScene == true);
        _backtoLobbyBtn.gameObject.SetActive(isBattleScene == true);
    }

    /// <summary>
    /// Sends BattlePauseReq(false) only in the battle scene while isBattlePause is set; in the main
    /// scene it saves the current choices before the base close.
    /// </summary>
    protected override void _CloseWindow()
    {
        if( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.BattleScene 
            && fcSingleton<fcBattleManager>.Instance.isBattlePause )
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.BattlePauseReq(false);
        }


        // Outside the main scene, closing does not save; choices made in battle are stored only
        // through _OnClickStart.
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
        {
            fcSingleton<fcPlayerInfo>.Instance.p_CurrentTrainingInfo.Update((int)_modeControl.p_ModeType, (int)_GradeControl.p_GradeType, (int)_TimerControl.p_TimeType);
        }

        base._CloseWindow();
    }

    /// <summary>
    /// Saves the choices first in every scene, before either branch below runs; the popup itself is
    /// not closed here.
    /// </summary>
    void _OnClickStart()
    {   
        fcSingleton<fcPlayerInfo>.Instance.p_CurrentTrainingInfo.Update((int)_modeControl.p_ModeType, (int)_GradeControl.p_GradeType, (int)_TimerControl.p_TimeType);

        if ( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
        {
            fcSingleton<fcUIManager>.Instance.OpenStageInfoUI(fcSingleton<fcDataManager>.Instance._dataTrainingStage);
        }
        else
        {
            // Outside the main scene the request goes through the battle packet handler with the
            // stage key, true, the hero deck index used for training and the talent point preset.
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.StartTrainingReq(fcSingleton<fcDataManager>.Instance._dataTrainingStage._key, true, fcSingleton<fcPlayerInfo>.Instance.GetContentUseHeroDeckIndex(StageType.Training), fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset);
        }
    }

    void _OnClickBackToLobby()
    {
        // _CloseWindow runs first, so in a paused battle BattlePauseReq(false) is sent before
        // ExitBattleReq.
        _CloseWindow();
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.ExitBattleReq();
    }

    #endregion
}

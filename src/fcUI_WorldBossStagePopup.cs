/*
 * Runs the world boss stage info popup: the stamina ticket display, the battle start button, the
 * deck setting shortcut and preset selection messages. Opening the popup with stage data selects
 * the WorldBoss hero deck and starts a coroutine that refreshes the ticket count and recovery
 * timer every half second. The coroutine is stopped before a new one starts and again when the
 * window closes. Battle start checks stage entry and sends the world boss start request with the
 * current deck and preset indices, then stores the deck index used for the stage type.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_WorldBossStagePopup : fcUI_StageInfoPopupBase
{
    #region CommandTypes
    /// <summary>
    /// Sub-type values read from _sub_type in _BindFunction.
    /// </summary>
    public enum fcE_Sub_Type
    {
        SelectPreset,
        RefreshPreset,
    }
    #endregion

    #region Variables
    [SerializeField]
    private Text _txtTicketAmount;

    [SerializeField]
    private GameObject _goStaminaRecoveryTime;
    
    [SerializeField]
    private Text _txtStaminaRecoveryTime;

    [SerializeField]
    private fcUIButton _btnDeckSetting;

    StringBuilder _sbStaminaValue = null;
    Coroutine _coUpdateStamina = null;    
    #endregion

    #region Properties
    public override fcE_UI_Type p_ui_type
    {
        get
        {
            return fcE_UI_Type.Popup_Common_WorldBossStageInfoStart;
        }
    }
    #endregion

    #region Methods

    //====================================================================
    // MonoBehaviour
    //====================================================================

    #region MonoBehaviour
    protected override void OnAwake()
    {
        base.OnAwake();
        if (_btnBattleStart)
        {
            _btnBattleStart.onClick.AddListener(_OnHandleClickedBattleStart);
        }

        if (_btnDeckSetting)
        {
            fcUIUtil.SetGameTextToChild(_btnDeckSetting.gameObject, "Text", "UI_Battle_Arena_SetDeckShortcut");
            _btnDeckSetting.onClick.AddListener( _OnHandle_OpenDeckSettingContent );
        }

        // Preset slot 0 is set up once, when the object wakes.
        _SetPresetItem(0);
    }
    #endregion

    //====================================================================
    // fcUI_AbstractBase
    //====================================================================

    #region fcUI_AbstractBase

    protected override void _OpenUI(object param)
    {
        base._OpenUI(param);

        if (_stageData != null)
        {
            // The deck and stamina display are refreshed only when the base open left stage data
            // set.
            _OnHandleChangeHeroDeck(true, (int)HeroDeckType.WorldBoss);
            SetStamina();
        }
    }

    protected override void _CloseWindow()
    {
        // Stops the endless stamina loop so it does not keep running once the window closes.
        if (_coUpdateStamina != null)
        {
            StopCoroutine(_coUpdateStamina);
        }
        base._CloseWindow();
    }
    #endregion

    private void SetStamina()
    {
        // Stops any running loop first, so reopening the popup never leaves two loops writing the
        // same texts.
        if (_coUpdateStamina != null)
        {
            StopCoroutine(_coUpdateStamina);
        }
        _coUpdateStamina = StartCoroutine(_UpdateStaminaCo());
    }

    private IEnumerator _UpdateStaminaCo()
    {
        if (_sbStaminaValue == null)
            _sbStaminaValue = new StringBuilder();

        // The per-entry cost is read once per coroutine start. The maximum and the current stamina
        // are re-read on every pass.
        int useStamina = fcSingleton<fcDataManager>.Instance._other_data.GetStaminaContentUseNumber(STAMINA_TYPE.WorldBoss);

        while (true)
        {
            int maxStamina = fcSingleton<fcDataManager>.Instance.GetMaxStamina(fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level, STAMINA_TYPE.WorldBoss);

            StaminaInfo stamina_info = null;
            if (fcSingleton<fcPlayerInfo>.Instance.GetStaminaInfo((STAMINA_TYPE)(byte)STAMINA_TYPE.WorldBoss, out stamina_info))
            {
                // Rich text is switched off at the start of each pass and turned back on below
                // only when color tags are added.
                _txtTicketAmount.supportRichText = false;

                if (_txtTicketAmount)
                {
                    fcGameText.SetText("UI_StageInfoPopup_TicketAmount");

                    // Only a shortfall turns the count red.
                    bool isEnoughStamina = (long)stamina_info._stamina >= useStamina;

                    string valueString = fcUIUtil.ConvertNumberToString(stamina_info._stamina);
                    string_Expension.Reset(_sbStaminaValue);

                    if (isEnoughStamina)
                    {
                        _sbStaminaValue.Append(valueString);
                    }
                    else
                    {
                        _sbStaminaValue.Append("<color=" + fcUIUtil.ConvertColorString(Color.red) + ">");
                        _sbStaminaValue.Append(valueString);
                        _sbStaminaValue.Append("</color>");
                    }

                    _txtTicketAmount.supportRichText = !isEnoughStamina;

                    fcGameText.Replace("{currentValue}", _sbStaminaValue.ToString());
                    // The second value shown is the maximum stamina, not the entry cost. Example:
                    // stamina 2, cost 3 and maximum 5 shows 2 in red against 5, and the recovery
                    // timer is visible.
                    fcGameText.Replace("{needValue}", fcUIUtil.ConvertNumberToString(maxStamina));

                    _txtTicketAmount.text = fcGameText.p_temp_text;
                }

                // The recovery timer is shown only while stamina is below the maximum.
                fcUIUtil.SetActive(_goStaminaRecoveryTime, (stamina_info._stamina < maxStamina));

                TimeSpan leftSpan = stamina_info._recovery_dateTime - DateTime.Now;
                if (stamina_info._stamina < maxStamina &&
                    _txtStaminaRecoveryTime)
                {
                    _txtStaminaRecoveryTime.text = fcSingleton<fcGameText>.Instance.GetTimeShortString(leftSpan);
                }
            }
            else
            {
                // With no stamina info, the display shows zero in red against the maximum and
                // hides the recovery timer.
                _txtTicketAmount.supportRichText = true;

                if (_txtTicketAmount)
                {
                    _txtTicketAmount.text = string.Format("<color={0}>0</color> / {1}", fcUIUtil.ConvertColorString(Color.red), maxStamina);
                }
                fcUIUtil.SetActive(_goStaminaRecoveryTime, false);
            }

            yield return new WaitForSeconds(0.5f);
        }
    }

    #region Event
    private void _OnHandleClickedBattleStart()
    {
        if (_stageData == null) return;
        
        // 계약 군단장 입장 가능 체크
        if (fcSingleton<fcPlayerInfo>.Instance.IsStageEnter(_stageData, _heroDeckIndex) == false)
        {
            return;
        }
        
        // Only a WorldBoss stage sends a request. The deck index is still stored afterwards for
        // any stage type that passes the entry check.
        switch( _stageData._stageType )
        {
        case StageType.WorldBoss:
            fcSingleton<fcNetManager>.Instance.m_packetHandler_WorldBoss.StartWorldBossReq( _heroDeckIndex, _presetIndex );
            break;
        }

        fcSingleton<fcPlayerInfo>.Instance.SetContentUseHeroDeckIndex( _stageData._stageType, _heroDeckIndex );
    }

    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        base._BindFunction(ui_info);

        switch ((fcE_Sub_Type)ui_info._sub_type)
        {
        case fcE_Sub_Type.SelectPreset:
            // Selecting a preset closes the preset list before the index is applied and the party
            // info is redrawn.
            _isOpenPreset = false;
            _SelectPresetIndex(ui_info._data_int1);
            _UpdatePartyDeckInfo();
            break;

        case fcE_Sub_Type.RefreshPreset:
            // Stores the chosen talent point preset on the player before reapplying it and
            // redrawing the party.
            fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset = ui_info._data_int1;
            SetTalentPointPreset();
            _UpdatePartyDeckInfo();
            break;
        }
    }

    private void _OnHandle_OpenDeckSettingContent()
    {
        // Stores the current deck index with the false flag, then asks the battle panel to open
        // its world boss deck setting view.
        fcSingleton<fcPlayerInfo>.Instance.SetContentUseHeroDeckIndex(_stageData._stageType, _heroDeckIndex, false);
        fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Panel, (int)fcUI_BattlePanel.fcE_Sub_Type.WorldBossDeckSetting);
    }
    #endregion
    #endregion
}

/*
 * Stage-info popup that starts battles for arena, outpost, world boss, notorious boss and training
 * stages. For outposts it also keeps a stamina readout up to date. Opening shows one of two start
 * buttons depending on the stage type. For outposts it also starts a coroutine that redraws the
 * stamina text and recovery timer every half second until the window closes. Both buttons call one
 * handler. It checks entry, sends the request for the stage type and records the deck used.
 * Outposts with progress may first ask, through a callback popup, whether to continue.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_StageInfoPopup2 : fcUI_StageInfoPopupBase
{
	[SerializeField]
	private fcUIButton _btnBattleStart2;

	[SerializeField]
	private Text _txtTicketAmount;

	[SerializeField]
	private GameObject _goStaminaRecoveryTime;

	[SerializeField]
	private Text _txtStaminaRecoveryTime;

	private StringBuilder _sbOutpostStaminaValue;

	/// <summary>
	/// Handle of the running stamina coroutine, kept so that reopening or closing can stop it.
	/// </summary>
	private Coroutine _coUpdateOutpostStamina;

	public override fcE_UI_Type p_ui_type
	{
		get
		{
			return fcE_UI_Type.Popup_Common_StageInfoNoneEnemy;
		}
	}

	/// <summary>
	/// Both start buttons get the same click handler, and the second gets the same 2 second input
	/// skip interval the base gives the first. The 1 passed to _SetPresetItem equals
	/// fcE_Sub_Type.SelectPreset, the sub type _BindFunction answers by selecting the preset given
	/// in the message.
	/// </summary>
	protected override void OnAwake()
	{
		base.OnAwake();
		if (this._btnBattleStart2)
		{
			fcUIUtil.SetGameTextToChild(this._btnBattleStart2.gameObject, "Text", "UI_Battle_Mission_Start");
			this._btnBattleStart2.p_inputSkipInterval = 2f;
			this._btnBattleStart2.onClick.AddListener(new UnityEngine.Events.UnityAction(this._OnHandleClickedBattleStart));
		}
		if (this._btnBattleStart)
		{
			this._btnBattleStart.onClick.AddListener(new UnityEngine.Events.UnityAction(this._OnHandleClickedBattleStart));
		}
		this._SetPresetItem(1);
	}

	protected override void _OpenUI(object param)
	{
		base._OpenUI(param);
		if (this._stageData != null)
		{
			// Outposts use the base start button and other stage types the second one; stamina
			// tracking only runs for outposts.
			fcUIUtil.SetActive(this._btnBattleStart2, this._stageData._stageType != StageType.Outpost);
			fcUIUtil.SetActive(this._btnBattleStart, this._stageData._stageType == StageType.Outpost);
			if (this._stageData._stageType == StageType.Outpost)
			{
				this.SetStamina();
			}
		}
	}

	protected override void _CloseWindow()
	{
		if (this._coUpdateOutpostStamina != null)
		{
			base.StopCoroutine(this._coUpdateOutpostStamina);
		}
		base._CloseWindow();
	}

	private void SetStamina()
	{
		// Stopping an earlier run first keeps a single redraw loop when the popup is opened again.
		if (this._coUpdateOutpostStamina != null)
		{
			base.StopCoroutine(this._coUpdateOutpostStamina);
		}
		this._coUpdateOutpostStamina = base.StartCoroutine(this._UpdateOutpostStaminaCo());
	}

	private IEnumerator _UpdateOutpostStaminaCo()
	{
		if (this._sbOutpostStaminaValue == null)
		{
			this._sbOutpostStaminaValue = new StringBuilder();
		}
		// The stamina cost is read once per run, while the maximum, which depends on player level,
		// is re-read every tick.
		int useStamina = fcSingleton<fcDataManager>.Instance._other_data.GetStaminaContentUseNumber(STAMINA_TYPE.Outpost, false);
		while (true)
		{
			int maxStamina = fcSingleton<fcDataManager>.Instance.GetMaxStamina(fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level, STAMINA_TYPE.Outpost);
			StaminaInfo stamina_info = null;
			if (fcSingleton<fcPlayerInfo>.Instance.GetStaminaInfo(STAMINA_TYPE.Outpost, out stamina_info))
			{
				this._txtTicketAmount.supportRichText = false;
				if (this._txtTicketAmount)
				{
					fcGameText.SetText("UI_StageInfoPopup_TicketAmount");
					// Example: with stamina 3 and a cost of 5, the value is wrapped in a red color
					// tag and rich text is turned on so the tag renders. With 5 or more, the plain
					// number shows with rich text off. {needValue} is filled with the maximum, not
					// the cost.
					bool isEnoughStamina = (long)stamina_info._stamina >= useStamina;
					string staminaValue = fcUIUtil.ConvertNumberToString(stamina_info._stamina);
					string_Expension.Reset(this._sbOutpostStaminaValue);
					if (isEnoughStamina)
					{
						this._sbOutpostStaminaValue.Append(staminaValue);
					}
					else
					{
						this._sbOutpostStaminaValue.Append("<color=" + fcUIUtil.ConvertColorString(Color.red) + ">");
						this._sbOutpostStaminaValue.Append(staminaValue);
						this._sbOutpostStaminaValue.Append("</color>");
					}
					this._txtTicketAmount.supportRichText = !isEnoughStamina;
					fcGameText.Replace("{currentValue}", this._sbOutpostStaminaValue.ToString());
					fcGameText.Replace("{needValue}", fcUIUtil.ConvertNumberToString(maxStamina));
					this._txtTicketAmount.text = fcGameText.p_temp_text;
				}
				// The recovery timer shows only while stamina is below the maximum; the remaining
				// time is the recovery time minus local now.
				fcUIUtil.SetActive(this._goStaminaRecoveryTime, (long)stamina_info._stamina < maxStamina);
				TimeSpan timeSpan = stamina_info._recovery_dateTime - DateTime.Now;
				if ((long)stamina_info._stamina < maxStamina && this._txtStaminaRecoveryTime)
				{
					this._txtStaminaRecoveryTime.text = fcSingleton<fcGameText>.Instance.GetTimeShortString(timeSpan);
				}
			}
			else
			{
				// Without stamina info the text falls back to a red zero over the maximum, and the
				// timer is hidden.
				this._txtTicketAmount.supportRichText = true;
				if (this._txtTicketAmount)
				{
					this._txtTicketAmount.text = string.Format("<color={0}>0</color> / {1}", fcUIUtil.ConvertColorString(Color.red), maxStamina);
				}
				fcUIUtil.SetActive(this._goStaminaRecoveryTime, false);
			}
			// The loop has no exit; it ends only when stopped by SetStamina or _CloseWindow.
			yield return new WaitForSeconds(0.5f);
		}
	}

	/// <summary>
	/// Does nothing without stage data or when IsStageEnter rejects the stage with the current
	/// deck.
	/// </summary>
	private void _OnHandleClickedBattleStart()
	{
		if (this._stageData == null)
		{
			return;
		}
		if (!fcSingleton<fcPlayerInfo>.Instance.IsStageEnter(this._stageData, this._heroDeckIndex))
		{
			return;
		}
		switch (this._stageData._stageType)
		{
		case StageType.Arena:
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Arena.StartArenaReq(fcSingleton<fcBattleManager>.Instance.selectedArenaEnemy, this._heroDeckIndex);
			break;
		case StageType.Outpost:
			// With clear_step above 0 and a stageSkipStep above 1 for that wday and step, the
			// player is asked whether to continue; otherwise the run starts with the last argument
			// false.
			if (fcSingleton<fcPlayerInfo>.Instance.outpostInfo.clear_step > 0)
			{
				fcDataInfoOutpost outpostData = fcSingleton<fcDataManager>.Instance.GetOutpostData(fcSingleton<fcPlayerInfo>.Instance.outpostInfo.wday, (int)fcSingleton<fcPlayerInfo>.Instance.outpostInfo.clear_step);
				if (outpostData != null && outpostData.stageSkipStep > 1)
				{
					string dayText = fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_Preference_Outpost_Filter{0}", fcSingleton<fcPlayerInfo>.Instance.outpostInfo.wday), true);
					string continuedText = fcSingleton<fcGameText>.Instance.GetText("UI_Outpost_Continued", true);
					fcSingleton<fcUIManager>.Instance.ShowAskContinueOutpostPopup(continuedText.Replace("{Value}", dayText), new Callback<fcUI_AskContinueOutpostPopup.MessageType>(this.MessageBoxHandle_StartOutpost));
				}
				else
				{
					fcSingleton<fcNetManager>.Instance.m_packetHandler_Outpost.StartOutpostReq(this._stageData._key, false, this._heroDeckIndex, this._presetIndex, false);
				}
			}
			else
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Outpost.StartOutpostReq(this._stageData._key, false, this._heroDeckIndex, this._presetIndex, false);
			}
			break;
		case StageType.WorldBoss:
			fcSingleton<fcNetManager>.Instance.m_packetHandler_WorldBoss.StartWorldBossReq(this._heroDeckIndex, (int)this._presetIndex);
			break;
		case StageType.NotoriousBoss:
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.StartNotoriousBossReq(this._heroDeckIndex, (int)this._presetIndex);
			break;
		case StageType.Training:
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.StartTrainingReq(this._stageData._key, false, this._heroDeckIndex, this._presetIndex);
			break;
		default:
			break;
		}
		// Runs after every branch, including stage types with no request and the case where only
		// the ask popup was shown.
		fcSingleton<fcPlayerInfo>.Instance.SetContentUseHeroDeckIndex(this._stageData._stageType, this._heroDeckIndex, true);
	}

	/// <summary>
	/// Beginning sends the start request with the final flag false, Continue with it true; any
	/// other answer sends nothing.
	/// </summary>
	private void MessageBoxHandle_StartOutpost(fcUI_AskContinueOutpostPopup.MessageType eType)
	{
		switch (eType)
		{
		case fcUI_AskContinueOutpostPopup.MessageType.Beginning:
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Outpost.StartOutpostReq(this._stageData._key, false, this._heroDeckIndex, this._presetIndex, false);
			break;
		case fcUI_AskContinueOutpostPopup.MessageType.Continue:
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Outpost.StartOutpostReq(this._stageData._key, false, this._heroDeckIndex, this._presetIndex, true);
			break;
		}
	}
}

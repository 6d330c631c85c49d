/*
 * Shows the player's world-boss score and berserk step, and refreshes both whenever the bound
 * score sync event fires. The values are read from fcBattleManager, not from the event payload.
 * Reset puts the display back to zero and clears the step text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class fcBattleUI_WorldBoss : fcMonoSync, fcI_AutoSetUIComp
{
	[fcUIAttrAutoSetUIComp("Text", "MyPoint")] private Text _myPointText = null;
	[fcUIAttrAutoSetUIComp("BerserkStep", "")] private Text _current_berserkStepText = null;

	protected override void Inner_Bind()
	{
		Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_Ui_WorldBoss_ScroeText, _UpdateScore );
	}


	protected override void Inner_UnBind()
	{
		UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_Ui_WorldBoss_ScroeText, _UpdateScore);
	}

	protected override void _OnAwake()
	{
		base._OnAwake();
	}

	private void _UpdateScore(fcSyncSendInfo_Basic send_info)
	{
		// While the hold flag is set, the last shown score stays on screen.
		if (fcSingleton<fcBattleManager>.Instance.p_WorldBossScoreHold == true)
		{
			return;
		}

		_myPointText.text = fcUIUtil.ConvertNumberToString((int)fcSingleton<fcBattleManager>.Instance.worldBossScore_Total);
		// At step 0 the berserk text is left untouched, so the empty text from Reset remains until
		// the first step.
		if (fcSingleton<fcBattleManager>.Instance.p_WorldBoss_berserk_step > 0)
		{
			string berserk_str = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_Berserk_Step");
			berserk_str = berserk_str.Replace("{value}", fcSingleton<fcBattleManager>.Instance.p_WorldBoss_berserk_step.ToString());
			_current_berserkStepText.text = berserk_str;
		}
	}

	public void Reset()
	{
		_myPointText.text = "0";
		_current_berserkStepText.text = string.Empty;
	}
}

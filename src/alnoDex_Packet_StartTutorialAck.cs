/*
 * Starts the tutorial battle. On result 0, Update fixes the speed at 1.0x for the Tutorial stage
 * and queues a battle-loading message for the decoded stage key. Any other result shows a
 * start-error message box.
 */
using UnityEngine;

public class alnoDex_Packet_StartTutorialAck : fcGameMessage
{
	private byte _result;
	private int _stageKey;

	public override void SetData(byte[] pData)
	{
		fcPacket_StartTutorialAck packet = new fcPacket_StartTutorialAck();
		packet.ByteToPacket(pData);
		this._result = packet.result;
		this._stageKey = packet.stage_key;
	}

	public override bool Update()
	{
		if (this._result == 0)
		{
			fcSingleton<fcBattleManager>.Instance.SetBattleSpeedType(BATTLE_SPEED_TYPE.BS_1_0X, StageType.Tutorial);
			// As in StartTrainingAck, the second argument is true when the battle scene is already
			// current.
			fcSingleton<fcGameMessageManager>.Instance.AddMessage(new alnoDex_BattleLoadingAck(this._stageKey, fcE_GAME_SCENE_TYPE.BattleScene == fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType, false));
		}
		else
		{
			string key = string.Empty;
			byte result = this._result;
			// Only code 100 has its own text key; every other nonzero code falls through to the
			// general key.
			switch (result)
			{
			case 100:
				key = "SYSTEM_BATTLESTART_ERR2";
				break;
			default:
				key = "SYSTEM_BATTLESTART_ERR";
				break;
			}
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText(key, true), fcE_MESSAGEBOX_TYPE.OK, null, 0f, string.Empty);
		}
		return false;
	}
}

using UnityEngine;

/// <summary>
/// Pauses or resumes the battle and takes the server's battle time.
/// </summary>
public class alnoDex_Packet_BattlePauseAck : fcGameMessage
{
	byte is_BattlePause;
	float battle_time; //< 일시정지 상태에서는 서버에서도 시간이 흘러가지 않으므로 이를 제어하기위해 해당 값을 받아온다.

	public alnoDex_Packet_BattlePauseAck()
	{
	}
	public override bool p_is_battle_message
	{
		get { return true; }
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_BattlePauseAck pPacket = new fcPacket_BattlePauseAck();
		pPacket.ByteToPacket(pData);

		is_BattlePause = pPacket.is_BattlePause;
		battle_time = pPacket.battle_time;
	}

	public override bool Update()
	{
		fcBattleManager.Instance.isBattlePause = is_BattlePause == 1 ? true : false;
		if(fcBattleManager.Instance.isBattlePause == true)
		{
			bool isTutorial = fcBattleManager.Instance.currentStageType == StageType.Tutorial; //튜토리얼의 경우 일시 정지 버튼을 못 눌러서 진입함.
			// A time scale of 0 freezes Unity time; resuming restores the chosen battle speed, not
			// 1.
			Time.timeScale = 0;
			if(isTutorial == false) 
			{
				fcBattleUIManager.instance.scBattleMenu.ShowMenu ();
			}
		}
		else 
		{
			Time.timeScale = fcBattleManager.Instance.p_Current_Battle_Speed;
		}

		// 서버의 Battle시간을 동기화함.
		fcBattleManager.Instance.SetBattleTime(battle_time, false);
		return false;
	}
}

/*
 * Returns to the main scene when the server acknowledges leaving the battle with SUCCESS. Any
 * other result code leaves the scene unchanged and shows nothing.
 */
using UnityEngine;

public class alnoDex_Packet_ExitBattleAck : fcGameMessage
{
	byte result;

	public alnoDex_Packet_ExitBattleAck()
	{
	}
	public override bool p_is_battle_message
	{
		get { return true; }
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_ExitBattleAck pPacket = new fcPacket_ExitBattleAck();
		pPacket.ByteToPacket(pData);

		result = pPacket.result;
	}

	public override bool Update()
	{
		if (result == (byte)fcE_PACKET_RESULT.SUCCESS)
		{
			{
				fcGameManager.Instance.ChangeScene(fcE_GAME_SCENE_TYPE.MainScene);
			}
		}
		return false;
	}
}

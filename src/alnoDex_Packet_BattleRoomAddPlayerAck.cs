/*
 * Records the team id from a player-joined message only when the joined player number matches the
 * local player. Other players' joins change nothing.
 */
using UnityEngine;

public class alnoDex_Packet_BattleRoomAddPlayerAck : fcGameMessage
{
	ulong player_no;
	uint team_id;

	public alnoDex_Packet_BattleRoomAddPlayerAck()
	{
	}
	public override bool p_is_battle_message
	{
		get { return true; }
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_BattleRoomAddPlayerAck pPacket = new fcPacket_BattleRoomAddPlayerAck();
		pPacket.ByteToPacket(pData);

		player_no = pPacket.player_no;
		team_id = pPacket.team_id;
	}

	public override bool Update()
	{
		if (fcPlayerInfo.Instance.p_player_no == player_no)
		{
			fcBattleManager.Instance.myTeamId = team_id;
		}
		
		return false;
	}
}

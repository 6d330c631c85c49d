/*
 * Replaces all stats of one battle character with the packet's array via SetStatAll. The team HP
 * bars are then refreshed unconditionally, even when the battle id matches no character.
 */
using UnityEngine;

public class alnoDex_Packet_HeroAllStatAck : fcGameMessage
{
	ushort battleid;
	float[] stat = new float[22];

	public alnoDex_Packet_HeroAllStatAck()
	{

	}
	public override bool p_is_battle_message
	{
		get { return true; }
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_HeroAllStatAck pPacket = new fcPacket_HeroAllStatAck();
		pPacket.ByteToPacket(pData);

		stat = pPacket.hero_stat;
		battleid = pPacket.battle_id;
	}

	public override bool Update()
	{
		fcCharacter pCharacter = fcBattleManager.Instance.GetCharacter(battleid);
		if (pCharacter != null)
		{
			pCharacter.characterInfo.SetStatAll(stat);
		}
		// 팀 HP바 리플레시!
		fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic( fcE_SyncSpecific.Battle_UI_TeamHpBarUpdate ));
		return false;
	}
}

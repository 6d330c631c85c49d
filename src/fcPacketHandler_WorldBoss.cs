/*
 * Handles world boss traffic. FindPacketMessage turns each world boss ack type into a fresh
 * message object and returns null for any other type. The Req methods build start, info, reward,
 * rank and deck requests and send them through fcNetManager with true and 10.
 */
using UnityEngine;

public class fcPacketHandler_WorldBoss : fcPacketHandler
{
    public fcPacketHandler_WorldBoss() { } 

    public override fcGameMessage FindPacketMessage(fcPacketType eType)
    {
        fcGameMessage TGM = null;
        switch (eType)
        {
            case fcPacketType.Packet_NotifyWorldBossInfoAck: TGM = new alnoDex_Packet_NotifyWorldBossInfoAck();break;
            case fcPacketType.Packet_StartWorldBossAck: TGM = new alnoDex_Packet_StartWorldBossAck(); break;
            case fcPacketType.Packet_GetWorldBossInfoAck: TGM = new alnoDex_Packet_GetWorldBossInfoAck(); break;
            case fcPacketType.Packet_GetWorldBossRewardAck: TGM = new alnoDex_Packet_GetWorldBossRewardAck(); break;
            case fcPacketType.Packet_GetWorldBossRankAck: TGM = new alnoDex_Packet_GetWorldBossRankAck(); break;
            case fcPacketType.Packet_NotifyWorldBossPowerUpAck: TGM = new alnoDex_Packet_NotifyWorldBossPowerUpAck(); break;            
			case fcPacketType.Packet_SetWorldBossDeckInfoAck: TGM = new alnoDex_Packet_SetWorldBossDeckInfoAck(); break;
			case fcPacketType.Packet_GetWorldBossDeckInfoAck: TGM = new alnoDex_Packet_GetWorldBossDeckInfoAck(); break;
			case fcPacketType.Packet_NotifyWorldBossFeverTimeAck: TGM = new alnoDex_Packet_NotifyWorldBossFeverTimeAck(); break;
        }
        return TGM;
    }

	public void StartWorldBossReq(int heroDeckIndex, int preset_index)
	{
		fcPacket_StartWorldBossReq REQ_PACKET = new fcPacket_StartWorldBossReq();
		// Auto play and battle speed are read from fcBattleManager at the moment of the call, so
		// they reflect its current settings rather than values passed in.
		REQ_PACKET.is_auto_play = fcSingleton<fcBattleManager>.Instance.isAutoPlay;
		// Both indexes are cast to byte, so 258 would wrap to 2.
		REQ_PACKET.hero_deck_index = (byte)heroDeckIndex;
		REQ_PACKET.preset_index = (byte)preset_index;
		REQ_PACKET.battle_speed_type = fcSingleton<fcBattleManager>.Instance.GetBattleSpeedTypeRequest(StageType.WorldBoss);

		// The chosen talent preset is recorded in fcPlayerInfo before sending, so it is set
		// whatever happens to the request afterwards.
		fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset = preset_index;

		fcSingleton<fcNetManager>.Instance.Send(REQ_PACKET, true, 10f);
	}

	public void GetWorldBossInfoReq()
	{
		fcPacket_GetWorldBossInfoReq REQ_PACKET = new fcPacket_GetWorldBossInfoReq();
		fcSingleton<fcNetManager>.Instance.Send(REQ_PACKET, true, 10f);
	}

	public void GetWorldBossRewardReq()
	{
		fcPacket_GetWorldBossRewardReq REQ_PACKET = new fcPacket_GetWorldBossRewardReq();
		fcSingleton<fcNetManager>.Instance.Send(REQ_PACKET, true, 10f);
	}

	public void GetWorldBossRankReq()
	{
		fcPacket_GetWorldBossRankReq REQ_PACKET = new fcPacket_GetWorldBossRankReq();
		fcSingleton<fcNetManager>.Instance.Send(REQ_PACKET, true, 10f);
	}

	public void SetWorldBossDeckInfoReq(ulong[] hero_no)
	{
		fcPacket_SetWorldBossDeckInfoReq REQ_PACKET = new fcPacket_SetWorldBossDeckInfoReq();
		// Exactly ten hero numbers are copied, so hero_no must have at least ten entries, or an
		// IndexOutOfRangeException is thrown before anything is sent.
		for(int i = 0; i < 10; i++)
		{
			REQ_PACKET.hero_no_list[i] = hero_no[i];
		}
		fcSingleton<fcNetManager>.Instance.Send(REQ_PACKET, true, 10f);
	}
}

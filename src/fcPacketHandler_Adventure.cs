/*
 * Builds and sends adventure-mode requests and maps adventure response packet types to new message
 * objects, returning null for any other type. StartAdventureReq reads the auto-play and
 * battle-speed settings from fcBattleManager and records the chosen preset on fcPlayerInfo before
 * sending.
 */
using UnityEngine;

public class fcPacketHandler_Adventure : fcPacketHandler
{
	public fcPacketHandler_Adventure()
	{
		
	}
	
	public override fcGameMessage FindPacketMessage(fcPacketType eType)
	{
		switch(eType)
		{
		case fcPacketType.Packet_StartAdventureAck:	  	return new alnoDex_Packet_StartAdventureAck(); // 모험 시작
		case fcPacketType.Packet_FinishAdventureAck:	  	return new alnoDex_Packet_FinishBattleAck(); // 모험 종료
		case fcPacketType.Packet_ContinueAdventureAck:	return new alnoDex_Packet_ContinueAdventureAck(); // 모험 계속
		case fcPacketType.Packet_SetAdventureDeckInfoAck:    return new alnoDex_Packet_SetAdventureDeckInfoAck();
		case fcPacketType.Packet_GetAdventureDeckInfoAck:  return new alnoDex_Packet_GetAdventureDeckInfoAck();
		case fcPacketType.Packet_GetAdventureInfoListAck: return new alnoDex_Packet_GetAdventureInfoListAck();
		case fcPacketType.Packet_SetAdventureInfoAck: return new alnoDex_Packet_SetAdventureInfoAck();
		}
		
		return null;
	}

	public void StartAdventureReq(int stage_key, int preset_index)
	{
		fcPacket_StartAdventureReq req =new fcPacket_StartAdventureReq();
		// Narrowing casts keep only the low bits: a stage_key of 70000 goes out as 4464 (70000 -
		// 65536), and a preset_index above 255 wraps the same way.
		req._stage_key = ( ushort ) stage_key;
		req._is_auto_play = fcBattleManager.Instance.isAutoPlay;
		req._preset_index = (byte)preset_index;
		req._battle_speed_type = fcBattleManager.Instance.GetBattleSpeedTypeRequest( StageType.Adventure );
		// The preset is stored locally before the send, so it is already set whether or not the
		// request succeeds.
		fcPlayerInfo.Instance.p_talentPointPreset = preset_index;
		fcNetManager.Instance.Send( req, true, 10f);
	}

	public void ContinueAdventureReq(int stage_key, int heroDeckIndex )
	{
		fcPacket_ContinueAdventureReq req = new fcPacket_ContinueAdventureReq();
		req._stage_key = (ushort)stage_key;
		req._hero_deck_index = (byte)heroDeckIndex;
		fcNetManager.Instance.Send( req, true, 10f);
	}

	public void SetAdventureDeckInfoReq(ulong[] hero_no)
	{
		fcPacket_SetAdventureDeckInfoReq  req = new fcPacket_SetAdventureDeckInfoReq();
		// Copies exactly ten hero numbers; hero_no must have at least ten entries or this throws
		// IndexOutOfRangeException, and any extra entries are ignored.
		for(int i= 0; i< 10; i++)
			req.hero_no_list[i] = hero_no[i]; 

		fcNetManager.Instance.Send( req, true, 10f);
	}
}

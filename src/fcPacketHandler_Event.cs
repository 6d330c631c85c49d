/*
 * Builds event request packets for attendance, event contents, event dungeons and the dungeon
 * shop, and maps event ack packet types to new message objects. Most request methods only copy
 * their arguments into a new packet and send it through the fcNetManager singleton. The dungeon
 * start also reads the auto-play flag and speed setting from the fcBattleManager singleton and
 * records the chosen preset in fcPlayerInfo. No method here checks its arguments or local state
 * before sending.
 */
using UnityEngine.UI;

public class fcPacketHandler_Event : fcPacketHandler
{
	public fcPacketHandler_Event()
	{
	}

	/// <summary>
	/// Returns a fresh ack object per call for the fourteen listed types, the Notify types among
	/// them, and null for anything else.
	/// </summary>
	public override fcGameMessage FindPacketMessage(fcPacketType eType)
	{
		fcGameMessage fcGameMessage = null;
		switch (eType)
		{
		case fcPacketType.Packet_EventAttendInfoListAck:
			fcGameMessage = new alnoDex_Packet_EventAttendInfoListAck();
			break;
		case fcPacketType.Packet_PlayerEventAttendInfoListAck:
			fcGameMessage = new alnoDex_Packet_PlayerEventAttendInfoListAck();
			break;
		case fcPacketType.Packet_NotifyEventContentsInfoListAck:
			fcGameMessage = new alnoDex_Packet_NotifyEventContentsInfoListAck();
			break;
		case fcPacketType.Packet_EventContentsInfoListAck:
			fcGameMessage = new alnoDex_Packet_EventContentsInfoListAck();
			break;
		case fcPacketType.Packet_NotifyEventDungeonInfoListAck:
			fcGameMessage = new alnoDex_Packet_NotifyEventDungeonInfoListAck();
			break;
		case fcPacketType.Packet_EventDungeonInfoListAck:
			fcGameMessage = new alnoDex_Packet_EventDungeonInfoListAck();
			break;
		case fcPacketType.Packet_StartEventDungeonAck:
			fcGameMessage = new alnoDex_Packet_StartEventDungeonAck();
			break;
		case fcPacketType.Packet_FinishEventDungeonAck:
			fcGameMessage = new alnoDex_Packet_FinishEventDungeonAck();
			break;
		case fcPacketType.Packet_EventDungeonDetailInfoListAck:
			fcGameMessage = new alnoDex_Packet_EventDungeonDetailInfoListAck();
			break;
		case fcPacketType.Packet_EventDungeonDetailInfoAck:
			fcGameMessage = new alnoDex_Packet_EventDungeonDetailInfoAck();
			break;
		case fcPacketType.Packet_SetEventDungeonDeckInfoAck:
			fcGameMessage = new alnoDex_Packet_SetEventDungeonDeckInfoAck();
			break;
		case fcPacketType.Packet_ReceiveEventDungeonRewardAck:
			fcGameMessage = new alnoDex_Packet_ReceiveEventDungeonRewardAck();
			break;
		case fcPacketType.Packet_BattleEventDungeonPointAck:
			fcGameMessage = new alnoDex_Packet_BattleEventDungeonPointAck();
			break;
		case fcPacketType.Packet_PurchaseEventDungeonShopAck:
			fcGameMessage = new alnoDex_Packet_PurchaseEventDungeonShopAck();
			break;
		}
		return fcGameMessage;
	}

	public void Packet_PlayerEventAttendInfoListReq()
	{
		fcPacket_PlayerEventAttendInfoListReq fcPacket_PlayerEventAttendInfoListReq = new fcPacket_PlayerEventAttendInfoListReq();
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_PlayerEventAttendInfoListReq, true, 10f);
	}

	public void Packet_IsExistEventConnectReq()
	{
		fcPacket_IsExistEventConnectReq fcPacket_IsExistEventConnectReq = new fcPacket_IsExistEventConnectReq();
		// Passes false as the second Send argument, where every other request in this class passes
		// true.
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_IsExistEventConnectReq, false, 10f);
	}

	public void Packet_EventContentsInfoListReq()
	{
		fcPacket_EventContentsInfoListReq fcPacket_EventContentsInfoListReq = new fcPacket_EventContentsInfoListReq();
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_EventContentsInfoListReq, true, 10f);
	}

	public void Packet_EventDungeonInfoListReq()
	{
		fcPacket_EventDungeonInfoListReq fcPacket_EventDungeonInfoListReq = new fcPacket_EventDungeonInfoListReq();
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_EventDungeonInfoListReq, true, 10f);
	}

	/// <summary>
	/// is_restart and preset_index come from the caller, while auto-play and battle speed come from
	/// battle-manager state at the moment of the call.
	/// </summary>
	public void Packet_StartEventDungeonReq(ulong event_no, bool is_restart, byte preset_index)
	{
		fcPacket_StartEventDungeonReq fcPacket_StartEventDungeonReq = new fcPacket_StartEventDungeonReq();
		fcPacket_StartEventDungeonReq.event_no = event_no;
		fcPacket_StartEventDungeonReq.is_restart = is_restart;
		fcPacket_StartEventDungeonReq.is_auto_play = fcSingleton<fcBattleManager>.Instance.isAutoPlay;
		fcPacket_StartEventDungeonReq.preset_index = preset_index;
		// The speed type is requested for the normal event-dungeon stage type, whatever event_no
		// refers to.
		fcPacket_StartEventDungeonReq.battle_speed_type = (fcPacket_StartEventDungeonReq.battle_speed_type = fcSingleton<fcBattleManager>.Instance.GetBattleSpeedTypeRequest(StageType.EventDungeon_Normal));
		// The preset is stored locally before the send, so p_talentPointPreset changes whatever
		// the server replies.
		fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset = (int)preset_index;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_StartEventDungeonReq, true, 10f);
	}

	public void Packet_EventDungeonDetailInfoReq(ulong event_no)
	{
		fcPacket_EventDungeonDetailInfoReq fcPacket_EventDungeonDetailInfoReq = new fcPacket_EventDungeonDetailInfoReq();
		fcPacket_EventDungeonDetailInfoReq.event_no = event_no;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_EventDungeonDetailInfoReq, true, 10f);
	}

	public void Packet_SetEventDungeonDeckInfoReq(ulong event_no, ulong[] hero_no)
	{
		fcPacket_SetEventDungeonDeckInfoReq fcPacket_SetEventDungeonDeckInfoReq = new fcPacket_SetEventDungeonDeckInfoReq();
		fcPacket_SetEventDungeonDeckInfoReq.event_no = event_no;
		// The packet holds a reference to the caller's array rather than a copy, so the caller
		// should leave hero_no unchanged while the packet may still be in use.
		fcPacket_SetEventDungeonDeckInfoReq.hero_no = hero_no;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_SetEventDungeonDeckInfoReq, true, 10f);
	}

	public void Packet_ReceiveEventDungeonRewardReq(ulong event_no, int reward_index)
	{
		fcPacket_ReceiveEventDungeonRewardReq fcPacket_ReceiveEventDungeonRewardReq = new fcPacket_ReceiveEventDungeonRewardReq();
		fcPacket_ReceiveEventDungeonRewardReq.event_no = event_no;
		// The index is narrowed to a byte; in an unchecked context 257 would arrive as 1, so
		// indexes are expected to stay within 0 to 255.
		fcPacket_ReceiveEventDungeonRewardReq.reward_index = (byte)reward_index;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_ReceiveEventDungeonRewardReq, true, 10f);
	}

	public void Packet_PurchaseEventDungeonShopReq(ulong event_no, int shop_key, int use_coin_value)
	{
		fcPacket_PurchaseEventDungeonShopReq fcPacket_PurchaseEventDungeonShopReq = new fcPacket_PurchaseEventDungeonShopReq();
		fcPacket_PurchaseEventDungeonShopReq.event_no = event_no;
		fcPacket_PurchaseEventDungeonShopReq.shop_key = shop_key;
		// The caller's coin amount is sent as consume_coin without being checked against the
		// player's coins.
		fcPacket_PurchaseEventDungeonShopReq.consume_coin = use_coin_value;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_PurchaseEventDungeonShopReq, true, 10f);
	}
}

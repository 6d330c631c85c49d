/*
 * Delivers one part of an invite event list. SetData decodes the bytes into the held packet.
 * Update passes its entries and count to the player info, with whether this part starts the relay,
 * and then sends the friend popup its invite message for every part.
 */
using System.Collections.Generic;
public class alnoDex_Packet_GetKakaoInviteEventListAck : fcGameMessage
{
	byte _relay_packet_state;
	List<KakaoInviteEventInfo> _kakao_invite_event_info = new List<KakaoInviteEventInfo>();
	fcPacket_GetKakaoInviteEventListAck _ack = new fcPacket_GetKakaoInviteEventListAck();

	public alnoDex_Packet_GetKakaoInviteEventListAck()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}
	
	public override bool Update()
	{
		fcSingleton<fcPlayerInfo>.Instance.AddKaKaoInviteUserInfo(_ack.kakao_invite_event_info, _ack.kakao_invite_event_info_cnt, IsRelayStart(_ack.relay_packet_state));

		fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Friend, (int)fcE_FriendPopupMessage.KakaoInvite);

		return false;
	}
}

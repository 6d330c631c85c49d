/*
 * Handles the server's reply to accepting a guild join request: SetData decodes the raw bytes into
 * _ack, then Update acts on its result code. A nonzero result shows a localized error box for the
 * known codes and, for a guild master, re-requests the member list. A zero result either closes
 * guild popups and shows the join message when the player has no guild, or refreshes the member
 * list for a master.
 */
using UnityEngine;

public class alnoDex_Packet_AcceptGuildAck : fcGameMessage
{
    public fcPacket_AcceptGuildAck _ack	= new fcPacket_AcceptGuildAck();

    public alnoDex_Packet_AcceptGuildAck()
    { }
	
	public override void SetData( byte[] pData )
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
	{
        // Only codes 1, 3 and 100 map to a text key. Any other nonzero code leaves sErrID empty,
        // so it shows no message box and requests no member list.
        if (_ack.result != 0) // 실패시.
        {
            string sErrID = string.Empty;
            switch (_ack.result)
            {
                case 1: // 인원수가 다 찬 길드일 경우.
                    {
                        sErrID = "UI_Guild_Accept_Fail1";
                    }
                    break;
                case 3: // 상대가 요청을 취소했거나 잘 못된 경우.
                    {
                        sErrID = "UI_Guild_Accept_Fail2";
                    }
                    break;
                case 100: // 상대가 이미 다른 길드에 속에 있을 경우.
                    {
                        sErrID = "UI_Guild_Join_Fail1";
                    }
                    break;
            }
            if (sErrID != string.Empty)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText(sErrID), fcE_MESSAGEBOX_TYPE.OK);

                //- 멤버 리스트 갱신.
                fcGuildMemberInfo myInfo = fcSingleton<fcGuildManager>.Instance.p_Player_memberInfo;
                // myInfo can be null, so it is checked before p_isMaster. Only the master sends
                // the member list request.
                if (myInfo != null && myInfo.p_isMaster == true)
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.GetGuildMemberListReq(false);
            }

            return false; // 서버 쪽에서 잘못된 값을 내려 올 일은 없음.
        }

        // A null player guild on success takes the joined path. All guild popups close before the
        // "UI_Guild_Join_Accept" message shows, and no member list is requested.
        if(fcSingleton<fcGuildManager>.Instance.p_Player_guild == null)
        {
            fcSingleton<fcGuildManager>.Instance.CloseAllGuildPopup();
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Join_Accept"), fcE_MESSAGEBOX_TYPE.OK);
            return false;
        }
		// 멤버 리스트 갱신.
		fcGuildMemberInfo info = fcSingleton<fcGuildManager>.Instance.p_Player_memberInfo;
		if( info != null && info.p_isMaster == true )
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.GetGuildMemberListReq(false);
        
		return false;
	}
}

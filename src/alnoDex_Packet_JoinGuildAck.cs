using UnityEngine;

/// <summary>
/// Handles the server's reply to a join request; result 0 means success, any other value shows a
/// failure message and stops.
/// </summary>
public class alnoDex_Packet_JoinGuildAck : fcGameMessage
{
    public fcPacket_JoinGuildAck _ack	= new fcPacket_JoinGuildAck();

    public alnoDex_Packet_JoinGuildAck()
    { }
	
	public override void SetData( byte[] pData )
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
	{
        if (_ack.result != 0) // 실패시.
        {
            // Generic failure text; result codes 1 to 4 replace it with a specific message, any
            // other nonzero code keeps it.
            string sErrID = "UI_Guild_Join_Fail";
            switch (_ack.result)
            {
                case 1: // 길드 인원이 다 차 버린 경우.
                    {
                        sErrID = "UI_Guild_Join_Fail1";
                    }
                    break;
                case 2: // 이미 가입 요청을 낸 유저 일 경우.
                    {
                        sErrID = "UI_Guild_Join_Fail2";
                    }
                    break;
                case 3: // 가입 조건이 충족되지 않는 경우.
                    {
                        sErrID = "UI_Guild_Join_Fail3";
                    }
                    break;
                case 4: // 탈퇴한지 24시간이 지나지 않은 경우.
                    {
                        sErrID = "UI_Guild_Join_Fail4";
                    }
                    break;
            }

            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText(sErrID), fcE_MESSAGEBOX_TYPE.OK);
            
            return false; // 서버 쪽에서 잘못된 값을 내려 올 일은 없음.
        }

        // Runs for both join options, before the request-option branch, so the manager records the
        // guild number either way.
        fcSingleton<fcGuildManager>.Instance.JoinGuildCheck((GUILD_JOIN_OPTION)_ack.guild_join_option, _ack.guild_no);

        // 가입 신청 일 경우.
        if ((GUILD_JOIN_OPTION)_ack.guild_join_option == GUILD_JOIN_OPTION.GJO_APPROVAL)
        {
            // 길드 리스트 갱신.
            fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Guild_GuildList_Update));
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Join_Request_Ack"), fcE_MESSAGEBOX_TYPE.OK);
            return false;
        }

        // Direct join: fetch the full guild info for the new guild, then close the popups that led
        // here.
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.GetGuildInfoReq();
        fcSingleton<fcUIManager>.Instance.CloseAllPopUpUI();


		return false;
	}
}

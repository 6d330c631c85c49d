/*
 * Applies a member grade change reported by the server. On failure, Update shows a localized error
 * box. It uses a generic key unless the code is 2, which also re-requests the member list. On
 * success, the guild manager updates the member's grade.
 */
using UnityEngine;

public class alnoDex_Packet_ChangeGuildMemberGradeAck : fcGameMessage
{
    public fcPacket_ChangeGuildMemberGradeAck _ack	= new fcPacket_ChangeGuildMemberGradeAck();

    public alnoDex_Packet_ChangeGuildMemberGradeAck()
    { }
	
	public override void SetData( byte[] pData )
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
	{
        if (_ack.result != 0) // 실패시.
        {
            // This default key covers every nonzero code except 2.
            string sErrID = "UI_Guild_ChangeGrade_Fail";
            switch (_ack.result)
            {
                case 2: // 상대가 나간 유저일 경우.
                    {
                        sErrID = "UI_Guild_ChangeGrade_Fail1";
                        // 멤버 리스트 갱신.                        
                        fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.GetGuildMemberListReq(false);
                    }
                    break;
            }

            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText(sErrID), fcE_MESSAGEBOX_TYPE.OK);
            
            return false; // 서버 쪽에서 잘못된 값을 내려 올 일은 없음.
        }

		// The member update notification goes out only when GuildMemberGradeUpdate returns true,
		// so a rejected update triggers no refresh.
		if(fcSingleton<fcGuildManager>.Instance.GuildMemberGradeUpdate( _ack.player_no, (GUILD_MEMBER_GRADE)_ack.guild_member_grade ) == true)
			fcSyncSendInfoExtend.Notify( new fcSyncSendInfo_Basic( fcE_SyncSpecific.Guild_Member_Update ) );

		return false;
	}
}

/*
 * Applies the server's guild info reply. When the guild window flag is set, Update clears it and
 * opens the start popup for guild number 0 or the main popup otherwise. The info is stored and
 * refreshes are sent only for the local player. The join check and the member list, boss rank and
 * season state requests run for any reply that reaches the end.
 */
using UnityEngine;

public class alnoDex_Packet_GetGuildInfoAck : fcGameMessage
{
    public fcPacket_GetGuildInfoAck _ack = new fcPacket_GetGuildInfoAck();

    public alnoDex_Packet_GetGuildInfoAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
    {
        long guild_key = _ack.info._guild_no;

        if (guild_key == 0)
        {
            if (fcSingleton<fcGuildManager>.Instance.p_GuildWindowOpen)
            {
                fcSingleton<fcGuildManager>.Instance.SetGuildWindowOpen(false);

                fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_Guild_Start, null, fcE_Canvas_SortOrder.Popup);
                // Returning here skips storing the info and every request below.
                return false;
            }
        }
        else
        {
            if (fcSingleton<fcGuildManager>.Instance.p_GuildWindowOpen)
            {
                fcSingleton<fcGuildManager>.Instance.SetGuildWindowOpen(false);

                fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_Guild_Main, null, fcE_Canvas_SortOrder.Popup);
            }
        }

        if (fcSingleton<fcPlayerInfo>.Instance.p_player_no == _ack.player_no)
        {
            fcSingleton<fcGuildManager>.Instance.GuildInfoUpdate(_ack.info, _ack.guild_log_info);
            fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Hero_Lobby_Refresh));
            fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Guild_Info_Update));
        }

        fcSingleton<fcGuildManager>.Instance.GuildJoinCheck();
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.GetGuildMemberListReq();
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.GetNotoriousBossGuildRankInfoReq();
        fcSingleton<fcGuildManager>.Instance.GetGuildSeasonStateReq();

        return false;
    }
}

/*
 * Passes the server's recommended guild list and its join request guild info to the guild manager,
 * then messages the guild list popup; a reply whose player number is not the local player's is
 * ignored.
 */
using UnityEngine;

public class alnoDex_Packet_GetRecommendGuildListAck : fcGameMessage
{
    public fcPacket_GetRecommendGuildListAck _ack = new fcPacket_GetRecommendGuildListAck();

    public alnoDex_Packet_GetRecommendGuildListAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
    {
        if (_ack.player_no != fcSingleton<fcPlayerInfo>.Instance.p_player_no)
            return false;

        fcSingleton<fcGuildManager>.Instance.RecommendGuildListUpdate(_ack.request_join_guild_info, _ack.info);

        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Guild_List, 0);
        return false;
    }
}

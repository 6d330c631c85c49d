/*
 * Handles a pushed herald message. SetData decodes it into _ack; Update drops it when its type is
 * Null, and otherwise wraps it as a chat item, stores it in the chat manager and tells the chat
 * popup to refresh with HERALDMESSAGE_RECV.
 */
using UnityEngine;

//fcPacketType.Packet_NotifyHeraldMessageAck 			= 906,	// 전령 메시지 정보를 보내주는 메시지.


public class alnoDex_Packet_NotifyHeraldMessageAck : fcGameMessage
{
    public fcPacket_NotifyHeraldMessageAck _ack = new fcPacket_NotifyHeraldMessageAck();

    public alnoDex_Packet_NotifyHeraldMessageAck()
    { }

    public override void SetData(byte[] pData)
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
    {
        if (_ack._heraldMessageInfo._type == (uint)HERALDMESSAGE_TYPE.Null)
            return false;

        fcChatItem_Herald info = new fcChatItem_Herald(_ack._heraldMessageInfo);
        fcSingleton<fcChatManager2>.Instance.AddHeraldMessage(info);

        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_Chatting, (int)SYSTEM_CHAT_REFRESH_TYPE.HERALDMESSAGE_RECV);
        return false;
    }
}

/*
 * Applies the server's answer to a visit view type change. A result of 0 stores the returned view
 * type in the player's basic info, and any other result is logged as an error that includes the
 * code.
 */
using UnityEngine;


// 친구 방문 뷰 타입 변경
public class alnoDex_Packet_SetVisitViewTypeAck : fcGameMessage
{
    fcPacket_SetVisitViewTypeAck _ack = new fcPacket_SetVisitViewTypeAck();

    public alnoDex_Packet_SetVisitViewTypeAck()
    { }

    public override void SetData(byte[] pData)
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
    {
        if (_ack._result == 0)      // 성공
        {
            fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.visit_view_type = _ack._visit_view_Type;
        }
        else
        {
            fcDebug.LogError(string.Format("[alnoDex_Packet_SetVisitViewTypeAck.Update(ERROR) Fail To SetVisitViewTypeAck!!] _result: {0} ", _ack._result));
        }

        return false;
    }
}

/*
 * Applies an honor reply. The battle result gains the packet's honor change, and the player's
 * honor becomes the server total; no result code is checked.
 */
using UnityEngine;

public class alnoDex_Packet_AddHonorAck : fcGameMessage
{
    private ushort  _honor;
    private ushort  _result_honor;

    public alnoDex_Packet_AddHonorAck()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_AddHonorAck packet = new fcPacket_AddHonorAck();
        packet.ByteToPacket(pData);

        _honor                  = packet.honor;
        _result_honor           = packet.result_honor;
    }

    public override bool Update()
    {
        // The ushort operands are promoted to int, so a result below honor gives a negative value.
        fcSingleton<fcBattleManager>.Instance.battleResultInfo.AddHonor( _result_honor - _honor );
        fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.honor = _result_honor;

        return false;
    }
}

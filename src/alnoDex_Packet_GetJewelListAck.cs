/*
 * Receives the player's jewel list, possibly over several replies. Update stores each of the first
 * _listCount entries that has a nonzero jewel number. Only on the reply marked complete does it
 * recalculate passive skill status and recheck the HasJewel tutorial condition.
 */
using UnityEngine;

public class alnoDex_Packet_GetJewelListAck : fcGameMessage
{
	public fcPacket_GetJewelListAck _ack = new fcPacket_GetJewelListAck();

	public alnoDex_Packet_GetJewelListAck()
	{

	}

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
        for (int i = 0; i < _ack._listCount; i++)
        {
            if (_ack._jewelinfos[i]._jewel_no == 0)
            {                
                continue;
            }

            fcSingleton<fcPlayerInfo>.Instance.SetJewelInfo(_ack._jewelinfos[i], true);
        }

        if (_ack._send_complete)
        {
            fcSingleton<fcPlayerInfo>.Instance.CalcPassiveSkillStatus();

            fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.HasJewel);
        }

        return false;
	}
}

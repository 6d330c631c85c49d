/*
 * Receives the player's costume list. SetData keeps only entries with a nonzero costume key among
 * the first list_cnt, and Update adds each kept costume to the player info before rechecking the
 * costume tutorial condition.
 */
using System.Collections.Generic;

public class alnoDex_Packet_GetCostumeListAck : fcGameMessage
{
	private List<CostumeInfo> _costume_info_list = new List<CostumeInfo>();
	public alnoDex_Packet_GetCostumeListAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_GetCostumeListAck packet = new fcPacket_GetCostumeListAck();
		packet.ByteToPacket(pData);
		for (int i = 0; i < packet.list_cnt; i++)
		{
			if(packet.costume_info_list[i]._costume_key != 0)
            {
				_costume_info_list.Add(packet.costume_info_list[i]);
            }
		}
	}

	public override bool Update()
	{
		for(int i = 0; i < _costume_info_list.Count; i++)
        {
			fcSingleton<fcPlayerInfo>.Instance.AddCostumeInfo(_costume_info_list[i]);
		}

		fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.HasCostume);
		
		return false;
	}
}

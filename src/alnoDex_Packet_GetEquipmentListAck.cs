/*
 * Loads the player's equipment list from a server reply. SetData keeps the first
 * equipment_info_cnt entries. Update adds each entry to the player's equipment and attaches any
 * item with a nonzero hero number to that hero, so equipped state is rebuilt locally.
 */
using System.Collections.Generic;
using UnityEngine;

public class alnoDex_Packet_GetEquipmentListAck : fcGameMessage
{
    public byte _sendComplete;
    public List<EquipmentInfo> _equipmentInfos = new List<EquipmentInfo>();

    public alnoDex_Packet_GetEquipmentListAck()
	{
	}
	
	public override void	SetData(byte[] pData)
	{	
		fcPacket_GetEquipmentListAck pPacket = new fcPacket_GetEquipmentListAck();
		pPacket.ByteToPacket(pData);

        for (int i = 0; i < pPacket.equipment_info_cnt; i++)
        {
            this._equipmentInfos.Add(pPacket.equipment_info[i]);
        }

        this._sendComplete = pPacket.send_complete;
	}

	public override bool Update()
	{
        for (int i = 0; i < this._equipmentInfos.Count; i++)
        {
            fcSingleton<fcPlayerInfo>.Instance.AddEqupmentInfo(this._equipmentInfos[i]);

            // A hero_no of 0 marks an unequipped item, which is only added to the inventory.
            if (this._equipmentInfos[i].hero_no > 0)
            {
                fcSingleton<fcPlayerInfo>.Instance.AttachEquipByHero(this._equipmentInfos[i].hero_no, this._equipmentInfos[i].key, this._equipmentInfos[i].serial_no);
            }
        }

        return false;
	}
}

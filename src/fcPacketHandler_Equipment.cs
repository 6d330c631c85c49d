/*
 * Builds equipment request packets for attach, detach, break, enhance, level-up and added-stat
 * changes, and maps equipment ack packet types to new message objects. The list senders copy the
 * caller's values into the packet's fixed-size arrays and pad the remaining slots with empty
 * entries. Enhance and level-up first find the item in the fcPlayerInfo singleton, then its static
 * data and upgrade cost in the fcDataManager singleton. They then check the required source items
 * against the player's stock. Any missing record or shortfall makes them return without sending
 * anything and without showing a message. All requests go out through the fcNetManager singleton.
 */
using System.Collections.Generic;
using UnityEngine.UI;

public class fcPacketHandler_Equipment : fcPacketHandler
{
	public fcPacketHandler_Equipment()
	{
	}

	/// <summary>
	/// Returns a fresh ack object per call for each of the eleven listed types and null for any
	/// other.
	/// </summary>
	public override fcGameMessage FindPacketMessage(fcPacketType eType)
	{
		fcGameMessage result = null;
		switch (eType)
		{
		case fcPacketType.Packet_AddEquipmetAck:
			result = new alnoDex_Packet_AddEqupimentAck();
			break;
		case fcPacketType.Packet_GetEquipmentListAck:
			result = new alnoDex_Packet_GetEquipmentListAck();
			break;
		case fcPacketType.Packet_AttachEquipmentAck:
			result = new alnoDex_Packet_AttachEquipmentAck();
			break;
		case fcPacketType.Packet_DetachEquipmentAck:
			result = new alnoDex_Packet_DetachEquipmentAck();
			break;
		case fcPacketType.Packet_BreakEquipmentAck:
			result = new alnoDex_Packet_BreakEquipmentAck();
			break;
		case fcPacketType.Packet_EnhanceEquipmentAck:
			result = new alnoDex_Packet_EnhanceEquipmentAck();
			break;
		case fcPacketType.Packet_SetChangeAddStatEquipmentAck:
			result = new alnoDex_Packet_SetChangeAddStatEquipmentAck();
			break;
		case fcPacketType.Packet_ChangeAddStatEquipmentAck:
			result = new alnoDex_Packet_ChangeAddStatEquipmentAck();
			break;
		case fcPacketType.Packet_AttachEquipmentListAck:
			result = new alnoDex_Packet_AttachEquipmentListAck();
			break;
		case fcPacketType.Packet_DetachEquipmentListAck:
			result = new alnoDex_Packet_DetachEquipmentListAck();
			break;
		case fcPacketType.Packet_LevelUpEquipmentAck:
			result = new alnoDex_Packet_LevelUpEquipmentAck();
			break;
		}
		return result;
	}

	public void AttachEquipmentReq(ulong equipment_no, ulong hero_no)
	{
		fcPacket_AttachEquipmentReq fcPacket_AttachEquipmentReq = new fcPacket_AttachEquipmentReq();
		fcPacket_AttachEquipmentReq.attach_equipment_info._attach_equipment_no = equipment_no;
		fcPacket_AttachEquipmentReq.attach_equipment_info._attach_hero_no = hero_no;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_AttachEquipmentReq, true, 10f);
	}

	public void AttachEquipmentListReq(List<AttachEquipmentInfo> attach_equipment_info)
	{
		fcPacket_AttachEquipmentListReq fcPacket_AttachEquipmentListReq = new fcPacket_AttachEquipmentListReq();
		// The packet's array length decides how many slots are sent, and list entries beyond it
		// are dropped. With a 2-entry list, every slot from index 2 onward gets a new default
		// AttachEquipmentInfo.
		for (int i = 0; i < fcPacket_AttachEquipmentListReq.attach_equipment_info.Length; i++)
		{
			if (attach_equipment_info.Count > i)
			{
				fcPacket_AttachEquipmentListReq.attach_equipment_info[i] = attach_equipment_info[i];
			}
			else
			{
				fcPacket_AttachEquipmentListReq.attach_equipment_info[i] = new AttachEquipmentInfo();
			}
		}
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_AttachEquipmentListReq, true, 10f);
	}

	public void DetachEquipmentReq(ulong equipment_no)
	{
		fcPacket_DetachEquipmentReq fcPacket_DetachEquipmentReq = new fcPacket_DetachEquipmentReq();
		fcPacket_DetachEquipmentReq.detach_equipment_no = equipment_no;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_DetachEquipmentReq, true, 10f);
	}

	public void DetachEquipmentListReq(List<ulong> equipment_no)
	{
		fcPacket_DetachEquipmentListReq fcPacket_DetachEquipmentListReq = new fcPacket_DetachEquipmentListReq();
		// Uses the same padding as the attach list, with 0 in unused slots; entries beyond the
		// array length are not sent.
		for (int i = 0; i < fcPacket_DetachEquipmentListReq.detach_equipment_no.Length; i++)
		{
			if (equipment_no.Count > i)
			{
				fcPacket_DetachEquipmentListReq.detach_equipment_no[i] = equipment_no[i];
			}
			else
			{
				fcPacket_DetachEquipmentListReq.detach_equipment_no[i] = 0uL;
			}
		}
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_DetachEquipmentListReq, true, 10f);
	}

	/// <summary>
	/// Sends at most ten items per call and removes the sent ones from the front of the caller's
	/// list, so a 13-item list leaves 3 for a later call. An empty list still sends a packet of all
	/// zeros.
	/// </summary>
	public void BreakEquipmentReq(ref List<ulong> equipment_no)
	{
		fcPacket_BreakEquipmentReq fcPacket_BreakEquipmentReq = new fcPacket_BreakEquipmentReq();
		int num = 0;
		for (int i = 0; i < 10; i++)
		{
			if (equipment_no.Count > i)
			{
				fcPacket_BreakEquipmentReq.equipment_no[i] = equipment_no[i];
				// Deletes the "NEW_EQUIP_<number>" user-config entry for each item sent, before
				// any server reply.
				fcSingleton<fcUserConfig>.Instance.DeleteUserConfig(string.Format("{0}_{1}", "NEW_EQUIP", equipment_no[i]));
				num++;
			}
			else
			{
				fcPacket_BreakEquipmentReq.equipment_no[i] = 0uL;
			}
		}
		// num counts only the entries actually copied, so RemoveRange never reaches past the end
		// of the list.
		equipment_no.RemoveRange(0, num);
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_BreakEquipmentReq, true, 10f);
	}

	/// <summary>
	/// Returns silently at every lookup that yields null, so the caller gets no sign that nothing
	/// was sent.
	/// </summary>
	public void EnhanceEquipmentReq(ulong equipment_no)
	{
		fcPacket_EnhanceEquipmentReq fcPacket_EnhanceEquipmentReq = new fcPacket_EnhanceEquipmentReq();
		EquipmentInfo equipmentInfo = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo(equipment_no);
		if (equipmentInfo == null)
		{
			return;
		}
		fcDataInfoEquipment dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>(equipmentInfo.key, fcE_DATAINFO_TYPE.Equipment);
		if (dataInfo == null)
		{
			return;
		}
		// The enhance cost record is keyed by equipment type, rarity and current grade, but not by
		// level.
		fcDataInfoEquipmentEnhance equipmentEnhanceData = fcSingleton<fcDataManager>.Instance.GetEquipmentEnhanceData(dataInfo._equipmentType, dataInfo._itemRarity, (int)equipmentInfo.grade);
		if (equipmentEnhanceData == null)
		{
			return;
		}
		// Only a source count from 1 to 3 is accepted; zero, negative values, or 4 and above stop
		// the request.
		if (equipmentEnhanceData._sourceItemNum <= 0 || equipmentEnhanceData._sourceItemNum >= 4)
		{
			return;
		}
		fcPacket_EnhanceEquipmentReq.equipment_no = equipment_no;
		fcPacket_EnhanceEquipmentReq.cost_gold = (uint)equipmentEnhanceData._costGold;
		int num = 0;
		// Zero-key entries are skipped without using a slot, so source_info is packed. For keys 0,
		// 101 and 205, slots 0 and 1 get the items for 101 and 205.
		foreach (fcDataInfoEquipmentUpGradeSourceInfo current in equipmentEnhanceData._lstSourceInfo)
		{
			if (current._itemKey != 0u)
			{
				ItemInfo itemInfoByItemKey = fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey(current._itemKey);
				if (itemInfoByItemKey == null)
				{
					return;
				}
				// A held _value below the required amount aborts the whole request, even after
				// earlier slots were filled.
				if ((long)itemInfoByItemKey._value < current._itemValue)
				{
					return;
				}
				fcPacket_EnhanceEquipmentReq.source_info[num].serial_no = itemInfoByItemKey._serial_no;
				fcPacket_EnhanceEquipmentReq.source_info[num].value = (uint)current._itemValue;
				num++;
			}
		}
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_EnhanceEquipmentReq, true, 10f);
	}

	/// <summary>
	/// The gold cost comes from the caller unchanged, unlike enhance and level-up, which read it
	/// from data.
	/// </summary>
	public void SetChangeAddStatEquipmentReq(ulong equipment_no, uint cost_gold)
	{
		fcPacket_SetChangeAddStatEquipmentReq fcPacket_SetChangeAddStatEquipmentReq = new fcPacket_SetChangeAddStatEquipmentReq();
		fcPacket_SetChangeAddStatEquipmentReq.equipment_no = equipment_no;
		fcPacket_SetChangeAddStatEquipmentReq.cost_gold = cost_gold;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_SetChangeAddStatEquipmentReq, true, 10f);
	}

	public void ChangeAddStatEquipmentReq(ulong equipment_no, bool wantChange)
	{
		fcPacket_ChangeAddStatEquipmentReq fcPacket_ChangeAddStatEquipmentReq = new fcPacket_ChangeAddStatEquipmentReq();
		fcPacket_ChangeAddStatEquipmentReq.equipment_no = equipment_no;
		fcPacket_ChangeAddStatEquipmentReq.is_change = wantChange;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_ChangeAddStatEquipmentReq, true, 10f);
	}

	/// <summary>
	/// Follows the same flow as EnhanceEquipmentReq, except that the cost record is also keyed by
	/// the current level, so each level step can carry its own gold and source items.
	/// </summary>
	public void LevelUpEquipmentReq(ulong equipment_no)
	{
		fcPacket_LevelUpEquipmentReq fcPacket_LevelUpEquipmentReq = new fcPacket_LevelUpEquipmentReq();
		EquipmentInfo equipmentInfo = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo(equipment_no);
		if (equipmentInfo == null)
		{
			return;
		}
		fcDataInfoEquipment dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>(equipmentInfo.key, fcE_DATAINFO_TYPE.Equipment);
		if (dataInfo == null)
		{
			return;
		}
		fcDataInfoEquipmentLevelUp equipmentLevelData = fcSingleton<fcDataManager>.Instance.GetEquipmentLevelData(dataInfo._equipmentType, dataInfo._itemRarity, (int)equipmentInfo.grade, (int)equipmentInfo.level);
		if (equipmentLevelData == null)
		{
			return;
		}
		if (equipmentLevelData._sourceItemNum <= 0 || equipmentLevelData._sourceItemNum >= 4)
		{
			return;
		}
		fcPacket_LevelUpEquipmentReq.equipment_no = equipment_no;
		fcPacket_LevelUpEquipmentReq.cost_gold = (uint)equipmentLevelData._costGold;
		int num = 0;
		foreach (fcDataInfoEquipmentUpGradeSourceInfo current in equipmentLevelData._lstSourceInfo)
		{
			if (current._itemKey != 0u)
			{
				ItemInfo itemInfoByItemKey = fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey(current._itemKey);
				if (itemInfoByItemKey == null)
				{
					return;
				}
				if ((long)itemInfoByItemKey._value < current._itemValue)
				{
					return;
				}
				fcPacket_LevelUpEquipmentReq.source_info[num].serial_no = itemInfoByItemKey._serial_no;
				fcPacket_LevelUpEquipmentReq.source_info[num].value = (uint)current._itemValue;
				num++;
			}
		}
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_LevelUpEquipmentReq, true, 10f);
	}
}

/*
 * Builds company-production request packets and maps company acknowledgement packet types to new,
 * empty message objects for the receive side. FindPacketMessage returns a fresh ack object for
 * each of the four company ack types and null for any other type. Of the three senders, only
 * MakeCompanyProductReq checks local state from the fcPlayerInfo singleton first. When that check
 * fails it shows a message box with the craft-fail sound and sends nothing. Every request goes out
 * through the fcNetManager singleton.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class fcPacketHandler_Company : fcPacketHandler
{
	public fcPacketHandler_Company()
	{
	}

	/// <summary>
	/// Returns a new instance on every call, so callers never share a message object; unknown types
	/// fall through and give null.
	/// </summary>
	public override fcGameMessage FindPacketMessage(fcPacketType eType)
	{
		fcGameMessage result = null;
		switch (eType)
		{
		case fcPacketType.Packet_GetCompanyProductListAck:
			result = new alnoDex_Packet_GetCompanyProductListAck();
			break;
		case fcPacketType.Packet_MakeCompanyProductAck:
			result = new alnoDex_Packet_MakeCompanyProductAck();
			break;
		case fcPacketType.Packet_GetCompletedCompanyProductAck:
			result = new alnoDex_Packet_GetCompletedCompanyProductAck();
			break;
		case fcPacketType.Packet_ImmediatelyCompleteCompanyProductAck:
			result = new alnoDex_Packet_ImmediatelyCompleteCompanyProductAck();
			break;
		}
		return result;
	}

	/// <summary>
	/// Gold and product count come straight from craft_info, so the amounts sent match what the
	/// caller computed. The method then runs two checks and returns on the first failure, so no
	/// packet is sent.
	/// </summary>
	public void MakeCompanyProductReq(int company_key, int slot_no, CraftAbleInfo craft_info)
	{
		fcPacket_MakeCompanyProductReq fcPacket_MakeCompanyProductReq = new fcPacket_MakeCompanyProductReq();
		fcPacket_MakeCompanyProductReq.company_key = company_key;
		fcPacket_MakeCompanyProductReq.slot_no = slot_no;
		fcPacket_MakeCompanyProductReq.gold = (uint)craft_info.p_need_gold;
		fcPacket_MakeCompanyProductReq.product_count = craft_info.p_craftable_amount;
		fcDataInfoCompanyProduct p_companyproductdata = craft_info.p_companyproductdata;
		int p_craftable_amount = craft_info.p_craftable_amount;
		// Count serves as a "no shortage" marker. It stays Count unless the product is a weapon,
		// armor or accessory1 type and the player cannot take p_craftable_amount more of it.
		EQUIPMENT_TYPE equipment_TYPE = EQUIPMENT_TYPE.Count;
		switch (p_companyproductdata.completeProductType)
		{
		case fcE_REWARD_TYPE.Item_Key:
		case fcE_REWARD_TYPE.Hero_All:
			break;
		case fcE_REWARD_TYPE.Equipment_Weapon_All:
			if (!fcSingleton<fcPlayerInfo>.Instance.IsAbleGainEquipment(EQUIPMENT_TYPE.Equipment_Weapon, p_craftable_amount))
			{
				equipment_TYPE = EQUIPMENT_TYPE.Equipment_Weapon;
				break;
			}
			break;
		case fcE_REWARD_TYPE.Equipment_Armor_All:
			if (!fcSingleton<fcPlayerInfo>.Instance.IsAbleGainEquipment(EQUIPMENT_TYPE.Equipment_Armor, p_craftable_amount))
			{
				equipment_TYPE = EQUIPMENT_TYPE.Equipment_Armor;
				break;
			}
			break;
		case fcE_REWARD_TYPE.Equipment_Accessory1_All:
			if (!fcSingleton<fcPlayerInfo>.Instance.IsAbleGainEquipment(EQUIPMENT_TYPE.Equipment_Accessory1, p_craftable_amount))
			{
				equipment_TYPE = EQUIPMENT_TYPE.Equipment_Accessory1;
				break;
			}
			break;
		}
		if (equipment_TYPE != EQUIPMENT_TYPE.Count)
		{
			fcUIUtil.ShowLimitEquipmentErrMassege(equipment_TYPE, fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.CRAFT_MAKING_FAIL));
			return;
		}
		// Fills all four source slots in order; the first slot that fails stops the whole request,
		// even when earlier slots were already filled.
		for (int i = 0; i < 4; i++)
		{
			fcPacket_MakeCompanyProductReq.source_info[i] = new SourceItemInfo();
			fcPacket_MakeCompanyProductReq.source_info[i]._type = (byte)p_companyproductdata.sourceType[i];
			string str = string.Empty;
			switch (p_companyproductdata.sourceType[i])
			{
			case fcE_REWARD_TYPE.Hero_Key:
				// A zero key marks an unused slot. No lookup is done and no serial is set, but the
				// slot still gets its type and a _value below.
				if (p_companyproductdata.sourceItemKey[i] == 0)
				{
					break;
				}
				// A hero slot only needs the hero to exist; no held count is compared.
				HeroInfo heroInfoByKey = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(p_companyproductdata.sourceItemKey[i]);
				if (heroInfoByKey == null)
				{
					str = "MSG_Company_NotEnoughItem";
				}
				else
				{
					fcPacket_MakeCompanyProductReq.source_info[i]._serial_no = heroInfoByKey.hero_no;
				}
				break;
			case fcE_REWARD_TYPE.Item_Key:
				if (p_companyproductdata.sourceItemKey[i] == 0)
				{
					break;
				}
				ItemInfo itemInfoByItemKey = fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey(p_companyproductdata.sourceItemKey[i]);
				if (itemInfoByItemKey == null)
				{
					str = "MSG_Company_NotEnoughItem";
				}
				else
				{
					// The requirement is the per-unit count times the craft amount. For example,
					// sourceItemNum 3 with 2 crafts needs 6, so a held _value of 5 fails.
					if ((long)itemInfoByItemKey._value < p_companyproductdata.sourceItemNum[i] * p_craftable_amount)
					{
						str = "MSG_Company_NotEnoughItem";
					}
					fcPacket_MakeCompanyProductReq.source_info[i]._serial_no = itemInfoByItemKey._serial_no;
					break;
				}
				break;
			}
			// A non-empty str is a text key; it is looked up in fcGameText and shown, and the
			// method returns without sending.
			if (str != string.Empty)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText(str, true), fcE_MESSAGEBOX_TYPE.OK, null, 0f, fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.CRAFT_MAKING_FAIL));
				return;
			}
			// The amount sent is scaled by the craft count in the same way as the check, so in the
			// example the slot carries 6.
			fcPacket_MakeCompanyProductReq.source_info[i]._value = (uint)(p_companyproductdata.sourceItemNum[i] * p_craftable_amount);
		}
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_MakeCompanyProductReq, true, 10f);
	}

	public void GetCompletedCompanyProductReq(int product_key)
	{
		fcPacket_GetCompletedCompanyProductReq fcPacket_GetCompletedCompanyProductReq = new fcPacket_GetCompletedCompanyProductReq();
		fcPacket_GetCompletedCompanyProductReq.product_key = product_key;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_GetCompletedCompanyProductReq, true, 10f);
	}

	public void ImmediatelyCompleteCompanyProductReq(int product_key, uint carat)
	{
		fcPacket_ImmediatelyCompleteCompanyProductReq fcPacket_ImmediatelyCompleteCompanyProductReq = new fcPacket_ImmediatelyCompleteCompanyProductReq();
		fcPacket_ImmediatelyCompleteCompanyProductReq.product_key = product_key;
		fcPacket_ImmediatelyCompleteCompanyProductReq.carat = carat;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_ImmediatelyCompleteCompanyProductReq, true, 10f);
	}
}

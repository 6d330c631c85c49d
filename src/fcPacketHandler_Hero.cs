//필요한 namespace를 추가하는 부분입니다.
using UnityEngine;
using System.Collections.Generic;

//필요한 다른 파일을 지정할 수 있습니다.
//유니티에서 선언해준 타입을 쓸 수 있습니다.
public class fcPacketHandler_Hero : fcPacketHandler
{
	#region override 함수

	/// <summary>
	/// 외부에서 해당 타입의 패킷을 핸들러에 존재하는지 찾는 함수
	/// </summary>
	public override fcGameMessage FindPacketMessage(fcPacketType eType)
	{
		// Each call builds a new acknowledgement object for the matched hero, costume, jewel,
		// favorite-rank or star gate packet type; any other type returns null.
		fcGameMessage pMessage = null;
		switch(eType)
		{
		case fcPacketType.Packet_AddHeroAck:
			pMessage = new alnoDex_Packet_AddHeroAck();
			break;

		case fcPacketType.Packet_GetHeroListAck:
			pMessage = new alnoDex_Packet_GetHeroListAck();
			break;
		case fcPacketType.Packet_SetHeroLevelExpAck:
			pMessage = new alnoDex_Packet_SetHeroLevelExpAck();
			break;
		case fcPacketType.Packet_SetHerosLevelExpAck:
			pMessage = new alnoDex_Packet_SetHerosLevelExpAck();
			break;
		case fcPacketType.Packet_SetCardsLevelExpAck:
			pMessage = new alnoDex_Packet_SetCardsLevelExpAck();
			break;
		case fcPacketType.Packet_UpgradeHeroAck:
			pMessage = new alnoDex_Packet_UpgradeHeroAck();
			break;
		case fcPacketType.Packet_LevelUpSkillAck:
			pMessage = new alnoDex_Packet_LevelUpSkillAck();
			break;
		case fcPacketType.Packet_GetHeroSkillListAck:
			pMessage = new alnoDex_Packet_GetHeroSkillListAck();
			break;
		case fcPacketType.Packet_GetCostumeListAck:
			pMessage = new alnoDex_Packet_GetCostumeListAck();
			break;
		case fcPacketType.Packet_PurchaseCostumeAck:
			pMessage = new alnoDex_Packet_PurchaseCostumeAck();
			break;
		case fcPacketType.Packet_EquipCostumeAck:
			pMessage = new alnoDex_Packet_EquipCostumeAck();
			break;
		case fcPacketType.Packet_ExchangeCostumeAck:
			pMessage = new alnoDex_Packet_ExchangeCostumeAck();
			break;
		case fcPacketType.Packet_BreakHeroAck:
			pMessage = new alnoDex_Packet_BreakHeroAck();
			break;
		case fcPacketType.Packet_AddJewelAck:
			pMessage = new alnoDex_Packet_AddJewelAck();
			break;
		case fcPacketType.Packet_GetJewelListAck:
			pMessage = new alnoDex_Packet_GetJewelListAck();
			break;
		case fcPacketType.Packet_EquipJewelAck:
			pMessage = new alnoDex_Packet_EquipJewelAck();
			break;
		case fcPacketType.Packet_UnEquipJewelAck:
			pMessage = new alnoDex_Packet_UnEquipJewelAck();
			break;
		case fcPacketType.Packet_EnhanceJewelAck:
			pMessage = new alnoDex_Packet_EnhanceJewelAck();
			break;
		case fcPacketType.Packet_BreakJewelAck:
			pMessage = new alnoDex_Packet_BreakJewelAck();
			break;
		case fcPacketType.Packet_GetFavoriteHeroRankWorldBossAck:
			pMessage = new alnoDex_Packet_GetFavoriteHeroRankWorldBossAck();
            break;

        case fcPacketType.Packet_GetFavoriteHeroRankArenaAck:
            pMessage = new alnoDex_Packet_GetFavoriteHeroRankArenaAck();
            break;

        case fcPacketType.Packet_GetFavoriteHeroRankOutpostAck:
            pMessage = new alnoDex_Packet_GetFavoriteHeroRankOutpostAck();
            break;

        case fcPacketType.Packet_GetFavoriteHeroRankAdventureAck:
            pMessage = new alnoDex_Packet_GetFavoriteHeroRankAdeventureAck();
            break;

        case fcPacketType.Packet_SetCostumeViewOptionAck:
            pMessage = new alnoDex_Packet_SetCostumeViewOptionAck();
            break;

        case fcPacketType.Packet_GetStarGateInfoAck:
        {
        		pMessage = new alnoDex_Packet_GetStarGateInfoAck();
            break;
        }
        case fcPacketType.Packet_GetStarGateHeroListAck:
        {
        		pMessage = new alnoDex_Packet_GetStarGateHeroListAck();
            break;
        }
        case fcPacketType.Packet_ReceiveStarGateRewardAck:
        {
        		pMessage = new alnoDex_Packet_ReceiveStarGateRewardAck();
            break;
        }
      }  
		return pMessage;
	}
	#endregion override 함수

	#region 외부 호출 함수 선언
	/// <summary>
	/// Sends the hero number, gold cost and card count exactly as given; no local check is made
	/// here on the player's gold or cards.
	/// </summary>
	public void UpgradeHeroReq(ulong hero_no, int cost_gold, ushort card_count)
	{
		fcPacket_UpgradeHeroReq req = new fcPacket_UpgradeHeroReq();

		req.hero_no = hero_no;
		req.cost_gold = cost_gold;
		req.card_count = card_count;

		fcSingleton<fcNetManager>.Instance.Send(req, true, 10f);
	}

	public void LevelUpSkillReq(ulong hero_no, int skill_key, int cost_gold, byte level)
	{
		fcPacket_LevelUpSkillReq req = new fcPacket_LevelUpSkillReq();

		req.hero_no = hero_no;
		req.skill_key = skill_key;
		req.cost_gold = cost_gold;
		req.level = level;

		fcSingleton<fcNetManager>.Instance.Send(req, true, 10f);
	}

	public void PurchaseCostumeReq(int costume_key, int hero_key)
	{
		// Returns without sending, and without any signal to the caller, when there is no costume
		// data for costume_key or when the player cannot cover the costume's cost type, value and
		// cost item.
		fcDataInfoCostume newdata = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCostume>(costume_key, fcE_DATAINFO_TYPE.Costume);

		if (newdata == null) return;
		if (fcSingleton<fcPlayerInfo>.Instance.CostCheck(newdata._costType, newdata._costValue, newdata._cost_itemKey) == false) return;

		fcPacket_PurchaseCostumeReq req = new fcPacket_PurchaseCostumeReq();

		req.costume_key = costume_key;
		// The hero key is narrowed to ushort, so values above 65535 wrap; for example 70000 is
		// sent as 4464.
		req.hero_key = (ushort)hero_key;

		fcSingleton<fcNetManager>.Instance.Send(req, true, 10f);
	}

	public void GetFavoriteHeroRankWorldBossReq()
	{
		// The four favorite hero rank requests carry no fields and differ only in the request type
		// they send.
		fcPacket_GetFavoriteHeroRankWorldBossReq req = new fcPacket_GetFavoriteHeroRankWorldBossReq();
		fcSingleton<fcNetManager>.Instance.Send(req, true, 10f);
	}
    public void GetFavoriteHeroRankArenaReq()
    {
        fcPacket_GetFavoriteHeroRankArenaReq req = new fcPacket_GetFavoriteHeroRankArenaReq();
        fcSingleton<fcNetManager>.Instance.Send(req, true, 10f);
    }
    public void GetFavoriteHeroRankOutpostReq()
    {
        fcPacket_GetFavoriteHeroRankOutpostReq req = new fcPacket_GetFavoriteHeroRankOutpostReq();
        fcSingleton<fcNetManager>.Instance.Send(req, true, 10f);
    }
    public void GetFavoriteHeroRankAdventureReq()
    {
        fcPacket_GetFavoriteHeroRankAdventureReq req = new fcPacket_GetFavoriteHeroRankAdventureReq();
        fcSingleton<fcNetManager>.Instance.Send(req, true, 10f);
    }

    public void EquipCostumeReq(ushort hero_key, int costume_keys, int slotNo)
    {
		fcPacket_EquipCostumeReq req = new fcPacket_EquipCostumeReq();

        req.hero_key = hero_key;
        // slotNo is narrowed to a byte, so a value of 256 would be sent as 0.
        req.costume_slot_no = (byte)slotNo;
        req.costumeKey = costume_keys;
		fcSingleton<fcNetManager>.Instance.Send(req, true, 10f);
	}

    public void ExchangeCostumeReq(ushort hero_key_, int equip_key, int unequip_key, int slotNo)
    {
        fcPacket_ExchangeCostumeReq req = new fcPacket_ExchangeCostumeReq();

        req.hero_key = hero_key_;
        req.costume_slot_no = (byte)slotNo;
        // The costume to equip and the costume to unequip travel together in one request for the
        // same hero and slot.
        req.equip_costume_Key = equip_key;
        req.unequip_costume_key = unequip_key;
        fcNetManagerExtend.Send(req, true, 10f);
    }

    public void BreakJewelReq(ref List<ulong> jewel_no)
    {
        fcPacket_BreakJewelReq req = new fcPacket_BreakJewelReq();

        // Sends at most ten jewel numbers per call and removes the sent ones from the front of the
        // caller's list, so the rest can go out on later calls; a list of 23 is sent as 10, 10 and
        // 3 over three calls.
        int index = 0;
        for (int i = 0; i < 10; ++i)
        {
            if (jewel_no.Count > i)
            {
                req.jewelNo[i] = jewel_no[i];
                ++index;
            }
            else
            {
                // Slots past the end of the list are filled with 0.
                req.jewelNo[i] = 0;
            }
        }
        // index equals the number of jewels copied, at most ten, so RemoveRange drops exactly the
        // ones just placed in the request.
        jewel_no.RemoveRange(0, index);
        fcSingleton<fcNetManager>.Instance.Send(req, true, 10f);
    }

    public void EnhanceJewelReq(fcJewelInfo info)
    {
        // The enhance condition is looked up by the jewel's condition group key and its current
        // grade, and supplies both the gold cost and up to two source items.
        fcDataInfoJewelEnhanceCondition data = fcSingleton<fcDataManager>.Instance.GetJewelEnhanceCondition(info.JewelData._enchanceConditionGroupKey, (int)info.p_Grade);

        fcPacket_EnhanceJewelReq req = new fcPacket_EnhanceJewelReq();

        req.jewel_no = info.p_Jewel_serial_no;
        req.cost_gold = (uint)data._costGold;

        for (int i = 0; i < 2; ++i)
        {
            // Each of the two slots gets a new source info first, so a slot whose item key is 0,
            // or whose item the player does not own, is sent with default values.
            req.sourceinfos[i] = new JewelEnhanceSourceInfo();
            if (data._sourceItems[i]._itemKey == 0) continue;
            
            // The player's item is found by item key, and its serial number plus the count
            // required by the condition go into the slot.
            ItemInfo iteminfo = fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey(data._sourceItems[i]._itemKey);
            if (iteminfo !=null )
            {
                req.sourceinfos[i]._serial_no = iteminfo._serial_no;
                req.sourceinfos[i]._value = (uint)data._sourceItems[i]._count;
            }

        }
      
        fcNetManagerExtend.Send(req, true, 10f);
    }
    public void EquipJewelReq(int costumekey, int herokey, ulong jewelNo)
    {
        fcPacket_EquipJewelReq req = new fcPacket_EquipJewelReq();
        // The hero key is narrowed to ushort before sending, as in PurchaseCostumeReq.
        req.hero_key = (ushort)herokey;
        req.costume_key = costumekey;
        req.equip_jewel_no = jewelNo;
        fcNetManagerExtend.Send(req, true, 10f);
    }
    public void UnEquipJewelReq(int costumekey, int herokey)
    {
        fcPacket_UnEquipJewelReq req = new fcPacket_UnEquipJewelReq();
        req.hero_key = (ushort)herokey;
        req.costume_key = costumekey;
        fcNetManagerExtend.Send(req, true, 10f);
    }

    public void EquipCostumeJewelReq(int costumekey, int hero_key, int jewelLevel_GroupKey)
    {
    }
    public void EquipCostumeJewelLevelUpReq(int herokey, int costumekey)
    {
    }
    public void UnEquipCostumeJewelReq(int herokey, int costumekey)
    {
        //따로 Req 보내지 않고 로컬에서만 처리하는 함수
        fcSingleton<fcUIManager>.Instance.RemoveContentsRewardInfoList(ContentsRewardType.Costume);
    }

    public void BreakHeroReq(ref List<HeroBreakInfo> break_hero_infos)
    {
        fcPacket_BreakHeroReq req = new fcPacket_BreakHeroReq();

        // Works like BreakJewelReq but in batches of five: each sent entry is rebuilt as a new
        // HeroBreakInfo from the caller's entry, empty slots get a default HeroBreakInfo, and the
        // sent entries are removed from the front of the caller's list.
        int index = 0;
        for (int i = 0; i < 5; ++i)
        {
            if (break_hero_infos.Count > i)
            {
                req._hero_break_Info[i] = new HeroBreakInfo(break_hero_infos[i]);
                ++index;
            }
            else
            {
                req._hero_break_Info[i] = new HeroBreakInfo();
            }
        }
        break_hero_infos.RemoveRange(0, index);
        fcSingleton<fcNetManager>.Instance.Send(req, true, 10f);
    }

    public void SetCostumeViewOptionReq(ulong hero_no, byte view_option)
    {
        fcPacket_SetCostumeViewOptionReq req = new fcPacket_SetCostumeViewOptionReq();
        req.hero_no = hero_no;
        req.costume_view_option = view_option;
        fcNetManagerExtend.Send(req, true, 10f);
    }

    public void GetStarGateHeroListReq()
    {
        // The local list of star gate hero keys in use is emptied before the request goes out.
        fcSingleton<fcPlayerInfo>.Instance.p_LstStartGate_useHerokey.Clear();

        fcPacket_GetStarGateHeroListReq req = new fcPacket_GetStarGateHeroListReq();

        fcNetManagerExtend.Send(req, true, 10f);
    }

    public void GetStarGateInfoReq()
    {
        fcPacket_GetStarGateInfoReq req = new fcPacket_GetStarGateInfoReq();

        // Sent with false as the second Send argument, unlike the other two star gate requests.
        fcNetManagerExtend.Send(req, false, 10f);
    }

    public void ReceiveStarGateRewardReq(int gate_groupKey, ushort[] heroKey_list)
    {
        fcPacket_ReceiveStarGateRewardReq req = new fcPacket_ReceiveStarGateRewardReq();

        req.start_gate_group_key = gate_groupKey;

        // Copies at most ten hero keys; a longer array has its extra keys ignored, and a shorter
        // one leaves the remaining slots as the request created them.
        for (int i = 0 ; i < heroKey_list.Length ; i++)
        {
            if (i >= 10)
                break;

            req.heroKey_list[i] = heroKey_list[i];
        }

        fcNetManagerExtend.Send(req, true, 10f);
    }
    #endregion 외부 호출 함수 선언
}

/*
 * Handles the reply to leveling up equipment. SetData keeps the result, the equipment number, the
 * new level, the new gold total and the source items with nonzero serial numbers. On success,
 * Update sets gold and compares the new level with the local one. When the level rose, it rebuilds
 * the equipment's first stat from data tables, and in every non-negative case it then recalculates
 * the wearer, removes consumed items and refreshes the UI. The level change also picks a popup
 * type: 0 for no change, 1 for one level and 2 for more.
 */
using System.Collections.Generic;
using UnityEngine;

public class alnoDex_Packet_LevelUpEquipmentAck : fcGameMessage
{
    public byte _result;
    public ulong _equipment_no;
    public byte _level;
    public uint _gold;
    
	/// <summary>
	/// Only sources with a nonzero serial number are stored.
	/// </summary>
	private List<EquipmentLevelUpSourceInfo> _lstSourceInfo = new List<EquipmentLevelUpSourceInfo>();

    public alnoDex_Packet_LevelUpEquipmentAck()
	{
	}
	
	public override void	SetData(byte[] pData)
	{	
		fcPacket_LevelUpEquipmentAck pPacket = new fcPacket_LevelUpEquipmentAck();
		pPacket.ByteToPacket(pData);

		_result = pPacket.result;
		_equipment_no = pPacket.equipment_no;
        _level = pPacket.level;
        _gold = pPacket.gold;

        foreach (EquipmentLevelUpSourceInfo sourceInfo in pPacket.source_info)
        {
            if (sourceInfo.serial_no == 0)
                continue;

            _lstSourceInfo.Add(new EquipmentLevelUpSourceInfo(sourceInfo.serial_no, sourceInfo.value));
        }
	}
	
	public override bool	Update()
	{
        if (this._result != (byte)PACKET_ERROR_TYPE.PACKET_ERROR_TYPE_SUCCESS)
		{
			return false;
		}

        {
            long iOldGold = fcSingleton<fcPlayerInfo>.Instance.CurrentGold;

            fcSingleton<fcPlayerInfo>.Instance.CurrentGold = _gold;

            fcSingleton<fcUIManager>.Instance.SetPlayerStatus_AddGold(fcSingleton<fcPlayerInfo>.Instance.CurrentGold - iOldGold);
        }

        EquipmentInfo info = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo(_equipment_no);

        // An equipment number that is unknown locally stops here, after gold has already been
        // updated.
        if (info == null)
            return false;

        {
            // The difference between the server's level and the local one, so local 3 and reply 5
            // gives 2.
            int iLevelUp = _level - info.level;

            int iLevelUpType = 0;

            // Maps the difference to the popup type: 0 stays 0, 1 gives 1 and anything above 1
            // gives 2; a negative difference returns with nothing else changed.
            if (iLevelUp == 0)
            {
                iLevelUpType = 0;
            }
            else if (iLevelUp == 1)
            {
                iLevelUpType = 1;
            }
            else if(iLevelUp > 1)
            {
                iLevelUpType = 2;
            }
            else
            {
                return false;
            }

            // With no level change the stat rebuild is skipped, but stats, items and UI are still
            // updated.
            if (iLevelUp != 0)
            {
                // The level is set first because the level-up table lookup below uses info.level -
                // 1, so level 5 reads entry 4.
                info.level = _level;
                fcDataInfoEquipment equipmentInfo = fcSingleton<fcDataManager>.Instance.
                                        GetDataInfo<fcDataInfoEquipment>(info.key, fcE_DATAINFO_TYPE.Equipment);

                fcDataInfoEquipmentLevelUp equipmentLevelUpInfo = fcSingleton<fcDataManager>.Instance
                                        .GetEquipmentLevelData(equipmentInfo._equipmentType, equipmentInfo._itemRarity, info.grade, info.level - 1);

                // Only the first stat slot is rebuilt, and its type selects both the matching stat
                // entry and the bonus to add.
                EquipmentStatType typeCheck = (EquipmentStatType)info._stat_info[0].type;
                List<fcDataInfoEquipmentStat> lstStatInfo = null;

                // Looks in the stat group for an entry in group 1 of the same type; if none
                // matches, the first stat keeps its previous value.
                if (fcSingleton<fcDataManager>.Instance.GetEquipmentStatGroupData(equipmentInfo._statGroupKey, ref lstStatInfo) == true)
                { 
                    foreach (fcDataInfoEquipmentStat data in lstStatInfo)
                    {
                        if (data == null || data._groupNum != 1 || data._equipmentStatType != typeCheck)
                            continue;

                        // The new value starts from the origin value, so bonuses do not stack
                        // across level-ups: origin 100 plus a table bonus of 20 gives 120 whatever
                        // the previous value was.
                        info._stat_info[0].value = info._stat_info_origin[0].value + equipmentLevelUpInfo.GetAddStatValue(typeCheck);

                        break;
                    }
                }

                // Grades above 1 add the enhance table's bonus for grade - 1 on top, so grade 3
                // reads the grade 2 entry; this runs even when no stat-group entry matched.
                if (info.grade > 1)
                {
                    fcDataInfoEquipmentEnhance equipmentGradeValueInfo = fcSingleton<fcDataManager>.Instance.
                                            GetEquipmentEnhanceData(equipmentInfo._equipmentType, equipmentInfo._itemRarity, info.grade - 1);

                    if (equipmentGradeValueInfo != null)
                    {
                        info._stat_info[0].value += equipmentGradeValueInfo.GetAddStatValue(typeCheck);
                    }
                }
            }

            if (info.hero_no > 0)
            {
                HeroInfo heroInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(info.hero_no);

                if (heroInfo != null)
                    heroInfo.CalcStat();
            }

            // Consumed sources are removed only if they are still present locally.
            foreach (EquipmentLevelUpSourceInfo lvupInfo in _lstSourceInfo)
            {
                ItemInfo itemInfo = fcSingleton<fcPlayerInfo>.Instance.GetItemInfo(lvupInfo.serial_no);

                if (itemInfo == null)
                    continue;

                fcSingleton<fcPlayerInfo>.Instance.RemoveItem(lvupInfo.serial_no, lvupInfo.value);
            }

            if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
            {
                fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_InvenEquipment, (int)fcUI_EquipmentPanel.fcE_Sub_Type.Refresh);
                fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_InvenMaterial, (int)fcUI_InventoryPanel.fcE_Sub_Type.Refresh, true);
                fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Npc_Making, (int)fcUI_Company_MakingPanel.fcE_Sub_Type.RefreshStatus);

                if (info.hero_no != 0)
                {
                    fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_List_Preview, (int)fcUI_PreviewHero_CMD.UPDATE_STATUS, info.hero_no, 1, true);
                }

                fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_List_Preview, (int)fcUI_PreviewHero_CMD.UPDATE_HERO_SLIDE, true);
                // The upgrade popup receives the type and the raw level difference, for example
                // type 2 with 3 for a three-level gain.
                fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_InvenEquipment_Upgrade, iLevelUpType, iLevelUp);
            }
        }
        
        return false;
	}
}

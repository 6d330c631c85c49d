/*
 * Handles the reply to enhancing equipment. SetData fills its own equipment instance from the
 * packet, keeps the new gold value and keeps each consumed source that has a nonzero serial
 * number. On success, Update sets gold and shows the difference, replaces the stored equipment,
 * removes the consumed source items and recalculates the wearer's stats. In the main scene it then
 * refreshes the upgrade popup, the equipment and material panels, the hero preview and the hero
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

public class alnoDex_Packet_EnhanceEquipmentAck : fcGameMessage
{
    public byte _result;
    public uint _gold;
    private EquipmentInfo _equipment_info = new EquipmentInfo();
    private List<EquipmentEnhanceSourceInfo> _lstSourceInfo = new List<EquipmentEnhanceSourceInfo>();

	public alnoDex_Packet_EnhanceEquipmentAck()
	{
	}
	
	public override void	SetData(byte[] pData)
	{	
		fcPacket_EnhanceEquipmentAck pPacket = new fcPacket_EnhanceEquipmentAck();
		pPacket.ByteToPacket(pData);
		
		_equipment_info.Copy(pPacket.equipment_info);
		_result = pPacket.result;
        _gold = pPacket.gold;
        foreach (EquipmentEnhanceSourceInfo sourceInfo in pPacket.source_info)
        {
            // A serial number of 0 marks an unused source slot, which is skipped.
            if (sourceInfo.serial_no == 0)
                continue;

            _lstSourceInfo.Add(new EquipmentEnhanceSourceInfo(sourceInfo.serial_no, sourceInfo.value));
        }
	}
	
	public override bool	Update()
	{
        if (this._result != (byte)PACKET_ERROR_TYPE.PACKET_ERROR_TYPE_SUCCESS)
		{
			return false;
		}

        {
			// _gold is assigned as the new total, so the old value is kept to show the difference;
			// 1000 before and 700 after passes -300.
			long iOldGold = fcSingleton<fcPlayerInfo>.Instance.CurrentGold;

            fcSingleton<fcPlayerInfo>.Instance.CurrentGold = _gold;

			fcSingleton<fcUIManager>.Instance.SetPlayerStatus_AddGold(fcSingleton<fcPlayerInfo>.Instance.CurrentGold - iOldGold);
        }

		fcSingleton<fcPlayerInfo>.Instance.AddEqupmentInfo(this._equipment_info);

        foreach (EquipmentEnhanceSourceInfo info in _lstSourceInfo)
        {
            // Sources no longer held locally are skipped instead of removed.
            ItemInfo itemInfo = fcSingleton<fcPlayerInfo>.Instance.GetItemInfo(info.serial_no);

            if (itemInfo == null)
                continue;

            fcSingleton<fcPlayerInfo>.Instance.RemoveItem(info.serial_no, info.value);
        }

		// Stats are recalculated only for a worn item; hero_no 0 means unequipped.
		if (this._equipment_info.hero_no > 0)
		{
			HeroInfo heroInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(this._equipment_info.hero_no);
			
			if (heroInfo != null)
				heroInfo.CalcStat();
		}

        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
        {
			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_InvenEquipment_Upgrade, (int)fcUI_EquipmentUpgradePopup.fcE_Sub_Type.Advancement);
            fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_InvenEquipment, (int)fcUI_EquipmentPanel.fcE_Sub_Type.Refresh);
            fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_InvenMaterial, (int)fcUI_InventoryPanel.fcE_Sub_Type.Refresh, true);

            if (this._equipment_info.hero_no != 0)
            {
                fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_List_Preview, (int)fcUI_PreviewHero_CMD.UPDATE_STATUS, this._equipment_info.hero_no, 1, true);
            }

			fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_List, (int)fcUI_HeroSettingPanel.fcE_Sub_Type.Refresh);
        }

        return false;
	}
}

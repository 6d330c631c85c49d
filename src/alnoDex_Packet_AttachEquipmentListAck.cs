/*
 * Applies a batch equip reply that can attach and detach several items at once. SetData keeps only
 * non-null attach entries and nonzero detach numbers. Update first detaches every listed item from
 * its current hero, then attaches each new item, recording each affected hero number once. It then
 * recalculates passive skill status for that hero list and, in the main scene, refreshes the
 * equipment panel and broadcasts both lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class alnoDex_Packet_AttachEquipmentListAck : fcGameMessage
{
    public int _result;
    public List<AttachEquipmentInfo> _attach_equpment_info = new List<AttachEquipmentInfo>();
    public List<ulong> _detachEquipmentNo = new List<ulong>();

	public alnoDex_Packet_AttachEquipmentListAck()
	{
	}
	
	public override void	SetData(byte[] pData)
	{	
		fcPacket_AttachEquipmentListAck pPacket = new fcPacket_AttachEquipmentListAck();
		pPacket.ByteToPacket(pData);
		this._result = pPacket.result;

        for (int i = 0; i < pPacket.attach_equipment_info.Length; i++)
        {
            if (pPacket.attach_equipment_info[i] != null)
            {
                this._attach_equpment_info.Add(pPacket.attach_equipment_info[i]);
            }
        }

        for (int i = 0; i < pPacket.detach_equipment_no.Length; i++)
        {
            // Zero entries are dropped, so an array of {5, 0, 0} yields a list holding only 5.
            if (pPacket.detach_equipment_no[i] > 0)
            {
                this._detachEquipmentNo.Add(pPacket.detach_equipment_no[i]);
            }
        }
	}
	
	public override bool Update()
	{
		if (this._result != (int)PACKET_ERROR_TYPE.PACKET_ERROR_TYPE_SUCCESS)
				return false;
				
		// Collects distinct hero numbers so that each hero's passives are recalculated once, even
		// when several of its items change.
		List<ulong> heroIds = new List<ulong>();
		
		// Each detach uses the hero_no stored on the item, read before it is reset to 0.
		for (int i = 0; i < _detachEquipmentNo.Count; ++i)
		{
			EquipmentInfo detachEquipment = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo(_detachEquipmentNo[i]);
			if (null != detachEquipment)
			{
				// FindIndex returning -1 means the hero is not listed yet; this linear check keeps
				// the list free of duplicates.
				if (heroIds.FindIndex(delegate(ulong item) { return item == detachEquipment.hero_no; }) == -1)
				{
					heroIds.Add(detachEquipment.hero_no);
				}
				fcSingleton<fcPlayerInfo>.Instance.DetachEquipByHero(detachEquipment.hero_no, detachEquipment.key);
				detachEquipment.hero_no = 0;
			}
		}
		
		for(int i = 0; i < _attach_equpment_info.Count; ++i)
		{
			EquipmentInfo attachEquipment = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo(_attach_equpment_info[i]._attach_equipment_no);
			if (null != attachEquipment)
			{
				attachEquipment.hero_no = _attach_equpment_info[i]._attach_hero_no;
				fcSingleton<fcPlayerInfo>.Instance.AttachEquipByHero(attachEquipment.hero_no, attachEquipment.key, attachEquipment.serial_no);
			}
			
			// The target hero is recorded even when the equipment is missing locally, so that hero
			// still gets a passive recalculation.
			if (heroIds.FindIndex(delegate(ulong item) { return item == _attach_equpment_info[i]._attach_hero_no; }) == -1)
			{
				heroIds.Add(_attach_equpment_info[i]._attach_hero_no);
			}
		}
		
		fcSingleton<fcPlayerInfo>.Instance.CalcPassiveSkillStatusByHeroList(heroIds);
		
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
		{
			fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_InvenEquipment, (int)fcUI_EquipmentPanel.fcE_Sub_Type.Refresh);
			// Passes the filtered lists built in SetData.
			fcSyncSendInfoExtend.Notify(new fcSyncSendinfo_UpdateEquipStatus(_attach_equpment_info, _detachEquipmentNo));
		}

		return false;
	}
}

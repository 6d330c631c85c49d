/*
 * Handles the reply to unequipping several items at once. SetData copies every detach number from
 * the packet, zeros included. Update detaches each item found locally from its recorded hero,
 * resets its hero number and records each affected hero once. It then recalculates passive skill
 * status for that list and, in the main scene, refreshes the equipment panel and notifies
 * listeners.
 */
using System.Collections.Generic;
using UnityEngine;

public class alnoDex_Packet_DetachEquipmentListAck : fcGameMessage
{
    public int _result;
    public List<AttachEquipmentInfo> _attach_equpment_info = new List<AttachEquipmentInfo>();
    public List<ulong> _detachEquipmentNo = new List<ulong>();

	public alnoDex_Packet_DetachEquipmentListAck()
	{
	}
	
	public override void	SetData(byte[] pData)
	{	
		fcPacket_DetachEquipmentListAck pPacket = new fcPacket_DetachEquipmentListAck();
		pPacket.ByteToPacket(pData);

        this._result = pPacket.result;

        for (int i = 0; i < pPacket.detach_equipment_no.Length; i++)
        {
            // Unlike the batch attach reply, nothing is filtered here, so zero numbers reach
            // GetEquipmentInfo.
            this._detachEquipmentNo.Add(pPacket.detach_equipment_no[i]);
        }
	}
	
	public override bool Update()
	{
        if (this._result != (int)PACKET_ERROR_TYPE.PACKET_ERROR_TYPE_SUCCESS)
        {
            return false;
        }

		List<ulong> heroIds = new List<ulong>();

        for (int i = 0; i < this._detachEquipmentNo.Count; i++)
        {
            var detachEquipment = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo(this._detachEquipmentNo[i]);

            if (null != detachEquipment)
            {
                // Captured before hero_no is cleared; the delegate below compares against this
                // local copy.
                ulong heroId = detachEquipment.hero_no;

				// The linear search keeps heroIds free of duplicates, so two items on hero 7 add 7
				// only once.
				if (heroIds.FindIndex(delegate(ulong item) { return item == heroId; }) == -1)
				{
					heroIds.Add(heroId);
				}

				fcSingleton<fcPlayerInfo>.Instance.DetachEquipByHero(heroId, detachEquipment.key);
                detachEquipment.hero_no = 0;
            }
        }

        fcSingleton<fcPlayerInfo>.Instance.CalcPassiveSkillStatusByHeroList(heroIds);

        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
        {
            fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_InvenEquipment, (int)fcUI_EquipmentPanel.fcE_Sub_Type.Refresh);

			fcSyncSendInfoExtend.Notify(new fcSyncSendinfo_UpdateEquipStatus(_attach_equpment_info, _detachEquipmentNo));
		}

        return false;
	}
}

/*
 * Handles the reply to unequipping one item. SetData keeps the result and the equipment number. On
 * success, Update looks up the item, detaches it from the hero recorded on it and clears that hero
 * number. It then recalculates that hero's passive skill status and, in the main scene, refreshes
 * the equipment panel and notifies listeners with 0 as the attached number.
 */
using UnityEngine;

public class alnoDex_Packet_DetachEquipmentAck : fcGameMessage
{
    public int _result;
    public ulong _detachEquipmentNo;

	public alnoDex_Packet_DetachEquipmentAck()
	{
	}
	
	public override void	SetData(byte[] pData)
	{	
		fcPacket_DetachEquipmentAck pPacket = new fcPacket_DetachEquipmentAck();
		pPacket.ByteToPacket(pData);

		this._result = pPacket.result;
        this._detachEquipmentNo = pPacket.detach_equipment_no;
	}
	
	public override bool Update()
	{
        if (this._result != (int)PACKET_ERROR_TYPE.PACKET_ERROR_TYPE_SUCCESS)
        {
            return false;
        }

        ulong heroId = 0;

        var detachEquipment = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo(_detachEquipmentNo);
        if(null != detachEquipment)
        {
            // The hero number is read before hero_no is reset, because both the detach and the
            // passive recalculation need it.
            heroId = detachEquipment.hero_no;
            fcSingleton<fcPlayerInfo>.Instance.DetachEquipByHero(heroId, detachEquipment.key);
            detachEquipment.hero_no = 0;
        }

        fcSingleton<fcPlayerInfo>.Instance.CalcPassiveSkillStatusByHero(heroId);

        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
        {
            fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_InvenEquipment, (int)fcUI_EquipmentPanel.fcE_Sub_Type.Refresh);
			fcSyncSendInfoExtend.Notify(new fcSyncSendinfo_UpdateEquipStatus(0, _detachEquipmentNo));
		}

        return false;
	}
}

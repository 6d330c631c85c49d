/*
 * Applies a server reply that equips an item on a hero and may also swap out an item the hero wore
 * before. SetData copies the result, the attach pair of equipment and hero numbers, and the
 * detached equipment number. Update detaches the old item if one was named and attaches the new
 * one. It then recalculates passive skill status and, in the main scene, refreshes the equipment
 * panel and notifies listeners with both numbers.
 */
using UnityEngine;

public class alnoDex_Packet_AttachEquipmentAck : fcGameMessage
{
    public int _result;
    public ulong _detachEquipmentNo;

    public AttachEquipmentInfo _attach_equpment_info = new AttachEquipmentInfo();

	public alnoDex_Packet_AttachEquipmentAck()
	{
	}
	
	public override void	SetData(byte[] pData)
	{	
		fcPacket_AttachEquipmentAck pPacket = new fcPacket_AttachEquipmentAck();
		pPacket.ByteToPacket(pData);

        this._result = pPacket.result;
        // Copies field by field into the instance's own AttachEquipmentInfo instead of holding the
        // packet's object.
        this._attach_equpment_info._attach_equipment_no = pPacket.attach_equpment_info._attach_equipment_no;
		this._attach_equpment_info._attach_hero_no = pPacket.attach_equpment_info._attach_hero_no;
        _detachEquipmentNo = pPacket.detach_equipment_no;
	}
	
	public override bool Update()
	{
        if (this._result != (int)PACKET_ERROR_TYPE.PACKET_ERROR_TYPE_SUCCESS)
        {
            return false;
        }

        // Resolved once from the attach side of the reply and passed to both the detach and the
        // attach call below.
        HeroInfo attachHero = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(this._attach_equpment_info._attach_hero_no);

        // A zero detach number means no item was swapped out, so the detach step is skipped.
        if(_detachEquipmentNo > 0)
        {
            EquipmentInfo detachEquipment = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo(_detachEquipmentNo);
            if (null != detachEquipment)
            {
                fcSingleton<fcPlayerInfo>.Instance.DetachEquipByHero(attachHero, detachEquipment.key);
                // Clearing hero_no marks the local copy of the item as unequipped.
                detachEquipment.hero_no = 0;
            }
        }

        // Stays 0 if the attached equipment is not found locally, and the passive recalculation
        // then receives 0.
        ulong heroId = 0;

        EquipmentInfo attachEquipment = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo(this._attach_equpment_info._attach_equipment_no);
        if (null != attachEquipment)
        {
            attachEquipment.hero_no = this._attach_equpment_info._attach_hero_no;
            fcSingleton<fcPlayerInfo>.Instance.AttachEquipByHero(attachHero, attachEquipment.key, attachEquipment.serial_no);

            heroId = attachEquipment.hero_no;
        }

        fcSingleton<fcPlayerInfo>.Instance.CalcPassiveSkillStatusByHero(heroId);

        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
        {
            fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_InvenEquipment, (int)fcUI_EquipmentPanel.fcE_Sub_Type.Refresh);

			fcSyncSendInfoExtend.Notify(new fcSyncSendinfo_UpdateEquipStatus(this._attach_equpment_info._attach_equipment_no, _detachEquipmentNo));
        }

        return false;
	}
}

/*
 * Handles the reply to a request to change an equipment's added stat. The decoded packet itself is
 * kept and read by Update. On success, Update stores the returned equipment only when is_change is
 * set and recalculates the wearer's stats. In the main scene it also updates the hero preview,
 * notifies the ability and equipment refresh listeners and passes is_change to the option-change
 * popup.
 */
using UnityEngine;

public class alnoDex_Packet_ChangeAddStatEquipmentAck : fcGameMessage
{
    fcPacket_ChangeAddStatEquipmentAck _ack = new fcPacket_ChangeAddStatEquipmentAck();

	public alnoDex_Packet_ChangeAddStatEquipmentAck()
	{
    }

    public override void SetData(byte[] pData)
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
    {
        if (_ack.result != (byte)PACKET_ERROR_TYPE.PACKET_ERROR_TYPE_SUCCESS)
            return false;
		
		// When is_change is false the local equipment is left unchanged, but the UI steps below
		// still run.
		if (_ack.is_change)
	        fcSingleton<fcPlayerInfo>.Instance.AddEqupmentInfo(_ack.equipment_info);
		
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
        {
			// A hero_no of 0 means the item is not worn, so no hero stats are recalculated.
			if (_ack.equipment_info.hero_no > 0)
			{
			    HeroInfo heroInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(_ack.equipment_info.hero_no);
			
			    if (heroInfo != null)
			        heroInfo.CalcStat();

				fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_List_Preview, (int)fcUI_PreviewHero_CMD.UPDATE_STATUS, _ack.equipment_info.hero_no, 1, true);
			}
			
			fcSyncSendInfoExtend.Notify((new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_UpdateAbilityInfo)));

        fcSyncSendInfoExtend.Notify((new fcSyncSendInfo_Basic(fcE_SyncSpecific.Equipment_Refresh)));
      
			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_InvenEquipment_OptionChange, (int)fcUI_EquipmentOptionChangePopup.fcE_Sub_Type.Change_Confirm, _ack.is_change);
        }

        return false;
    }
}

/*
 * Handles the reply confirming an added-stat change on equipment. The decoded packet is kept
 * whole. On success, Update sets gold to the returned total and shows the difference, and in the
 * main scene it passes the returned change info to the option-change popup.
 */
using UnityEngine;

public class alnoDex_Packet_SetChangeAddStatEquipmentAck : fcGameMessage
{
    fcPacket_SetChangeAddStatEquipmentAck _ack = new fcPacket_SetChangeAddStatEquipmentAck();

	public alnoDex_Packet_SetChangeAddStatEquipmentAck()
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

        // Gold before the update is kept so the status display gets the change, so 2000 to 1500
        // passes -500.
        long iOldGold = fcSingleton<fcPlayerInfo>.Instance.CurrentGold;
        fcSingleton<fcPlayerInfo>.Instance.CurrentGold = _ack.result_gold;
        fcSingleton<fcUIManager>.Instance.SetPlayerStatus_AddGold(fcSingleton<fcPlayerInfo>.Instance.CurrentGold - iOldGold);

		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
		{
			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_InvenEquipment_OptionChange, (int)fcUI_EquipmentOptionChangePopup.fcE_Sub_Type.ChangeReq_Result, _ack.equipmentChange_info);
        }

        return false;
    }
}

/*
 * Handles the reply to breaking down equipment. SetData copies the result and ten equipment
 * numbers. On success, Update removes each of those ten from the player's equipment, makes sure an
 * EquipmentBreak reward record exists and refreshes the equipment and material panels in the main
 * scene. The break panel is told the result code whether or not the break succeeded.
 */
using UnityEngine;

public class alnoDex_Packet_BreakEquipmentAck : fcGameMessage
{
    public int _result;
    /// <summary>
    /// Fixed at ten slots, matching the loop bounds in SetData and Update.
    /// </summary>
    public ulong[] _breakEquipmentNo = new ulong[10];

	public alnoDex_Packet_BreakEquipmentAck()
	{
	}
	
	public override void	SetData(byte[] pData)
	{	
		fcPacket_BreakEquipmentAck pPacket = new fcPacket_BreakEquipmentAck();
		pPacket.ByteToPacket(pData);

        _result = pPacket.result;
        for (int i = 0; i < 10; i++)
        {
            _breakEquipmentNo[i] = pPacket.equipment_no[i];
        }
	}
	
	public override bool Update()
	{
        if (this._result == (int)PACKET_ERROR_TYPE.PACKET_ERROR_TYPE_SUCCESS)
        {
            // Every slot is passed to RemoveEquipmentInfo without filtering.
            for (int i = 0; i < 10; i++)
                fcSingleton<fcPlayerInfo>.Instance.RemoveEquipmentInfo(this._breakEquipmentNo[i]);

            fcContentRewardInfo rewardInfo = null;

			// A reward record is created only when none exists yet for EquipmentBreak, and only
			// then is the waiting indicator shown for Packet_RewardAck.
			if (fcSingleton<fcUIManager>.Instance.GetContentsRewardInfoList(ContentsRewardType.EquipmentBreak, out rewardInfo) == false)
			{
				rewardInfo = fcSingleton<fcUIManager>.Instance.CreateContentsRewardInfo(ContentsRewardType.EquipmentBreak);

				fcUI_WaitingMessageManager.instance.Show(fcPacketType.Packet_RewardAck, 10f);
			}
			
            if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
            {
                fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_InvenEquipment, (int)fcUI_EquipmentPanel.fcE_Sub_Type.Refresh);
				fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_InvenMaterial, (int)fcUI_InventoryPanel.fcE_Sub_Type.Refresh, true);
            }
        }
        
        // Sent outside the success check so that the break panel also receives failure codes.
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
		{
			fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Npc_BreakEquipment, (int)fcUI_Company_BreakEquipmentPanel.fcE_Sub_Type.BreakEquipment, _result);
		}

        return false;
	}
}

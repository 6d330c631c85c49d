/*
 * Handles the reply to finishing a company product immediately. SetData copies the result, the
 * product key and the new carat and mileage values. On failure, Update shows a message only for a
 * full gold or equipment inventory. On success it removes the product, stores the new purchase
 * carat, reward carat and mileage, and updates the product slot and the making panel. It also
 * shows the carat change and creates a CompanyProduct reward record before waiting for the reward
 * reply.
 */
using UnityEngine;

public class alnoDex_Packet_ImmediatelyCompleteCompanyProductAck : fcGameMessage
{
	private byte _result = 0;
	private int _product_key = 0;
	private uint _purchase_carat = 0;	
	private uint _reward_carat = 0;
	private uint _mileage = 0;

	public alnoDex_Packet_ImmediatelyCompleteCompanyProductAck()
	{
	}
	
	public override void	SetData(byte[] pData)
	{	
		fcPacket_ImmediatelyCompleteCompanyProductAck pPacket = new fcPacket_ImmediatelyCompleteCompanyProductAck();
		pPacket.ByteToPacket(pData);
		
		this._result = pPacket.result;
		this._product_key = pPacket.product_key;
		this._purchase_carat = pPacket.purchase_carat;
		this._reward_carat = pPacket.reward_carat;
        this._mileage = pPacket.mileage;
	}
	
	public override bool Update()
	{
		if (this._result != (byte)PACKET_ERROR_TYPE.PACKET_ERROR_TYPE_SUCCESS)
		{
			// The three product errors fall into an empty block, so they show no message here, and
			// any result not listed is silent as well.
			switch (this._result)
			{
				case (byte)PACKET_ERROR_TYPE.IMMEDIATELY_COMPLETE_COMPANY_PRODUCT_NOT_EXIST_PRODUCT:
				case (byte)PACKET_ERROR_TYPE.IMMEDIATELY_COMPLETE_COMPANY_PRODUCT_ALREADY_COMPLETE:
				case (byte)PACKET_ERROR_TYPE.IMMEDIATELY_COMPLETE_COMPANY_PRODUCT_NEED_CARAT:
					{
					}
					break;
				case (byte)PACKET_ERROR_TYPE.PLAYER_INVENTORY_FULL_GOLD:
					{
						fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UX_Company_Err1", true), fcE_MESSAGEBOX_TYPE.OK, null, 0f, string.Empty);
					}
					break;
				case (byte)PACKET_ERROR_TYPE.PLAYER_INVENTORY_FULL_WEAPON:
					fcUIUtil.ShowLimitEquipmentErrMassege(EQUIPMENT_TYPE.Equipment_Weapon, string.Empty);
					break;
				case (byte)PACKET_ERROR_TYPE.PLAYER_INVENTORY_FULL_ARMOR:
					fcUIUtil.ShowLimitEquipmentErrMassege(EQUIPMENT_TYPE.Equipment_Armor, string.Empty);
					break;
				// The accessory error uses the Equipment_Accessory1 type for its message.
				case (byte)PACKET_ERROR_TYPE.PLAYER_INVENTORY_FULL_ACCESSARY:
					fcUIUtil.ShowLimitEquipmentErrMassege(EQUIPMENT_TYPE.Equipment_Accessory1, string.Empty);
					break;
			}
			return false;
		}

		// Captured before purchase and reward carat are overwritten; the call below passes
		// CurrentCarat minus this value, so 500 then 450 passes -50.
		long oldCarat = fcSingleton<fcPlayerInfo>.Instance.CurrentCarat;

		fcSingleton<fcPlayerInfo>.Instance.RemoveCompanyProductInfo(this._product_key);
		fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.purchase_carat = this._purchase_carat;
		fcSingleton<fcPlayerInfo>.Instance.p_reward_carat = this._reward_carat;
        fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.mileage = this._mileage;

		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
		{
			// UpdateSlot is reached through the panel's static instance and only while the main
			// scene is current.
			fcUI_CompanyScrollPanel.instance.UpdateSlot(this._product_key);
		}

        fcSingleton<fcUIManager>.Instance.SetPlayerStatus_AddCarat((fcSingleton<fcPlayerInfo>.Instance.CurrentCarat - oldCarat));

        fcSingleton<fcUIManager>.Instance.RefreshPlayerMileage();

		fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Npc_Making, (int)fcUI_Company_MakingPanel.fcE_Sub_Type.RefreshStatus);

		// The reward record carries the product key in _int_param, and the waiting indicator for
		// Packet_RewardAck is shown after it.
		fcContentRewardInfo rewardInfo = fcSingleton<fcUIManager>.Instance.CreateContentsRewardInfo(ContentsRewardType.CompanyProduct);
        rewardInfo._int_param = this._product_key;

		fcUI_WaitingMessageManager.instance.Show(fcPacketType.Packet_RewardAck, 10f);

		return false;
	}
}

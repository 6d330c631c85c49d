using UnityEngine;

/// <summary>
/// Sets one item's count as the server holds it; a count of 0 takes the item out.
/// </summary>
public class alnoDex_Packet_SetItemAck : fcGameMessage
{
	fcPacket_SetItemAck _ack = new fcPacket_SetItemAck();

	public alnoDex_Packet_SetItemAck() { }

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
		if (_ack.itemInfo._value == 0)
			fcSingleton<fcPlayerInfo>.Instance.RemoveItem(_ack.itemInfo._serial_no, 0);
		else
			fcSingleton<fcPlayerInfo>.Instance.AddItemInfo(_ack.itemInfo);

		RefreshInventory();
		return false;
	}

	/// <summary>
	/// The inventory slide exists only in the main scene and is redrawn only while open.
	/// </summary>
	public static void RefreshInventory()
	{
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAME_SCENE_TYPE.MainScene)
			return;

		if (fcSingleton<fcUIManager>.Instance.IsOpenningUI(fcE_UI_Type.Slide_Hero_InvenMaterial))
			fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_InvenMaterial, (int)fcUI_InventoryPanel.fcE_Sub_Type.Refresh, false);
	}
}

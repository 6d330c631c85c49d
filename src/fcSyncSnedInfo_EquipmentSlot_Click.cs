/// <summary>
/// Click payload for an equipped slot of the hero equipment panel.
/// </summary>
public class fcSyncSnedInfo_EquipmentSlot_Click : fcSyncSendInfoBase
{
	private fcE_SyncSpecific _type;
	private fcUI_EquipmentSlot _slotItem;

	public fcSyncSnedInfo_EquipmentSlot_Click(fcE_SyncSpecific type, fcUI_EquipmentSlot slotItem)
	{
		_type = type;
		_slotItem = slotItem;
	}

	public override fcE_SyncSpecific p_type { get { return _type; } }
	public fcUI_EquipmentSlot slotItem { get { return _slotItem; } }
}

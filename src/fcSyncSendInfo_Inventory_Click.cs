/// <summary>
/// Click payload for an inventory item.
/// </summary>
public class fcSyncSendInfo_Inventory_Click : fcSyncSendInfoBase
{
	/// <summary>
	/// The sender supplies the sync type, and p_type returns it unchanged.
	/// </summary>
	private fcE_SyncSpecific _type;
	/// <summary>
	/// The clicked item, stored exactly as given, null included.
	/// </summary>
	private fcUI_ItemBase _dragItem;

	public fcSyncSendInfo_Inventory_Click(fcE_SyncSpecific type, fcUI_ItemBase dragItem)
	{
		_type = type;
		_dragItem = dragItem;
	}

	public override fcE_SyncSpecific p_type { get { return _type; } }
	public fcUI_ItemBase dragItem { get { return _dragItem; } }
}

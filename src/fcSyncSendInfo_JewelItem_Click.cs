/// <summary>
/// Click payload for a jewel item.
/// </summary>
public class fcSyncSendInfo_JewelItem_Click : fcSyncSendInfoBase
{
	/// <summary>
	/// The sender supplies the sync type, and p_type returns it unchanged.
	/// </summary>
	private fcE_SyncSpecific _type;
	private fcUI_ItemBase _jewelItem;

	public fcSyncSendInfo_JewelItem_Click(fcE_SyncSpecific type, fcUI_ItemBase jewelItem)
	{
		_type = type;
		_jewelItem = jewelItem;
	}

	public override fcE_SyncSpecific p_type { get { return _type; } }
	/// <summary>
	/// Returns the stored jewel item, which is null if the sender passed null.
	/// </summary>
	public fcUI_ItemBase p_JewelItem { get { return _jewelItem; } }
}

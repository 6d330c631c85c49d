/// <summary>
/// Click payload for an equipment item, with an optional menu string.
/// </summary>
public class fcSyncSendInfo_EquipmentItem_Click : fcSyncSendInfoBase
{
	private fcE_SyncSpecific _type;
	/// <summary>
	/// Starts empty, so menu returns an empty string when the constructor without a menu is used.
	/// </summary>
	private string _menu = string.Empty;
	private fcUI_ItemBase _equipItem;

	/// <summary>
	/// No menu string here; _menu keeps its empty default.
	/// </summary>
	public fcSyncSendInfo_EquipmentItem_Click(fcE_SyncSpecific type, fcUI_ItemBase equipItem)
	{
		_type = type;
		_equipItem = equipItem;
	}

	public fcSyncSendInfo_EquipmentItem_Click(fcE_SyncSpecific type, string strMenu, fcUI_ItemBase equipItem)
	{
		_type = type;
		// strMenu is stored exactly as given, so passing null makes menu return null.
		_menu = strMenu;
		_equipItem = equipItem;
	}

	/// <summary>
	/// The sender chooses the sync type, so one payload class serves several kinds of click.
	/// </summary>
	public override fcE_SyncSpecific p_type { get { return _type; } }
	public string menu { get { return _menu; } }
	public fcUI_ItemBase equipItem { get { return _equipItem; } }
}

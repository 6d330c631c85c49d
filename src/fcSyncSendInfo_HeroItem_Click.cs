/// <summary>
/// Payload that carries a menu string and a fcUI_HeroSettingItem with a sync type; all three are
/// set in the constructor and can only be read afterwards.
/// </summary>
public class fcSyncSendInfo_HeroItem_Click : fcSyncSendInfoBase
{
	private fcE_SyncSpecific _type;
	private string _menu = string.Empty;
	private fcUI_HeroSettingItem _dragItem;

	public fcSyncSendInfo_HeroItem_Click(fcE_SyncSpecific type, string strMenu, fcUI_HeroSettingItem dragInfo)
	{
		_type = type;
		_menu = strMenu;
		_dragItem = dragInfo;
	}

	public override fcE_SyncSpecific p_type
	{
		get { return _type; }
	}

	public string menu
	{
		get { return _menu; }
	}

	public fcUI_HeroSettingItem dragItem
	{
		get { return _dragItem; }
	}
}

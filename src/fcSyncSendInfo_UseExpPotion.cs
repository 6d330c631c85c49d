/// <summary>
/// Result of an experience potion used on a hero (result 0 is success).
/// </summary>
public class fcSyncSendInfo_UseExpPotion : fcSyncSendInfoBase
{
	public int _result;
	public ulong _item_no;
	public int _item_key;

	public fcSyncSendInfo_UseExpPotion(int result, ulong item_no, int item_key)
	{
		_result = result;
		_item_no = item_no;
		_item_key = item_key;
	}

	public override fcE_SyncSpecific p_type { get { return fcE_SyncSpecific.HeroPanel_UpdateExpPotion; } }
}

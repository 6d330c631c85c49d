/// <summary>
/// Asks the shop item showing the product key to refresh itself.
/// </summary>
public class fcSyncSendinfo_ShopItemUpdate : fcSyncSendInfoBase
{
	public bool _iscashProduct;
	public int _protectKey;
	public fcUI_ShopItem.fcE_Sub_Type _subType;

	public fcSyncSendinfo_ShopItemUpdate(bool iscashProduct, int protectKey, fcUI_ShopItem.fcE_Sub_Type subType = fcUI_ShopItem.fcE_Sub_Type.None)
	{
		_iscashProduct = iscashProduct;
		_protectKey = protectKey;
		_subType = subType;
	}

	public override fcE_SyncSpecific p_type { get { return fcE_SyncSpecific.Shop_Product_Update; } }
}

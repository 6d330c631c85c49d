/// <summary>
/// Reports a shop entry's data key and its product type.
/// </summary>
public interface fcUI_IShopInfo
{
	int p_data_key { get; }
	ProductType p_product_type { get; }
}

/// <summary>
/// Cost of an equipment stat change for a given item rarity and grade value.
/// </summary>
public class fcEquipment_StatChangeInfo
{
    public ITEM_RARITY_TYPE _rarity;
    public int _grage;
    public int _cost;
}

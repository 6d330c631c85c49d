/// <summary>
/// Defines one costume shop entry: the event dungeon, character and costume it links, its sort
/// order, how it is bought, and its cash shop key and event coin price. Load reads the row, and
/// DoAfterLoad registers it with the data manager before the base step.
/// </summary>
public class fcDataInfoCostumeShop : fcDataInfoBase
{
    public int _eventDungeonKey;
    public int _characterkey;
    public int _costumeKey;
    public int _sortOrder;
    public fcE_ComtumeShopBuyType _costumeShopBuyType = fcE_ComtumeShopBuyType.EventCoin;
    public int _cashShopKey;
    public int _eventCoinValue;

    public fcDataInfoCostumeShop()
    {
    }

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT result = base.Load(dataSheet);
        if (result != fcE_DATA_LOAD_RESULT.OK)
        {
            return result;
        }

        if (!dataSheet.GetData<int>("EventDungeonKey", ref this._eventDungeonKey, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<int>("CharacterKey", ref this._characterkey, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<int>("CostumeKey", ref this._costumeKey, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<int>("SortOrder", ref this._sortOrder, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        string str = string.Empty;
        if (!dataSheet.GetData<string>("CostumeBuyType", ref str, false))
            return fcE_DATA_LOAD_RESULT.FAIL;
        // The buy type text is converted by fcDataType, and its result replaces the EventCoin
        // default.
        this._costumeShopBuyType = fcDataType.ConvertCostumeShopType(str);

        if (!dataSheet.GetData<int>("CashShopKey", ref this._cashShopKey, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<int>("EventCoinValue", ref this._eventCoinValue, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        return fcE_DATA_LOAD_RESULT.OK;
    }

    public override bool DoAfterLoad()
    {
        fcSingleton<fcDataManager>.Instance.SetCostumeShopData(this);
        return base.DoAfterLoad();
    }
}

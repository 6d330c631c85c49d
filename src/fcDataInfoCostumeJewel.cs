/// <summary>
/// Defines a costume jewel: its name and description, its level group, its sort order and the item
/// it corresponds to. DoAfterLoad resolves the item, registers the jewel with the data manager and
/// then runs the base step.
/// </summary>
public class fcDataInfoCostumeJewel : fcDataInfoBase
{
    public string _desc_key = string.Empty;
    public string _desc = string.Empty;
    public int _jewellevel_groupkey;
    public int _jewelItemkey;
    public int _sortOrder;
    public fcDataInfoItem _jewelItemData;

    public fcDataInfoCostumeJewel()
    {

    }

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT result = base.Load(dataSheet);
        if (result != fcE_DATA_LOAD_RESULT.OK)
        {
            return result;
        }

        if (!dataSheet.GetData<int>("JewelLevelGroupKey", ref _jewellevel_groupkey, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<int>("JewelItemKey", ref _jewelItemkey, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<int>("SortOrder", ref _sortOrder, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        return fcE_DATA_LOAD_RESULT.OK;
    }
    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        
        Load_Trans_String(dataSheet, "Name", ref this._name_key, ref this._name, load_text);

        Load_Trans_String(dataSheet, "Desc", ref this._desc_key, ref this._desc, load_text);

        return true;
    }

    public override bool DoAfterLoad()
    {
        // A jewel whose item key is not in the item table fails here, before it is registered or
        // the base step runs.
        _jewelItemData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(this._jewelItemkey, fcE_DATAINFO_TYPE.Item);
        if (_jewelItemData == null)
            return false;

        fcSingleton<fcDataManager>.Instance.SetCostumeJewelDataList(this);
        return base.DoAfterLoad();
    }
}

/*
 * Defines one costume row: ordering, exclusivity, type, price, icon and model names, rarity, cost
 * item, equip and display flags, and an experience value. Load reads the row and Load_Trans the
 * name and description; the after-load and validation hooks always succeed.
 */
using System;


public class fcDataInfoCostume : fcDataInfoBase
{
    public fcDataInfoCostume()
    {
    }

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT result = base.Load(dataSheet);
        if (result != fcE_DATA_LOAD_RESULT.OK)
        {
            return result;
        }

        string str = string.Empty;

        // Columns are read in this order, and the first unreadable one stops the load with the
        // fields after it left at their defaults.
        if (!dataSheet.GetData<int>("SortOrder", ref this._sortOrder, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<bool>("Exclusive", ref this._is_exclusive, false))
            return fcE_DATA_LOAD_RESULT.FAIL;


        // This and the other Enum.Parse calls in Load are not wrapped, so an empty or unknown name
        // throws ArgumentException out of Load instead of returning FAIL.
        if (!dataSheet.GetData<string>("CostumeType", ref str, false))
            return fcE_DATA_LOAD_RESULT.FAIL;
        this._costume_type = (CostumeType)Enum.Parse(typeof(CostumeType), str, true);

        if (!dataSheet.GetData<string>("CostType", ref str, false))
            return fcE_DATA_LOAD_RESULT.FAIL;
        this._costType = (CostType)Enum.Parse(typeof(CostType), str, true);

        if (!dataSheet.GetData<int>("CostValue", ref this._costValue, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<string>("Icon", ref _icon, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<string>("Model", ref this._model, false))
            return fcE_DATA_LOAD_RESULT.FAIL;


        if (!dataSheet.GetData<string>("ItemRarity", ref str, false))
            return fcE_DATA_LOAD_RESULT.FAIL;
        this._rarity = (CostumeRarity)Enum.Parse(typeof(CostumeRarity), str, true);


        if (!dataSheet.GetData<int>("Cost_ItemKey", ref this._cost_itemKey, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<bool>("EquipLimit", ref this._equipLimint, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<int>("CostumeExp", ref this._costumeExp, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        // The NoViewModel column is stored in _is_shadow.
        if (!dataSheet.GetData<bool>("NoViewModel", ref this._is_shadow, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<bool>("NotHavingDisplay", ref this._is_NoHavingDisplay, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        return fcE_DATA_LOAD_RESULT.OK;
    }
    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        Load_Trans_String(dataSheet, "CostumeName", ref this._costumeName_key, ref this._costumeName, load_text);

        Load_Trans_String(dataSheet, "Desc", ref this._description_key, ref this._description, load_text);
        return true;
    }

    public override bool DoSubAfterLoad()
    {
        return true;
    }

    /// <summary>
    /// No costume-specific validation is done; any row that loaded passes.
    /// </summary>
    public override bool CheckData()
    {
        return true;
    }

    public int _sortOrder;

    public string _costumeName_key = string.Empty;
    public string _costumeName = string.Empty;
    public string _description_key = string.Empty;
    public string _description = string.Empty;

    public bool _is_exclusive;

    /// <summary>
    /// Stays Count if Load stops before the CostumeType column.
    /// </summary>
    public CostumeType _costume_type = CostumeType.Count;

    /// <summary>
    /// Starts as Carat until Load reads CostType.
    /// </summary>
    public CostType _costType = CostType.Carat;
    public int _costValue;

    public string _icon = string.Empty;

    public string _model = string.Empty;

    public bool _is_shadow;

    public bool _is_NoHavingDisplay;

    public CostumeRarity _rarity;

    public int _cost_itemKey;

    /// <summary>
    /// Starts true and is replaced by the EquipLimit column once Load reaches it.
    /// </summary>
    public bool _equipLimint = true;

    public int _costumeExp;
}

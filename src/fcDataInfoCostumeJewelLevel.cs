/*
 * Describes one level of a costume jewel: its group and level, the stat it grants, its gold,
 * coupon and release costs, and up to JEWEL_SOURCE_MAX source items. Load fills the fields and
 * builds a fresh SourceInfo for each source slot; DoAfterLoad hands the row to the data manager
 * before running the base step.
 */
using System;

public class fcDataInfoCostumeJewelLevel : fcDataInfoBase
{
    public static readonly int JEWEL_SOURCE_MAX = 4;

    public int _jewellevel;
    public int _groupkey;
    public int _costGold;
    public int _costCoupon_num;
    public int _releaseJewel_num;
    public int _caratperReleaseJewel;
    public float _statValue;
    
    public EquipmentStatType _statType = EquipmentStatType.NoGain;
    public SourceInfo[] _sourceItems = new SourceInfo[JEWEL_SOURCE_MAX];

    public fcDataInfoCostumeJewelLevel()
    {

    }

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT result = base.Load(dataSheet);
        if (result != fcE_DATA_LOAD_RESULT.OK)
        {
            return result;
        }

        if (!dataSheet.GetData<int>("GroupKey", ref _groupkey, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<int>("JewelLevel", ref _jewellevel, false))
            return fcE_DATA_LOAD_RESULT.FAIL;
        string str = string.Empty;
        
        if (!dataSheet.GetData<string>("StatType", ref str, false))
            return fcE_DATA_LOAD_RESULT.FAIL;
        // Not wrapped, so an empty or unknown stat name throws ArgumentException out of Load; the
        // NoGain default remains only if Load stops earlier.
        this._statType = (EquipmentStatType)Enum.Parse(typeof(EquipmentStatType), str, true);


        if (!dataSheet.GetData<float>("StatValue", ref _statValue, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<int>("CostGold", ref _costGold, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<int>("CostCouponNum", ref _costCoupon_num, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<int>("ReleaseJewelNum", ref _releaseJewel_num, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<int>("CaratPerReleaseJewel", ref _caratperReleaseJewel, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        // Columns SourceItemKey_0 to SourceItemKey_3 and the matching SourceItemNum columns fill
        // slots 0 to 3; if a read fails, that slot and every later one stay null.
        for (int i = 0; i < JEWEL_SOURCE_MAX; i++)
        {
            SourceInfo info = new SourceInfo();
            if (!dataSheet.GetData<int>("SourceItemKey_" + i, ref info._itemKey, false))
                return fcE_DATA_LOAD_RESULT.FAIL;
            if (!dataSheet.GetData<int>("SourceItemNum_" + i, ref info._count, false))
                return fcE_DATA_LOAD_RESULT.FAIL;

            _sourceItems[i] = info;
        }
        return fcE_DATA_LOAD_RESULT.OK;
    }
    public override bool DoAfterLoad()
    {
        fcSingleton<fcDataManager>.Instance.SetCostumeJewelLevel(this);
        return base.DoAfterLoad();
    }

    /// <summary>
    /// Key and count of one source item; the fields are internal, so only this assembly reads them.
    /// </summary>
    public class SourceInfo
    {
        internal int _itemKey;
        internal int _count;
    }
}

/*
 * Defines a product that a company slot can make: the reward it yields, its gold and time cost,
 * its rarity and up to MAX_COMPANY_PRODUCT_SOURCE_SIZE source items. Load reads the row,
 * Load_Trans the name and description, and IsResourceReady compares the source requirements with
 * the player's current item counts.
 */
using System;


public class fcDataInfoCompanyProduct : fcDataInfoBase
{
    public string descStringKey = string.Empty;
    public string desc = string.Empty;
    public string resicon = string.Empty;
    public fcE_REWARD_TYPE completeProductType; // 완료후 획득 제품 타입
    public int completeProductKey; // 완료후 획득 제품 key
    public int completeProductValue; // 완료후 획득 제품값

    public ITEM_RARITY_TYPE rarity; // 레어도 

    public int costGold; // 소비  골드
    public int costTime; // 소비 시간

    public int sourceNum; // 소스 갯수

    public fcE_REWARD_TYPE[] sourceType = new fcE_REWARD_TYPE[fcE_CONST.MAX_COMPANY_PRODUCT_SOURCE_SIZE]; // 소스 타입
    public int[] sourceItemKey = new int[fcE_CONST.MAX_COMPANY_PRODUCT_SOURCE_SIZE]; // 소스별 필요 key
    public int[] sourceItemNum = new int[fcE_CONST.MAX_COMPANY_PRODUCT_SOURCE_SIZE]; // 소스별 필요 갯수

    public fcDataInfoCompanyProduct()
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

        if (!dataSheet.GetData<string>("CompleteProductType", ref str, false))
            return fcE_DATA_LOAD_RESULT.FAIL;
        // An empty cell keeps the current type; an unknown name sets NoGain and fails the load.
        // The same rule applies to each SourceType column below.
        if (str.Length > 0)
            try
            {
                this.completeProductType = (fcE_REWARD_TYPE)Enum.Parse(typeof(fcE_REWARD_TYPE), str, true);
            }
            catch (ArgumentException)
            {
                this.completeProductType = fcE_REWARD_TYPE.NoGain;
                return fcE_DATA_LOAD_RESULT.FAIL;
            }

        if (!dataSheet.GetData<int>("CompleteProductKey", ref this.completeProductKey, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<int>("CompleteProductValue", ref this.completeProductValue, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<int>("CostGold", ref this.costGold, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<int>("CostTime", ref this.costTime, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<int>("SourceNum", ref this.sourceNum, false))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<string>("ResIcon", ref this.resicon, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<string>("Rarity", ref str, false))
            return fcE_DATA_LOAD_RESULT.FAIL;
        // Rarity text is converted through fcDataType rather than Enum.Parse, so this column can
        // fail only on the read itself.
        this.rarity = fcDataType.GetItemRarityType(str);


        // Source columns use suffixes starting at 0, e.g. SourceItemKey_0; str is reused here
        // after holding the rarity name.
        for (int i = 0; i < fcE_CONST.MAX_COMPANY_PRODUCT_SOURCE_SIZE; ++i)
        {
            if (!dataSheet.GetData<string>("SourceType_" + i, ref str, false))
                return fcE_DATA_LOAD_RESULT.FAIL;
            if (str.Length > 0)
                try
                {
                    this.sourceType[i] = (fcE_REWARD_TYPE)Enum.Parse(typeof(fcE_REWARD_TYPE), str, true);
                }
                catch (ArgumentException)
                {
                    this.sourceType[i] = fcE_REWARD_TYPE.NoGain;
                    return fcE_DATA_LOAD_RESULT.FAIL;
                }

            if (!dataSheet.GetData<int>("SourceItemKey_" + i, ref this.sourceItemKey[i], false))
                return fcE_DATA_LOAD_RESULT.FAIL;

            if (!dataSheet.GetData<int>("SourceItemNum_" + i, ref this.sourceItemNum[i], false))
                return fcE_DATA_LOAD_RESULT.FAIL;
        }

        return fcE_DATA_LOAD_RESULT.OK;
    }

    public override bool DoSubAfterLoad()
    {
        return true;
    }

    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        Load_Trans_String(dataSheet, "Name", ref this._name_key, ref this._name, load_text);
        Load_Trans_String(dataSheet, "Desc", ref this.descStringKey, ref this.desc, load_text);
        return true;
    }

    /// <summary>
    /// Counts as needed only sources with a positive key and count, and stops at the first one the
    /// player lacks, which was already counted as needed, so the counts then differ. Example: needs
    /// (key 5, 3) and (key 7, 2), player holds 4 and 1, giving need 2, ready 1, result false. A
    /// product with no needed source also returns false.
    /// </summary>
    public bool IsResourceReady()
    {
        int needResouceCount = 0;
        int readyResourceCount = 0;
        for (int i = 0; i < fcE_CONST.MAX_COMPANY_PRODUCT_SOURCE_SIZE; ++i)
        {
            if (sourceItemKey[i] <= 0 || sourceItemNum[i] <= 0)
            {
                continue;
            }

            ++needResouceCount;
            
            ItemInfo itemInfo = fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey(sourceItemKey[i]);
            // A missing item info counts the same as holding too few items.
            if (itemInfo != null && itemInfo._value >= sourceItemNum[i]) ++readyResourceCount;
            else break;
        }

        return ((needResouceCount > 0) && (needResouceCount == readyResourceCount));
    }
}

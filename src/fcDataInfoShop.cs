/*
 * Holds a shop product row that adds shop-specific columns on top of the base product columns:
 * category, product type, cost, purchase limits, unlock level, fixed hero rarity, free-purchase
 * settings and extra tooltip and event text. Load runs the base load first, then converts several
 * strings to enums with different fallbacks. An unknown category becomes Hero and an unknown cost
 * type becomes Carat. An unknown product type is not caught. An empty string leaves the field
 * unchanged. GetShop_Category returns the parsed category, which the base class's DoAfterLoad uses
 * as the key when it registers the product.
 */
using UnityEngine;
using System;


public class fcDataInfoShop : fcDataInfoShopBase
{
    /// <summary>
    /// This stays at the enum's zero value when the Category column is empty. Through
    /// GetShop_Category it decides where the product is registered.
    /// </summary>
    public Shop_Category shopCateroy;

    public CostType costType = CostType.Carat;
    public int costValue = 0;
    public int getCostValue = 0;
    public bool singleSell = false;

    public string description = string.Empty;
    public int unLockLevel = 0;

    public HERO_RARITY_TYPE fixedHeroRarity = HERO_RARITY_TYPE.Count;


    public bool isFreeProduct = false;
    public int freeBuyCount = 0;
    public int freeBuyCountResetTime = 0;
    public int dailyCount_num = 0;

    private string helpTooltipKey = string.Empty;
    public string helpTooltip = string.Empty;
    private string eventTagTextKey = string.Empty;
    public string eventTagText = string.Empty;
    private string eventTagSimpleDescKey = string.Empty;
    public string eventTagSimpleDesc = string.Empty;

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT ret = base.Load(dataSheet);
        if (ret != fcE_DATA_LOAD_RESULT.OK)
            return ret;



        // One buffer is reused for every string column in this method and overwritten by each
        // read.
        string str = string.Empty;
        
        if (dataSheet.GetData<string>("Category", ref str, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        
        if (0 < str.Length)
        {
            try
            {
                shopCateroy = (Shop_Category)Enum.Parse(typeof(Shop_Category), str, true);
            }
            catch (System.ArgumentException)
            {
                // An unrecognized category name does not fail the row; it falls back to Hero.
                shopCateroy = Shop_Category.Hero;
            }
        }
        
        if (dataSheet.GetData<string>("ProductType", ref str, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        
        // Unlike the other enum columns, this parse has no catch, so an unmatched ProductType name
        // throws out of Load. _product_type is declared in the base class.
        if (0 < str.Length)
            _product_type = (ProductType)Enum.Parse(typeof(ProductType), str, true);
        
        if (dataSheet.GetData<string>("CostType", ref str, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        
        if (0 < str.Length)
        {
            try
            { 
                costType = (CostType)Enum.Parse(typeof(CostType), str, true); 
            }
            catch (System.ArgumentException)
            {
                // An unrecognized cost type falls back to Carat, which is also its starting value.
                costType = CostType.Carat;
            }
        }
        
        if (dataSheet.GetData<int>("CostValue", ref costValue, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        
        if (dataSheet.GetData<int>("GetCostValue", ref getCostValue, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        
        if (dataSheet.GetData<bool>("SingleSell", ref singleSell, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        
        // The description comes straight from the Desc column, not through Load_Trans.
        if (dataSheet.GetData<string>("Desc", ref description, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        
        if (dataSheet.GetData<int>("UnlockLevel", ref unLockLevel, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<string>("FixedHeroRarity", ref str, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        // With an empty column, fixedHeroRarity stays at Count.
        if(string.IsNullOrEmpty(str) == false)
            fixedHeroRarity = fcDataType.GetHeroRarityType(str);

        if (dataSheet.GetData<bool>("FreeProduct", ref isFreeProduct, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("FreeCount", ref freeBuyCount, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("FreeCountResetTime", ref freeBuyCountResetTime, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("DailyCount_Number", ref dailyCount_num, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        return fcE_DATA_LOAD_RESULT.OK;
    }

    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        // The base call fills the product name and simple description before the three text fields
        // below.
        base.Load_Trans(dataSheet, load_text);
        
        Load_Trans_String(dataSheet, "HelpToolTipDesc", ref helpTooltipKey, ref helpTooltip, load_text);
        Load_Trans_String(dataSheet, "EventTagText", ref eventTagTextKey, ref eventTagText, load_text);
        Load_Trans_String(dataSheet, "EventTagSimpleDesc", ref eventTagSimpleDescKey, ref eventTagSimpleDesc, load_text);

        return true;
    }

    /// <summary>
    /// 상점 카테고리.
    /// </summary>
    public override Shop_Category GetShop_Category()
    {
        // Overrides the base Count, so DoAfterLoad and GetProduct_Category use this row's parsed
        // category.
        return shopCateroy;
    }
}

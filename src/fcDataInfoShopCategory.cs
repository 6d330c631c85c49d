/*
 * Reads one shop category row from a data sheet into public fields, then hands the finished object
 * to fcDataManager through SetShopCategoryData. Load reads the non-text columns and stops with
 * FAIL at the first column that cannot be read. It turns the ShopCategory and CategoryProductType
 * strings into Shop_Category values with fcDataType.GetShopCategory. Load_Trans fills the two
 * translated names and keeps each translation key beside its text.
 */
using UnityEngine;

public class fcDataInfoShopCategory : fcDataInfoBase
{    
    public string categoryName_key = string.Empty;
    public string categoryName = string.Empty;
    public string iconName = string.Empty;

    public Shop_Category shopCateroy;
    public bool categoryOn;

    public int sortOrder;
    public int shopclass;
    public string shopclassName = string.Empty;
    public string shopclassNameKey = string.Empty;

    public int npcMentGroupKey;

	/// <summary>
	/// Stays Shop_Category.Count when the CategoryProductType cell is empty, because Load only
	/// overwrites it for a non-empty string.
	/// </summary>
	public Shop_Category catetoryProducttype = Shop_Category.Count;


    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT _ret_load = base.Load(dataSheet);

        if (_ret_load != fcE_DATA_LOAD_RESULT.OK)
            return _ret_load;

        string strShopCategory = string.Empty;

        if (dataSheet.GetData<string>("ShopCategory", ref strShopCategory) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        shopCateroy = fcDataType.GetShopCategory(strShopCategory);

        // Cleared before reuse so the empty test below cannot see the ShopCategory text if the
        // next read leaves the variable unchanged.
        strShopCategory = string.Empty;

        if(dataSheet.GetData<string>("CategoryProductType", ref strShopCategory) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if( strShopCategory != string.Empty){
            catetoryProducttype = fcDataType.GetShopCategory(strShopCategory);
        }

        if (dataSheet.GetData<string>("ResIcon", ref iconName) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<bool>("CategoryOn", ref categoryOn) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("SortOrder", ref sortOrder) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("ShopClass", ref shopclass) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;


        if (dataSheet.GetData<int>("NpcMentGroupKey", ref npcMentGroupKey) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        return fcE_DATA_LOAD_RESULT.OK;
    }

    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        Load_Trans_String(dataSheet, "CategoryName", ref categoryName_key, ref categoryName, load_text);
        Load_Trans_String(dataSheet, "ShopClassName", ref shopclassNameKey, ref shopclassName, load_text);

        return true;
    }

    public override bool DoSubAfterLoad()
    {
        // Registration happens only in this after-load step, so the manager receives the object
        // with both its column values and its translated names already set.
        fcSingleton<fcDataManager>.Instance.SetShopCategoryData(this);

        return true;
    }
}

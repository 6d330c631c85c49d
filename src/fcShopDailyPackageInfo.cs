/*
 * Holds the two daily packages, normal and premium, together with their sold-out flags. The flags
 * come from the caller, while the cash-shop entries are looked up once in the constructor through
 * findData. findData reads the two shop keys from the daily package popup data and picks the entry
 * whose premium flag matches the one asked for.
 */
using System.Collections.Generic;

public class fcShopDailyPackageInfo
{
    #region Variable

    private bool _normalSoldOut;
    private bool _premiumSoldOut;
    private fcDataInfoCashShop _normalData;
    private fcDataInfoCashShop _premiumData;

    #endregion

    #region Property
    public fcDataInfoCashShop p_NormalData
    {
        get
        {
            return _normalData;
        }
    }

    public fcDataInfoCashShop p_PremiumData
    {
        get
        {
            return _premiumData;
        }
    }

    public bool p_NormalSoldOut
    {
        get
        {
            return _normalSoldOut;
        }
    }

    public bool p_PremiumSoldOut
    {
        get
        {
            return _premiumSoldOut;
        }
    }
    #endregion

    #region Method

    public fcShopDailyPackageInfo(bool normalsoldOut, bool premiumSoldOut)
    {
        _normalSoldOut = normalsoldOut;
        _premiumSoldOut = premiumSoldOut;

        // If both configured entries have the same premium flag, one of these two lookups returns
        // null.
        _normalData = findData(false); 
        _premiumData = findData(true); 
    }

    /// <summary>
    /// Loads the cash-shop entries for _shopDataKey1 and _shopDataKey2 in that order and returns
    /// the first one whose _premium equals the argument. Returns null when neither matches.
    /// </summary>
    private fcDataInfoCashShop findData(bool preminum)
    {
        fcDailyPackagePopupInfo popupInfo = fcSingleton<fcDataManager>.Instance._other_data.p_DailyPackagePopupInfo;

        List<fcDataInfoCashShop> shopList = new List<fcDataInfoCashShop>()
        {
            fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCashShop>(popupInfo._shopDataKey1, fcE_DATAINFO_TYPE.CashShop),
            fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCashShop>(popupInfo._shopDataKey2, fcE_DATAINFO_TYPE.CashShop)
        };

        foreach (fcDataInfoCashShop shopInfo in shopList)
        {
            if (shopInfo._premium == preminum)
            {
                return shopInfo;
            }
        }
        return null;
    }

    #endregion
}

/*
 * Holds one special-package entry, picked from the shared package table by index, together with
 * the two cash-shop records it points to. The caller supplies the sold-out flags and a remaining
 * time. Every value is set once in the constructor and then only read through the properties.
 */
using UnityEngine;

public class fcShopSpecialPackageInfo
{
    bool _normalSoldOut;
    bool _premiumSoldOut;
    ulong _remainTime;

    fcShopSPPackageInfo _data;

    fcDataInfoCashShop _normalData;
    fcDataInfoCashShop _premiumData;


    public fcShopSpecialPackageInfo(int otherDataIndex, bool normalsoldout, bool premiumsoldout, ulong remainTime)
    {
        
        System.Collections.Generic.List<fcShopSPPackageInfo> packageListInfo = fcSingleton<fcDataManager>.Instance._other_data.p_ShopSPPackageInfo;

        // An index past the end of the table returns here. That leaves _data and both records null
        // and the flags false, so readers of p_Data and the record properties must handle null.
        if (otherDataIndex >= packageListInfo.Count)
            return;

        _data = packageListInfo[otherDataIndex];

        // Both records are looked up through the keys stored on the table entry, so they always
        // belong to the same package.
        _normalData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCashShop>(_data._normalkey, fcE_DATAINFO_TYPE.CashShop);
        _premiumData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCashShop>(_data._premiumkey, fcE_DATAINFO_TYPE.CashShop);
        _normalSoldOut = normalsoldout;
        _premiumSoldOut = premiumsoldout;
        _remainTime = remainTime;

    }

    public fcShopSPPackageInfo p_Data
    {
        get { return _data; }
    }


    public fcDataInfoCashShop p_NormalData
    {
        get { return _normalData; }
    }

    public fcDataInfoCashShop p_PremiumData
    {
        get { return _premiumData; }
    }

    

    public bool p_NormalSoldOut
    {
        get { return _normalSoldOut; }
    }

    public bool p_PremiumSoldOut
    {
        get { return _premiumSoldOut; }
    }

    public ulong p_RemainTime
    {
        get { return _remainTime; }
    }

}

/*
 * Reads one hero-break row, a rarity with an item key and an item count, and registers it with
 * fcDataManager through SetHeroBreakItemKey.
 */
using System;
using UnityEngine;


public class fcDatainfoHeroBreak : fcDataInfoBase
{
    public HERO_RARITY_TYPE _heroRarity = HERO_RARITY_TYPE.Count;  //등급

    public int _itemKey = 0;          //해당 키값(아이템키)

    public int _itemValue = 0;         //해당 아이템 개수(정수형)

    public fcDatainfoHeroBreak()
    {

    }

    // 로딩 함수
    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT data_load_result = base.Load(dataSheet);
        if (data_load_result != fcE_DATA_LOAD_RESULT.OK)
            return data_load_result;       

        string str_HeroRarity = string.Empty;
        if (dataSheet.GetData<string>("HeroRarity", ref str_HeroRarity, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        _heroRarity = fcDataType.GetHeroRarityType(str_HeroRarity);  //등급

        // A rarity of Count fails the row before the item columns are read.
        if (_heroRarity == HERO_RARITY_TYPE.Count)
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData<int>("ItemKey", ref _itemKey, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData<int>("ItemValue", ref _itemValue, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        
        // Registration happens only after all three columns were read, so a failed row never
        // reaches the manager.
        fcSingleton<fcDataManager>.Instance.SetHeroBreakItemKey(this);

        return fcE_DATA_LOAD_RESULT.OK;
    }

}

/*
 * Loads the fixed-hero sale row: rarity, sale step, summon key cost increase and hero number, then
 * passes the row to fcDataManager through SetFixedHeroData.
 */
using UnityEngine;

public class fcDataInfoFixedHero : fcDataInfoBase
{
    public int _fixedHeroSaleStep = 0;      // 영웅기사단 전용 영웅 단계 (ex : 2단계)
    public int _costIncreaseValue = 0;      // 소환키 가격 인상값 %단위 (ex : 2 == 2%)

    public HERO_RARITY_TYPE _fixedHeroRarity = HERO_RARITY_TYPE.Count;
    public int _fixedHeroNum = 0;           // 영웅 넘버 (ex : 2 -> Common_맥베스)


    public fcDataInfoFixedHero()
    {

    }

    // 로딩 함수
    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT data_load_result = base.Load(dataSheet);
        if (data_load_result != fcE_DATA_LOAD_RESULT.OK)
            return data_load_result;

        //### Fixed Hero Info       
        string str_FixedHeroRarity = string.Empty;
        // Rarity arrives as text and is converted by fcDataType.GetHeroRarityType; the field keeps
        // its Count default only until that call returns.
        if (dataSheet.GetData<string>("FixedHeroRarity", ref str_FixedHeroRarity, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        _fixedHeroRarity = fcDataType.GetHeroRarityType(str_FixedHeroRarity);


        //### Fixed Hero Info       
        if (dataSheet.GetData<int>("FixedHeroSaleStep", ref _fixedHeroSaleStep, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData<int>("CostIncreaseValue", ref _costIncreaseValue, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData<int>("FixedHeroNum", ref _fixedHeroNum, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;


        // Registration happens only after every column was read, so a row that fails to load never
        // reaches the manager.
        fcSingleton<fcDataManager>.Instance.SetFixedHeroData(this);


        return fcE_DATA_LOAD_RESULT.OK;
    }
}

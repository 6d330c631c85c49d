/*
 * One hero level row for a rarity: the level, the experience needed for the next level and the
 * accumulated total. DoSubAfterLoad hands the row to fcDataManager through SetLevelUpData, so the
 * manager has it only after that stage; it does not call the base version.
 */
using UnityEngine;

public class fcDataInfoHeroLevelUp : fcDataInfoBase
{
    public int _heroLevel = 0;              //동료 레벨
    public int _exp = 0;                    //레벨업에 필요한 경험치
    public int _accExp = 0;                 //갖고 있어야할 필요 총 경험치
    public HERO_RARITY_TYPE _heroRarity = HERO_RARITY_TYPE.Common;

    public fcDataInfoHeroLevelUp()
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
        // Rarity is read as text and converted by fcDataType.GetHeroRarityType; the converted
        // value is stored as returned.
        _heroRarity = fcDataType.GetHeroRarityType(str_HeroRarity);

        if (dataSheet.GetData<int>("HeroLevel", ref _heroLevel, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData<int>("Exp", ref _exp, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData<int>("AccExp", ref _accExp, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        return fcE_DATA_LOAD_RESULT.OK;
    }

    public override bool DoSubAfterLoad()
    {
        fcSingleton<fcDataManager>.Instance.SetLevelUpData(this);
        return true;
    }
}

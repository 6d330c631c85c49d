/*
 * Loads rows from a sheet that mixes many small tables. Each row names its table in a Type column
 * and carries five text parameters, Param1 to Param5, whose meaning belongs to whichever handler
 * takes the row. Load reads the base columns, the type and all five params. It then hands the
 * filled row to the single _other_data method chosen by its type and returns that method's result,
 * so the handler can accept or reject the row. A type with no branch, or Type text that did not
 * parse, leaves the row unregistered but still returns OK.
 */
using UnityEngine;
using System;

/// <summary>
/// 각종 데이타 시트들을 모아놓은 경우 이 데이터 정보 형태 사용
/// </summary>
public class fcDataInfoOtherDataList : fcDataInfoBase 
{
    /// <summary>
    /// Count is the no-type value: it stays here when the Type text fails to parse, and no dispatch
    /// branch below tests for it.
    /// </summary>
    public fcE_Other_Data_List_Type _type = fcE_Other_Data_List_Type.Count;

    /// <summary>
    /// The row keeps all five params as text; turning them into keys or numbers is left to the
    /// handler chosen by _type.
    /// </summary>
    public string _param1 = string.Empty;
    public string _param2 = string.Empty;
    public string _param3 = string.Empty;
    public string _param4 = string.Empty;
    public string _param5 = string.Empty;

    public fcDataInfoOtherDataList()
    { }

    /// <summary>
    /// Each column read stops the load with FAIL at the first missing column, so a row is never
    /// dispatched half filled; base.Load must return OK before any of this runs.
    /// </summary>
    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT result = base.Load(dataSheet);
        if (result != fcE_DATA_LOAD_RESULT.OK)
        {
            return result;
        }


        // Type is read as text and matched against the enum member names below.
        string type_text = string.Empty;
        if (!dataSheet.GetData("Type", ref type_text))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }
        // A parse failure is caught and ignored, so an unknown Type does not fail the load. _type
        // keeps Count, the params are still read, and the row reaches the final return OK without
        // going to any handler.
        try
        {
            // Enum.Parse without the ignore-case flag matches names case-sensitively, so
            // lower-case text such as stagefeature would not match StageFeature.
            _type = (fcE_Other_Data_List_Type)Enum.Parse(typeof(fcE_Other_Data_List_Type), type_text);
        }
        catch
        {

        }

        // Every param column is required for every type, so a sheet lacking any of Param1 to
        // Param5 fails every row that gets this far, whatever handler its type would use.
        if (!dataSheet.GetData("Param1", ref _param1))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        if (!dataSheet.GetData("Param2", ref _param2))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        if (!dataSheet.GetData("Param3", ref _param3))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        if (!dataSheet.GetData("Param4", ref _param4))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        if (!dataSheet.GetData("Param5", ref _param5))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        // Dispatch is a chain tested top to bottom, and the first match returns. Each handler
        // receives this fully loaded instance, and its result becomes Load's result. A new table
        // type needs its own branch here; without one, its rows load as OK and no registry keeps
        // them.
        if (_type == fcE_Other_Data_List_Type.RegionRewardGoalPoint)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddRegionRewardGoalPoint(this);             
        }
        else if (_type == fcE_Other_Data_List_Type.RegionRewardNum)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddRegionRewardNum(this);
        }
        else if (_type ==  fcE_Other_Data_List_Type.OpenContentLevel)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddOpenContentLevel(this); 
        }
        else if (_type == fcE_Other_Data_List_Type.StaminaRecoveryTime)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddStaminaRecoveryTime(this); 
        }
        else if (_type == fcE_Other_Data_List_Type.StaminaContentUseNumber)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddStaminaContentUseNumber(this); 
        }
        else if (_type == fcE_Other_Data_List_Type.Outpost_StageKey)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddOutpostStageKey(this);
        }
        else if( _type== fcE_Other_Data_List_Type.HeroLevelLimit )
        {
            // HeroLevelLimit rows are registered by AddHeroLimitLevelByGrade. Handler names below
            // don't always repeat the type name, so find a type's handler by its branch here
            // rather than by searching for the type name.
            return fcSingleton<fcDataManager>.Instance._other_data.AddHeroLimitLevelByGrade(this);
        }
        else if( _type==fcE_Other_Data_List_Type.PlayerActionExp_CharLevelUp )
        {
            // The three PlayerActionExp types each go to their own AddPlayerExpBy handler, matched
            // one to one in the order they appear here.
            return fcSingleton<fcDataManager>.Instance._other_data.AddPlayerExpByHeroLevelUp(this);
        }
        else if( _type==fcE_Other_Data_List_Type.PlayerActionExp_CharUpgrade )
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddPlayerExpByHeroUpgrade(this);
        }
        else if( _type==fcE_Other_Data_List_Type.PlayerActionExp_SkillLevelUp )
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddPlayerExpByHeroSkillUp(this);
        }
        else if (_type == fcE_Other_Data_List_Type.HeroSkillLevelLimit)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddHeroSkillLevelLimit(this);
        }
        else if (_type == fcE_Other_Data_List_Type.Arena_JoinTime)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddArenaJoinTime(this);
        }
        else if (_type == fcE_Other_Data_List_Type.Arena_PlayReward)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddArenaPlayReward(this);
        }
        else if (_type == fcE_Other_Data_List_Type.WorldBossBerserk)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddWorldBossBerserk(this);
        }
        else if (_type == fcE_Other_Data_List_Type.LinkMovingSpeed)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddLinkMovingSpeed(this);
        }
        else if (_type == fcE_Other_Data_List_Type.PreGame_BattleStep)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddPreGame_BattleStep(this);
        }
        else if (_type == fcE_Other_Data_List_Type.AdventureCondition)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddAdventureCondition(this);
        }
        else if (_type == fcE_Other_Data_List_Type.GuildCondition)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddGuildCondition(this);
        }
        else if (_type == fcE_Other_Data_List_Type.GuildActivityPoint)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddGuildActivityPoint(this);
        }
        else if (_type == fcE_Other_Data_List_Type.HeroScore_Coef_Rarity)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddHeroScoreCoefRarity(this);
        }
        else if (_type == fcE_Other_Data_List_Type.HeroScore_Coef_Grade)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddHeroScoreCoefGrade(this);
        }
        else if (_type == fcE_Other_Data_List_Type.HeroScore_Coef_Stat)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddHeroScoreCoefStat(this);
        }
        else if (_type == fcE_Other_Data_List_Type.StageFeature)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddStageFeature(this);
        }
        else if (_type == fcE_Other_Data_List_Type.MinimapEvent)
        {
            // MinimapEvent rows are handed to AddAdvertisementRewardData, another case where the
            // handler name and the type name differ.
            return fcSingleton<fcDataManager>.Instance._other_data.AddAdvertisementRewardData(this);
        }
        else if (_type == fcE_Other_Data_List_Type.CostumeCondition)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddCostumeConditionData(this);
        }
        else if (_type == fcE_Other_Data_List_Type.CostumeEquip)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddCostumeEquipRarityValue(this);
        }
        else if (_type == fcE_Other_Data_List_Type.UIListEffect_Hero)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddUIListEffect_Hero(this);
        }
        else if (_type == fcE_Other_Data_List_Type.UIListEffect_Equipment)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddUIListEffect_Equipment(this);
        }
        else if (_type == fcE_Other_Data_List_Type.UIListEffect_Jewel)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddUIListEffect_Jewel(this);
        }
        else if (_type == fcE_Other_Data_List_Type.GameTip)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddGameTip(this);
        }
        else if (_type == fcE_Other_Data_List_Type.Shop_GrowthPackage)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddShopGrowthPackage(this);
        }
        else if (_type == fcE_Other_Data_List_Type.Shop_SPPackage)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddShopSPPackage(this);
        }
        else if (_type == fcE_Other_Data_List_Type.Equipment_StatChange)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddEquipment_StatChange(this);
        }
        else if (_type == fcE_Other_Data_List_Type.GrowthGuide)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddGrowthGuide(this);
        }
        else if (_type == fcE_Other_Data_List_Type.ArenaLeagueRank)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddArenaLeagueRank(this);
        }
        else if (_type == fcE_Other_Data_List_Type.StarGate)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddStarGate(this);
        }
        else if (_type == fcE_Other_Data_List_Type.JewelShop)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddJewelShop(this);
        }
        else if (_type == fcE_Other_Data_List_Type.AdventureResImg)
        {
            // AdventureResImg rows go to AddAdventureResData.
            return fcSingleton<fcDataManager>.Instance._other_data.AddAdventureResData(this);
        }
        else if (_type == fcE_Other_Data_List_Type.HeroMentSound)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddHeroMentSound(this);
        }
        else if (_type == fcE_Other_Data_List_Type.NpcMentSound)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddNpcMentSound(this);
        }
        else if (_type == fcE_Other_Data_List_Type.RegionBossBerserk)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddRegionBossBerserk(this);
        }
        else if (_type == fcE_Other_Data_List_Type.Chat_Restriction)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddChatRestriction(this);
        }
        else if(_type == fcE_Other_Data_List_Type.DailyPackagePopUp)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddDailyPackagePopup(this);
        }
        else if(_type == fcE_Other_Data_List_Type.RegionBossFindKey)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddRegionBossFindKey(this);
        }
        else if(_type == fcE_Other_Data_List_Type.RecommendReward)
        {
            // SetRecommendReward is the only Set-named handler in this chain; every other branch
            // calls an Add method.
            return fcSingleton<fcDataManager>.Instance._other_data.SetRecommendReward(this);
        }
        else if( _type == fcE_Other_Data_List_Type.KaKaoFriendReward)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddKaKaoFriendReward(this);
        }
        else if (_type == fcE_Other_Data_List_Type.PlayerBuffTimeKey)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddPlayerBuffTimeKey(this);
        }
        else if (_type == fcE_Other_Data_List_Type.TimeLeapCondition)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddTimeLeapCondition(this);
        }
        else if (_type == fcE_Other_Data_List_Type.TrainingBot)
        {
            // TrainingBot rows are registered by AddTrainingGrade.
            return fcSingleton<fcDataManager>.Instance._other_data.AddTrainingGrade(this);
        }
        else if (_type == fcE_Other_Data_List_Type.TrainingTimer)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddTrainingTimer(this);
        }
        else if (_type == fcE_Other_Data_List_Type.TimeLeapUseValue)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddTimeLeapUseValue(this);
        }
        else if (_type == fcE_Other_Data_List_Type.GuildBattleMatchScore)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddGuildBattleMatchScoreValue(this);
        }
        else if (_type == fcE_Other_Data_List_Type.GuildBattleTimeCondition)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddGuildBattleTimeCondition(this);
        }
        else if (_type == fcE_Other_Data_List_Type.HeroRarityCost)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddHeroRarityCost(this);
        }
        else if (_type == fcE_Other_Data_List_Type.GuildBattleScore)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddGuildBattleScore(this);
        }
        else if(_type == fcE_Other_Data_List_Type.GuildBattleReward)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddGuildBattleReward(this);
        }
        else if (_type == fcE_Other_Data_List_Type.ContinentMaxStage)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddContinentMaxStage(this);
        }
        else if (_type == fcE_Other_Data_List_Type.ContinentSequenceNumber)
        {
            return fcSingleton<fcDataManager>.Instance._other_data.AddContinentSequenceNumber(this);
        }

        // Reached only when _type matched no branch, including the Count left by a failed parse;
        // the row then counts as loaded even though no registry holds it.
        return fcE_DATA_LOAD_RESULT.OK;
    }
}

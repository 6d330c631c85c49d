/*
 * Converts text values read from data sheets into game enums, and loads outpost rows. Most
 * fcDataType helpers share one pattern: a case-insensitive Enum.Parse whose exception is swallowed
 * and replaced by a fallback member, usually Count, sometimes None or Normal. Callers therefore
 * test for that fallback instead of catching exceptions. GetHeroStatType, GetUnitSize and the
 * arena rank conversion use hand-written mappings instead. fcDataInfoOutpost reads one outpost row
 * through fcDataSheet after its base class Load succeeds, then hands the filled object to
 * fcDataManager.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Rendering;
using UnityEngine.U2D;
using UnityEngine.UI;

public class fcE_DATA_CONST
{
}

/// <summary>
/// Stateless helpers: every member is static, and only ConvertRealRankToLeagueRank reads shared
/// state, the fcDataManager singleton.
/// </summary>
public static class fcDataType
{

    #region GameService
    /// <summary>
    /// With ignoreCase true, "global" parses the same as "GLOBAL". Null, empty, whitespace or
    /// unknown names throw, and the catch turns that into Count. A numeric string such as "7"
    /// parses to that value even when no member has it, and a comma list combines values, so the
    /// result is not always a defined member. The same holds for each try/catch parser below.
    /// </summary>
    public static fcE_SERVICE_TYPE GetServiceType ( string serviceType )
    {
        try
        {
            return (fcE_SERVICE_TYPE)System.Enum.Parse ( typeof (fcE_SERVICE_TYPE), serviceType, true );
        }
        catch
        {
            return fcE_SERVICE_TYPE.Count;
        }
    }

    /// <summary>
    /// Same pattern, but a failed parse gives None here rather than Count.
    /// </summary>
    public static SKILL_START_POSITION GetSkillStartPosition ( string strType )
    {
        try
        {
            return (SKILL_START_POSITION)System.Enum.Parse ( typeof (SKILL_START_POSITION), strType, true );
        }
        catch
        {
            return SKILL_START_POSITION.None;
        }
    }


    /// <summary>
    /// This parser and the skill, abnormal and target parsers through GetSkillTargetType fall back
    /// to None. A failed parse therefore cannot be told apart from a sheet that literally says
    /// None.
    /// </summary>
    public static fcE_SKILL_TYPE GetSkillType ( string strType )
    {
        try
        {
            return (fcE_SKILL_TYPE)System.Enum.Parse ( typeof (fcE_SKILL_TYPE), strType, true );
        }
        catch
        {
            return fcE_SKILL_TYPE.None;
        }
    }


    public static fcE_SKILL_PASSIVE_TYPE GetSkillPassiveType ( string strType )
    {
        try
        {
            return (fcE_SKILL_PASSIVE_TYPE)System.Enum.Parse ( typeof (fcE_SKILL_PASSIVE_TYPE), strType, true );
        }
        catch
        {
            return fcE_SKILL_PASSIVE_TYPE.None;
        }
    }


    public static fcE_SKILL_DAMAGE_TYPE GetSkillDamageType ( string strType )
    {
        try
        {
            return (fcE_SKILL_DAMAGE_TYPE)System.Enum.Parse ( typeof (fcE_SKILL_DAMAGE_TYPE), strType, true );
        }
        catch
        {
            return fcE_SKILL_DAMAGE_TYPE.None;
        }
    }


    public static fcE_ABNORMAL_TYPE GetAbnormalType ( string strType )
    {
        try
        {
            return (fcE_ABNORMAL_TYPE)System.Enum.Parse ( typeof (fcE_ABNORMAL_TYPE), strType, true );
        }
        catch
        {
            return fcE_ABNORMAL_TYPE.None;
        }
    }


    public static fcE_SKILL_FIRST_TARGET GetSkillFirstTarget ( string strType )
    {
        try
        {
            return (fcE_SKILL_FIRST_TARGET)System.Enum.Parse ( typeof (fcE_SKILL_FIRST_TARGET), strType, true );
        }
        catch
        {
            return fcE_SKILL_FIRST_TARGET.None;
        }
    }


    public static fcE_SKILL_SECOND_TARGET GetSkillSecondTarget ( string strType )
    {
        try
        {
            return (fcE_SKILL_SECOND_TARGET)System.Enum.Parse ( typeof (fcE_SKILL_SECOND_TARGET), strType, true );
        }
        catch
        {
            return fcE_SKILL_SECOND_TARGET.None;
        }
    }


    public static SKILL_MANUAL_TYPE GetSkillManualType ( string strType )
    {
        try
        {
            return (SKILL_MANUAL_TYPE)System.Enum.Parse ( typeof (SKILL_MANUAL_TYPE), strType, true );
        }
        catch
        {
            return SKILL_MANUAL_TYPE.None;
        }
    }


    public static SECOND_ABNORMAL_TARGET GetSecondAbnormalTargetType ( string strType )
    {
        try
        {
            return (SECOND_ABNORMAL_TARGET)System.Enum.Parse ( typeof (SECOND_ABNORMAL_TARGET), strType, true );
        }
        catch
        {
            return SECOND_ABNORMAL_TARGET.None;
        }
    }


    public static SKILL_TARGET_TYPE GetSkillTargetType ( string strType )
    {
        try
        {
            return (SKILL_TARGET_TYPE)System.Enum.Parse ( typeof (SKILL_TARGET_TYPE), strType, true );
        }
        catch
        {
            return SKILL_TARGET_TYPE.None;
        }
    }

    /// <summary>
    /// Failure gives Count, which GetUnitSize then turns into 0.
    /// </summary>
    public static fcE_UNIT_SIZE_TYPE GetUnitSizeType ( string strType )
    {
        try
        {
            return (fcE_UNIT_SIZE_TYPE)System.Enum.Parse ( typeof (fcE_UNIT_SIZE_TYPE), strType, true );
        }
        catch
        {
            return fcE_UNIT_SIZE_TYPE.Count;
        }
    }

    /// <summary>
    /// Maps a size member to its scale factor; for example, Size15 gives 1.5 and Size07 gives 0.7.
    /// Count, and any member without a case, give 0f.
    /// </summary>
    public static float GetUnitSize ( fcE_UNIT_SIZE_TYPE unit_size )
    {
        switch ( unit_size )
        {
            case fcE_UNIT_SIZE_TYPE.Size05:
                return 0.5f;
            case fcE_UNIT_SIZE_TYPE.Size07:
                return 0.7f;
            case fcE_UNIT_SIZE_TYPE.Size09:
                return 0.9f;
            case fcE_UNIT_SIZE_TYPE.Size10:
                return 1.0f;
            case fcE_UNIT_SIZE_TYPE.Size12:
                return 1.2f;
            case fcE_UNIT_SIZE_TYPE.Size15:
                return 1.5f;
            case fcE_UNIT_SIZE_TYPE.Size20:
                return 2.0f;
            case fcE_UNIT_SIZE_TYPE.Size25:
                return 2.5f;
            case fcE_UNIT_SIZE_TYPE.Size30:
                return 3.0f;
            default:
                return 0f;
        }
    }


    public static fcE_CHARACTER_STAT_TYPE GetCharacterStatType ( string strType )
    {
        try
        {
            return (fcE_CHARACTER_STAT_TYPE)System.Enum.Parse ( typeof (fcE_CHARACTER_STAT_TYPE), strType, true );
        }
        catch
        {
            return fcE_CHARACTER_STAT_TYPE.None;
        }
    }

    /// <summary>
    /// From here on most parsers fall back to Count. GetStageType, GetHeroAttackType,
    /// GetCashShowType, the event dungeon parsers and ConvertCostumeShopType are the exceptions.
    /// </summary>
    public static fcE_HERO_CLASS GetHeroClass ( string type )
    {
        try
        {
            return (fcE_HERO_CLASS)System.Enum.Parse ( typeof (fcE_HERO_CLASS), type, true );
        }
        catch
        {
            return fcE_HERO_CLASS.Count;
        }
    }

    public static MOVE_TYPE GetMoveType ( string strType )
    {
        try
        {
            return (MOVE_TYPE)System.Enum.Parse ( typeof (MOVE_TYPE), strType, true );
        }
        catch
        {
            return MOVE_TYPE.Count;
        }
    }

    public static fcE_ITEM_TYPE GetItemType ( string strType )
    {
        try
        {
            return (fcE_ITEM_TYPE)System.Enum.Parse ( typeof (fcE_ITEM_TYPE), strType, true );
        }
        catch
        {
            return fcE_ITEM_TYPE.Count;
        }
    }
    public static fcE_ITEM_SUB_TYPE GetItemSubType ( string strType )
    {
        try
        {
            return (fcE_ITEM_SUB_TYPE)System.Enum.Parse ( typeof (fcE_ITEM_SUB_TYPE), strType, true );
        }
        catch
        {
            return fcE_ITEM_SUB_TYPE.Count;
        }
    }

    public static EQUIPMENT_TYPE GetEquipmentType ( string strType )
    {
        try
        {
            return (EQUIPMENT_TYPE)System.Enum.Parse ( typeof (EQUIPMENT_TYPE), strType, true );
        }
        catch
        {
            return EQUIPMENT_TYPE.Count;
        }
    }

    public static EquipmentStatType GetEquipmentStatType ( string strType )
    {
        try
        {
            return (EquipmentStatType)System.Enum.Parse ( typeof (EquipmentStatType), strType, true );
        }
        catch
        {
            return EquipmentStatType.Count;
        }
    }
    public static HERO_GRADE_TYPE GetHeroGradeType ( string strType )
    {
        try
        {
            return (HERO_GRADE_TYPE)System.Enum.Parse ( typeof (HERO_GRADE_TYPE), strType, true );
        }
        catch
        {
            return HERO_GRADE_TYPE.Count;
        }
    }

    public static ITEM_GRADE_TYPE GetItemGradeType ( string strType )
    {
        try
        {
            return (ITEM_GRADE_TYPE)System.Enum.Parse ( typeof (ITEM_GRADE_TYPE), strType, true );
        }
        catch
        {
            return ITEM_GRADE_TYPE.Count;
        }
    }
    public static fcE_REWARD_TYPE GetRewardType ( string strType )
    {
        try
        {
            return (fcE_REWARD_TYPE)System.Enum.Parse ( typeof (fcE_REWARD_TYPE), strType, true );
        }
        catch
        {
            return fcE_REWARD_TYPE.Count;
        }
    }

    /// <summary>
    /// Unlike its neighbours, failure yields Normal, a usable stage type, so an unrecognized value
    /// is indistinguishable from a sheet that says Normal.
    /// </summary>
    public static StageType GetStageType ( string type )
    {
        try
        {
            return (StageType)System.Enum.Parse ( typeof (StageType), type, true );
        }
        catch
        {
            return StageType.Normal;
        }
    }
    public static WorldBossRankType GetWorldBossRankType ( string strType )
    {
        try
        {
            return (WorldBossRankType)System.Enum.Parse ( typeof (WorldBossRankType), strType, true );
        }
        catch
        {
            return WorldBossRankType.Count;
        }
    }

    public static NotoriousBossRankType GetNotoriousBossRankType ( string strType )
    {
        try
        {
            return (NotoriousBossRankType)System.Enum.Parse ( typeof (NotoriousBossRankType), strType, true );
        }
        catch
        {
            return NotoriousBossRankType.Count;
        }
    }

    /// <summary>
    /// Falls back to None rather than Count.
    /// </summary>
    public static HERO_ATTACK_TYPE GetHeroAttackType ( string strType )
    {
        try
        {
            return (HERO_ATTACK_TYPE)System.Enum.Parse ( typeof (HERO_ATTACK_TYPE), strType, true );
        }
        catch
        {
            return HERO_ATTACK_TYPE.None;
        }
    }
    public static HERO_RARITY_TYPE GetHeroRarityType ( string strType )
    {
        try
        {
            return (HERO_RARITY_TYPE)System.Enum.Parse ( typeof (HERO_RARITY_TYPE), strType, true );
        }
        catch
        {
            return HERO_RARITY_TYPE.Count;
        }
    }
    public static ITEM_RARITY_TYPE GetItemRarityType ( string strType )
    {
        try
        {
            return (ITEM_RARITY_TYPE)System.Enum.Parse ( typeof (ITEM_RARITY_TYPE), strType, true );
        }
        catch
        {
            return ITEM_RARITY_TYPE.Count;
        }
    }
    public static MonsterType GetMonsterType ( string type )
    {
        try
        {
            return (MonsterType)System.Enum.Parse ( typeof (MonsterType), type, true );
        }
        catch
        {
            return MonsterType.Count;
        }
    }

    public static CostumeType GetCostumeType ( string type )
    {
        try
        {
            return (CostumeType)System.Enum.Parse ( typeof (CostumeType), type, true );
        }
        catch
        {
            return CostumeType.Count;
        }
    }

    /// <summary>
    /// Quest type, quest condition and region quest condition all fall back to Count, so each
    /// caller must check for Count separately.
    /// </summary>
    public static QuestType GetQuestType ( string type )
    {
        try
        {
            return (QuestType)System.Enum.Parse ( typeof (QuestType), type, true );
        }
        catch
        {
            return QuestType.Count;
        }
    }
    public static QuestCondition GetQuestCondition ( string type )
    {
        try
        {
            return (QuestCondition)System.Enum.Parse ( typeof (QuestCondition), type, true );
        }
        catch
        {
            return QuestCondition.Count;
        }
    }
    public static RegionQuestConditon GetRegionQuestCondition ( string type )
    {
        try
        {
            return (RegionQuestConditon)System.Enum.Parse ( typeof (RegionQuestConditon), type, true );
        }
        catch
        {
            return RegionQuestConditon.Count;
        }
    }
    public static ShortcutContent GetShortcutContent ( string type )
    {
        try
        {
            return (ShortcutContent)System.Enum.Parse ( typeof (ShortcutContent), type, true );
        }
        catch
        {
            return ShortcutContent.Count;
        }
    }

    public static BookType GetBookType ( string type )
    {
        try
        {
            return (BookType)System.Enum.Parse ( typeof (BookType), type, true );
        }
        catch
        {
            return BookType.Count;
        }
    }

    public static Shop_Category GetShopCategory ( string type )
    {
        try
        {
            return (Shop_Category)System.Enum.Parse ( typeof (Shop_Category), type, true );
        }
        catch
        {
            return Shop_Category.Count;
        }
    }
    public static fcE_NpcMentType GetNpcMentType ( string type )
    {
        try
        {
            return (fcE_NpcMentType)System.Enum.Parse ( typeof (fcE_NpcMentType), type, true );
        }
        catch
        {
            return fcE_NpcMentType.Count;
        }
    }
    public static fcE_CashProductType GetCashProductType ( string type )
    {
        try
        {
            return (fcE_CashProductType)System.Enum.Parse ( typeof (fcE_CashProductType), type, true );
        }
        catch
        {
            return fcE_CashProductType.Count;
        }
    }
    /// <summary>
    /// Falls back to Normal, so an unknown value reads the same as a sheet that says Normal.
    /// </summary>
    public static fcE_CashShowType GetCashShowType ( string type )
    {
        try
        {
            return (fcE_CashShowType)System.Enum.Parse ( typeof (fcE_CashShowType), type, true );
        }
        catch
        {
            return fcE_CashShowType.Normal;
        }
    }

    /// <summary>
    /// Reports success through the bool and the value through out. Enum.IsDefined with a string
    /// matches member names exactly and case-sensitively, so "count" or a numeric string such as
    /// "2" returns false, even though the later Parse ignores case. On failure, result is the
    /// member named Count, so T must declare Count or the else branch throws. A non-enum T or a
    /// null typeName throws from IsDefined, and that exception is not caught here.
    /// </summary>
    public static bool GetGameDataTypeConver<T> ( string typeName, out T result )
    {
        if ( System.Enum.IsDefined ( typeof ( T ), typeName ) )
        {
            result = (T)System.Enum.Parse ( typeof ( T ), typeName, true );
            return true;
        }
        else
        {
            result = (T)System.Enum.Parse ( typeof ( T ), "Count", true );
            return false;
        }
    }

    /// <summary>
    /// Uses exact, case-sensitive comparisons against sheet spellings, some of which differ from
    /// the member names: "HP" gives MaxHp, "CriticalRate" gives Critical and "RecoveryRate" gives
    /// Recovery. Null, or any other spelling such as "hp", falls through to Count.
    /// </summary>
    public static HERO_STAT_TYPE GetHeroStatType ( string type )
    {
        if ( type == "Attack" )
            return HERO_STAT_TYPE.Attack;
        else if ( type == "MagicAttack" )
            return HERO_STAT_TYPE.MagicAttack;
        else if ( type == "Defense" )
            return HERO_STAT_TYPE.Defense;
        else if ( type == "ResMagic" )
            return HERO_STAT_TYPE.ResMagic;
        else if ( type == "HP" )
            return HERO_STAT_TYPE.MaxHp;
        else if ( type == "AttackSpeed" )
            return HERO_STAT_TYPE.AttackSpeed;
        else if ( type == "MoveSpeed" )
            return HERO_STAT_TYPE.MoveSpeed;
        else if ( type == "CriticalRate" )
            return HERO_STAT_TYPE.Critical;
        else if ( type == "DodgeRate" )
            return HERO_STAT_TYPE.Dodge;
        else if ( type == "BlockRate" )
            return HERO_STAT_TYPE.Block;
        else if ( type == "CoolDownSpeedRate" )
            return HERO_STAT_TYPE.CoolDownSpeed;
        else if ( type == "ResCCRate" )
            return HERO_STAT_TYPE.ResCC;
        else if ( type == "ResDebuffRate" )
            return HERO_STAT_TYPE.ResDebuff;
        else if ( type == "ResPoison" )
            return HERO_STAT_TYPE.ResPoison;
        else if ( type == "ResFire" )
            return HERO_STAT_TYPE.ResFire;
        else if ( type == "ResIce" )
            return HERO_STAT_TYPE.ResIce;
        else if ( type == "ResLightning" )
            return HERO_STAT_TYPE.ResLightning;
        else if ( type == "RecoveryRate" )
            return HERO_STAT_TYPE.Recovery;

        return HERO_STAT_TYPE.Count;
    }

    /// <summary>
    /// Count on failure, matching the other stage-related parsers except GetStageType.
    /// </summary>
    public static StageFeatureType GetStageFeatureType ( string type )
    {
        try
        {
            return (StageFeatureType)System.Enum.Parse ( typeof (StageFeatureType), type, true );
        }
        catch
        {
            return StageFeatureType.Count;
        }
    }
    #endregion

    #region Jewel Secret Corridor
    /// <summary>
    /// The jewel, star gate and jewel shop parsers in this region all fall back to Count.
    /// </summary>
    public static JewelType GetJewelType ( string type )
    {
        try
        {
            return (JewelType)System.Enum.Parse ( typeof (JewelType), type, true );
        }
        catch
        {
            return JewelType.Count;
        }
    }

    public static JewelSkillStatType GetJewelSkillStatType ( string type )
    {
        try
        {
            return (JewelSkillStatType)System.Enum.Parse ( typeof (JewelSkillStatType), type, true );
        }
        catch
        {
            return JewelSkillStatType.Count;
        }
    }
    public static fcE_StarGateType GetStarGateType ( string type )
    {
        try
        {
            return (fcE_StarGateType)System.Enum.Parse ( typeof (fcE_StarGateType), type, true );
        }
        catch
        {
            return fcE_StarGateType.Count;
        }
    }

    public static fcE_JewelShopType GetJewelShopType ( string type )
    {
        try
        {
            return (fcE_JewelShopType)System.Enum.Parse ( typeof (fcE_JewelShopType), type, true );
        }
        catch
        {
            return fcE_JewelShopType.Count;
        }
    }
    #endregion

    #region Chat Restriction

    /// <summary>
    /// Count on failure.
    /// </summary>
    public static fcE_ChatRestrictionType GetChatRestrictionType ( string type )
    {
        try
        {
            return (fcE_ChatRestrictionType)System.Enum.Parse ( typeof (fcE_ChatRestrictionType), type, true );
        }
        catch
        {
            return fcE_ChatRestrictionType.Count;
        }
    }

    #endregion

    #region EventAll

    /// <summary>
    /// Count on failure.
    /// </summary>
    public static fcE_EventContents GetEventContentsType ( string type )
    {
        try
        {
            return (fcE_EventContents)System.Enum.Parse ( typeof (fcE_EventContents), type, true );
        }
        catch
        {
            return fcE_EventContents.Count;
        }
    }

    #endregion

    #region EventDungeon

    /// <summary>
    /// The three event dungeon parsers fall back to None, not Count.
    /// </summary>
    public static fcE_EventDungeonDeckType GetEventDungeonDeckType ( string type )
    {
        try
        {
            return (fcE_EventDungeonDeckType)System.Enum.Parse ( typeof (fcE_EventDungeonDeckType), type, true );
        }
        catch
        {
            return fcE_EventDungeonDeckType.None;
        }
    }
    public static fcE_EventDungeonDeckTypeValue GetEventDungeonDeckTypeValue ( string value )
    {
        try
        {
            return (fcE_EventDungeonDeckTypeValue)System.Enum.Parse ( typeof (fcE_EventDungeonDeckTypeValue), value, true );
        }
        catch
        {
            return fcE_EventDungeonDeckTypeValue.None;
        }
    }
    public static fcE_EventDungeonRewardCondition GetEventDungeonRewardCondition ( string value )
    {
        try
        {
            return (fcE_EventDungeonRewardCondition)System.Enum.Parse ( typeof (fcE_EventDungeonRewardCondition), value, true );
        }
        catch
        {
            return fcE_EventDungeonRewardCondition.None;
        }
    }

    #endregion


    #region FairyBox
    /// <summary>
    /// Falls back to None.
    /// </summary>
    public static fcE_ComtumeShopBuyType ConvertCostumeShopType ( string value )
    {
        try
        {
            return (fcE_ComtumeShopBuyType)System.Enum.Parse ( typeof (fcE_ComtumeShopBuyType), value, true );
        }
        catch
        {
            return fcE_ComtumeShopBuyType.None;
        }
    }

    #endregion

    #region ArenaLeague
    /// <summary>
    /// Turns a raw arena rank into a league tier, and through ref into the rank left over. It walks
    /// tier values downward from Bronze4 to 0, skipping tiers that have no entry in
    /// dicArenaLeraRank. While rank fits within a tier's limitRank, that tier becomes the result
    /// and the walk goes on. At the first tier whose limit rank exceeds, that limit is subtracted
    /// from rank and the walk stops.
    /// </summary>
    public static fcE_ArenaLeagueRankType ConvertRealRankToLeagueRank ( ref int rank )
    {
        // Zero or negative ranks return Bronze5 and leave rank as it is.
        if ( rank <= 0 )
        {
            return fcE_ArenaLeagueRankType.Bronze5;
        }

        // Bronze5 is only the starting result. The loop begins at Bronze4, so Bronze5's own
        // dictionary entry is never consulted.
        fcE_ArenaLeagueRankType resultType = fcE_ArenaLeagueRankType.Bronze5;

        // Example with Bronze4 at limit 100 and the next lower value at limit 50, and no other
        // entries. Rank 70 fits Bronze4, then exceeds 50, so the method returns Bronze4 with rank
        // 20. Rank 150 exceeds Bronze4 at once, so it returns Bronze5 with rank 50. Rank 30 fits
        // both, so it returns the lower tier with rank 30.
        for ( fcE_ArenaLeagueRankType type = fcE_ArenaLeagueRankType.Bronze4 ; (int)type >= 0 ; type-- )
        {
            if ( fcSingleton<fcDataManager>.Instance._other_data.dicArenaLeraRank.ContainsKey ( type ) )
            {
                int limitRank = fcSingleton<fcDataManager>.Instance._other_data.dicArenaLeraRank[type].limitRank;
                // rank - limitRank <= 0 means rank is no greater than this tier's limit.
                if ( rank - limitRank <= 0 )
                {
                    resultType = type;
                }
                else
                {
                    // rank is rewritten only here, so a rank that fits every listed tier comes
                    // back unchanged.
                    rank = rank - limitRank;
                    break;
                }
            }
        }

        return resultType;
    }
    #endregion

}

/// <summary>
/// One outpost row: week and step, plus the skip step, point, time limit and time point values read
/// from the sheet.
/// </summary>
public class fcDataInfoOutpost : fcDataInfoBase
{
    public int _week;
    public int _step;
    public int stageSkipStep;
    public int stagePoint;
    public int stageTimeLimit;
    public float stageTimePoint;

    /// <summary>
    /// Returns the base result unchanged when base.Load is not OK. Otherwise it reads six columns
    /// and returns FAIL at the first one GetData cannot supply.
    /// </summary>
    public override fcE_DATA_LOAD_RESULT Load ( fcDataSheet dataSheet )
    {
        fcE_DATA_LOAD_RESULT baseRet = base.Load ( dataSheet );
        if ( fcE_DATA_LOAD_RESULT.OK != baseRet )
        {
            return baseRet;
        }

        // Columns are read in this order. When one fails, the fields read before it keep their new
        // values and SetOutpostData is not called.
        if ( !dataSheet.GetData ( "Week" , ref _week ) )
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        if ( !dataSheet.GetData ( "Step" , ref _step ) )
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        if ( !dataSheet.GetData ( "SkipStep" , ref stageSkipStep ) )
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        if ( !dataSheet.GetData ( "StagePoint" , ref stagePoint ) )
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        if ( !dataSheet.GetData ( "StageTimeLimit" , ref stageTimeLimit ) )
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        if ( !dataSheet.GetData ( "StageTimePoint" , ref stageTimePoint ) )
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        // Registration happens only after every column has loaded, so fcDataManager never receives
        // a row that this Load left half-filled.
        fcSingleton<fcDataManager>.Instance.SetOutpostData ( this );

        return fcE_DATA_LOAD_RESULT.OK;
    }

    /// <summary>
    /// No post-load work; always reports success.
    /// </summary>
    public override bool DoSubAfterLoad ()
    {
        return true;
    }

    /// <summary>
    /// Loads the localized Name column into the inherited _name_key and _name. Returns true
    /// whatever Load_Trans_String does, since its result is not checked.
    /// </summary>
    public override bool Load_Trans ( fcDataSheet dataSheet, bool load_text = true )
    {
        Load_Trans_String ( dataSheet , "Name" , ref _name_key , ref _name , load_text );
        return true;
    }


    /// <summary>
    /// No validation: every loaded row is accepted.
    /// </summary>
    public override bool CheckData ()
    {
        return true;
    }
}

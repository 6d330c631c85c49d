/*
 * Holds one reward row: group key, group number, reward type, value, key, extra value, output
 * rarity and group rate. The p_is_ properties sort the reward type into families, such as
 * currency, equipment, jewel, hero and stamina. Load uses those families to decide how to parse
 * the rarity string. DoAfterLoad adds the row to the data manager's reward groups unless its type
 * is the enum's zero value.
 */
using UnityEngine;

public class fcDataInfoReward : fcDataInfoBase
{
    public int _rewardGroupKey = 0;
    public int _groupNum = 0;
    public int _rewardValue = 0;
    public int _rewardKey = 0;
    public int _rewardETC = 0;

    /// <summary>
    /// Count until Load converts the RewardType column. GetRewardType's result is not checked
    /// against Count here.
    /// </summary>
    public fcE_REWARD_TYPE _rewardType = fcE_REWARD_TYPE.Count;
    /// <summary>
    /// Only one of the two rarity fields is set, depending on the reward family. The other keeps
    /// its default value.
    /// </summary>
    public HERO_RARITY_TYPE _heroOutputRarity;
    public ITEM_RARITY_TYPE _itemOutputRarity;
    public float _groupRate = 0;        ///< group rate 값. 그룹 전체는 1(100%). 나눌 수 있는 그룹{ 1, 0.4, 0.3, 0.2, 0.1 } .

    public bool p_is_gold { get { return _rewardType == fcE_REWARD_TYPE.Gold; } }
    public bool p_is_carat { get { return _rewardType == fcE_REWARD_TYPE.Carat; } }
    public bool p_is_honor { get { return _rewardType == fcE_REWARD_TYPE.Honor; } }

    public bool p_is_item { get { return _rewardType == fcE_REWARD_TYPE.Item_Key; } }
    public bool p_is_player_point { get { return _rewardType == fcE_REWARD_TYPE.Player_Point; } }
    public bool p_is_costume { get { return _rewardType == fcE_REWARD_TYPE.Costume_Key; } }
    public bool p_is_player_buff { get { return _rewardType == fcE_REWARD_TYPE.PlayerBuff; } }

    /// <summary>
    /// The equipment family covers both the specific-key type and the All variants for the whole
    /// family and each slot.
    /// </summary>
    public bool p_is_equipment { 
        get {
            return _rewardType == fcE_REWARD_TYPE.Equipment_Key || _rewardType == fcE_REWARD_TYPE.Equipment_All || _rewardType == fcE_REWARD_TYPE.Equipment_Weapon_All || _rewardType == fcE_REWARD_TYPE.Equipment_Armor_All || _rewardType == fcE_REWARD_TYPE.Equipment_Accessory1_All || _rewardType == fcE_REWARD_TYPE.Equipment_Accessory2_All;
        }
    }

    public bool p_is_Jewel
    {
        get
        {
            return _rewardType == fcE_REWARD_TYPE.Jewel_Key || _rewardType == fcE_REWARD_TYPE.Jewel_All || _rewardType == fcE_REWARD_TYPE.Jewel_Emerald_All || _rewardType == fcE_REWARD_TYPE.Jewel_Ruby_All || _rewardType == fcE_REWARD_TYPE.Jewel_Sapphire_All || _rewardType == fcE_REWARD_TYPE.Jewel_Topaz_All;
        }
    }

    public bool p_is_hero
    {
        get
        {
            return _rewardType == fcE_REWARD_TYPE.Hero_Region || _rewardType == fcE_REWARD_TYPE.Hero_Key || _rewardType == fcE_REWARD_TYPE.Hero_All;
        }
    }

    public bool p_is_stamina
    {
        get
        {
            return
            _rewardType == fcE_REWARD_TYPE.Stamina_Arena
            || _rewardType == fcE_REWARD_TYPE.Stamina_Outpost
            || _rewardType == fcE_REWARD_TYPE.Stamina_Adventure
            || _rewardType == fcE_REWARD_TYPE.Stamina_Normal
            || _rewardType == fcE_REWARD_TYPE.Stamina_NotoriousBoss
            || _rewardType == fcE_REWARD_TYPE.Stamina_WorldBoss;
        }
    }

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT ret = base.Load(dataSheet);
        if (ret != fcE_DATA_LOAD_RESULT.OK)
            return ret;

        string str = string.Empty;

        if (dataSheet.GetData<int>("RewardGroupKey", ref _rewardGroupKey, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("GroupNum", ref _groupNum, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<string>("RewardType", ref str, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        _rewardType = fcDataType.GetRewardType(str);

        if (dataSheet.GetData<int>("RewardValue", ref _rewardValue, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("RewardKey", ref _rewardKey, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        // The OutputRarity text stays in str while RewardETC is read, because that read writes to
        // _rewardETC. Parsing is deferred until after it and relies on _rewardType already being
        // set.
        if (dataSheet.GetData<string>("OutputRarity", ref str, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("RewardETC", ref _rewardETC, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        // The equipment and jewel families are tested first. Their types do not overlap with the
        // hero family, so the branch order does not change which one matches.
        if (p_is_equipment || p_is_Jewel)
        {
            // An empty rarity column leaves the rarity at its default value instead of failing.
            if (0 < str.Length)
            {
                try
                {
                    // Enum.Parse ignores case and throws ArgumentException for a name it cannot
                    // match, which turns into FAIL.
                    _itemOutputRarity = (ITEM_RARITY_TYPE)System.Enum.Parse(typeof(ITEM_RARITY_TYPE), str, true);
                }
                catch (System.ArgumentException)
                {
                    return fcE_DATA_LOAD_RESULT.FAIL;
                }
            }
        }
        else if (p_is_hero == true)
        {
            if (0 < str.Length)
            {
                try
                {
                    // Hero rarity follows the same rule: case is ignored, and an unmatched name
                    // fails the row.
                    _heroOutputRarity = (HERO_RARITY_TYPE)System.Enum.Parse(typeof(HERO_RARITY_TYPE), str, true);
                }
                catch (System.ArgumentException)
                {
                    return fcE_DATA_LOAD_RESULT.FAIL;
                }
            }
        }

        // GroupRate is read last, so a failed rarity parse returns before this column is read.
        if (dataSheet.GetData<float>("GroupRate", ref _groupRate, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        return fcE_DATA_LOAD_RESULT.OK;
    }

    /// <summary>
    /// 테이블에서 보상 그룹 키를 생성한다.
    /// </summary>
    public override bool DoAfterLoad()
    {
        // The base step runs before registration.
        base.DoAfterLoad();

        // default gives the enum's zero value. Rows of that type load OK but are not added to any
        // reward group.
        if (_rewardType != default(fcE_REWARD_TYPE))
            fcSingleton<fcDataManager>.Instance.SetRewardGroupData(this);

        return true;
    }

    public override bool CheckData()
    {
        return base.CheckData();
    }
}

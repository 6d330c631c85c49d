/*
 * Describes a notorious boss: the stage it appears in, its monster, two image names, gold and
 * carat rewards, and a translated description. Load reads the plain columns and Load_Trans fills
 * the description. CheckData confirms that the monster exists and has the NotoriousBoss type, and
 * that the stage exists.
 */
using UnityEngine;

public class fcDataInfoNotoriousBossData : fcDataInfoBase
{
    public int _stage_key;
    public int _monster_key;
    /// <summary>
    /// Filled only by Load_Trans, so Load leaves it empty.
    /// </summary>
    public string _boss_desc = string.Empty;
    public string _boss_image = string.Empty;
    public string _boss_image_enter = string.Empty;
    public int _reward_gold;
    public int _reward_carat;

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT ret = base.Load(dataSheet);
        if (ret != fcE_DATA_LOAD_RESULT.OK)
            return ret;

        if (!dataSheet.GetData<int>("StageKey", ref this._stage_key)) return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<int>("MonsterKey", ref this._monster_key)) return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<string>("ResImg", ref this._boss_image)) return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<string>("ResImg_enter", ref this._boss_image_enter)) return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<int>("Reward_Gold", ref this._reward_gold)) return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<int>("Reward_Carat", ref this._reward_carat)) return fcE_DATA_LOAD_RESULT.FAIL;

        return fcE_DATA_LOAD_RESULT.OK;
    }

    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        // The description key is kept in a local and dropped, so only the translated text is
        // stored.
        string boss_desc_key = string.Empty;
        base.Load_Trans_String(dataSheet, "Boss_Desc", ref boss_desc_key, ref this._boss_desc, load_text);

        return true;
    }

    public override bool CheckData()
    {
        // Checks run on the monster first, then the stage. The first failure is logged with the
        // offending key and returns false.
        fcDataInfoMonster now_monster_info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMonster>(this._monster_key, fcE_DATAINFO_TYPE.Monster);
        if (now_monster_info == null)
        {
            base.PrintError("Not found fcDataInfoMonster - " + this._monster_key.ToString(), true);
            return false;
        }
        else if (now_monster_info._monsterType != MonsterType.NotoriousBoss)
        {
            base.PrintError("fcDataInfoMonster monsterType is not NotoriousBoss - " + this._monster_key.ToString(), true);
            return false;
        }

        fcDataInfoStage stage_info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>(this._stage_key, fcE_DATAINFO_TYPE.Stage);
        if (stage_info == null)
        {
            base.PrintError("Not found fcDataInfoStage - " + this._stage_key.ToString(), true);
            return false;
        }

        return true;
    }
}

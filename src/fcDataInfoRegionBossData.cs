/*
 * Holds one region boss row: continent, region, recommended stage, monster, group key, and image
 * and icon names. Load reads these columns after the base load and returns FAIL at the first one
 * that is missing. Load_Trans fills the boss description. CheckData cross-checks the row against
 * the monster and stage tables held by the data manager, so those tables must already be loaded
 * for the check to pass.
 */
using UnityEngine;

// fcDataInfoRegionBossData
public class fcDataInfoRegionBossData : fcDataInfoBase
{
    public int _stage_key = 0;              ///< 추천 스테이지
    public int _region = 0;                 ///< 지역 키
    public int _continent = 0;              ///< 대륙
    public int _monster_key = 0;            ///< 몬스터 키
    public int _group_key = 0;                //< 그룹키

    /// <summary>
    /// The description key and text are filled by Load_Trans, not by Load.
    /// </summary>
    public string _boss_desc_key = string.Empty;    ///< 보스 설명
    public string _boss_desc = string.Empty;        ///< 보스 설명
    public string _boss_image = string.Empty;       ///< 보스 이미지
    public string _boss_icon = string.Empty;        ///< 보스 아이콘

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT ret = base.Load(dataSheet);
        if (ret != fcE_DATA_LOAD_RESULT.OK)
            return ret;

        if (dataSheet.GetData<int>("ContinentGroupKey", ref _continent, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("RegionKey", ref _region, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("StageKey", ref _stage_key, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("MonsterKey", ref _monster_key, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<string>("ResImg", ref _boss_image, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<string>("ResIcon", ref _boss_icon, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("GroupKey", ref _group_key, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        return fcE_DATA_LOAD_RESULT.OK;
    }

    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        Load_Trans_String(dataSheet, "Boss_Desc", ref _boss_desc_key, ref _boss_desc, load_text);
    
        return true;
    }

    public override bool CheckData()
    {
        // The monster is looked up by key in the Monster table, and a missing entry comes back as
        // null.
        fcDataInfoMonster monsterInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMonster>(_monster_key, fcE_DATAINFO_TYPE.Monster);
        if (monsterInfo == null)
        {
            PrintError("Not found fcDataInfoMonster - " + _monster_key, true);
            return false;
        }
        // A monster that exists but is not of type RegionBoss also rejects the row.
        if (monsterInfo._monsterType != MonsterType.RegionBoss)
        {
            PrintError("fcDataInfoMonster monsterType is not RegionBoss - " + _monster_key, true);
            return false;
        }
        
        // The recommended stage only has to exist; none of its fields are checked.
        fcDataInfoStage stageInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>(_stage_key, fcE_DATAINFO_TYPE.Stage);
        if (stageInfo == null)
        {
            PrintError("Not found fcDataInfoStage - " + _stage_key, true);
            return false;
        }

        return true;
    }
}

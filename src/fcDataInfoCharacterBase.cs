/*
 * Holds the table-driven definition shared by characters: class, rarity, movement and damage type,
 * prefab and scale values, icon, skill keys and status immunities. Load reads one sheet row column
 * by column and stops at the first column it cannot read. DoSubAfterLoad later turns the stored
 * skill keys and rarity into references held by the data manager, so the skill table must be
 * loaded before it runs. The skill lookup methods read only the resolved _skillArray and find
 * nothing before that step. CheckData validates the row and, for illusion and summon abilities,
 * the characters they swap in.
 */
using System;
using System.Collections.Generic;

public class fcDataInfoCharacterBase : fcDataInfoBase
{
    public fcDataInfoCharacterBase()
    {
    }

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        // The base row must load first; any non-OK result is passed up unchanged and no column of
        // this class is read.
        fcE_DATA_LOAD_RESULT result = base.Load(dataSheet);
        if (result != fcE_DATA_LOAD_RESULT.OK)
        {
            return result;
        }

        // One scratch string is reused for every text column that is converted into an enum.
        string str = string.Empty;

        if (!dataSheet.GetData<string>("Class", ref str, false))
            return fcE_DATA_LOAD_RESULT.FAIL;
        this._heroClass = fcDataType.GetHeroClass(str);


        if (!dataSheet.GetData<string>("HeroRarity", ref str, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        // An empty HeroRarity cell skips parsing and leaves _heroRarity at its current value,
        // which CheckData rejects if that value is None; a name that matches no member, ignoring
        // case, fails the whole load.
        if (str.Length > 0)
            try
            {
                this._heroRarity = (HERO_RARITY_TYPE)Enum.Parse(typeof(HERO_RARITY_TYPE), str, true);
            }
            catch (ArgumentException)
            {
                return fcE_DATA_LOAD_RESULT.FAIL;
            }
        if (!dataSheet.GetData<string>("MoveType", ref str, false))
            return fcE_DATA_LOAD_RESULT.FAIL;
        this._move_type = fcDataType.GetMoveType(str);



        if (!dataSheet.GetData<string>("DmgType", ref str, false))
            return fcE_DATA_LOAD_RESULT.FAIL;
        this._attackType = fcDataType.GetHeroAttackType(str);

        if (!dataSheet.GetData<int>("StatGroupKey", ref this._statGroupKey, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<string>("HeroPrefab", ref this._hero_prefab, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<float>("Scale", ref this._scale, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<float>("ScaleCapsule", ref this._scale_capsule, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<float>("UnitSize", ref this._unitSize, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<string>("icon", ref this._icon, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<int>("NormalAttackSkillKey", ref this._normalAttackSkillKey, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<int>("UniqueSkillKey", ref this._uniqueSkillKey, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        // Columns Skill_1 to Skill_10 fill indices 0 to 9, e.g. Skill_3 goes to _skillKeyArray[2];
        // the loop bound must match the size of both skill arrays.
        for (int i = 0; i < 10; ++i)
        {
            if (!dataSheet.GetData<int>("Skill_" + (i + 1).ToString(), ref this._skillKeyArray[i], false))
                return fcE_DATA_LOAD_RESULT.FAIL;
        }

        if (!dataSheet.GetData<bool>("Immune_Force", ref this._immune_Force, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<bool>("Immune_Bind", ref this._immune_Bind, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<bool>("Immune_Blind", ref this._immune_Blind, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<bool>("Immune_Confuse", ref this._immune_Confuse, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<bool>("Immune_Fear", ref this._immune_Fear, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<bool>("Immune_Provoke", ref this._immune_Provoke, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<bool>("Immune_Silence", ref this._immune_Silence, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<bool>("Immune_Stun", ref this._immune_Stun, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        return fcE_DATA_LOAD_RESULT.OK;
    }

    public override bool DoSubAfterLoad()
    {
        // A key of 0 marks an empty slot, and a key the skill table does not return leaves its
        // slot unchanged, so _skillArray may hold nulls at any position.
        for (int i = 0; i < 10; ++i)
        {
            if (this._skillKeyArray[i] != 0)
            {
                var data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(_skillKeyArray[i], fcE_DATAINFO_TYPE.Skill);
                if (data != null)
                {
                    _skillArray[i] = data;
                }

            }
        }
        // The normal attack is looked up even when its key is 0 and the lookup result is stored as
        // is; CheckData is where a 0 or unknown key is reported.
        this._normalAttack = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(_normalAttackSkillKey, fcE_DATAINFO_TYPE.Skill);

        this._heroRarityRender = fcSingleton<fcDataManager>.Instance.GetHeroRarityRenderData(this._heroRarity);
        return true;
    }

    /// <summary>
    /// index counts only the skills of the given type, in slot order, starting at 0. With slots 0
    /// Passive, 1 GaugePassive, 2 Passive, FindSkillData(Passive, 1) skips slot 1 and returns slot
    /// 2; an index past the last match returns null.
    /// </summary>
    public fcDataInfoSkill FindSkillData(fcE_SKILL_TYPE type, int index)
    {
        int current_search_index = 0;
        for (int i = 0; i < 10; ++i)
        {
            if (this._skillArray[i] != null && this._skillArray[i]._skill_type == type)
            {
                if (index == current_search_index)
                    return this._skillArray[i];
                ++current_search_index;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first resolved slot whose key equals skillkey and whose type is Passive; a skill
    /// with that key but another type gives null.
    /// </summary>
    public fcDataInfoSkill GetpassiveSkill(int skillkey)
    {
        for (int i = 0; i < 10; ++i)
        {
            if (this._skillArray[i] != null && this._skillArray[i]._key == skillkey && this._skillArray[i]._skill_type == fcE_SKILL_TYPE.Passive)
            {
                return this._skillArray[i];
            }
        }
        return null;
    }

    /// <summary>
    /// The result is a new list in slot order; it is empty before DoSubAfterLoad or when no passive
    /// skill resolved.
    /// </summary>
    public List<fcDataInfoSkill> FindPassiveSkillDataList()
    {
        List<fcDataInfoSkill> list_skill = new List<fcDataInfoSkill>();

        for (int i = 0; i < 10; ++i)
        {
            if (this._skillArray[i] != null && this._skillArray[i]._skill_type == fcE_SKILL_TYPE.Passive)
            {
                list_skill.Add(this._skillArray[i]);
            }
        }

        return list_skill;
    }

    public List<fcDataInfoSkill> FindSkillDataList(fcE_SKILL_TYPE type)
    {
        List<fcDataInfoSkill> list_skill = new List<fcDataInfoSkill>();

        for (int i = 0; i < 10; ++i)
        {
            if (this._skillArray[i] != null && this._skillArray[i]._skill_type == type)
            {
                list_skill.Add(this._skillArray[i]);
            }
        }

        return list_skill;
    }

    /// <summary>
    /// Collects every resolved skill in slot order, skipping empty and unresolved slots, so list
    /// positions need not equal slot indices.
    /// </summary>
    public List<fcDataInfoSkill> GetSkillDataList()
    {
        List<fcDataInfoSkill> list_skill = new List<fcDataInfoSkill>();

        for (int i = 0; i < 10; ++i)
        {
            if (this._skillArray[i] != null)
                list_skill.Add(this._skillArray[i]);
        }
        return list_skill;
    }

    /// <summary>
    /// Searches the raw keys, not the resolved skills, and returns the first matching slot index or
    /// -1; passing 0 returns the first empty slot, if any.
    /// </summary>
    public int GetArrayNumSkillKey(int skillKey)
    {
        for (int i = 0; i < 10; ++i)
        {
            if (_skillKeyArray[i] == skillKey)
                return i;
        }

        return -1;
    }

    /// <summary>
    /// Registers the icon for Sprite preloading under the battle manager's current preload type;
    /// subclasses can override this.
    /// </summary>
    public virtual void CollectPreloadAsset()
    {
        fcResourceManager.AddPreload(fcSingleton<fcBattleManager>.Instance.p_current_preload_type, _icon, typeof(UnityEngine.Sprite));
    }

    /// <summary>
    /// Checks run in order and the first failure returns whatever PrintError gives back, so later
    /// problems are not reported in the same call.
    /// </summary>
    public override bool CheckData()
    {
        if (this._name_key == string.Empty)
            return PrintError("name is null !!! ", true);

        if (this._heroRarity == HERO_RARITY_TYPE.None)
            return PrintError("herorarity is none !!! ", true);

        if (this._hero_prefab == string.Empty)
            return PrintError("prefab is null !!!", true);

        if (this._scale == 0.0f)
            return PrintError("scale is 0 !!!", true);

        if (this._scale_capsule == 0.0f)
            return PrintError("scale capsule is 0 !!!", true);

        if (this._icon == string.Empty)
            return PrintError("icon is null !!!", true);


        // The key is tested for 0 before the table lookup, so an empty cell and a key missing from
        // the skill table give different messages.
        if (_normalAttackSkillKey == 0)
        {
            return PrintError("normal attack skill KEY is 0 !!!!", true);
        }

        fcDataInfoSkill data_normal = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(_normalAttackSkillKey, fcE_DATAINFO_TYPE.Skill);
        if (data_normal == null)
            return PrintError("normal attack skill key is empty in skill datatable !!!", true);

        for (int i = 0; i < 10; ++i)
        {
            if (this._skillKeyArray[i] != 0)
            {
                var data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(_skillKeyArray[i], fcE_DATAINFO_TYPE.Skill);
                // Only ActivePassive and GaugePassive skills are inspected; their Illusion and
                // Summon abnormals name a replacement character for each skill level.
                if (data != null && (data._skill_type == fcE_SKILL_TYPE.ActivePassive || data._skill_type == fcE_SKILL_TYPE.GaugePassive))
                {
                    foreach (fcDataInfoAbnormal ab_data in data._list_skill_abnormal)
                    {
                        if (ab_data._abnormal_type == fcE_ABNORMAL_TYPE.Illusion || ab_data._abnormal_type == fcE_ABNORMAL_TYPE.Summon)
                        {
                            // Every level from One up to, but not including, Max is checked
                            // through the abnormal's level-up group.
                            for (int j = (int)fcE_SKILL_LEVEL.One; j < (int)fcE_SKILL_LEVEL.Max; ++j)
                            {
                                fcDataInfoSkillLevelUp data_sl = fcSingleton<fcDataManager>.Instance.GetSkillLevelUpDataBySkillLevel(ab_data._skill_levelup_group_key, j);

                                // Heroes look up the replacement in the hero table and monsters in
                                // the monster table; any other subclass skips the check. A missing
                                // replacement fails, and an Illusion must also reuse this
                                // character's prefab. These returns give false without calling
                                // PrintError.
                                if (this as fcDataInfoHero != null)
                                {
                                    fcDataInfoHero hero = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(data_sl._replaceCharacterKey, fcE_DATAINFO_TYPE.Hero);
                                    if (hero == null) return false;
                                    if (ab_data._abnormal_type == fcE_ABNORMAL_TYPE.Illusion && this._hero_prefab != hero._hero_prefab) return false;
                                }
                                else if (this as fcDataInfoMonster != null)
                                {
                                    fcDataInfoMonster monster = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMonster>(data_sl._replaceCharacterKey, fcE_DATAINFO_TYPE.Monster);
                                    if (monster == null) return false;
                                    if (ab_data._abnormal_type == fcE_ABNORMAL_TYPE.Illusion && this._hero_prefab != monster._hero_prefab) return false;
                                }
                            }


                        }
                    }
                }
            }
        }

        return true;
    }


    /// <summary>
    /// Stays Count when Load does not reach the Class column.
    /// </summary>
    public fcE_HERO_CLASS _heroClass = fcE_HERO_CLASS.Count;
    public HERO_RARITY_TYPE _heroRarity;
    public MOVE_TYPE _move_type;
    public HERO_ATTACK_TYPE _attackType;

    public int _statGroupKey;

    public string _hero_prefab = string.Empty;

    public float _scale;
    public float _scale_capsule;
    /// <summary>
    /// Starts at 1 but is overwritten whenever Load reads the UnitSize column.
    /// </summary>
    public float _unitSize = 1.0f;

    public string _icon = string.Empty;

    public int _normalAttackSkillKey;
    public int _uniqueSkillKey;
    public int[] _skillKeyArray = new int[10];

    /// <summary>
    /// Filled by DoSubAfterLoad from _skillKeyArray at matching indices; unresolved slots stay
    /// null.
    /// </summary>
    public fcDataInfoSkill[] _skillArray = new fcDataInfoSkill[10];

    public fcDataInfoSkill _normalAttack;

    public bool _immune_Force;
    public bool _immune_Bind;
    public bool _immune_Blind;
    public bool _immune_Confuse;
    public bool _immune_Fear;
    public bool _immune_Provoke;
    public bool _immune_Silence;
    public bool _immune_Stun;

    /// <summary>
    /// Set in DoSubAfterLoad from _heroRarity.
    /// </summary>
    public fcDataInfoHeroRarityRender _heroRarityRender;
}

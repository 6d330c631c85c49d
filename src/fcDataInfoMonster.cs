/*
 * Describes a monster on top of the shared character data: Load adds its MonsterType and
 * Load_Trans adds its translated name. GetStatValue computes a stat at a given level as base plus
 * per-level increment times level. It takes these values from the fcDataInfoMonsterStat record the
 * data manager returns for the monster's _statGroupKey. _costume_key_list starts empty. It is
 * filled by fcDataInfoMonsterCostume.DoAfterLoad, and each costume row naming this monster appends
 * five keys.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcDataInfoMonster : fcDataInfoCharacterBase
{
    public MonsterType _monsterType;
    /// <summary>
    /// Filled from costume rows in groups of five, in body, weapon, head, glasses, wing order. Zero
    /// keys are kept in the list.
    /// </summary>
    public List<int> _costume_key_list = new List<int>();

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT ret = base.Load(dataSheet);
        if (ret != fcE_DATA_LOAD_RESULT.OK)
            return ret;
        string sValue = string.Empty;
        if (!(dataSheet.GetData<string>("MonsterType", ref sValue)))
            return fcE_DATA_LOAD_RESULT.FAIL;
        this._monsterType = fcDataType.GetMonsterType(sValue);

        return fcE_DATA_LOAD_RESULT.OK;
    }

    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        base.Load_Trans_String(dataSheet, "Name", ref this._name_key, ref this._name, load_text);
        
        return true;
    }

    public float GetStatValue(HERO_STAT_TYPE stat_type, int level)
    {
        // The lookup result may be null, and the overload below turns that into 0 for every stat.
        fcDataInfoMonsterStat dataStat = fcSingleton<fcDataManager>.Instance.GetMonsterStatData(this._statGroupKey);
        return GetStatValue(dataStat, stat_type, level);
    }

    /// <summary>
    /// Each stat is linear in level: base + add * level. For example, base attack 10, add attack 2
    /// and level 5 give 10 + 2 * 5 = 20, and level 0 gives the base alone. The level is not
    /// clamped, so a negative level subtracts increments.
    /// </summary>
    public float GetStatValue(fcDataInfoMonsterStat statData, HERO_STAT_TYPE stat_type, int level)
    {
        if (statData == null)
            return 0;

        switch(stat_type)
        {
            case HERO_STAT_TYPE.Attack: return statData._base_attack + statData._add_attack * level;
            case HERO_STAT_TYPE.MagicAttack: return statData._base_magic_attck + statData._add_magic_attack * level;
            case HERO_STAT_TYPE.Defense: return statData._base_defense + statData._add_defense * level;
            case HERO_STAT_TYPE.ResMagic: return statData._base_res_magic + statData._add_res_magic * level;

            case HERO_STAT_TYPE.MaxHp: return statData._base_hp + statData._add_hp * level;
            case HERO_STAT_TYPE.AttackSpeed: return statData._base_attack_speed + statData._add_attack_speed * level;
            case HERO_STAT_TYPE.MoveSpeed: return statData._base_move_speed + statData._add_move_speed * level;

            case HERO_STAT_TYPE.Critical: return statData._base_critical_rate + statData._add_critical_rate * level;
            case HERO_STAT_TYPE.Dodge: return statData._base_dodge_rate + statData._add_dodge_rate * level;
            case HERO_STAT_TYPE.Block: return statData._base_block_rate + statData._add_block_rate * level;

            case HERO_STAT_TYPE.CoolDownSpeed: return statData._base_cool_down_speed_rate + statData._add_cool_down_speed_rate * level;
            case HERO_STAT_TYPE.ResCC: return statData._base_res_cc_rate + statData._add_res_cc_rate * level;
            case HERO_STAT_TYPE.ResDebuff: return statData._base_res_debuff_rate + statData._add_res_debuff_rate * level;
            case HERO_STAT_TYPE.ResPoison: return statData._base_res_poison_rate + statData._add_res_poison_rate * level;
            case HERO_STAT_TYPE.ResPoisonPct: return statData._base_res_poisonPct_rate + statData._add_res_poisonPct_rate * level;
            case HERO_STAT_TYPE.ResFire: return statData._base_res_fire_rate + statData._add_res_fire_rate * level;
            case HERO_STAT_TYPE.ResFirePct: return statData._base_res_firePct_rate + statData._add_res_firePct_rate * level;
            case HERO_STAT_TYPE.ResIce: return statData._base_res_ice_rate + statData._add_res_ice_rate * level;
            case HERO_STAT_TYPE.ResIcePct: return statData._base_res_icePct_rate + statData._add_res_icePct_rate * level;
            case HERO_STAT_TYPE.ResLightning: return statData._base_res_lightning_rate + statData._add_res_lightning_rate * level;
            case HERO_STAT_TYPE.ResLightningPct: return statData._base_res_lightningPct_rate + statData._add_res_lightningPct_rate * level;

            case HERO_STAT_TYPE.Recovery: return statData._base_recovery_rate + statData._add_recovery_rate * level;
        }

        // Stat types without a case above and a null statData both yield 0, so a caller cannot
        // tell a missing stat from a zero one.
        return 0;
    }
}

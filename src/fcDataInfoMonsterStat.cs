/*
 * Holds one monster stat group: for each of 22 stats, a base value and a per-level increment, read
 * from paired Base and Add columns. Load reads the group key, then all base columns, then all add
 * columns. It returns FAIL at the first column GetData cannot supply, so a failed row can be left
 * with only some fields set. DoSubAfterLoad registers the record with fcDataManager through
 * SetMonsterStatData, and fcDataInfoMonster.GetStatValue later combines each pair as base + add *
 * level.
 */
using UnityEngine;

public class fcDataInfoMonsterStat : fcDataInfoBase
{
    /// <summary>
    /// Read from the GroupKey column. A monster reaches its stat group through its _statGroupKey
    /// when GetStatValue asks the manager for stat data.
    /// </summary>
    public int _group_key;

    //체력
    public float _base_hp;
    /// <summary>
    /// Each base field is paired with the add field next to it. A monster's stat at level L is base
    /// + add * L; for example, base hp 500, add hp 40 and level 10 give 500 + 40 * 10 = 900.
    /// </summary>
    public float _add_hp;
    //공격력
    public float _base_attack;
    public float _add_attack;
    //방어력
    public float _base_defense;
    public float _add_defense;
    //마법 저항력
    public float _base_res_magic;
    public float _add_res_magic;
    //치명타
    public float _base_critical_rate;
    public float _add_critical_rate;
    //마법 공격력
    public float _base_magic_attck;
    /// <summary>
    /// The base field spelled _base_magic_attck is filled from the BaseMagicAttack column and is
    /// used by the MagicAttack case of GetStatValue.
    /// </summary>
    public float _add_magic_attack;
    //회피
    public float _base_dodge_rate;
    public float _add_dodge_rate;
    //공격속도
    public float _base_attack_speed;
    public float _add_attack_speed;
    //방비
    public float _base_block_rate;
    public float _add_block_rate;
    //이동속도
    public float _base_move_speed;
    public float _add_move_speed;
    //쿨타임감소
    public float _base_cool_down_speed_rate;
    /// <summary>
    /// Cool-down pair, read from BaseCoolDownSpeedRate and AddCoolDownSpeedRate and returned for
    /// the CoolDownSpeed stat.
    /// </summary>
    public float _add_cool_down_speed_rate;
    //CC해제강화
    public float _base_res_cc_rate;
    /// <summary>
    /// The resistance pairs from here on serve the ResCC, ResDebuff, ResPoison, ResFire, ResIce and
    /// ResLightning cases of GetStatValue.
    /// </summary>
    public float _add_res_cc_rate;
    //디버프강화
    public float _base_res_debuff_rate;
    public float _add_res_debuff_rate;
    //중독강화
    public float _base_res_poison_rate;
    public float _add_res_poison_rate;
    //화상강화
    public float _base_res_fire_rate;
    public float _add_res_fire_rate;
    //빙결강화
    public float _base_res_ice_rate;
    public float _add_res_ice_rate;
    //감전강화
    public float _base_res_lightning_rate;
    public float _add_res_lightning_rate;

    public float _base_res_poisonPct_rate;
    /// <summary>
    /// The Pct pairs come from the columns ending in PCT and are returned for the matching Pct
    /// stats, separately from the plain resistance pairs above.
    /// </summary>
    public float _add_res_poisonPct_rate;
    public float _base_res_firePct_rate;
    public float _add_res_firePct_rate;
    public float _base_res_icePct_rate;
    public float _add_res_icePct_rate;
    public float _base_res_lightningPct_rate;
    public float _add_res_lightningPct_rate;

    public float _base_recovery_rate;           //회복
    /// <summary>
    /// Recovery pair, read from BaseRecoveryRate and AddRecoveryRate and returned for the Recovery
    /// stat.
    /// </summary>
    public float _add_recovery_rate;

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT ret = base.Load(dataSheet);
        if (ret != fcE_DATA_LOAD_RESULT.OK)
            return ret;

        // A missing GroupKey column stops the load before any stat column is read.
        if (!dataSheet.GetData<int>("GroupKey", ref this._group_key))
            return fcE_DATA_LOAD_RESULT.FAIL;

        // Base columns are read in a fixed order that differs from the field declaration order.
        // That order decides which fields are already set when a later column fails.
        if (!dataSheet.GetData<float>("BaseAttack", ref this._base_attack))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("BaseMagicAttack", ref this._base_magic_attck))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("BaseDefense", ref this._base_defense))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("BaseResMagic", ref this._base_res_magic))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("BaseHP", ref this._base_hp))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("BaseAttackSpeed", ref this._base_attack_speed))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("BaseMoveSpeed", ref this._base_move_speed))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("BaseCriticalRate", ref this._base_critical_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("BaseDodgeRate", ref this._base_dodge_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("BaseBlockRate", ref this._base_block_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("BaseCoolDownSpeedRate", ref this._base_cool_down_speed_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("BaseResCCRate", ref this._base_res_cc_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("BaseResDebuffRate", ref this._base_res_debuff_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        // Each elemental resistance is read as a plain column and then its PCT column, for poison,
        // fire, ice and lightning in turn.
        if (!dataSheet.GetData<float>("BaseResPoison", ref this._base_res_poison_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("BaseResPoisonPCT", ref this._base_res_poisonPct_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("BaseResFire", ref this._base_res_fire_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("BaseResFirePCT", ref this._base_res_firePct_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("BaseResIce", ref this._base_res_ice_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("BaseResIcePCT", ref this._base_res_icePct_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("BaseResLightning", ref this._base_res_lightning_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("BaseResLightningPCT", ref this._base_res_lightningPct_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("BaseRecoveryRate", ref this._base_recovery_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;

        // Add columns follow the same order as the base columns, and each holds the amount gained
        // per level.
        if (!dataSheet.GetData<float>("AddAttack", ref this._add_attack))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddMagicAttack", ref this._add_magic_attack))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddDefense", ref this._add_defense))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddResMagic", ref this._add_res_magic))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddHP", ref this._add_hp))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddAttackSpeed", ref this._add_attack_speed))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddMoveSpeed", ref this._add_move_speed))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddCriticalRate", ref this._add_critical_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddDodgeRate", ref this._add_dodge_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddBlockRate", ref this._add_block_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddCoolDownSpeedRate", ref this._add_cool_down_speed_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddResCCRate", ref this._add_res_cc_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddResDebuffRate", ref this._add_res_debuff_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddResPoison", ref this._add_res_poison_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddResPoisonPCT", ref this._add_res_poisonPct_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddResFire", ref this._add_res_fire_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddResFirePCT", ref this._add_res_firePct_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddResIce", ref this._add_res_ice_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddResIcePCT", ref this._add_res_icePct_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddResLightning", ref this._add_res_lightning_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddResLightningPCT", ref this._add_res_lightningPct_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddRecoveryRate", ref this._add_recovery_rate))
            return fcE_DATA_LOAD_RESULT.FAIL;

        // OK is returned only when all 45 columns were read: the group key plus 22 base and 22 add
        // columns.
        return fcE_DATA_LOAD_RESULT.OK;
    }

    /// <summary>
    /// GetStatValue in fcDataInfoMonster can only find this group once it is registered here. If
    /// the manager returns null for a group key, every stat of that monster reads 0. This step
    /// always returns true.
    /// </summary>
    public override bool DoSubAfterLoad()
    {
        fcSingleton<fcDataManager>.Instance.SetMonsterStatData(this);
        return true;
    }
}

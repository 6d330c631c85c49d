/*
 * Reads one row of per-level hero stat increments from a data sheet and hands the finished record
 * to the data manager. Load first lets the base class read its columns. It then reads the level,
 * class, rarity, attack type and the add-per-level stat columns in a fixed order, and returns FAIL
 * at the first column GetData cannot supply. DoSubAfterLoad, run after loading, registers the
 * record with fcDataManager through SetLevelUpStatData.
 */
using System;
using UnityEngine;

public class fcDataInfoLevelUpStat : fcDataInfoBase
{
    public int _level;
    public fcE_HERO_CLASS _class = fcE_HERO_CLASS.Count;
    /// <summary>
    /// Rarity keeps this Count value when the HeroRarity cell is empty, because Load only parses
    /// non-empty text.
    /// </summary>
    public HERO_RARITY_TYPE _rarity = HERO_RARITY_TYPE.Count;
    public HERO_ATTACK_TYPE _attackType = HERO_ATTACK_TYPE.Attack;
    public float _addAttack;
    public float _addMagicAttack;
    public float _addDefense;
    public float _addResMagic;
    public float _addHp;
    public float _addAttackSpeed;
    public float _addMoveSpeed;
    public float _addCriticalRate;
    public float _addDodgeRate;
    public float _addBlockRate;
    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT ret = base.Load(dataSheet);
        if (ret != fcE_DATA_LOAD_RESULT.OK)
            return ret;

        if (!dataSheet.GetData<int>("HeroLevel", ref this._level))
            return fcE_DATA_LOAD_RESULT.FAIL;

        // One string buffer is reused for the Class, HeroRarity and DmgType cells, so each value
        // is consumed before the next read overwrites it.
        string sValue = string.Empty;

        if (!(dataSheet.GetData<string>("Class", ref sValue)))
            return fcE_DATA_LOAD_RESULT.FAIL;
        this._class = fcDataType.GetHeroClass(sValue);

        if (!(dataSheet.GetData<string>("HeroRarity", ref sValue)))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (0 < sValue.Length)
        {
            try
            {
                // Parsing ignores case, so text that differs from a member name only in letter
                // case still matches. Text naming no member throws ArgumentException, which is
                // turned into FAIL.
                this._rarity = (HERO_RARITY_TYPE)System.Enum.Parse(typeof(HERO_RARITY_TYPE), sValue, true);
            }
            catch (System.ArgumentException)
            {
                return fcE_DATA_LOAD_RESULT.FAIL;
            }
        }

        if (!(dataSheet.GetData<string>("DmgType", ref sValue)))
            return fcE_DATA_LOAD_RESULT.FAIL;
        this._attackType = fcDataType.GetHeroAttackType(sValue);

        if (!dataSheet.GetData<float>("AddAttack", ref this._addAttack))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddMagicAttack", ref this._addMagicAttack))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddDefense", ref this._addDefense))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddResMagic", ref this._addResMagic))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddHP", ref this._addHp))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddAttackSpeed", ref this._addAttackSpeed))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddCriticalRate", ref this._addCriticalRate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddDodgeRate", ref this._addDodgeRate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<float>("AddBlockRate", ref this._addBlockRate))
            return fcE_DATA_LOAD_RESULT.FAIL;
        return fcE_DATA_LOAD_RESULT.OK;
    }

    public override bool DoSubAfterLoad()
    {
        // This step always returns true, so it never reports a failure of its own.
        fcSingleton<fcDataManager>.Instance.SetLevelUpStatData(this);
        return true;
    }
}

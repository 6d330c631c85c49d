/*
 * Maps a monster key to five costume slot keys: body, weapon, head, glasses and wing. DoAfterLoad
 * finds the monster through fcDataManager and appends the five keys to its _costume_key_list, so
 * the monster records must already be loaded. CheckData verifies that the monster and every
 * nonzero costume key resolve, and it stops at the first one that does not.
 */
using UnityEngine;

public class fcDataInfoMonsterCostume : fcDataInfoBase
{
    public int _monster_key;
    public int _costume_key_body;               //코스튬 몸통 정보
    public int _costume_key_weapon;             //코스튬 무기 정보
    public int _costume_key_head;               //코스튬 머리 정보
    public int _costume_key_glasses;            //코스튬 안경 정보
    public int _costume_key_wing;               //코스튬 날개 정보

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT ret = base.Load(dataSheet);
        if (ret != fcE_DATA_LOAD_RESULT.OK)
            return ret;

        if (!dataSheet.GetData<int>("MonsterKey", ref this._monster_key))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<int>("CostumeKey_Body", ref this._costume_key_body))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<int>("CostumeKey_Weapon", ref this._costume_key_weapon))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<int>("CostumeKey_Head", ref this._costume_key_head))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<int>("CostumeKey_Glasses", ref this._costume_key_glasses))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData<int>("CostumeKey_Wing", ref this._costume_key_wing))
            return fcE_DATA_LOAD_RESULT.FAIL;

        return fcE_DATA_LOAD_RESULT.OK;
    }

    public override bool DoAfterLoad()
    {
        // A missing monster is logged and makes this step return false before anything is
        // appended.
        fcDataInfoMonster pat_info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMonster>(this._monster_key, fcE_DATAINFO_TYPE.Monster);
        if (pat_info == null)
        {
            this.PrintError("Not found monster", true);
            return false;
        }

        // All five keys are appended even when zero, in this fixed slot order. A second row for
        // the same monster, or a repeated call, adds five more after these.
        pat_info._costume_key_list.Add(this._costume_key_body);
        pat_info._costume_key_list.Add(this._costume_key_weapon);
        pat_info._costume_key_list.Add(this._costume_key_head);
        pat_info._costume_key_list.Add(this._costume_key_glasses);
        pat_info._costume_key_list.Add(this._costume_key_wing);

        return true;
    }

    /// <summary>
    /// Zero stands for an empty slot and passes without a lookup. Any other key must name a loaded
    /// Costume record, otherwise the key is logged and false is returned.
    /// </summary>
    private bool _CheckCostumeKey(int costume_key)
    {
        if (costume_key == 0)
            return true;

        fcDataInfoCostume costume_info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCostume>(costume_key, fcE_DATAINFO_TYPE.Costume);
        if (costume_info == null)
        {
            this.PrintError("Not found costume[" + costume_key.ToString() + "]", true);
            return false;
        }

        return true;
    }
    public override bool CheckData()
    {
        fcDataInfoMonster pat_info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMonster>(this._monster_key, fcE_DATAINFO_TYPE.Monster);
        if (pat_info == null)
        {
            this.PrintError("Not found monster", true);
            return false;
        }

        // Slots are checked in the same order they are appended in DoAfterLoad, and the first bad
        // key ends the check.
        if (!this._CheckCostumeKey(this._costume_key_body))
            return false;
        if (!this._CheckCostumeKey(this._costume_key_weapon))
            return false;
        if (!this._CheckCostumeKey(this._costume_key_head))
            return false;
        if (!this._CheckCostumeKey(this._costume_key_glasses))
            return false;
        if (!this._CheckCostumeKey(this._costume_key_wing))
            return false;

        return true;
    }
}

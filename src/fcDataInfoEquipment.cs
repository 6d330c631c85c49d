/*
 * Defines the table-row types for equipment and the containers that index them for lookup. Each
 * row class overrides Load to read named columns from an fcDataSheet and returns FAIL at the first
 * column that can't be read. Each row then hands itself to the fcDataManager singleton, either at
 * the end of Load or in an after-load hook. The group-data classes index rows by rarity and then
 * grade. In its after-load step, fcDataInfoEquipment reads the stat groups that
 * fcDataInfoEquipmentStat rows registered, and from them derives how many random options the item
 * can have.
 */
using UnityEngine;
using System;
using System.Collections.Generic;



/// <summary>
/// One equipment row: type, rarity, grade, stat group, icon, break group, shortcut flags and
/// localized description. After loading it also carries derived data: where the item can be
/// obtained, and the minimum and maximum number of options.
/// </summary>
public class fcDataInfoEquipment : fcDataInfoBase
{              
    /// <summary>
    /// EQUIPMENT_TYPE.Count marks an unset type, and CheckData rejects a row that still holds it.
    /// </summary>
    public EQUIPMENT_TYPE   _equipmentType = EQUIPMENT_TYPE.Count;          
    public ITEM_RARITY_TYPE _itemRarity;            
    /// <summary>
    /// ITEM_GRADE_TYPE.Count marks an unset grade, and CheckData rejects a row that still holds it.
    /// </summary>
    public ITEM_GRADE_TYPE  _itemGrade = ITEM_GRADE_TYPE.Count;
    /// <summary>
    /// Key used in DoSubAfterLoad to fetch the fcDataInfoEquipmentStat rows that share this
    /// StatGroupKey.
    /// </summary>
    public int              _statGroupKey;
    /// <summary>
    /// CheckData rejects a row whose icon is still the empty string.
    /// </summary>
    public string           _icon = string.Empty;
    
    public string _description_key = string.Empty;
    /// <summary>
    /// Filled by Load_Trans from the "Desc" column, not by Load.
    /// </summary>
    public string _description     = string.Empty;

    /// <summary>
    /// Load passes this row to the manager's SetEquipmentKeyByBreakGroupKey, so equipment can be
    /// linked to fcDataInfoEquipmentBreak rows with the same key.
    /// </summary>
    public int _breakGroupKey;
    /// <summary>
    /// 바로가기
    /// </summary>
    public bool _isShortcut_Stage;
    public bool _isShortcut_Shop;
    public bool _isShortcut_Company;
    public bool _isShortcut_MiniMap;
    public bool _isShortcut_StarGate;
    /// <summary>
    /// 장비 획득하는방법 보여줄려고 추가한 것들
    /// </summary>
    private Dictionary<fcUI_Define.UI_RewardPlace.RewardPlaceGroupType, List<fcUI_RewardPlaceInfo>> _dicRewardPlaceInfo = new Dictionary<fcUI_Define.UI_RewardPlace.RewardPlaceGroupType, List<fcUI_RewardPlaceInfo>>();
    /// <summary>
    /// Read-only view of the reward-place map. The property returns the same dictionary instance,
    /// so callers can change its contents. It is filled through
    /// fcUIUtil.SetEquipmentRewardPlaceList in DoSubAfterLoad.
    /// </summary>
    public Dictionary<fcUI_Define.UI_RewardPlace.RewardPlaceGroupType, List<fcUI_RewardPlaceInfo>> dicRewardPlaceInfo { get { return _dicRewardPlaceInfo; } }

    private int _rewardPlaceInfoCount = 0;
    /// <summary>
    /// Total number of reward-place entries across all groups. It stays 0 until DoSubAfterLoad
    /// runs.
    /// </summary>
    public int rewardPlaceInfoCount { get { return _rewardPlaceInfoCount; } }

    /// <summary>
    /// Lower bound on the number of options, derived in DoSubAfterLoad from the stat group. It
    /// stays 0 when no stat group is found.
    /// </summary>
    public int _optionMinNum = 0;
    public int _optionMaxNum = 0;


    /// <summary>
    /// Runs the base load first and returns its result unchanged if it is not OK. It then reads
    /// each column in order and stops with FAIL at the first one that can't be read. The row is
    /// registered by break group only when every column has been read.
    /// </summary>
    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {

        fcE_DATA_LOAD_RESULT result = base.Load(dataSheet);

        if (result != fcE_DATA_LOAD_RESULT.OK) return result;
        // One string buffer is reused for both the EquipmentType and ItemRarity text columns.
        string strType = string.Empty;


        if (dataSheet.GetData("EquipmentType", ref strType) == false) return fcE_DATA_LOAD_RESULT.FAIL;


        _equipmentType = fcDataType.GetEquipmentType(strType);

        
      

        if (dataSheet.GetData("ItemRarity", ref strType) == false) return fcE_DATA_LOAD_RESULT.FAIL;       
        _itemRarity = fcDataType.GetItemRarityType(strType);


        int itemGrade = 0;
        if (dataSheet.GetData("ItemGrade", ref itemGrade) == false) return fcE_DATA_LOAD_RESULT.FAIL;       
        // The cast accepts any integer. Only a value equal to ITEM_GRADE_TYPE.Count is caught
        // later, by CheckData.
        _itemGrade = (ITEM_GRADE_TYPE)itemGrade;


        if (dataSheet.GetData("StatGroupKey", ref _statGroupKey) == false) return fcE_DATA_LOAD_RESULT.FAIL; 

        if (dataSheet.GetData("IconResource", ref _icon) == false)     return fcE_DATA_LOAD_RESULT.FAIL; 
        

        if (dataSheet.GetData("BreakGroupKey", ref _breakGroupKey) == false) return fcE_DATA_LOAD_RESULT.FAIL;

        //바로가기
        if ( dataSheet.GetData("Shortcut_Stage", ref _isShortcut_Stage) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if ( dataSheet.GetData("Shortcut_Shop", ref _isShortcut_Shop) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if ( dataSheet.GetData("Shortcut_Company", ref _isShortcut_Company) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if ( dataSheet.GetData("Shortcut_MiniMap", ref _isShortcut_MiniMap) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if ( dataSheet.GetData("Shortcut_StarGate", ref _isShortcut_StarGate) == false) return fcE_DATA_LOAD_RESULT.FAIL;

        // Turns each literal two-character backslash-n sequence in the description into a real
        // newline. For example, "Line1\\nLine2" becomes two lines. The counter caps the loop at
        // 100 passes, so it can't spin forever.
        int nCheckCnt = 0;
        while(_description.IndexOf("\\n") != -1)
        {
            _description = _description.Replace("\\n", "\n");

            nCheckCnt++;

            if (nCheckCnt >= 100)
                break;
        }
         

        // Runs only after every column has loaded, so a row that failed is never handed to the
        // manager.
        fcSingleton< fcDataManager >.Instance.SetEquipmentKeyByBreakGroupKey(this);

        return fcE_DATA_LOAD_RESULT.OK;
    }


    /// <summary>
    /// Fills the name pair from the "Name" column and the description pair from the "Desc" column,
    /// passing load_text through unchanged. It returns true whatever the helper calls do.
    /// </summary>
    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        Load_Trans_String(dataSheet, "Name", ref _name_key ,ref _name, load_text);
        Load_Trans_String(dataSheet, "Desc", ref _description_key ,ref _description, load_text);
        return true;
    }


    /// <summary>
    /// Stops with false if the base step fails. Otherwise it builds the reward-place lists, folds
    /// their total into the manager-wide maximum, and derives the option bounds from the stat
    /// group. After the base check it always returns true, even when no stat group is found.
    /// </summary>
    public override bool DoSubAfterLoad()
    {
        if(!base.DoSubAfterLoad())
            return false;


        // Fills _dicRewardPlaceInfo for this item. The count below depends on this call running
        // first.
        fcUIUtil.SetEquipmentRewardPlaceList(this);

        //컨텐츠 최대 리스트 갯수를 넣어준다.
        _rewardPlaceInfoCount = 0;

        // Sums the list lengths across all groups. For example, groups holding 2 and 3 entries
        // give 5.
        foreach (List<fcUI_RewardPlaceInfo> list in _dicRewardPlaceInfo.Values) { _rewardPlaceInfoCount += list.Count; }
        // Keeps the largest reward-place total seen across every equipment row processed so far. A
        // row with a smaller total never lowers it.
        fcSingleton<fcDataManager>.Instance.contentRewardPlaceListMax = Mathf.Max(_rewardPlaceInfoCount, fcSingleton<fcDataManager>.Instance.contentRewardPlaceListMax);

        List<fcDataInfoEquipmentStat> statGroupList = null;
        // If the stat group is missing, this block is skipped and both option bounds keep their
        // current values.
        if(fcSingleton<fcDataManager>.Instance.GetEquipmentStatGroupData(_statGroupKey,ref statGroupList))
        {

            _optionMinNum = 0;
            _optionMaxNum = 0;

            int optioninvalidCount = 0;
            int optionMostStrongCount = 0;
            int optionMaxCount = 0;

            // Rows whose type is Count or whose rate is zero or below are skipped. Every other row
            // raises optionMaxCount to its _groupNum. A NoGain row at exactly 100 rate counts as a
            // group that never rolls a stat. A NoGain row at any other positive rate counts as a
            // group that may roll nothing.
            foreach (fcDataInfoEquipmentStat data in statGroupList)
            {
                if (data._equipmentStatType == EquipmentStatType.Count)
                    continue;

                if (data._statTypeRate <= 0)
                    continue;

                optionMaxCount = Mathf.Max(data._groupNum, optionMaxCount);

                if (data._equipmentStatType == EquipmentStatType.NoGain && data._statTypeRate == 100f)
                {
                    optionMostStrongCount += 1;
                    continue;
                }
                else if (data._equipmentStatType == EquipmentStatType.NoGain && data._statTypeRate != 100f)
                    optioninvalidCount += 1;                
            }

            // Groups that always roll nothing are taken out of the maximum. The minimum also drops
            // by one for each group that might roll nothing, with a floor of 0. Example: the
            // highest _groupNum is 3, one NoGain row has rate 100 and one has rate 40. The maximum
            // becomes 3-1=2 and the minimum becomes 2-1=1.
            optionMaxCount = optionMaxCount - optionMostStrongCount;

            _optionMinNum = Mathf.Max(0, optionMaxCount - optioninvalidCount);
            _optionMaxNum = optionMaxCount;
        }


        return true;
    }


    /// <summary>
    /// Checks the type sentinel, then the grade sentinel, then the icon, and stops at the first
    /// failure. It returns whatever PrintError returns for that message.
    /// </summary>
    public override bool CheckData()
    {
        if (_equipmentType == EQUIPMENT_TYPE.Count)
            return PrintError("equipment type is error !!! ", true);        

        if (_itemGrade == ITEM_GRADE_TYPE.Count)
            return PrintError("equipment item grade is error !!! ", true);       

        if (_icon == string.Empty)
            return PrintError("equipment item icon is null !!! ", true); 

        return true;
    }
}
                                 
                        
/// <summary>
/// Index of additional-stat rows: rarity maps to the list of rows in load order. Equipment type is
/// not part of the key.
/// </summary>
public class fcDataInfoEquipmentAddStatGroupData
{

    private Dictionary< ITEM_RARITY_TYPE, List<fcDataInfoEquipmentAddStat> > _dicAddStatGroupData = new Dictionary<ITEM_RARITY_TYPE, List<fcDataInfoEquipmentAddStat>>();

    /// <summary>
    /// Creates the rarity's list the first time that rarity appears, then appends the row.
    /// Duplicate rows are kept as separate entries.
    /// </summary>
    public void SetData(fcDataInfoEquipmentAddStat data)
    {
        List<fcDataInfoEquipmentAddStat> list = null;

        if(!_dicAddStatGroupData.TryGetValue(data._rarity,out list))
        {
            list = new List<fcDataInfoEquipmentAddStat>();
            _dicAddStatGroupData.Add(data._rarity,list);
        }

        list.Add(data);
    }

    /// <summary>
    /// Returns null when the rarity has no rows. Otherwise it returns a new list, possibly empty,
    /// of the rows whose _equipmentGrade equals grade, across all equipment types.
    /// </summary>
    public List<fcDataInfoEquipmentAddStat> GetData( ITEM_RARITY_TYPE rarity , int grade)
    {
        List<fcDataInfoEquipmentAddStat> resultData = null;

        List<fcDataInfoEquipmentAddStat> list = null;

        if(_dicAddStatGroupData.TryGetValue(rarity,out list))
            resultData = list.FindAll( (x) => x._equipmentGrade == grade );

        return resultData;      
    } 
    
}

/// <summary>
/// One additional-stat row: equipment type, rarity and grade. It is registered with the manager in
/// DoSubAfterLoad.
/// </summary>
public class fcDataInfoEquipmentAddStat : fcDataInfoBase
{    
    public EQUIPMENT_TYPE   _equipmentType = EQUIPMENT_TYPE.Count;  
    /// <summary>
    /// Count marks an unset rarity.
    /// </summary>
    public ITEM_RARITY_TYPE _rarity        = ITEM_RARITY_TYPE.Count;    
    public int              _equipmentGrade;    


    /// <summary>
    /// Reads the base columns, then EquipmentType, EquipmentRarity and EquipmentGrade. It returns
    /// FAIL at the first column that can't be read.
    /// </summary>
    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {

        fcE_DATA_LOAD_RESULT result = base.Load(dataSheet);

        if (result != fcE_DATA_LOAD_RESULT.OK) return result;
        string strType = string.Empty;


        if (dataSheet.GetData("EquipmentType", ref strType) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        _equipmentType = fcDataType.GetEquipmentType(strType);

        if (dataSheet.GetData("EquipmentRarity", ref strType) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        _rarity        = fcDataType.GetItemRarityType(strType);


        if (dataSheet.GetData("EquipmentGrade", ref _equipmentGrade) == false) return fcE_DATA_LOAD_RESULT.FAIL;   

        return fcE_DATA_LOAD_RESULT.OK;
    }


    /// <summary>
    /// Registers the row with the manager. Unlike other rows here, it does not call the base
    /// DoSubAfterLoad, and it always returns true.
    /// </summary>
    public override bool DoSubAfterLoad()
    {
        fcSingleton<fcDataManager>.Instance.SetEquipmentAddStatData(this);

        return true;
    }
}

/// <summary>
/// One break row, linking a break group to a reward group for a given equipment grade and level.
/// </summary>
public class fcDataInfoEquipmentBreak : fcDataInfoBase
{    
    public int _breakGroupKey;  
    public int _rewardGroupKey;  
    public int _grade;
    public int _level;


    /// <summary>
    /// Reads the base columns, then the four integer columns in order. It stops with FAIL at the
    /// first column that can't be read.
    /// </summary>
    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT result = base.Load(dataSheet);

        if (result != fcE_DATA_LOAD_RESULT.OK) return result;

        if (dataSheet.GetData("BreakGroupKey", ref _breakGroupKey) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("RewardGroupKey", ref _rewardGroupKey) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("EquipmentGrade", ref _grade) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("EquipmentLevel", ref _level) == false) return fcE_DATA_LOAD_RESULT.FAIL;

        return fcE_DATA_LOAD_RESULT.OK;
    }


    /// <summary>
    /// The base DoAfterLoad result is ignored. The row is registered by break group and true is
    /// returned either way.
    /// </summary>
    public override bool DoAfterLoad()
    {
        base.DoAfterLoad();

        fcSingleton<fcDataManager>.Instance.SetEquipmentBreakGroupKey(this);        

        return true;
    }
}
/// <summary>
/// An item key and a quantity needed for an enhance or level-up.
/// </summary>
public class fcDataInfoEquipmentUpGradeSourceInfo
{
    public int _itemKey;
    public int _itemValue;


    /// <summary>
    /// Leaves both fields at 0.
    /// </summary>
    public fcDataInfoEquipmentUpGradeSourceInfo()
    {

    }


    public fcDataInfoEquipmentUpGradeSourceInfo(int itemKey, int itemValue)
    {
        _itemKey = itemKey;
        _itemValue = itemValue;
    }
}

/// <summary>
/// Index of enhance rows: rarity maps to a map from grade to one row. Equipment type is not part of
/// the key, so each rarity and grade pair holds a single row.
/// </summary>
public class fcDataInfoEquipmentEnhanceGroupData
{
    private Dictionary<ITEM_RARITY_TYPE, Dictionary<int, fcDataInfoEquipmentEnhance>> _dicEnhanceGroupData = new Dictionary<ITEM_RARITY_TYPE, Dictionary<int, fcDataInfoEquipmentEnhance>>();

    /// <summary>
    /// Adds the row under its rarity and _useEquipmentGrade. If that pair already has a row, the
    /// new row replaces it, so the last row loaded wins.
    /// </summary>
    public void SetData(fcDataInfoEquipmentEnhance data)
    {
        Dictionary<int, fcDataInfoEquipmentEnhance> dicData = null;

        if (!_dicEnhanceGroupData.TryGetValue(data._rarity, out dicData))
        {
            dicData = new Dictionary<int, fcDataInfoEquipmentEnhance>();
            dicData.Add(data._useEquipmentGrade, data);

            _dicEnhanceGroupData.Add(data._rarity, dicData);
        }
        else
        {
            if (dicData.ContainsKey(data._useEquipmentGrade))
                dicData.Remove(data._useEquipmentGrade);

            dicData.Add(data._useEquipmentGrade, data);
        }
    }

    /// <summary>
    /// Returns the row for that rarity and grade, or null when either key is absent.
    /// </summary>
    public fcDataInfoEquipmentEnhance GetData(ITEM_RARITY_TYPE rarity, int grade)
    {
        fcDataInfoEquipmentEnhance fcDataInfoData = null;

        Dictionary<int, fcDataInfoEquipmentEnhance> dicData = null;

        if (_dicEnhanceGroupData.TryGetValue(rarity, out dicData))
        {
            if (!dicData.TryGetValue(grade, out fcDataInfoData))
                fcDataInfoData = null;
        }

        return fcDataInfoData;
    }
}

/// <summary>
/// One enhance row: equipment type, rarity, grade used, source items, gold cost and thirteen flat
/// stat bonuses.
/// </summary>
public class fcDataInfoEquipmentEnhance : fcDataInfoBase
{
    public EQUIPMENT_TYPE   _equipmentType      = EQUIPMENT_TYPE.Count;
    public ITEM_RARITY_TYPE _rarity             = ITEM_RARITY_TYPE.Count;   
    public int              _useEquipmentGrade;
    /// <summary>
    /// The number of source items the sheet declares. _lstSourceInfo can hold fewer if reading
    /// stops early.
    /// </summary>
    public int              _sourceItemNum;
    public int              _costGold;

    public float _addAttack       ;
    public float _addMagicAttack  ;
    public float _addDefense      ;
    public float _addResMagic     ;
    public float _addHp           ;
    public float _addAttackSpeed  ;
    public float _addCriticalRate ;
    public float _addDodgeRate    ;
    public float _addBlockRate    ;
    public float _addResCCRate    ;
    public float _addResDebuffRate;
    public float _addCoolDownSpeed;
    public float _addRecoveryRate;


    /// <summary>
    /// Filled by Load from the numbered SourceItemKey_i and SourceItemValue_i column pairs.
    /// </summary>
    public List<fcDataInfoEquipmentUpGradeSourceInfo> _lstSourceInfo = new List<fcDataInfoEquipmentUpGradeSourceInfo>();

    /// <summary>
    /// Reads the base columns, then type, rarity, grade and source items, then gold and each stat
    /// bonus. A missing fixed column gives FAIL, but a missing source pair does not.
    /// </summary>
    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT result = base.Load(dataSheet);

        if (result != fcE_DATA_LOAD_RESULT.OK) return result;

        string str = string.Empty;
        if (dataSheet.GetData("EquipmentType", ref str) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        _equipmentType = fcDataType.GetEquipmentType(str);

        if (dataSheet.GetData("EquipmentRarity", ref str) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        _rarity = fcDataType.GetItemRarityType(str);


        if (dataSheet.GetData("UseEquipmentGrade", ref _useEquipmentGrade) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        
        if (dataSheet.GetData("SourceItemNum", ref _sourceItemNum) == false) return fcE_DATA_LOAD_RESULT.FAIL;

        // Reads pairs from index 0 upward and stops at the first pair that is missing or has a key
        // or value of 0 or less. Example: with SourceItemNum 3 and pair 1 holding key 0, only pair
        // 0 is kept.
        for (int i = 0; i < _sourceItemNum; i++)
        {
            int itemKey = 0;
            int itemValue = 0;

            if (dataSheet.GetData("SourceItemKey_" + i.ToString(), ref itemKey) == false)
                break;

            if (dataSheet.GetData("SourceItemValue_" + i.ToString(), ref itemValue) == false)
                break;

            if (itemKey <= 0 || itemValue <= 0)
                break;

            _lstSourceInfo.Add(new fcDataInfoEquipmentUpGradeSourceInfo(itemKey, itemValue));
        }

        if (dataSheet.GetData("CostGold", ref _costGold) == false) return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData("AddAttack", ref _addAttack) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("AddMagicAttack", ref _addMagicAttack) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("AddDefense", ref _addDefense) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("AddResMagic", ref _addResMagic) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("AddHP", ref _addHp) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("AddAttackSpeed", ref _addAttackSpeed) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("AddCriticalRate", ref _addCriticalRate) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("AddDodgeRate", ref _addDodgeRate) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("AddBlockRate", ref _addBlockRate) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("AddResCCRate", ref _addResCCRate) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("AddResDebuffRate", ref _addResDebuffRate) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("AddCoolDownSpeed", ref _addCoolDownSpeed) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("AddRecoveryRate", ref _addRecoveryRate) == false) return fcE_DATA_LOAD_RESULT.FAIL;

        return fcE_DATA_LOAD_RESULT.OK;
    }

    /// <summary>
    /// Registers the row with the manager and always returns true. It does not call the base
    /// DoSubAfterLoad.
    /// </summary>
    public override bool DoSubAfterLoad()
    {
        fcSingleton<fcDataManager>.Instance.SetEquipmentEnhanceData(this);

        return true;
    }

    /// <summary>
    /// Rejects a row with an unset type, or a row without at least one valid source pair.
    /// </summary>
    public override bool CheckData()
    { 
        if (_equipmentType == EQUIPMENT_TYPE.Count)
            return PrintError("equipment type is error !!! ", true);

        if (_sourceItemNum <= 0 || _lstSourceInfo.Count == 0)
            return PrintError("equipment sourceItem is invalid !!! ", true);    

        return true;
    }


    /// <summary>
    /// Maps a stat type to its bonus field. Types not listed, such as NoGain, give 0.
    /// </summary>
    public float GetAddStatValue(EquipmentStatType type)
    {

        switch (type)
        {
            case EquipmentStatType.Attack: return _addAttack;
            case EquipmentStatType.MagicAttack: return _addMagicAttack;
            case EquipmentStatType.Defense: return _addDefense;
            case EquipmentStatType.ResMagic: return _addResMagic;
            case EquipmentStatType.Hp: return _addHp;
            case EquipmentStatType.AttackSpeed: return _addAttackSpeed;
            case EquipmentStatType.CriticalRate: return _addCriticalRate;
            case EquipmentStatType.DodgeRate: return _addDodgeRate;
            case EquipmentStatType.BlockRate: return _addBlockRate;
            case EquipmentStatType.ResCCRate: return _addResCCRate;
            case EquipmentStatType.ResDebuffRate: return _addResDebuffRate;
            case EquipmentStatType.CoolDownSpeed: return _addCoolDownSpeed;
            case EquipmentStatType.RecoveryRate: return _addRecoveryRate;
        }

        return 0;

    }
}

/// <summary>
/// Index of level-up rows: rarity maps to grade, which maps to a list of rows in load order, one
/// entry per level.
/// </summary>
public class fcDataInfoEquipmentLevelupGroupData
{

    private Dictionary<ITEM_RARITY_TYPE, Dictionary<int, List<fcDataInfoEquipmentLevelUp>>> _dicLevelupGroupData = new Dictionary<ITEM_RARITY_TYPE, Dictionary<int, List<fcDataInfoEquipmentLevelUp>>>();

    /// <summary>
    /// Creates the rarity and grade containers as needed and appends the row. Rows with the same
    /// level are all kept.
    /// </summary>
    public void SetData(fcDataInfoEquipmentLevelUp data)
    {
        Dictionary<int, List<fcDataInfoEquipmentLevelUp>> dicData = null;

        if (!_dicLevelupGroupData.TryGetValue(data._rarity, out dicData))
        {
            dicData = new Dictionary<int, List<fcDataInfoEquipmentLevelUp>>();
            List<fcDataInfoEquipmentLevelUp> list = new List<fcDataInfoEquipmentLevelUp>();
            list.Add(data);

            dicData.Add(data._equipmentGrade, list);
            _dicLevelupGroupData.Add(data._rarity, dicData);
        }
        else
        {
            List<fcDataInfoEquipmentLevelUp> list = null;

            if (!dicData.TryGetValue(data._equipmentGrade, out list))
            {
                list = new List<fcDataInfoEquipmentLevelUp>();

                dicData.Add(data._equipmentGrade, list);
            }

            list.Add(data);
        }
    }

    /// <summary>
    /// Returns the first row in load order whose _useEquipmetnLevel equals level. It returns null
    /// when the rarity, the grade or the level is absent.
    /// </summary>
    public fcDataInfoEquipmentLevelUp GetData(ITEM_RARITY_TYPE rarity, int grade, int level)
    {
        fcDataInfoEquipmentLevelUp fcDataInfoData = null;

        List<fcDataInfoEquipmentLevelUp> list = null;
        Dictionary<int, List<fcDataInfoEquipmentLevelUp>> dicData = null;

        if (_dicLevelupGroupData.TryGetValue(rarity, out dicData))
        {
            if (!dicData.TryGetValue(grade, out list))
                return fcDataInfoData;

            return list.Find(x => x._useEquipmetnLevel == level);
        }

        return fcDataInfoData;
    }
}

/// <summary>
/// One level-up row: type, rarity, grade, level, source items, gold cost, success rates and
/// thirteen flat stat bonuses.
/// </summary>
public class fcDataInfoEquipmentLevelUp : fcDataInfoBase
{
    public EQUIPMENT_TYPE _equipmentType     = EQUIPMENT_TYPE.Count;
    public ITEM_RARITY_TYPE _rarity          = ITEM_RARITY_TYPE.Count;
    public int              _equipmentGrade;
    /// <summary>
    /// The level this row applies to, and the value fcDataInfoEquipmentLevelupGroupData.GetData
    /// matches on.
    /// </summary>
    public int              _useEquipmetnLevel;
    public int              _sourceItemNum;
    public int              _costGold;
    public float            _successRate;
    public float            _greatSuccessRate;

    public float _addAttack       ;
    public float _addMagicAttack  ;
    public float _addDefense      ;
    public float _addResMagic     ;
    public float _addHp           ;
    public float _addAttackSpeed  ;
    public float _addCriticalRate ;
    public float _addDodgeRate    ;
    public float _addBlockRate    ;
    public float _addResCCRate    ;
    public float _addResDebuffRate;
    public float _addCoolDownSpeed;
    public float _addRecoveryRate;


    /// <summary>
    /// Filled by Load with the same stop-at-first-missing-or-non-positive rule as the enhance row.
    /// </summary>
    public List< fcDataInfoEquipmentUpGradeSourceInfo > _lstSourceInfo = new List<fcDataInfoEquipmentUpGradeSourceInfo>();

    /// <summary>
    /// Same column order and failure rules as the enhance row, with EquipmentGrade,
    /// UseEquipmentLevel, SuccessRate and GreatSuccessRate added.
    /// </summary>
    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {       

        fcE_DATA_LOAD_RESULT result = base.Load(dataSheet);

        if (result != fcE_DATA_LOAD_RESULT.OK) return result;

        string str = string.Empty;
        if (dataSheet.GetData("EquipmentType", ref str) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        _equipmentType = fcDataType.GetEquipmentType(str);

        if (dataSheet.GetData("EquipmentRarity", ref str) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        _rarity = fcDataType.GetItemRarityType(str);

        if (dataSheet.GetData("EquipmentGrade", ref _equipmentGrade) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("UseEquipmentLevel", ref _useEquipmetnLevel) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("SourceItemNum", ref _sourceItemNum) == false) return fcE_DATA_LOAD_RESULT.FAIL;

        // Stops at the first pair that is missing or not positive, so the list can end up shorter
        // than _sourceItemNum.
        for (int i = 0; i < _sourceItemNum; i++)
        {
            int itemKey = 0;
            int itemValue = 0;

            if (dataSheet.GetData("SourceItemKey_" + i.ToString(), ref itemKey) == false)
                break;

            if (dataSheet.GetData("SourceItemValue_" + i.ToString(), ref itemValue) == false)
                break;

            if (itemKey <= 0 || itemValue <= 0)
                break;

            _lstSourceInfo.Add(new fcDataInfoEquipmentUpGradeSourceInfo(itemKey, itemValue));
        }
        if (dataSheet.GetData("CostGold", ref _costGold) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("SuccessRate", ref _successRate) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("GreatSuccessRate", ref _greatSuccessRate) == false) return fcE_DATA_LOAD_RESULT.FAIL;


        if (dataSheet.GetData("AddAttack", ref _addAttack) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("AddMagicAttack", ref _addMagicAttack) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("AddDefense", ref _addDefense) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("AddResMagic", ref _addResMagic) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("AddHP", ref _addHp) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("AddAttackSpeed", ref _addAttackSpeed) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("AddCriticalRate", ref _addCriticalRate) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("AddDodgeRate", ref _addDodgeRate) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("AddBlockRate", ref _addBlockRate) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("AddResCCRate", ref _addResCCRate) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("AddResDebuffRate", ref _addResDebuffRate) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("AddCoolDownSpeed", ref _addCoolDownSpeed) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("AddRecoveryRate", ref _addRecoveryRate) == false) return fcE_DATA_LOAD_RESULT.FAIL;

        return fcE_DATA_LOAD_RESULT.OK;
    }

    /// <summary>
    /// Registers the row with the manager's level data and always returns true.
    /// </summary>
    public override bool DoSubAfterLoad()
    {
        fcSingleton<fcDataManager>.Instance.SetEquipmentLevelData(this);

        return true;
    }

    /// <summary>
    /// Same checks as the enhance row: a type must be set and at least one valid source pair must
    /// be present.
    /// </summary>
    public override bool CheckData()
    {
        if (_equipmentType == EQUIPMENT_TYPE.Count)
            return PrintError("equipment type is error !!! ", true);    

        if (_sourceItemNum <= 0 || _lstSourceInfo.Count == 0)
            return PrintError("equipment sourceItem is invalid !!! ", true);       

        return true;
    }
    


    /// <summary>
    /// Maps a stat type to its bonus field. Types not listed, such as NoGain, give 0.
    /// </summary>
    public float GetAddStatValue( EquipmentStatType type )
    {

        switch (type)
        {
            case EquipmentStatType.Attack        : return _addAttack;
            case EquipmentStatType.MagicAttack   : return _addMagicAttack;
            case EquipmentStatType.Defense       : return _addDefense;
            case EquipmentStatType.ResMagic      : return _addResMagic;
            case EquipmentStatType.Hp            : return _addHp;
            case EquipmentStatType.AttackSpeed   : return _addAttackSpeed;
            case EquipmentStatType.CriticalRate  : return _addCriticalRate;
            case EquipmentStatType.DodgeRate     : return _addDodgeRate;
            case EquipmentStatType.BlockRate     : return _addBlockRate;
            case EquipmentStatType.ResCCRate     : return _addResCCRate;
            case EquipmentStatType.ResDebuffRate : return _addResDebuffRate;
            case EquipmentStatType.CoolDownSpeed : return _addCoolDownSpeed;
            case EquipmentStatType.RecoveryRate  : return _addRecoveryRate;
        }

        return 0;
       
    }   
         
}

/// <summary>
/// One entry of a stat group. Rows sharing _statGroupKey form the group that
/// fcDataInfoEquipment.DoSubAfterLoad reads to derive its option bounds.
/// </summary>
public class fcDataInfoEquipmentStat : fcDataInfoBase
{   
    public int              _statGroupKey;
    /// <summary>
    /// The option slot this entry belongs to. The highest value among usable entries sets the
    /// equipment's maximum option count.
    /// </summary>
    public int              _groupNum;
    
    /// <summary>
    /// NoGain is the default. It also marks an entry that gives no stat, and the option count
    /// treats it specially.
    /// </summary>
    public EquipmentStatType _equipmentStatType = EquipmentStatType.NoGain;
    /// <summary>
    /// A rate of 0 or less excludes the entry from the option count. A NoGain entry at exactly 100
    /// marks a slot that never rolls a stat.
    /// </summary>
    public float            _statTypeRate;
    public float            _statMinValue;
    public float            _statMaxValue;


    /// <summary>
    /// Reads the base columns and then each stat column, stopping with FAIL at the first that can't
    /// be read. Once all of them are read, it registers the row with the manager.
    /// </summary>
    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {

        fcE_DATA_LOAD_RESULT result = base.Load(dataSheet);

        if (result != fcE_DATA_LOAD_RESULT.OK) return result;

        if (dataSheet.GetData("StatGroupKey", ref _statGroupKey) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("GroupNum", ref _groupNum) == false) return fcE_DATA_LOAD_RESULT.FAIL;


        string str = string.Empty;
        if (dataSheet.GetData("EquipmentStatType", ref str) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        _equipmentStatType = fcDataType.GetEquipmentStatType(str);


        if (dataSheet.GetData("StatTypeRate", ref _statTypeRate) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("StatMinValue", ref _statMinValue) == false) return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData("StatMaxValue", ref _statMaxValue) == false) return fcE_DATA_LOAD_RESULT.FAIL;

        // Registration happens here in Load rather than in an after-load hook. The equipment
        // lookup by _statGroupKey only sees rows that were registered before it runs.
        fcSingleton<fcDataManager>.Instance.SetEquipmentStatGroupData(this);

        return fcE_DATA_LOAD_RESULT.OK;
    }


  
}

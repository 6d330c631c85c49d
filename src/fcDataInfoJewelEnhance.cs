/// <summary>
/// Reads one jewel enhancement entry: group key, grade, group number, skill or stat type, rate, an
/// integer skill value and a float stat value. DoAfterLoad first registers it with SetJewelEnhance
/// and then returns the base step's result.
/// </summary>
public class fcDataInfoJewelEnhance : fcDataInfoBase {
	public int _groupKey; //group key
	public int _useGrade;
	public int _groupNum;
	
	/// <summary>
	/// Count is the initial value; Load replaces it with whatever fcDataType.GetJewelSkillStatType
	/// returns for the SkillStatType cell.
	/// </summary>
	public JewelSkillStatType _jewelSkillStatType = JewelSkillStatType.Count;
	public float _rate; //rate
	
	/// <summary>
	/// The skill value is read as an int and the stat value as a float, each from its own column.
	/// </summary>
	public int _skill_value;
	public float _stat_value;

	public fcDataInfoJewelEnhance()
	{
	}
	
	public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
	{
		fcE_DATA_LOAD_RESULT t_rt = base.Load(dataSheet);
		if (t_rt != fcE_DATA_LOAD_RESULT.OK) return t_rt;
		
		string t_String = string.Empty;

		if (!dataSheet.GetData("GroupKey", ref _groupKey, false)) return fcE_DATA_LOAD_RESULT.FAIL;
		if (!dataSheet.GetData("UseGrade", ref _useGrade, false)) return fcE_DATA_LOAD_RESULT.FAIL;
		if (!dataSheet.GetData("GroupNum", ref _groupNum, false)) return fcE_DATA_LOAD_RESULT.FAIL;
		
		if (!dataSheet.GetData("SkillStatType", ref t_String, false))
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		_jewelSkillStatType = fcDataType.GetJewelSkillStatType(t_String);
		if (!dataSheet.GetData("Rate", ref _rate, false)) return fcE_DATA_LOAD_RESULT.FAIL;
		
		if (!dataSheet.GetData("SkillValue", ref _skill_value, false)) return fcE_DATA_LOAD_RESULT.FAIL;
			if (!dataSheet.GetData("StatValue", ref _stat_value, false)) return fcE_DATA_LOAD_RESULT.FAIL;
		
		return fcE_DATA_LOAD_RESULT.OK;
	}

	public override bool DoAfterLoad()
	{
		fcSingleton<fcDataManager>.Instance.SetJewelEnhance(this);
		return base.DoAfterLoad();
	}
	
}

/// <summary>
/// Reads a jewel skill or stat entry: group key, group number, skill or stat type, rate, an integer
/// skill value and a float stat value. Unlike the enhance table, it has no grade column.
/// DoAfterLoad only returns the base step's result, so this class registers nothing with the
/// manager itself.
/// </summary>
public class fcDataInfoJewelSkillStat : fcDataInfoBase {
	public int _groupKey; //group key
	public int _groupNum;
	
	public JewelSkillStatType _jewelSkillStatType = JewelSkillStatType.Count;
	public float _rate; //rate

	public int _skill_value;
	public float _stat_value;

	public fcDataInfoJewelSkillStat()
	{
	}
	
	public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
	{
		fcE_DATA_LOAD_RESULT t_rt = base.Load(dataSheet);
		if (t_rt != fcE_DATA_LOAD_RESULT.OK) return t_rt;
		
		string t_String = string.Empty;

		if (!dataSheet.GetData("GroupKey", ref _groupKey, false)) return fcE_DATA_LOAD_RESULT.FAIL;
		if (!dataSheet.GetData("GroupNum", ref _groupNum, false)) return fcE_DATA_LOAD_RESULT.FAIL;
		
		if (!dataSheet.GetData("SkillStatType", ref t_String, false))
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		_jewelSkillStatType = fcDataType.GetJewelSkillStatType(t_String);
		// Rate is read as a float, and a failed read of it or of either value column returns FAIL.
		if (!dataSheet.GetData("Rate", ref _rate, false)) return fcE_DATA_LOAD_RESULT.FAIL;
		
		if (!dataSheet.GetData("SkillValue", ref _skill_value, false)) return fcE_DATA_LOAD_RESULT.FAIL;
			if (!dataSheet.GetData("StatValue", ref _stat_value, false)) return fcE_DATA_LOAD_RESULT.FAIL;
		
		return fcE_DATA_LOAD_RESULT.OK;
	}

	public override bool DoAfterLoad()
	{
		return base.DoAfterLoad();
	}
}

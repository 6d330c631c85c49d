/// <summary>
/// Reads a jewel break row (group key, grade and reward group key). DoAfterLoad calls the base step
/// and ignores its result, then registers the row with SetJewelBreakGroupKey and always returns
/// true.
/// </summary>
public class fcDataInfoJewelBreak : fcDataInfoBase {
	public int	_groupKey; //group key
	public int _useGrade; //grade
	public int _rewardGroupkey;

	public fcDataInfoJewelBreak()
	{
	}

	public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
	{
		fcE_DATA_LOAD_RESULT t_rt = base.Load(dataSheet);
		if (t_rt != fcE_DATA_LOAD_RESULT.OK) return t_rt;

		if (!dataSheet.GetData("GroupKey", ref _groupKey, false)) return fcE_DATA_LOAD_RESULT.FAIL;
		if (!dataSheet.GetData("UseGrade", ref _useGrade, false)) return fcE_DATA_LOAD_RESULT.FAIL;
		if (!dataSheet.GetData("RewardGroupKey", ref _rewardGroupkey, false)) return fcE_DATA_LOAD_RESULT.FAIL;

		return fcE_DATA_LOAD_RESULT.OK;
	}

	public override bool DoAfterLoad()
	{
		base.DoAfterLoad();

		fcSingleton<fcDataManager>.Instance.SetJewelBreakGroupKey(this);

		return true;
	}
}

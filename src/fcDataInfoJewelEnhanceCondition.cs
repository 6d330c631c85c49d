/// <summary>
/// Reads what a jewel enhancement of one group and grade requires: a gold cost and JEWEL_SOURCE_MAX
/// source items, each with an item key and count. DoAfterLoad registers the row with
/// SetJewelEnhanceCondition before the base step.
/// </summary>
public class fcDataInfoJewelEnhanceCondition : fcDataInfoBase {
	public class SourceInfo
	{
		internal int _itemKey;
		internal int _count;
	}
	public static readonly int JEWEL_SOURCE_MAX = 2;

	public int _groupKey; //group key
	public int _useGrade; //grade

	public SourceInfo[] _sourceItems = new SourceInfo[JEWEL_SOURCE_MAX];
	public int _costGold;

	public fcDataInfoJewelEnhanceCondition()
	{
	}
	
	public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
	{
		fcE_DATA_LOAD_RESULT t_rt = base.Load(dataSheet);
		if (t_rt != fcE_DATA_LOAD_RESULT.OK) return t_rt;

		if (!dataSheet.GetData("GroupKey", ref _groupKey, false)) return fcE_DATA_LOAD_RESULT.FAIL;
		if (!dataSheet.GetData("UseGrade", ref _useGrade, false)) return fcE_DATA_LOAD_RESULT.FAIL;

		if (!dataSheet.GetData("CostGold", ref _costGold, false)) return fcE_DATA_LOAD_RESULT.FAIL;

		// Builds column names by appending the index: SourceItem_Key_0 and SourceItem_Value_0,
		// then _1. A failed read returns at once, leaving this slot and later slots null.
		for (int i = 0; i < JEWEL_SOURCE_MAX; ++i)
		{
			SourceInfo info = new SourceInfo();

			if (!dataSheet.GetData("SourceItem_Key_" + i, ref info._itemKey, false)) return fcE_DATA_LOAD_RESULT.FAIL;
			if (!dataSheet.GetData("SourceItem_Value_" + i, ref info._count, false)) return fcE_DATA_LOAD_RESULT.FAIL;

			_sourceItems[i] = info;
		}

		return fcE_DATA_LOAD_RESULT.OK;
	}

	public override bool DoAfterLoad()
	{
		fcSingleton<fcDataManager>.Instance.SetJewelEnhanceCondition(this);
		return base.DoAfterLoad();
	}
}

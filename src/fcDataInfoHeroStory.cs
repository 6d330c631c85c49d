/*
 * Reads one hero story row from a data sheet. Fixed keys come first, then up to five hero keys and
 * five hero levels. After that it lowers the manager's shared minimum story level and registers
 * the row with the manager. Load_Trans fills the title text separately.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcDataInfoHeroStory : fcDataInfoBase {
	public int 		_groupKey;						// 그룹키값 0 : 스토리 그룹키 1 : 이벤트 그룹키
	public int 		_stageStep;						// 실행할 스텝값

	//액션키
	public int		_stageKey;						// 컨테이너 or 대사 or 연출액션 키값

	public int		_rewardGroupKey;				// 보상지급 그룹키값

	private string	_titleTextKey = string.Empty;
	public string	_titleText = string.Empty;	// 타이틀 텍스트
	public	List<int>	_lstHeroKey = new List<int>();
	public	List<int>	_lstHeroLevel = new List<int>();
	public fcDataInfoHeroStory()
	{
	}
	
	public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
	{
		fcE_DATA_LOAD_RESULT t_rt = base.Load(dataSheet);
		if (t_rt != fcE_DATA_LOAD_RESULT.OK) return t_rt;

		if (!dataSheet.GetData("GroupKey", ref _groupKey, false)) return fcE_DATA_LOAD_RESULT.FAIL;
		if (!dataSheet.GetData("StageStep", ref _stageStep, false)) return fcE_DATA_LOAD_RESULT.FAIL;
		if (!dataSheet.GetData("StageKey", ref _stageKey, false)) return fcE_DATA_LOAD_RESULT.FAIL;

		if (!dataSheet.GetData("RewardGroupKey", ref _rewardGroupKey, false)) return fcE_DATA_LOAD_RESULT.FAIL;

		int t_key = 0;
		// HeroKey_0 through HeroKey_4 are read and only positive values are kept, so the list can
		// hold fewer than five entries. For example, keys 0,12,0,7,0 give [12,7]. SetListKey's
		// result is not checked, so a column that GetData rejects just adds nothing.
		for (int i = 0; i < 5; ++i)
		{
			SetListKey(dataSheet, string.Format("HeroKey_{0}", i), ref t_key, _lstHeroKey);
		}

		for (int i = 0; i < 5; ++i)
		{
			SetListKey(dataSheet, string.Format("HeroLevel_{0}", i), ref t_key, _lstHeroLevel);
		}
		// Folds the positive levels into the manager's running minimum. For example, levels [5,3]
		// with a current minimum of 10 leave 3.
		for (int i = 0; i < _lstHeroLevel.Count; ++i)
		{
			if (_lstHeroLevel[i] > 0)
				fcSingleton<fcDataManager>.Instance.minimumHeroStoryLevel = Mathf.Min(fcSingleton<fcDataManager>.Instance.minimumHeroStoryLevel, _lstHeroLevel[i]);
		}
		fcSingleton<fcDataManager>.Instance.SetHeroStory(this);

		return fcE_DATA_LOAD_RESULT.OK;
	}

	/// <summary>
	/// Uses the caller's key variable as scratch and appends it only when the read succeeds and the
	/// value is above zero.
	/// </summary>
	private fcE_DATA_LOAD_RESULT SetListKey(fcDataSheet dataSheet, string strkey, ref int key, List<int> lst)
	{
		if (!dataSheet.GetData(strkey, ref key, false)) return fcE_DATA_LOAD_RESULT.FAIL;

		if (key > 0)
			lst.Add(key);

		return fcE_DATA_LOAD_RESULT.OK;
	}

	public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
	{
		Load_Trans_String(dataSheet, "TitleText", ref _titleTextKey, ref _titleText, load_text);

		return true;
	}
}

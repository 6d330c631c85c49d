/*
 * Groups level-up stat rows by attack type and finds the row for a given level; it reads nothing
 * from a sheet.
 */
using System.Collections.Generic;

public class fcDataInfoLevelUpStatGroup {
	private Dictionary<HERO_ATTACK_TYPE, List<fcDataInfoLevelUpStat>> _dicLevelUpStat = new Dictionary<HERO_ATTACK_TYPE, List<fcDataInfoLevelUpStat>>();
	
	public Dictionary<HERO_ATTACK_TYPE, List<fcDataInfoLevelUpStat>> dicLevelUpStat
	{
		get { return _dicLevelUpStat; }
	}

	public void SetLevelUpStatData(fcDataInfoLevelUpStat data)
	{
		List<fcDataInfoLevelUpStat> list = null;

		// The first row of an attack type creates its list, and later rows are appended in call
		// order.
		if (!_dicLevelUpStat.TryGetValue(data._attackType, out list)) {
			list = new List<fcDataInfoLevelUpStat>();
			_dicLevelUpStat.Add(data._attackType, list);
		}

		list.Add(data);
	}

	public	fcDataInfoLevelUpStat GetLevelUpStatData(HERO_ATTACK_TYPE heroAttackType, int heroLevel)
	{
		List<fcDataInfoLevelUpStat> _lst = null;
		if (_dicLevelUpStat.TryGetValue(heroAttackType, out _lst)) {
			// Find returns the first row whose _level matches, so with duplicate levels the
			// earliest added wins. No match, or an unknown attack type, yields null.
			return _lst.Find(child => child._level == heroLevel);
		}

		return null;
	}
}

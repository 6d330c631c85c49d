/*
 * Groups talent rows by the stat type they add, so a stat's value can be looked up for a given
 * talent level. SetData files each row under its stat and keeps the highest level seen for that
 * stat. GetData searches that stat's rows for an exact level. GetStatValueByHeroStatType and
 * GetPlayerTalentMaxLevel build on the two dictionaries, and both return 0 when nothing matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcDataInfoPlayerTalentGroup
{
    /// <summary>
    /// Highest _talentLevel seen per stat, kept up to date by SetData; adding levels 3, 1, 5 for
    /// one stat leaves 5.
    /// </summary>
    private Dictionary<HERO_STAT_TYPE, int> _dicTalentGroupMaxLevel = new Dictionary<HERO_STAT_TYPE, int>();
    /// <summary>
    /// Rows per stat in the order they were added; two rows with the same level may both be stored,
    /// and GetData returns the first.
    /// </summary>
    private Dictionary<HERO_STAT_TYPE, List<fcDataInfoPlayerTalent>> _dicTalentGroupData = new Dictionary<HERO_STAT_TYPE, List<fcDataInfoPlayerTalent>>();

    public fcDataInfoPlayerTalentGroup(fcE_HERO_CLASS hero_class)
    {
    }

    public void SetData(fcDataInfoPlayerTalent data)
    {
        List<fcDataInfoPlayerTalent> list = null;

        // The first row for a stat creates its list, and later rows for that stat append to it.
        if (_dicTalentGroupData.TryGetValue(data._addStatType, out list))
        {
            list.Add(data);
        }
        else
        {
            list = new List<fcDataInfoPlayerTalent>();
            list.Add(data);

            _dicTalentGroupData.Add(data._addStatType, list);
        }

        // 최대 레벨 구함
        if (_dicTalentGroupMaxLevel.ContainsKey(data._addStatType) == true)
            _dicTalentGroupMaxLevel[data._addStatType] = Mathf.Max(_dicTalentGroupMaxLevel[data._addStatType], data._talentLevel);
        else
            _dicTalentGroupMaxLevel.Add(data._addStatType, data._talentLevel);
    }

    public bool isData(HERO_STAT_TYPE statType)
    {
        if (_dicTalentGroupData.ContainsKey(statType) == true)
            return true;
        return false;
    }

    public fcDataInfoPlayerTalent GetData(HERO_STAT_TYPE statType, int level)
    {
        List<fcDataInfoPlayerTalent> list = null;

        if (_dicTalentGroupData.TryGetValue(statType, out list))
        {
            // List.Find returns the first row whose level matches, or null when none does.
            return list.Find((child) =>
            {
                return child._talentLevel == level;
            });
        }

        return null;
    }

    public float GetStatValueByHeroStatType(HERO_STAT_TYPE statType, int level)
    {
        // A level of zero or below yields 0 without any lookup.
        if (level <= 0)
            return 0;

        fcDataInfoPlayerTalent data = GetData(statType, level);
        if (data == null)
            return 0;
        else
            return data._statValue;
    }

    public int GetPlayerTalentMaxLevel(HERO_STAT_TYPE statType)
    {
        int level = 0;
        // TryGetValue sets level to 0 for a stat that was never added.
        _dicTalentGroupMaxLevel.TryGetValue(statType, out level);
        return level;
    }
}

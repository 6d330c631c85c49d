/*
 * Holds one friend's hero summary for a visit slot: grade, level, and four skill keys with their
 * levels. The constructor fills everything once, looking the hero up in the data manager, and
 * fcUI_FriendVisitItem reads the result through the getters.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 친구의 캐러반 정보를 담을 클래스.
/// </summary>
public class fcFriendVisitInfo
{
    HERO_GRADE_TYPE _grade;
    int _level;
    fcDataInfoHero _heroData;
    
    /// <summary>
    /// Both arrays have a fixed length of four and start zero-filled. Any entry the constructor
    /// does not copy stays 0.
    /// </summary>
    int[] _skillKeys = new int[4];
    byte[] _skillLevels = new byte[4];

    public fcFriendVisitInfo(int heroKey, HERO_GRADE_TYPE grade, int level, byte[] skilllevels)
    {
        _grade = grade;
        _level = level;
        // A heroKey of 0 returns here, leaving _heroData null, and the display slot hides itself
        // in that case.
        if (heroKey == 0) return;

        _heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(heroKey, fcE_DATAINFO_TYPE.Hero);
        List<fcDataInfoSkill> list = (_heroData != null) ? _heroData.GetSkillDataList() : null;
        if (list != null)
        {
            for (int i = 0; i < 4; i++)
                _skillKeys[i] = list[i]._key;
        }

        // With grade None, the levels are not copied, so all four stay 0 even when skilllevels is
        // given.
        if (grade != HERO_GRADE_TYPE.None && skilllevels != null)
        {
            for (int i = 0; i < 4; i++)
                _skillLevels[i] = skilllevels[i];
        }
    }

    public HERO_GRADE_TYPE p_Grade { get { return _grade; } }
    public int p_Level { get { return _level; } }
    public int[] p_SkillKeys { get { return _skillKeys; } }
    public byte[] p_SkillLevels { get { return _skillLevels; } }
    public fcDataInfoHero p_HeroData { get { return _heroData; } }
}

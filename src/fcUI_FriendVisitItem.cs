/*
 * Fills one friend-visit slot from an fcFriendVisitInfo: grade icon, level text and four skill
 * icons. The slot hides itself when there is no info or no hero data. Each skill shows its real
 * level only when the grade allows that skill or the skill is special; otherwise level 0 is
 * passed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 친구의 캐러반에 들를때 캐러반정보를 표시해줄 슬롯.
/// </summary>
public class fcUI_FriendVisitItem : MonoBehaviour
{
    [SerializeField]
    Image _gradeIcon;

    [SerializeField]
    Text _levelText;

    [SerializeField]
    fcUI_JewelSkillIcon[] _skillIcons = new fcUI_JewelSkillIcon[4];

    public void SetData(fcFriendVisitInfo info)
    {
        if (info == null)
        {
            gameObject.SetActive(false);
            return;
        }
        if (info.p_HeroData == null)
        {
            gameObject.SetActive(false);
            return;
        }

        // A grade of None leaves the icon's previous sprite unchanged.
        if (info.p_Grade != HERO_GRADE_TYPE.None)
        {
            _gradeIcon.sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetHeroGradeSpriteName(info.p_Grade));
        }

        string text = fcSingleton<fcGameText>.Instance.GetText("UI_SkillLevel");
        // The {value} placeholder in the localized text is replaced with the level, for example
        // 12.
        _levelText.text = text.Replace("{value}", info.p_Level.ToString());

        for (int i = 0; i < 4; i++)
        {
            // A skill key of 0 skips the slot, so that icon keeps whatever it showed before.
            if (info.p_SkillKeys[i] != 0 && info.p_SkillLevels != null)
            {
                // The number returned for this skill key, plus one, is checked against the grade
                // by IsEnableSkillPerGrade.
                bool enableSkill = fcUIUtil.IsEnableSkillPerGrade(info.p_Grade, info.p_HeroData.GetArrayNumSkillKey(info.p_SkillKeys[i]) + 1);
                fcDataInfoSkill dataSkill = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(info.p_SkillKeys[i], fcE_DATAINFO_TYPE.Skill);

                if (enableSkill == true || (dataSkill != null && dataSkill.IsSpecialSkill() == true))
                    _skillIcons[i].SetSkillInfo(info.p_SkillKeys[i], info.p_SkillLevels[i]);
                else
                    _skillIcons[i].SetSkillInfo(info.p_SkillKeys[i], 0);
            }
        }
    }

}

/*
 * Tool tip panel that starts hidden, shows a skill's name and description on ShowToolTip and hides
 * on CloseToolTip. Its RectTransform is exposed so the skill manager can place it.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcBattleUI_SkillToolTip : fcMono
{
    private RectTransform _rt;
    public RectTransform rt { get { return _rt; } }
    public Text _txtSkillName;
    public Text _txtSkillDescription;

    void Awake()
    {
        gameObject.SetActive(false);
        _rt = GetComponent<RectTransform>();
    }

    public void ShowToolTip(fcDataInfoSkill skillData)
    {
        if (skillData == null)
        {
            // Null data leaves the panel as it was.
            return;
        }

        if (_txtSkillName != null)
        {
            _txtSkillName.text = skillData._skill_name;
        }

        if (_txtSkillDescription != null)
        {
            _txtSkillDescription.text = skillData._skill_desc;
        }

        this.gameObject.SetActive(true);
    }

    public void CloseToolTip()
    {
        this.gameObject.SetActive(false);
    }
}

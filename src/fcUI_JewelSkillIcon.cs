/*
 * Draws one jewel skill slot, either as a bare "+N" level badge or as a skill icon from the skill
 * table that turns gray when its level is 0. Awake finds the parts by child name, so the prefab
 * needs "ActiveSkill" and "LevelText" children.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_JewelSkillIcon : fcMono
{
    Image _activeSkill;
    Text _skillLevelText;
    static Material s_grayMat;

	private void Awake()
	{
        _activeSkill	= fcUIUtil.FindComponent<Image>(gameObject, "ActiveSkill");
        _skillLevelText = fcUIUtil.FindComponent<Text>(gameObject, "LevelText");
	}

    public void SetData(int ownLevel)
    {
        _activeSkill.gameObject.SetActive(false);

        // The badge is the text's parent. It is hidden at level 0 or below, and level 3, for
        // example, shows "+3".
        _skillLevelText.gameObject.transform.parent.gameObject.SetActive(ownLevel > 0);
        _skillLevelText.text = ownLevel > 0 ? "+" + ownLevel.ToString() : string.Empty;
    }

    public void SetSkillInfo(int skillKey, int skillLevel)
    {
        fcDataInfoSkill dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(skillKey, fcE_DATAINFO_TYPE.Skill);
        _activeSkill.gameObject.SetActive(true);
        _activeSkill.sprite = fcResourceManager.Load<Sprite>(dataInfo._skill_icon, fcE_Preload_Type.None, true);

        _skillLevelText.gameObject.transform.parent.gameObject.SetActive(skillLevel > 0);
        _skillLevelText.text = skillLevel > 0 ? "+" + skillLevel.ToString() : string.Empty;

        if (skillLevel == 0)
        {
            Shader pGrayShader = fcShaderSerializable._valrelio_ui_grayscale_shader;
            // One shared material is made the first time the level is 0. HideAndDontSave means unloading
            // the scene does not destroy it.
            if (s_grayMat == null)
            {
                s_grayMat = new Material(pGrayShader);
                s_grayMat.hideFlags = HideFlags.HideAndDontSave;
            }

            _activeSkill.material = s_grayMat;
        }
        else
        {
            // A null material makes the Image fall back to its default UI material, which removes
            // the gray.
            _activeSkill.material = null;
        }
    }
}

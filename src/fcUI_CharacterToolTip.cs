/*
 * Shows a hero tooltip with the name, class icon, a grade and class line, and one row per skill
 * slot with its icon, level and a bulleted list of abnormal effects. ShowTooltip finds the hero by
 * owned serial number or by data key, closes at once if it is not found, and otherwise starts the
 * SetData coroutine. SetData fills the text and waits one frame so each Text's cached generator
 * holds the new line layout. It then stacks the skill rows downward, grows the background for the
 * last row, and finishes with SetOverScreen and ReleaseAutoClose.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_CharacterToolTip : fcUI_ToolTipBase
{
    /// <summary>
    /// Layout constants: base background height, top y of the first row, minimum row height, gap
    /// between rows and extra bottom padding.
    /// </summary>
    const float _baseBGSizeY = 537.0f;

    const float _startSkillUIPosY = -137.0f;
    const float _txtBaseSize = 103.0f;
    const float _txtItemGap = 8f;
    const float _txtBottomGap = 15.5f;
    
    [Serializable]
    public class SkillData
    {
        [SerializeField] public RectTransform _rt;
        [SerializeField] public Image _imgIcon;
        [SerializeField] public Text _txtLevel;
        [SerializeField] public Text _txtDesc;
        [SerializeField] public RectTransform _rtDesc;
    }

    [SerializeField] private Image _imgBG;
    [SerializeField] private Image _imgClassIcon;
    [SerializeField] private Text _txtName;
    [SerializeField] private Text _txtDesc;
    [SerializeField]
    private List<SkillData> _lstSkill = new List<SkillData>();
        
    /// <summary>
    /// Width and height come from the background, whose height SetData changes to fit the skill
    /// text.
    /// </summary>
    public override float preferredWidth 
    { 
        get { return _imgBG == null ? 0.0f : _imgBG.rectTransform.sizeDelta.x; }
    }

    public override float preferredHeight 
    { 
        get { return _imgBG == null ? 0.0f : _imgBG.rectTransform.sizeDelta.y; }
    }

    /// <summary>
    /// Resolves the owned hero by serial number, then its data by hero_key; either lookup failing
    /// closes the tooltip.
    /// </summary>
    public override void ShowTooltip(ulong serial_no)
    {
        HeroInfo info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(serial_no);
        if (info == null)
        {
            DirectCloseTooltip();
            return;
        }

        fcDataInfoHero heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(info.hero_key,
            fcE_DATAINFO_TYPE.Hero);
        if (heroData == null)
        {
            DirectCloseTooltip();
        }
        
        if (info != null && heroData != null)
        {
            base.ShowTooltip(serial_no);
            StartCoroutine(SetData(heroData));
        }
    }

    /// <summary>
    /// Works from data alone, with no owned hero needed; skill levels still come from the player's
    /// skill dictionary.
    /// </summary>
    public override void ShowTooltip(int key)
    {
        fcDataInfoHero info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(key, fcE_DATAINFO_TYPE.Hero);
        if (info == null)
        {
            DirectCloseTooltip();
        }
        
        if (info != null)
        {
            base.ShowTooltip(key);
            StartCoroutine(SetData(info));
        }
    }

    IEnumerator SetData(fcDataInfoHero heroData)
    {
        if (_txtName)
        {
            _txtName.text = heroData._name;
        }

        if (_imgClassIcon)
        {
            _imgClassIcon.sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetHeroClassToolTipIcon(heroData._heroClass), fcE_Preload_Type.None, true);
        }

        string txtGrade = fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_HEROINFO_Tooltip_Grade_{0}", heroData._heroRarity));
        string txtClass = fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_HEROINFO_Tooltip_HeroClass_{0}", heroData._heroClass));
        string desc = string.Format("{0} {1}", txtGrade, txtClass);

        if (_txtDesc)
        {
            _txtDesc.text = desc;
        }

        for (int i = 0; i < _lstSkill.Count; i++)
        {
            // Only slots that have a matching non-null skill are filled.
            if (heroData._skillArray.Length > i && heroData._skillArray[i] != null)
            {
                if (_lstSkill[i]._imgIcon)
                {
                    _lstSkill[i]._imgIcon.overrideSprite = fcResourceManager.Load<Sprite>(heroData._skillArray[i]._skill_icon, fcE_Preload_Type.None, true);
                }

                StringBuilder sb = new StringBuilder();
                for (int j = 0; j < heroData._skillArray[i]._list_skill_abnormal.Count; j++)
                {
                    // Rage effects are never listed.
                    if (heroData._skillArray[i]._list_skill_abnormal[j]._abnormal_type == fcE_ABNORMAL_TYPE.Rage)
                        continue;

                    fcDataInfoSkillAbnormalText data =
                        fcSingleton<fcDataManager>.Instance.GetSkillAbnormalText(
                            heroData._skillArray[i]._list_skill_abnormal[j]._abnormal_type);
                    if (data != null)
                    {
                        sb.Append("- ");
                        sb.Append(data._strSkillTextName);
                        // Adds a line break between entries but none after the last index.
                        if (j != heroData._skillArray[i]._list_skill_abnormal.Count - 1)
                        {
                            sb.Append("\n");
                        }
                    }
                }

                HeroSkillInfo skillInfo = null;
                fcSingleton<fcPlayerInfo>.Instance.dicHeroSkillInfo.TryGetValue(heroData._skillArray[i]._key,
                    out skillInfo);
                // A skill missing from the player's dictionary shows as Lv.1.
                int level = skillInfo == null ? 1 : skillInfo.skill_level;

                if (_lstSkill[i]._txtLevel)
                {
                    _lstSkill[i]._txtLevel.text = string.Format("Lv.{0}", level);
                }

                if (_lstSkill[i]._txtDesc)
                {
                    _lstSkill[i]._txtDesc.text = sb.ToString();
                }
            }
        }
        
        // Waiting a frame lets the Text components rebuild, so cachedTextGenerator below reports
        // line counts for the new text.
        yield return null;

        float startY = _startSkillUIPosY;
        float bgSize = _baseBGSizeY;

        for (int i = 0; i < _lstSkill.Count; i++)
        {            
            if (_lstSkill[i] == null)
                continue;
            
            if (_lstSkill[i]._rt != null)
            {
                _lstSkill[i]._rt.anchoredPosition = new Vector2(_lstSkill[i]._rt.anchoredPosition.x, startY);
            }

            float textSize = 0;
            if (_lstSkill[i]._txtDesc != null)
            {
                // Text with more than four lines is top-aligned; shorter text is centered
                // vertically.
                _lstSkill[i]._txtDesc.alignment =
                    _lstSkill[i]._txtDesc.cachedTextGenerator.lineCount > 4 
                        ? TextAnchor.UpperLeft : TextAnchor.MiddleLeft;
                
                for (int j = 0; j < _lstSkill[i]._txtDesc.cachedTextGenerator.lineCount; j++)
                {
                    textSize += _lstSkill[i]._txtDesc.cachedTextGenerator.lines[j].height;
                }
            }

            // A row is never shorter than 103, whatever its text measures.
            textSize = Mathf.Max(_txtBaseSize, textSize);

            // Example: a first row 150 high moves the next start from -137 to -137 - (150 + 8) =
            // -295. Only the last row grows the background: 140 high gives 537 + (140 - 103 +
            // 15.5) = 589.5, and 103 high adds just 15.5.
            if (i != _lstSkill.Count - 1) // 마지막 항목을 제외하고. startY 설정
            {
                startY -= textSize + _txtItemGap;
            }
            else
            {
                //마지막 항목이면 배경사이즈 더해줌
                bgSize += Mathf.Max(0, textSize - _txtBaseSize + _txtBottomGap);
            }
        }

        if (_imgBG)
        {
            _imgBG.rectTransform.sizeDelta = new Vector2(_imgBG.rectTransform.sizeDelta.x, bgSize);
        }

        // Runs after the height is final so the tooltip is kept on screen at its new size, and
        // only then is auto-close released.
        SetOverScreen();
        
        ReleaseAutoClose();
    }
}

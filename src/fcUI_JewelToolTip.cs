/*
 * Fills a jewel tooltip from the player's jewel record: name, slot icon, first stat and four skill
 * slots. When the jewel belongs to a hero, slot i shows that hero's i-th skill icon with the
 * jewel's level for that slot; otherwise each slot shows only its level badge. The tooltip's size
 * is read from its BG child and is 0 when that child is missing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class fcUI_JewelToolTip : fcUI_ToolTipBase 
{
    [SerializeField]
    Text _jewelName;
    [SerializeField]
    Image _costumeSlotIcon;
    [SerializeField]
    Image _jewelStatIcon;
    [SerializeField]
    Text _leftSideText;
    [SerializeField]
    Text _rigthSideText;
    [SerializeField]
    fcUI_JewelSkillIcon[] _skillIcons = new fcUI_JewelSkillIcon[4];

    Image    _imgBG;

    fcJewelInfo _jewelinfo;

    public override float preferredWidth { get { return _imgBG == null ? 0.0f : _imgBG.rectTransform.sizeDelta.x; } }
    public override float preferredHeight { get { return _imgBG == null ? 0.0f : _imgBG.rectTransform.sizeDelta.y; } }

    void Awake()
    {
        _imgBG = fcUIUtil.FindComponent<Image>(gameObject, "BG");
    }

    public override void ShowTooltip(ulong serial_no)
    {
        _jewelinfo = fcSingleton<fcPlayerInfo>.Instance.GetJewelInfo(serial_no);
        // An unknown serial closes the tooltip before the base show runs, so nothing is displayed.
        if (null == _jewelinfo)
        {
            DirectCloseTooltip();
            return;
        }
        
        base.ShowTooltip(serial_no);

        fcDataInfoHero BelongHeroData = null;
        _jewelinfo.TryGetBelongHeroData(out BelongHeroData);

        _jewelName.text = _jewelinfo.p_JewelName;
        _costumeSlotIcon.sprite = _jewelinfo.p_JewelSlotIcon;
        _jewelStatIcon.sprite = _jewelinfo.GetJewelStatIcon(0);
        List<fcDataInfoSkill> skillDataList = BelongHeroData != null ? BelongHeroData.GetSkillDataList() : null;

        // Both columns use stat index 0: the slot label and stat text on the left, the slot type
        // name and stat value on the right.
        _leftSideText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Jewel_EquipSlot") + "\n" + _jewelinfo.GetJewelStatString(0);
        _rigthSideText.text = fcUIUtil.GetCostumeTypeName(_jewelinfo.JewelData._slot_type) + "\n" + _jewelinfo.p_Statinfo[0]._value;

        // Needs at least four jewel skill levels, and at least four hero skills when a hero is
        // found.
        for (int i = 0; i < 4; ++i)
        {
            if (BelongHeroData == null)
            {
                _skillIcons[i].SetData(_jewelinfo.p_SkillLevel[i]);
            }
            else
            {
                HeroSkillInfo skill_info = null;
                int skill_level = 1;
                if (fcSingleton<fcPlayerInfo>.Instance.dicHeroSkillInfo.TryGetValue(skillDataList[i]._key, out skill_info))
                {
                    skill_level = skill_info.skill_level;
                }
                _skillIcons[i].SetSkillInfo(skillDataList[i]._key, _jewelinfo.p_SkillLevel[i]);
            }
        }
        // These run last, after every text and icon has been filled.
        ReleaseAutoClose();
        SetOverScreen();
    }

    public override void ShowTooltip(int key)
    {
        base.ShowTooltip(key);
    }
}

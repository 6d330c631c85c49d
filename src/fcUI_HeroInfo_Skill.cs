/*
 * Shows a hero's skills in three rows of slot icons (active, passive, and one shared row for
 * active-passive or gauge-passive skills), fills them from hero data, and reacts to skill level-up
 * notifications. SetHeroInfo stores the hero and display options and by default calls UpdateIcon,
 * which asks the hero data for each row's skills by position and hides slots without a skill.
 * Clicks on icons in the active row, on the frame or the level-up button, are forwarded through
 * onListenerclickedSkill; _OnAwake wires them and _OnDestroy removes them. SelectSkill moves the
 * selection highlight to whichever icon holds the chosen skill key.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_HeroInfo_Skill : fcMonoSync
{
    [SerializeField]
    private Text _txtActiveSkill = null;
    [SerializeField]
    private Text _txtPassiveSkill = null;
    [SerializeField]
    private Text _txtHeroDescription = null;

    [SerializeField]
    List<fcUI_HeroInfo_SkillIcon> _lstActiveSkills = new List<fcUI_HeroInfo_SkillIcon>();
    [SerializeField]
    List<fcUI_HeroInfo_SkillIcon> _lstPassiveSkills = new List<fcUI_HeroInfo_SkillIcon>();
    [SerializeField]
    List<fcUI_HeroInfo_SkillIcon> _lstActivePassiveSkills = new List<fcUI_HeroInfo_SkillIcon>();

    protected UnityEngine.Events.UnityEvent _onListenerClickedSkill = new UnityEngine.Events.UnityEvent();
    public UnityEngine.Events.UnityEvent onListenerclickedSkill { get { return _onListenerClickedSkill; } }

    //=========================================================================
    //=========================================================================
    protected override void _OnAwake()
    {
        if (_txtActiveSkill)
            _txtActiveSkill.text = fcSingleton<fcGameText>.Instance.GetText("UI_HEROINFO_ActiveSkillText");

        if (_txtPassiveSkill)
            _txtPassiveSkill.text = fcSingleton<fcGameText>.Instance.GetText("UI_HEROINFO_PassiveSkillText");

        if (_txtHeroDescription)
            _txtHeroDescription.text = string.Empty;

        // Only icons in the active row are wired here, so clicks on passive or active-passive
        // icons do not raise _onListenerClickedSkill.
        foreach(var cur in _lstActiveSkills)
        {
            cur.onClickListener.AddListener(() =>
            {
                _onListenerClickedSkill.Invoke();
            });

            cur.onClickLevelUpListener.AddListener(() =>
            {
                _onListenerClickedSkill.Invoke();
            });

        }
    }

    protected override void _OnDestroy()
    {
        base._OnDestroy();
        foreach (var cur in _lstActiveSkills)
        {
            cur.onClickListener.RemoveAllListeners();
            cur.onClickLevelUpListener.RemoveAllListeners();
        }

        _onListenerClickedSkill.RemoveAllListeners();
    }

    protected override void Inner_Bind()
    {
        // While bound, each HeroPanel_SkillLevelUp sync message reaches _Notify_SkillLevelUp.
        Bind<fcSyncSendinfo_SkillLevelUp>(fcE_SyncSpecific.HeroPanel_SkillLevelUp, _Notify_SkillLevelUp);
    }

    protected override void Inner_UnBind()
    {
        UnBind<fcSyncSendinfo_SkillLevelUp>(fcE_SyncSpecific.HeroPanel_SkillLevelUp, _Notify_SkillLevelUp);
    }

    public void SelectSkill( fcDataInfoSkill skillData )
    {
        if (skillData == null)
            return;

        // Every list is scanned: the matching icon shows the highlight and every other icon drops
        // any highlight it had.
        _SelectSkill(ref _lstActiveSkills, skillData);
        _SelectSkill(ref _lstPassiveSkills, skillData);
        _SelectSkill(ref _lstActivePassiveSkills, skillData);

        
    }

    void _SelectSkill(ref List<fcUI_HeroInfo_SkillIcon> lst, fcDataInfoSkill skilldata)
    {
        foreach (var cur in lst)
            cur.SelectSkillEffect(skilldata._key);
    }

    private bool _isJustShow;
    private ulong _ignore_Jewel_serial_no;
    /// <summary>
    /// Stores the options that SetSkillDataList later passes on to each icon. Pass isUpdateIcon
    /// false to store the hero now and call UpdateIcon later.
    /// </summary>
    public void SetHeroInfo(HeroInfo hero_info, fcDataInfoHero heroData, bool isUpdateIcon = true, bool isJustShow = false, ulong ignoreJewelSerial_no = 0)
    {
        _heroInfo = hero_info;
        _heroData = heroData;
        _ignore_Jewel_serial_no = ignoreJewelSerial_no;
        _isJustShow = isJustShow;
        if (isUpdateIcon)
            UpdateIcon();
    }

    HeroInfo   _heroInfo;
    fcDataInfoHero   _heroData;

    public void UpdateIcon()
    {
        // Each row receives a running start offset, so icons get one slot index across all rows.
        // With 3 active and 2 passive slots, active icons get 0 to 2, passive 3 to 4 and the
        // shared row starts at 5.
        int iStart = 0;

        SetSkillDataList(fcE_SKILL_TYPE.Active, _lstActiveSkills, iStart);
        iStart += _lstActiveSkills.Count;

        SetSkillDataList(fcE_SKILL_TYPE.Passive, _lstPassiveSkills, _lstActiveSkills.Count);
        iStart += _lstPassiveSkills.Count;

        // The shared row shows active-passive skills if the hero has any; otherwise the same slots
        // are filled again with gauge-passive skills, and this second pass sets each slot's
        // visibility anew.
        if (!SetSkillDataList(fcE_SKILL_TYPE.ActivePassive, _lstActivePassiveSkills, iStart))
            SetSkillDataList(fcE_SKILL_TYPE.GaugePassive, _lstActivePassiveSkills, iStart);

        if (_txtHeroDescription)
            _txtHeroDescription.text = (_heroData == null) ? string.Empty : _heroData._description;
    }

    /// <summary>
    /// Returns whether any slot in the list found a skill.
    /// </summary>
    bool SetSkillDataList(fcE_SKILL_TYPE type, List<fcUI_HeroInfo_SkillIcon> lstSkill, int addIndex = 0)
    {
        bool isActive = false;

        int iSkillCount = lstSkill.Count;
        for (int i = 0; i < iSkillCount; i++)
        {
            // Without hero data every slot is hidden and the method returns false.
            if (_heroData == null)
            {
                lstSkill[i].SetActive(false);
                continue;
            }
            // i is the position within the given skill type, not the global slot index, which is
            // addIndex + i.
            var skillData = _heroData.FindSkillData(type, i);
            lstSkill[i].SetActive(skillData != null);
            isActive |= skillData != null;

            if (skillData == null)
                lstSkill[i].ResetData();
            else
                lstSkill[i].SetData(addIndex + i, skillData, _heroData, _heroInfo, _isJustShow, _ignore_Jewel_serial_no);

        }
        return isActive;
    }


    void _Notify_SkillLevelUp(fcSyncSendinfo_SkillLevelUp send_info)
    {
        // Level-ups for any hero other than the one stored by SetHeroInfo are ignored.
        if ( _heroInfo.hero_no != send_info._hero_no)
            return;

        SetSkillLevelUp(_lstActiveSkills, send_info);
        SetSkillLevelUp(_lstPassiveSkills, send_info);
        SetSkillLevelUp(_lstActivePassiveSkills, send_info);
    }

    void SetSkillLevelUp(List<fcUI_HeroInfo_SkillIcon> lst, fcSyncSendinfo_SkillLevelUp send_info)
    {
        // Stops at the first icon in this list that accepts the key, so each list plays the
        // level-up effect at most once.
        for (int i = 0; i < lst.Count; i++)
        {
            if (lst[i].SetSkillLevelUp(send_info._skill_key))
                return;
        }
    }

}

/*
 * One skill slot in the hero info panel. SetData works out the shown level, the lock state and the
 * level-up controls from the player's stored skill levels, jewel bonuses and the hero's grade, and
 * loads the icon sprite. Clicking the frame opens the skill info popup and raises onClickListener;
 * clicking the level-up button checks gold, sends the level-up request and raises
 * onClickLevelUpListener. When the parent panel passes on a confirmed level-up, SetSkillLevelUp
 * plays an animation, a particle effect and a sound, and a coroutine removes each animation once
 * it finishes. OnDisable tears down any pending animations and the particle effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class fcUI_HeroInfo_SkillIcon : fcMono
{
    public GameObject          goLevelUpEffect { get { return _goLevelUpEffect; } }

    [SerializeField]
    GameObject _goLockIcon = null;
    [SerializeField]
    GameObject _goLockCover = null;
    [SerializeField]
    GameObject _goLevelUpIcon = null;
    [SerializeField]
    GameObject _goLevelUpEffect = null;

    [SerializeField]
    Image _imgSkillIcon = null;
    [SerializeField]
    Text _txtLevel = null;

    [SerializeField]
    fcUIButton _button = null;
    [SerializeField]
    fcUIButton _levelUpButton = null;

    [SerializeField]
    string _soundNameSkillLevelUp = string.Empty;

    protected UnityEngine.Events.UnityEvent _onClickListener = new UnityEngine.Events.UnityEvent();
    protected UnityEngine.Events.UnityEvent _onClickLevelUpListener = new UnityEngine.Events.UnityEvent();

    fcDataInfoSkill _skillData;
    fcDataInfoHero _heroData;
    HeroInfo _heroInfo;
    /// <summary>
    /// Holds the running cleanup coroutine; it is non-null only while _UpdateSkillLevelUpAnimation
    /// is active.
    /// </summary>
    Coroutine _ctCheckLevelUpAnimation = null;
    /// <summary>
    /// The level-up particle effect is created once and reused for later level-ups until OnDisable
    /// returns it to the effect manager.
    /// </summary>
    fcEffectObject _effectSkillLevelUp = null;
    fcEffectObject _selectSkill = null;

    /// <summary>
    /// One-based slot number (index + 1), shown in the locked text and passed to the skill info
    /// popup.
    /// </summary>
    int _openSkillGrade;
    bool _isJustShow = false;
    ulong _ignore_Jewel_serial_no = 0;

    /// <summary>
    /// Level-up animation instances waiting to reach their Done state, oldest first.
    /// </summary>
    List<Animator> _lstLevelUpAnimation = new List<Animator>();

    public UnityEngine.Events.UnityEvent onClickListener { get { return _onClickListener; } }
    public UnityEngine.Events.UnityEvent onClickLevelUpListener { get { return _onClickLevelUpListener; } }

   
    //==========================================================================
    //==========================================================================
    void Awake()
    {
        if (_button)
            _button.onClick.AddListener(_OnHandleClickedFrame);
        if (_levelUpButton)
            _levelUpButton.onClick.AddListener(_OnHandleClickedLevelUp);
    }

    void OnDestroy()
    {
        _onClickListener.RemoveAllListeners();
        _onClickLevelUpListener.RemoveAllListeners();
    }

    void OnDisable()
    {
        foreach (var cur in _lstLevelUpAnimation)
            Destroy(cur.gameObject);
        _lstLevelUpAnimation.Clear();

        if (_ctCheckLevelUpAnimation != null)
        {
            StopCoroutine(_ctCheckLevelUpAnimation);
            _ctCheckLevelUpAnimation = null;
        }

        if (_effectSkillLevelUp)
        {
            fcSingleton<fcEffectManager>.Instance.DestroyEffect(_effectSkillLevelUp);
            _effectSkillLevelUp = null;
        }
    }

    public void SetData( int index, fcDataInfoSkill skillData, fcDataInfoHero heroData, HeroInfo hero_info = null, bool isJustShow = false, ulong ignore_Jewel_serial_no = 0)
    {
        _skillData = skillData;
        _heroData  = heroData;
        _heroInfo  = hero_info;
        _isJustShow = isJustShow;
        _ignore_Jewel_serial_no = ignore_Jewel_serial_no;

        // Starting level when the player has no stored record for this skill: 0 for special
        // skills, 1 for others.
        int skill_level = skillData.IsSpecialSkill() ? 0 : 1;

        bool possibleLevelUp = false;
        bool enableLevelUp = false;
        bool isChoiceSkill = false;

        

        // Both checks take the same keys, and the second adds true. possibleLevelUp drives the
        // level-up icon and enableLevelUp drives the level-up button.
        possibleLevelUp = fcUIUtil.IsPossibleHeroSkillLevelUp(_skillData._key, _heroData._key);
        enableLevelUp   = fcUIUtil.IsPossibleHeroSkillLevelUp(_skillData._key, _heroData._key, true);

        HeroSkillInfo skillLevel = null;
        fcSingleton<fcPlayerInfo>.Instance.dicHeroSkillInfo.TryGetValue(_skillData._key, out skillLevel);
        if (skillLevel != null)
        {
            skill_level = skillLevel.skill_level;
        }

        bool enableCheckLevel = true;
        if (_heroInfo != null)
        {
            // The jewel is looked up by the serial passed in through SetData. When none is found,
            // the slot type given to GetJewelSkillValue is CostumeType.Count.
            fcJewelInfo info = fcSingleton<fcPlayerInfo>.Instance.GetJewelInfo(_ignore_Jewel_serial_no);
            // Jewel bonus for this skill slot; with no jewel found the slot type passed is
            // CostumeType.Count.
            var addValue_jewel = fcUIUtil.GetJewelSkillValue(_heroInfo.hero_key, _heroData.GetArrayNumSkillKey(_skillData._key), (CostumeType)(info == null ? (int)CostumeType.Count : (int)info.JewelData._slot_type));
            // Adds the jewel's per-slot bonus for this slot index; index -1 skips it. With index 2
            // and p_SkillLevel {0, 1, 2}, the bonus grows by 2.
            if (info != null && index != -1 && info.p_SkillLevel.Length > index)
            {
                addValue_jewel += info.p_SkillLevel[index];
            }

            // A special skill counts as usable only when jewels give it a bonus, and it can never
            // be levelled up here. Other skills are unlocked by hero grade, checked with the
            // skill's one-based position in the hero's skill array.
            if (_skillData.IsSpecialSkill())
            {
                enableCheckLevel = (addValue_jewel > 0);
                possibleLevelUp = false;
                enableLevelUp = false;
            }
            else 
                enableCheckLevel = fcUIUtil.IsEnableSkillPerGrade((HERO_GRADE_TYPE)_heroInfo.grade, _heroData.GetArrayNumSkillKey(_skillData._key) + 1 );
            // Jewel bonus is added to the shown level: a stored level of 4 with a bonus of 2 shows
            // 6.
            skill_level += addValue_jewel;
        }


        // With no hero info the jewel and grade checks above were skipped, and the level is always
        // shown as 1.
        if (_heroInfo == null)
            skill_level = 1;

        string szSkillLevel = string.Empty;
        _openSkillGrade = index +1;
        // The locked text is used only outside just-show mode. For a normal skill in slot index 2,
        // {Value} becomes 3.
        if (!enableCheckLevel && !_isJustShow)
        {
            if (_skillData.IsSpecialSkill() )
                szSkillLevel = fcSingleton<fcGameText>.Instance.GetText("UI_CannotUsedSkill4");
            else
            {
                szSkillLevel = fcSingleton<fcGameText>.Instance.GetText("UI_CannotUsedSkill");
                szSkillLevel = szSkillLevel.Replace("{Value}", _openSkillGrade.ToString());
            }

        }
        else
        {
            // Builds the level text in fcGameText's shared temporary buffer, which is read back
            // right after.
            fcGameText.SetText("UI_SkillLevel");
            fcGameText.Replace("{value}", skill_level.ToString());

            szSkillLevel = fcGameText.p_temp_text;

        }

        // Just-show mode hides every lock and level-up control regardless of the checks above.
        if (_isJustShow)
        {
            fcUIUtil.SetActive(_goLevelUpIcon, false);
            fcUIUtil.SetActive(_goLockIcon, false);
            fcUIUtil.SetActive(_goLockCover, false);
            fcUIUtil.SetActive(_levelUpButton, false);
        }
        else
        {
            
            // The level-up icon appears only when a level-up is possible and the slot is unlocked;
            // the lock icon and cover show exactly when it is locked.
            fcUIUtil.SetActive(_goLevelUpIcon, possibleLevelUp && enableCheckLevel);

            //-----------------------------------------
            fcUIUtil.SetActive(_goLockIcon, !enableCheckLevel);
            fcUIUtil.SetActive(_goLockCover, !enableCheckLevel);

            fcUIUtil.SetActive(_levelUpButton, enableCheckLevel && enableLevelUp);

        }

        if (_imgSkillIcon)
            _imgSkillIcon.sprite = fcResourceManager.Load<Sprite>(skillData._skill_icon);
        if (_txtLevel)
            _txtLevel.text = szSkillLevel;

    }

    public void ResetData()
    {
        _skillData = null;
        _heroData = null;
        _heroInfo = null;
    }

    public void SetActive(bool isActive)
    {
        gameObject.SetActive(isActive);
    }

    /// <summary>
    /// The popup gets the jewel looked up by the serial from SetData, the same one used for the
    /// level bonus.
    /// </summary>
    void _OnHandleClickedFrame()
    {
        fcUI_SkillInfoPopup.SkillInfo _skillInfo = new fcUI_SkillInfoPopup.SkillInfo();
        _skillInfo._skill_data = _skillData;
        _skillInfo._hero_key = _heroData._key;
        _skillInfo._open_grade = _openSkillGrade;
        _skillInfo._isJustShow = _isJustShow;
        _skillInfo._jewel_Info = fcSingleton<fcPlayerInfo>.Instance.GetJewelInfo(_ignore_Jewel_serial_no);

        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_List_Preview_Skill, _skillInfo, fcE_Canvas_SortOrder.Popup);

        _onClickListener.Invoke();
    }

    void _OnHandleClickedLevelUp()
    {
        if (_skillData == null)
            return;
        if (_heroInfo == null)
            return;

        HeroSkillInfo SkillLevel = null;
        fcDataInfoSkillLevelUpCost _skill_up_cost = null;
        // The cost row is picked by the current stored level, or by level 1 when the player has no
        // record for this skill, matching the level sent with the request below.
        if (fcSingleton<fcPlayerInfo>.Instance.dicHeroSkillInfo.TryGetValue(_skillData._key, out SkillLevel))
            _skill_up_cost = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkillLevelUpCost>(SkillLevel.skill_level, fcE_DATAINFO_TYPE.SkillLevelUpCost);
        else
            _skill_up_cost = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkillLevelUpCost>(1, fcE_DATAINFO_TYPE.SkillLevelUpCost);

        if (_skill_up_cost == null)
            return;

        // The method stops here if CheckGold returns false.
        if (!fcPaymentConfirm.CheckGold( _skill_up_cost._levelUpGold, false) ) return;

        // The preview popup is told to update before the level-up request goes out.
        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_List_Preview, (int)fcUI_HeroPreviewManager.fcE_Sub_Type.UpdateHeroPreview, true);

        fcSingleton<fcNetManager>.Instance.m_packetHandler_Hero.LevelUpSkillReq(_heroInfo.hero_no, _skillData._key, _skill_up_cost._levelUpGold, ((SkillLevel != null) ? SkillLevel.skill_level : (byte)1));
        _onClickLevelUpListener.Invoke();
    }

    /// <summary>
    /// Returns false when this slot does not hold skillKey, so the caller can move on to the next
    /// icon; returns true after playing the effects.
    /// </summary>
    public bool SetSkillLevelUp(int skillKey)
    {
        if (_skillData == null || _skillData._key!= skillKey)
            return false;

        GameObject effObj = null;
        // Each call adds a new animation instance under _goLevelUpEffect, so quick repeated
        // level-ups stack, and a cleanup coroutine starts only if none is running.
        fcUIUtil.CreateUIInstanceObject(out effObj, fcResourceManager.LoadPrefab("UIH_SkillLevelupAni"), _goLevelUpEffect);
        if (effObj)
        {
            Animator ani = effObj.GetComponent<Animator>();
            if (ani)
                _lstLevelUpAnimation.Add(ani);

            if ( _ctCheckLevelUpAnimation == null == true)
                _ctCheckLevelUpAnimation = StartCoroutine( _UpdateSkillLevelUpAnimation());
        }

        // On first use, every particle system in the effect gets a scale control set to the larger
        // of the effect's x and y local scale.
        if (_effectSkillLevelUp == null)
        {
            _effectSkillLevelUp = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.SkillLevelUp, _goLevelUpEffect);
            
            ParticleSystem[] pSys = _effectSkillLevelUp.GetComponentsInChildren<ParticleSystem>();
            if (pSys != null)
            {
                float scaleRate = Mathf.Max(_effectSkillLevelUp.transform.localScale.x, _effectSkillLevelUp.transform.localScale.y);
                foreach (ParticleSystem p in pSys)
                {
                    fcUI_ParticleSystemControl control = p.gameObject.AddComponent<fcUI_ParticleSystemControl>();
                    control.scaleRate = scaleRate;
                }
            }
        }

        // When a hero skill-up grants player experience for this hero's rarity, the top player bar
        // is told to animate from this icon's position.
        if ( fcSingleton<fcDataManager>.Instance._other_data.GetPlayerExpByHeroSkillUp(_heroData._heroRarity) > 0)
            fcUIManager.SendUIMessage(fcE_UI_Type.Top_PlayerInfo, (int)fcUI_PlayerInfo.fcE_Sub_Type.SetAnimationExpData, _imgSkillIcon.transform.position);

        _effectSkillLevelUp.Play();
        fcSingleton<fcSoundManager>.Instance.PlaySound(_soundNameSkillLevelUp, true, fcE_SOUND_MIXER_GROUP.UI, 1f, false);

        return true;
    }

    public void SelectSkillEffect(int skillKey)
    {
        if (_skillData == null)
            return;

        // A different key means another skill was selected, so any highlight on this slot is
        // destroyed.
        if (_skillData._key != skillKey)
        {
            if (_selectSkill != null)
            {
                Destroy(_selectSkill.gameObject);
                _selectSkill = null;
            }
            return;
        }

        // The highlight is created only once per selection, using the special or normal variant,
        // and reset to unit scale under the icon image.
        if (_selectSkill == null)
        {
            if( _skillData.IsSpecialSkill())
                _selectSkill = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.SkillInfo_Select_Special, _imgSkillIcon.gameObject);
            else
                _selectSkill = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.SkillInfo_Select_Normal, _imgSkillIcon.gameObject);

            _selectSkill.gameObject.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Each frame checks only the oldest animation and removes it once its base layer is in the
    /// Done state, so newer ones wait their turn. When the list empties the handle is cleared, and
    /// the next level-up starts a new coroutine.
    /// </summary>
    IEnumerator _UpdateSkillLevelUpAnimation()
    {
        while (_lstLevelUpAnimation.Count > 0)
        {
            var aniLevelUp = _lstLevelUpAnimation[0];

            var currentLevelUp = aniLevelUp.GetCurrentAnimatorStateInfo(0);
            if (currentLevelUp.IsName("Done"))
            {
                Destroy(aniLevelUp.gameObject);
                _lstLevelUpAnimation.Remove(aniLevelUp);
            }


            yield return null;
        }

        _ctCheckLevelUpAnimation = null;
    }
}

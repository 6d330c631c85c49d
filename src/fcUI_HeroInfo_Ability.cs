/*
 * Shows a hero's stats, level, experience and card-level progress, and lets the player feed exp
 * potions to the hero. SetCharacter copies the hero record into local display fields through
 * _UpdateHeroInfo, which calls UpdateParameter to fill the stat texts, score, level labels and
 * both exp bars, then refreshes the skill panel and the exp item list. Potion results arrive
 * through the bound sync event; _NotifyUpdateUseExpPotion reloads the hero and routes to the
 * hero-exp or card-exp path according to _currentExpPotionType, which the two open buttons set.
 * The display fields can trail the hero record so UpdateHeroExp and UpdateHeroCardExp can step
 * them forward and play level-up effects when the shown level changes. A coroutine started on
 * enable keeps the scroll arrow's rotation matched to the content position.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Fc U hero info ability.
/// </summary>
public class fcUI_HeroInfo_Ability : fcUI_HeroInfo_Base
{
    /// <summary>
    /// Indexes into _txtStatCategory, whose size comes from Count, so a new category must go before
    /// Count and get its own label call in UpdateParameter.
    /// </summary>
    private enum eSTATCATEGORY_TYPE
    {
        Attack,
        Defense,
        MagicDefense,
        HP,
        AttackSpeed,
        Critical,
        Dodge,
        Block,
        SkillSpeed,
        Heal,
        ResCCRate,
        ResDebuffRate,
        ResPoisonRate,
        ResFireRate,
        ResIceRate,
        ResLightningRate,
        Count,
    }

    #region UI_Member
    /// <summary>
    /// Selecting a skill in this panel closes the exp item list; the listener is added in _OnAwake.
    /// </summary>
    [SerializeField]
    private fcUI_HeroInfo_Skill _uiSkillInfo;
    [SerializeField]
    private ScrollRect _scrollrect;
    [SerializeField]
    private fcUIButton _btnScrollDown;
    [SerializeField]
    private RectTransform _rtScrollDown;
    /// <summary>
    /// Moved by SetAbilityScroll to one of two fixed y targets.
    /// </summary>
    [SerializeField]
    private fcTweenUIPosition _tweenUIPos;
    [SerializeField]
    private RectTransform _rtAbilityContent;
    /// <summary>
    /// One label per eSTATCATEGORY_TYPE entry; SetCategoryText skips indexes past the array's
    /// length and null slots, so a shorter array set in the inspector is tolerated.
    /// </summary>
    [SerializeField]
    private Text[] _txtStatCategory = new Text[(int)eSTATCATEGORY_TYPE.Count];
    /// <summary>
    /// Receives the whole stat block built from the UI_HEROINFO_AbilityValue template, combining
    /// base values with bonuses.
    /// </summary>
    [SerializeField]
    private Text _txtStatValue;
    /// <summary>
    /// Filled from the same template with every base value passed as 0, so it shows the bonus part
    /// of each stat.
    /// </summary>
    [SerializeField]
    private Text _txtStatPlusValue;
    /// <summary>
    /// Hero score display; UpdateParameter either sets it directly or animates it.
    /// </summary>
    [SerializeField]
    private fcUI_HeroDeckPointAnimation _HeroPointAnimation;
    [SerializeField]
    private fcUIButton _btnHeroPointTip;
    [SerializeField]
    private GameObject _goCharacterLevel;
    [SerializeField]
    private Text _txtLevel;
    [SerializeField]
    private Text _txt_max_level;
    [SerializeField]
    private Text _txtCardLevel;
    /// <summary>
    /// Wave action played whenever the displayed hero level goes up.
    /// </summary>
    [SerializeField]
    private fcUI_ClickAction_Wave _uiLevelClickActionWave;
    [SerializeField]
    private GameObject _goHeroLevel;
    [SerializeField]
    private Image _imgExpBar;
    [SerializeField]
    private Text _txtExp;
    [SerializeField]
    private Image _imgCardExpBar;
    [SerializeField]
    private Text _txtCardExp;
    [SerializeField]
    private fcUIButton _btnUseExpItem;
    [SerializeField]
    private fcUIButton _btnUseCardExpItem;
    /// <summary>
    /// Exp potion list; LinkScroll can replace this reference at runtime.
    /// </summary>
    [SerializeField]
    private fcUI_ExpItemScrollRect _expItemScrollRect;
    [SerializeField]
    private GameObject _goNoHeroMsg;
    [SerializeField]
    private Text _txtNoHeroMsg;
    /// <summary>
    /// Hidden again by the end callback of its fade tween, which is registered in _OnAwake.
    /// </summary>
    [SerializeField]
    private GameObject _goAddCardAnimation;
    [SerializeField]
    private Text _txtAddCard;
    #endregion

    /// <summary>
    /// Created under the exp bar the first time UpdateHeroExp crosses a level, then reused by
    /// toggling it off and on.
    /// </summary>
    private GameObject _goLevelUpAnimation = null;

    /// <summary>
    /// Set at the end of _OnAwake; UpdateParameter returns at once while this is false, so
    /// refreshes requested before Awake fill nothing.
    /// </summary>
    private bool _isInitializeObject = false;
    /// <summary>
    /// True when the ability content sits below y 280; the coroutine rewrites it every frame and
    /// SetAbilityScroll chooses its tween target from it.
    /// </summary>
    private bool _isAbilityScrollDown = true;
    /// <summary>
    /// Displayed grade, level, card level and exp. During exp animation they can trail the hero
    /// record; UpdateHeroExp never lets _heroExp pass the record's exp.
    /// </summary>
    private int _heroGrade = 1;
    private int _heroLevel = 1;
    private int _heroCardLevel = 1;
    private int _heroExp;
    private int _heroCardExp;
    /// <summary>
    /// Effects are created on first use; _OnDestroy hands the level-up and exp-up effects back to
    /// the effect manager.
    /// </summary>
    private fcEffectObject _heroLevelUpEffect;
    private fcEffectObject _heroExpUpEffect;
    private fcEffectObject _heroCardExpUpEffect;
    /// <summary>
    /// Cleared and refilled by _CollectHeroEquipment at the start of every UpdateParameter.
    /// </summary>
    private List<EquipmentInfo> _lstEquipment = new List<EquipmentInfo>();

    [SerializeField]
    private string _soundNameUseExpPotion = string.Empty;
    /// <summary>
    /// Chooses which bar potion results drive; set by the two open-button handlers and read when
    /// results arrive. Defaults to hero exp.
    /// </summary>
    private fcE_ITEM_TYPE _currentExpPotionType = fcE_ITEM_TYPE.ExpPotion;

    #region MonoBehaviour
    /// <summary>
    /// Raises the awake event.
    /// </summary>
    protected override void _OnAwake()
    {
        // The base Awake runs first, before any labels or listeners are set up here.
        base._OnAwake();

        // 타이틀
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "AbilityText", fcSingleton<fcGameText>.Instance.GetText("UI_HEROINFO_StatusTitle"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "CharacterAbilityText", fcSingleton<fcGameText>.Instance.GetText("UI_HEROINFO_AbilityTitle"));

        //StatValue
        if (_txtStatValue != null)
        {
            _txtStatValue.text = string.Empty;
        }

        if (_txtStatPlusValue != null)
            _txtStatPlusValue.text = string.Empty;

        if (_btnUseExpItem)
            _btnUseExpItem.onClick.AddListener(_OnHandleOpenExpItemList);

        if (_btnUseCardExpItem)
            _btnUseCardExpItem.onClick.AddListener(_OnHandleOpenCardExpItemList);

        if (_expItemScrollRect)
        {
            _expItemScrollRect.onListenerScrollClose.AddListener(_OnHandleCloseExpItemList);
            // The close listener is registered before Close is called, so the list starts hidden
            // with its handler already in place.
            _expItemScrollRect.Close();
        }

        if(_uiSkillInfo)
        {
            _uiSkillInfo.onListenerclickedSkill.AddListener(_OnHandleCloseExpItemList);
        }

        if (_btnHeroPointTip)
        {
            // The hero point tooltip stays up only while the button is held and closes on release.
            _btnHeroPointTip.onPressDown.AddListener(_OnHandleShowHeroPointToolTip);
            _btnHeroPointTip.onPressUp.AddListener(_OnHandleCloseToolTip);
        }

        if (_txt_max_level == null)
        {
            // When not assigned in the inspector, the label is looked up by its child name.
            _txt_max_level = fcUIUtil.FindComponent<Text>(gameObject, "MaxLevelText");
        }

        if (_txtNoHeroMsg)
        {
            _txtNoHeroMsg.text = fcSingleton<fcGameText>.Instance.GetText("UI_HEROINFO_NoHeroText");
        }

        // Left blank until UpdateParameter writes the limit level.
        _txt_max_level.text = string.Empty;

        // From here on UpdateParameter is allowed to run.
        _isInitializeObject = true;

        if(_btnScrollDown)
            _btnScrollDown.onClick.AddListener(OnAbilityScroll);

        if(_goAddCardAnimation)
        {
            fcTweenCanvasGroupFade tween = _goAddCardAnimation.GetComponent<fcTweenCanvasGroupFade>();
            if (tween != null)
            {
                // The fade tween's end callback hides the add-card object, so each play hides
                // itself once the fade finishes.
                tween.AddEndEventCallback(() => SetActiveAddCardAnimation(false), true);
            }
        }

        // The add-card animation starts hidden.
        SetActiveAddCardAnimation(false);
    }
    #endregion

    #region Bind event

    protected override void Inner_Bind()
    {
        // HeroPanel_UpdateAbilityInfo triggers a full stat refresh; HeroPanel_UpdateExpPotion
        // delivers the result of a potion use.
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.HeroPanel_UpdateAbilityInfo, UpdateParameter);
        Bind<fcSyncSendInfo_UseExpPotion>(fcE_SyncSpecific.HeroPanel_UpdateExpPotion, _NotifyUpdateUseExpPotion);
    }

    protected override void Inner_UnBind()
    {
        // Removes the same two handler pairs that Inner_Bind added.
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.HeroPanel_UpdateAbilityInfo, UpdateParameter);
        UnBind<fcSyncSendInfo_UseExpPotion>(fcE_SyncSpecific.HeroPanel_UpdateExpPotion, _NotifyUpdateUseExpPotion);
    }

    #endregion

    #region UI_Set
    /// <summary>
    /// Raises the enable event.
    /// </summary>
    private void OnEnable()
    {
        // Forcing the flag to false makes SetAbilityScroll tween to the 71.4 target each time the
        // panel is enabled.
        _isAbilityScrollDown = false;
        SetAbilityScroll();

        // Any earlier loop handle is stopped before a new one starts, so only one arrow-update
        // loop runs at a time.
        if (_coUpdateAbilityScroll != null)
        {
            StopCoroutine(_coUpdateAbilityScroll);
        }
        _coUpdateAbilityScroll = StartCoroutine(UpdateAbilityScroll_Co());
    }

    /// <summary>
    /// Raises the disable event.
    /// </summary>
    private void OnDisable()
    {
        // Closes the item list and hides every effect and animation so nothing is still showing
        // when the panel is enabled again.
        if (_expItemScrollRect)
        {
            _expItemScrollRect.Close();
        }

        fcUIUtil.SetActive(_heroLevelUpEffect, false);
        fcUIUtil.SetActive(_heroExpUpEffect, false);
        fcUIUtil.SetActive(_heroCardExpUpEffect, false);
        fcUIUtil.SetActive(_goLevelUpAnimation, false);

        SetActiveAddCardAnimation(false);
    }

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    protected override void _OnDestroy()
    {
        // Returns the level-up and exp-up effects to the effect manager.
        fcSingleton<fcEffectManager>.Instance.DestroyEffect(_heroLevelUpEffect);
        fcSingleton<fcEffectManager>.Instance.DestroyEffect(_heroExpUpEffect);
    }
    #endregion

    #region Initialize_UI
    /// <summary>
    /// A null hero is ignored and leaves the panel unchanged. The exp and card-exp buttons are
    /// re-evaluated on every call.
    /// </summary>
    public override void SetCharacter(HeroInfo hero_info, bool isInitialized)
    {
        if (hero_info == null)
            return;

        base.SetCharacter(hero_info, isInitialized);

        bool wasActive = gameObject.activeInHierarchy;
        if (gameObject.activeInHierarchy == false)
            gameObject.SetActive(true);

        // 영웅이 변경되면 아이템 스크롤을 닫는다.
        if (_heroInfo != null && _heroInfo.hero_no != hero_info.hero_no)
        {
            _OnHandleCloseExpItemList();
        }

        _UpdateHeroInfo(isInitialized);

        if (gameObject.activeInHierarchy != wasActive)
            gameObject.SetActive(wasActive);

        // The exp potion button is enabled only when the player holds at least one item whose key
        // appears in the exp item table; the search stops at the first match.
        if (_btnUseExpItem)
        {
            bool findExpItem = false;
            for (int i = 0; i < fcSingleton<fcDataManager>.Instance._dataExpItem.Count; i++)
            {
                ItemInfo itemInfo = fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey(fcSingleton<fcDataManager>.Instance._dataExpItem[i]._key);
                if (itemInfo != null)
                {
                    findExpItem = true;
                    break;
                }
            }

            _btnUseExpItem.interactable = findExpItem;
        }

        // Same check against the card exp item table for the card exp button.
        if (_btnUseCardExpItem)
        {
            bool findExpItem = false;
            for (int i = 0; i < fcSingleton<fcDataManager>.Instance._dataCardExpItem.Count; i++)
            {
                ItemInfo itemInfo = fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey(fcSingleton<fcDataManager>.Instance._dataCardExpItem[i]._key);
                if (itemInfo != null)
                {
                    findExpItem = true;
                    break;
                }
            }

            _btnUseCardExpItem.interactable = findExpItem;
        }
    }

    /// <summary>
    /// Overload that takes hero table data instead of a player hero record; it runs the same
    /// refresh and leaves the exp potion button disabled.
    /// </summary>
    public override void SetCharacter(fcDataInfoHero hero_data, bool isInitialized)
    {
        base.SetCharacter(hero_data, isInitialized);

        _UpdateHeroInfo(isInitialized);

        _btnUseExpItem.interactable = false;
    }

    /// <summary>
    /// Sync handler: flags the hero list preview popup to update when it closes, then refreshes
    /// with the score animation played (skipanimation false).
    /// </summary>
    private void UpdateParameter(fcSyncSendInfo_Basic send_info)
    {
        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_List_Preview, (int)fcUI_HeroPreviewManager.fcE_Sub_Type.IsUpdateWhileCloseThisPopup, true);
        UpdateParameter(false);
    }

    /// <summary>
    /// Rebuilds the whole panel from the display fields in this order: category labels, stat
    /// dictionaries, the two stat texts, hero score, level, limit level, card exp, card level, then
    /// the hero exp bar. skipanimation only affects the score display.
    /// </summary>
    private void UpdateParameter(bool skipanimation = false)
    {
        if (_isInitializeObject == false)
            return;

        _CollectHeroEquipment();

        // Local copies of the display fields; every value below is computed from these.
        int tempHeroGrade = _heroGrade;
        int tempLevel = _heroLevel;
        int tempCardLevel = _heroCardLevel;

        // 공격, 마공 라벨
        if (_heroBaseInfo._attackType == HERO_ATTACK_TYPE.Attack)
        {
            // 공격력.
            SetCategoryText(eSTATCATEGORY_TYPE.Attack, fcSingleton<fcGameText>.Instance.GetText("UI_Stat_Attack"));
        }
        else
        {
            // 마력.
            SetCategoryText(eSTATCATEGORY_TYPE.Attack, fcSingleton<fcGameText>.Instance.GetText("UI_Stat_MagicAttack"));
        }
        // 방어력.
        SetCategoryText(eSTATCATEGORY_TYPE.Defense, fcSingleton<fcGameText>.Instance.GetText("UI_Stat_Defense"));
        // 저항력.
        SetCategoryText(eSTATCATEGORY_TYPE.MagicDefense, fcSingleton<fcGameText>.Instance.GetText("UI_Stat_ResMagic"));
        // 체력.
        SetCategoryText(eSTATCATEGORY_TYPE.HP, fcSingleton<fcGameText>.Instance.GetText("UI_Stat_MaxHp"));
        // 공격속도.
        SetCategoryText(eSTATCATEGORY_TYPE.AttackSpeed, fcSingleton<fcGameText>.Instance.GetText("UI_Stat_AttackSpeed"));
        // 치명타.
        SetCategoryText(eSTATCATEGORY_TYPE.Critical, fcSingleton<fcGameText>.Instance.GetText("UI_Stat_Critical"));
        // 회피율.
        SetCategoryText(eSTATCATEGORY_TYPE.Dodge, fcSingleton<fcGameText>.Instance.GetText("UI_Stat_Dodge"));
        // 차단율
        SetCategoryText(eSTATCATEGORY_TYPE.Block, fcSingleton<fcGameText>.Instance.GetText("UI_Stat_Block"));
        // 쿨다운속도.
        SetCategoryText(eSTATCATEGORY_TYPE.SkillSpeed, fcSingleton<fcGameText>.Instance.GetText("UI_Stat_CoolDownSpeed"));
        // 회복력.
        SetCategoryText(eSTATCATEGORY_TYPE.Heal, fcSingleton<fcGameText>.Instance.GetText("UI_Stat_Recovery"));
        // 상태이상저항.
        SetCategoryText(eSTATCATEGORY_TYPE.ResCCRate, fcSingleton<fcGameText>.Instance.GetText("UI_Stat_ResCC"));
        // 디버프저항.
        SetCategoryText(eSTATCATEGORY_TYPE.ResDebuffRate, fcSingleton<fcGameText>.Instance.GetText("UI_Stat_ResDebuff"));
        // 독저항.
        SetCategoryText(eSTATCATEGORY_TYPE.ResPoisonRate, fcSingleton<fcGameText>.Instance.GetText("UI_Stat_ResPoison"));
        // 화염저항.
        SetCategoryText(eSTATCATEGORY_TYPE.ResFireRate, fcSingleton<fcGameText>.Instance.GetText("UI_Stat_ResFire"));
        // 빙결저항.
        SetCategoryText(eSTATCATEGORY_TYPE.ResIceRate, fcSingleton<fcGameText>.Instance.GetText("UI_Stat_ResIce"));
        // 감전저항.
        SetCategoryText(eSTATCATEGORY_TYPE.ResLightningRate, fcSingleton<fcGameText>.Instance.GetText("UI_Stat_ResLightning"));

        // 영웅의 능력치
        int CardCnt = _heroInfo != null ? _heroInfo.card_cnt : 0;
        // dicStat receives one entry for every HERO_STAT_TYPE from Attack up to Count, holding the
        // base value at the displayed grade and level; the following call builds the bonus
        // dictionary from the talent preset.
        Dictionary<HERO_STAT_TYPE, float> dicStat = new Dictionary<HERO_STAT_TYPE, float>();
        Dictionary<HERO_STAT_TYPE, float> dicAddExp = new Dictionary<HERO_STAT_TYPE, float>();
        for (HERO_STAT_TYPE type = HERO_STAT_TYPE.Attack; type < HERO_STAT_TYPE.Count; type++)
        {
            dicStat.Add(type, GetAbilityStatValue(type, tempHeroGrade, tempLevel));
        }

        // 영웅의 덱에 등록해 얻는 능력치.
        dicAddExp = GetAddAbilityStat(fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset, CardCnt, false);
        
        // The template is loaded into fcGameText's shared buffer, each placeholder is replaced,
        // and the result is read from p_temp_text, so no other SetText may run between these
        // calls. Only the placeholder for the hero's attack type, Attack or MagicAttack, gets a
        // value; the other becomes empty. dicAddExp is indexed directly, so it must contain every
        // key read here.
        if (_txtStatValue != null)
        {
            fcGameText.SetText("UI_HEROINFO_AbilityValue");
            fcGameText.Replace("{Attack}", _heroBaseInfo._attackType == HERO_ATTACK_TYPE.Attack ? fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.Attack, dicStat[HERO_STAT_TYPE.Attack], dicAddExp[HERO_STAT_TYPE.Attack]) : string.Empty);
            fcGameText.Replace("{MagicAttack}", _heroBaseInfo._attackType == HERO_ATTACK_TYPE.MagicAttack ? fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.MagicAttack, dicStat[HERO_STAT_TYPE.MagicAttack], dicAddExp[HERO_STAT_TYPE.MagicAttack]) : string.Empty);
            fcGameText.Replace("{Defense}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.Defense, dicStat[HERO_STAT_TYPE.Defense], dicAddExp[HERO_STAT_TYPE.Defense]));
            fcGameText.Replace("{ResMagic}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.ResMagic, dicStat[HERO_STAT_TYPE.ResMagic], dicAddExp[HERO_STAT_TYPE.ResMagic]));
            fcGameText.Replace("{Hp}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.MaxHp, dicStat[HERO_STAT_TYPE.MaxHp], dicAddExp[HERO_STAT_TYPE.MaxHp]));
            fcGameText.Replace("{AttackSpeed}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.AttackSpeed, dicStat[HERO_STAT_TYPE.AttackSpeed], dicAddExp[HERO_STAT_TYPE.AttackSpeed]));
            fcGameText.Replace("{CriticalRate}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.Critical, dicStat[HERO_STAT_TYPE.Critical], dicAddExp[HERO_STAT_TYPE.Critical]));
            fcGameText.Replace("{DodgeRate}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.Dodge, dicStat[HERO_STAT_TYPE.Dodge], dicAddExp[HERO_STAT_TYPE.Dodge]));
            fcGameText.Replace("{BlockRate}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.Block, dicStat[HERO_STAT_TYPE.Block], dicAddExp[HERO_STAT_TYPE.Block]));
            fcGameText.Replace("{CoolDownSpeedRate}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.CoolDownSpeed, dicStat[HERO_STAT_TYPE.CoolDownSpeed], dicAddExp[HERO_STAT_TYPE.CoolDownSpeed]));
            fcGameText.Replace("{RecoveryRate}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.Recovery, dicStat[HERO_STAT_TYPE.Recovery], dicAddExp[HERO_STAT_TYPE.Recovery]));
            fcGameText.Replace("{ResCCRate}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.ResCC, dicStat[HERO_STAT_TYPE.ResCC], dicAddExp[HERO_STAT_TYPE.ResCC]));
            fcGameText.Replace("{ResDebuffRate}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.ResDebuff, dicStat[HERO_STAT_TYPE.ResDebuff], dicAddExp[HERO_STAT_TYPE.ResDebuff]));
            fcGameText.Replace("{ResPoison}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.ResPoison, dicStat[HERO_STAT_TYPE.ResPoison], dicAddExp[HERO_STAT_TYPE.ResPoison]));
            fcGameText.Replace("{ResFire}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.ResFire, dicStat[HERO_STAT_TYPE.ResFire], dicAddExp[HERO_STAT_TYPE.ResFire]));
            fcGameText.Replace("{ResIce}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.ResIce, dicStat[HERO_STAT_TYPE.ResIce], dicAddExp[HERO_STAT_TYPE.ResIce]));
            fcGameText.Replace("{ResLightning}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.ResLightning, dicStat[HERO_STAT_TYPE.ResLightning], dicAddExp[HERO_STAT_TYPE.ResLightning], false, true));
            _txtStatValue.text = fcGameText.p_temp_text;
        }

        // Same template, but each stat passes 0 as its base along with the extra true flag,
        // producing a bonus-only column that lines up with the main block.
        if (_txtStatPlusValue != null)
        {
            CardCnt = _heroInfo != null ? _heroInfo.card_cnt : 0;

            fcGameText.SetText("UI_HEROINFO_AbilityValue");
            fcGameText.Replace("{Attack}", _heroBaseInfo._attackType == HERO_ATTACK_TYPE.Attack ? fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.Attack, 0.0f, dicAddExp[HERO_STAT_TYPE.Attack], true) : string.Empty);
            fcGameText.Replace("{MagicAttack}", _heroBaseInfo._attackType == HERO_ATTACK_TYPE.MagicAttack ? fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.MagicAttack, 0.0f, dicAddExp[HERO_STAT_TYPE.MagicAttack], true) : string.Empty);
            fcGameText.Replace("{Defense}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.Defense, 0.0f, dicAddExp[HERO_STAT_TYPE.Defense], true));
            fcGameText.Replace("{ResMagic}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.ResMagic, 0.0f, dicAddExp[HERO_STAT_TYPE.ResMagic], true));
            fcGameText.Replace("{Hp}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.MaxHp, 0.0f, dicAddExp[HERO_STAT_TYPE.MaxHp], true));
            fcGameText.Replace("{AttackSpeed}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.AttackSpeed, 0.0f, dicAddExp[HERO_STAT_TYPE.AttackSpeed], true));
            fcGameText.Replace("{CriticalRate}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.Critical, 0.0f, dicAddExp[HERO_STAT_TYPE.Critical], true));
            fcGameText.Replace("{DodgeRate}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.Dodge, 0.0f, dicAddExp[HERO_STAT_TYPE.Dodge], true));
            fcGameText.Replace("{BlockRate}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.Block, 0.0f, dicAddExp[HERO_STAT_TYPE.Block], true));
            fcGameText.Replace("{CoolDownSpeedRate}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.CoolDownSpeed, 0.0f, dicAddExp[HERO_STAT_TYPE.CoolDownSpeed], true));
            fcGameText.Replace("{RecoveryRate}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.Recovery, 0.0f, dicAddExp[HERO_STAT_TYPE.Recovery], true));
            fcGameText.Replace("{ResCCRate}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.ResCC, 0.0f, dicAddExp[HERO_STAT_TYPE.ResCC], true));
            fcGameText.Replace("{ResDebuffRate}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.ResDebuff, 0.0f, dicAddExp[HERO_STAT_TYPE.ResDebuff], true));
            fcGameText.Replace("{ResPoison}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.ResPoison, 0.0f, dicAddExp[HERO_STAT_TYPE.ResPoison], true));
            fcGameText.Replace("{ResFire}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.ResFire, 0.0f, dicAddExp[HERO_STAT_TYPE.ResFire], true));
            fcGameText.Replace("{ResIce}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.ResIce, 0.0f, dicAddExp[HERO_STAT_TYPE.ResIce], true));
            fcGameText.Replace("{ResLightning}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.ResLightning, 0.0f, dicAddExp[HERO_STAT_TYPE.ResLightning], true, true));
            _txtStatPlusValue.text = fcGameText.p_temp_text;
        }

        // 5. 영웅 레벨, 경험치.
        fcUIUtil.SetActive(_goHeroLevel, _heroInfo != null);
        // The level and exp block appears only when a player hero record exists; otherwise the
        // no-hero message is shown in its place.
        fcUIUtil.SetActive(_goNoHeroMsg, _heroInfo == null);

        if (_HeroPointAnimation)
        {
            // The score comes from the talent preset, the hero key and the hero number (0 with no
            // record). With skipanimation the value is set directly after marking the animation
            // ready; otherwise it animates.
            int iHeroScore = (int)fcUIUtil.ComputeHeroScore(fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset, _heroBaseInfo._key, _heroInfo != null ? _heroInfo.hero_no : 0);
            if (skipanimation)
            {
                _HeroPointAnimation.isAnimationReady = true;
                _HeroPointAnimation.SetHeroDeckPoint(iHeroScore);
            }
            else
            {
                _HeroPointAnimation.PlayAnimationHeroDeckPoint(iHeroScore);
            }
        }

        // 영웅 레벨
        if (_txtLevel)
        {
            _txtLevel.text = tempLevel.ToString();
        }

        // Grade falls back to 1 when there is no record; the limit level for that grade decides
        // whether the hero exp bar shows as maxed.
        HERO_GRADE_TYPE gradeType = (HERO_GRADE_TYPE)(_heroInfo == null ? 1 : _heroInfo.grade);
        int iLimitLevel = fcSingleton<fcDataManager>.Instance._other_data.GetHeroLimitLevelByGrade(gradeType);

        if(_txt_max_level)
        {
            fcGameText.SetText("UI_HEROINFO_MAX_LEVEL");
            fcGameText.Replace("{level}", iLimitLevel.ToString());
            _txt_max_level.text = fcGameText.p_temp_text;
        }

        // 카드 경험치
        if (_txtCardExp && _heroInfo != null)
        {
            // Card progress is measured between the cumulative exp of the previous card level and
            // the current one. Example: card level 3, cumulative 100 at level 2 and 250 at level
            // 3, card_exp 160 gives (160-100)/150 = 0.4 and "40.00%". A 0/0 NaN or a negative rate
            // is shown as 0.
            float fRate = 0f;

            if (_heroInfo.card_level < fcSingleton<fcDataManager>.Instance.GetCardLevelMax(_heroBaseInfo._heroRarity))
            {
                int iExp_min = GetLevelUpAccExp(_heroBaseInfo._heroRarity, _heroInfo.card_level - 1);
                int iExp_max = GetLevelUpAccExp(_heroBaseInfo._heroRarity, _heroInfo.card_level);

                fRate = (float)(_heroInfo.card_exp - iExp_min) / (float)(iExp_max - iExp_min);
                if (float.IsNaN(fRate) || fRate < 0f)
                    fRate = 0f;

                _txtCardExp.text = string.Format("{0:f2}%", fRate * 100f);

                _imgCardExpBar.fillAmount = fRate;
            }
            else
            {
                // At the maximum card level for the hero's rarity, the bar is full and the max
                // text is shown.
                _txtCardExp.text = fcSingleton<fcGameText>.Instance.GetText("UI_HEROINFO_CardEXP_MAX");
                _imgCardExpBar.fillAmount = 1f;
            }
        }

        // 카드 레벨
        if (_txtCardLevel)
        {
            // Shows the displayed card level, which can trail the record during card exp
            // animation.
            _txtCardLevel.text = tempCardLevel.ToString();
        }

        // 캐릭터 경험치 UI 갱신
        if (tempLevel >= iLimitLevel)
        {
            // At or above the grade's limit level, the bar is full and the max text is shown
            // instead of a percentage.
            if (_imgExpBar)
                _imgExpBar.fillAmount = 1f;
            if (_txtExp)
                _txtExp.text = fcSingleton<fcGameText>.Instance.GetText("UI_HEROINFO_EXP_MAX");
        }
        else
        {
            // In a level-up row, _accExp is the cumulative exp that completes the level and _exp
            // is the span of that level, so the level starts at _accExp - _exp. Example: accExp
            // 500, exp 200, hero exp 350 gives (350-300)/200 = 0.25, printed "25.00%"; a rate of
            // exactly 0 or 1 or beyond prints without fixed decimals.
            fcDataInfoHeroLevelUp pInfo = fcSingleton<fcDataManager>.Instance.GetLevelUpData(_heroBaseInfo._heroRarity, tempLevel);
            if (pInfo != null)
            {
                float pRate = ((_heroInfo != null ? _heroInfo.exp : 0) - (pInfo._accExp - pInfo._exp)) / (float)pInfo._exp;
                if (_imgExpBar)
                    _imgExpBar.fillAmount = pRate;
                if (_txtExp)
                {
                    if (pRate >= 1f || pRate <= 0f)
                        _txtExp.text = (pRate * 100f) + "%";
                    else
                        _txtExp.text = (pRate * 100f).ToString("0.00") + "%";
                }
            }
        }
    }

    /// <summary>
    /// Sets the 텍스트 카테고리.
    /// </summary>
    /// <param name="type">Type.</param>
    /// <param name="txt">Text.</param>
    private void SetCategoryText(eSTATCATEGORY_TYPE type, string txt)
    {
        // The length and null checks let the inspector array be shorter than the enum or have
        // empty slots.
        if (_txtStatCategory.Length > (int)type && _txtStatCategory[(int)type] != null)
        {
            _txtStatCategory[(int)type].text = txt;
        }
    }

    /// <summary>
    /// 총합 누적 경험치 얻어오기.
    /// </summary>
    /// <returns>The level up acc exp.</returns>
    /// <param name="rarityType">Rarity type.</param>
    /// <param name="level">Level.</param>
    private int GetLevelUpAccExp(HERO_RARITY_TYPE rarityType, int level)
    {
        // Cumulative exp needed to complete a card level for a rarity; a level with no data row
        // counts as 0.
        fcDataInfoCardLevelUp pInfo = fcSingleton<fcDataManager>.Instance.GetCardLevelUpData(rarityType, level);
        return pInfo == null ? 0 : pInfo._accExp;
    }

    /// <summary>
    /// UI정보용 능력치 값 산출.
    /// </summary>
    /// <returns>The ability stat value.</returns>
    /// <param name="statType">Stat type.</param>
    /// <param name="grade">Grade.</param>
    /// <param name="level">Level.</param>
    private float GetAbilityStatValue(HERO_STAT_TYPE statType, int grade, int level)
    {
        // AttackSpeed is turned into a gain over its base value at _heroGrade, floored at 0,
        // rounded to 3 places and scaled by 1000. Example: 1.25 with a base of 1.0 gives 0.25,
        // shown as 250. Every other stat is returned as read.
        float statValue = _heroBaseInfo.GetStatValue(statType, grade, level, 0);
        if(statType == HERO_STAT_TYPE.AttackSpeed)
        {
            statValue = Mathf.Max(0.0f, statValue - _heroBaseInfo.GetStatBaseValue(statType, _heroGrade));
            statValue = fcUIUtil.RoundValue( statValue, 3) * 1000.0f;
        }

        return statValue;
    }

    /// <summary>
    /// Builds the bonus dictionary from two GetHeroStateValue lookups that differ only in the last
    /// flag. AttackSpeed is taken from the first lookup and scaled by 1000, matching
    /// GetAbilityStatValue's units. With isRound set, every other stat is rounded to 0 places. With
    /// no base hero info, the result is an empty dictionary.
    /// </summary>
    private Dictionary<HERO_STAT_TYPE, float> GetAddAbilityStat(int presetIndex, int cardCount, bool isRound = false)
    {
        Dictionary<HERO_STAT_TYPE, float> dicAdd = new Dictionary<HERO_STAT_TYPE, float>();
        if (_heroBaseInfo != null)
        {
            Dictionary<HERO_STAT_TYPE, float> dicPercentField = fcUIUtil.GetHeroStateValue(presetIndex, _heroBaseInfo._key, true, true);
            dicAdd = fcUIUtil.GetHeroStateValue(presetIndex, _heroBaseInfo._key, true, false);
            if (dicPercentField.ContainsKey(HERO_STAT_TYPE.AttackSpeed))
            {
                if(dicAdd.ContainsKey(HERO_STAT_TYPE.AttackSpeed))
                {
                    dicAdd[HERO_STAT_TYPE.AttackSpeed] = fcUIUtil.RoundValue(dicPercentField[HERO_STAT_TYPE.AttackSpeed], 3) * 1000.0f;
                }
                else
                    dicAdd.Add(HERO_STAT_TYPE.AttackSpeed, fcUIUtil.RoundValue(dicPercentField[HERO_STAT_TYPE.AttackSpeed], 3) * 1000.0f);
            }

            if (isRound)
            {
                for (HERO_STAT_TYPE type = HERO_STAT_TYPE.Attack; type < HERO_STAT_TYPE.Count; type++)
                {
                    if (type != HERO_STAT_TYPE.AttackSpeed && dicAdd.ContainsKey(type))
                    {
                        dicAdd[type] = fcUIUtil.RoundValue(dicAdd[type], 0);
                    }
                }
            }
        }

        return dicAdd;
    }

    /// <summary>
    /// Copies the record into the display fields, or resets them to grade, level and card level 1
    /// with zero exp when there is no record, then redraws. The level-up branches of UpdateHeroExp
    /// and UpdateHeroCardExp call this to snap the display to the real values.
    /// </summary>
    private void _UpdateHeroInfo(bool skipanimation = false)
    {
        if (_heroInfo != null)
        {
            _heroGrade = _heroInfo.grade;
            _heroLevel = _heroInfo.level;
            _heroCardLevel = _heroInfo.card_level;
            _heroExp = _heroInfo.exp;

            _heroCardExp = _heroInfo.card_exp;
        }
        else
        {
            _heroGrade = 1;
            _heroLevel = 1;
            _heroCardLevel = 1;
            _heroExp = 0;
            _heroCardExp = 0;
        }

        UpdateParameter(skipanimation);

        if (_uiSkillInfo)
        {
            _uiSkillInfo.SetHeroInfo(_heroInfo, _heroBaseInfo, true, false, 0ul);
        }

        // 아이템 스크롤이 활성화 되어있으면 리스트 갱신
        if (_expItemScrollRect)
        {
            // With no hero the item list is closed; if the list is already open, it is reopened
            // for this hero with the current potion type so its rows match.
            if (_heroInfo == null)
                _OnHandleCloseExpItemList();
            else if (_expItemScrollRect.gameObject.activeInHierarchy)
                _expItemScrollRect.Open(_heroInfo, _currentExpPotionType);
        }
    }

    /// <summary>
    /// 영웅이 장착한 장비 모으기.
    /// </summary>
    private void _CollectHeroEquipment()
    {
        // Cleared first so repeated calls do not pile up entries; each equipment slot from Weapon
        // up to Count is queried, and empty slots are skipped.
        _lstEquipment.Clear();

        if (_heroInfo != null)
        {
            for (EQUIPMENT_TYPE equip = EQUIPMENT_TYPE.Equipment_Weapon; equip < EQUIPMENT_TYPE.Count; equip++)
            {
                EquipmentInfo info = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfoByEquipHero(_heroInfo, equip);
                if (info != null)
                {
                    _lstEquipment.Add(info);
                }
            }
        }
    }

    /// <summary>
    /// Applies an exp gain to the hero bar or the card bar depending on which potion list was
    /// opened last; does nothing when there is no hero record.
    /// </summary>
    public void NotifyUpdateHeroExp(int addExp)
    {
        if (_heroInfo != null)
        {
            if (_currentExpPotionType == fcE_ITEM_TYPE.ExpPotion)
                UpdateHeroExp(addExp);
            else
                UpdateHeroCardExp(addExp);
        }
    }

    /// <summary>
    /// The row for the rarity's maximum level gives the cap. Displayed exp advances by addExp but
    /// never past the record's exp or the cap. Example: _heroExp 300, addExp 100, record 350, cap
    /// 5000 gives 350.
    /// </summary>
    private void UpdateHeroExp(int addExp)
    {
        fcDataInfoHeroLevelUp pInfoMax = fcSingleton<fcDataManager>.Instance.GetLevelUpData(_heroBaseInfo._heroRarity, fcSingleton<fcDataManager>.Instance.GetLevelMax(_heroBaseInfo._heroRarity));
        if (pInfoMax == null)
            return;

        _heroExp = Mathf.Min(pInfoMax._accExp, Mathf.Min(_heroInfo.exp, _heroExp + addExp));
        // Once the cap is reached, a displayed level other than max+1 counts as a level-up: the
        // effects play and the display resyncs from the record. Otherwise the level is just set to
        // max+1.
        if (_heroExp >= pInfoMax._accExp)
        {
            if (_heroLevel != pInfoMax._heroLevel + 1)
            {
                // 레벨업
                if (_uiLevelClickActionWave != null)
                {
                    _uiLevelClickActionWave.PlayAction(false);
                }
                if (_heroLevelUpEffect == null)
                    CreateHeroLevelUpEffect();
                _heroLevelUpEffect.Play();

                _heroLevel = _heroInfo.level;
                _UpdateHeroInfo();
            }
            else
            {
                _heroLevel = pInfoMax._heroLevel + 1;
            }

            _imgExpBar.fillAmount = 1f;
            _txtExp.text = fcSingleton<fcGameText>.Instance.GetText("UI_HEROINFO_EXP_MAX");
            if (_txtLevel)
            {
                _txtLevel.text = _heroLevel.ToString();
            }
        }
        else
        {
            // The row containing the displayed exp gives the progress within that level, using the
            // same start-of-level formula as UpdateParameter.
            fcDataInfoHeroLevelUp pInfo = fcSingleton<fcDataManager>.Instance.GetLevelUpDataExp(_heroBaseInfo._heroRarity, _heroExp);
            if (pInfo == null)
                return;

            float pRate = (float)(_heroExp - (pInfo._accExp - pInfo._exp)) / (float)pInfo._exp;
            _imgExpBar.fillAmount = pRate;
            if (pRate >= 1f || pRate <= 0f)
                _txtExp.text = string.Format("{0}%", pRate * 100f);
            else
                _txtExp.text = string.Format("{0:f2}%", pRate * 100f);

            // When the row's level differs from the displayed one, the display has crossed into a
            // new level. The wave, effect and animation play, and the display resyncs to the
            // record's level and values.
            if (_heroLevel != pInfo._heroLevel)
            {
                // 레벨업
                if (_uiLevelClickActionWave != null)
                {
                    _uiLevelClickActionWave.PlayAction(false);
                }
                if (_heroLevelUpEffect == null)
                    CreateHeroLevelUpEffect();
                if(_goLevelUpAnimation == null)
                {
                    fcUIUtil.CreateUIInstanceObject(out _goLevelUpAnimation, fcResourceManager.LoadPrefab("UIH_SkillLevelupAni", fcE_Preload_Type.None, true), _imgExpBar.gameObject, string.Empty);
                }
                // Switching it off and then on restarts the animation even when it is already
                // active.
                fcUIUtil.SetActive(_goLevelUpAnimation, false);
                fcUIUtil.SetActive(_goLevelUpAnimation, true);
                _heroLevelUpEffect.Play();

                _heroLevel = _heroInfo.level;
                _UpdateHeroInfo();
            }
            else
            {
                _heroLevel = pInfo._heroLevel;
            }

            if (_txtLevel)
            {
                _txtLevel.text = _heroLevel.ToString();
            }
        }
    }

    /// <summary>
    /// Card exp version of UpdateHeroExp: the same capping and stepping rules, driven by card-level
    /// rows and the card exp bar.
    /// </summary>
    private void UpdateHeroCardExp(int addExp)
    {
        fcDataInfoCardLevelUp pInfoMax = fcSingleton<fcDataManager>.Instance.GetCardLevelUpData(_heroBaseInfo._heroRarity, fcSingleton<fcDataManager>.Instance.GetCardLevelMax(_heroBaseInfo._heroRarity));
        if (pInfoMax == null)
            return;

        _heroCardExp = Mathf.Min(pInfoMax._accExp, Mathf.Min(_heroInfo.card_exp, _heroCardExp + addExp));
        if (_heroCardExp >= pInfoMax._accExp)
        {
            if (_heroCardLevel != pInfoMax._cardLevel + 1)
            {
                // Plays the card status animation at the card exp bar before resyncing the card
                // level from the record.
                fcUI_PlayerStatus.instance.ShowHeroAddCardStatusAnimation(_heroInfo, _imgCardExpBar.gameObject, Vector3.zero);

                _heroCardLevel = _heroInfo.card_level;
                _UpdateHeroInfo();
            }
            else
            {
                _heroCardLevel = pInfoMax._cardLevel + 1;
            }

            _imgCardExpBar.fillAmount = 1f;
            _txtCardExp.text = fcSingleton<fcGameText>.Instance.GetText("UI_HEROINFO_CardEXP_MAX");
        }
        else
        {
            fcDataInfoCardLevelUp pInfo = fcSingleton<fcDataManager>.Instance.GetCardLevelUpDataExp(_heroBaseInfo._heroRarity, _heroCardExp);
            if (pInfo == null)
                return;

            float pRate = (float)(_heroCardExp - (pInfo._accExp - pInfo._exp)) / (float)pInfo._exp;
            _imgCardExpBar.fillAmount = pRate;
            if (pRate >= 1f || pRate <= 0f)
                _txtCardExp.text = string.Format("{0}%", pRate * 100f);
            else
                _txtCardExp.text = string.Format("{0:f2}%", pRate * 100f);

            if (_heroCardLevel != pInfo._cardLevel)
            {
                fcUI_PlayerStatus.instance.ShowHeroAddCardStatusAnimation(_heroInfo, _imgCardExpBar.gameObject, Vector3.zero);

                // The gap is how many card levels the record is ahead of the display. Example:
                // shown 2, record 4 puts 2 into {Value} and shows the add-card animation; a gap of
                // 0 or less shows nothing extra.
                int iGapLevel = _heroInfo.card_level - _heroCardLevel;
                if (iGapLevel > 0)
                {
                    if (_txtAddCard != null)
                    {
                        string addCardText = fcSingleton<fcGameText>.Instance.GetText("UI_HEROINFO_CardEXP_ANIMATION");
                        _txtAddCard.text = addCardText.Replace("{Value}", iGapLevel.ToString());
                    }

                    SetActiveAddCardAnimation(true);
                }

                _heroCardLevel = _heroInfo.card_level;
                _UpdateHeroInfo();
            }
            else
            {
                _heroCardLevel = pInfo._cardLevel;
            }
        }
    }

    /// <summary>
    /// Spreads expValue over frames. Each frame adds a step that starts at 1 and grows by deltaTime
    /// × expValue × 0.5, trimmed to what remains. Example: expValue 100 at deltaTime 0.02 adds 1,
    /// 2, 3 and so on until 100 is used up. A zero or negative value adds nothing.
    /// </summary>
    private IEnumerator _PlayAnimationExpUp(float expValue)
    {
        if (expValue == 0)
            yield break;

        float addRate = 1f;
        int expUpPoint = (int)expValue;
        while(expUpPoint > 0)
        {
            int addExp = Mathf.Max(1, (int)addRate);
            if (addExp > expUpPoint)
                addExp = expUpPoint;

            NotifyUpdateHeroExp(addExp);

            expUpPoint -= addExp;
            if (expUpPoint < 0)
                expUpPoint = 0;

            addRate += Time.deltaTime * expValue * 0.5f;

            yield return null;
        }
    }

    /// <summary>
    /// Creates the level-up effect under the character level object. Each child particle system
    /// gets a control component (added if missing) whose scaleRate matches the effect's local x
    /// scale.
    /// </summary>
    private void CreateHeroLevelUpEffect()
    {
        _heroLevelUpEffect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.HeroLevelUp, _goCharacterLevel, 1);

        ParticleSystem[] particles = _heroLevelUpEffect.GetComponentsInChildren<ParticleSystem>();
        if(particles != null)
        {
            for(int i = 0; i < particles.Length; i++)
            {
                fcUI_ParticleSystemControl particle = particles[i].GetComponent<fcUI_ParticleSystemControl>();
                if(particle == null)
                    particle = particles[i].gameObject.AddComponent<fcUI_ParticleSystemControl>();
                particle.scaleRate = _heroLevelUpEffect.transform.localScale.x;
            }
        }
    }
    #endregion

    #region Coroutine
    private Coroutine _coUpdateAbilityScroll;
    /// <summary>
    /// 능력치 스크롤 올리고 내리기.
    /// </summary>
    /// <returns>The ability scroll co.</returns>
    private IEnumerator UpdateAbilityScroll_Co()
    {
        // Runs every frame while the panel is enabled. Content below y 280 counts as scrolled down
        // and turns the arrow to 90 degrees; otherwise it turns to -90.
        while (true)
        {
            // 현재 위치 비교.
            _isAbilityScrollDown = _rtAbilityContent.anchoredPosition.y < 280.0f;
            float rotZ = _isAbilityScrollDown ? 90.0f : -90.0f;
            if (_rtScrollDown)
            {
                if (_rtScrollDown.localRotation.z != rotZ)
                {
                    _rtScrollDown.localRotation = Quaternion.Euler(0f, 0f, rotZ);
                }
            }

            yield return null;
        }
    }


    private void SetAbilityScroll()
    {
        if (_tweenUIPos)
        {
            if (_scrollrect)
            {
                _scrollrect.StopMovement();
            }
            // Stopping the ScrollRect's inertia first keeps it from fighting the tween. Because
            // the coroutine sets the flag, a click tweens toward 290 when content sits below 280
            // and toward 71.4 otherwise.
            _tweenUIPos.SetTargetPos(new Vector3(0, _isAbilityScrollDown ? 290.0f : 71.4f, 0));
            _tweenUIPos.PlayAnimation();
        }
    }
    /// <summary>
    /// 스크롤 클릭.
    /// </summary>
    private void OnAbilityScroll()
    {
        SetAbilityScroll();
    }

    private void _OnHandleOpenExpItemList()
    {
        _currentExpPotionType = fcE_ITEM_TYPE.ExpPotion;
        OpenScrollRect(_currentExpPotionType);
    }

    private void _OnHandleOpenCardExpItemList()
    {
        _currentExpPotionType = fcE_ITEM_TYPE.CardExpPotion;
        OpenScrollRect(_currentExpPotionType);
    }

    /// <summary>
    /// Acts as a toggle: an open list is closed whichever button was pressed, though the caller has
    /// already switched the potion type.
    /// </summary>
    private void OpenScrollRect(fcE_ITEM_TYPE type)
    {
        if (_expItemScrollRect)
        {
            if (_expItemScrollRect.gameObject.activeInHierarchy)
            {
                _expItemScrollRect.Close();
            }
            else
            {
                _expItemScrollRect.Open(_heroInfo, type);
            }
        }
    }

    private void _OnHandleCloseExpItemList()
    {
        if (_expItemScrollRect)
        {
            _expItemScrollRect.Close();
        }
    }

    /// <summary>
    /// Reloads the cached hero from player info before using its exp, then routes the result by the
    /// last opened potion type.
    /// </summary>
    private void _NotifyUpdateUseExpPotion(fcSyncSendInfo_UseExpPotion send_info)
    {
        _heroInfo.Copy(fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(_heroInfo.hero_no));

        if (_currentExpPotionType == fcE_ITEM_TYPE.ExpPotion)
            UpdateUseExpPotion(send_info._result, send_info._item_no, send_info._item_key);
        else
            UpdateUseCardExpPotion(send_info._result, send_info._item_no, send_info._item_key);
    }

    /// <summary>
    /// A result of 0 means success. On success, the levels at exp before the potion (floored at 0)
    /// and after it are compared; when they differ, the character level's position is sent to the
    /// top player info UI. Then the sound plays, the single reused exp effect is shown or replayed,
    /// and the bar steps forward.
    /// </summary>
    public void UpdateUseExpPotion(int result, ulong item_no, int item_key)
    {
        if (result == 0)
        {
            fcDataInfoItem pItem = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(item_key, fcE_DATAINFO_TYPE.Item);
            if (pItem == null)
                return;

            fcDataInfoHeroLevelUp pInfo = fcSingleton<fcDataManager>.Instance.GetLevelUpDataExp(_heroBaseInfo._heroRarity, Mathf.Max(0, _heroInfo.exp - pItem._expValue));
            fcDataInfoHeroLevelUp pInfo2 = fcSingleton<fcDataManager>.Instance.GetLevelUpDataExp(_heroBaseInfo._heroRarity, _heroInfo.exp);

            if (pInfo != null && pInfo2 != null && pInfo._heroLevel != pInfo2._heroLevel)
            {
                // (레벨업했으면) 캐릭터 레벨 좌표를 전송해서 파츠를 그림
                fcUIManager.SendUIMessage(fcE_UI_Type.Top_PlayerInfo, (int)fcUI_PlayerInfo.fcE_Sub_Type.SetAnimationExpData, _goCharacterLevel.transform.position);
            }
            fcSingleton<fcSoundManager>.Instance.PlaySound(_soundNameUseExpPotion, true, fcE_SOUND_MIXER_GROUP.UI);

            // 캐릭터 경험치 이펙트.
            // 캐릭터 경험치 이펙트 1개만 생성
            if (_heroExpUpEffect == null)
            {
                _heroExpUpEffect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.HeroExpUp, _imgExpBar.gameObject);
                _heroExpUpEffect.isNonLifeCycleEffect = true;
                _heroExpUpEffect.transform.localScale = new Vector3(0.9f, 1f, 0.7f);
            }

            if(_heroExpUpEffect.gameObject.activeSelf == false)
            {
                fcUIUtil.SetActive(_heroExpUpEffect, true);
            }
            else
            {
                _heroExpUpEffect.Play();
            }

            NotifyUpdateHeroExp(pItem._expValue);

            // do not refresh item scroll.
            ItemInfo info = fcSingleton<fcPlayerInfo>.Instance.GetItemInfo(item_no);
            if (info == null)
            {
                _expItemScrollRect.Open(_heroInfo, _currentExpPotionType);
                return;
            }

            fcUI_ExpItemDragInfo pDragInfo = _expItemScrollRect.FindExpItemDragInfo((int)info._key);
            if (pDragInfo == null)
            {
                _expItemScrollRect.Open(_heroInfo, _currentExpPotionType);
                return;
            }

            pDragInfo.SetData(info, _currentExpPotionType);
            pDragInfo.SetHeroInfo(_heroInfo);
        }
        else
        {
            // On a failed result, the pending send count on that item's row is decreased by one.
            fcUI_ExpItemDragInfo expDragInfo = _expItemScrollRect.FindExpItemDragInfo(item_key);
            if (expDragInfo != null)
            {
                expDragInfo.sendCount--;
            }
        }
    }

    /// <summary>
    /// Card exp version of UpdateUseExpPotion: the same success and failure handling on the card
    /// exp bar, without the level-position message.
    /// </summary>
    public void UpdateUseCardExpPotion(int result, ulong item_no, int item_key)
    {
        if (result == 0)
        {
            fcDataInfoItem pItem = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(item_key, fcE_DATAINFO_TYPE.Item);
            if (pItem == null)
                return;

            // 캐릭터 경험치 이펙트
            fcSingleton<fcSoundManager>.Instance.PlaySound(_soundNameUseExpPotion, true, fcE_SOUND_MIXER_GROUP.UI);
            // 캐릭터 경험치 이펙트 1개만 생성
            if (_heroCardExpUpEffect == null)
            {
                _heroCardExpUpEffect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.HeroExpUp, _imgCardExpBar.gameObject);
                _heroCardExpUpEffect.isNonLifeCycleEffect = true;
                _heroCardExpUpEffect.transform.localScale = new Vector3(0.9f, 1f, 0.7f);
            }

            if (_heroCardExpUpEffect.gameObject.activeSelf == false)
            {
                fcUIUtil.SetActive(_heroCardExpUpEffect, true);
            }
            else
            {
                _heroCardExpUpEffect.Play();
            }

            NotifyUpdateHeroExp(pItem._expValue);

            // do not refresh item scroll.
            ItemInfo info = fcSingleton<fcPlayerInfo>.Instance.GetItemInfo(item_no);
            if (info == null)
            {
                _expItemScrollRect.Open(_heroInfo, _currentExpPotionType);
                return;
            }

            fcUI_ExpItemDragInfo pDragInfo = _expItemScrollRect.FindExpItemDragInfo((int)info._key);
            if (pDragInfo == null)
            {
                _expItemScrollRect.Open(_heroInfo, _currentExpPotionType);
                return;
            }

            pDragInfo.SetData(info, _currentExpPotionType);
            pDragInfo.SetHeroInfo(_heroInfo);
        }
        else
        {
            fcUI_ExpItemDragInfo expDragInfo = _expItemScrollRect.FindExpItemDragInfo(item_key);
            if (expDragInfo != null)
            {
                expDragInfo.sendCount--;
            }
        }
    }

    private void _OnHandleShowHeroPointToolTip()
    {
        // Unity's null check on the button; no tooltip is shown when it is missing.
        if (_btnHeroPointTip == false)
            return;

        fcUI_PlayerTooltip.p_instance.ShowNormalTooltip(_btnHeroPointTip.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_HEROINFO_Tip_HeroPoint"), new Vector3(0.0f, 15.0f, 0.0f));
    }

    private void _OnHandleCloseToolTip()
    {
        fcUI_PlayerTooltip.p_instance.CloseTooltip();
    }
    #endregion

    /// <summary>
    /// This panel responds to the popup type only by showing or hiding its skill section.
    /// </summary>
    public override void SetActiveByHeroPopupType(bool isActive)
    {
        if (_uiSkillInfo)
        {
            _uiSkillInfo.gameObject.SetActive(isActive);
        }
    }

    private void SetActiveAddCardAnimation(bool active)
    {
        fcUIUtil.SetActive(_goAddCardAnimation, active);
    }

    /// <summary>
    /// Takes the exp item list component from the given scroll object and uses it from then on.
    /// </summary>
    public override void LinkScroll(fcUI_ScrollRect scroll)
    {
        _expItemScrollRect = scroll.GetComponent<fcUI_ExpItemScrollRect>();
    }
}

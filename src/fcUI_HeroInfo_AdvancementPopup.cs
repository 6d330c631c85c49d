/*
 * Shows a popup that compares a hero's current stats with the stats it would have after an
 * advancement or after using joker cards. It also sends the advancement or joker-use request to
 * the server. Opening the popup, or switching heroes, copies the hero into _heroInfo, looks up its
 * static data, and then rebuilds the stat rows in two passes through shared scratch lists. In
 * joker mode, the plus, minus and max buttons adjust _jokerCardAmount, and every change re-runs
 * _SetStatus so the preview column follows it. Server results arrive as UI messages in
 * _BindFunction, which either plays the advancement animation or refreshes the joker state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class fcUI_HeroInfo_AdvancementPopup : fcUI_PopupBase
{
    /// <summary>
    /// Sub types that other UIs send to this popup through UI messages; _BindFunction dispatches on
    /// them.
    /// </summary>
    public enum fcE_Sub_Type
    {
        PlayAnimationAdvancemen,    // 애니메이션 출력
        RefreshUseJoker,            // 조커 카드 사용 갱신
    }

    /// <summary>
    /// Parameter that _OpenUI expects. It carries the hero to show and whether the popup opens in
    /// joker mode instead of advancement mode.
    /// </summary>
    public class AdvancementOpenInfo
    {
        public HeroInfo _heroInfo;
        public bool _isShowJoker;

        /// <summary>
        /// Opens in normal advancement mode; prev/next hero switching uses this overload.
        /// </summary>
        public AdvancementOpenInfo(HeroInfo info)
        {
            _heroInfo = info;
            _isShowJoker = false;
        }

        public AdvancementOpenInfo(HeroInfo info, bool isJoker)
        {
            _heroInfo = info;
            _isShowJoker = isJoker;
        }
    }

    /// <summary>
    /// One stat row (icon, category label, value) wired in the inspector; the popup keeps one array
    /// of these for current stats and one for next stats.
    /// </summary>
    [Serializable]
    public class fcUI_HeroAbility
    {
        [SerializeField]
        private GameObject _goTarget = null;
        [SerializeField]
        private Image _imgIcon = null;
        [SerializeField]
        private Text _txtCategory = null;
        [SerializeField]
        private Text _txtValue = null;

        public GameObject goTarget
        {
            get { return _goTarget; }
        }

        /// <summary>
        /// False when no target is assigned, so callers skip SetData for rows that have no object.
        /// </summary>
        public bool IsActiveSelfTarget
        {
            get
            {
                return _goTarget != null &&
                       _goTarget.activeSelf;
            }
        }

        /// <summary>
        /// Each part is written only if it is assigned. The sprite is loaded through
        /// fcResourceManager only when the current sprite's name differs, so a refresh with the
        /// same icon does not load it again.
        /// </summary>
        public void SetData(string strCategory, string strValue, string strIconName, Color valueColor)
        {
            if (_txtCategory)
            {
                _txtCategory.text = strCategory;
            }

            if (_txtValue)
            {
                _txtValue.text = strValue;
                _txtValue.color = valueColor;
            }

            if (_imgIcon)
            {
                if (_imgIcon.sprite == null ||
                    _imgIcon.sprite.name != strIconName)
                {
                    _imgIcon.sprite = fcResourceManager.Load<Sprite>(strIconName);
                }
            }
        }

        public void SetActive(bool isActive)
        {
            if (_goTarget)
            {
                _goTarget.SetActive(isActive);
            }
        }
    }

    /// <summary>
    /// Default length of both ability arrays; values serialized in the inspector replace these
    /// initializers.
    /// </summary>
    private const int STATUS_COUNT = 5;

    #region >>>> UI

    [SerializeField] GameObject _goAdvancementBG = null;
    [SerializeField] GameObject _goJokerBG = null;

    [SerializeField]
    private GameObject _goJokerPanel = null;
    [SerializeField]
    private RectTransform _rtPanel = null;

    /// <summary>
    /// Rows for the left (current) column, filled by the first pass of _SetStatus.
    /// </summary>
    [SerializeField]
    private fcUI_HeroAbility[] _lstCurrentAbility = new fcUI_HeroAbility[STATUS_COUNT];

    [SerializeField]
    private fcUIButton _btnUseJoker = null;
    [SerializeField]
    private fcUIButton _btnUpgradeStart = null;
    /// <summary>
    /// Not serialized; OnAwake finds it by child name and keeps it hidden.
    /// </summary>
    private fcUIButton _btnUpgradeAnimation = null;
    [SerializeField]
    private Text _txtGoldCost = null;
    [SerializeField]
    private Text _txtHeroName = null;
    [SerializeField]
    private GameObject _goArrow = null;
    [SerializeField]
    private fcUIButton _btnCloseCover = null;
    [SerializeField]
    private fcUIButton _btnClose = null;
    [SerializeField]
    private fcUI_HeroAbility[] _lstNextAbility = new fcUI_HeroAbility[STATUS_COUNT];
    [SerializeField]
    private GameObject _goNextAbilityParent = null;
    [SerializeField]
    private fcUI_HeroRenderView _heroRenderView = null;
    [SerializeField]
    private Text _txtJokerName = null;
    [SerializeField]
    private Text _txtJokerAmount = null;
    [SerializeField]
    private fcUIButton _btnPlusJoker = null;
    [SerializeField]
    private fcUIButton _btnMinusJoker = null;
    [SerializeField]
    private fcUIButton _btnMaxJoker = null;
    [SerializeField]
    private Text _txtMaxJoker = null;
    [SerializeField]
    private Color _colorNormalValue = Color.white;
    [SerializeField]
    private Color _colorPlusValue = Color.white;

    [SerializeField]
    private fcUIButton _btnPrevHero = null;
    [SerializeField]
    private fcUIButton _btnNextHero = null;

    #endregion

    /// <summary>
    /// Parallel scratch lists: entry i of each list describes one stat row. _SetStatus clears them
    /// before each pass and refills them, then copies them into the row arrays by index.
    /// </summary>
    private List<string> _lstCategory = new List<string>();
    private List<string> _lstValue = new List<string>();
    private List<string> _lstIconName = new List<string>();
    /// <summary>
    /// Only the four-argument SetStatusText appends here, so it lines up with the other lists only
    /// in the next-stat pass, which uses that overload for every row.
    /// </summary>
    private List<Color> _lstValueColor = new List<Color>();

    private HeroInfo _heroInfo = null;
    private fcDataInfoHero _heroData = null;

    private Coroutine _heroRenderView_Co = null;

    /// <summary>
    /// Set when the popup initializes or refreshes from a joker result, and when the animation
    /// starts.
    /// </summary>
    private int _oldGrade = 1;

    /// <summary>
    /// True when the joker amount equals the most that can be applied; it also switches the max
    /// button label between its Max and Min texts.
    /// </summary>
    bool _isMaxJoker = false;
    /// <summary>
    /// Joker cards currently chosen for use. Every hero change resets it to zero, and the stat
    /// preview adds it to the hero's card_cnt.
    /// </summary>
    int _jokerCardAmount = 0;
    
    /// <summary>
    /// Selects joker mode. That mode previews stats at the same grade with extra cards, instead of
    /// the next grade with no cards.
    /// </summary>
    bool _isShowJoker = false;

    public override fcE_UI_Type p_ui_type
    {
        get { return fcE_UI_Type.Popup_Hero_List_Preview_Advancement; }
    }

    /// <summary>
    /// Listeners are added once here, not on each open, so reopening the popup does not register
    /// handlers twice. Button labels come from game text keys.
    /// </summary>
    protected override void OnAwake()
    {
        fcUIUtil.FindComponent<fcUIButton>(gameObject, "Btn_UpgradeAnimation", ref _btnUpgradeAnimation);
        fcUIUtil.SetActive(_btnUpgradeAnimation, false);

        if (_btnCloseCover)
        {
            _btnCloseCover.onClick.AddListener(_CloseWindow);
        }

        if (_btnClose)
        {
            _btnClose.onClick.AddListener(_CloseWindow);
        }

        if (_btnUpgradeStart)
        {
            fcUIUtil.SetGameTextToChild(_btnUpgradeStart.gameObject, "Text", "UI_HeroUpgrade_StartUpgradeBtn");
            _btnUpgradeStart.onClick.AddListener(_OnUpgradeStart);
        }

        // 조커 설정
        if (_btnMaxJoker)
        {
            _btnMaxJoker.onClick.AddListener(OnHandle_MaxJoker);
        }

        if (_btnPlusJoker)
        {
            _btnPlusJoker.onClick.AddListener(() => OnHandle_Joker(true));
        }

        if (_btnMinusJoker)
        {
            _btnMinusJoker.onClick.AddListener(() => OnHandle_Joker(false));
        }

        if (_btnUseJoker)
        {
            fcUIUtil.SetGameTextToChild(_btnUseJoker.gameObject, "Text", "UI_Hero_Upgrade_UseJoker");
            _btnUseJoker.onClick.AddListener(_OnHandler_UseJoker);
        }

        if (_btnPrevHero)
        {
            fcUIUtil.SetGameTextToChild(_btnPrevHero, "Text", "UI_HEROINFO_PrevBtn");
            _btnPrevHero.onClick.AddListener(_OnHandle_PrevHero);
        }

        if (_btnNextHero)
        {
            fcUIUtil.SetGameTextToChild(_btnNextHero, "Text", "UI_HEROINFO_NextBtn");
            _btnNextHero.onClick.AddListener(_OnHandle_NextHero);
        }

        fcUIUtil.SetGameTextToChild(this.gameObject, "JokerIconName", "UI_Hero_Upgrade_JokerName");

        if (_goAdvancementBG)
        {
            fcUIUtil.SetGameTextToChild(_goAdvancementBG, "ItemName", "UI_Hero_Upgrade_TitleName");
        }

        if (_goJokerBG)
        {
            fcUIUtil.SetGameTextToChild(_goJokerBG, "ItemName", "UI_Hero_Upgrade_Joker_TitleName");
        }
    }

    /// <summary>
    /// Drops the row arrays when the popup is destroyed.
    /// </summary>
    protected override void _OnDestroy()
    {
        _lstNextAbility = null;
        _lstCurrentAbility = null;
    }

    /// <summary>
    /// param must be an AdvancementOpenInfo; any other object turns into null through the cast, and
    /// the field access in _initAdvancementInfo then throws. The use-joker effect from an earlier
    /// opening is removed before the new hero is shown.
    /// </summary>
    protected override void _OpenUI(object param)
    {
        base._OpenUI(param);

        if (_heroRenderView)
        {
            _heroRenderView.RemoveUseJokerEffect();
        }

        _initAdvancementInfo(param as AdvancementOpenInfo);
    }

    private void _initAdvancementInfo(AdvancementOpenInfo info)
    {
        _initAdvancementInfo(info._isShowJoker, info._heroInfo);
    }

    /// <summary>
    /// Shared setup for opening, switching heroes and returning from joker mode; it sets the mode
    /// flag first because UpdateAdvancementData reads it through _SetStatus.
    /// </summary>
    private void _initAdvancementInfo(bool isShowJoker, HeroInfo tempHeroInfo)
    {
        _isShowJoker = isShowJoker;
        fcUIUtil.SetActive(_goJokerPanel, _isShowJoker);

        if (_rtPanel)
        {
            // The panel is taller in joker mode to make room for the joker panel: 1056 rather than
            // 960, at a fixed width of 720.
            _rtPanel.sizeDelta = new Vector2(720f, _isShowJoker ? 1056 : 960);
        }

        // The caller's HeroInfo is passed through Copy into a new instance before being copied
        // again into _heroInfo.
        HeroInfo heroInfo = new HeroInfo();
        heroInfo.Copy(tempHeroInfo);

        UpdateAdvancementData(heroInfo);
        _oldGrade = _heroInfo.grade;

        // Asks the hero list slide to close its hero select menu while this popup is active.
        fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_List, (int)fcUI_HeroSettingPanel.fcE_Sub_Type.CloseHeroSelectMenu);

        // Prev/next switching and the start button exist only in advancement mode; joker mode
        // shows the use-joker button instead.
        fcUIUtil.SetActive(_btnPrevHero, !_isShowJoker);
        fcUIUtil.SetActive(_btnNextHero, !_isShowJoker);

        fcUIUtil.SetActive(_goAdvancementBG, !_isShowJoker);
        fcUIUtil.SetActive(_goJokerBG, _isShowJoker);

        fcUIUtil.SetActive(_btnUseJoker, _isShowJoker);
        fcUIUtil.SetActive(_btnUpgradeStart, !_isShowJoker);
        fcUIUtil.SetActive(_btnUpgradeAnimation, false);

        _UpdateHeroChangeButton();
    }

    /// <summary>
    /// 승급 정보를 갱신한다.
    /// </summary>
    /// <param name="hero_info"></param>
    public void UpdateAdvancementData(HeroInfo hero_info)
    {
        // _heroInfo is created lazily and then reused; later calls overwrite it with Copy rather
        // than replacing the reference.
        if (_heroInfo == null)
        {
            _heroInfo = new HeroInfo();
        }
        _heroInfo.Copy(hero_info);

        // _heroInfo is never null at this point, so the hero's static data is always looked up by
        // hero_key.
        _heroData = _heroInfo == null ? null :
            fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(_heroInfo.hero_key, fcE_DATAINFO_TYPE.Hero);

        // The joker amount is reset before UpdateAdvancementInfo because _SetStatus reads it for
        // the preview column.
        _jokerCardAmount = 0;
        UpdateAdvancementInfo();

        // With the max flag cleared, _SetMaxJokerCount only zeroes the amount and redraws the
        // joker controls with the player's current joker count.
        _isMaxJoker = false;
        _SetMaxJokerCount();
    }

    /// <summary>
    /// Sends the start button's world position to the player info bar, which uses it as the start
    /// point of the exp animation.
    /// </summary>
    public void SetAddExp()
    {
        fcUIManager.SendUIMessage(fcE_UI_Type.Top_PlayerInfo, (int)fcUI_PlayerInfo.fcE_Sub_Type.SetAnimationExpData, _btnUpgradeStart.transform.position);
    }

    /// <summary>
    /// Closes the popup when the hero has reached the configured max grade, then still sends the
    /// exp gain for the hero's rarity and grade to the player info bar.
    /// </summary>
    public void UpgradeResultAddExp()
    {
        if(fcSingleton<fcDataManager>.Instance._other_data._heroMaxGrade <= _heroInfo.grade)
        {
            // 최대 등급
            _CloseWindow();
        }

        fcUIManager.SendUIMessage(fcE_UI_Type.Top_PlayerInfo, (int)fcUI_PlayerInfo.fcE_Sub_Type.PlayAnimationToNormalExp, 
            fcSingleton<fcDataManager>.Instance._other_data.GetPlayerExpByHeroUpgrade(_heroData._heroRarity, _heroInfo.grade));
    }

    /// <summary>
    /// The scratch lists are cleared here even on the early return, so no stale rows carry over to
    /// the next pass.
    /// </summary>
    private void UpdateAdvancementInfo()
    {
        ClearStatusTextList();

        // Without hero data the stat pass is skipped entirely, because _SetStatus dereferences
        // _heroData.
        if (_heroInfo == null ||
            _heroData == null)
        {
            // 잘못된 영웅인 경우
            fcUIUtil.SetActive(_goArrow, false);

            if (_txtGoldCost)
            {
                _txtGoldCost.text = string.Empty;
            }

            if (_txtHeroName)
            {
                _txtHeroName.text = string.Empty;
            }

            return;
        }

        if (_txtHeroName)
        {
            _txtHeroName.text = _heroData._name;
        }
        
        _SetStatus();

        if (_heroInfo != null)
        {
            // 캐릭터 뷰 갱신
            if (_heroRenderView_Co != null)
            {
                StopCoroutine(_heroRenderView_Co);
            }

            _heroRenderView_Co = StartCoroutine(_heroRenderView.SetCharacter_Co(_heroInfo.hero_key, (HERO_GRADE_TYPE)_heroInfo.grade, _heroInfo, false));
        }
    }

    /// <summary>
    /// Builds both stat columns. The first pass fills the current column from the hero's grade,
    /// level and card count. The second pass fills the next column when an upgrade or a joker
    /// preview applies.
    /// </summary>
    private void _SetStatus()
    {
        int currentGrade = _heroInfo.grade;
        // Example: if the max grade is 6 and the hero is at grade 6, nextGrade becomes 7 and is
        // capped to 6. No upgrade data is loaded, the arrow is hidden, the cost shows "0" and the
        // start button is disabled. In joker mode nextGrade equals currentGrade, so the same
        // happens.
        int nextGrade = _isShowJoker ? currentGrade : currentGrade + 1;
        nextGrade = Mathf.Min(fcSingleton<fcDataManager>.Instance._other_data._heroMaxGrade, nextGrade);

        fcDataInfoHeroUpgrade upgrade_data = null;

        if (nextGrade > currentGrade)
        {
            if (_heroData != null)
            {
                // The upgrade row is keyed by rarity and the current grade; it holds the gold cost
                // and the required hero card count.
                upgrade_data = fcSingleton<fcDataManager>.Instance.GetHeroUpgradeData(_heroData._heroRarity, (HERO_GRADE_TYPE)_heroInfo.grade);
            }
        }

        bool isUpgrade = (nextGrade > currentGrade && upgrade_data != null);

        fcUIUtil.SetActive(_goArrow, isUpgrade);

        if (_txtGoldCost)
        {
            _txtGoldCost.text =  (upgrade_data == null) ? "0" : fcUIUtil.ConvertNumberToString(upgrade_data._costGold);
            // The cost turns red only when upgrade data exists and the player's current gold is
            // below it.
            _txtGoldCost.color = (upgrade_data == null || fcSingleton<fcPlayerInfo>.Instance.CurrentGold >= upgrade_data._costGold) ? Color.white : Color.red;
        }

        if (_btnUpgradeStart)
        {
            _btnUpgradeStart.interactable = (upgrade_data != null);
        }

        ClearStatusTextList();

        // Each stat is computed from grade, level and card count, so joker cards raise stats
        // without changing grade.
        float hero_attack = _heroData.GetStatValue(HERO_STAT_TYPE.Attack,
                                _heroInfo.grade,
                                _heroInfo.level,
                                _heroInfo.card_cnt);

        float hero_magicAttack = _heroData.GetStatValue(HERO_STAT_TYPE.MagicAttack,
                                _heroInfo.grade,
                                _heroInfo.level,
                                _heroInfo.card_cnt);

        float hero_defense = _heroData.GetStatValue(HERO_STAT_TYPE.Defense,
                                _heroInfo.grade,
                                _heroInfo.level,
                                _heroInfo.card_cnt);

        float hero_resisMagic = _heroData.GetStatValue(HERO_STAT_TYPE.ResMagic,
                                _heroInfo.grade,
                                _heroInfo.level,
                                _heroInfo.card_cnt);

        float hero_Hp = _heroData.GetStatValue(HERO_STAT_TYPE.MaxHp,
                                _heroInfo.grade,
                                _heroInfo.level,
                                _heroInfo.card_cnt);

        // 최대레밸
        int maxLevel = fcSingleton<fcDataManager>.Instance._other_data.GetHeroLimitLevelByGrade((HERO_GRADE_TYPE)_heroInfo.grade);

        // 현재 레벨, 등급
        if (hero_attack > 0f)
        {
            SetStatusText(
                "UI_Stat_Attack",
                fcUIUtil.ConvertNumberToString(fcUIUtil.RoundValue(hero_attack,0)),
                "UI_Icon_Attack");
        }

        if (hero_magicAttack > 0f)
        {
            SetStatusText(
                "UI_Stat_MagicAttack",
                fcUIUtil.ConvertNumberToString(fcUIUtil.RoundValue(hero_magicAttack, 0)),
                "UI_Icon_MagicAttack");
        }

        // 방어력/마법방어력/체력
        SetStatusText(
                "UI_Stat_Defense",
                fcUIUtil.ConvertNumberToString(fcUIUtil.RoundValue(hero_defense,0)),
                "UI_Icon_Defense");

        SetStatusText(
                "UI_Stat_ResMagic",
                fcUIUtil.ConvertNumberToString(fcUIUtil.RoundValue(hero_resisMagic,0)),
                "UI_Icon_MagicDefense");

        SetStatusText(
                "UI_Stat_MaxHp",
                fcUIUtil.ConvertNumberToString(fcUIUtil.RoundValue(hero_Hp,0)),
                "UI_Icon_HP");

        // 최대 레벨
        SetStatusText(
                "UI_Stat_MaxLevel",
                fcUIUtil.ConvertNumberToString(maxLevel),
                "UI_Icon_LEVEL");

        // Rows beyond the list count are hidden; the current column always uses the normal color,
        // so it reads no colors from _lstValueColor.
        for (int i = 0; i < _lstCurrentAbility.Length; i++)
        {
            fcUI_HeroAbility heroAbility = _lstCurrentAbility[i];
            heroAbility.SetActive(i < _lstCategory.Count);

            if (heroAbility.IsActiveSelfTarget)
            {
                heroAbility.SetData(_lstCategory[i], _lstValue[i], _lstIconName[i], _colorNormalValue);
            }
        }

        // The lists are cleared again so the second pass starts its indexes at zero.
        ClearStatusTextList();

        // The next column is shown in joker mode or when a higher grade exists; otherwise it is
        // hidden.
        if (_isShowJoker || currentGrade < nextGrade)
        {
            // 승급이 가능한경우
            fcUIUtil.SetActive(_goNextAbilityParent, true);


            if (hero_attack > 0f)
            {
                float hero_next_att = 0f;

                // Joker preview: same grade and level, card count raised by the chosen joker
                // amount.
                if(_isShowJoker)
                {
                    // 조커 승급 인경우 
                    hero_next_att = _heroData.GetStatValue(HERO_STAT_TYPE.Attack,
                                _heroInfo.grade,
                                _heroInfo.level,
                                _heroInfo.card_cnt + _jokerCardAmount);
                }
                else
                {
                    // Advancement preview: next grade at the same level with card count 0.
                    hero_next_att = _heroData.GetStatValue(HERO_STAT_TYPE.Attack, nextGrade, _heroInfo.level, 0);
                }

                SetStatusText(
                "UI_Stat_Attack",
                fcUIUtil.ConvertNumberToString(fcUIUtil.RoundValue(hero_next_att,0)),
                "UI_Icon_Attack",
                hero_attack < hero_next_att ? _colorPlusValue : _colorNormalValue);
            }

            if (hero_magicAttack > 0f)
            {
                float hero_next_magicAttack = 0f;

                if (_isShowJoker)
                {
                    // 조커 승급 인경우 
                    hero_next_magicAttack = _heroData.GetStatValue(HERO_STAT_TYPE.MagicAttack,
                                _heroInfo.grade,
                                _heroInfo.level,
                                _heroInfo.card_cnt + _jokerCardAmount);
                }
                else
                {
                    hero_next_magicAttack = _heroData.GetStatValue(HERO_STAT_TYPE.MagicAttack, nextGrade, _heroInfo.level, 0);
                }

                SetStatusText(
                "UI_Stat_MagicAttack",
                fcUIUtil.ConvertNumberToString(fcUIUtil.RoundValue(hero_next_magicAttack,0)),
                "UI_Icon_MagicAttack",
                hero_magicAttack < hero_next_magicAttack ? _colorPlusValue : _colorNormalValue);
            }

            float hero_next_defense = 0f;

            if (_isShowJoker)
            {
                hero_next_defense = _heroData.GetStatValue(HERO_STAT_TYPE.Defense,
                                                            _heroInfo.grade,
                                                            _heroInfo.level,
                                                            _heroInfo.card_cnt + _jokerCardAmount);
            }
            else
            {
                hero_next_defense = _heroData.GetStatValue(HERO_STAT_TYPE.Defense, nextGrade, _heroInfo.level, 0);
            }
                
            SetStatusText(
                "UI_Stat_Defense",
                fcUIUtil.ConvertNumberToString(fcUIUtil.RoundValue(hero_next_defense,0)),
                "UI_Icon_Defense",
                hero_defense < hero_next_defense ? _colorPlusValue : _colorNormalValue);

            float hero_next_magicDefense = _heroData.GetStatValue(HERO_STAT_TYPE.ResMagic, nextGrade, _heroInfo.level, 0);

            if (_isShowJoker)
            {
                hero_next_magicDefense = _heroData.GetStatValue(HERO_STAT_TYPE.ResMagic,
                                 _heroInfo.grade,
                                                            _heroInfo.level,
                                                            _heroInfo.card_cnt + _jokerCardAmount);
            }
            else
            {
                hero_next_magicDefense = _heroData.GetStatValue(HERO_STAT_TYPE.ResMagic, nextGrade, _heroInfo.level, 0);
            }

            SetStatusText(
                "UI_Stat_ResMagic",
                fcUIUtil.ConvertNumberToString(fcUIUtil.RoundValue(hero_next_magicDefense,0)),
                "UI_Icon_MagicDefense",
                hero_resisMagic < hero_next_magicDefense ? _colorPlusValue : _colorNormalValue);

            float hero_next_Hp = _heroData.GetStatValue(HERO_STAT_TYPE.MaxHp, nextGrade, _heroInfo.level, 0);

            if (_isShowJoker)
            {
                hero_next_Hp = _heroData.GetStatValue(HERO_STAT_TYPE.MaxHp,
                                 _heroInfo.grade,
                                                            _heroInfo.level,
                                                            _heroInfo.card_cnt + _jokerCardAmount);
            }
            else
            {
                hero_next_Hp = _heroData.GetStatValue(HERO_STAT_TYPE.MaxHp, nextGrade, _heroInfo.level, 0);
            }

            SetStatusText(
                "UI_Stat_MaxHp",
                fcUIUtil.ConvertNumberToString(fcUIUtil.RoundValue(hero_next_Hp,0)),
                "UI_Icon_HP",
                hero_Hp < hero_next_Hp ? _colorPlusValue : _colorNormalValue);

            // Max level is read from the next grade; in joker mode that is the current grade, so
            // the row keeps the normal color.
            int next_maxLevel = fcSingleton<fcDataManager>.Instance._other_data.GetHeroLimitLevelByGrade((HERO_GRADE_TYPE)nextGrade);

            SetStatusText(
                "UI_Stat_MaxLevel",
                fcUIUtil.ConvertNumberToString(next_maxLevel),
                "UI_Icon_Level",
                maxLevel < next_maxLevel ? _colorPlusValue : _colorNormalValue);

            // Rows are filled from the four lists, including _lstValueColor, so every entry in
            // this pass has to be added through the color overload.
            for (int i = 0; i < _lstNextAbility.Length; i++)
            {
                fcUI_HeroAbility heroAbility = _lstNextAbility[i];
                heroAbility.SetActive(i < _lstCategory.Count);

                if (heroAbility.IsActiveSelfTarget)
                {
                    heroAbility.SetData(_lstCategory[i], _lstValue[i], _lstIconName[i], _lstValueColor[i]);
                }
            }
        }
        else
        {
            fcUIUtil.SetActive(_goNextAbilityParent, false);
        }
    }

    /// <summary>
    /// The category key is resolved to localized text now; value and icon name are stored as given.
    /// </summary>
    private void SetStatusText(string categorytextName, string value, string iconName)
    {
        _lstCategory.Add(fcSingleton<fcGameText>.Instance.GetText(categorytextName));
        _lstValue.Add(value);
        _lstIconName.Add(iconName);
    }

    private void SetStatusText(string categorytextName, string value, string iconName, Color color)
    {
        SetStatusText(categorytextName, value, iconName);
        _lstValueColor.Add(color);
    }

    /// <summary>
    /// Clears all four lists together so their indexes stay aligned.
    /// </summary>
    private void ClearStatusTextList()
    {
        _lstCategory.Clear();
        _lstValue.Clear();
        _lstIconName.Clear();
        _lstValueColor.Clear();
    }

    /// <summary>
    /// The request is sent only when fcUIUtil.IsHeroUpgrade confirms it and returns the upgrade
    /// data for the hero's current grade.
    /// </summary>
    private void _OnUpgradeStart()
    {
        fcDataInfoHeroUpgrade upgrade_data;

        // 승급 가능한 정보인지 확인
        if (fcUIUtil.IsHeroUpgrade(out upgrade_data, _heroInfo, 0, true, true))
        {
            UpgradeHero(upgrade_data);
        }
    }

    /// <summary>
    /// 승급 요청
    /// </summary>
    /// <param name="upgradeData"></param>
    private void UpgradeHero(fcDataInfoHeroUpgrade upgradeData)
    {
        // The count sent with the request is the upgrade row's _heroCardNum, narrowed to ushort,
        // and is sent together with the gold cost.
        int jokerCount = upgradeData._heroCardNum;
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Hero.UpgradeHeroReq(_heroInfo.hero_no, upgradeData._costGold, (ushort)jokerCount);
    }

    /// <summary>
    /// 승급 애니메이션을 재생한다.
    /// </summary>
    public void PlayAdvancementHero()
    {
        // The current grade is stored as the old grade. This must happen before _BindFunction
        // calls UpdateAdvancementData, which overwrites _heroInfo with the upgraded hero.
        fcUI_HeroInfo_AdvancementAnimation.Info info = new fcUI_HeroInfo_AdvancementAnimation.Info();
        info._hero_info = _heroInfo;
        info._old_grade = _heroInfo.grade;

        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_List_Preview_Advancement_Animation, info);

        _oldGrade = _heroInfo.grade;
    }

    // 조커
    /// <summary>
    /// 최대 승급에 필요한 조커 카드의 갯수를 계산 후 설정한다.
    /// </summary>
    private void _SetMaxJokerCount()
    {
        // 보유한 카드 갯수
        int jokerCardCount = (int)fcSingleton<fcPlayerInfo>.Instance.GetJokerCardCount();
        _jokerCardAmount = 0;

        if (_isMaxJoker)
        {
            // 최대 갯수로 설정하는 상태
            fcDataInfoHeroUpgrade upgrade_data = null;

            if (_heroInfo.grade < fcSingleton<fcDataManager>.Instance._other_data._heroMaxGrade)
            {
                upgrade_data = fcSingleton<fcDataManager>.Instance.GetHeroUpgradeData(_heroData._heroRarity, (HERO_GRADE_TYPE)_heroInfo.grade);
            }

            // The max flag is kept only when a further grade exists, cards are still missing and
            // the player owns at least one joker; otherwise the amount stays 0.
            _isMaxJoker = (upgrade_data != null && _heroInfo.card_cnt < upgrade_data._heroCardNum && jokerCardCount > 0);

            if (_isMaxJoker)
            {
                // 조커 카드 갯수 설정
                _jokerCardAmount = Mathf.Abs(upgrade_data._heroCardNum - _heroInfo.card_cnt);
                _jokerCardAmount = _jokerCardAmount > jokerCardCount ? jokerCardCount : _jokerCardAmount;
            }
        }

        _SetJokerUI(_jokerCardAmount, jokerCardCount);
    }

    /// <summary>
    /// 조커 카드 지정한 갯수 만큼 사용하는 UI 갱신
    /// </summary>
    /// <param name="isCountUp">증가 갱신인지 여부</param>
    private void _SetJokerCount(bool isCountUp)
    {
        fcDataInfoHeroUpgrade upgrade_data = null;

        if (_heroInfo.grade < fcSingleton<fcDataManager>.Instance._other_data._heroMaxGrade)
        {
            upgrade_data = fcSingleton<fcDataManager>.Instance.GetHeroUpgradeData(_heroData._heroRarity, (HERO_GRADE_TYPE)_heroInfo.grade);
        }

        // 보유한 카드 갯수
        int jokerCardCount = (int)fcSingleton<fcPlayerInfo>.Instance.GetJokerCardCount();

        if (upgrade_data != null && jokerCardCount > 0)
        {
            if (isCountUp)
            {
                // 카드 갯수 증가
                int limitCount = Mathf.Min(Mathf.Abs(upgrade_data._heroCardNum - _heroInfo.card_cnt), jokerCardCount);

                // The increment only happens while the hero plus the chosen jokers is still short
                // of the required cards; the compound assignment raises the field before Min
                // clamps it.
                if (upgrade_data._heroCardNum > _heroInfo.card_cnt + _jokerCardAmount)
                {
                    _jokerCardAmount = Mathf.Min(limitCount, _jokerCardAmount += 1);
                }

                _isMaxJoker = _jokerCardAmount == limitCount;
            }
            else
            {
                // 카드 갯수 감소
                _jokerCardAmount = Mathf.Max(0, _jokerCardAmount -= 1);
                _isMaxJoker = false;
            }
        }
        else
        {
            _jokerCardAmount = 0;
        }

        // A zero amount can never count as max, so the flag is cleared whatever branch ran.
        if (_jokerCardAmount == 0)
        {
            _isMaxJoker = false;
        }

        _SetJokerUI(_jokerCardAmount, jokerCardCount);
    }

    /// <summary>
    /// Joker UI 갱신
    /// </summary>
    /// <param name="useJoker"></param>
    /// <param name="maxJoker"></param>
    private void _SetJokerUI(int useJoker, int maxJoker)
    {
        // 캐릭터 뷰
        if (_heroRenderView)
        {
            _heroRenderView._SetCardCount(_heroInfo, _heroData, useJoker);
        }

        if (_txtMaxJoker)
        {
            _txtMaxJoker.text = fcSingleton<fcGameText>.Instance.GetText(_isMaxJoker ? "UI_Hero_Upgrade_UseJokerMin" : "UI_Hero_Upgrade_UseJokerMax");
        }
        if (_txtJokerAmount)
        {
            // Shown as chosen over owned, for example 3/5.
            _txtJokerAmount.text = $"{useJoker}/{maxJoker}";
        }

        if (_btnMinusJoker)
        {
            _btnMinusJoker.interactable = maxJoker > 0 && useJoker > 0;
        }

        fcDataInfoHeroUpgrade upgrade_data = null;
        // Checks whether the hero already qualifies for advancement from its own cards; if so,
        // adding jokers is blocked.
        bool isUpgrade = fcUIUtil.IsHeroUpgrade(out upgrade_data, _heroInfo, 0, false, true);

        if (isUpgrade)
        {
            // 진급 가능한 경우
            if (_btnPlusJoker)
            {
                _btnPlusJoker.interactable = false;
            }
            if (_btnMaxJoker)
            {
                _btnMaxJoker.interactable = false;
            }
        }
        else
        {
            // 진급 불가능한 경우
            if (_btnPlusJoker)
            {
                // Plus stays enabled until the max amount is reached, as long as the player owns
                // any jokers.
                _btnPlusJoker.interactable = !_isMaxJoker && maxJoker > 0;
            }
            if (_btnMaxJoker)
            {
                // The max button works as a toggle, so it is enabled whenever either direction can
                // still change the amount.
                _btnMaxJoker.interactable = _btnMinusJoker.interactable || _btnPlusJoker.interactable;
            }
        }
    }

    /// <summary>
    /// Toggles between no jokers and the most that can be applied, then rebuilds the stats so the
    /// preview column matches.
    /// </summary>
    private void OnHandle_MaxJoker()
    {
        _isMaxJoker = !_isMaxJoker;

        _SetMaxJokerCount();
        _SetStatus();
        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.JOKER_GUAGE, true);
    }

    private void OnHandle_Joker(bool isCountUp)
    {
        _SetJokerCount(isCountUp);
        _SetStatus();
        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.JOKER_GUAGE, true);
    }

    /// <summary>
    /// Asks for confirmation with the chosen amount in place of {Value}. On OK, it finds the
    /// player's joker item by the configured key and sends the hero number, item serial and amount.
    /// An amount of 0 only shows a message.
    /// </summary>
    private void _OnHandler_UseJoker()
    {
        if (_jokerCardAmount > 0)
        {
            string strText = fcSingleton<fcGameText>.Instance.GetText("UI_Hero_Upgrade_AskUseJoker");
            strText = strText.Replace("{Value}", _jokerCardAmount.ToString());

            fcSingleton<fcUIManager>.Instance.ShowMessageBox(strText, fcE_MESSAGEBOX_TYPE.OKCANCEL,
                (type) =>
                {
                    if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
                    {
                        ItemInfo joker = fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey(fcSingleton<fcDataManager>.Instance._other_data._jokerCard);
                        fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.UseJokerItemReq(_heroInfo.hero_no, joker._serial_no, (uint)_jokerCardAmount);
                    }
                });
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Hero_Upgrade_EmptyUseJoker"), fcE_MESSAGEBOX_TYPE.OK);
        }
    }
    
    /// <summary>
    /// Does nothing unless the hero list slide exists, because the neighbour search reads the hero
    /// order from it.
    /// </summary>
    private void _OnHandle_PrevHero()
    {
        fcUI_HeroSettingPanel panel = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_HeroSettingPanel>(fcE_UI_Type.Slide_Hero_List);
        if (panel == null)
        {
            return;
        }

        if (_heroInfo != null)
        {
            _ChangeHeroData(GetPrevHeroInfo(_heroInfo.hero_no));
        }
    }

     private void _OnHandle_NextHero()
    {

        fcUI_HeroSettingPanel panel = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_HeroSettingPanel>(fcE_UI_Type.Slide_Hero_List);
        if (panel == null)
        {
            return;
        }

        if (_heroInfo != null)
        {
            _ChangeHeroData(GetNextHeroInfo(_heroInfo.hero_no));
        }
    }

    /// <summary>
    ///  전/후 영웅을 변경한다.
    /// </summary>
    /// <param name="hero_info"></param>
    private void _ChangeHeroData(HeroInfo hero_info)
    {
        if(hero_info != null)
        {
            fcDataInfoHero heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(hero_info.hero_key, fcE_DATAINFO_TYPE.Hero);

            // hero_preview UI 갱신
            fcUI_HeroPreviewManager uiManager = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_HeroPreviewManager>(fcE_UI_Type.Popup_Hero_List_Preview);
            if (uiManager != null && uiManager.IsActiveSelf)
            {
                fcUI_HeroPreviewManager.Info previewInfo = new fcUI_HeroPreviewManager.Info();
                previewInfo._hero_info = hero_info;
                previewInfo._hero_data = heroData;
                previewInfo._is_initialized = true;
                fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_List_Preview, previewInfo);
            }

            _initAdvancementInfo(new AdvancementOpenInfo(hero_info)); // UI 갱신
        }

        _UpdateHeroChangeButton();
    }


    /// <summary>
    /// Each button is enabled only when a neighbour hero exists in that direction; both stay
    /// disabled without a current hero or the hero list slide.
    /// </summary>
    private void _UpdateHeroChangeButton()
    {
        fcUI_HeroSettingPanel panel = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_HeroSettingPanel>(fcE_UI_Type.Slide_Hero_List);

        bool isPrevHero = false;
        bool isNextHero = false;
        if (_heroInfo != null && panel != null)
        {
            isNextHero = GetNextHeroInfo(_heroInfo.hero_no) != null;
            isPrevHero = GetPrevHeroInfo(_heroInfo.hero_no) != null;
        }

        if (_btnNextHero)
        {
            _btnNextHero.interactable = isNextHero;
        }
        if (_btnPrevHero)
        {
            _btnPrevHero.interactable = isPrevHero;
        }
    }

    /// <summary>
    /// Walks forward through the hero list from the current hero. It skips heroes at max grade and
    /// heroes that IsHeroUpgrade rejects, and stops at the first hero that can advance. The walk is
    /// bounded by the panel's hero count, and the hero it last reached, or null, is returned.
    /// </summary>
    private HeroInfo GetNextHeroInfo(ulong hero_no)
    {
        fcUI_HeroSettingPanel panel = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_HeroSettingPanel>(fcE_UI_Type.Slide_Hero_List);
        // A hero not found in the list has no neighbours.
        int index = panel.FindHeroIndex(hero_no);
        if (index == -1)
        {
            return null;
        }

        HeroInfo info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(hero_no);

        int totalCount = panel.GetHeroCount(hero_no);
        for (int i = index; i < totalCount; i++)
        {
            if (info == null)
            {
                break;
            }

            info = panel.FindNextHeroInfo(info.hero_no);
            if (info != null)
            {
                fcDataInfoHeroUpgrade upgrade_data = null;

                if (fcSingleton<fcDataManager>.Instance._other_data._heroMaxGrade <= info.grade)
                {
                    // 최대 등급인 경우는 넘어감
                    continue;
                }

                if (!fcUIUtil.IsHeroUpgrade(out upgrade_data, info, 0, false, false))
                {
                    // 승급 불가능한 경우는 넘어감
                    continue;
                }
                else
                {
                    break;
                }
            }
        }

        return info;
    }

    /// <summary>
    /// Mirror of GetNextHeroInfo, walking backward through the list with the same skip rules; the
    /// loop runs from the current index down to 0.
    /// </summary>
    private HeroInfo GetPrevHeroInfo(ulong hero_no)
    {
        fcUI_HeroSettingPanel panel = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_HeroSettingPanel>(fcE_UI_Type.Slide_Hero_List);
        int index = panel.FindHeroIndex(hero_no);
        if (index == -1)
        {
            return null;
        }

        HeroInfo info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(hero_no);

        for (int i = index; i >= 0; i--)
        {
            if (info == null)
            {
                break;
            }

            info = panel.FindPrevHeroInfo(info.hero_no);
            if (info != null)
            {
                fcDataInfoHeroUpgrade upgrade_data = null;

                if (fcSingleton<fcDataManager>.Instance._other_data._heroMaxGrade <= info.grade)
                {
                    // 최대 등급인 경우는 넘어감
                    continue;
                }

                if (!fcUIUtil.IsHeroUpgrade(out upgrade_data, info, 0, false, false))
                {
                    // 승급 불가능한 경우는 넘어감
                    continue;
                }
                else
                {
                    break;
                }
            }
        }

        return info;
    }

    /// <summary>
    /// Handles messages sent to this popup, keyed by fcE_Sub_Type.
    /// </summary>
    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        switch ((fcE_Sub_Type)ui_info._sub_type)
        {
            case fcE_Sub_Type.PlayAnimationAdvancemen:
                // Starts the animation from the old data first, then loads the upgraded hero
                // passed in the message.
                PlayAdvancementHero();
                UpdateAdvancementData(ui_info._data_object as HeroInfo);
                break;
            case fcE_Sub_Type.RefreshUseJoker:
                {
                    // After jokers are used, the hero is reread from player info to see whether it
                    // can now advance.
                    _jokerCardAmount = 0;

                    HeroInfo info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(_heroInfo.hero_no);
                    fcDataInfoHeroUpgrade upgrade_data = null;

                    _isShowJoker = !fcUIUtil.IsHeroUpgrade(out upgrade_data, info, 0, false, false);

                    // Still unable to advance: it stays in joker mode, shows the new card count
                    // and stats, and plays the use-joker effect and sound.
                    if (_isShowJoker)
                    {
                        // UseJoker 상태는 카드 갯수 갱신하고 효과를 출력한다.
                        _heroInfo.Copy(info);
                        this._oldGrade = info.grade;

                        _SetJokerUI(_jokerCardAmount, (int)fcSingleton<fcPlayerInfo>.Instance.GetJokerCardCount());
                        _SetStatus(); // 스텟도 갱신한다.

                        if(_heroRenderView)
                        {
                            _heroRenderView.SetUseJokerEffect();
                        }
                        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.USE_JOKER, true);
                    }
                    else
                    {
                        // 승급 가능 상태이면 승급 상태로 복귀한다.
                        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.CRAFT_EQUIPMENTPROMOTION_1, true);
                        // Now able to advance: it returns to advancement mode with the updated
                        // hero.
                        _initAdvancementInfo(false, info);
                    }  
                }
                break;
        }
    }
}

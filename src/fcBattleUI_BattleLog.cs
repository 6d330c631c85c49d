/*
 * Shows one floating damage number over a struck character, then hides and removes itself after a
 * set time. SetData is the entry point. It works out the value to show, picks colours and scale
 * from the target's team, whether the hit was critical, the skill type and any shield, and builds
 * the digits as image sprites copied from a hidden template. Awake must run first, because it
 * caches the optional action components that SetData configures. Colour and value fields such as
 * _colorEnemyMinus and _display_value keep their values across calls on the same instance. In
 * debug mode, OnEnable replays a random ally or enemy style instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcBattleUI_BattleLog : MonoBehaviour {

    /// <summary>
    /// Sprite assigned to the special-state image for critical hits.
    /// </summary>
    public Sprite           _critialSprite;
    public Image            _imgTargetSpecialState; // 우는 눈, 으아악 입
    public GameObject       _goTargetSpecialNumberParent;
    /// <summary>
    /// Hidden template that is instantiated once per digit, DOT icon or shield digit under the
    /// number parent.
    /// </summary>
    public GameObject       _goTargetSpecialNumberCopy; // 숫자 이미지가 하나의 숫자
    /// <summary>
    /// Horizontal step between digit copies. It is also used to centre the row.
    /// </summary>
    public float            _specialNumberMarginWidth;
    public Text             _txtTargetNormalNumber;
    public string           _critialNumberTexturePrefix = string.Empty;
    public string           _normalNumberTexturePrefix = string.Empty;
    /// <summary>
    /// How far left of the first digit the DOT element icon is placed.
    /// </summary>
    public float _resImgPosX = 30.0f;

    public Color            _colorEnemy_CriticalHit = Color.red;
    public Color            _colorAllyMinus_Nomal = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    public Color            _colorAllyMinus_Magic = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    public Color            _colorAllyPlus = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    public Color            _colorEnemyMinus = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    public Color            _colorEnemyPlus = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    public Color            _colorAllySkill = new Color(1.0f, 1.0f, 0.0f, 1.0f);
    public Color            _colorEnemySkill = new Color(1.0f, 1.0f, 0.0f, 1.0f);
    public Color            _colorAllyShield = new Color(1.0f, 1.0f, 0.0f, 1.0f);
    public Color            _colorEnemyShield = new Color(1.0f, 1.0f, 0.0f, 1.0f);

    /// <summary>
    /// Seconds since this log started. Update compares it with _playTimeSec.
    /// </summary>
    float                   _playTimeElapsedTime;
    public float            _showAllyScale = 1.0f;
    public float            _showEnemyScale = 0.7f;
    public float            _showCriticalScaleRate = 2.0f;
    Vector3                 _targetPosition = new Vector3();
    /// <summary>
    /// Colour for damage taken by a target on our team. SetData replaces it from the attacker's
    /// attack type whenever the attacker is a monster.
    /// </summary>
    Color                   _colorAllyMinus = new Color(1.0f, 1.0f, 0.0f, 1.0f);
    public float            _addHeight;
    public float            _playTimeSec = 5.0f;
    bool _isSkillDamage;
    bool _isCritial;
    int                     _damageNumber;
    /// <summary>
    /// Value from _DamageDisplayCheck, which is damage plus shield and is never zero.
    /// _DamageDisplayCheck reads the previous value as the default sign for a zero hit.
    /// </summary>
    float _display_value;
    private float _display_value_shield;
    /// <summary>
    /// True only when the hit did positive damage and at least 1 shield. The number builders then
    /// subtract the shield and show it on its own row.
    /// </summary>
    private bool _show_with_shield;

    public bool             _isDebugMode;
    public bool             _isEnableResetPosition;
    fcUI_FadeAction         _fadeAction;
    fcUI_MoveActionRound    _moveActionRound;
    fcUI_MoveActionStuck    _moveActionStuck;
    fcUI_ClickAction_Wave   _clickActionWave;
    fcUI_ActionClose        _actionClose;
    fcUI_ScrollActionDynamic _scrollActionDynamic;
    fcUI_Damage_FontAction1 _damage_fontAction1;
    fcScreenRateSize        _screenRateSize;

    float originalScrollActionDynamicHeight;

    /// <summary>
    /// Puts every display element into a hidden, empty state and caches the sibling action
    /// components, so SetData can reconfigure them on each use.
    /// </summary>
    void Awake()
    {
        if (_goTargetSpecialNumberCopy != null)
            _goTargetSpecialNumberCopy.SetActive(false);
        if (_imgTargetSpecialState != null)
            _imgTargetSpecialState.enabled = false;
        if (_goTargetSpecialNumberParent != null)
        {
            if (_isEnableResetPosition)
                _goTargetSpecialNumberParent.transform.localPosition = Vector3.zero;
            _goTargetSpecialNumberParent.SetActive(false);
        }
        if (_txtTargetNormalNumber != null)
        {
            if (_isEnableResetPosition)
                _txtTargetNormalNumber.transform.localPosition = Vector3.zero;
            _txtTargetNormalNumber.text = string.Empty;
            _txtTargetNormalNumber.enabled = false;
        }

        _fadeAction = gameObject.GetComponent<fcUI_FadeAction>();
        _moveActionRound = gameObject.GetComponent<fcUI_MoveActionRound>();
        _moveActionStuck = gameObject.GetComponent<fcUI_MoveActionStuck>();

        // These three are looked up on a child named "Main" rather than on this object.
        fcUIUtil.FindComponent(gameObject, "Main", ref _clickActionWave, false);
        fcUIUtil.FindComponent(gameObject, "Main", ref _actionClose, false);
        fcUIUtil.FindComponent(gameObject, "Main", ref _scrollActionDynamic, false);
        _damage_fontAction1 = gameObject.GetComponent<fcUI_Damage_FontAction1>(); 

        if (_damage_fontAction1)
            _damage_fontAction1.enabled = false;
        if (_moveActionRound)
            _moveActionRound.enabled = false;
        if (_moveActionStuck)
            _moveActionStuck.enabled = false;
        if (_actionClose)
            _actionClose.enabled = false;
        if (_scrollActionDynamic)
        {
            _scrollActionDynamic.enabled = false;

            // Keeps the scroll height as configured on the component before anything changes it.
            originalScrollActionDynamicHeight = _scrollActionDynamic.scrollHeight;
        }

        _screenRateSize = gameObject.GetComponent<fcScreenRateSize>();
    }

    /// <summary>
    /// Lifetime timer. After _playTimeSec seconds (5 by default) the object deactivates, and unless
    /// debug mode is on it is destroyed half a second later. In debug mode it only hides, so
    /// OnEnable can replay it.
    /// </summary>
    void Update()
    {
        _playTimeElapsedTime += Time.deltaTime;
        if (_playTimeElapsedTime >= _playTimeSec)
        {
            _playTimeElapsedTime = 0.0f;
            gameObject.SetActive(false);

            if (!_isDebugMode)
                GameObject.Destroy(gameObject, 0.5f);
            return;
        }
    }

    //----------------------------------------------------------------------
    public void SetData(fcCharacter targetCharacter, AttackInfo attackInfo)
    {
        // Critical decides between the enlarged image-digit path and the normal path further down.
        _isCritial = fcUIUtil.IsCriticalDamage(attackInfo.damage_type);

        bool is_dot_damage = false;
        fcE_ABNORMAL_TYPE dotype = fcE_ABNORMAL_TYPE.None;

        fcDataInfoAbnormal abnData = null;
        // Key 0 means no abnormal-state data. abnData stays null, and _isSkillDamage keeps
        // whatever value it already had.
        if (attackInfo.abnormal_key != 0)
        {
            abnData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoAbnormal>(attackInfo.abnormal_key, fcE_DATAINFO_TYPE.Abnormal );

            if (abnData != null)
            {
                // Every abnormal type except NormalHit counts as skill damage. That changes the
                // number colour and can trigger the hit animation.
                _isSkillDamage = !(abnData._abnormal_type == fcE_ABNORMAL_TYPE.NormalHit);

                switch (abnData._abnormal_type)
                {
                    case fcE_ABNORMAL_TYPE.DOT_Damage:
                    case fcE_ABNORMAL_TYPE.DOT_Poison:
                    case fcE_ABNORMAL_TYPE.DOT_Fire:
                    case fcE_ABNORMAL_TYPE.DOT_Ice:
                    case fcE_ABNORMAL_TYPE.DOT_Lightning:
                        // DOT_Damage marks the hit as DOT but has no icon in SetNormalNumber. Only
                        // the four element types get an icon.
                        is_dot_damage = true;
                        dotype = abnData._abnormal_type;
                        break;
                    default:
                        break;
                }
            }
        }

        _display_value = _DamageDisplayCheck(attackInfo, abnData);

        // The shield part is always shown as a positive amount. The sign is carried by
        // _display_value.
        _display_value_shield = Mathf.Abs(attackInfo.damge_shield);

        // Truncates toward zero, so -0.5 becomes 0, which the colour tests treat as non-negative.
        _damageNumber = (int)_display_value;

        if ( targetCharacter.isOurTeam == false && _display_value > 0)
        {
            // 트레이닝전 데미지 효과음 출력
            fcDataInfoStage stage = fcSingleton<fcStageManager>.Instance.stageData;
            if (stage != null && stage._stageType == StageType.Training)
                fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.TRAINING_ATTACKED_MOSTER, true, 1.0f, true);
        }

        // 대미지 숫자 색 설정
        fcCharacter attack_character = fcSingleton<fcBattleManager>.Instance.GetCharacter(attackInfo.attacker_battle_id);
        // Attacker colours are only adjusted when the attacker can be found by its battle id.
        if( attack_character != null )
        {
            if (attack_character.characterInfo.p_Is_monster )
            {
                _colorAllyMinus = attack_character.characterData._attackType == HERO_ATTACK_TYPE.Attack ? _colorAllyMinus_Nomal : _colorAllyMinus_Magic;    
            }

            if( attack_character.isOurTeam && _isCritial )
            {
                // Once a critical hit from our team lands, this instance keeps the red colour for
                // later enemy hits as well.
                _colorEnemyMinus = _colorEnemy_CriticalHit;
            }
        }

        _targetPosition = targetCharacter.p_position_head;
        // Feeds the critical flag and target to the font animation and starts it. The fade and
        // wave parameters below are fixed per hit.
        if( _damage_fontAction1 )
        {
            _damage_fontAction1._isCritical = _isCritial;
            _damage_fontAction1.SetData(this.transform, targetCharacter );

            _damage_fontAction1.enabled = true;
        }
        if( _fadeAction )
        {
            _fadeAction.startDelay = 0.7f;
            _fadeAction.animationSpeedPerSec = 2.0f;
        }
        if (_clickActionWave)
        {
            _clickActionWave._duration = 0.75f;
            _clickActionWave._updatePower = 0.5f;
            _clickActionWave._updateSpeed = 0.05f;
            _clickActionWave._updateDelay = 0f;
        }
        // Closing, scroll and move actions are switched off again so that leftovers from an
        // earlier use do not play.
        if (_actionClose)
            _actionClose.enabled = false;
        if (_scrollActionDynamic)
            _scrollActionDynamic.enabled = false;
        if (_moveActionRound)
            _moveActionRound.enabled = false;
        if (_moveActionStuck)
            _moveActionStuck.enabled = false;

        // Dodges and blocks, plain or critical, also spawn a separate damage-type text through the
        // UI manager.
        if (attackInfo.damage_type == (int)DamageType.Block || attackInfo.damage_type == (int)DamageType.CriticalBlock || attackInfo.damage_type == (int)DamageType.Dodge || attackInfo.damage_type == (int)DamageType.CriticalDodge)
        {
            fcBattleUIManager.instance.CreateUI_DamageTypeText(targetCharacter, attackInfo);
        }


        if (_isCritial)
        {
            // Critical path: the text stays hidden and the number is drawn entirely from sprites
            // named with the critical prefix.
            _txtTargetNormalNumber.enabled = false;

            _goTargetSpecialNumberParent.SetActive(true);
            _imgTargetSpecialState.enabled = false;
            _imgTargetSpecialState.sprite = _critialSprite;
            // The isShield argument is true whenever any shield was hit, even when the shield row
            // is not shown.
            SetSpeicalNumber((int)_display_value, _critialNumberTexturePrefix, targetCharacter.isOurTeam, (0 < attackInfo.damge_shield), (int)_display_value_shield );

            float scale = targetCharacter.isOurTeam ? _showAllyScale : _showEnemyScale;
            // For example, an enemy target at 0.7 times the critical rate of 2.0 gives a scale of
            // 1.4.
            scale *= _showCriticalScaleRate;
            if( _screenRateSize )
            {
                // With a screen-rate component present, the scale becomes its base size and it
                // re-applies its own screen adjustment. Without one, the scale is set directly.
                _screenRateSize.OriginalScale = new Vector3(scale, scale, scale);
                _screenRateSize.isInitializeStart = true;
                _screenRateSize.UpdateSize();
            }
            else
            {
                this.gameObject.transform.localScale = new Vector3(scale, scale, scale);    
            }
            
            
        }
        else
        {
            // Normal path: the text component stays disabled. Its text and colour are still set,
            // and the colour is passed to SetNormalNumber, which draws image digits.
            _txtTargetNormalNumber.enabled = false;

            _goTargetSpecialNumberParent.SetActive(true);
            _imgTargetSpecialState.enabled = false;
            _txtTargetNormalNumber.text = Mathf.Abs((int)_display_value).ToString();


            float scale = 1;
            if (targetCharacter.isOurTeam)
            {
                if (_damageNumber >= 0 && _isSkillDamage)
                {
                    _txtTargetNormalNumber.color = _colorEnemySkill;
                    // Shield colour applies only when a shield was hit but is not shown
                    // separately, which happens when damage was not positive.
                    if (0 < attackInfo.damge_shield && ! _show_with_shield )
                    {
                        _txtTargetNormalNumber.color = _colorEnemyShield;
                    }
                }
                else
                {
                    // A negative value is healing and uses the plus colour. Anything else uses the
                    // damage colour.
                    _txtTargetNormalNumber.color = (_damageNumber < 0) ? _colorAllyPlus : _colorAllyMinus;
                    if (0 < attackInfo.damge_shield && !_show_with_shield)
                    {
                        _txtTargetNormalNumber.color = _colorAllyShield;
                    }
                }
                
                scale = _showAllyScale;
            }
            else
            {
                // Enemy targets use the ally skill colour, and there is no shield override on this
                // side.
                if (_damageNumber >= 0 && _isSkillDamage)
                {
                    _txtTargetNormalNumber.color = _colorAllySkill;
                }
                else
                {
                    _txtTargetNormalNumber.color = (_damageNumber < 0) ? _colorEnemyPlus : _colorEnemyMinus;
                }

                scale = _showEnemyScale;
            }
            SetNormalNumber((int)_display_value, _normalNumberTexturePrefix, _txtTargetNormalNumber.color, dotype, targetCharacter.isOurTeam, (int)_display_value_shield);
            if( _screenRateSize )
            {
                _screenRateSize.OriginalScale = new Vector3(scale, scale, scale);
                _screenRateSize.isInitializeStart = true;
                _screenRateSize.UpdateSize();
            }
            else
            {
                this.gameObject.transform.localScale = new Vector3(scale, scale, scale);    
            }
            
        }

        // World and region bosses never play the hit reaction.
        bool is_needs = false;
        if (targetCharacter.characterInfo.p_Is_monster)
        {
            fcDataInfoMonster dataM = targetCharacter.characterData as fcDataInfoMonster;
            is_needs = dataM._monsterType == MonsterType.WorldBoss || dataM._monsterType == MonsterType.RegionBoss;
        }

        // The hit animation plays only for positive, non-DOT skill damage on a target that is
        // attacking at that moment. It then returns to BattleIdle.
        if (!is_needs
            && attackInfo.damage > 0 && _isSkillDamage
            && false == is_dot_damage
            && targetCharacter.p_state == fcE_Character_State.Attack)
        {
            targetCharacter.animation.Play("Damage", "BattleIdle");
        }
    }

    /// <summary>
    /// Debug replay of the last shown number. It restarts the timer and picks ally or enemy styling
    /// at random, without going through SetData.
    /// </summary>
    public void PlayDamageDebug()
    {
        if (!_isDebugMode)
            return;

        _playTimeElapsedTime = 0.0f;

        // Move actions are only retargeted if they are already enabled. SetData itself leaves them
        // disabled.
        if (_moveActionRound && _moveActionRound.enabled)
        {
            _moveActionRound.SetData(_targetPosition);
        }
        if (_moveActionStuck && _moveActionStuck.enabled)
        {
            _moveActionStuck.SetData(_targetPosition);
        }

        if (_isCritial)
        {
            _txtTargetNormalNumber.enabled = false;

            _goTargetSpecialNumberCopy.SetActive(true);
            // Unlike SetData, this path enables the state image, so SetSpeicalNumber also
            // repositions it above the digits.
            _imgTargetSpecialState.enabled = true;
            _imgTargetSpecialState.sprite = _critialSprite;

            if (Random.Range(0, 2) == 1) // for test
            {
                SetSpeicalNumber(_damageNumber, _critialNumberTexturePrefix, true, false, 0 );
                this.gameObject.transform.localScale = new Vector3(_showAllyScale, _showAllyScale, _showAllyScale);
            }
            else
            {
                SetSpeicalNumber(_damageNumber, _critialNumberTexturePrefix, false, false, 0);
                this.gameObject.transform.localScale = new Vector3(_showEnemyScale, _showEnemyScale, _showEnemyScale);
            }
        }
        else
        {
            _txtTargetNormalNumber.enabled = true;

            _goTargetSpecialNumberCopy.SetActive(false);
            _imgTargetSpecialState.enabled = false;
            _txtTargetNormalNumber.text = _damageNumber.ToString();

            if (Random.Range(0, 2) == 1) // for test
            {
                _txtTargetNormalNumber.color = (_damageNumber < 0) ? _colorAllyPlus : _colorAllyMinus;
                this.gameObject.transform.localScale = new Vector3(_showAllyScale, _showAllyScale, _showAllyScale);
            }
            else
            {
                _txtTargetNormalNumber.color = (_damageNumber < 0) ? _colorEnemyPlus : _colorEnemyMinus;
                this.gameObject.transform.localScale = new Vector3(_showEnemyScale, _showEnemyScale, _showEnemyScale);
            }
        }
    }

    private void OnEnable()
    {
        if (_isDebugMode)
            PlayDamageDebug();
    }

	//-----------------------------------------------------------------
	private void SetNormalNumber(int number, string useSpriteNamePrefix, Color color, fcE_ABNORMAL_TYPE dotype, bool isAlly = false, int display_value_shield = 0 )
    {

        if (_show_with_shield)
        {
            // Shows only the health part. For example, damage 120 and shield 30 arrive as 150, and
            // 150 - 30 = 120 is displayed.
            number -= display_value_shield;
        }
        string numberStr = Mathf.Abs(number).ToString();
        // Centres the row on the parent. With a width of 20 and 3 digits, the first digit is
        // placed at -20, then 0 and 20.
        var preoffsetx = -(_specialNumberMarginWidth * (numberStr.Length - 1)) / 2.0f;//살짝 왼쪽으로 모두 싣는다.

        string dotex = string.Empty;
        switch (dotype)
        {
            case fcE_ABNORMAL_TYPE.DOT_Poison:
                dotex = AssetName.Ui_Battle.TEXTURE_NAME_RES_POISON;
                break;
            case fcE_ABNORMAL_TYPE.DOT_Fire:
                dotex = AssetName.Ui_Battle.TEXTURE_NAME_RES_FIRE;
                break;
            case fcE_ABNORMAL_TYPE.DOT_Ice:
                dotex = AssetName.Ui_Battle.TEXTURE_NAME_RES_Ice;
                break;
            case fcE_ABNORMAL_TYPE.DOT_Lightning:
                dotex = AssetName.Ui_Battle.TEXTURE_NAME_RES_LIGHTNING;
                break;
            default:
                break;
        }
        // The DOT icon is placed _resImgPosX to the left of the first digit, keeping the
        // template's sprite colour.
        if (dotex != string.Empty)
        {
            GameObject newnumbertemp = GameObject.Instantiate(_goTargetSpecialNumberCopy);
            newnumbertemp.SetActive(true);
            newnumbertemp.transform.SetParent(_goTargetSpecialNumberParent.transform);
            fcUIUtil.SetRectTransform(newnumbertemp.GetComponent<RectTransform>(), _goTargetSpecialNumberCopy.GetComponent<RectTransform>());
            newnumbertemp.transform.localPosition = new Vector3((int)preoffsetx - _resImgPosX, 0, 0);
            Image newnumberimage = newnumbertemp.GetComponent<Image>();
            newnumberimage.sprite = fcResourceManager.Load<Sprite>(dotex, fcE_Preload_Type.None, true);
            newnumberimage.enabled = true;
        }


        for (int i = 0; i < numberStr.Length; ++i)
        {
            GameObject newNumberObject = GameObject.Instantiate(_goTargetSpecialNumberCopy);
            newNumberObject.SetActive(true);
            newNumberObject.transform.SetParent(_goTargetSpecialNumberParent.transform);
            fcUIUtil.SetRectTransform(newNumberObject.GetComponent<RectTransform>(), _goTargetSpecialNumberCopy.GetComponent<RectTransform>());
            newNumberObject.transform.localPosition = new Vector3((int)preoffsetx, 0, 0);
            preoffsetx += _specialNumberMarginWidth;
            
            Image newNumberImage = newNumberObject.GetComponent<Image>();
            // Each character of the number string picks a sprite by name. Since the absolute value
            // is used, only digit characters occur.
            newNumberImage.sprite = fcResourceManager.Load<Sprite>(useSpriteNamePrefix + numberStr[i], fcE_Preload_Type.None, true);
            newNumberImage.color = color;
            newNumberImage.enabled = true;
        }

        // The shield row sits 30 units higher. Its start x comes from the main number's length, so
        // both rows begin at the same x.
        if (_show_with_shield && 1 <= display_value_shield)
        {
            string numberShieldStr = Mathf.Abs(display_value_shield).ToString();
            var colorShield = Color.black;
            if (isAlly)
            {
                // Colour pairs are reversed relative to the team, as in the main colours: allied
                // targets use the "enemy" shield colour.
                colorShield = _colorEnemyShield;
            }
            else
            {
                colorShield = _colorAllyShield;
            }
            preoffsetx = -(_specialNumberMarginWidth * (numberStr.Length - 1)) / 2.0f;
            for (int i = 0; i < numberShieldStr.Length; ++i)
            {
                GameObject newNumberObject = GameObject.Instantiate(_goTargetSpecialNumberCopy);
                newNumberObject.SetActive(true);
                newNumberObject.transform.SetParent(_goTargetSpecialNumberParent.transform);
                fcUIUtil.SetRectTransform(newNumberObject.GetComponent<RectTransform>(), _goTargetSpecialNumberCopy.GetComponent<RectTransform>());
                newNumberObject.transform.localPosition = new Vector3((int)preoffsetx, 30, 0);
                preoffsetx += _specialNumberMarginWidth;

                Image newNumberImage = newNumberObject.GetComponent<Image>();
                newNumberImage.sprite = fcResourceManager.Load<Sprite>(useSpriteNamePrefix + numberShieldStr[i], fcE_Preload_Type.None, true);
                newNumberImage.color = colorShield;
                newNumberImage.enabled = true;
            }
        }

    }

    /// <summary>
    /// Rebuilds the critical number. It destroys every existing child of the number parent first,
    /// then lays out the digits as SetNormalNumber does, choosing the colour itself.
    /// </summary>
    private void SetSpeicalNumber(int number, string useSpriteNamePrefix, bool isAlly = false, bool isShield = false, int display_value_shield = 0 )
    {
        fcUIUtil.DestroyChildren( _goTargetSpecialNumberParent.transform);

        if (_show_with_shield)
        {
            number -= display_value_shield;
        }
        string numberStr = Mathf.Abs(number).ToString();
        var preoffsetx = -(_specialNumberMarginWidth * (numberStr.Length - 1)) / 2.0f;// 숫자를 가운데 정렬하기 위해
        Color color = Color.black;
        if( isAlly )
        {
            // For allied targets, shield colour wins when a shield was hit but not shown
            // separately. Otherwise skill colour is used for non-negative values, and plus or
            // minus colour for the rest.
            if (isShield && _show_with_shield == false )
            {
                color = _colorEnemyShield;
            }
            else if ( number >= 0 && _isSkillDamage )
            {   
                // 스킬(평타포함) 로그 색상
                color = _colorEnemySkill;
            }
            else
            {
                color = (number < 0) ? _colorAllyPlus : _colorAllyMinus;
            }
        }
        else
        {
            if (isShield && _show_with_shield == false)
            {
                color = _colorAllyShield;
            }
            // For enemy targets, this if/else sets the colour in every case.
            if (number >= 0 && _isSkillDamage)
            {
                // 스킬(평타포함) 로그 색상
                color = _colorAllySkill;
            }
            else
            {
                color = (number < 0) ? _colorEnemyPlus : _colorEnemyMinus;
            }
        }

        for( int i = 0 ; i < numberStr.Length ; ++i )
        {
            GameObject newNumberObject = GameObject.Instantiate(_goTargetSpecialNumberCopy);
            newNumberObject.SetActive(true);
            newNumberObject.transform.SetParent(_goTargetSpecialNumberParent.transform);
            fcUIUtil.SetRectTransform(newNumberObject.GetComponent<RectTransform>(), _goTargetSpecialNumberCopy.GetComponent<RectTransform>());
            newNumberObject.transform.localPosition = new Vector3((int)preoffsetx, 0, 0);
            preoffsetx += _specialNumberMarginWidth;

            Image newNumberImage = newNumberObject.GetComponent<Image>();
            newNumberImage.sprite = fcResourceManager.Load<Sprite>(useSpriteNamePrefix + numberStr[i], fcE_Preload_Type.None, true);
            newNumberImage.color = color;
            newNumberImage.enabled = true;
        }

        // _show_with_shield already means the shield is at least 1, so this row is never empty.
        if (_show_with_shield)
        {
            string numberShieldStr = Mathf.Abs(display_value_shield).ToString();
            var colorShield = Color.black;
            if (isAlly)
            {
                colorShield = _colorEnemyShield;
            }
            else
            {
                colorShield = _colorAllyShield;
            }
            preoffsetx = -(_specialNumberMarginWidth * (numberStr.Length - 1)) / 2.0f;
            for (int i = 0; i < numberShieldStr.Length; ++i)
            {
                GameObject newNumberObject = GameObject.Instantiate(_goTargetSpecialNumberCopy);
                newNumberObject.SetActive(true);
                newNumberObject.transform.SetParent(_goTargetSpecialNumberParent.transform);
                fcUIUtil.SetRectTransform(newNumberObject.GetComponent<RectTransform>(), _goTargetSpecialNumberCopy.GetComponent<RectTransform>());
                newNumberObject.transform.localPosition = new Vector3((int)preoffsetx, 30, 0);
                preoffsetx += _specialNumberMarginWidth;

                Image newNumberImage = newNumberObject.GetComponent<Image>();
                newNumberImage.sprite = fcResourceManager.Load<Sprite>(useSpriteNamePrefix + numberShieldStr[i], fcE_Preload_Type.None, true);
                newNumberImage.color = colorShield;
                newNumberImage.enabled = true;
            }
        }

        // Places the state image just above the digit row: half the template height plus half the
        // image height. This happens only when the image is visible and position reset is enabled.
        if ( _imgTargetSpecialState != null && _imgTargetSpecialState.enabled && _isEnableResetPosition )
            _imgTargetSpecialState.transform.localPosition = new Vector3(
                0, 
                _goTargetSpecialNumberCopy.GetComponent<RectTransform>().sizeDelta.y / 2.0f + _imgTargetSpecialState.rectTransform.sizeDelta.y / 2.0f,
                0);
    }

    /// <summary>
    /// Returns damage plus shield, except that a total that truncates to zero returns 1 or -1 so
    /// that a number is always shown. It also sets _show_with_shield.
    /// </summary>
    float _DamageDisplayCheck( AttackInfo attackInfo, fcDataInfoAbnormal abnData )
    {
        float damage = attackInfo.damage + attackInfo.damge_shield;
        _show_with_shield = 0 < attackInfo.damage && ! (attackInfo.damge_shield < 1) ;
        int damageNumber = Mathf.Abs((int)damage);
        // The sign for a zero result defaults to the previous _display_value. That is non-negative
        // on first use.
        bool isShowPlus = _display_value >= 0;
        // Life-steal effects applied by a character to itself force a zero result to -1.
        if ( abnData != null && attackInfo.target_battle_id == attackInfo.attacker_battle_id)
        {
            switch (abnData._abnormal_type)
            {
                case fcE_ABNORMAL_TYPE.DamageBloodSucking:
                case fcE_ABNORMAL_TYPE.BloodSucking:
                    isShowPlus = false;
                    break;
                default:
                    break;
            }
        }

        if ( 0 == damageNumber )
        {
            // For example, damage 0.4 with no shield truncates to 0 and returns 1, or -1 for
            // self-applied life steal.
            return isShowPlus ? 1 : -1;
        }

        return damage;
    }
}

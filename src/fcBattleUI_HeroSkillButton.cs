/*
 * Drives one hero's slot in the battle HUD: SetData binds a character, or hides the slot on null,
 * then sets up its skill buttons and status bar and lays out the skill positions. ResetData clears
 * the slot. While a character is bound, Update runs each frame: it blinks the face at low HP,
 * toggles the death mark, skill buttons and target portrait, counts down the hero's own retreat
 * cooldown and removes finished status icons. Sync notifications bound in Inner_Bind add or remove
 * status icons under _goAbnormalAnchor or show a refusal message. Tapping the face sends a retreat
 * request only when no retreat cooldown is running and the hero is waiting, searching or
 * attacking.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class fcBattleUI_HeroSkillButton : fcMonoSync, fcUI_ICharacter

{
    [SerializeField]
    GameObject _goAbnormalAnchor;
    // Public Member Methods
    protected override void Inner_Bind()
    {
        // These three bindings are mirrored one-for-one in Inner_UnBind; keep both lists matched
        // when adding a notification.
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_AddAbnormalInfo, _OnNotify_AddAbnormal);
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_RemoveAbnormalInfo, _OnNotify_RemoveAbrnomal);
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_SkillButton_Err1, _OnNotify_SkillButton_Err1);
    }

    protected override void Inner_UnBind()
    {
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_AddAbnormalInfo, _OnNotify_AddAbnormal);
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_RemoveAbnormalInfo, _OnNotify_RemoveAbrnomal);
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_SkillButton_Err1, _OnNotify_SkillButton_Err1);
    }

    /// <summary>
    /// Linear search; null means no icon carries that UID, which callers use to choose between
    /// refreshing and creating.
    /// </summary>
    fcBattleUI_AbnormalIcon _FindBuffAbnormalIcon(ulong abnormalUID)
    {
        return _lstAbnormalIcons.Find(abnormal => abnormal._UID == abnormalUID);
    }

    public fcCharacter heroCharacter { get { return _heroCharacter; } }
    public fcCharacter p_character { get {return _heroCharacter ;} }
    /// <summary>
    /// 0 stands for no bound hero.
    /// </summary>
    public ushort battleId { get { return _heroCharacter != null ? heroCharacter.characterInfo.p_Battle_id : (ushort)0; } }
    protected override void _OnAwake()
    {
        base._OnAwake();

        // The cooldown bar shows only when _isShowSkillCoolTime is set in the inspector.
        if (_goSkillCoolTime != null)
        {
            _goSkillCoolTime.SetActive(_isShowSkillCoolTime);
        }

        // SkillButton 포지션 처리를 위해.
        foreach (var SkillButton in _skillButtons)
        {
            // Records each button's authored position once, in array order; _UpdateSkillPosition
            // reapplies these and needs the list to match _skillButtons in length.
            _lstSkillPosition.Add(new Vector3(SkillButton.GetComponent<RectTransform>().anchoredPosition3D.x,
                                              SkillButton.GetComponent<RectTransform>().anchoredPosition3D.y,
                                              SkillButton.GetComponent<RectTransform>().anchoredPosition3D.z));
        }
        
        _faceButton.onClick.AddListener(_OnClickFace);

        // Children are found by name under the face button; the retreat cooldown code uses these
        // three references without null checks.
        _retreatCoolTimeImg = fcUIUtil.FindComponent<Image>(_faceButton.gameObject, "Cooltime");
        _cooltimeTextObject = fcUIUtil.FindChild(_faceButton.gameObject, "CooltimeText");
        _cooltimetext = fcUIUtil.FindComponent<Text>(_cooltimeTextObject, "Text");

        _deathmark = fcUIUtil.FindComponent<Image>(_faceButton.gameObject, "DeathMark");

        // Replaces the default of 5 seconds with the configured value; Update divides the
        // remaining time by it to get the fill ratio.
        _retreatCoolTimeMax = fcSingleton<fcDataManager>.Instance._other_data._battleBackMove_CoolTime;
    }

    void _OnClickFace()
    {
        // A dead hero ignores the tap without showing the refusal message.
        if (_heroCharacter.isLive == false)
            return;

        // Every check runs and any one of them clears the flag; for example, an own cooldown of 0
        // with a global rate of 0.3 still refuses.
        bool retreatable = true;
        
         if (_retreatCoolTime > 0f)
         {
             retreatable = false;
         }
        
        // 글로벌 쿨타임 체크
        if (fcSingleton<fcUIManager>.Instance._BattleUISkillManager.p_GlobalRetreatCoolTimeRate > 0f)
        {
            retreatable = false;
        }   


        // Only the Wait, SearchMove and Attack states allow retreat; any other state refuses.
        switch (heroCharacter.p_state)
        {
            case fcE_Character_State.Wait:
            case fcE_Character_State.SearchMove:
            case fcE_Character_State.Attack:
                break;
            default:
                retreatable = false;
                break;
        }

        if (retreatable == false)
        {
            StartCoroutine(CantRetreatMessage());

            return;
        }

        // The request goes out by battle id; the per-hero cooldown is not started here,
        // ChargeReTreatCoolTimeSolo sets it.
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.RetreatHeroReq(battleId);
    }

    void _OnNotify_SkillButton_Err1(fcSyncSendInfo_Basic sendinfo)
    {
        if( _heroCharacter.isLive == false )
            return;

        // _data_int1 carries the battle id of the hero the error is for; other slots ignore it.
        if( sendinfo._data_int1 != battleId )
            return;
        
        StartCoroutine(CantRetreatMessage());
    }

    IEnumerator CantRetreatMessage()
    {
        // If the global top UI is not loaded yet, it is loaded with its main canvas group hidden
        // (alpha 0), and the coroutine waits one frame before showing the text.
        if (fcUI_PlayerStatus.instance == null)
        {
            fcSingleton<fcUIManager>.Instance.LoadUI("UX_Global_Top", fcE_Canvas_SortOrder.TopUI, true, false);
            fcUI_PlayerStatus.instance.canvasGroupMain.alpha = 0;
            yield return null;
        }
        
        Vector3 textpos = _goAbnormalAnchor.transform.position;
        // Lowers the text by a quarter of the anchor's height; a height of 80 moves it down 20
        // units.
        textpos.y -= _goAbnormalAnchor.GetComponent<RectTransform>().sizeDelta.y/4;
        fcUI_PlayerStatus.instance.ShowSimpleTextAnimation(fcSingleton<fcGameText>.Instance.GetText("UI_SkillButton_Err1"), 25, textpos);
    }

    void Update()
    {
        if (_heroCharacter != null)
        {
            if (_imgHeroFace != null)
            {
                if (_heroCharacter.isLive)
                {
                    float max_hp = _heroCharacter.characterInfo.p_Max_hp;
                    float hp = _heroCharacter.characterInfo.p_Hp;
                    // At or below 0.4 of max HP (for example 30/100 = 0.3) a living hero's face
                    // alternates between the dead and normal colors; above that it stays normal.
                    float percent = hp/max_hp;
                    if (percent <= _HERO_HP_WARNING)
                    {
                        // Flips the color at most once per 0.5 seconds on _simpleTimer, so a full
                        // blink cycle takes about one second.
                        if (_simpleTimer.Get_Elapse() > 0.5)
                        {
                            _simpleTimer.Reset();

                            _hpwarning = !_hpwarning;
                            _imgHeroFace.color = _hpwarning ? _heroFaceColorDead : _heroFaceColorNormal;
                        }
                    }
                    else
                    {
                        _imgHeroFace.color = _heroFaceColorNormal;
                    }
                }
                else
                    _imgHeroFace.color = _heroFaceColorDead;
            }

            if (_deathmark != null)
            {
                _deathmark.gameObject.SetActive(!_heroCharacter.isLive);
            }

            // When enabled, the skill buttons show only while this hero is alive and is first in
            // the battle manager's selection list.
            if (_isShowSelectOnSkillButton)
            {
                if (_heroCharacter.isLive && _isFirstSelectedCharacter())
                    _SetShowSkillButtons(true);
                else
                    _SetShowSkillButtons(false);
            }

            _UpdateTargetImage();

            // Counts down by frame time and clamps at 0, so the non-zero test below ends exactly
            // when the cooldown runs out.
            if (_retreatCoolTime != 0)
                _retreatCoolTime = Mathf.Max(0, _retreatCoolTime - Time.deltaTime);
            
            // 전우퇴각 쿨타임 Update
            if (_retreatCoolTime != 0f)
            {
                // The hero's own cooldown takes priority; 2.5 left of a 5 maximum gives a fill of
                // 0.5. Otherwise the shared global retreat cooldown is displayed.
                _UpdateReTreatCoolTime(_retreatCoolTime, _retreatCoolTime / _retreatCoolTimeMax);
            }
            else
            {
                _UpdateReTreatCoolTime(fcSingleton<fcUIManager>.Instance._BattleUISkillManager.p_GlobalRetreatCoolTime, fcSingleton<fcUIManager>.Instance._BattleUISkillManager.p_GlobalRetreatCoolTimeRate);
            }
            
            // buff update
            _UpdateBuffIcons();
        }
    }

    /// <summary>
    /// Starts the hero's own retreat cooldown at full, and _OnClickFace refuses until Update has
    /// counted it down to 0.
    /// </summary>
    public void ChargeReTreatCoolTimeSolo()
    {
        _retreatCoolTime = _retreatCoolTimeMax;
    }
    
    void _UpdateReTreatCoolTime(float cooltime, float cooltimeRate)
    {
        // 쿨타임 텍스트 갱신
        if (cooltime != 0f)
        {
            _retreatCoolTimeImg.fillAmount = cooltimeRate;
        
            if (_cooltimeTextObject.activeInHierarchy == false)
                _cooltimeTextObject.SetActive(true);
        
            // Above one second, whole seconds are shown truncated (3.7 gives "3"); at or below one
            // second, one optional decimal is shown (0.46 gives "0.5").
            if (cooltime > 1f)
                _cooltimetext.text = ((int)cooltime).ToString();
            else
                _cooltimetext.text = string.Format("{0:0.#}", cooltime);
        }
        else
        {
            // A zero cooldown empties the fill and hides the text.
            _retreatCoolTimeImg.fillAmount = 0f;
            _cooltimeTextObject.SetActive(false);
        }
    }

    public void ResetData()
    {
        // Update does all its per-frame work only while _heroCharacter is non-null.
        _heroCharacter = null;

        gameObject.SetActive(false);
        _heroStatusBar.ResetData();
    }

    public void SetData(fcCharacter heroCharacter)
    {
        _heroCharacter = heroCharacter;
        
        if (_heroCharacter == null)
        {
            gameObject.SetActive(false);
            return;
        }


        gameObject.SetActive(true);

        // 스킬버튼
        int skillIndex = 0;
        List<GameObject> lstSkills = new List<GameObject>();
        foreach (var SkillButton in _skillButtons)
        {
            var skillButton = SkillButton.GetComponent<fcBattleUI_SkillButton>();
            if (null == skillButton)
                continue;

            if (skillButton.SetData(_heroCharacter, skillIndex, this))
            {
                lstSkills.Add(skillButton.gameObject);
            }
            skillIndex++;
        }

        if (_heroStatusBar != null)
        {
            _heroStatusBar.SetData(heroCharacter);
            _heroStatusBar.gameObject.SetActive(true);
        }
        
        _UpdateHeroFace();
        
        // The cooldown bar is pointed at the hero only when the flag is set and the object exists.
        if (_isShowSkillCoolTime && _goSkillCoolTime)
        { 
            _goSkillCoolTime.GetComponent<fcBattleUI_SkillCoolTimeBar>().Character = _heroCharacter;
        }

        // The left-hand layout is reapplied every time a hero is bound.
        _UpdateSkillPosition();
    }
    
    // 스킬버튼 토글로 스킬 사용을 하였을시 처리 함수 호출
    public void UseSkill(int skillKey)
    {
        // Does nothing if no button holds that skill key.
        fcBattleUI_SkillButton skillButton = FindSkillButton_SkillKey(skillKey);
        if (null != skillButton)
            skillButton.SetUseSkill();
    }

    /// <summary>
    /// Resets the cooldown of the hero's used-skill record to 0 only when the battle id matches, a
    /// button holds the key, the hero has a used-skill entry for that button's index and skill data
    /// exists for the key; any miss returns with nothing changed.
    /// </summary>
    public void CancelSkill(ushort battleId, int skillKey)
    {
        if (battleId != _heroCharacter.battleId)
            return;

        var skillButton = FindSkillButton_SkillKey(skillKey);
        if (null == skillButton)
            return;

        var skillInfo = _heroCharacter.FindUsedSkillInfo(skillButton.SkillIndex);
        if (skillInfo == null)
            return;
        
        var dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(skillKey, fcE_DATAINFO_TYPE.Skill);
        if (dataInfo == null)
            return;
        skillInfo._coolTime = 0f;
    }

    /// <summary>
    /// Returns the first button in array order whose key matches, or null.
    /// </summary>
    fcBattleUI_SkillButton FindSkillButton_SkillKey(int skillKey)
    {
        foreach (var SkillButton in _skillButtons)
        {
            var skillButton = SkillButton.GetComponent<fcBattleUI_SkillButton>();
            if (null == skillButton)
                continue;

            if (skillButton._skillKey == skillKey)
                return skillButton;
        }

        return null;
    }

    // 캐릭터얼굴 버튼 토글로 치프 캐릭터를 선택을 하였을시 처리 함수
    public void SelectCharacter( )
    {
        // Acts only while fcSkill holds a non-zero pending skill key, then uses it on this hero's
        // battle id at the hero's x and z position.
        if (fcSingleton<fcSkill>.Instance.skillKey != 0)
        {
            fcSingleton<fcSkill>.Instance.UseSkill(_heroCharacter.battleId, _heroCharacter.p_position.x, _heroCharacter.p_position.z);
        }
    }

    public void _UpdateHeroFace()
    {
        if (_imgHeroFace != null )
        {
            if (_heroCharacter != null )
            {
                fcUIUtil.UISpriteAsyncSet(_heroCharacter.characterInfo.p_Data_character._icon, _imgHeroFace, fcE_Preload_Type.None);
            }
        }
    }

    void _SetShowSkillButtons(bool isShow)
    {
        foreach (var SkillButton in _skillButtons)
        {
            SkillButton.SetActive(isShow);
        }
    }

    bool _isFirstSelectedCharacter()
    {
        // True only when the selection list is non-empty and its first entry has this hero's
        // battle id.
        if (fcSingleton<fcBattleManager>.Instance.lstSelectCharacter.Count > 0 && fcSingleton<fcBattleManager>.Instance.lstSelectCharacter[0].battleId == _heroCharacter.battleId)
            return true;
        return false;
    }

    // 타겟 이미지 활성화 조건 체크
    void _UpdateTargetImage()
    {
        if (_goTarget == null || _imgHeroFace == null)
            return;
        // The portrait needs the option enabled, a living hero and a living target that is a
        // different character and not on this hero's team.
        bool isShowTarget = _isShowTarget && _heroCharacter.isLive && _heroCharacter.targetCharacter != null && _heroCharacter.targetCharacter.isLive && _heroCharacter.targetCharacter.battleId != _heroCharacter.battleId && _heroCharacter.targetCharacter.isOurTeam == false;
        _goTarget.SetActive(isShowTarget);
        if (isShowTarget == true)
        { 
            // The sprite loads asynchronously and this runs every frame; when the callback runs,
            // an empty sprite hides both the frame and the image.
            fcUIUtil.UISpriteAsyncSet(_heroCharacter.targetCharacter.characterData._icon, _imgTarget, fcE_Preload_Type.None,() =>
            {
                if( _imgTarget.sprite == null )
                {
                    _goTarget.SetActive(false);
                    _imgTarget.gameObject.SetActive(false);
                }
                else
                {
                    _goTarget.SetActive(true);
                    _imgTarget.gameObject.SetActive(true);
                }
            });
        }
    }

    // 옵션에 따른 스킬 위치 재정렬
    void _UpdateSkillPosition()
    {
        // Skips re-layout when the recorded positions don't match the button count, which also
        // keeps the indexing below in range.
        if (_lstSkillPosition.Count != _skillButtons.Length)
            return;

        List<Vector3> tempLstSkillPos = new List<Vector3>();
        tempLstSkillPos.AddRange(_lstSkillPosition);
        // When both this component's flag and the user's left-hand option are on, positions are
        // applied in reverse, so two buttons at A and B end up at B and A.
        if (_isSwapSkillPosition_LeftHand && fcSingleton<fcUserConfig>.Instance._optionInfo._isSkillUI_LeftHand)
            tempLstSkillPos.Reverse();

        int index = 0;
        foreach (var SkillButton in _skillButtons)
        {
            SkillButton.GetComponent<RectTransform>().anchoredPosition3D = tempLstSkillPos[index];
            index++;
        }
    }

    void _OnNotify_RemoveAbrnomal(fcSyncSendInfo_Basic sendinfo)
    {
        // _data_int1 holds the battle id and _data_object a boxed ulong abnormal UID, which the
        // cast below unboxes.
        if( _heroCharacter.battleId != sendinfo._data_int1 )
            return ;

        _RemoveAbnormalStatus((ulong)sendinfo._data_object );
    }

    void _OnNotify_AddAbnormal(fcSyncSendInfo_Basic sendinfo)
    {
        if (_heroCharacter == null)
            return;

        fcBattleUIMessage_AddAbnormal message = sendinfo._data_object as fcBattleUIMessage_AddAbnormal;

        //자신이 해당하는 디버프인지 확인하기.
        if (message._targetUID != _heroCharacter.characterInfo.p_Battle_id)
            return;

        // No icon is shown when no effect info exists for the abnormal type and effect index.
        fcAbnormalEffectInfo abnormalEffectInfo = fcSingleton<fcEffectManager>.Instance.FindAbnormalEffectInfo(message._abnormalData._abnormal_type, message._abnormalData._effect_index);

        if (abnormalEffectInfo == null)
            return;

        fcBattleUI_AbnormalIcon abnormalIcon = _FindBuffAbnormalIcon(message._abnormalUID );
        // An existing icon with the same abnormal UID is refreshed with the new data instead of
        // being duplicated.
        if( abnormalIcon != null )
        {
            //reset data
            abnormalIcon.SetData(message._abnormalData, message._abnormalUID, message._attacker, message._target, message._apply_time, false, false);
            return;
        }
        
        // SkillData의 스탯 증가 Add
        if( message._attacker.isOurTeam == false )
        {
            if( _goAbnormalAnchor == null )
                return ;

            // The icon is parented under the anchor and added to _lstAbnormalIcons so that
            // _UpdateBuffIcons and _RemoveAbnormalStatus can find it.
            GameObject prefab = fcResourceManager.LoadPrefab("UI_AbnormalBuffIcon");
            GameObject iconObject = GameObject.Instantiate(prefab);
            abnormalIcon = iconObject.GetComponent<fcBattleUI_AbnormalIcon>();
            fcUIUtil.ChangeParent(iconObject, _goAbnormalAnchor);
            abnormalIcon.SetData(message._abnormalData, message._abnormalUID, message._attacker, message._target, message._apply_time, false, false);

            _lstAbnormalIcons.Add(abnormalIcon);
        }
    }

    // 지속 시간 상관 없는 상태값의 제거등의 처리가 들어갈 요소
    void _UpdateBuffIcons()
    {
        // UIDs are collected first and removed afterwards, because _RemoveAbnormalStatus changes
        // _lstAbnormalIcons, and a List cannot be modified while it is being enumerated.
        List<ulong> lstEndSkillEffect = new List<ulong>();
        foreach (var buffIcon in _lstAbnormalIcons)
        {
            if (buffIcon.IsEffectDone)
            {
                lstEndSkillEffect.Add(buffIcon._UID);
            }
        }

        foreach (var abnormalUID in lstEndSkillEffect)
        {
            _RemoveAbnormalStatus(abnormalUID);
        }
    }

    void _RemoveAbnormalStatus(ulong abnormalUID)
    {
        fcBattleUI_AbnormalIcon buffIcon = _FindBuffAbnormalIcon(abnormalUID);
        if (buffIcon != null)
        {
            // Destroy completes at the end of the frame, so unparenting takes the icon out of the
            // anchor right away.
            buffIcon.gameObject.transform.SetParent(null);
            Destroy(buffIcon.gameObject);
            _lstAbnormalIcons.Remove(buffIcon);
        }
    }

    // Public Members
    // prefab
    public fcBattleUI_HeroStatusBar _heroStatusBar;
    public Image _imgHeroFace;              // 치프 얼굴

    /// <summary>
    /// The size of 2 is only the default; serialized inspector data can replace the array.
    /// </summary>
    public GameObject[] _skillButtons = new GameObject[_HERO_ACTIVE_SKILL_COUNT];

    public GameObject _goSelectedFaceObject;  // 치프 얼굴 선택시 활성화 
    public GameObject _goSelectedActionObject;            // 치프 얼굴 선택시 활성화 
    public bool       _isSelectedAction;
    public GameObject _goSkillCoolTime;         // 스킬의 쿨타임 표시 Parent Object
    public GameObject _goTarget;
    public Image      _imgTarget;

    // Member Variables
    fcCharacter _heroCharacter;

    // Outer
    public Color _heroFaceColorNormal = new Color(1f, 1f, 1f, 1f);     // 치프 얼굴 색상(보통)
    public Color _heroFaceColorDead = new Color(0.7f, 0, 0, 1f);       // 치프 얼굴 색상(사망)
    public float _selectedHeroFaceSize = 1.2f;        // 치프 얼굴 선택시 사이즈 조절 비율

    public bool _isSwapSkillPosition_LeftHand;        // 스킬버튼 포지션 처리를 위함(기본 우수 esc 왼쪽 치프 skill 우측, echo 우측 치프 skill 왼쪽)

    // Member Variable

    [SerializeField]
    fcUIButton _faceButton;
    Image _deathmark;
    Image _retreatCoolTimeImg;
    GameObject _cooltimeTextObject;
    Text _cooltimetext;
    /// <summary>
    /// Replaced in _OnAwake with the configured value and used as the divisor for the cooldown fill
    /// ratio.
    /// </summary>
    float _retreatCoolTimeMax = 5f;
    float _retreatCoolTime = 0f;
    fcSimpleTimer _simpleTimer = new fcSimpleTimer();
    bool _hpwarning = false;
    // Hero SKilL
    const int _HERO_ACTIVE_SKILL_COUNT = 2;
    /// <summary>
    /// The HP fraction at or below which the face starts blinking.
    /// </summary>
    const float _HERO_HP_WARNING = 0.4f;
    /// <summary>
    /// Authored button positions captured in _OnAwake, in _skillButtons order.
    /// </summary>
    List<Vector3> _lstSkillPosition = new List<Vector3>();

    // 표시할 상태 효과
    List<fcBattleUI_AbnormalIcon> _lstAbnormalIcons = new List<fcBattleUI_AbnormalIcon>();

    /// <summary>
    /// Inspector toggles checked each frame or at bind time; clearing one disables that behavior
    /// without touching the others.
    /// </summary>
    public bool _isShowSelectOnSkillButton = true;
    public bool _isShowSkillCoolTime = true;
    public bool _isShowTarget = true;
}

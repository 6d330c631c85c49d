/*
 * Tracks two shared battle timers, a global skill cool time and a retreat cool time, and relays
 * skill UI requests. Awake registers the instance with the UI manager, which OnDestroy clears, and
 * reads the maximums from game data or the inspector value. The ChargeCoolTime methods refill the
 * timers, and Update counts them down to zero; the properties expose each one as a 0-to-1 rate.
 * Update also opens the tool tip for a skill placed in _ToolTipSkillData and closes it once
 * nothing is set.
 */
using UnityEngine;

/// <summary>
/// Message handed to each child holder by UseSkill, carrying the battle id and skill key.
/// </summary>
public class fcBattleUIMessage_UseSkill
{
    public fcBattleUIMessage_UseSkill(ushort battleId, int skillKey)
    {
        _battleId = battleId;
        _skillKey = skillKey;
    }

    public ushort _battleId;
    public int _skillKey;
}

public class fcBattleUI_SkillManager : fcMono
{
       
	float _globalCoolTimeMax;
	public float _GlobalCoolTime
	{
		get { return _globalCoolTime; }
		set { _globalCoolTime = value; }
	}
	public float _GlobalCoolTimeRate
	{
		// Remaining over maximum: 1 right after ChargeCoolTime(), falling to 0; for example, 1.5
		// left of 3 seconds gives 0.5.
		get { return _globalCoolTime / _globalCoolTimeMax; }
	}

	float _globalCoolTime;
	float _globalRetreatCoolTime;
    public float p_GlobalRetreatCoolTime
    {
        get { return _globalRetreatCoolTime; }
    }
	float _globalRetreatCoolTimeMax = 3.0f;


    public float p_GlobalRetreatCoolTimeRate
    {
        get { return _globalRetreatCoolTime / _globalRetreatCoolTimeMax; }
    }

    [SerializeField]
    private fcBattleUI_SkillToolTip _skillToolTip;
    public fcBattleUI_SkillToolTip skillToolTip { get { return _skillToolTip; } }

    fcDataInfoSkill _toolTipSkillData;
    public fcDataInfoSkill _ToolTipSkillData
    {
        get { return _toolTipSkillData; }
        set { _toolTipSkillData = value; }
    }
    /// <summary>
    /// 전역 쿨타임 계산식 갱신을 사용여부
    /// </summary>
    public bool _isUpdateGameDataGlobalCoolTime = true;
    // 렉으로 쿨타임 틱이 달라질수 있어 Skill Manager에서 셋팅 하도록 한다.
    public float _inputGlobalCoolTime = 2f;

    // Use this for initialization
    void Awake()
    {
        fcSingleton<fcUIManager>.Instance._BattleUISkillManager = this;

        if (_isUpdateGameDataGlobalCoolTime)
        {
            _globalCoolTimeMax = fcSingleton<fcDataManager>.Instance._other_data._globalCoolTime;
        }
        else
        {
            _globalCoolTimeMax = _inputGlobalCoolTime;
        }

        _globalRetreatCoolTimeMax = fcSingleton<fcDataManager>.Instance._other_data._battleBackMove_GlobalCoolTime;
    }

	void OnDestroy()
	{
        fcSingleton<fcUIManager>.Instance._BattleUISkillManager = null;
	}
	
	// Update is called once per frame
	void Update()
    {
		if (_globalCoolTime != 0.0f)
		{
			// Clamped so the timer stops at exactly zero, after which the != 0 check skips further
			// work.
			_globalCoolTime = Mathf.Max( 0.0f, _globalCoolTime - (Time.deltaTime));
		}

		if (_globalRetreatCoolTime != 0.0f)
		{
			_globalRetreatCoolTime = Mathf.Max( 0.0f, _globalRetreatCoolTime - (Time.deltaTime));
		}


        if (_skillToolTip != null)
        {
            // Setting _ToolTipSkillData shows the tool tip on the next Update and clears the
            // field, so the tool tip closes again on the following frame unless the field is set
            // anew each frame.
            if (_skillToolTip.gameObject.activeInHierarchy && _toolTipSkillData == null)
            {
                _skillToolTip.CloseToolTip();
            }
            else if (_toolTipSkillData != null)
            {
                _skillToolTip.ShowToolTip(_toolTipSkillData);
                _toolTipSkillData = null;
            }
        }
    }
    
    public void InitializeHeroSkillSlot()
	{
		fcSyncSendInfoExtend.Notify( new fcSyncSendInfo_Basic( fcE_SyncSpecific.Battle_UI_HeroSkillButtonReLoad));

        // 스킬 툴팁 좌표 초기화
        if (_skillToolTip)
            _skillToolTip.rt.anchoredPosition = new Vector2(7, fcSingleton<fcBattleManager>.Instance.currentStageType == StageType.Adventure ? 195 : -55);
	}

    public void UseSkill(ushort battleId, int skillKey)
    {
        fcBattleUIMessage_UseSkill message = new fcBattleUIMessage_UseSkill(battleId, skillKey);
        // Iterating a Transform visits only its direct children; DontRequireReceiver lets children
        // without a UseSkill handler ignore the message.
        foreach (Transform eachPortraitHolder in transform)
        {
            eachPortraitHolder.transform.SendMessage("UseSkill", message, SendMessageOptions.DontRequireReceiver);
        }
    }


    public void ChargeCoolTime()
    {
        if (_isUpdateGameDataGlobalCoolTime)
        {
            // With game-data timing enabled, the maximum is read again on every charge, using the
            // auto-battle value while auto play is on; otherwise the inspector value from Awake
            // stays.
            _globalCoolTimeMax = fcSingleton<fcBattleManager>.Instance.isAutoPlay ? fcSingleton<fcDataManager>.Instance._other_data._globalCoolTime_AutoBattle : fcSingleton<fcDataManager>.Instance._other_data._globalCoolTime;
        }
        _globalCoolTime = _globalCoolTimeMax;
    }

    /// <summary>
    /// 전역 쿨타임을 설정된 시간으로 변경 시킨다.
    /// </summary>
    /// <param name="time"></param>
    public void ChargeCoolTime(float time)
    {
        // Sets only the current time, not the maximum, so a time above the maximum gives a rate
        // above 1.
        _globalCoolTime = time;
    }

    public void ChargeReTreatCoolTime()
    {
        _globalRetreatCoolTime = _globalRetreatCoolTimeMax;
    }

    public void ToggleSelectAllCharacter()
	{
	}

	public void ToggleAutoPlay()
	{
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.UseAutoPlayReq();
	}
}

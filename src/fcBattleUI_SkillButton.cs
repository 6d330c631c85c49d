/*
 * Drives one battle skill button bound to a hero and an active skill index. SetData decides
 * whether the skill is locked, loads the icon and moves any cooldowns the battle manager holds for
 * this hero and skill into the hero's used-skill records. On every frame, Update refreshes the
 * cooldown fill, text and animator, the icon tint and the reserve effect, and turns a pending tap
 * into a skill request. Synced notifications toggle the reserve and loop effects and create
 * one-shot attack and break effects; Start creates the two persistent effects and _OnDestroy
 * destroys all four. Holding the button long enough hands the skill data to the skill manager as
 * the tooltip.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

public class fcBattleUI_SkillButton : fcMonoSync
{
	/// <summary>
	/// Subtypes carried by skill button notifications; _OnNotifySkillState handles
	/// SkillReserveCancel before any skill or hero check.
	/// </summary>
	public enum fcE_Sub_Type
	{
		SkillReserve,
		SkillReserveCancel,
		SkillStart,
		SkillAttack,
		SkillBreak,
		Count,
	}

    [SerializeField]
    private Image           _imgSkillIcon;

    [SerializeField]
    private Image			_imgLockIcon;

    [SerializeField]
    private Image           _imgCoolTime;

    [SerializeField]
    private Animator        _coolTimeTextAnimator;

    [SerializeField]
    private Text            _txtCoolTime;

	[SerializeField]
	private fcUIButton		_skillButton;

	[SerializeField]
	private GameObject		_goEffectParent;
    
    [SerializeField]
    private Color           _disableColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    [SerializeField]
    private Color           _enabledColor = new Color(1f, 1f, 1f, 1f);

    [SerializeField]
    private Color           _reserveColor = new Color(1f, 1f, 0f, 1f);
    /// <summary>
    /// _OnAwake replaces this with the background Image's color when there is one; it is restored
    /// whenever the reserve effect is not showing.
    /// </summary>
    private Color           _defaultColor = new Color(1f, 1f, 1f, 1f);

    //싱글 클릭, 더블 클릭 처리.
    private int _clickCount;
    /// <summary>
    /// Update handles a click while this is positive: when _clickCount is 1, it resets the count
    /// and uses the skill on that same frame, so a count of 2 is reached only when two clicks
    /// arrive before that Update.
    /// </summary>
    private float           _clickCheckTime;
    [SerializeField]
    private float           _doubleClickCheckTime = 0.3f;

	/// <summary>
	/// Grows while the button is held and resets to 0 on release.
	/// </summary>
	private float			_pressedTime;
    [SerializeField]
    private float           _showToolTipPressedTime = 1f;

	[SerializeField]
	private bool _is_low_button = false;

	/// <summary>
	/// Stays -1 until a SetData call succeeds.
	/// </summary>
	private int				_skillIndex = -1;
	private fcCharacter		_heroCharacter;
	private fcDataInfoSkill _skillData;
	private bool			_isSkillLock;
	private Image			_imgBackground;

	private fcEffectObject	_reserveEffect;		//스킬 예약 상태 이펙트(interval)
	private fcEffectObject	_useLoopEffect;		//스킬 사용 상태 이펙트(loop)
	private fcEffectObject	_skillAttEffect;	//스킬 공격 이펙트(one shot)
	private fcEffectObject	_skillBreakEffect;	//스킬 브레이크 이펙트(one shot)

	/// <summary>
	/// Every skill button gets every Battle_UI_SkillButton notification; _OnNotifySkillState
	/// filters by skill key and hero battle id.
	/// </summary>
	protected override void Inner_Bind()
	{
		Bind<fcSyncSendinfo_BattleSkillButtonState>(fcE_SyncSpecific.Battle_UI_SkillButton, _OnNotifySkillState);
	}
	protected override void Inner_UnBind()
	{
		UnBind<fcSyncSendinfo_BattleSkillButtonState>(fcE_SyncSpecific.Battle_UI_SkillButton, _OnNotifySkillState);
	}

	//스킬 버튼 상태 전송
	private void _OnNotifySkillState(fcSyncSendinfo_BattleSkillButtonState sendinfo)
	{
		// A cancel hides this button's reserve marker without checking the skill or the hero.
		if (sendinfo._subtype == fcE_Sub_Type.SkillReserveCancel)
		{
			if (_reserveEffect != null)
			{
				_reserveEffect.gameObject.SetActive(false);
			}
			return;
		}

		if (SkillData == null)
			return;

		if (_heroCharacter == null)
			return;

		// Reserving a different skill clears this button's reserve marker, so only the reserved
		// skill's button keeps it.
		if (sendinfo._skillKey != SkillData._key)
		{
			if (sendinfo._subtype == fcE_Sub_Type.SkillReserve && _reserveEffect != null)
			{
				_reserveEffect.gameObject.SetActive(false);
			}
			return;
		}

		if (_heroCharacter.battleId != sendinfo._battleid)
			return;

		switch (sendinfo._subtype)
		{
			case fcE_Sub_Type.SkillReserve:
				if (_reserveEffect != null)
				{
					_reserveEffect.gameObject.SetActive(true);
				}
				break;
			case fcE_Sub_Type.SkillStart:
				if (_reserveEffect != null)
				{
					_reserveEffect.gameObject.SetActive(false);
				}
				if (_useLoopEffect != null)
				{
					_useLoopEffect.gameObject.SetActive(true);
				}
				break;
			case fcE_Sub_Type.SkillAttack:
				if (_useLoopEffect != null)
				{
					_useLoopEffect.gameObject.SetActive(false);
				}
				// The previous one-shot is destroyed before a new one is made, so repeated attacks
				// don't pile up effects.
				_DestroyEffect(ref _skillAttEffect);
				_skillAttEffect = _MakeEffect(fcE_EFFECT_TYPE.Skill_Attack);
				break;
			case fcE_Sub_Type.SkillBreak:
				if (_useLoopEffect != null)
				{
					_useLoopEffect.gameObject.SetActive(false);
				}
				_DestroyEffect(ref _skillBreakEffect);
				_skillBreakEffect = _MakeEffect(fcE_EFFECT_TYPE.Skill_Break);
				break;
		}
	}

	public fcCharacter HeroCharacter				{ get { return _heroCharacter; } }
	public fcDataInfoSkill SkillData				{ get { return _skillData; } }
	public bool isSkillLock							{ get { return _isSkillLock; } }
	public int SkillIndex							{ get { return _skillIndex; } }

	protected override void _OnAwake()
	{
		base._OnAwake();

		var canvasGroup = gameObject.CreateComponent<CanvasGroup>();

		if (_imgCoolTime != null)
		{
			_imgCoolTime.fillAmount = 0f;
		}
		if(_coolTimeTextAnimator)
		{
			_coolTimeTextAnimator.Play("UIB_CooltimeAnim2", 0, 1f);
		}
		if (_txtCoolTime != null)
		{
			_txtCoolTime.text = string.Empty;
		}

		_imgBackground = gameObject.GetComponent<Image>();
		if (_imgBackground)
		{
			_defaultColor = _imgBackground.color;
		}
	}

	/// <summary>
	/// Returns null when there is no effect parent. Otherwise it creates the UI effect under the
	/// parent, changes the rotation of low buttons, and activates the parent.
	/// </summary>
	private fcEffectObject _MakeEffect(fcE_EFFECT_TYPE type)
	{
		fcEffectObject effectObject = null;
		if (_goEffectParent != null)
		{
			effectObject = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(type, _goEffectParent, 1);
			if (effectObject && _is_low_button)
			{
				Quaternion rotation = effectObject.transform.rotation;
				rotation.x = 180f;
				effectObject.transform.rotation = rotation;
			}
			_goEffectParent.SetActive(true);
		}
		return effectObject;
	}

	/// <summary>
	/// The reserve and loop effects are made once and kept off; later calls only toggle them.
	/// </summary>
	private void Start()
	{
		_reserveEffect = _MakeEffect(fcE_EFFECT_TYPE.SkillReserve);
		if (_reserveEffect != null)
			_reserveEffect.SetActiveOff();

		_useLoopEffect = _MakeEffect(fcE_EFFECT_TYPE.Skill_Use_Loop);
		if (_useLoopEffect != null)
			_useLoopEffect.SetActiveOff();
	}

	private void _DestroyEffect(ref fcEffectObject effect)
	{
		if (effect != null)
		{
			fcSingleton<fcEffectManager>.Instance.DestroyEffect(effect);
			effect = null;
		}
	}

	private void _EffectAllOff()
	{
		if (_reserveEffect != null)
			_reserveEffect.SetActiveOff();

		if (_useLoopEffect != null)
			_useLoopEffect.SetActiveOff();
	}

	private void Update()
	{
		// While locked, only the button's enabled state follows whether the hero is alive; the
		// tooltip check runs in both cases.
		if (_isSkillLock == false)
		{
			_UpdateRendering();
			_UpdateSkillReserveEffect();
			if(_heroCharacter != null)
			{
				// The icon is dimmed whenever the hero's isUseSkill is false.
				_imgSkillIcon.color = _heroCharacter.isUseSkill ? _enabledColor : _disableColor;
			}

			if (_clickCheckTime > 0f)
			{
				_clickCheckTime = Mathf.Max(0f, _clickCheckTime - Time.deltaTime);
				if(_clickCount == 1)
				{
					_clickCount = 0;
					_UseSkill(false);
				}
			}
		}
		else if (_heroCharacter != null)
		{
			_skillButton.enabled = _heroCharacter.isLive;
		}

		_UpdateSkillToolTip();
	}

	/// <summary>
	/// The first click opens the check window. A second click before Update handles the first
	/// resets the count and calls SetTargetCamera, whose body is empty.
	/// </summary>
	public void ClickUseSkill()
	{
		_clickCount++;
		if (_clickCount == 1)
		{
			_clickCheckTime = _doubleClickCheckTime;
		}
		// 스킬버튼 더블클릭 잃여서 막음.
		else if(_clickCount == 2)
		{
			_clickCount = 0;
			_clickCheckTime = 0f;

			SetTargetCamera();
		}
	}

	private void _UpdateRendering()
	{
		if (_heroCharacter == null)
		{
			return;
		}

		// When the hero is dead, the fill and text are cleared and the animator is held at the end
		// (normalized time 1) of UIB_CooltimeAnim2.
		if (_heroCharacter.isLive == false)
		{
			if (_imgCoolTime != null)
			{
				_imgCoolTime.fillAmount = 0f;
			}
			if (_txtCoolTime != null)
			{
				_txtCoolTime.text = string.Empty;
			}

			if (_coolTimeTextAnimator)
			{
				if(_coolTimeTextAnimator.GetCurrentAnimatorStateInfo(0).IsName("UIB_CooltimeAnim2") == false)
				{
					_coolTimeTextAnimator.Play("UIB_CooltimeAnim2", 0, 1f);
				}

			}
			return;
		}

		float currentCoolTime = 0;
		// The remaining cooldown counts only while the record says it has not ended. The fill is
		// the remaining time over the full cooldown, for example 3.5 of 10 gives 0.35; with no
		// cooldown it shows the skill manager's global cooldown rate.
		fcUseSkillInfo usedSkillInfo = _heroCharacter.FindUsedSkillInfo(_skillIndex);
		if (usedSkillInfo != null && usedSkillInfo.IsEndCoolTime() == false)
			currentCoolTime = usedSkillInfo._coolTime;

		if (_imgCoolTime != null)
		{
			if (currentCoolTime > 0f)
			{
				_imgCoolTime.fillAmount = currentCoolTime / usedSkillInfo.GetSkillDataCool();
			}
			else
			{
				_imgCoolTime.fillAmount = fcSingleton<fcUIManager>.Instance._BattleUISkillManager._GlobalCoolTimeRate;
			}
		}

		// The IsName checks call Play only when the state changes, so the animation is not
		// restarted every frame.
		if (_coolTimeTextAnimator)
		{
			if (currentCoolTime > 0f)
			{
				if (_coolTimeTextAnimator.GetCurrentAnimatorStateInfo(0).IsName("UIB_CooltimeAnim") == false)
				{
					_coolTimeTextAnimator.Play("UIB_CooltimeAnim", 0, 0f);
				}
			}
			else
			{
				if (_coolTimeTextAnimator.GetCurrentAnimatorStateInfo(0).IsName("UIB_CooltimeAnim2") == false)
				{
					_coolTimeTextAnimator.Play("UIB_CooltimeAnim2", 0, 0f);
				}
			}
		}

		if(_txtCoolTime != null)
		{
			string coolTimeStr = string.Empty;
			if (currentCoolTime > 0f)
			{
				// Shows whole seconds from 1 upward (3.7 gives "3") and tenths below 1 (0.46 gives
				// "0.4"), and stays empty when there is no cooldown.
				int integerPart = (int)currentCoolTime;
				if (integerPart != 0)
				{
					coolTimeStr = integerPart.ToString();
				}
				else
				{
					coolTimeStr = "0." + ((int)(currentCoolTime * 10f)).ToString();
				}
			}
			_txtCoolTime.text = coolTimeStr;
		}
	}

	/// <summary>
	/// Locks the skill by default. Special skills unlock when the jewel skill value is above zero;
	/// other skills unlock when the hero's grade allows the skill's array position plus one. With
	/// no hero info or no skill data, the button clears its hero, hides itself and returns false.
	/// </summary>
	public bool SetData(fcCharacter heroCharacter, int skillIndex, fcBattleUI_HeroSkillButton heroSkillButton)
	{
		_heroCharacter = heroCharacter;
		
		_isSkillLock = true;

		//사용가능(캐릭터에 장착한) 젬에 현재 사용하는 스킬이 있는지 확인
		HeroInfo hero_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(_heroCharacter.characterInfo.p_Hero_no);
		if (hero_info != null)
		{
			_skillData = _heroCharacter.characterData.FindSkillData(fcE_SKILL_TYPE.Active, skillIndex);
			if (_skillData != null && _skillData.IsSpecialSkill() == true)
			{
				int jewel_skill_value = fcUIUtil.GetJewelSkillValue(hero_info.hero_key, _heroCharacter.characterData.GetArrayNumSkillKey(_skillData._key), CostumeType.Count);
				// For special skills this sets _isSkillLock false when the jewel value is above
				// zero.
				_isSkillLock = (jewel_skill_value <= 0);
			}
			else if (_skillData != null && fcUIUtil.IsEnableSkillPerGrade((HERO_GRADE_TYPE)hero_info.grade, _heroCharacter.characterData.GetArrayNumSkillKey(_skillData._key) + 1))
			{
				_isSkillLock = false;
			}
		}
		else
		{
			_skillData = null;
		}

		if (_skillData == null)
		{
			_heroCharacter = null;
			gameObject.SetActive(false);
			return false;
		}

		_skillIndex = skillIndex;
		gameObject.SetActive(true);

		fcUIUtil.SetActive(_imgLockIcon, _isSkillLock);

		if (_coolTimeTextAnimator)
		{
			_coolTimeTextAnimator.Play("UIB_CooltimeAnim2", 0, 1f);
		}
		if(_imgSkillIcon)
		{
			_imgSkillIcon.color = _isSkillLock ? _disableColor : _enabledColor;
		}
		if (_imgSkillIcon != null && !string.IsNullOrEmpty(_skillData._skill_icon))
		{
			_imgSkillIcon.sprite = fcResourceManager.Load<Sprite>(_skillData._skill_icon, fcE_Preload_Type.None, true);
		}

		// Matches are collected first and removed in a second loop, so the list is never changed
		// while it is being indexed.
		List<HeroSkillCoolTimeInfo> pop_cool_time = new List<HeroSkillCoolTimeInfo>();
		for (int i = 0; i < fcSingleton<fcBattleManager>.Instance.lstHeroSkillCoolTime.Count; i++)
		{
			if (fcSingleton<fcBattleManager>.Instance.lstHeroSkillCoolTime[i].battle_id == heroCharacter.battleId && _skillData._key == fcSingleton<fcBattleManager>.Instance.lstHeroSkillCoolTime[i].skill_key)
			{
				heroCharacter.AddUsedSkillInfo(heroCharacter, skillIndex, fcSingleton<fcBattleManager>.Instance.lstHeroSkillCoolTime[i].skill_key, fcSingleton<fcBattleManager>.Instance.lstHeroSkillCoolTime[i].current_cool_time);
				pop_cool_time.Add(fcSingleton<fcBattleManager>.Instance.lstHeroSkillCoolTime[i]);
			}
		}
		for (int i = 0; i < pop_cool_time.Count; i++)
		{
			fcSingleton<fcBattleManager>.Instance.lstHeroSkillCoolTime.Remove(pop_cool_time[i]);
		}
		pop_cool_time = null;

		//스킬버튼 이펙트 회전(디자이너 작업을 위해서 구별함)
		if (_goEffectParent != null)
		{
			if (_skillIndex == 0)
			{
				_goEffectParent.transform.eulerAngles = new Vector3(0f, 0f, 0f);
			}
			else
			{
				_goEffectParent.transform.eulerAngles = new Vector3(180f, 0f, 0f);
			}
		}
		_EffectAllOff();

		return true;
	}

	/// <summary>
	/// Returns -1 when no skill is bound.
	/// </summary>
	public int _skillKey
	{
		get { return _skillData != null ? _skillData._key : -1; }
	}

	/// <summary>
	/// Does nothing while locked. Otherwise it charges the global cooldown, records a used-skill
	/// entry with 0 passed as its cool time, and sends PlayAction to the button without requiring a
	/// receiver.
	/// </summary>
	public void SetUseSkill()
	{
		if(_isSkillLock)
		{
			return;
		}

		fcSingleton<fcUIManager>.Instance._BattleUISkillManager.ChargeCoolTime();
		_heroCharacter.AddUsedSkillInfo(_heroCharacter, _skillIndex, _skillData._key, 0f);

		_skillButton.SendMessage("PlayAction", false, SendMessageOptions.DontRequireReceiver);
	}

	public void SetTargetCamera()
	{
	}

	/// <summary>
	/// Needs a living hero. When isUseSkill is false it shows an error text instead of asking
	/// fcSkill to use the skill.
	/// </summary>
	private void _UseSkill(bool isAutoCast = false)
	{
		if (_heroCharacter == null)
			return;

		if (_heroCharacter.isLive == false)
			return;

		// 스킬이 사용중에는 Skip 한다.
		if (_heroCharacter.isUseSkill == false)
		{
			StartCoroutine(CantRetreatMessage());
			return;
		}
		
		fcSingleton<fcSkill>.Instance.SelectUseSkill(_heroCharacter.battleId, _skillData._key);
	}

	/// <summary>
	/// If the player status UI doesn't exist yet, it is loaded, hidden with alpha 0, and given one
	/// frame before use. The text sits a quarter of the icon's height below the icon's center.
	/// </summary>
	IEnumerator CantRetreatMessage()
	{
		if (fcUI_PlayerStatus.instance == null)
		{
			fcSingleton<fcUIManager>.Instance.LoadUI("UX_Global_Top", fcE_Canvas_SortOrder.TopUI, true, false);
			fcUI_PlayerStatus.instance.canvasGroupMain.alpha = 0.0f;
			yield return null;
		}

		Vector3 textpos = _imgSkillIcon.transform.position;
		textpos.y -= (_imgSkillIcon.GetComponent<RectTransform>().sizeDelta.y / 4.0f);
		fcUI_PlayerStatus.instance.ShowSimpleTextAnimation(fcSingleton<fcGameText>.Instance.GetText("UI_SkillButton_Err2"), 25, textpos, TextAnchor.MiddleCenter);
	}

	/// <summary>
	/// With the default 1 second, holding the button longer reassigns the tooltip skill on every
	/// frame until release.
	/// </summary>
	private void _UpdateSkillToolTip()
	{
		if (_skillButton != null)
		{
			if (_skillButton._isPressed)
			{
				_pressedTime += Time.deltaTime;
			}
			else
			{
				_pressedTime = 0f;
			}
			if (_pressedTime > _showToolTipPressedTime)
			{
				fcSingleton<fcUIManager>.Instance._BattleUISkillManager._ToolTipSkillData = _skillData;
			}
		}
	}

	private void _UpdateSkillReserveEffect()
	{
		if (_heroCharacter == null)
			return;

		if (_goEffectParent != null)
		{
			// The effect parent shows only while the hero is alive, the battle is not finished and
			// the cutscene manager reports isStop. Without a parent, the background is tinted with
			// the reserve color while the reserve effect is active.
			_goEffectParent.SetActive(_heroCharacter.isLive && !fcBattleUIManager.instance.IsBattleFinish && fcSingleton<fcCutsceneManager>.Instance.isStop);
		}
		else if (_imgBackground != null)
		{
			if (_heroCharacter.isLive == true && _reserveEffect != null && _reserveEffect.isActiveAndEnabled == true)
				_imgBackground.color = _reserveColor;
			else
				_imgBackground.color = _defaultColor;
		}
	}

	/// <summary>
	/// Destroys all four effects through the effect manager and clears their references.
	/// </summary>
	protected override void _OnDestroy()
	{
		base._OnDestroy();
		_DestroyEffect(ref _reserveEffect);
		_DestroyEffect(ref _skillAttEffect);
		_DestroyEffect(ref _skillBreakEffect);
		_DestroyEffect(ref _useLoopEffect);
	}
}

/*
 * Shows a popup with one hero skill's icon, name, description, range, cooldown and level, and lets
 * the player level the skill up or step a preview level up and down. The caller opens it through
 * _OpenUI with a SkillInfo, which stores the skill, hero, jewel and read-only flag and then calls
 * UpdateInfo to build every field from player and data-table state. The level-up button sends a
 * gold-checked request to the network handler, while SetSkillLevelUp plays the animation, effect
 * and sound and refreshes the view. _currentSetLevel is shared between UpdateInfo, which resets it
 * from the real level, and the arrow handlers, which step it inside the range that
 * _SkillLevelCheck allows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_SkillInfoPopup : fcUI_PopupBase
{
	#region Define
	/// <summary>
	/// Parameter bundle that _OpenUI reads field by field, so the object passed to open this popup
	/// is expected to be a SkillInfo.
	/// </summary>
	public class SkillInfo
	{
		public fcDataInfoSkill _skill_data;
		public fcJewelInfo _jewel_Info;
		public int _hero_key;
		public int _open_grade;
		/// <summary>
		/// When true the popup is read-only: the level-up button stays hidden and the description
		/// always shows the hero-level-up hint.
		/// </summary>
		public bool _isJustShow;
	}
	#endregion Define

	#region Member Variable
#pragma warning disable 0649
	[SerializeField] fcUI_SkillInfoStatusScrollRect _skillStatusScrollRect;
	[SerializeField] Text			_txtLevel;
	[SerializeField]	GameObject	_goLevelUpIcon;
	[SerializeField] Image			_imgIcon;
	[SerializeField] Text			_txtName;
	[SerializeField] Text			_txtDescription;
	[SerializeField] fcUIButton		_btnLevelUp;
	[SerializeField] Text			_txtLevelUp;
	[SerializeField] Text			_txtLevelUpCost;
	[SerializeField]
	fcUIButton						_btnCover;
	[SerializeField] fcUIButton		_btnClose;
	[SerializeField] Text			_txtLevelUpDescription;
	[SerializeField] Image			_imgCoolTimeIcon;
	[SerializeField] Text			_txtCoolTimeValue;
	[SerializeField] fcUI_HeroInfo_Skill _skillTab = null;
	[SerializeField] Text 			_skillRange;
	[SerializeField] fcUIButton		_skillPreview_Right;
	[SerializeField] fcUIButton		_skillPreview_Left;
#pragma warning restore 0649

	/// <summary>
	/// Skill currently shown; when null, UpdateInfo clears the view instead of filling it.
	/// </summary>
	fcDataInfoSkill	_skillData;
	int				_heroKey;
	fcJewelInfo			_jewel_Info;
	/// <summary>
	/// Non-null only while _UpdateSkillLevelUpAnimation runs, which stops SetSkillLevelUp from
	/// starting a second coroutine over the same list.
	/// </summary>
	Coroutine		_ctCheckLevelUpAnimation = null;

	/// <summary>
	/// Created on the first level-up and reused by later ones; OnDisable destroys it.
	/// </summary>
	fcEffectObject	_effectSkillLevelUp = null;

	// 스킬 오픈 그레이드
	private int _openSkillGrade;
	private bool _isJustShow = false;

	/// <summary>
	/// Spawned level-up animations, drained front to back by the coroutine and destroyed on
	/// disable.
	/// </summary>
	private List<Animator> _lstLevelUpAnimation = new List<Animator>();

	[SerializeField]	string	_soundNameSkillLevelUp = string.Empty;

	#endregion Member Variable
	/// <summary>
	/// Level shown in the label and the status list, which the preview arrows move without changing
	/// the stored skill level.
	/// </summary>
	private int _currentSetLevel = 0;

	#region Info

	public override fcE_UI_Type	p_ui_type					{ get { return fcE_UI_Type.Popup_Hero_List_Preview_Skill; } }

	#endregion Info
	#region Unity Methods

	protected override void	OnAwake()
	{
		// Listeners are wired once here, and the popup is closed at the end of setup so it only
		// becomes visible through _OpenUI.
		if(_btnLevelUp)						_btnLevelUp.onClick.AddListener(_OnHandle_SkillLevelUp);
		if(_txtLevelUp)						_txtLevelUp.text = fcSingleton<fcGameText>.Instance.GetText("UI_LevelUp");
		if(_txtLevelUpDescription)			_txtLevelUpDescription.gameObject.SetActive(false);
		if(_btnCover)						_btnCover.onClick.AddListener(_CloseWindow);
		if(_btnClose)						_btnClose.onClick.AddListener(_CloseWindow);
		if(_btnLevelUp)						_btnLevelUp.gameObject.SetActive(false);
		_skillPreview_Right.onClick.AddListener(UpdateInfoLevelUpPreview);
		_skillPreview_Left.onClick.AddListener(UpdateInfoLevelDownPreview);
		// CloseWindow
		_CloseWindow();
	}
	//--------------------------------------------------------------------------------------------------------------------------
	private void		OnDisable()
	{
		// Destroys any level-up animations still playing, so a reopened popup doesn't show
		// leftovers from an earlier level-up.
		foreach(Animator animator in _lstLevelUpAnimation)
		{
			Destroy(animator.gameObject);
		}
		_lstLevelUpAnimation.Clear();

		if(_effectSkillLevelUp)
		{
			fcSingleton<fcEffectManager>.Instance.DestroyEffect(_effectSkillLevelUp);
			_effectSkillLevelUp = null;
		}


	}
	//--------------------------------------------------------------------------------------------------------------------------
	protected override void	_OpenUI(object param)
	{
		// The base class gets null; the parameter is unpacked here instead.
		base._OpenUI(null);
		SkillInfo skillInfo = param as SkillInfo;		
		fcDataInfoSkill skillData		= skillInfo._skill_data;
		int				heroKey			= skillInfo._hero_key;
		int				openSkillGrade	= skillInfo._open_grade;

		_jewel_Info = skillInfo._jewel_Info;

		_isJustShow = skillInfo._isJustShow;

		_openSkillGrade	= openSkillGrade;

		// Stores the skill and hero key, then rebuilds the whole view.
		_SetData(skillData, heroKey);
	}
	#endregion Unity Methods

	//--------------------------------------------------------------------------------------------------------------------------
	private void	_SetData(fcDataInfoSkill skillData, int heroKey)
	{
		_skillData		= skillData;
		_heroKey		= heroKey;
		// Update
		UpdateInfo();
	}
	//--------------------------------------------------------------------------------------------------------------------------
	//레벨업--------------------------------------------------------------------------------------------------------------------------
	public void SetSkillLevelUp()
	{
		// 스킬 레벨 업 효과 
		GameObject gameObject = null;
		// Spawns the level-up animation under the level label; each call adds one more entry to
		// the queue.
		fcUIUtil.CreateUIInstanceObject(out gameObject, fcResourceManager.LoadPrefab("UIH_SkillLevelupAni", fcE_Preload_Type.None), _txtLevel.gameObject);
		if(gameObject)
		{
			Animator animator = gameObject.GetComponent<Animator>();
			if(animator)
				_lstLevelUpAnimation.Add(animator);

			// One coroutine handles the whole queue, so it starts only when none is running.
			if(_ctCheckLevelUpAnimation == null)
				_ctCheckLevelUpAnimation = StartCoroutine(_UpdateSkillLevelUpAnimation());
		}

		//이펙트
		if(_effectSkillLevelUp == null)
		{
			// Each particle system under the new effect gets a fcUI_ParticleSystemControl; this
			// happens only when the effect is first created, so it is not added twice.
			_effectSkillLevelUp = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.SkillLevelUp, _imgIcon.gameObject, 1);
			
			ParticleSystem[] particleSystems = _effectSkillLevelUp.GetComponentsInChildren<ParticleSystem>();
			if ( particleSystems != null )
			{
				foreach ( var particleSystem in particleSystems )
				{
					particleSystem.gameObject.AddComponent<fcUI_ParticleSystemControl>();					
				}
			}
		}

		// Asks the top player-info bar to refresh, then replays the effect.
		fcUIManager.SendUIMessage(fcE_UI_Type.Top_PlayerInfo, (int)fcUI_PlayerInfo.fcE_Sub_Type.Refresh);
		_effectSkillLevelUp.Play();

		//싸운드 
		fcSingleton<fcSoundManager>.Instance.PlaySound(_soundNameSkillLevelUp, true, fcE_SOUND_MIXER_GROUP.UI, 1.0f, false);

		// 정보 갱신
		UpdateInfo();
	}
	//--------------------------------------------------------------------------------------------------------------------------
	IEnumerator _UpdateSkillLevelUpAnimation()
	{
		// Only the first animator is checked each frame. It is destroyed once layer 0 reaches the
		// "Done" state, so the queued animations are removed in the order they were spawned.
		while(_lstLevelUpAnimation.Count > 0)
		{
			Animator aniLevelUp = _lstLevelUpAnimation[0];
			if(aniLevelUp.GetCurrentAnimatorStateInfo(0).IsName("Done"))
			{
				Destroy(aniLevelUp.gameObject);
				_lstLevelUpAnimation.Remove(aniLevelUp);
			}
			yield return null;
		}
		// Clearing the handle lets the next SetSkillLevelUp start a new coroutine.
		_ctCheckLevelUpAnimation = null;
	}
	//--------------------------------------------------------------------------------------------------------------------------
	//스킬 상세 설명 
	private void    UpdateInfoLevelUpPreview()
	{
		fcDataInfoHero heroInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(_heroKey, fcE_DATAINFO_TYPE.Hero);
		// Steps the preview one level up. If _SkillLevelCheck rejects the new level, the label and
		// status list keep their old values.
		int setLevel = _currentSetLevel + 1;
		
		if (!_SkillLevelCheck(setLevel))
			return;
		
		_currentSetLevel = setLevel;
		_SetLevelText();
		_skillStatusScrollRect.RefreshSkillStatus(_skillData, _currentSetLevel, heroInfo);
	}
	//--------------------------------------------------------------------------------------------------------------------------	
	//스킬 상세 설명 
	private void    UpdateInfoLevelDownPreview()
	{
		fcDataInfoHero heroInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(_heroKey, fcE_DATAINFO_TYPE.Hero);
		// Steps the preview one level down, with the same range check as the up arrow.
		int setLevel = _currentSetLevel - 1;
		
		if (!_SkillLevelCheck(setLevel))
			return;
		
		_currentSetLevel = setLevel;
		_SetLevelText();
		_skillStatusScrollRect.RefreshSkillStatus(_skillData, _currentSetLevel, heroInfo);
	}
	//--------------------------------------------------------------------------------------------------------------------------	
	private bool _SkillLevelCheck(int skilllevel)
	{
		// The lower bound is fixed at 1; the upper bound comes from the data table, with a
		// separate maximum for special skills.
		int min_skill = 1;
		int max_skill = 1;

		if (_skillData.IsSpecialSkill())
		{
			max_skill = fcSingleton<fcDataManager>.Instance._other_data.p_SpecailSkillLevelMax;
		}
		else
		{
			max_skill = fcSingleton<fcDataManager>.Instance._other_data.p_SkillLevelMax;
		}
				

		// Arrow visibility is set from the level passed in, before the range test. With a maximum
		// of 5, moving from 4 to 5 hides the right arrow, and level 1 hides the left one.
		_skillPreview_Left.gameObject.SetActive(!(skilllevel == min_skill));	
		_skillPreview_Right.gameObject.SetActive(!(skilllevel == max_skill));

		if (skilllevel >= min_skill && skilllevel <= max_skill)
			return true;
		return false;
	}
	//--------------------------------------------------------------------------------------------------------------------------	
	private void    _SetLevelText()
	{
		if (_txtLevel != null)
		{
			// fcGameText works through one shared temp text, so SetText, Replace and reading
			// p_temp_text must run in that order with no other text call in between.
			fcGameText.SetText("UI_SkillLevel");
			fcGameText.Replace("{value}", _currentSetLevel.ToString());
			_txtLevel.text = fcGameText.p_temp_text;
		}		

	}
	//--------------------------------------------------------------------------------------------------------------------------
	public void UpdateInfo()
	{
		// Hero info is null when the player doesn't own the hero, and several later branches check
		// for that.
		HeroInfo heroInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(_heroKey);
		fcDataInfoHero heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(_heroKey, fcE_DATAINFO_TYPE.Hero);

		HeroSkillInfo heroSkillInfo = null;
		if (_skillData != null)
		{
			// heroSkillInfo stays null when the player has no record for this skill; later code
			// then treats the level as 1.
			fcSingleton<fcPlayerInfo>.Instance.dicHeroSkillInfo.TryGetValue(_skillData._key, out heroSkillInfo);

			//	skill icon skill data 참조
			int slotArrayNum = heroData.GetArrayNumSkillKey(_skillData._key);
			bool isEnableSkill = true;

			// The jewel's slot type is passed when a jewel is given; otherwise CostumeType.Count is
			// passed in its place.
			int jewelLevel = fcUIUtil.GetJewelSkillValue(heroData._key, slotArrayNum, _jewel_Info == null? CostumeType.Count : _jewel_Info.JewelData._slot_type);
			if (_jewel_Info != null)
			{
				if(slotArrayNum != -1 && _jewel_Info.p_SkillLevel.Length > slotArrayNum)
					jewelLevel += _jewel_Info.p_SkillLevel[slotArrayNum];
			}

			// Without hero info the skill counts as enabled. A special skill is enabled only by a
			// positive jewel bonus; other skills are enabled by the hero's grade and the skill's
			// one-based slot number.
			if (heroInfo != null)
			{
				if (_skillData.IsSpecialSkill())
				{
					isEnableSkill = jewelLevel > 0;
				}
				else
				{
					isEnableSkill = fcUIUtil.IsEnableSkillPerGrade((HERO_GRADE_TYPE)heroInfo.grade, heroData.GetArrayNumSkillKey(_skillData._key) + 1);
				}
			}

			// 레벨 표기 
			int skillLevel;

			// A special skill has no base level of its own, so its shown level comes only from
			// jewels.
			if (_skillData.IsSpecialSkill())
				skillLevel = 0;
			else if (heroSkillInfo != null)
				skillLevel = heroSkillInfo.skill_level;
			else
				skillLevel = 1;

			// Example: stored level 3 plus jewel bonus 2 on an owned hero gives 5. An unowned hero
			// always shows 1.
			int totalSkillLevel = skillLevel + 
				(heroInfo == null ? 0 : jewelLevel);

			if (heroInfo == null)
				totalSkillLevel = 1;

			// The label is never below 1. An owned special skill with no jewel gives a total of 0,
			// so the label shows 1 while the status list further down still receives 0.
			_currentSetLevel = Mathf.Max(1, totalSkillLevel);
			
			// Called here only to set the arrows for the starting level; the result is ignored.
			_SkillLevelCheck(_currentSetLevel);
			_SetLevelText();

			// 아이콘 	
			if (_imgIcon)
			{
				_imgIcon.gameObject.SetActive(true);
				_imgIcon.sprite = fcResourceManager.Load<Sprite>(_skillData._skill_icon, fcE_Preload_Type.None);
			}

			// 이름 
			if (_txtName)
				_txtName.text = _skillData._skill_name;
			// 설명 
			if (_txtDescription)
				_txtDescription.text = _skillData._skill_desc;

			// 레벨업 
			fcDataInfoSkillLevelUpCost skillLevelUpCost = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkillLevelUpCost>(heroSkillInfo != null ? heroSkillInfo.skill_level : 1, fcE_DATAINFO_TYPE.SkillLevelUpCost);
			// The cost is looked up by the stored skill level, not by the total that includes
			// jewels.
			bool isLevelUp		= fcUIUtil.IsPossibleHeroSkillLevelUp(_skillData._key, _heroKey, false);


			if (_btnLevelUp)
			{
				if (_isJustShow)
				{
					fcUIUtil.SetActive(_btnLevelUp, false);
				}
				else
				{
					// The button needs both the level-up check and the enabled state. Its cost
					// text is red when CheckGold reports too little gold.
					fcUIUtil.SetActive(_btnLevelUp, isLevelUp && isEnableSkill);
					if (isLevelUp)
					{
						if (skillLevelUpCost != null)
						{
							// 가격표기
							if (_txtLevelUpCost)
							{
								_txtLevelUpCost.color = fcPaymentConfirm.CheckGold(skillLevelUpCost._levelUpGold) ? Color.white : Color.red;
								_txtLevelUpCost.text = fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Big, skillLevelUpCost._levelUpGold);
							}
						}
					}
				}
			}
			if (_txtLevelUpDescription)
			{
				if (_isJustShow)
				{
					// 영웅 레벨업이 필요합니다. 
					fcUIUtil.SetActive(_txtLevelUpDescription, true);
					_txtLevelUpDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_SkillPopup_NeedHeroLevelUp");
				}
				else
				{
					// Outside read-only mode, the hint shows only for an owned hero that can't
					// level the skill or doesn't have it enabled.
					fcUIUtil.SetActive(_txtLevelUpDescription, (heroInfo != null && (isLevelUp == false || isEnableSkill == false)));
					if (_txtLevelUpDescription.gameObject.activeInHierarchy)
					{
						if (!isEnableSkill)
						{
							// The key starts from a ternary and is then replaced for Active,
							// Passive, ActivePassive and GaugePassive; any other type keeps the
							// ternary's value.
							string	gameText_Idx = _skillData._skill_type == fcE_SKILL_TYPE.Active ? "UI_SkillPopup_NeedHeroUpgrade" : "UI_SkillPopup_NeedHeroUpgrade2";

							if (_skillData._skill_type == fcE_SKILL_TYPE.Active)				gameText_Idx = "UI_SkillPopup_NeedHeroUpgrade1";
							else if (_skillData._skill_type == fcE_SKILL_TYPE.Passive)			gameText_Idx = "UI_SkillPopup_NeedHeroUpgrade2";
							else if (_skillData._skill_type == fcE_SKILL_TYPE.ActivePassive ||
									  _skillData._skill_type == fcE_SKILL_TYPE.GaugePassive)	gameText_Idx = "UI_SkillPopup_NeedHeroUpgrade3";

							// 영웅 그레이드가 부족합니다. 
							_txtLevelUpDescription.text = gameText_Idx == string.Empty ? string.Empty : fcSingleton<fcGameText>.Instance.GetText(gameText_Idx);
						}
						else
						{
							// 영웅 레벨업이 필요합니다.
							_txtLevelUpDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_SkillPopup_NeedHeroLevelUp");
						}
					}
				}
			}

			if (_skillRange)
			{
				// 13캐릭터의 경우 스킬범위가 없기 때문에 pass
				if (_skillData._skill_range <= 0.1f)
				{
					_skillRange.text = fcSingleton<fcGameText>.Instance.GetText("UI_SkillPopup_SkillRange_Me");
				}
				else
				{
					string gametext = fcSingleton<fcGameText>.Instance.GetText("UI_SkillPopup_SkillRange");
					gametext = gametext.Replace("{Value}", _skillData._skill_range.ToString());
					_skillRange.text = gametext;
				}
			}

			// The level-up marker uses the same condition as the level-up button, except that
			// read-only mode doesn't hide it.
			if (_goLevelUpIcon)			_goLevelUpIcon.SetActive(isLevelUp && isEnableSkill);
			// 스킬 상세 정보 
			if (null != _skillStatusScrollRect)
			{
				_skillStatusScrollRect.gameObject.SetActive(true);
				// The status list starts at the unclamped total, while later arrow presses send it
				// _currentSetLevel.
				_skillStatusScrollRect.RefreshSkillStatus(_skillData, totalSkillLevel, heroData);
			}

			// Active, ActivePassive and GaugePassive skills show their cooldown number, Passive
			// skills show the passive label, and any other type hides both cooldown widgets.
			if (_skillData._skill_type == fcE_SKILL_TYPE.Active)
			{
				fcUIUtil.SetActive(_imgCoolTimeIcon, true);
				fcUIUtil.SetActive(_txtCoolTimeValue, true);
				if (_txtCoolTimeValue)
				{
					fcGameText.SetText("UI_SkillPopup_CoolTimeValue");
					fcGameText.Replace("{value}", _skillData._cool_time.ToString());
					_txtCoolTimeValue.text = fcGameText.p_temp_text;
				}
			}
			else if (_skillData._skill_type == fcE_SKILL_TYPE.Passive)
			{
				fcUIUtil.SetActive(_imgCoolTimeIcon, true);
				fcUIUtil.SetActive(_txtCoolTimeValue, true);
				fcGameText.SetText("UI_SkillPopup_Passive");
				_txtCoolTimeValue.text = fcGameText.p_temp_text;
			}
			else if (_skillData._skill_type == fcE_SKILL_TYPE.ActivePassive || _skillData._skill_type == fcE_SKILL_TYPE.GaugePassive)
			{
				fcUIUtil.SetActive(_imgCoolTimeIcon, true);
				fcUIUtil.SetActive(_txtCoolTimeValue, true);
				if (_txtCoolTimeValue)
				{
					fcGameText.SetText("UI_SkillPopup_CoolTimeValue");
					fcGameText.Replace("{value}", _skillData._cool_time.ToString());
					_txtCoolTimeValue.text = fcGameText.p_temp_text;
				}
			}
			else
			{
				fcUIUtil.SetActive(_imgCoolTimeIcon, false);
				fcUIUtil.SetActive(_txtCoolTimeValue, false);
			}
		}
		else
		{
			// With no skill data every field is blanked and the level label reads Lv.1.
			if (_txtLevel)
				_txtLevel.text = "Lv.1";
			// 이름 
			if (_txtName)
				_txtName.text = string.Empty;
			// 설명 
			if (_txtDescription)
				_txtDescription.text = string.Empty;

			if (_skillRange)
				_skillRange.text = string.Empty;

			fcUIUtil.SetActive(_imgIcon, false);
			fcUIUtil.SetActive(_btnLevelUp, false);
			fcUIUtil.SetActive(_txtLevelUpDescription, false);
			fcUIUtil.SetActive(_goLevelUpIcon, false);
			fcUIUtil.SetActive(_skillStatusScrollRect, false);
			fcUIUtil.SetActive(_imgCoolTimeIcon, false);
			fcUIUtil.SetActive(_txtCoolTimeValue, false);
		}

		if (_skillTab != null)
		{
			// Hero info is fetched again because the variables above are scoped to the skill
			// branch. The tab gets the jewel serial, or 0 when there is no jewel, and highlights
			// the current skill.
			HeroInfo heroInfo2 = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(_heroKey);
			fcDataInfoHero heroData2 = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(_heroKey, fcE_DATAINFO_TYPE.Hero);
			_skillTab.SetHeroInfo(heroInfo2, heroData2, true, _isJustShow, _jewel_Info == null? 0 : _jewel_Info.p_Jewel_serial_no);
			// 버튼 선택 표시.
			_skillTab.SelectSkill(_skillData);
		}
	}
	//--------------------------------------------------------------------------------------------------------------------------
	public void	_OnHandle_SkillLevelUp()
	{
		HeroInfo heroInfo = null;
		HeroSkillInfo skillInfo = null;
		fcDataInfoSkillLevelUpCost skillLevelUpCost = null;
		// Returns early when there is no skill, the hero isn't owned, no cost row exists, or
		// CheckGold fails; in that case no request is sent.
		if (_skillData == null)		return;
		heroInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(_heroKey);
		if (heroInfo == null)		return;
		if (fcSingleton<fcPlayerInfo>.Instance.dicHeroSkillInfo.TryGetValue(_skillData._key, out skillInfo))
		{
			// The cost row is keyed by the stored skill level, or by 1 when the player has no
			// record for the skill, matching the level sent in the request below.
			skillLevelUpCost = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkillLevelUpCost>(skillInfo.skill_level, fcE_DATAINFO_TYPE.SkillLevelUpCost);
		}
		else
			skillLevelUpCost = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkillLevelUpCost>(1, fcE_DATAINFO_TYPE.SkillLevelUpCost);
		if (skillLevelUpCost == null)				return;
		// CheckGold receives true and _OnHandle_JumpGoldPurchse as the callback for the
		// gold-purchase path.
		if (!(fcPaymentConfirm.CheckGold(skillLevelUpCost._levelUpGold, true, _OnHandle_JumpGoldPurchse)))			return;

		// The preview popup is set to refresh on close before the request goes out; the effect and refresh in
		// SetSkillLevelUp run later, not here.
		fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_List_Preview, (int)fcUI_HeroPreviewManager.fcE_Sub_Type.IsUpdateWhileCloseThisPopup, true);
		// The request carries the hero number, skill key, gold cost and current stored level (1
		// when there is no record).
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Hero.LevelUpSkillReq(
			heroInfo.hero_no, 
			_skillData._key, 
			skillLevelUpCost._levelUpGold, 
			skillInfo  != null? skillInfo.skill_level : (byte)1 );
	}
	//--------------------------------------------------------------------------------------------------------------------------
	private void	_OnHandle_JumpGoldPurchse()					{	_CloseWindow();	}
}

/*
 * Animates a hero's post-battle experience bars, one for hero level and one for card level, from
 * the exp recorded at battle start up to the hero's current exp. SetData stores the character and
 * its HeroInfo. _Initialize then reads start level, start exp and level boundaries from the battle
 * result and level tables into _levelUpExpData, and starts UpdateExpBar_Co. Each frame the
 * coroutine advances both timers. UpdateExp passes the timer-scaled gain through SetExpEffect,
 * which raises the level and fires each level-up effect once, into SetExpData, which sets the
 * fill, and the bar follows the character's screen position.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class fcBattleUI_HeroLevelUpBar : fcMono
{
	/// <summary>
	/// Progress state for one bar; _levelUpExpData holds one per LevelType, indexed by its int
	/// value.
	/// </summary>
	public struct LevelExpData
	{
		#region members: 
		/// <summary>
		/// Level shown for this bar; for HeroLevel, SetExpEffect raises it as the animated exp
		/// crosses level boundaries.
		/// </summary>
		public int _Level;
		public int _startExp;
		/// <summary>
		/// Exp already inside the start level at battle start, that is start exp minus the previous
		/// level's accumulated exp.
		/// </summary>
		public int _curExp;
		/// <summary>
		/// _prevAccExp and _accExp are the accumulated-exp table values for the level before the
		/// start level and for the start level; their difference is the span the fill is measured
		/// against.
		/// </summary>
		public int _prevAccExp;
		public int _accExp;
		public int _maxLevel;

		/// <summary>
		/// Keeps each bar's level-up effect to a single run per SetData.
		/// </summary>
		public bool _isShowLevelUpEffect;

		/// <summary>
		/// Timer whose ActionTimeRate scales the gained exp, so the bar grows over time instead of
		/// jumping.
		/// </summary>
		public fcBattleUI_ActionTime _actionTimeExpUp;
		#endregion //members
	}
	#region enum:
	public enum LevelType
	{
		HeroLevel,
		CardLevel,
		Count,
	};
	#endregion //enum

	[SerializeField]
	GameObject					_goCardExp;
	[SerializeField]
	Image						_imgExpBarFill;
	[SerializeField]
	Image						_imgCardExpBarFill;
	[SerializeField]
	Text						_txtLevel;
	[SerializeField]
	fcUI_ClickAction_Bounce		_levelUpAction;

	Sprite						_sprExpBar;
	Sprite						_sprExpBarMax;

	#region member:
	fcCharacter					_character;
	HeroInfo					_heroInfo;

	/// <summary>
	/// Two entries, hero then card, because Count follows them in LevelType.
	/// </summary>
	LevelExpData[]				_levelUpExpData					= new LevelExpData[(int)LevelType.Count];

	Coroutine					_coUpdateExpBar;
	HERO_RARITY_TYPE			_heroRarity						= HERO_RARITY_TYPE.Common;
	/// <summary>
	/// Guards PlayAddCardStatusAnimation so it starts once, on the first frame the card bar reaches
	/// full.
	/// </summary>
	bool						_isOverCardLevelUpAnimation		= false;
	/// <summary>
	/// Guards the player-exp effect so it is added at most once per SetData.
	/// </summary>
	bool						_isLevelUpHero					= false;
	#endregion //member

	void Awake()
	{
		{
			// Normal and full-bar sprites; SetExpData swaps between them for the hero bar only.
			_sprExpBar				= fcResourceManager.Load<Sprite>(AssetName.Ui_Battle.TEXTURE_NAME_EXP_BAR, fcE_Preload_Type.None);
			_sprExpBarMax			= fcResourceManager.Load<Sprite>(AssetName.Ui_Battle.TEXTURE_NAME_EXP_BAR_MAX, fcE_Preload_Type.None);
		}
	}
	IEnumerator UpdateExpBar_Co()
	{
		// Runs until SetData stops it; the timers advance before UpdateExp reads their rate in the
		// same pass.
		while(true)
		{
			{
				for(int i = 0; i < _levelUpExpData.Length; ++i)
				{
					if(_levelUpExpData[i]._actionTimeExpUp != null)
					{
						_levelUpExpData[i]._actionTimeExpUp.Update();
					}
				}
				{
					UpdateExp();

					UpdatePosition();
				}
			}
			yield return new WaitForEndOfFrame();
		}
	}
	public void SetData(fcCharacter character)
	{
		// Stops a running animation so two coroutines never drive the same bars after the
		// character changes.
		if(_coUpdateExpBar != null)
		{
			StopCoroutine(_coUpdateExpBar);
		}
		{
			_character				= character;

			_heroInfo				= fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(_character.characterInfo.p_Hero_no);

			_isLevelUpHero			= false;
		}
		{
			_Initialize();
		}
	}
	void _Initialize()
	{
		// Without either one, nothing is set and no coroutine starts, so the bars keep their
		// previous state.
		if((_character == null) || (_heroInfo == null))
		{
			return;
		}
		{
			_heroRarity	= _character.characterData._heroRarity;
			{
				for(int i = 0; i < _levelUpExpData.Length; ++i)
				{
					LevelType levelType			= (LevelType)i;

					int levelAccExp				= 0;
					int prevexp					= 0;

					int curExp					= (levelType == LevelType.HeroLevel) ? _heroInfo.exp : _heroInfo.card_exp;
					{
						_levelUpExpData[i]._Level			= GetBattleStartLevel(levelType, _character.characterInfo.p_Hero_no);
						_levelUpExpData[i]._startExp		= GetBattleStartExp(levelType, _character.characterInfo.p_Hero_no);
						_levelUpExpData[i]._maxLevel		= GetLevelMax(levelType, _heroRarity);
					}
					if(_levelUpExpData[i]._Level	<= _levelUpExpData[i]._maxLevel)
					{
						// levelAccExp is the accumulated exp total for the start level. A result of
						// 0 means no table row, so the per-level fields keep their old values.
						GetLevelUpdata(levelType, _heroRarity, _levelUpExpData[i]._Level, out levelAccExp);
						if (levelAccExp > 0)
						{
							GetLevelUpdata(levelType, _heroRarity, _levelUpExpData[i]._Level-1, out prevexp);
							
							int gainedExp = curExp - _levelUpExpData[i]._startExp;
							
							// Since gainedExp is curExp - _startExp, this reduces to _startExp -
							// prevexp: a start exp of 150 with a previous-level total of 100 gives
							// 50 exp into the level.
							_levelUpExpData[i]._curExp = curExp - gainedExp - prevexp;
							
							_levelUpExpData[i]._prevAccExp = prevexp;
							_levelUpExpData[i]._accExp = levelAccExp;
						}
					}
					// Only the hero level (index 0) has a text label; it starts white and turns
					// yellow on a rise.
					if(i == 0)
					{
						_txtLevel.text = _levelUpExpData[i]._Level.ToString();
						_txtLevel.color = Color.white;
					}
					_levelUpExpData[i]._isShowLevelUpEffect = false;
					// Timers are created once and reset on each initialize, so a new SetData
					// replays the animation from the beginning.
					if(_levelUpExpData[i]._actionTimeExpUp == null)
					{
						_levelUpExpData[i]._actionTimeExpUp	= new fcBattleUI_ActionTime(1f);
					}
					_levelUpExpData[i]._actionTimeExpUp.Reset();
				}
			}
		}
		{
			// Card exp is shown again here because SetExpEffect hides it once the card level
			// rises.
			_goCardExp.SetActive(true);
			
			UpdateExp();
			
			_isOverCardLevelUpAnimation = false;
		}
		{
			// Fills start empty; the coroutine sets them from its first frame.
			if(_imgExpBarFill)
				_imgExpBarFill.fillAmount = 0;
			if(_imgCardExpBarFill)
				_imgCardExpBarFill.fillAmount = 0;
			
			_coUpdateExpBar = StartCoroutine(UpdateExpBar_Co());
		}
	}
	void UpdateExp()
	{
		{
			// Passes the exp gained since battle start; SetExpEffect returns exp within the start
			// level, which SetExpData turns into a fill.
			float heroexp = SetExpEffect(LevelType.HeroLevel, _heroRarity, _heroInfo.exp - _levelUpExpData[(int)LevelType.HeroLevel]._startExp);
			SetExpData(LevelType.HeroLevel, _heroRarity, _imgExpBarFill, heroexp);
		}
		{
			float cardexp = SetExpEffect(LevelType.CardLevel, _heroRarity, _heroInfo.card_exp - _levelUpExpData[(int)LevelType.CardLevel]._startExp);
			SetExpData(LevelType.CardLevel, _heroRarity, _imgCardExpBarFill, cardexp);
		}
	}
	float SetExpEffect(LevelType levelType, HERO_RARITY_TYPE heroRarity, int addExp)
	{
		// Gain scaled by the timer's rate; the float is truncated to int for the level lookups.
		float visualexp = addExp * _levelUpExpData[(int)levelType]._actionTimeExpUp.ActionTimeRate;
		
		int curLevel = 1;
		// Level comes from start exp plus the animated gain; when the start level is past the max,
		// the stored level is kept.
		if(_levelUpExpData[(int)levelType]._Level <= _levelUpExpData[(int)levelType]._maxLevel)
		{
			if(levelType == LevelType.HeroLevel)
			{
				curLevel = GetHeroLevel(_heroRarity, _levelUpExpData[(int)levelType]._startExp + (int)visualexp);
			}
			else
			{
				curLevel = GetCardLevel(_heroRarity, _levelUpExpData[(int)levelType]._startExp + (int)visualexp);
			}
		}
		else
			curLevel = _levelUpExpData[(int)levelType]._Level;

		if(levelType == LevelType.HeroLevel)
		{
			// Hero level is capped at the grade's limit, so a grade-limited hero shows no rise
			// beyond it.
			int heroLimitLevel = fcSingleton<fcDataManager>.Instance._other_data.GetHeroLimitLevelByGrade((HERO_GRADE_TYPE)_heroInfo.grade);
			if(curLevel >= heroLimitLevel)
				curLevel = heroLimitLevel;
		}

		// Reached only when the animated exp has moved into a higher level than the one stored.
		if(_levelUpExpData[(int)levelType]._Level < curLevel)
		{
			if(levelType == LevelType.HeroLevel)
			{
				if(_levelUpExpData[(int)levelType]._isShowLevelUpEffect == false)
				{
					// The character effect plays only if the battle result also records a level-up
					// for this hero.
					bool isLevelUp = fcSingleton<fcBattleManager>.Instance.battleResultInfo.IsHeroLevelUp(_character.characterInfo.p_Hero_no);
					
					if(isLevelUp)
						_character.CreateLevelUpEffect();
					
					_levelUpExpData[(int)levelType]._isShowLevelUpEffect = true;
				}

				#region get hero exp
				Vector3 expPos = gameObject.transform.position;
				expPos.z = 0;

				if(_isLevelUpHero == false)
				{
					if(_levelUpExpData[(int)levelType]._Level < curLevel)
					{
						_isLevelUpHero = true;
						
						// The player exp reward for the hero level-up is shown once, at this bar's
						// world position with z flattened to 0.
						int percentHeroExp = fcSingleton<fcDataManager>.Instance._other_data.GetPlayerExpByHeroLevelUp(_heroRarity);
						fcSingleton<fcUIManager>.Instance.AddPlayerExpEffect(percentHeroExp, expPos, 1);
					}
				}
				#endregion get hero exp
				
				// Storing the new level means later frames react only to further increases.
				_levelUpExpData[(int)levelType]._Level = curLevel;
				_txtLevel.text = curLevel.ToString();
				_txtLevel.color = Color.yellow;
				
				_levelUpAction.PlayAction();
			}
			else
			{
				// _Level is not written on this branch, so the flag alone keeps this block to one
				// run; the effect type depends on whether the hero can now be upgraded.
				if(_levelUpExpData[(int)levelType]._isShowLevelUpEffect == false)
				{
					if(fcSingleton<fcBattleManager>.Instance.battleResultInfo.IsHeroCardLevelUp(_character.characterInfo.p_Hero_no))
					{
						bool isAbleUpgrade = fcSingleton<fcPlayerInfo>.Instance.IsAbleHeroUpgrade(_character.characterInfo.p_Hero_no, _character.characterData);
						
						fcE_EFFECT_TYPE effectType = isAbleUpgrade ? fcE_EFFECT_TYPE.HeroAbleUpgradeResult : fcE_EFFECT_TYPE.CardLevelUp;
						fcEffectObject effectObject = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(effectType, gameObject, (int)fcE_EFFECT_EXCEPT_TYPE._NONE_);
						effectObject.transform.localScale = Vector3.one;
					}
					
					_goCardExp.SetActive(false);
					
					_levelUpExpData[(int)levelType]._isShowLevelUpEffect = true;
				}
			}
		}

		// Example: accumulated totals 100 and 300 give a span of 200, _curExp is 50, and a gain of
		// 100 at rate 0.5 adds 50, returning 100, which is a half fill. The span stays that of the
		// start level even after a rise, so SetExpData clamps the fill at 1.
		return visualexp + _levelUpExpData[(int)levelType]._curExp;
	}
	void SetExpData(LevelType levelType, HERO_RARITY_TYPE type, Image expbar, float curExp)
	{
		// Span of the start level; it is zero when _Initialize found no table row.
		int level_exp = _levelUpExpData[(int)levelType]._accExp - _levelUpExpData[(int)levelType]._prevAccExp;
		int _heroMaxLevel = _levelUpExpData[(int)levelType]._maxLevel;
		
		// With no span, a bar at or past max level is shown full and any other bar empty.
		if(level_exp != 0)
			expbar.fillAmount = Mathf.Min(curExp / level_exp, 1.0f);
		else if(_levelUpExpData[(int)levelType]._Level >= _heroMaxLevel)
			expbar.fillAmount = 1.0f;
		else
			expbar.fillAmount = 0;

		if(levelType == LevelType.HeroLevel && level_exp != 0)
		{
			// The hero bar uses the max sprite exactly when full, and only if that sprite loaded.
			Sprite spr = (expbar.fillAmount == 1.0f) ? _sprExpBarMax : _sprExpBar;
			
			if(spr != null && expbar.sprite != spr)
			{
				expbar.sprite = spr;
			}
		}
		else if(levelType == LevelType.CardLevel && (_isOverCardLevelUpAnimation == false) && (expbar.fillAmount >= 1.0f))
		{
			// The first full card bar starts the card-status animation once.
			_isOverCardLevelUpAnimation = true;
			StartCoroutine(PlayAddCardStatusAnimation());
		}
	}
	IEnumerator PlayAddCardStatusAnimation()
	{
		// Half-second delay before the card status gain is shown near this bar.
		yield return new WaitForSeconds(0.5f);
		fcUI_PlayerStatus.instance.ShowHeroAddCardStatusAnimation(_heroInfo, gameObject, 20, new Vector3(20f, 30f, 0f));
	}
	void GetLevelUpdata(LevelType levelType, HERO_RARITY_TYPE rarityType, int level, out int accExp)
	{
		// A result of 0 signals a missing table row; _Initialize relies on that.
		accExp = 0;
		
		if(levelType == LevelType.HeroLevel)
		{
			fcDataInfoHeroLevelUp data = fcSingleton<fcDataManager>.Instance.GetLevelUpData(rarityType, level);
			accExp = (data == null) ? 0 : data._accExp;
		}
		else if(levelType == LevelType.CardLevel)
		{
			fcDataInfoCardLevelUp data = fcSingleton<fcDataManager>.Instance.GetCardLevelUpData(rarityType, level);
			accExp = (data == null) ? 0 : data._accExp;
		}
	}
	int	GetBattleStartLevel(LevelType levelType, ulong hero_no)
	{
		if(levelType == LevelType.HeroLevel)
		{
			return fcSingleton<fcBattleManager>.Instance.battleResultInfo.GetBattleStartHeroLevel(hero_no);
		}
		else if(levelType == LevelType.CardLevel)
		{
			return fcSingleton<fcBattleManager>.Instance.battleResultInfo.GetBattleStartHeroCardLevel(hero_no);
		}
		// Level 1 and exp 0 are the fallbacks for a type other than the two real ones.
		return 1;
	}
	int	GetBattleStartExp(LevelType levelType, ulong hero_no)
	{
		if(levelType == LevelType.HeroLevel)
		{
			return fcSingleton<fcBattleManager>.Instance.battleResultInfo.GetBattleStartHeroExp(hero_no);
		}
		else if(levelType == LevelType.CardLevel)
		{
			return fcSingleton<fcBattleManager>.Instance.battleResultInfo.GetBattleStartHeroCardExp(hero_no);
		}
		return 0;
	}
	int	GetLevelMax(LevelType levelType, HERO_RARITY_TYPE rarityType)
	{
		if(levelType == LevelType.HeroLevel)
		{
			return fcSingleton<fcDataManager>.Instance.GetLevelMax(_heroRarity);
		}
		else if(levelType == LevelType.CardLevel)
		{
			return fcSingleton<fcDataManager>.Instance.GetCardLevelMax(_heroRarity);
		}
		return 0;
	}
	int GetHeroLevel(HERO_RARITY_TYPE heroRarity, int exp)
	{
		// Row covering this exp; null means the exp lies beyond the table.
		fcDataInfoHeroLevelUp levelupData_1 = fcSingleton<fcDataManager>.Instance.GetLevelUpDataExp(heroRarity, exp);
		
		if(levelupData_1 == null)
		{
			// Beyond the table, the max-level row decides: with max level 30, reaching its
			// accumulated exp gives 31, otherwise 30.
			fcDataInfoHeroLevelUp levelupData = fcSingleton<fcDataManager>.Instance.GetLevelUpData(heroRarity, fcSingleton<fcDataManager>.Instance.GetLevelMax(heroRarity));
			if(exp >= levelupData._accExp)
				return levelupData._heroLevel + 1;
			else
				return levelupData._heroLevel;
		}
		
		return levelupData_1._heroLevel;
	}
	int GetCardLevel(HERO_RARITY_TYPE heroRarity, int exp)
	{
		// Same lookup as GetHeroLevel, against the card tables.
		fcDataInfoCardLevelUp levelupData_1 = fcSingleton<fcDataManager>.Instance.GetCardLevelUpDataExp(heroRarity, exp);
		
		if(levelupData_1 == null)
		{
			fcDataInfoCardLevelUp levelupData = fcSingleton<fcDataManager>.Instance.GetCardLevelUpData(heroRarity, fcSingleton<fcDataManager>.Instance.GetCardLevelMax(heroRarity));
			if(exp >= levelupData._accExp)
				return levelupData._cardLevel + 1;
			else
				return levelupData._cardLevel;
		}
		
		return levelupData_1._cardLevel;
	}
	void UpdatePosition()
	{
		// With no main camera there is no projection, so the bar keeps its last position.
		if(Camera.main == null)
		{
			return;
		}
		{
			// A screen-size factor from a 1280x720 reference scales the 50-pixel drop below the
			// character's root.
			float isPortrait			= fcUIUtil.ComputeScreenRate(1280f, 720f);
			
			Vector3 position			= Camera.main.WorldToScreenPoint(_character.p_position_root);
			position.y-= (50 * isPortrait);
			gameObject.transform.localPosition = position;
		}
	}
}

/*
 * Shows one talent stat of a hero class and turns its level buttons into point-change requests.
 * SetData stores the class, stat type, level and available points, works out the hero stat type
 * and description text, and then calls UpdateInfo. UpdateInfo reads the talent rows for the
 * current and next level to fill the icon, labels, cost colour, lock cover and button states. The
 * up, down and max handlers never change the stored level themselves: they replay a UI effect and
 * send a SetPoint message with a level delta to the talent popup. What is shown only changes when
 * SetData is called again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class fcUI_TalentPointDragInfo : fcMono
{
    [SerializeField] Text _txtAbilityType;
	[SerializeField] Text _txtAbilityValue;
	[SerializeField] GameObject _goLockCover;		// 잠금당한 TalentInfo에 표시될 항목
	[SerializeField] Text _txtLockAbilityType;
	[SerializeField] Text _txtLockDescription;	
	[SerializeField] GameObject _goTalentLevel;		// 달란트 레벨값 관련 항목의 루트객체
	[SerializeField] Text _txtTalentLevel;
	[SerializeField] Image _imgTalentIcon;
	[SerializeField] Image _imgTalentLockIcon;
	[SerializeField] fcUIButton _btnLevelUp;	
	[SerializeField] fcUIButton _btnLevelDown;
	[SerializeField] fcUIButton _btnLevelMax;
	[SerializeField] Text _txtLevelUp;
	[SerializeField] Text _txtTalentPoint;
	[SerializeField] fcUIButton _btnDesc;

	/// <summary>
	/// Created on the first level change, anchored to the talent icon, and reused after that;
	/// OnDisable hides it.
	/// </summary>
	fcEffectObject _levelUpEffect;

	/// <summary>
	/// _talentLevel, _isMaxLevel and _talentPoint are written only by SetData and UpdateInfo, and
	/// the button handlers read them.
	/// </summary>
	int _talentLevel = 0;
	bool _isMaxLevel = false;
	int _talentPoint = 0;


	/// <summary>
	/// The Count values mean SetData has not run yet.
	/// </summary>
	fcE_HERO_CLASS _heroClass = fcE_HERO_CLASS.Count;
	HERO_STAT_TYPE _heroStatType = HERO_STAT_TYPE.Count;

	HERO_TALENT_STAT_TYPE _talent_stat_type = HERO_TALENT_STAT_TYPE.HTST_Count;

	/// <summary>
	/// Tooltip text for the description button; while empty, pressing the button shows nothing.
	/// </summary>
	string desc = string.Empty;

	/// <summary>
	/// Saved in Awake so UpdateInfo can restore the label after turning it red.
	/// </summary>
	Color _talentPointDefaultColor = Color.white;


	void Awake()
	{
		if(_btnLevelUp)
		{
			_btnLevelUp.onClick.AddListener(_OnHandleTalentLevelUp);
		}
		if(_btnLevelDown)
		{
			_btnLevelDown.onClick.AddListener(_OnHandleTalentLevelDown);
		}
		if(_btnLevelMax)
		{
			_btnLevelMax.onClick.AddListener(_OnHandleTalentSetMax);
		}
		if(_txtLevelUp)
        {
            _txtLevelUp.text = fcSingleton<fcGameText>.Instance.GetText("UI_PlayerTalentDragInfo_LevelUp", true);
        }
		if(_txtTalentPoint)
		{
			_talentPointDefaultColor = _txtTalentPoint.color;
		}

		if( _btnDesc )
		{
			// Pressing the description button opens the tooltip, and the click that ends the press
			// closes it.
			_btnDesc.onPressDown.AddListener( _OnHandle_ShowDesc );
			_btnDesc.onClick.AddListener( _OnHandle_CloseTooltip );
		}
	}

	void OnDisable()
	{
		fcUIUtil.SetActive( _levelUpEffect, false );
	}

	// 달란트 레벨업!
	void _OnHandleTalentLevelUp()
	{
		if(_isMaxLevel)
			return;

		// The next level's table row must exist and its cost must not exceed the stored points.
		// For example, at level 3 with 5 points and a level-4 cost of 6, nothing happens.
		int next_talentLevel = _talentLevel + 1;

		fcDataInfoPlayerTalent dataNext = fcSingleton<fcDataManager>.Instance.GetPlayerTalentData( _heroClass, _heroStatType, next_talentLevel );
		if( null == dataNext )
			return;

		// 달란트 포인트가 부족.
		if( dataNext._talentCost > _talentPoint )
			return;

		// The effect is hidden before it is created or shown, so an existing effect is activated
		// again on each press.
		fcUIUtil.SetActive( _levelUpEffect, false );
		if( null == _levelUpEffect )
		{
			_levelUpEffect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect( fcE_EFFECT_TYPE.PlayerTalentPointUp, _imgTalentIcon.gameObject, 1 );
		}
		else
		{
			fcUIUtil.SetActive( _levelUpEffect, true );
		}

        // The last argument is the delta, here +1; the popup receiving the message applies it.
        fcUIManager.SendUIMessage( fcE_UI_Type.Popup_Hero_Lobby_Talent, (int)fcUI_TalentPointPopup.fcE_Sub_Type.SetPoint, _heroClass, (int)_talent_stat_type, 1 );
    }

	// 달란트 레벨-다운!;
	void _OnHandleTalentLevelDown()
	{
		// The only check is that the level stays at 0 or above.
		if( _talentLevel - 1 < 0 )
			return;

		fcUIUtil.SetActive( _levelUpEffect, false );
		if( null == _levelUpEffect )
		{
			_levelUpEffect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect( fcE_EFFECT_TYPE.PlayerTalentPointUp, _imgTalentIcon.gameObject, 1 );
		}
		else
		{
			fcUIUtil.SetActive( _levelUpEffect, true );
		}

		fcUIManager.SendUIMessage( fcE_UI_Type.Popup_Hero_Lobby_Talent, (int)fcUI_TalentPointPopup.fcE_Sub_Type.SetPoint, _heroClass, ( int )_talent_stat_type, -1 );
	}


	void _OnHandleTalentSetMax()
	{
		if (_isMaxLevel)
			return;

		int level_up = 0;
		int cost = 0;
		// The loop counts how many levels the current points can buy, up to the configured
		// maximum. A missing row is skipped, and the first level that needs a higher player level
		// ends the loop. The cost is a running total: with 10 points and next costs 4, 5, 3, the
		// totals are 4, 9 and 12, so level_up ends as 2.
		for (int i = _talentLevel; i < fcSingleton<fcDataManager>.Instance._other_data._player_talentMaxLevel; ++i)
		{
			int next_talentLevel = i + 1;

			fcDataInfoPlayerTalent dataNext = fcSingleton<fcDataManager>.Instance.GetPlayerTalentData(_heroClass, _heroStatType, next_talentLevel);
			if (null == dataNext)
				continue;

			if (dataNext._playerLevel > fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level)
				break;

			cost += dataNext._talentCost;
			if (cost > _talentPoint)
				continue;

			++level_up;
		}

		// If not even one level is affordable, there is no effect and no message.
		if (level_up <= 0)
			return;

		fcUIUtil.SetActive(_levelUpEffect, false);
		if (null == _levelUpEffect)
		{
			_levelUpEffect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.PlayerTalentPointUp, _imgTalentIcon.gameObject, 1);
		}
		else
		{
			fcUIUtil.SetActive(_levelUpEffect, true);
		}

        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Talent, (int)fcUI_TalentPointPopup.fcE_Sub_Type.SetPoint, _heroClass, ( int )_talent_stat_type, level_up);
    }


	/// <summary>
	/// Call this to refresh the panel. The description key is built from the name of the converted
	/// hero stat type.
	/// </summary>
	public void SetData( fcE_HERO_CLASS hero_class, HERO_TALENT_STAT_TYPE statType, int level, int talentPoint)
	{
		_heroClass = hero_class;
		_talent_stat_type = statType;
		_heroStatType = fcUIUtil.ConvertTalentStatTypeToHeroStatType(statType);

		desc = fcSingleton<fcGameText>.Instance.GetText( string.Format("UI_Stat_{0}_Desc", _heroStatType), true );

		_talentLevel = level;
		_talentPoint = talentPoint;
		UpdateInfo();
	}
	

	void UpdateInfo()
	{
		// Either lookup can be null. A null dataNext counts as costing 0 and as not locked.
		fcDataInfoPlayerTalent data = fcSingleton<fcDataManager>.Instance.GetPlayerTalentData(_heroClass, _heroStatType, _talentLevel);
		fcDataInfoPlayerTalent dataNext = fcSingleton<fcDataManager>.Instance.GetPlayerTalentData(_heroClass, _heroStatType, _talentLevel + 1);

		_isMaxLevel = _talentLevel >= fcSingleton<fcDataManager>.Instance._other_data._player_talentMaxLevel;
		// Locked when the next level needs a higher player level than the player has.
		bool lockableState = null != dataNext && dataNext._playerLevel > fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level;

		if (_imgTalentIcon)
		{
            Sprite sprite = null;
			// Uses the next level's icon when there is no row for the current level. If loading
			// fails, the old sprite stays.
			if( data != null )
            {
                sprite = fcResourceManager.Load<Sprite>(data._iconName, fcE_Preload_Type.None, true);
            }
			else if( dataNext != null )
            {
                sprite = fcResourceManager.Load<Sprite>(dataNext._iconName, fcE_Preload_Type.None, true);
            }

            if(sprite)
            {
                _imgTalentIcon.sprite = sprite;
            }
			
		}
		if (_txtAbilityType)
		{
			_txtAbilityType.text = fcSingleton<fcGameText>.Instance.GetText("UI_Stat_" + _heroStatType.ToString(), true);
		}
		
		if (_txtLockAbilityType)
		{
			_txtLockAbilityType.text = fcSingleton<fcGameText>.Instance.GetText("UI_Stat_" + _heroStatType.ToString(), true);
		}

		bool is_TalentPointLack = false;
		if(_txtTalentPoint )
		{
			if(_isMaxLevel)
			{
				_txtTalentPoint.text = fcSingleton<fcGameText>.Instance.GetText("UI_PlayerTalentPopup_TalentPointValueMax", true);
			}
			else
			{
				// Shows the next level's cost, or 0 when there is no next row.
				_txtTalentPoint.text = fcUIUtil.ConvertNumberToString<int>((null != dataNext) ? dataNext._talentCost : 0);

				if( null == dataNext || dataNext._talentCost <= _talentPoint )
				{
					_txtTalentPoint.color = _talentPointDefaultColor;
				}
				else
				{
					_txtTalentPoint.color = Color.red;
				}

				// Shortage is read back from the colour, so it stays false at max level or when
				// there is no point label.
				is_TalentPointLack = _txtTalentPoint.color == Color.red;
			}
		}

		// Locked state: shows the cover and the required player level, hides the level and value,
		// and disables every level button.
		if (lockableState)
		{
			fcUIUtil.SetActive(_goLockCover, true);
			fcUIUtil.SetActive(_imgTalentLockIcon, true);
				
			fcUIUtil.SetActive(_goTalentLevel, false);
			// The level-up button is hidden here and also made non-interactive below; the unlocked
			// branch shows it again.
			fcUIUtil.SetActive(_btnLevelUp, false);
			fcUIUtil.SetActive(_txtAbilityValue, false);

			if(_btnLevelUp)
			{
				_btnLevelUp.interactable = false;
			}
			if(_btnLevelDown)
			{
				_btnLevelDown.interactable = false;
			}
			if(_btnLevelMax)
			{
				_btnLevelMax.interactable = false;
			}
			if(_txtLockDescription)
			{
                // fcGameText fills one shared temp string, so SetText, then Replace, then reading
                // p_temp_text must happen in that order.
                fcGameText.SetText("UI_PlayerTalentDragInfo_NeedPlayerLevel");
                fcGameText.Replace("{value}", dataNext._playerLevel.ToString());
                _txtLockDescription.text = fcGameText.p_temp_text;
            }
        }
        else
        {
			fcUIUtil.SetActive(_goLockCover, false);
			fcUIUtil.SetActive(_imgTalentLockIcon, false);

			fcUIUtil.SetActive(_goTalentLevel, true);
			fcUIUtil.SetActive(_btnLevelUp, true);
			fcUIUtil.SetActive(_txtAbilityValue, true);

			// Up and max need the talent to be below max level and affordable; down needs a level
			// above 0.
			if(_btnLevelUp)
			{
				_btnLevelUp.interactable = !_isMaxLevel && !is_TalentPointLack;
			}
			if(_btnLevelDown)
			{
				_btnLevelDown.interactable = _talentLevel > 0;
			}
			if(_btnLevelMax)
			{
				_btnLevelMax.interactable = !_isMaxLevel && !is_TalentPointLack;
			}
		}

		if(_txtTalentLevel)
		{
			// At max level the max text replaces the "level/max" format.
			if(_isMaxLevel)
			{
				_txtTalentLevel.text = fcSingleton<fcGameText>.Instance.GetText("UI_PlayerTalentPopup_TalentPointValueMax", true);
			}
			else
			{
                fcGameText.SetText("UI_PlayerTalentDragInfo_Level");
                fcGameText.Replace("{value}", _talentLevel.ToString());
                fcGameText.Replace("{max}", fcSingleton<fcDataManager>.Instance._other_data._player_talentMaxLevel.ToString() );
                _txtTalentLevel.text = fcGameText.p_temp_text;
            }
		}
		if(_txtAbilityValue)
		{
			// The value comes from the current level's row and is blank when there is no row.
			if (data != null)
			{
                fcGameText.SetText("UI_PlayerTalentDragInfo_AbilityValue");
                fcGameText.Replace("{value}", data.GetStatValueString());
                _txtAbilityValue.text = fcGameText.p_temp_text;
            }
			else
			{
				_txtAbilityValue.text = string.Empty;
			}
		}
	}

	void _OnHandle_ShowDesc()
	{
		if( desc.Length > 0 )
		{
			fcUI_PlayerTooltip.p_instance.ShowNormalTooltip( _btnDesc.gameObject, desc, Vector3.zero, null );
		}
	}


	void _OnHandle_CloseTooltip()
	{
		// Passes false to CloseTooltip whenever the description button is clicked.
		fcUI_PlayerTooltip.p_instance.CloseTooltip(false);
	}
}

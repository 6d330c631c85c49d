/*
 * Builds one row of a skill-info scroll list for a single abnormal effect at a given skill level.
 * SetData looks up the level-up rows for the current, next and previous level, then
 * CreateStatusInfo turns each applicable stat kind into label, current and next text. Each stat
 * becomes a cloned left or right cell, two per visual row, and the background and line images grow
 * to fit. Call SetSkillInfoScrollRect, SetSkillData and SetSkillChange before SetData, because
 * later steps read the parent scroll rect, _skillData and _skillChange. For Summon and Transform
 * effects, a nested helper lists the replacement hero's skills as toggles and spawns more rows of
 * this same component right after this one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class fcUI_SkillInfoStatusItem : MonoBehaviour 
{
	#region Member Variables

	/// <summary>
	/// The order of members sets the order rows appear in, because CreateStatusInfo walks from
	/// Damage_Abs up to Count. None is never emitted, and Count is only the loop bound, so a new
	/// kind added before Count is picked up automatically.
	/// </summary>
	public enum SkillInfoTextType
	{
		None = 0,
		Damage_Abs,
		Damage_Pct,
		Param_Abs,
		Param_Pct,
		Active_Rate,		//액티브 발동률 
		Tick_Second,
		Time_Second,
		Effect_Scale_Radius,
		Effect_Scale_Width,
		Force_Height,
		Force_Distance,

		Count,
	}

	[SerializeField]
	private Image _imgAbnormalIcon = null;
	[SerializeField]
	private Text _txtAbnormalName = null;
	[SerializeField]
	private Image _imgLine = null;
	[SerializeField]
	private Image _imgBackground = null;

	[SerializeField]
	private GameObject _goStatusSpecial;
	[SerializeField]
	private GameObject _goStatusSpecial_Character;
	[SerializeField]
	private GameObject _goStatusLeft;
	[SerializeField]
	private GameObject _goStatusRight;
	/// <summary>
	/// Holds the single text clone made by _AddStatusInfo_Special; ResetObject destroys it and sets
	/// this back to null.
	/// </summary>
	private GameObject _StatusSpecialObject;
	[SerializeField]
	private Color _innerValueGreen = default(Color);
	[SerializeField]
	private Color _defaultColor = default(Color);
	


	//강화 보여질 리스트
	private List<GameObject> _lstStatusObject = new List<GameObject>();


	
	/// <summary>
	/// Holds Unique only until SetData copies the hero's rarity in.
	/// </summary>
	private HERO_RARITY_TYPE _heroRarity = HERO_RARITY_TYPE.Unique;

	private fcDataInfoAbnormal _abnormalData = null;
	private fcDataInfoSkillLevelUp _abnormalLevelUpData = null;
	private fcDataInfoSkillLevelUp _abnormalLevelUpData_next = null;
	/// <summary>
	/// At level 1 this falls back to the current row. Only Active_Rate reads it, to hide a rate
	/// that did not change from the previous level.
	/// </summary>
	private fcDataInfoSkillLevelUp _abnormalLevelUpData_Prev = null;

	private fcDataInfoSkillText _skillAbnormalTextData = null;
	private fcDataInfoSkillText _skillAbnormalParamText = null;
	private fcDataInfoHero _heroData = null;

	private int _skillLevel = 1;

	private fcDataInfoSkill _skillData = null;
	public fcDataInfoAbnormal p_AbnormalData { get { return _abnormalData; } }

	public fcDataInfoSkill p_SkillData { get { return _skillData; } }

	/// <summary>
	/// Passed on by SetData to the special-character helper: true rebuilds the skill toggles, false
	/// refreshes rows that were already spawned.
	/// </summary>
	private bool _skillChange = false;

	private bool _special_Character = false;
	private SpecialChracterObj _spCharacterObj = null;
	
	private fcUI_SkillInfoStatusScrollRect _parentScrollRect = null;

	/// <summary>
	/// Captured in Awake as the one-row size before any cell resizes the background; each row count
	/// is measured from it.
	/// </summary>
	private float _defaultBackgroundHeight;
	/// <summary>
	/// Despite the name, this is the x size of the line image, multiplied by the number of visual
	/// rows.
	/// </summary>
	private float _defaultLineHeight;

	/// <summary>
	/// Sibling position of this item inside the scroll content; rows spawned for a special
	/// character are inserted at _index+1, _index+2 and so on.
	/// </summary>
	private int _index = 0;
	

	//<summary> 프로퍼티 </summary>
	private RectTransform _rectTransfom;
	public RectTransform rectTransform
	{
		get
		{
			// The cast is done once and cached; it gives null if the object has no RectTransform.
			if (!_rectTransfom)
			{
				_rectTransfom = gameObject.transform as RectTransform;
			}

			return _rectTransfom;
		}
	}

	/// <summary>
	/// Zero means no override; otherwise CreateStatusInfo treats the item as max level only once
	/// _skillLevel reaches this value.
	/// </summary>
	private int _setmaxlevel = 0;

	#endregion Member Variables
	#region Functions

	void Awake()
	{
		fcUIUtil.FindComponent<Image>( gameObject, "StatusIcon", ref _imgAbnormalIcon );
		fcUIUtil.FindComponent<Text>( gameObject, "SkillStatusTitle", ref _txtAbnormalName );
		fcUIUtil.FindComponent<Image>( gameObject, "Line", ref _imgLine );
		fcUIUtil.FindComponent<Image>( gameObject, "BG", ref _imgBackground );
		
		// The left and right cells act only as templates, so they stay hidden and only their
		// clones are activated.
		_goStatusLeft.SetActive(false);
		_goStatusRight.SetActive(false);

		// The default sizes must be read here, before any _AddStatusInfo call has stretched the
		// images.
		if (_imgBackground)
		{
			_defaultBackgroundHeight = _imgBackground.rectTransform.sizeDelta.y;
		}
		
		if (_imgLine)
		{
			_defaultLineHeight = _imgLine.rectTransform.sizeDelta.x;
		}

		// The helper's constructor looks up the grid and the "Skill" toggle template and hides
		// that template.
		_spCharacterObj = new SpecialChracterObj(this, this._goStatusSpecial_Character);
	}	


	public void SetSkillInfoScrollRect(fcUI_SkillInfoStatusScrollRect scrollRect, int index)
	{
		_parentScrollRect = scrollRect;
		_index = index;
	}


	public void UpdateContentObjectSize()
	{
		// The content size is refreshed now and again one frame later through _Delay, so rows
		// created this frame are counted once a frame has passed. StartCoroutine needs this object
		// to be active.
		StartCoroutine(_Delay());
		_parentScrollRect.UpdateContentObjectSize();
	}

	private System.Collections.IEnumerator _Delay()
	{
		yield return null;
		_parentScrollRect.UpdateContentObjectSize();
	}

	public void SetSkillData(fcDataInfoSkill skilldata,  int maxlevel = 0)
	{
		_skillData = skilldata;
		// A maxlevel of 0 keeps the normal max-level rule in CreateStatusInfo.
		_setmaxlevel = maxlevel;
	}

	public void SetSkillChange(bool skillChange)
	{
		_skillChange = skillChange;
		if(_skillChange)
		{
			// Clears the helper's toggles and spawned rows so that the next SetData can rebuild
			// them from scratch.
			_spCharacterObj.Reset();
		}

	}


	public void SetPrevSpecialSkillInfo(fcDataInfoSkill skillData, int skillLevel)
	{
		if(_txtAbnormalName)
		{
			// Shows one descriptive line for an ActivePassive or GaugePassive skill in place of
			// stat rows. Other skill types get only this title.
			_txtAbnormalName.text = fcSingleton<fcGameText>.Instance.GetText("UI_SkillPopup_ActivePassive");
		}
        // No icon is used for this line, so it is hidden.
        _imgAbnormalIcon.gameObject.SetActive(false);
        // The level is clamped to at least 1, and for ActivePassive also to at most the
        // special-skill maximum.
        skillLevel = Mathf.Max(1, skillLevel);

		if(skillData._skill_type == fcE_SKILL_TYPE.ActivePassive)
		{
			if (fcSingleton<fcDataManager>.Instance._other_data.p_SpecailSkillLevelMax < skillLevel)
			{
                skillLevel = fcSingleton<fcDataManager>.Instance._other_data.p_SpecailSkillLevelMax;
			}

			//레벨업 보정 수치 
			float levelUp = fcSingleton<fcDataManager>.Instance._other_data._activePassiveRate_levelup * (skillLevel - 1);
			
			string text = fcSingleton<fcGameText>.Instance.GetText("UI_SkillPopup_ActivePassive_Desc");
			text = text.Replace("{Param}", fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_SkillPopup_SpecialParam_{0}", skillData._skill_passive_type.ToString())));
			// A stored rate of 0 shows 100 and skips the level bonus. Example: rate-per-level 0.5
			// at level 3 gives levelUp 1.0, so a base rate of 10 shows "11.00".
			float value = skillData._skillActivePassiveRate == 0 ? 100 : skillData._skillActivePassiveRate + levelUp;
			text = text.Replace("{Value}", value.ToString("0.00"));
			_AddStatusInfo_Special(text);
		}
		else if(skillData._skill_type == fcE_SKILL_TYPE.GaugePassive)
		{
			string text = fcSingleton<fcGameText>.Instance.GetText("UI_SkillPopup_GaugePassive_Desc");
			text = text.Replace("{Param}", fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_SkillPopup_SpecialParam_{0}", skillData._skill_passive_type.ToString())));
			// GaugePassive shows a plain count with no level scaling.
			text = text.Replace("{Value}", skillData._skillGaugePassiveCount.ToString());
			_AddStatusInfo_Special(text);
		}
	}


	//<summary> 어빌리티 데이터 셋팅 </summary>
	public void SetData(fcDataInfoAbnormal abnormalData, int skillLevel, fcDataInfoHero heroData)
	{
		
		// Each early return below leaves the name, icon and any earlier cells as they were.
		// Callers that need a clean item call ResetObject first, as SpecialChracterObj does.
		_skillLevel = Mathf.Max(1, skillLevel);
		_heroRarity = heroData._heroRarity;

		_abnormalData = abnormalData;
		_heroData = heroData;

		if(_heroData == null)
		{
			return;
		}

		if(abnormalData == null)
		{
			return;
		}

		//레벨업 데이터 세팅 
		List<fcDataInfoSkillLevelUp> lstLevelUpData = null;
		// Without a level-up group for this effect, no rows are drawn at all.
		if( fcSingleton<fcDataManager>.Instance._skill_levelup_list.TryGetValue( abnormalData._skill_levelup_group_key, out lstLevelUpData ) == false )
		{
			return;
		}

		// Needs an exact level match. If there is no row for the current level, the item stays
		// empty.
		_abnormalLevelUpData = lstLevelUpData.Find(item => item._skill_level == _skillLevel);
		if (_abnormalLevelUpData == null)
		{
			return;
		}

		// The next row is null at the last defined level; CreateStatusInfo then points it at the
		// current row so the next-level lookups do not fail.
		_abnormalLevelUpData_next = lstLevelUpData.Find(item => item._skill_level == _skillLevel + 1);
		_abnormalLevelUpData_Prev = lstLevelUpData.Find(item => item._skill_level == (_skillLevel - 1 ));
		// At level 1 there is no previous row, so the current row stands in. This makes
		// Active_Rate see an unchanged rate.
		if(_abnormalLevelUpData_Prev == null && _skillLevel == 1)
		{
			_abnormalLevelUpData_Prev = _abnormalLevelUpData;
		}

		_skillAbnormalTextData = fcSingleton<fcDataManager>.Instance.GetSkillAbnormalText(_abnormalData._abnormal_type);
		// The param text is read only by Param_Pct, when the effect carries a hero stat.
		_skillAbnormalParamText = fcSingleton<fcDataManager>.Instance.GetHeroStatParamText(_abnormalData._hero_stat_param);

		if (_skillAbnormalTextData == null)
		{
			return;
		}

		if (_txtAbnormalName)
		{
			_txtAbnormalName.text = (_skillAbnormalTextData == null ? string.Empty : _skillAbnormalTextData._strSkillTextName);
		}
		
		//어빌리티 데이터 아이콘.
		if (_imgAbnormalIcon)
		{
			fcAbnormalEffectInfo abnormal_effect_info = fcSingleton<fcEffectManager>.Instance.FindAbnormalEffectInfo(_abnormalData._abnormal_type, _abnormalData._effect_index);
			Sprite icon_sprite = null;
			// The icon is hidden when the effect info is missing, its icon path is empty, or the
			// sprite fails to load.
			if(abnormal_effect_info != null && abnormal_effect_info._icon != string.Empty)
			{
				icon_sprite = fcResourceManager.Load<Sprite>(abnormal_effect_info._icon);
			}
			_imgAbnormalIcon.gameObject.SetActive(icon_sprite != null);
			_imgAbnormalIcon.sprite = icon_sprite;
		}


		if (_skillAbnormalTextData != null)
		{
			// The stat rows must exist before _SpecialCharacterSet runs, because it places the
			// character block under them.
			CreateStatusInfo();
		}

		_special_Character = _abnormalData._abnormal_type == fcE_ABNORMAL_TYPE.Summon
			|| _abnormalData._abnormal_type == fcE_ABNORMAL_TYPE.Transform;

		if(_special_Character)
		{
			_SpecialCharacterSet(_skillChange);
		}
		else
		{
			// The block is hidden for every other effect type, so a reused item does not keep an
			// old character list.
			_spCharacterObj._obj.SetActive(false);
		}
	}


	private void _SpecialCharacterSet(bool skillChange)
	{
		// Places the character block below the stat cells and resizes the item to fit both.
		// Example: 3 cells make 2 visual rows, so the block sits 2 block-heights below the left
		// template. count becomes 3, the background becomes the default plus 2 block-heights, and
		// the line becomes three times its default.
		fcDataInfoSkillLevelUp levelUpData = fcSingleton<fcDataManager>.Instance.GetSkillLevelUpDataBySkillLevel(_abnormalData._skill_levelup_group_key, _skillLevel);

		if(levelUpData != null)
		{
			// If no level-up row is found, nothing is placed or resized.
			_spCharacterObj.SetCharacterKey(levelUpData._replaceCharacterKey, _skillLevel, skillChange);
			RectTransform rt = _spCharacterObj._obj.transform as RectTransform;
			Vector2 anchorPos = rt.anchoredPosition;
			// The character block is placed one row height below the last stat row.
			anchorPos.y = (_goStatusLeft.transform as RectTransform).anchoredPosition.y - (_lstStatusObject.Count / 2 + (_lstStatusObject.Count % 2)) * rt.sizeDelta.y;
			rt.anchoredPosition = anchorPos;


			// Unlike _AddStatusInfo, the row step here is the character block's own height, not a
			// cell's height.
			int count = 1 + _lstStatusObject.Count / 2 + (_lstStatusObject.Count % 2);
			float defaultHeight = Mathf.Max(_defaultBackgroundHeight, _defaultBackgroundHeight + (count - 1) * rt.sizeDelta.y);
			Vector2 backRtSize = _imgBackground.rectTransform.sizeDelta;
			backRtSize.y = defaultHeight;
			_imgBackground.rectTransform.sizeDelta = backRtSize;
			
			this.rectTransform.sizeDelta = backRtSize;

			Vector2 lineRtSize = _imgLine.rectTransform.sizeDelta;
			lineRtSize.x = _defaultLineHeight * count;
			_imgLine.rectTransform.sizeDelta = lineRtSize;
		}
	}


	public void ResetObject()
	{
		// Destroy removes objects only at the end of the frame, so the clones stay visible until
		// then even though the list is cleared now.
		for (int index = 0; index < _lstStatusObject.Count; ++index)
		{
			GameObject.Destroy(_lstStatusObject[index]);
		}
		_lstStatusObject.Clear();

		if (_StatusSpecialObject != null)
		{
			GameObject.Destroy(_StatusSpecialObject);
		}

		_StatusSpecialObject = null;

		// Name, icon, level-up data and background size are not reset; only the cells, the special
		// text, the skill data and the max-level override are.
		_skillData = null;
		_setmaxlevel = 0;
	}

	public void CreateStatusInfo()
	{
		// Needs _skillData to be set, since IsSpecialSkill is called on it.
		bool isMaxLevel = _abnormalLevelUpData_next == null;
		
		bool special = _skillData.IsSpecialSkill();
		if(special)
		{
			// Example: with a special maximum of 5 at level 5, the item is max level.
			isMaxLevel = fcSingleton<fcDataManager>.Instance._other_data.p_SpecailSkillLevelMax <= _skillLevel;
		}
		else
		{
			isMaxLevel = fcSingleton<fcDataManager>.Instance._other_data.p_SkillLevelMax <= _skillLevel;
		}
		// A missing next row also counts as max level, even when the table limit says otherwise.
		isMaxLevel = isMaxLevel || _abnormalLevelUpData_next == null;
		if (isMaxLevel)
		{
			// At max level the next row is the current row, so every next value equals its current
			// value and the next column stays empty.
			_abnormalLevelUpData_next = _abnormalLevelUpData;
		}

		if(_setmaxlevel != 0)
		{
			// This override can clear isMaxLevel again, but the next row was already swapped
			// above, so next values still match current ones.
			isMaxLevel = _setmaxlevel <= _skillLevel;
		}


		for (SkillInfoTextType type = SkillInfoTextType.Damage_Abs; type < SkillInfoTextType.Count; ++type)
		{
			// Each kind is tested on its own; only rows with _canUse set produce a cell.
			ResultTextInfo result = _GetResultInfo(type, isMaxLevel);

			if (result._canUse)
			{
				_AddStatusInfo(result._titleText, result._strValue, result._strNextValue);
			}
		}
	}

	private void _AddStatusInfo_Special(string str)
	{
		GameObject obj = null;
		// The clone is not positioned or counted in _lstStatusObject, so it does not change the
		// background height.
		obj = GameObject.Instantiate(_goStatusSpecial);
		obj.SetActive(true);

		fcUIUtil.ChangeParent(obj, gameObject);
		fcUIUtil.FindComponent<Text>(obj, "Text").resizeTextForBestFit = true;
		fcUIUtil.FindComponent<Text>(obj, "Text").text = str;

		_StatusSpecialObject = obj;
	}

	private void _AddStatusInfo(string strLabel, string strValue, string strNextValue)
	{
		GameObject obj = null;
		//옵션 채우기 
		if(_lstStatusObject.Count % 2 == 0)
		{
			obj = GameObject.Instantiate(_goStatusLeft);
		}
		else
		{
			obj = GameObject.Instantiate(_goStatusRight);
		}
		obj.SetActive(true);
		fcUIUtil.ChangeParent(obj, gameObject);
        fcUIUtil.FindComponent<Text>(obj, "Text").resizeTextForBestFit = true;
        fcUIUtil.FindComponent<Text>(obj, "Text").text = strLabel;
		fcUIUtil.FindComponent<Text>(obj, "NowStatus").text = strValue;
		fcUIUtil.FindComponent<Text>(obj, "NextStatus").text = strNextValue;
		// The arrow appears only when there is a next value to point to.
		fcUIUtil.FindChild(obj, "Arrow").SetActive(strNextValue != string.Empty);

		RectTransform rt = obj.transform as RectTransform;
		Vector2 anchorPos = rt.anchoredPosition;
		// Both sides use the left template's y, so a pair shares one visual row. Example: the
		// fifth cell (4 already present) is a left cell, placed 2 cell-heights down.
		anchorPos.y = (_goStatusLeft.transform as RectTransform).anchoredPosition.y - (_lstStatusObject.Count / 2) * rt.sizeDelta.y;
		rt.anchoredPosition = anchorPos;

		//배경 설정
		_lstStatusObject.Add(obj);
		// The number of visual rows is the cell count divided by two, rounded up. Example: 5 cells
		// give 3 rows and a background of the default plus 2 cell-heights.
		int count = _lstStatusObject.Count / 2 + (_lstStatusObject.Count % 2);
		// Max keeps the background from ever shrinking below its one-row default.
		float defaultHeight = Mathf.Max(_defaultBackgroundHeight, _defaultBackgroundHeight + (count - 1) *rt.sizeDelta.y );
		Vector2 backRtSize = _imgBackground.rectTransform.sizeDelta;
		backRtSize.y = defaultHeight;
		_imgBackground.rectTransform.sizeDelta = backRtSize;

		// The item's own rect takes the background size, so the scroll content can measure it.
		this.rectTransform.sizeDelta = backRtSize;

		Vector2 lineRtSize = _imgLine.rectTransform.sizeDelta;
		lineRtSize.x = _defaultLineHeight * count;
		_imgLine.rectTransform.sizeDelta = lineRtSize;
		
	}

	//<summary> 보여줄 강화 정보 생성 </summary>
	public class ResultTextInfo
	{
		public bool _canUse = false;
		public string _strValue = string.Empty;
		public string _strNextValue = string.Empty;
		public string _titleText = string.Empty;
	}

	private ResultTextInfo _GetResultInfo(SkillInfoTextType type, bool isMaxLevel)
	{
		// Each case builds the current value as base plus the current level row, and the next
		// value as base plus the next level row.
		ResultTextInfo itemInfo = new ResultTextInfo();

		switch (type)
		{
			case SkillInfoTextType.Damage_Abs:
				{
					itemInfo._titleText	= _skillAbnormalTextData._strDamageABS;
					// This start value is later replaced: it becomes true whenever a stat percent,
					// or the plain current or next value, is positive.
					itemInfo._canUse = (_abnormalData._damage_abs > 0);

					float value = _abnormalData._damage_abs + _abnormalLevelUpData._damage_abs;
					float nextvalue = _abnormalData._damage_abs + _abnormalLevelUpData_next._damage_abs;

					// Attack-speed values are rounded at 3 decimals and then multiplied by 1000;
					// for example, 0.013 shows as 13.
					if (_abnormalData._hero_stat_param == HERO_STAT_TYPE.AttackSpeed || _abnormalData._abnormal_type == fcE_ABNORMAL_TYPE.Buff_AttackSpeed || _abnormalData._abnormal_type == fcE_ABNORMAL_TYPE.DeBuff_AttackSpeed)
					{
						value = fcUIUtil.RoundValue(value, 3) * 1000f;
						nextvalue = fcUIUtil.RoundValue(nextvalue, 3) * 1000f;
					}
					//공격속도가 아니라면 무조건 소수점 두자리 
					else
					{
                        value = fcUIUtil.RoundValue(value, 2);
                        nextvalue = fcUIUtil.RoundValue(nextvalue, 2);

                        // Move-speed buffs and debuffs are shown multiplied by 100.
                        if (CheckAbnormalType())
						{
							value *= 100;
							nextvalue *= 100;
						}
					}
					
					//스탯 수치가 있다면 
					if(_abnormalData._hero_stat_param != HERO_STAT_TYPE.Count)
					{
						//promotion % + addedpoint 수치 ++ 
						float addValue = 0;
						float addValue_next = 0;
						float percent = _abnormalData._param_value_percent + _abnormalLevelUpData._param_value_percent;
						float percent_next = _abnormalData._param_value_percent + _abnormalLevelUpData_next._param_value_percent;
												
						float statvalue = GetHeroStateVelue(fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset, _abnormalData._hero_stat_param);
						// The stat bonus is the hero stat times the percent divided by 100.
						// Example: stat 2000 with 15 percent adds 300, so a base of 50 becomes
						// 350.
						addValue = statvalue * percent * 0.01f;
						addValue_next = statvalue * percent_next * 0.01f;

						float allValue = value + addValue;
						float allvalue_next = nextvalue + addValue_next;

						string textValue = _GetTextFormet(allValue, addValue);
						string textValue_next = _GetTextFormet(allvalue_next, addValue_next);

						itemInfo._strValue = textValue;
						// The next text stays empty at max level, or when the next total is not
						// larger than the current one.
						itemInfo._strNextValue = (isMaxLevel || allvalue_next <= allValue) ? string.Empty : textValue_next;


						if (percent > 0 || percent_next > 0)
						{
							itemInfo._canUse = true;
						}
					}
					else
					{
						itemInfo._strValue = value.ToString();
						itemInfo._strNextValue = (isMaxLevel || nextvalue <= value) ? string.Empty : nextvalue.ToString();

						if (value > 0 || nextvalue > 0)
						{
							itemInfo._canUse = true;
						}
					}
				
				}
			break;

			case SkillInfoTextType.Damage_Pct:
				{
					itemInfo._titleText = _skillAbnormalTextData._strDamagePCT;

					float value = _abnormalData._damage_percent + _abnormalLevelUpData._damage_percent;
					float nextvalue = _abnormalData._damage_percent + _abnormalLevelUpData_next._damage_percent;

					value = fcUIUtil.RoundValue(value, 2);
					nextvalue = fcUIUtil.RoundValue(nextvalue, 2);

					itemInfo._strValue = value.ToString() + "%";
					// Only levels that raise the value show a next value.
					itemInfo._strNextValue = (isMaxLevel || nextvalue <= value) ? string.Empty : nextvalue.ToString() + "%";
					itemInfo._canUse = (_abnormalData._damage_percent > 0);
				}
			break;

			case SkillInfoTextType.Param_Abs:
				{
					itemInfo._titleText = _skillAbnormalTextData._strParamValueABS;
					itemInfo._canUse = (_abnormalData._param_value_abs > 0);
					
					float value = _abnormalData._param_value_abs + _abnormalLevelUpData._param_value_abs;
					float nextvalue = _abnormalData._param_value_abs + _abnormalLevelUpData_next._param_value_abs;

					if (_abnormalData._hero_stat_param == HERO_STAT_TYPE.AttackSpeed || _abnormalData._abnormal_type == fcE_ABNORMAL_TYPE.Buff_AttackSpeed
						|| _abnormalData._abnormal_type == fcE_ABNORMAL_TYPE.DeBuff_AttackSpeed)
					{
						value = fcUIUtil.RoundValue(value, 3) * 1000f;
						nextvalue = fcUIUtil.RoundValue(nextvalue, 3) * 1000f;
					}
                    //공격속도가 아니라면 무조건 소수점 두자리 
                    else
                    {
                        value = fcUIUtil.RoundValue(value, 2);
                        nextvalue = fcUIUtil.RoundValue(nextvalue, 2);

                        if (CheckAbnormalType())
                        {
                            value *= 100;
                            nextvalue *= 100;
                        }
                    }

					//스탯 수치가 있다면 
					if (_abnormalData._hero_stat_param != HERO_STAT_TYPE.Count)
					{
						//promotion % + addedpoint 수치 ++ 
						float addValue = 0;
						float addValue_next = 0;
						float percent = _abnormalData._param_value_percent + _abnormalLevelUpData._param_value_percent;
						float percent_next = _abnormalData._param_value_percent + _abnormalLevelUpData_next._param_value_percent;

						float statvalue = GetHeroStateVelue(fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset, _abnormalData._hero_stat_param);
						addValue = statvalue * percent * 0.01f;
						addValue_next = statvalue * percent_next * 0.01f;

						float allValue = value + addValue;
						float allvalue_next = nextvalue + addValue_next;

						string textValue = _GetTextFormet(allValue, addValue);
						string textValue_next = _GetTextFormet(allvalue_next, addValue_next);

						itemInfo._strValue = textValue;
						itemInfo._strNextValue = (isMaxLevel || allvalue_next <= allValue) ? string.Empty : textValue_next;

						if (percent > 0 || percent_next > 0)
						{
							itemInfo._canUse = true;
						}
					}
					else
					{
						itemInfo._strValue = value.ToString();
						itemInfo._strNextValue = (isMaxLevel || nextvalue <= value) ? string.Empty : nextvalue.ToString();

						if (value > 0 || nextvalue > 0)
						{
							itemInfo._canUse = true;
						}
					}
				}
			break;

			case SkillInfoTextType.Param_Pct:
				{
					float value = _abnormalData._param_value_percent + _abnormalLevelUpData._param_value_percent;
					float nextvalue = _abnormalData._param_value_percent + _abnormalLevelUpData_next._param_value_percent;

					value = fcUIUtil.RoundValue(value, 2);
					nextvalue = fcUIUtil.RoundValue(nextvalue, 2);

					itemInfo._strValue = value.ToString() + "%";
					itemInfo._strNextValue = (isMaxLevel || nextvalue <= value) ? string.Empty : nextvalue.ToString() + "%";
					// The row is shown only when the base percent is positive, whatever the level
					// rows add.
					itemInfo._canUse = (_abnormalData._param_value_percent > 0);

					if (_abnormalData._hero_stat_param != HERO_STAT_TYPE.Count)
					{
						// Effects that carry a hero stat take their title from the stat's param
						// text rather than the effect's text.
						itemInfo._titleText = _skillAbnormalParamText._strParamValuePCT;
					}
					else
					{
						itemInfo._titleText = _skillAbnormalTextData._strParamValuePCT;
					}
				}
			break;

			case SkillInfoTextType.Tick_Second:
				{
					itemInfo._titleText = _skillAbnormalTextData._strTimeTickSecond;

					float value = _abnormalData._time_tick_second + _abnormalLevelUpData._time_tick_second;
					float nextvalue = _abnormalData._time_tick_second + _abnormalLevelUpData_next._time_tick_second;

					itemInfo._strValue = value.ToString();
					// Tick and time rows ignore isMaxLevel. They rely on the next value equalling
					// the current one, which holds because the next row was swapped at max level.
					itemInfo._strNextValue = (nextvalue <= value) ? string.Empty : nextvalue.ToString();
					itemInfo._canUse = (_abnormalData._time_tick_second > 0);
				}
			break;

			case SkillInfoTextType.Time_Second:
				{
					itemInfo._titleText = _skillAbnormalTextData._strTimeSecond;

					float value = _abnormalData._time_second + _abnormalLevelUpData._time_second;
					float nextvalue = _abnormalData._time_second + _abnormalLevelUpData_next._time_second;

					itemInfo._strValue = value.ToString();
					itemInfo._strNextValue = (nextvalue <= value) ? string.Empty : nextvalue.ToString();
					// Duration also needs a non-empty title here; the guard at the end applies the
					// same rule to every kind.
					itemInfo._canUse = (_abnormalData._time_second > 0 && itemInfo._titleText != string.Empty);
				}
			break;

			case SkillInfoTextType.Effect_Scale_Radius:
				{
					itemInfo._titleText = _skillAbnormalTextData._strAreaRadius;
					
					if(_abnormalData._skill_first_target == fcE_SKILL_FIRST_TARGET.Our || _abnormalData._skill_first_target == fcE_SKILL_FIRST_TARGET.Enemy)
					{
						// A radius of 30 or more is shown as the "all allies" or "all enemies"
						// text instead of a number.
						itemInfo._strValue = _abnormalData._area_radius >= 30.0f ?
							(_abnormalData._skill_first_target == fcE_SKILL_FIRST_TARGET.Our ? _skillAbnormalTextData._strAreaRadiusValue_OurAll : _skillAbnormalTextData._strAreaRadiusValue_EnemyAll) :
							_abnormalData._area_radius.ToString();
						itemInfo._canUse = (_abnormalData._area_radius > 0);
					}
					else if(_abnormalData._skill_first_target == fcE_SKILL_FIRST_TARGET.Me && _abnormalData._skill_second_abnormal_target == SECOND_ABNORMAL_TARGET.Target)
					{
						// For effects that target oneself, only Damage effects show the self-range
						// text. For other targets the value stays empty and _canUse stays false.
						if(_abnormalData._skill_first_target == fcE_SKILL_FIRST_TARGET.Me && _abnormalData._abnormal_type == fcE_ABNORMAL_TYPE.Damage)
						{
							itemInfo._strValue = fcSingleton<fcGameText>.Instance.GetText("UI_SkillPopup_SkillRange_Me");
							itemInfo._canUse = (_abnormalData._area_radius > 0);
						}
					}
					else if(_abnormalData._skill_first_target == fcE_SKILL_FIRST_TARGET.OurAll || _abnormalData._skill_first_target == fcE_SKILL_FIRST_TARGET.EnemyAll)
					{
						itemInfo._strValue = _abnormalData._skill_first_target == fcE_SKILL_FIRST_TARGET.OurAll ? _skillAbnormalTextData._strAreaRadiusValue_OurAll : _skillAbnormalTextData._strAreaRadiusValue_EnemyAll;
						// Whole-side targets are always shown, as long as their title is not
						// empty.
						itemInfo._canUse = true;
					}
				}
				break;

			case SkillInfoTextType.Effect_Scale_Width:
				{
					itemInfo._titleText = _skillAbnormalTextData._strAreaCylinderWidth;
					
					if(_abnormalData._skill_first_target == fcE_SKILL_FIRST_TARGET.Our || _abnormalData._skill_first_target == fcE_SKILL_FIRST_TARGET.Enemy)
					{
						// Widths of 30 or more reuse the radius "all" texts.
						itemInfo._strValue = _abnormalData._area_cylinder_width >= 30.0f ?
							(_abnormalData._skill_first_target == fcE_SKILL_FIRST_TARGET.Our ? _skillAbnormalTextData._strAreaRadiusValue_OurAll : _skillAbnormalTextData._strAreaRadiusValue_EnemyAll) :
							_abnormalData._area_cylinder_width.ToString();
						itemInfo._canUse = (_abnormalData._area_cylinder_width > 0);
					}
					else if(_abnormalData._skill_first_target == fcE_SKILL_FIRST_TARGET.Me && _abnormalData._skill_second_abnormal_target == SECOND_ABNORMAL_TARGET.Target)
					{
						if(_abnormalData._skill_first_target == fcE_SKILL_FIRST_TARGET.Me && _abnormalData._abnormal_type == fcE_ABNORMAL_TYPE.Damage)
						{
							itemInfo._strValue = fcSingleton<fcGameText>.Instance.GetText("UI_SkillPopup_SkillRange_Me");
							itemInfo._canUse = (_abnormalData._area_cylinder_width > 0);
						}
					}
					else if(_abnormalData._skill_first_target == fcE_SKILL_FIRST_TARGET.OurAll || _abnormalData._skill_first_target == fcE_SKILL_FIRST_TARGET.EnemyAll)
					{
						itemInfo._strValue = _abnormalData._skill_first_target == fcE_SKILL_FIRST_TARGET.OurAll ? _skillAbnormalTextData._strAreaRadiusValue_OurAll : _skillAbnormalTextData._strAreaRadiusValue_EnemyAll;
						itemInfo._canUse = true;
					}
				}
				break;

			case SkillInfoTextType.Force_Height:
				{
					itemInfo._titleText = _skillAbnormalTextData._strForceHeight;
					itemInfo._strValue = _abnormalData._forceHeight.ToString();
					// Values of 0.1 or less are treated as no force and hidden.
					itemInfo._canUse = (_abnormalData._forceHeight > 0.1f);
				}
				break;

			case SkillInfoTextType.Force_Distance:
				{
					// The sign picks the title, and the value shows only the magnitude. Distances
					// within 0.1 of zero are hidden.
					itemInfo._titleText = _abnormalData._forceDistance > 0 ? _skillAbnormalTextData._strForceDistancePlus : _skillAbnormalTextData._strForceDistanceMinus;
					itemInfo._strValue = Mathf.Abs(_abnormalData._forceDistance).ToString();
					itemInfo._canUse = (_abnormalData._forceDistance > 0.1f || _abnormalData._forceDistance < -0.1f);
				}
				break;

			case SkillInfoTextType.Active_Rate:
				{
					itemInfo._titleText = _skillAbnormalTextData._strActiveRate;
					
					float value = _abnormalData._activeRate + _abnormalLevelUpData._activeRate;
					float nextvalue = _abnormalData._activeRate + _abnormalLevelUpData_next._activeRate;

					// The rate is scaled by 100 before rounding, so 0.25 shows as 25.
					value *= 100.0f;
					nextvalue *= 100.0f;

					value = fcUIUtil.RoundValue(value, 3);
					nextvalue = fcUIUtil.RoundValue(nextvalue, 3);

					itemInfo._strValue = value.ToString();
					itemInfo._strNextValue = (nextvalue <= value) ? string.Empty : nextvalue.ToString();

					itemInfo._canUse = (_abnormalData._activeRate > 0);

					// A rate of 100 or more that did not change from the previous level is hidden.
					// At level 1 the previous row is the current one, so such a rate is always
					// hidden there.
					if (_abnormalLevelUpData_Prev != null && _abnormalLevelUpData._activeRate == _abnormalLevelUpData_Prev._activeRate && value >= 100f)
					{
						itemInfo._canUse = false;
					}
				}
			break;
		}

		// Any kind without title text is dropped, whatever its value.
		if (itemInfo._titleText == string.Empty)
		{
			itemInfo._canUse = false;
		}
		return itemInfo;
	}


	private bool CheckAbnormalType()
	{
		// Only the move-speed buff and debuff are scaled by 100.
		if(_abnormalData._abnormal_type == fcE_ABNORMAL_TYPE.Buff_MoveSpeed)
		{
			return true;
		}
		else if(_abnormalData._abnormal_type == fcE_ABNORMAL_TYPE.DeBuff_MoveSpeed)
		{
			return true;
		}
		return false;
	}
    #endregion Functions

    private float GetHeroStateVelue(int presetIndex, HERO_STAT_TYPE stattype)
	{
        // Gives 0 when the stat is missing from the hero's values for the given preset, so the row
        // then shows no stat bonus.
        Dictionary<HERO_STAT_TYPE, float> stateValues = fcUIUtil.GetHeroStateValue(presetIndex, _heroData._key, false, false);
        if (stateValues.ContainsKey(stattype) == false)
        {
            return 0.0f;
        }

        return stateValues[stattype];
    }

    private string _GetTextFormet(float totalValue, float addrefValue)
	{
		string colorString = fcUIUtil.ConvertColorString(_defaultColor);
		string innerColorString = fcUIUtil.ConvertColorString(_innerValueGreen);
		string result = string.Empty;

		// Both values are raised to at least 1 before rounding, so a bonus of 0.4 shows as +1.
		totalValue = Mathf.Max(1.0f, totalValue);
		addrefValue = Mathf.Max(1.0f, addrefValue);

		var pData = _skillAbnormalTextData as fcDataInfoSkillAbnormalText;
		int decimalPointCount = 0;

		// The number of decimals comes from the text data when it is an
		// fcDataInfoSkillAbnormalText; otherwise values are rounded with 0 decimals.
		if (pData != null)
		{
			decimalPointCount = pData._stat_decimal_point;
		}

		totalValue = fcUIUtil.RoundValue(totalValue, decimalPointCount);
		addrefValue = fcUIUtil.RoundValue(addrefValue, decimalPointCount);

		//소드 피스는 특수 스킬. (-)표기를 하기 때문에 '+'표기를 하지 않는다.
		if (_skillData.IsSpecialSkill())
		{
			result = totalValue.ToString();
		}
		else
		{
			// Rich text shows the total in the default color and the bonus in green, for example
			// "350(+300)".
			result = string.Format("<color={0}>{2}(<color={1}>+{3}</color>)</color>", colorString, innerColorString, totalValue, addrefValue);
		}
	
		return result;


	}
	#region SpecialCharacter

	/// <summary>
	/// Drives the character block for Summon and Transform effects. It owns the skill toggles in
	/// the grid and the extra rows spawned into the parent scroll content, and Reset destroys both.
	/// </summary>
	internal class SpecialChracterObj
	{
		internal GameObject _obj;
		internal GridLayoutGroup _grid;
		internal fcUIToggle _baseToggle;
		internal fcDataInfoHero _dataHero;
		private fcUI_SkillInfoStatusItem _itemBase;

		public SpecialChracterObj (fcUI_SkillInfoStatusItem statusItem, GameObject obj)
		{
			_itemBase = statusItem;
			_obj = obj;
			_grid = fcUIUtil.FindComponent< GridLayoutGroup >(_obj, "Grid");
			_baseToggle = fcUIUtil.FindComponent<fcUIToggle>(_obj, "Skill");
			_baseToggle.gameObject.SetActive(false);
		}

		public void Reset()
		{
			_ResetButton();
			_ResetItem();
		}

		private void _ResetButton()
		{
			// Toggles removed here are destroyed only at the end of the frame, but the list is
			// emptied now, so new toggles can be added at once.
			foreach(fcUIToggle toggle in _addtoggles)
			{
				GameObject.Destroy(toggle.gameObject);
			}
			_addtoggles.Clear();
		}

		private void _ResetItem()
		{
			foreach(fcUI_SkillInfoStatusItem item in _addItems)
			{
				GameObject.Destroy(item.gameObject);
			}
			_addItems.Clear();
		}
		
		private List<fcUIToggle> _addtoggles = new List<fcUIToggle>();
		private int _skillLevel = 1;
		private List<fcUI_SkillInfoStatusItem> _addItems = new List<fcUI_SkillInfoStatusItem>();

		private void AddSkill(fcDataInfoSkill skillData)
		{
			// Each clone is placed under the grid without keeping world position, so the grid
			// layout positions it.
			fcUIToggle getToggle = GameObject.Instantiate<fcUIToggle>(_baseToggle);
			getToggle.gameObject.SetActive(true);
			getToggle.transform.SetParent(_grid.transform, false);
			Text getText = fcUIUtil.FindComponent<Text>(getToggle.gameObject, "SkillName");
			getText.text = skillData._skill_name;

			// The listener captures this skill's data, so switching the toggle on shows that
			// skill's rows.
			getToggle.onValueChanged.AddListener((bool isOn) =>
			{
				ShowSkill(skillData, isOn);
			});
			_addtoggles.Add(getToggle);
		}

		public void SetCharacterKey(int herokey, int skillLevel, bool skillChange)
		{
			// The level is stored for the rows that ShowSkill creates later.
			_skillLevel = skillLevel;
			
			_dataHero = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(herokey, fcE_DATAINFO_TYPE.Hero);
			// If the replacement hero is unknown, the block is left as it was and not activated.
			if (_dataHero==null)
			{
				return;
			}
			_obj.SetActive(true);
			
			//처음셋팅인 경우 
			if(skillChange)
			{
				// Only the toggles are cleared here; spawned rows were already cleared by
				// SetSkillChange through Reset.
				_ResetButton();
				
				var skillDatas = _dataHero.GetSkillDataList();
				foreach (var data in skillDatas)
				{
					AddSkill(data);
				}
			}
			else
			{
				//변경해준다.
				foreach(fcUI_SkillInfoStatusItem item in _addItems)
				{
					//어빌리티 데이터 
					fcDataInfoAbnormal abilitydata = item.p_AbnormalData;
					fcDataInfoSkill skilldata = item.p_SkillData;
					// ResetObject clears _skillData, so the skill data must be read before this
					// call, as the line above does.
					item.ResetObject();
					item.SetSkillData(skilldata, fcSingleton<fcDataManager>.Instance._other_data.p_SpecailSkillLevelMax);
					// Existing rows are refilled at the new level without spawning new ones.
					item.SetData(abilitydata, _skillLevel, _dataHero);
				}
			}

		}

		private void ShowSkill(fcDataInfoSkill skillData, bool isOn)
		{
			// Toggle-off events are ignored; switching to another toggle arrives as that toggle's
			// on event.
			if(!isOn)
			{
				return;
			}


			// Rows from the previously selected skill are cleared before the new ones are created.
			_ResetItem();
			GameObject prefab = fcResourceManager.LoadPrefab("UIH_SkillStatusItem");
			
			int index = 1;
			
			//어빌리티 데이터 
			foreach (var abilitydata in skillData._list_skill_abnormal)
			{

				GameObject item = null;
				fcUIUtil.CreateUIInstanceObject(out item, prefab, _itemBase._parentScrollRect.content.gameObject);
				
				RectTransform rt = item.transform as RectTransform;
				rt.localPosition = Vector3.zero;
				rt.localScale = Vector3.one;

				fcUI_SkillInfoStatusItem statusItem = item.GetComponent<fcUI_SkillInfoStatusItem>();
				// Rows are inserted right after the owner. Example: an owner at index 4 with three
				// abnormals places rows at 5, 6 and 7.
				statusItem.transform.SetSiblingIndex(_itemBase._index + index);
				statusItem.SetSkillInfoScrollRect(_itemBase._parentScrollRect, _itemBase._index  + index);
				statusItem.ResetObject();
				// Spawned rows use the special-skill level maximum to decide whether they are at
				// max level.
				statusItem.SetSkillData(skillData, fcSingleton<fcDataManager>.Instance._other_data.p_SpecailSkillLevelMax);
				statusItem.SetData(abilitydata,  _skillLevel, _dataHero);
				_addItems.Add(statusItem);
			}

			// The content size is refreshed once, after all rows have been added.
			_itemBase.UpdateContentObjectSize();
		}
	}

	#endregion SpecialCharacter
}

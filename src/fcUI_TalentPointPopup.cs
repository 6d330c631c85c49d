/*
 * Shows the hero talent point popup, where the player spends points on stat levels per hero class
 * across several presets and saves the changes to the server. Saved levels are read into a
 * preset→class→stat map on open. Edits are kept as signed level deltas in a parallel map, so the
 * shown level is always saved plus delta. Remaining points, used counts and button states are
 * rebuilt from these two maps on every refresh. Saving sends one request per changed preset. Each
 * Refresh message sends the next queued preset, and once none are left it either closes the popup
 * or reloads from player info.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class fcUI_TalentPointPopup : fcUI_Lobby_PopupBase
{
	/// <summary>
	/// Sub types read from incoming UI messages in _BindFunction. SetOpenPresetList has no case
	/// there, so a message with it is ignored.
	/// </summary>
	public enum fcE_Sub_Type
	{
		Refresh,
		SetPoint,
		Reset,
		SelectPreset,
		RefreshPreset,
		SetReserveExit,
		SetOpenPresetList
	}

	[SerializeField]
	private fcUIButton _btnCloseCover;

	[SerializeField]
	private fcUIButton _btnClose;

	[SerializeField]
	private Text _txtTitle;

	[SerializeField]
	private Text _txtClassDescription;

	[SerializeField]
	private Text _txtTalentPointValue;

	[SerializeField]
	private fcUIButton _btnChangeName;

	[SerializeField]
	private fcUI_TalentPointScrollRect _scrollRect;

	[SerializeField]
	private fcUIToggle[] _tglClassType = new fcUIToggle[7];

	[SerializeField]
	private fcUIButton _btnResetPoint;

	[SerializeField]
	private fcUIButton _btnInitializePoint;

	[SerializeField]
	private fcUIButton _btnTalentSave;

	[SerializeField]
	private GridLayoutGroup _gridLayoutGroup;

	[SerializeField]
	private Text[] _txtUseTalentPointCount = new Text[7];

	private RectTransform _rtGrid;

	[SerializeField]
	private fcUIButton _btnPreset;

	private RectTransform _rtArrow;

	[SerializeField]
	private Text _txtSelectedPreset;

	[SerializeField]
	private fcUI_ScrollRect _presetScrollList;

	[SerializeField]
	private fcTweenUIPosition _presetTweenPos;

	[SerializeField]
	private fcTweenCanvasGroupFade _presetTweenFade;

	/// <summary>
	/// One item per preset, created in OnAwake. A slot stays null if the prefab or the preset
	/// scroll list is missing, so callers test each entry before use.
	/// </summary>
	private fcUI_TalentPointPresetItem[] _lstPresetItem = new fcUI_TalentPointPresetItem[fcE_CONST.MAX_PRESET_COUNT];

	/// <summary>
	/// Preset being viewed and edited. It indexes both talent maps and the player's preset array.
	/// </summary>
	private byte _presetIndex;

	private fcE_HERO_CLASS _currentClassType = fcE_HERO_CLASS.Defender;

	/// <summary>
	/// Pooled stat rows under the grid. They are reused in order on each refresh, and rows past the
	/// current stat count are hidden rather than destroyed.
	/// </summary>
	private List<fcUI_TalentPointDragInfo> _lstTalentPointDragInfo = new List<fcUI_TalentPointDragInfo>();

	/// <summary>
	/// Points left for the current preset after subtracting the net cost of pending changes. Rows
	/// use it to check whether a level can be bought.
	/// </summary>
	private int _talentPoint;

	private bool _isOpenPreset;

	/// <summary>
	/// When set, the popup closes once all queued preset saves have been answered, instead of
	/// reloading.
	/// </summary>
	private bool _isReserveExit;

	/// <summary>
	/// Preset written back to player info on close. Only presets other than 4 and 5 are stored
	/// here.
	/// </summary>
	private int _presetSaveIndex;

	/// <summary>
	/// Popup that opened this one, taken from the open parameter. On close it gets the saved preset
	/// index.
	/// </summary>
	private fcE_UI_Type _lastOpenPopupType = fcE_UI_Type.None;

	/// <summary>
	/// Per class index, the total cost of every level (saved plus pending) in the current preset,
	/// shown in _txtUseTalentPointCount.
	/// </summary>
	private int[] usedTalentPoint = new int[7];

	/// <summary>
	/// Per class index, the net cost of pending changes only: positive for levels bought, negative
	/// for levels removed.
	/// </summary>
	private int[] changeUsedTalentPoint = new int[7];

	/// <summary>
	/// Saved levels as preset → class → stat → level. Refilled from player info by _Init.
	/// </summary>
	private Dictionary<int, Dictionary<fcE_HERO_CLASS, Dictionary<HERO_TALENT_STAT_TYPE, int>>> _lstOriginTalentPoint = new Dictionary<int, Dictionary<fcE_HERO_CLASS, Dictionary<HERO_TALENT_STAT_TYPE, int>>>();

	/// <summary>
	/// Pending edits as preset → class → stat → signed delta. A stat's entry is removed by
	/// SetTalentLevel when its delta returns to zero.
	/// </summary>
	private Dictionary<int, Dictionary<fcE_HERO_CLASS, Dictionary<HERO_TALENT_STAT_TYPE, int>>> _lstChangeTalentPoint = new Dictionary<int, Dictionary<fcE_HERO_CLASS, Dictionary<HERO_TALENT_STAT_TYPE, int>>>();

	/// <summary>
	/// Presets still waiting to be sent to the server, one request at a time.
	/// </summary>
	private Queue<int> _lstChagnePreset = new Queue<int>();

	public override fcE_UI_Type p_ui_type => fcE_UI_Type.Popup_Hero_Lobby_Talent;

	public fcE_HERO_CLASS currentClassType
	{
		get
		{
			return _currentClassType;
		}
		set
		{
			_currentClassType = value;
		}
	}

	public byte p_presetIndex => _presetIndex;

	protected override void OnAwake()
	{
		if ((bool)_txtTitle)
		{
			_txtTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_PlayerTalentPopup_Title");
		}
		if ((bool)_txtTalentPointValue)
		{
			_txtTalentPointValue.text = fcSingleton<fcGameText>.Instance.GetText("UI_PlayerTalentPopup_TalentPointValue");
		}
		if ((bool)_btnCloseCover)
		{
			_btnCloseCover.onClick.AddListener(_CloseWindowCheckSaveTalent);
		}
		if ((bool)_btnClose)
		{
			_btnClose.onClick.AddListener(_CloseWindowCheckSaveTalent);
		}
		if ((bool)_btnResetPoint)
		{
			_btnResetPoint.onClick.AddListener(_OnHandleResetPoint);
			fcUIUtil.SetGameTextToChild(_btnResetPoint, "Text", "UI_PlayerTalentPopup_ResetPoint");
		}
		if ((bool)_btnInitializePoint)
		{
			_btnInitializePoint.onClick.AddListener(_OnHandleInitiallizePoint);
			fcUIUtil.SetGameTextToChild(_btnInitializePoint, "Text", "UI_PlayerTalentPopup_InitializePoint");
		}
		if ((bool)_btnPreset)
		{
			_btnPreset.onClick.AddListener(_OnHandle_OpenPreset);
			_rtArrow = fcUIUtil.FindComponent<RectTransform>(_btnPreset.gameObject, "Arrow");
		}
		if ((bool)_btnTalentSave)
		{
			_btnTalentSave.onClick.AddListener(_OnHandleSavePoint);
			fcUIUtil.SetGameTextToChild(_btnTalentSave, "Text", "PlayerTalentPopup_TalentSave");
		}
		if ((bool)_btnChangeName)
		{
			_btnChangeName.onClick.AddListener(_OnHandle_ChangeName);
			fcUIUtil.SetGameTextToChild(_btnChangeName, "Text", "UI_ChangeName_Title_PlayerNick");
		}
		// The map of saved levels is prepared here for every preset and class, so later lookups of
		// [preset][class] in _Init do not fail.
		GameObject presetItemPrefab = fcResourceManager.LoadPrefab(AssetName.Prefab.TALENTPOINT_PRESETITEM);
		for (int preset = 0; preset < fcE_CONST.MAX_PRESET_COUNT; preset++)
		{
			if (!_lstOriginTalentPoint.ContainsKey(preset))
			{
				_lstOriginTalentPoint.Add(preset, new Dictionary<fcE_HERO_CLASS, Dictionary<HERO_TALENT_STAT_TYPE, int>>());
			}
			for (fcE_HERO_CLASS heroClass = fcE_HERO_CLASS.Defender; (int)heroClass < (int)fcE_HERO_CLASS.Count; heroClass++)
			{
				int classIndex = (int)heroClass;
				if (_tglClassType.Length > classIndex && _tglClassType[classIndex] != null)
				{
					fcE_HERO_CLASS change_hero_class = heroClass;
					// The class is copied into a local first so each lambda captures its own class
					// rather than the loop variable.
					_tglClassType[classIndex].onValueChanged.AddListener(delegate(bool isOn)
					{
						_OnHandleChangeHeroClass(isOn, change_hero_class);
					});
				}
				if (!_lstOriginTalentPoint[preset].ContainsKey(heroClass))
				{
					_lstOriginTalentPoint[preset][heroClass] = new Dictionary<HERO_TALENT_STAT_TYPE, int>();
				}
			}
			if (presetItemPrefab != null && _presetScrollList != null)
			{
				GameObject presetItemObject = null;
				fcUIUtil.CreateUIInstanceObject(out presetItemObject, presetItemPrefab, _presetScrollList.content.gameObject);
				_lstPresetItem[preset] = presetItemObject.GetComponent<fcUI_TalentPointPresetItem>();
				if ((bool)_lstPresetItem[preset])
				{
					_lstPresetItem[preset].SetData(p_ui_type, 3, preset);
				}
			}
		}
		// Preset 5 is moved to the top first and then preset 4, so the list starts 4, 5, then the
		// others in creation order, e.g. 4, 5, 0, 1, 2, 3 for six presets.
		int guildBattlePreset = 5;
		if (guildBattlePreset < _lstPresetItem.Length)
		{
			_lstPresetItem[guildBattlePreset].transform.SetAsFirstSibling();
		}
		int arenaPreset = 4;
		if (arenaPreset < _lstPresetItem.Length)
		{
			_lstPresetItem[arenaPreset].transform.SetAsFirstSibling();
		}
		_rtGrid = _gridLayoutGroup.GetComponent<RectTransform>();
	}

	protected override void _OpenUI(object param)
	{
		base._OpenUI(param);
		// The parameter, when given, must be a boxed fcE_UI_Type, or the cast throws.
		_lastOpenPopupType = ((param != null) ? ((fcE_UI_Type)param) : fcE_UI_Type.None);
		int classIndex = (int)_currentClassType;
		if (_tglClassType.Length > classIndex && _tglClassType[classIndex] != null)
		{
			// Turning the toggle on can fire its change handler, which refreshes the list for that
			// class.
			_tglClassType[classIndex].isOn = true;
		}
		_presetIndex = (byte)fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset;
		// The player-info call takes the index by ref and may replace it before it is used.
		fcSingleton<fcPlayerInfo>.Instance.CheckTalentPointPresetPremium(ref _presetIndex);
		_lstChagnePreset.Clear();
		_isReserveExit = false;
		_Init();
	}

	/// <summary>
	/// Reloads every preset's saved levels and drops all pending edits. The order matters: the
	/// preset is selected (which refreshes once), then the change map is cleared and the list is
	/// refreshed again with the grid reset.
	/// </summary>
	private void _Init()
	{
		for (int preset = 0; preset < fcE_CONST.MAX_PRESET_COUNT; preset++)
		{
			for (fcE_HERO_CLASS heroClass = fcE_HERO_CLASS.Defender; (int)heroClass < (int)fcE_HERO_CLASS.Count; heroClass++)
			{
				_lstOriginTalentPoint[preset][heroClass].Clear();
				// Covers each stat type from HTST_Attack up to, but not including, byte value 12.
				// The same bound is used by every stat loop here.
				for (HERO_TALENT_STAT_TYPE statType = HERO_TALENT_STAT_TYPE.HTST_Attack; (byte)statType < 12; statType++)
				{
					_lstOriginTalentPoint[preset][heroClass].Add(statType, fcSingleton<fcPlayerInfo>.Instance.playerTalentInfo.GetTalentStatLevel(preset, heroClass, statType));
				}
			}
		}
		_SetClosePresetList(Immediately: true);
		_SelectPresetIndex(_presetIndex);
		_lstChangeTalentPoint.Clear();
		_RefreshTalentList(isInitializePos: true);
	}

	private void SetTalentPointUsedCount()
	{
		for (fcE_HERO_CLASS heroClass = fcE_HERO_CLASS.Defender; (int)heroClass < (int)fcE_HERO_CLASS.Count; heroClass++)
		{
			SetTalentPointUsedCountByType(heroClass);
		}
	}

	/// <summary>
	/// Computes the total and net pending cost for one class in the current preset. It adds the
	/// per-level _talentCost from the data table. Example: saved 2, delta +1 gives total 3, so used
	/// = cost(1)+cost(2)+cost(3) and changed = +cost(3). Saved 3, delta −2 gives total 1, so
	/// changed = −(cost(3)+cost(2)). Levels with no data row add nothing.
	/// </summary>
	private void SetTalentPointUsedCountByType(fcE_HERO_CLASS hero_class)
	{
		int usedPoint = 0;
		int changedPoint = 0;
		Dictionary<fcE_HERO_CLASS, Dictionary<HERO_TALENT_STAT_TYPE, int>> originList = GetTelentPointList(_lstOriginTalentPoint, _presetIndex);
		Dictionary<fcE_HERO_CLASS, Dictionary<HERO_TALENT_STAT_TYPE, int>> changeList = GetTelentPointList(_lstChangeTalentPoint, _presetIndex);
		if (originList.ContainsKey(hero_class))
		{
			for (HERO_TALENT_STAT_TYPE statType = HERO_TALENT_STAT_TYPE.HTST_Attack; (byte)statType < 12; statType++)
			{
				int originLevel = 0;
				if (originList.ContainsKey(hero_class) && originList[hero_class].ContainsKey(statType))
				{
					originLevel = originList[hero_class][statType];
				}
				int changeLevel = 0;
				if (changeList.ContainsKey(hero_class) && changeList[hero_class].ContainsKey(statType))
				{
					changeLevel = changeList[hero_class][statType];
				}
				HERO_STAT_TYPE heroStatType = fcUIUtil.ConvertTalentStatTypeToHeroStatType(statType);
				int totalLevel = originLevel + changeLevel;
				if (totalLevel > 0)
				{
					// Each level has its own cost, so the used count sums levels 1 through the
					// total, not a single value.
					for (int level = 1; level <= totalLevel; level++)
					{
						fcDataInfoPlayerTalent talentData = fcSingleton<fcDataManager>.Instance.GetPlayerTalentData(hero_class, heroStatType, level);
						if (talentData != null)
						{
							usedPoint += talentData._talentCost;
						}
					}
				}
				if (changeLevel == 0)
				{
					continue;
				}
				if (changeLevel > 0)
				{
					for (int level = originLevel + 1; level <= totalLevel; level++)
					{
						fcDataInfoPlayerTalent addedTalentData = fcSingleton<fcDataManager>.Instance.GetPlayerTalentData(hero_class, heroStatType, level);
						if (addedTalentData != null)
						{
							changedPoint += addedTalentData._talentCost;
						}
					}
					continue;
				}
				// Negative delta: walks down from the saved level to just above the new total and
				// subtracts the cost of each level removed.
				for (int level = originLevel; level > totalLevel; level--)
				{
					fcDataInfoPlayerTalent removedTalentData = fcSingleton<fcDataManager>.Instance.GetPlayerTalentData(hero_class, heroStatType, level);
					if (removedTalentData != null)
					{
						changedPoint -= removedTalentData._talentCost;
					}
				}
			}
		}
		int classIndex = (int)hero_class;
		if (usedTalentPoint.Length > classIndex)
		{
			usedTalentPoint[classIndex] = usedPoint;
		}
		if (changeUsedTalentPoint.Length > classIndex)
		{
			changeUsedTalentPoint[classIndex] = changedPoint;
		}
		if (_txtUseTalentPointCount.Length > classIndex && (bool)_txtUseTalentPointCount[classIndex])
		{
			_txtUseTalentPointCount[classIndex].text = usedPoint.ToString();
		}
	}

	private void _ReleaseAllTalentList()
	{
		if (_gridLayoutGroup == null)
		{
			return;
		}

		// Pooled rows are destroyed along with the grid's children, so the pool list is cleared to
		// match.
		fcUIUtil.DestroyChildren(_gridLayoutGroup.transform);
		_lstTalentPointDragInfo.Clear();
	}

	/// <summary>
	/// Rebuilds the current class view for the current preset. It sets button states, class text,
	/// used and remaining points, sorted stat rows and content height, then updates every preset
	/// item. When the popup is inactive, only the button states change.
	/// </summary>
	private void _RefreshTalentList(bool isInitializePos = false)
	{
		Dictionary<fcE_HERO_CLASS, Dictionary<HERO_TALENT_STAT_TYPE, int>> originList = GetTelentPointList(_lstOriginTalentPoint, _presetIndex);
		Dictionary<fcE_HERO_CLASS, Dictionary<HERO_TALENT_STAT_TYPE, int>> changeList = GetTelentPointList(_lstChangeTalentPoint, _presetIndex);
		// Reset is enabled only when the current class has at least one non-zero pending delta.
		bool hasChange = ((!changeList.ContainsKey(_currentClassType)) ? false : (changeList[_currentClassType].Count > 0));
		if ((bool)_btnResetPoint)
		{
			_btnResetPoint.interactable = hasChange;
		}
		if ((bool)_btnTalentSave)
		{
			_btnTalentSave.interactable = _IsEnableSavePlayerTalentPoint();
		}
		if ((bool)_btnInitializePoint)
		{
			_btnInitializePoint.interactable = _isEnableInitializeTalentPoint();
		}
		if (_scrollRect == null || _gridLayoutGroup == null || !gameObject.activeInHierarchy)
		{
			return;
		}
		GameObject dragInfoPrefab = fcResourceManager.LoadPrefab(AssetName.Prefab.TALENTPOINT_DRAGINFO);
		if (dragInfoPrefab == null)
		{
			return;
		}
		fcDataInfoPlayerTalentGroup talentGroupData = fcSingleton<fcDataManager>.Instance.GetPlayerTalentGroupData(_currentClassType);
		if (talentGroupData == null)
		{
			_ReleaseAllTalentList();
			return;
		}
		if ((bool)_txtClassDescription)
		{
			string className = fcSingleton<fcGameText>.Instance.GetText($"UI_HEROINFO_Class_{_currentClassType}");
			string description = fcSingleton<fcGameText>.Instance.GetText("UI_PlayerTalentPopup_ClassDescription");
			description = (_txtClassDescription.text = description.Replace("{Value}", className));
		}
		SetTalentPointUsedCount();
		// Remaining points start from the server value for this preset, then subtract the net
		// pending cost of every class. Example: 10 remained with pending costs of 3 and 1 gives 6.
		// Refunds from lowered levels raise the value.
		_talentPoint = fcSingleton<fcPlayerInfo>.Instance.playerTalentInfo._player_talent_info_preset[_presetIndex]._remained_point;
		int changedTotal = 0;
		for (int i = 0; i < changeUsedTalentPoint.Length; i++)
		{
			changedTotal += changeUsedTalentPoint[i];
		}
		_talentPoint -= changedTotal;
		if ((bool)_txtTalentPointValue)
		{
			fcGameText.SetText("UI_PlayerTalentPopup_TalentPointValue");
			fcGameText.Replace("{value}", fcUIUtil.ConvertNumberToString(_talentPoint));
			_txtTalentPointValue.text = fcGameText.p_temp_text;
		}
		List<HERO_TALENT_STAT_TYPE> statTypes = new List<HERO_TALENT_STAT_TYPE>();
		for (HERO_TALENT_STAT_TYPE statType = HERO_TALENT_STAT_TYPE.HTST_Attack; (byte)statType < 12; statType++)
		{
			// Only stats with data for this class get a row.
			if (talentGroupData.isData(fcUIUtil.ConvertTalentStatTypeToHeroStatType(statType)))
			{
				statTypes.Add(statType);
			}
		}
		// Rows are ordered by the player level required for a stat's level 1, then by stat enum
		// value. This assumes every listed stat has level 1 data.
		statTypes.Sort(delegate(HERO_TALENT_STAT_TYPE x, HERO_TALENT_STAT_TYPE y)
		{
			HERO_STAT_TYPE heroStatTypeX = fcUIUtil.ConvertTalentStatTypeToHeroStatType(x);
			HERO_STAT_TYPE heroStatTypeY = fcUIUtil.ConvertTalentStatTypeToHeroStatType(y);
			fcDataInfoPlayerTalent talentDataX = fcSingleton<fcDataManager>.Instance.GetPlayerTalentData(_currentClassType, heroStatTypeX, 1);
			fcDataInfoPlayerTalent talentDataY = fcSingleton<fcDataManager>.Instance.GetPlayerTalentData(_currentClassType, heroStatTypeY, 1);
			if (talentDataX._playerLevel < talentDataY._playerLevel)
			{
				return -1;
			}
			if (talentDataX._playerLevel > talentDataY._playerLevel)
			{
				return 1;
			}
			if ((byte)x < (byte)y)
			{
				return -1;
			}
			if ((byte)x > (byte)y)
			{
				return 1;
			}
			return 0;
		});
		for (int j = 0; j < statTypes.Count; j++)
		{
			fcUI_TalentPointDragInfo dragInfo = null;
			if (j < _lstTalentPointDragInfo.Count)
			{
				dragInfo = _lstTalentPointDragInfo[j];
				dragInfo.gameObject.SetActive(true);
			}
			else
			{
				fcUIUtil.CreateUIInstanceObject(out var dragInfoObject, dragInfoPrefab, _gridLayoutGroup.gameObject);
				dragInfo = dragInfoObject.GetComponent<fcUI_TalentPointDragInfo>();
				_lstTalentPointDragInfo.Add(dragInfo);
			}
			int originLevel = 0;
			if (originList.ContainsKey(_currentClassType) && originList[_currentClassType].ContainsKey(statTypes[j]))
			{
				originLevel = originList[_currentClassType][statTypes[j]];
			}
			int changeLevel = 0;
			if (changeList.ContainsKey(_currentClassType) && changeList[_currentClassType].ContainsKey(statTypes[j]))
			{
				changeLevel = changeList[_currentClassType][statTypes[j]];
			}
			// Each row gets saved plus pending level and the points left, e.g. saved 4 with delta
			// −1 shows level 3.
			dragInfo.SetData(_currentClassType, statTypes[j], originLevel + changeLevel, _talentPoint);
		}
		for (int n = statTypes.Count; n < _lstTalentPointDragInfo.Count; n++)
		{
			_lstTalentPointDragInfo[n].gameObject.SetActive(false);
		}
		// The layout sizes are computed now, so preferredHeight below is current rather than from
		// the previous frame.
		_gridLayoutGroup.CalculateLayoutInputHorizontal();
		_gridLayoutGroup.CalculateLayoutInputVertical();
		if (isInitializePos)
		{
			_rtGrid.anchoredPosition = Vector3.zero;
		}
		Vector2 sizeDelta = _scrollRect.content.sizeDelta;
		// Content is never shorter than the scroll rect's default size, but grows to fit all rows.
		sizeDelta.y = Mathf.Max(_scrollRect.defaultContentSize.y, _gridLayoutGroup.preferredHeight);
		_scrollRect.content.sizeDelta = sizeDelta;
		for (int k = 0; k < fcE_CONST.MAX_PRESET_COUNT; k++)
		{
			if ((bool)_lstPresetItem[k])
			{
				_lstPresetItem[k].SetData(k);
			}
		}
	}

	/// <summary>
	/// Switches the viewed class and refreshes with the scroll position reset. It does nothing if
	/// the scroll rect or grid is missing.
	/// </summary>
	public void SetTalentList(fcE_HERO_CLASS hero_class)
	{
		if (!(_scrollRect == null) && !(_gridLayoutGroup == null))
		{
			_currentClassType = hero_class;
			_RefreshTalentList(isInitializePos: true);
		}
	}

	private void _OnHandleChangeHeroClass(bool isOn, fcE_HERO_CLASS hero_class)
	{
		// Toggle groups also fire with isOn false for the toggle being turned off, and that call
		// is ignored.
		if (isOn)
		{
			_SetClosePresetList();
			SetTalentList(hero_class);
		}
	}

	/// <summary>
	/// Drops pending edits for the current class only. Other classes and presets keep theirs.
	/// </summary>
	private void _OnHandleResetPoint()
	{
		Dictionary<fcE_HERO_CLASS, Dictionary<HERO_TALENT_STAT_TYPE, int>> changeList = GetTelentPointList(_lstChangeTalentPoint, _presetIndex);
		if (changeList.ContainsKey(_currentClassType) && changeList[_currentClassType].Count != 0)
		{
			_SetClosePresetList();
			_ResetChangeTalentPoint(_currentClassType);
		}
	}

	/// <summary>
	/// Queues a pending delta equal to minus each saved level, so every stat of the current class
	/// shows zero until saved. The change map then has entries (zero ones too) for every saved
	/// stat, which enables the save button.
	/// </summary>
	private void _OnHandleInitiallizePoint()
	{
		Dictionary<fcE_HERO_CLASS, Dictionary<HERO_TALENT_STAT_TYPE, int>> originList = GetTelentPointList(_lstOriginTalentPoint, _presetIndex);
		if (originList.ContainsKey(_currentClassType) && originList[_currentClassType].Count != 0)
		{
			Dictionary<fcE_HERO_CLASS, Dictionary<HERO_TALENT_STAT_TYPE, int>> changeList = GetTelentPointList(_lstChangeTalentPoint, _presetIndex);
			if (originList.ContainsKey(_currentClassType))
			{
				if (changeList.ContainsKey(_currentClassType))
				{
					changeList[_currentClassType].Clear();
				}
				else
				{
					changeList.Add(_currentClassType, new Dictionary<HERO_TALENT_STAT_TYPE, int>());
				}
				for (HERO_TALENT_STAT_TYPE statType = HERO_TALENT_STAT_TYPE.HTST_Attack; (byte)statType < 12; statType++)
				{
					if (originList[_currentClassType].ContainsKey(statType))
					{
						changeList[_currentClassType].Add(statType, -originList[_currentClassType][statType]);
					}
				}
			}
			_SetClosePresetList();
			_RefreshTalentList();
		}
	}

	/// <summary>
	/// Queues each preset with at least one class holding pending entries, then sends only the
	/// first. The rest are sent one by one from the Refresh case in _BindFunction.
	/// </summary>
	private void _OnHandleSavePoint()
	{
		if (!_IsEnableSavePlayerTalentPoint())
		{
			return;
		}
		_lstChagnePreset.Clear();
		for (int preset = 0; preset < fcE_CONST.MAX_PRESET_COUNT; preset++)
		{
			Dictionary<fcE_HERO_CLASS, Dictionary<HERO_TALENT_STAT_TYPE, int>> changeList = GetTelentPointList(_lstChangeTalentPoint, preset);
			// The outer map can hold empty presets, since GetTelentPointList adds keys on lookup.
			if (changeList.Count <= 0)
			{
				continue;
			}
			for (fcE_HERO_CLASS heroClass = fcE_HERO_CLASS.Defender; (int)heroClass < (int)fcE_HERO_CLASS.Count; heroClass++)
			{
				if (changeList.ContainsKey(heroClass) && changeList[heroClass].Count > 0)
				{
					_lstChagnePreset.Enqueue(preset);
					break;
				}
			}
		}
		if (_lstChagnePreset.Count > 0)
		{
			SavePointReq(_lstChagnePreset.Dequeue());
		}
	}

	private void _OnHandle_ChangeName()
	{
		// Renaming is blocked for preset 4, which shows a fixed title instead of a stored name.
		if (_presetIndex != 4)
		{
			fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_ChangeNickName, fcUI_ChangeNickName.ChangeType.TalentPointName_Change, fcE_Canvas_SortOrder.TopUI);
		}
	}

	protected override void _CloseWindow()
	{
		fcUI_PlayerTooltip.p_instance.CloseTooltip(true);
		// The preset index last picked among 4 and 5's peers is what stays selected; picking 4 or
		// 5 alone does not change this value.
		fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset = _presetSaveIndex;
		if (_lastOpenPopupType != fcE_UI_Type.None)
		{
			fcUI_StageInfoPopupBase stageInfoPopup = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_StageInfoPopupBase>(_lastOpenPopupType);
			if (stageInfoPopup != null)
			{
				stageInfoPopup.SetPresetIndex(_presetSaveIndex);
			}
		}
		_lastOpenPopupType = fcE_UI_Type.None;
		base._CloseWindow();
	}

	/// <summary>
	/// Builds a full snapshot of one preset, with saved plus pending level for every class and
	/// stat, and sends it with the preset's current name.
	/// </summary>
	private void SavePointReq(int presetIndex)
	{
		Dictionary<fcE_HERO_CLASS, Dictionary<HERO_TALENT_STAT_TYPE, int>> originList = GetTelentPointList(_lstOriginTalentPoint, presetIndex);
		Dictionary<fcE_HERO_CLASS, Dictionary<HERO_TALENT_STAT_TYPE, int>> changeList = GetTelentPointList(_lstChangeTalentPoint, presetIndex);
		TalentInfoPreset talentInfoPreset = new TalentInfoPreset();
		fcSingleton<fcPlayerInfo>.Instance.playerTalentInfo._player_talent_info_preset[presetIndex]._preset_name.CopyTo(talentInfoPreset._preset_name, 0);
		for (fcE_HERO_CLASS heroClass = fcE_HERO_CLASS.Defender; (int)heroClass < (int)fcE_HERO_CLASS.Count; heroClass++)
		{
			// Slots in the request are one lower than the class enum's integer value. Classes
			// whose slot lies past the array are skipped.
			int classIndex = (int)heroClass - 1;
			if (talentInfoPreset._class_talent_info.Length <= classIndex)
			{
				continue;
			}
			for (HERO_TALENT_STAT_TYPE statType = HERO_TALENT_STAT_TYPE.HTST_Attack; (byte)statType < 12; statType++)
			{
				int statIndex = (byte)statType;
				if (talentInfoPreset._class_talent_info[classIndex]._talent_stat_level.Length > statIndex)
				{
					int level = 0;
					if (originList.ContainsKey(heroClass) && originList[heroClass].ContainsKey(statType))
					{
						level = originList[heroClass][statType];
					}
					if (changeList.ContainsKey(heroClass) && changeList[heroClass].ContainsKey(statType))
					{
						level += changeList[heroClass][statType];
					}
					// Levels are sent as bytes, so a total outside 0–255 wraps.
					talentInfoPreset._class_talent_info[classIndex]._talent_stat_level[statIndex] = (byte)level;
				}
			}
		}
		fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_UpgradePlayerTalentInfoReq(presetIndex, talentInfoPreset);
	}

	/// <summary>
	/// True if any preset has any class with at least one pending entry. The outer count alone is
	/// not enough, because lookups create empty presets.
	/// </summary>
	private bool _IsEnableSavePlayerTalentPoint()
	{
		if (_lstChangeTalentPoint.Count == 0)
		{
			return false;
		}
		foreach (Dictionary<fcE_HERO_CLASS, Dictionary<HERO_TALENT_STAT_TYPE, int>> changeList in _lstChangeTalentPoint.Values)
		{
			for (fcE_HERO_CLASS heroClass = fcE_HERO_CLASS.Defender; (int)heroClass < (int)fcE_HERO_CLASS.Count; heroClass++)
			{
				if (changeList.ContainsKey(heroClass) && changeList[heroClass].Count > 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// True only if some stat of the current class, in the current preset, would have a level above
	/// zero after pending changes, so there is something left to clear.
	/// </summary>
	private bool _isEnableInitializeTalentPoint()
	{
		Dictionary<fcE_HERO_CLASS, Dictionary<HERO_TALENT_STAT_TYPE, int>> originList = GetTelentPointList(_lstOriginTalentPoint, _presetIndex);
		Dictionary<fcE_HERO_CLASS, Dictionary<HERO_TALENT_STAT_TYPE, int>> changeList = GetTelentPointList(_lstChangeTalentPoint, _presetIndex);
		if (originList.Count == 0)
		{
			return false;
		}
		if (!originList.ContainsKey(_currentClassType))
		{
			return false;
		}
		if (originList[_currentClassType].Count == 0)
		{
			return false;
		}
		bool hasChange = changeList.ContainsKey(_currentClassType);
		for (HERO_TALENT_STAT_TYPE statType = HERO_TALENT_STAT_TYPE.HTST_Attack; (byte)statType < 12; statType++)
		{
			int originLevel = 0;
			int changeLevel = 0;
			if (originList[_currentClassType].ContainsKey(statType))
			{
				originLevel = originList[_currentClassType][statType];
			}
			if (hasChange && changeList[_currentClassType].ContainsKey(statType))
			{
				changeLevel = changeList[_currentClassType][statType];
			}
			if (originLevel + changeLevel > 0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Adds a signed level step to the pending delta, e.g. +1, +1, −2 ends at zero and removes the
	/// entry. This keeps the class's entry count equal to the number of stats actually changed.
	/// </summary>
	private void SetTalentLevel(fcE_HERO_CLASS hero_class, HERO_TALENT_STAT_TYPE hero_stat, int level)
	{
		Dictionary<fcE_HERO_CLASS, Dictionary<HERO_TALENT_STAT_TYPE, int>> changeList = GetTelentPointList(_lstChangeTalentPoint, _presetIndex);
		if (!changeList.ContainsKey(hero_class))
		{
			changeList.Add(hero_class, new Dictionary<HERO_TALENT_STAT_TYPE, int>());
		}
		if (!changeList[hero_class].ContainsKey(hero_stat))
		{
			changeList[hero_class].Add(hero_stat, 0);
		}
		changeList[hero_class][hero_stat] += level;
		if (changeList[hero_class][hero_stat] == 0)
		{
			changeList[hero_class].Remove(hero_stat);
		}
	}

	/// <summary>
	/// Clears pending edits for every class of the current preset. Other presets are untouched.
	/// </summary>
	private void _AllResetChangeTalentPoint()
	{
		Dictionary<fcE_HERO_CLASS, Dictionary<HERO_TALENT_STAT_TYPE, int>> changeList = GetTelentPointList(_lstChangeTalentPoint, _presetIndex);
		changeList.Clear();
		_talentPoint = fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.talent_point;
		_RefreshTalentList();
	}

	private void _ResetChangeTalentPoint(fcE_HERO_CLASS hero_class)
	{
		Dictionary<fcE_HERO_CLASS, Dictionary<HERO_TALENT_STAT_TYPE, int>> changeList = GetTelentPointList(_lstChangeTalentPoint, _presetIndex);
		if (changeList.ContainsKey(hero_class))
		{
			changeList[hero_class].Clear();
		}
		_talentPoint = fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.talent_point;
		_RefreshTalentList();
	}

	/// <summary>
	/// Only acts when the list is open. The flag is cleared first, so _SetOpenPresetList animates
	/// toward the closed state.
	/// </summary>
	private void _SetClosePresetList(bool Immediately = false)
	{
		if (_isOpenPreset)
		{
			_isOpenPreset = false;
			_SetOpenPresetList(Immediately);
		}
	}

	/// <summary>
	/// Applies the current _isOpenPreset state. When open, the arrow moves up 5 and turns 180°, the
	/// list targets y −225 and fades to 1. When closed, the list returns to y 150 and alpha 0.
	/// Immediately sets the end values at once instead of playing the tweens.
	/// </summary>
	private void _SetOpenPresetList(bool Immediately = false)
	{
		if ((bool)_rtArrow)
		{
			_rtArrow.anchoredPosition = new Vector2(_rtArrow.anchoredPosition.x, _isOpenPreset ? 5 : 0);
			_rtArrow.localRotation = Quaternion.Euler(new Vector3(0f, 0f, _isOpenPreset ? 180 : 0));
		}
		if ((bool)_presetTweenPos)
		{
			_presetTweenPos._targetValue = new Vector3(0f, _isOpenPreset ? (-225) : 150, 0f);
			if (Immediately)
			{
				_presetTweenPos.rectTransform.anchoredPosition = _presetTweenPos._targetValue;
			}
			else
			{
				_presetTweenPos.PlayAnimation();
			}
		}
		if ((bool)_presetTweenFade)
		{
			_presetTweenFade._targetValue = (_isOpenPreset ? 1 : 0);
			if (Immediately)
			{
				_presetTweenFade._target.alpha = _presetTweenFade._targetValue;
			}
			else
			{
				_presetTweenFade.PlayAnimation();
			}
		}
	}

	/// <summary>
	/// Makes the given preset current, updates the rename button and label, and refreshes with the
	/// grid reset. Pending edits of other presets are kept, since the change map is keyed by
	/// preset.
	/// </summary>
	private void _SelectPresetIndex(int index)
	{
		_presetIndex = (byte)index;
		fcSingleton<fcPlayerInfo>.Instance.CheckTalentPointPresetPremium(ref _presetIndex, true);
		// This check uses the requested index, while the label below uses _presetIndex as it
		// stands after the player-info call.
		bool isNamedPreset = index != 4 && index != 5;
		if ((bool)_btnChangeName)
		{
			_btnChangeName.interactable = isNamedPreset;
		}
		if (isNamedPreset)
		{
			_presetSaveIndex = index;
		}
		if ((bool)_txtSelectedPreset)
		{
			if (_presetIndex == 4)
			{
				_txtSelectedPreset.text = fcSingleton<fcGameText>.Instance.GetText("PlayerTalentPopup_Talent_PresetArena");
			}
			else if (_presetIndex == 5)
			{
				_txtSelectedPreset.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_Title");
			}
			else
			{
				string presetName = string.Empty;
				if (fcSingleton<fcPlayerInfo>.Instance.playerTalentInfo._player_talent_info_preset.Length > _presetIndex)
				{
					presetName = fcNetManager.ConvertString(fcSingleton<fcPlayerInfo>.Instance.playerTalentInfo._player_talent_info_preset[_presetIndex]._preset_name);
				}
				// Presets without a stored name show a numbered default that counts from 1, e.g.
				// index 2 shows 3.
				if (presetName == string.Empty)
				{
					_txtSelectedPreset.text = fcSingleton<fcGameText>.Instance.GetText("PlayerTalentPopup_Talent_PresetIndex");
					_txtSelectedPreset.text = _txtSelectedPreset.text.Replace("{Value}", (_presetIndex + 1).ToString());
				}
				else
				{
					_txtSelectedPreset.text = presetName;
				}
			}
		}
		_RefreshTalentList(isInitializePos: true);
	}

	private void _OnHandle_OpenPreset()
	{
		// Toggles the preset list. Any other action in the popup closes it via
		// _SetClosePresetList.
		_isOpenPreset = !_isOpenPreset;
		_SetOpenPresetList();
	}

	/// <summary>
	/// With unsaved edits, asks first. OK starts the save chain and closes when it finishes. Cancel
	/// closes at once and drops the edits.
	/// </summary>
	private void _CloseWindowCheckSaveTalent()
	{
		if (_IsEnableSavePlayerTalentPoint())
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("PlayerTalentPopup_WantToPointSave", fcE_MESSAGEBOX_TYPE.OKCANCEL, delegate(fcE_MESSAGEBOX_CONFIRM_TYPE type)
			{
				_isReserveExit = type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK;
				if (_isReserveExit)
				{
					_OnHandleSavePoint();
				}
				else
				{
					_CloseWindow();
				}
			});
		}
		else
		{
			_CloseWindow();
		}
	}

	/// <summary>
	/// Returns the inner map for a preset, adding an empty one if absent, so callers never get
	/// null. A call alone can therefore grow the outer map.
	/// </summary>
	private Dictionary<fcE_HERO_CLASS, Dictionary<HERO_TALENT_STAT_TYPE, int>> GetTelentPointList(Dictionary<int, Dictionary<fcE_HERO_CLASS, Dictionary<HERO_TALENT_STAT_TYPE, int>>> lst, int presetIndex)
	{
		if (!lst.ContainsKey(presetIndex))
		{
			lst.Add(presetIndex, new Dictionary<fcE_HERO_CLASS, Dictionary<HERO_TALENT_STAT_TYPE, int>>());
		}
		return lst[presetIndex];
	}

	protected override void _BindFunction(fcUIMessage_Basic ui_info)
	{
		switch ((fcE_Sub_Type)ui_info._sub_type)
		{
		// Each Refresh sends the next queued preset. Once the queue is empty, it closes if an exit
		// was reserved or reloads all levels otherwise.
		case fcE_Sub_Type.Refresh:
			if (_lstChagnePreset.Count > 0)
			{
				SavePointReq(_lstChagnePreset.Dequeue());
			}
			else if (_isReserveExit)
			{
				_CloseWindow();
			}
			else
			{
				_Init();
			}
			break;
		case fcE_Sub_Type.SetPoint:
			_SetClosePresetList();
			// The message carries the class as an object, the stat as int1 and the signed level
			// step as int2.
			SetTalentLevel((fcE_HERO_CLASS)ui_info._data_object, (HERO_TALENT_STAT_TYPE)ui_info._data_int1, ui_info._data_int2);
			_RefreshTalentList();
			break;
		case fcE_Sub_Type.Reset:
			_SetClosePresetList();
			// Closing the list first, then clearing only the current preset's pending edits.
			_AllResetChangeTalentPoint();
			break;
		case fcE_Sub_Type.SelectPreset:
			_SetClosePresetList();
			_SelectPresetIndex(ui_info._data_int1);
			break;
		// Handled the same as SelectPreset: the list closes and the given preset is selected and
		// redrawn.
		case fcE_Sub_Type.RefreshPreset:
			_SetClosePresetList();
			_SelectPresetIndex(ui_info._data_int1);
			break;
		// Sets or clears the close-after-saving flag from outside.
		case fcE_Sub_Type.SetReserveExit:
			_isReserveExit = ui_info._data_bool1;
			break;
		}
	}
}

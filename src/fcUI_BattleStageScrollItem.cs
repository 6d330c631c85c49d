/*
 * Builds and refreshes the vertical battle map for the selected continent and difficulty.
 * SetStageInfo copies every continent's region data. UpdateStageInfo then runs a coroutine on a
 * global runner; when the continent or difficulty has changed, it instantiates that continent's
 * icon parent once, fills the minimap scroll object with one background per region, and starts two
 * more coroutines that bind each icon position to its stage or minimap event data. Region lists,
 * position lists and the current continent and difficulty are shared fields that all these steps
 * read. _SetStageLock places the cloud-opening animation on the next locked region and stores
 * _clear_region, which OnDrag uses to stop scrolling past it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class fcUI_BattleStageScrollItem : MonoBehaviour {
	[SerializeField] private RectTransform _stage_background = null; // 맵 크기
	[SerializeField] private GameObject _stage_icon_position = null; // 아이콘 부모
	[SerializeField] private GameObject _stage_open_animation = null; // 열리는 애니메이션

	private Animator _stage_open_animator = null; // 스테이지 open 애니메이션 객체
	private Dictionary<int, GameObject> _stage_icon_object_list = new Dictionary<int, GameObject>();  // 대륙(키)별 stage 아이콘 부모 객체
	/// <summary>
	/// Indexed by continent number and sized in Awake to the max continent number plus one, so
	/// continent keys coming from data must stay within that range.
	/// </summary>
	private List<fcDataInfoStageRegion>[] _stage_region_list; // 대륙(인덱스)별 region 리스트
	/// <summary>
	/// For each continent, the preset icon positions found under its icon parent, sorted by stage
	/// number, followed by the event positions created in _CreateIconPosition.
	/// </summary>
	private Dictionary<int, List<fcUI_MiniMapPosition>> _mini_map_position = new Dictionary<int, List<fcUI_MiniMapPosition>>();
	/// <summary>
	/// Difficulties whose minimaps have already been added once; only the first load of a
	/// difficulty is spread over frames.
	/// </summary>
	private List<int> _loadedStageDifficulty = new List<int>();

	private fcUI_MiniMapScrollObject _mini_map_scroll_object = null;
	private fcUI_Battle_Mission _battle_mission = null;

	/// <summary>
	/// Handle of the running UpdateStageCorutine; while it is set, UpdateStageInfo ignores new
	/// requests.
	/// </summary>
	private Coroutine _stageInfoCoroutine = null;
	private bool _stageInfoDone = false;

	private int _current_continent = 0;
	private int _current_difficulty = 0;

	/// <summary>
	/// Highest region the player may scroll to. It stays 10 until _SetStageLock finds a stage
	/// record, and it feeds the scroll limit in OnDrag.
	/// </summary>
	private int _clear_region = 10;

	public int p_region_count { get { return _stage_region_list[_current_continent].Count; } }
	public float p_stage_size { get { return _stage_background.sizeDelta.y; } }

	/// <summary>
	/// Height of all regions stacked: stage height times region count times vertical scale, plus
	/// the background's top offset. For example, a 400-high stage, 10 regions, scale 1 and anchored
	/// y of -100 give 4000 + 100 = 4100.
	/// </summary>
	public float ComputePreferredHeight { get {
			return _stage_background.sizeDelta.y * _stage_region_list[_current_continent].Count * _stage_background.localScale.y + _stage_background.anchoredPosition3D.y * -1;
		}
	}

	void Awake () {
		_stage_region_list = new List<fcDataInfoStageRegion>[fcSingleton<fcDataManager>.Instance._other_data._max_continent_number+1];

		if (_stage_open_animation) {
			_stage_open_animator = _stage_open_animation.GetComponent<Animator>();
			_stage_open_animation.SetActive(false);
		}

		_ClearStageRegionList();

		// Because this starts as the selected continent, the first UpdateStageCorutine rebuilds
		// only if the selected difficulty differs from 0 or the continent has changed in the
		// meantime.
		_current_continent = fcSingleton<fcBattleManager>.Instance.p_select_continent;
	}

	/// <summary>
	/// Runs once per continent; later calls return at once because the icon parent is already
	/// recorded.
	/// </summary>
	private void _CreateIconPosition(int continent) {
		if (true == _stage_icon_object_list.ContainsKey(continent)) {
			return;
		}

		GameObject obj = fcResourceManager.LoadPrefabAndInstantiate("UI_StageIconParent_" + continent);
		_stage_icon_object_list.Add(continent, obj);
		fcUIUtil.ChangeParent(obj, _stage_icon_position);

		// Collects the prefab's preset positions into this continent's list, creating the list on
		// first use.
		fcUI_MiniMapPosition[] position_list = obj.GetComponentsInChildren<fcUI_MiniMapPosition>();
		foreach (fcUI_MiniMapPosition script in position_list) {
			List<fcUI_MiniMapPosition> script_list = null;
			if (false == _mini_map_position.TryGetValue(continent, out script_list)) {
				script_list = new List<fcUI_MiniMapPosition>();
				script_list.Add(script);
				_mini_map_position.Add(continent, script_list);
				continue;
			}
			script_list.Add(script);
		}

		// Sorting by stage number keeps the positions in stage order; event positions are appended
		// after the sort, so they come last.
		foreach (List<fcUI_MiniMapPosition> item in _mini_map_position.Values) {
			item.Sort((x, y) => {return x.p_stage.CompareTo(y.p_stage);});
		}

		// Event objects are made only for the selected continent and only once per object index,
		// so two event rows that share an index produce a single position.
		Dictionary<int, int> object_index_list = new Dictionary<int, int>();
		Dictionary<int, fcDataInfoBase> data = fcSingleton<fcDataManager>.Instance.GetDataInfoList(fcE_DATAINFO_TYPE.MinimapEvent);
		foreach (fcDataInfoMinimapEvent script in data.Values) {
			if (script._continent_group_key != fcSingleton<fcBattleManager>.Instance.p_select_continent) {
				continue;
			}
			if (true == object_index_list.ContainsKey(script._object_index)) {
				continue;
			}
			object_index_list.Add(script._object_index, script._object_index);

			// Each event position starts as a 1 by 1 rect at the parent's origin; _UpdateMinimapUI
			// later moves it to its real place from the matching background.
			GameObject event_object = new GameObject("EventObject_" + script._region_key + "_" + script._object_index);
			RectTransform rect_event_object = event_object.AddComponent<RectTransform>();
			fcUIUtil.ChangeParent(event_object, obj);
			fcUIUtil.SetLayerRecursively(event_object, fcLayer.p_ui);
			rect_event_object.localPosition = Vector3.zero;
			rect_event_object.localScale = Vector3.one;
			rect_event_object.sizeDelta = new Vector2(1.0f, 1.0f);

			fcUI_MiniMapPosition event_script = event_object.AddComponent<fcUI_MiniMapPosition>();
			event_script.SetMiniMapPositionInfo(fcE_MiniMap_Position_Type.MinimapEvent, script._region_key, script._object_index);
			List<fcUI_MiniMapPosition> script_list = null;
			// The event position is added only when the continent already has a list, that is,
			// when the prefab held at least one preset position.
			if (true == _mini_map_position.TryGetValue(script._continent_group_key, out script_list)) {
				script_list.Add(event_script);
			}
		}
	}
	
	void Update () {
	}

	/// <summary>
	/// Moves the lock animation to a region counted from the bottom. With 10 regions, region 3 and
	/// stage height 400, the offset is 7 * 400 + 300 = 3100, so the animation sits at y -3100. It
	/// plays only when the animator is not in the default state; with isPauseAnimation it freezes
	/// the opening clip at the given normalized time by setting speed to 0.
	/// </summary>
	public void SetAnimationStageLock(int region, bool isPauseAnimation = false, float pauseNormalizedTime = 0.0f) {
		int invertRegion = _stage_region_list[_current_continent].Count - region;
		float posY = p_stage_size * invertRegion + p_stage_size * 0.75f;
		RectTransform rt = _stage_open_animation.GetComponent<RectTransform>();
		rt.anchoredPosition3D = new Vector3(rt.anchoredPosition3D.x, -posY, rt.anchoredPosition3D.z);

		fcUIUtil.SetActive(_stage_open_animation, true);
		if (_stage_open_animator) {
			AnimatorStateInfo stateInfo = _stage_open_animator.GetCurrentAnimatorStateInfo(0);
			if (stateInfo.IsName("UIA_StageDefaultAni") == false) {
				if (isPauseAnimation) {
					_stage_open_animator.Play("UIA_StageOpenAni", 0, pauseNormalizedTime);
					_stage_open_animator.speed = 0.0f;
				}
				else {
					_stage_open_animator.speed = 1.0f;
					_stage_open_animator.Play("UIA_StageOpenAni");
				}
			}
		}
	}

	/// <summary>
	/// Plays the second opening clip with its sound, waits for the clip's length, then recomputes
	/// the lock. Without an Animator it waits one second and hides the object instead.
	/// </summary>
	public IEnumerator PlayAnimationStageOpen() {
		fcUIUtil.SetActive(_stage_open_animation, true);
		if (_stage_open_animator) {
			_stage_open_animator.speed = 1.0f;
			_stage_open_animator.Play("UIA_StageOpenAni2", 0, 0.0f);

			fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.BATTLE_MAP_CLOUD_1, true, 1f, false);

			// Waits one frame so the animator has entered the new state before its length is read.
			yield return null;

			float waitSeconds = _stage_open_animator.GetCurrentAnimatorStateInfo(0).length;
			yield return new WaitForSeconds(waitSeconds);
		}
		else {
			yield return new WaitForSeconds(1.0f);
			fcUIUtil.SetActive(_stage_open_animation, false);
		}

		yield return null;

		_SetStageLock();
	}

	public void SetAnimationDisable() {
		fcUIUtil.SetActive(_stage_open_animation, false);
	}

	/// <summary>
	/// Detaches every child from the icon holder, which leaves them in the scene without a parent.
	/// </summary>
	private void _ReleaseStageIconList() {
		if (_stage_icon_position) {
			_stage_icon_position.transform.DetachChildren();
		}
	}

	/// <summary>
	/// Resets the region lists and refills them, in data order, from the data manager's regions for
	/// every continent. Sorting by region key happens later, when the minimaps are built.
	/// </summary>
	public void SetStageInfo(fcUI_MiniMapScrollObject mini_map_scroll_object, fcUI_Battle_Mission battle_mission) {
		_ReleaseStageIconList();

		_ClearStageRegionList();

		foreach (var item in fcSingleton<fcDataManager>.Instance._dataStageRegion) {
			List<fcDataInfoStageRegion> data_list = item.Value;
			int continent = item.Key;
			for (int i = 0; i < data_list.Count; ++i) {
				_stage_region_list[continent].Add(data_list[i]);
			}
		}

		_mini_map_scroll_object = mini_map_scroll_object;
		_battle_mission = battle_mission;
	}

	/// <summary>
	/// Starts the rebuild coroutine on the global runner unless one is already running. If the
	/// coroutine finishes before this call returns, _stageInfoDone is already true and the handle
	/// is not kept, so the next call is not blocked.
	/// </summary>
	public void UpdateStageInfo(System.Action DelayAction) {
		if (null != _stageInfoCoroutine) {
			return;
		}

		_stageInfoDone = false;
		Coroutine co = fcUIUtil.EntrustCorutineToGlobal(this.UpdateStageCorutine(DelayAction));
		if (false == _stageInfoDone) {
			_stageInfoCoroutine = co;
		}
	}

	/// <summary>
	/// Rebuilds only when the continent or difficulty has changed. On a change it hides every icon
	/// parent except the current one, rebuilds the minimap backgrounds in region-key order, binds
	/// the icons and then invokes DelayAction.
	/// </summary>
	private IEnumerator UpdateStageCorutine(System.Action DelayAction) {
		bool change_continent = (_current_continent == fcSingleton<fcBattleManager>.Instance.p_select_continent) ? false : true;
		if (change_continent || _current_difficulty != fcSingleton<fcBattleManager>.Instance.selectMissionDifficulty) {
			_current_continent = fcSingleton<fcBattleManager>.Instance.p_select_continent;
			_current_difficulty = fcSingleton<fcBattleManager>.Instance.selectMissionDifficulty;
			_CreateIconPosition(_current_continent);

			if (true == change_continent) {
				foreach (GameObject item in _stage_icon_object_list.Values) {
					item.SetActive(false);
				}
				GameObject currentIconObject = _GetCurrentStageIconObject();
				if (null != currentIconObject) {
					currentIconObject.SetActive(true);
				}
			}

			bool isLoaded = true;
			// 로딩 할 필요가 없다면 처리하지 않는다.
			if (false == _loadedStageDifficulty.Contains(_current_difficulty)) {
				_loadedStageDifficulty.Add(_current_difficulty);
				isLoaded = false;
			}

			List<fcDataInfoStageRegion> add_region_data = new List<fcDataInfoStageRegion>(_stage_region_list[_current_continent]);
			add_region_data.Sort((x, y) => { return x._regionKey.CompareTo(y._regionKey); }); 

			_mini_map_scroll_object.Clear();

			for (int i = 0; i < add_region_data.Count; ++i) {
				if (null == _mini_map_scroll_object) {
					continue;
				}

				// Difficulty is 1-based, so difficulty 2 takes the region's second minimap
				// resource.
				_mini_map_scroll_object.AddMiniMap(add_region_data[i]._mini_map_resource[_current_difficulty - 1]);

				// While the loading scene is active and this difficulty is loading for the first
				// time, each of the first six regions (i from 0 to 5) yields a frame.
				if (fcUI_LoadingSceneManager.instance.p_state != fcUI_LoadingSceneManager.State.None) {
					if (false == isLoaded && 5 >= i) {
						yield return null;
					}
				}
			}

			if (null != _mini_map_scroll_object) {
				_mini_map_scroll_object.UpdateRenderAcitve();
			}

			UpdateStageInfoNormal();
			if (null != DelayAction) {
				DelayAction();
			}
		}

		// Both fields are reset even when nothing was rebuilt, so UpdateStageInfo can start again.
		_stageInfoCoroutine = null;
		_stageInfoDone = true;
	}
	
	// 최근 완료 스테이지 기준으로 바로 열리는 스테이지를 갱신해준다.
	private void _SetStageLock() {
		// A record at a lower difficulty than the selected one locks from region 1. A record at
		// the same difficulty with a region below the count locks the next region; for example,
		// record region 4 of 10 locks region 5 and sets _clear_region to 5. Any other case, such
		// as the last region being cleared, hides the animation. Without a record nothing changes.
		StageRecordInfo stage_record_info = fcSingleton<fcPlayerInfo>.Instance.GetStageRecord(_current_continent);

		if (null != stage_record_info) {
			_clear_region = 10;

			if (stage_record_info._difficulty < fcSingleton<fcBattleManager>.Instance.selectMissionDifficulty) {
				this.SetAnimationStageLock(1);
				_clear_region = 1;
			}
			else if (stage_record_info._difficulty == fcSingleton<fcBattleManager>.Instance.selectMissionDifficulty && stage_record_info._region < _stage_region_list[_current_continent].Count) {
				this.SetAnimationStageLock(stage_record_info._region + 1);
				_clear_region = stage_record_info._region + 1;
			}
			else {
				this.SetAnimationDisable();
			}
		}
	}

	/// <summary>
	/// Set when each of the two binding coroutines started in UpdateStageInfoNormal finishes; the
	/// panel waits on both.
	/// </summary>
	private bool _coSelectedMinimapEnd = false;
	public bool p_CoSelectedMinimapEnd { get { return _coSelectedMinimapEnd; } }
	private bool _coOtherMinimapEnd = false;
	public bool p_CoOtherMinimapEnd { get { return _coOtherMinimapEnd; } }
	/// <summary>
	/// Recomputes the lock unless stage-open animations are queued in the UI manager. It then binds
	/// icons in two coroutines: one for the last played stage's region, which finishes in one
	/// frame, and one for the remaining regions at one per frame. Region 1 is used when no stage
	/// was played or its data is missing.
	/// </summary>
	public void UpdateStageInfoNormal() {
		if (fcSingleton<fcUIManager>.Instance.lstStageOpenAnimationInfo.Count == 0) {
			_SetStageLock();
		}

		_battle_mission.SetBackgourndPositionInfo();

		int curRegion = 1;
		if (fcSingleton<fcBattleManager>.Instance.lastPlayedMissionStage != 0) {
			fcDataInfoStage stage = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>(fcSingleton<fcBattleManager>.Instance.lastPlayedMissionStage, fcE_DATAINFO_TYPE.Stage);
			if (stage != null)
				curRegion = stage._regionGroupKey;
		}

		// Any earlier binding pass is stopped and its flag cleared before a new pass starts.
		if (_coSelectedRegionMinimap != null) {
			StopCoroutine (_coSelectedRegionMinimap);
		}
		_coSelectedMinimapEnd = false;

		List<fcDataInfoStageRegion> stage_region_list = _stage_region_list [_current_continent];
		_coSelectedRegionMinimap = fcUIUtil.EntrustCorutineToGlobal (this._UpdateMinimapUI (new List<fcDataInfoStageRegion>(stage_region_list.FindAll(item => item._regionKey == curRegion)), true));

		if (_coOtherRegionMinimap != null) {
			StopCoroutine (_coOtherRegionMinimap);
		}
		_coOtherMinimapEnd = false;
		_coOtherRegionMinimap = fcUIUtil.EntrustCorutineToGlobal (this._UpdateMinimapUI(new List<fcDataInfoStageRegion> (stage_region_list.FindAll (item => item._regionKey != curRegion)), false));
	}

	Coroutine _coSelectedRegionMinimap, _coOtherRegionMinimap;
	/// <summary>
	/// For each region, fetches its stages at the selected difficulty and updates every position
	/// belonging to that region. Normal and Adventure positions match a stage by type and by sector
	/// index equal to the position's stage number. Event positions use the active event and its
	/// background, and get null data when either is missing.
	/// </summary>
	private IEnumerator _UpdateMinimapUI(List<fcDataInfoStageRegion> stage_region_list, bool isCurRegion = false)
	{
		for (int i = 0; i < stage_region_list.Count; ++i) {
			fcDataInfoStageRegion stage_region_info = stage_region_list[i];

			List<fcDataInfoStage> all_in_region_stage_list = fcSingleton<fcDataManager>.Instance.GetWorldMapStageData(stage_region_info._continent, stage_region_info._regionKey);
			if (null == all_in_region_stage_list || 0 >= all_in_region_stage_list.Count) {
				continue;
			}

			List<fcUI_MiniMapPosition> position_list = null;
			if (false == _mini_map_position.TryGetValue(stage_region_info._continent, out position_list)) {
				continue;
			}

			List<fcDataInfoStage> stage_list = all_in_region_stage_list.FindAll(item => item._difficulty == fcSingleton<fcBattleManager>.Instance.selectMissionDifficulty);

			for (int j = 0; j < position_list.Count; ++j) {
				fcUI_MiniMapPosition minimap_position = position_list[j];
				if (minimap_position.p_region != stage_region_info._regionKey) {
					continue;
				}
				fcDataInfoBase script = null;
				switch (minimap_position.p_mini_map_position_type) {
					case fcE_MiniMap_Position_Type.Normal: script = stage_list.Find(item => item._stageType == StageType.Normal && item._sectorIndex == minimap_position.p_stage); break;
					case fcE_MiniMap_Position_Type.Adventure: script = stage_list.Find(item => item._stageType == StageType.Adventure && item._sectorIndex == minimap_position.p_stage); break;
					case fcE_MiniMap_Position_Type.MinimapEvent: {
							MinimapEventInfo eventInfo = fcSingleton<fcMinimapEventManager>.Instance.GetEventInfo(minimap_position.p_stage);
							fcUI_MiniMapBackgroundObject background_script = _mini_map_scroll_object.GetBackgroundScript(minimap_position.p_stage);
							if (eventInfo != null && background_script != null) {
								script = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMinimapEvent>(eventInfo._key, fcE_DATAINFO_TYPE.MinimapEvent);

								minimap_position.transform.localScale = Vector3.one;
								// Converts the background's speech point into map image space,
								// then lowers it by the height of all regions but one plus 180 so
								// it lines up with the icon parent. For example, stage size 400
								// and 10 regions subtract 3780 from y.
								Vector3 imagePosition = _battle_mission.ConvertPositionBackgroundToImage(background_script.p_speech_position);
								minimap_position.transform.localPosition =
									new Vector3(
										imagePosition.x,
										imagePosition.y - ((_battle_mission.p_stageScrollPanel.GetStageSize() * (_stage_region_list[_current_continent].Count - 1)) + (180f)),
										imagePosition.z
									);

								// Reparents the event position under the current continent's icon
								// parent so it scrolls with the stage icons.
								var icon = _GetCurrentStageIconObject();
								if (icon != null) {
									fcUIUtil.ChangeParent(minimap_position.gameObject, icon);
								}
							}
							
						}
						break;
				}

				// Called even when no data matched, in which case it receives null.
				bool ret = minimap_position.UpdateMinimapUI(script);
			}

			// Only the other-regions pass yields, one region per frame; the current-region pass
			// finishes in the frame it starts.
			if (isCurRegion == false) {
				//한 프레임에 로딩하는 건 이정도가 한계임. 더 많은 UI를 표시할때는 이부분을 더 분리해야함.
				yield return null;
			}
		}

		if (isCurRegion) {
			_coSelectedMinimapEnd = true;
		}
		else {
			_coOtherMinimapEnd = true;
		}
	}

	/// <summary>
	/// Searches the stage's continent list for a non-event position whose icon already holds this
	/// stage's key, so it returns null until the binding coroutines have set the icons.
	/// </summary>
	public fcUI_MiniMapIconStage FindStageIcon(fcDataInfoStage stage_data) {
		if (null == stage_data) {
			return null;
		}

		List<fcUI_MiniMapPosition> position_list = null;
		if (false == _mini_map_position.TryGetValue(stage_data._continentGroupKey, out position_list)) {
			return null;
		}
		
		fcUI_MiniMapPosition script = position_list.Find(item => item.p_icon_ui != null && item.p_icon_ui.p_data != null && item.p_icon_ui.p_data._key == stage_data._key && item.p_mini_map_position_type != fcE_MiniMap_Position_Type.MinimapEvent);
		if (null == script) {
			return null;
		}

		return script.p_icon_ui as fcUI_MiniMapIconStage;
	}

	/// <summary>
	/// Clamps scrolling so the view cannot pass the first locked region. With 10 regions,
	/// _clear_region 5 and stage size 400, the minimum scroll is 5 * 400 + 300 = 2300, the same
	/// offset the lock animation uses. The drag is then forwarded to the minimap backgrounds.
	/// </summary>
	public void OnDrag(fcUI_ScrollRect scroll_rect) {
		if (null == scroll_rect) {
			return;
		}

		float reset_value = (this.p_region_count - _clear_region) * this.p_stage_size + (this.p_stage_size * 0.75f);
		if (scroll_rect.contentScroll <= reset_value) {
			scroll_rect.contentScroll = reset_value;
		}

		if (null != _mini_map_scroll_object) {
			_mini_map_scroll_object.OnDrag(scroll_rect);
		}
	}

	/// <summary>
	/// Searches every continent and returns the first event position with this stage number. It
	/// returns null when there is no match or when the match's icon is not an event icon.
	/// </summary>
	public fcUI_MiniMapIconEvent GetMiniMapIconEvent(int index) {
		fcUI_MiniMapPosition script = null;
		foreach (List<fcUI_MiniMapPosition> position_list in _mini_map_position.Values) {
			script = position_list.Find(item => item.p_stage == index && item.p_mini_map_position_type == fcE_MiniMap_Position_Type.MinimapEvent);
			if (null != script) {
				break;
			}
		}
		if (null == script) {
			return null;
		}
		return script.p_icon_ui as fcUI_MiniMapIconEvent;
	}

	private GameObject _GetCurrentStageIconObject() {
		GameObject ret = null;
		if (true == _stage_icon_object_list.TryGetValue(_current_continent, out ret)) {
			return ret;
		}

		return null;
	}

	/// <summary>
	/// Gives each continent slot a fresh empty list, so indexing by any continent in range never
	/// meets null.
	/// </summary>
	private void _ClearStageRegionList() {
		for (int i = 0; i < _stage_region_list.Length; ++i) {
			_stage_region_list[i] = new List<fcDataInfoStageRegion>();
		}
	}
}

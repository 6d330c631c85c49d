/*
 * Scroll view that hosts a single battle stage scroll item and the minimap background object,
 * sizes its content to the item's stacked regions, and scrolls to the last played stage. Awake
 * anchors the content at the top centre and creates both objects. Start sizes the content and
 * calls UpdateStageDifficulty, which asks the item to rebuild and passes a callback that positions
 * the view once the rebuild is done. The item's OnDrag is attached to both the drag and
 * late-update events, so the scroll limit set by the stage lock is enforced every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class fcUI_BattleStageScrollPanel : fcUI_ScrollRect {
	private fcUI_BattleStageScrollItem _scroll_item;
	private fcUI_MiniMapScrollObject _mini_map_object;

	private fcUI_Battle_Mission _battle_mission = null;

	private System.Action _UpdateStageDifficulty = null;


	private Coroutine _afterStageBoss_Co = null;
	public float _scrollItemSpacing = 10f;
	public float _scrollItemMargin = 250f;
	public fcUI_BattleStageScrollItem p_scroll_item { get { return _scroll_item; } }
	public int p_stage_region_count { get { return (_scroll_item != null ? _scroll_item.p_region_count : 0); } }
	public fcUI_MiniMapScrollObject p_mini_map_object { get { return _mini_map_object; } }
	public Camera p_minimap_camera { get { return (null != _mini_map_object ? _mini_map_object.p_camera : null); } }

	/// <summary>
	/// True only after both icon-binding coroutines of the scroll item have finished.
	/// </summary>
	public bool p_is_complete_minimap_ui {
		get {
			if (null == _scroll_item) {
				return false;
			}
			return _scroll_item.p_CoOtherMinimapEnd && _scroll_item.p_CoSelectedMinimapEnd;
		}
	}

	protected override void Awake () {
		base.Awake();

		content.anchorMin = new Vector2(0.5f, 1);
		content.anchorMax = new Vector2(0.5f, 1);

		_CreateStageScrollList();
	}

	protected override void OnDestroy() {
		base.OnDestroy();

		_scroll_item = null;
	}

	protected override void Start() {
		base.Start();

		_parentScrollRect = fcUI_MainSlidePanelView.instance;
		
		_UpdateContentSize();
		this.UpdateStageDifficulty();
	}

	/// <summary>
	/// Does nothing if an item already exists. Otherwise it loads the minimap object once, then
	/// instantiates the item prefab under the content, anchored top centre with zero size, adding
	/// the component if the prefab lacks it.
	/// </summary>
	private void _CreateStageScrollList () {
		if (null != _scroll_item) {
			return;
		}

		if (null == _mini_map_object) {
			GameObject obj = fcResourceManager.LoadPrefabAndInstantiateSetPos("BattleScrollObject");
			if (null != obj) {
				_mini_map_object = obj.GetComponent<fcUI_MiniMapScrollObject>();
			}
		}

		if (null == content) {
			return;
		}

		GameObject stage_scroll_prefab = fcResourceManager.LoadPrefab("UI_BattleStageScrollItem", fcE_Preload_Type.None, true);
		if (null == stage_scroll_prefab) {
			return;
		}

		GameObject scrollItemObject = Instantiate(stage_scroll_prefab);
		scrollItemObject.name = "StageScrollItem";
		scrollItemObject.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
		fcUI_BattleStageScrollItem script = scrollItemObject.GetComponent<fcUI_BattleStageScrollItem>();
		if (null == script) {
			script = scrollItemObject.AddComponent<fcUI_BattleStageScrollItem>();
		}

		fcUIUtil.ChangeParent(scrollItemObject, content.gameObject);

		RectTransform rect = scrollItemObject.GetComponent<RectTransform>();
		rect.anchorMin = new Vector2(0.5f, 1);
		rect.anchorMax = new Vector2(0.5f, 1);
		rect.sizeDelta = Vector2.zero;

		_defaultContentSize.y = script.ComputePreferredHeight;

		script.SetStageInfo(_mini_map_object, _battle_mission);

		_scroll_item = script;
		// Registered for late update as well, so the scroll clamp also holds while the view moves
		// without a drag.
		listenerOnDrag.AddListener(_scroll_item.OnDrag);
		listenerLateUpdate.AddListener(_scroll_item.OnDrag);
	}

	/// <summary>
	/// A region boss as the last stage takes the boss path: the view is pinned until all icons are
	/// bound, then restored to the saved scroll rate. The saved boss key is reset to 0 afterwards,
	/// so later calls take the normal path. In both paths the delayed action runs right away, and
	/// again when the rebuild finishes.
	/// </summary>
	public void UpdateStageDifficulty() {
		fcDataInfoStage stage_data = _LastStageData();

		if (stage_data != null && stage_data._stageType == StageType.RegionBoss) {
			if (_scroll_item != null) {
				_scroll_item.UpdateStageInfo(this.UpdateStageDifficultyDelay_AfterStageBoss);
			}
			this.UpdateStageDifficultyDelay_AfterStageBoss();
			fcSingleton<fcPlayerInfo>.Instance._lastMiniMapInfo_StageBoss.SetStageKey(0);
		}
		else {
			if (_scroll_item != null) {
				_scroll_item.UpdateStageInfo(this.UpdateStageDifficultyDelay);
			}
			this.UpdateStageDifficultyDelay();
		}
	}

	/// <summary>
	/// Stops any earlier wait so that only one restore runs at a time.
	/// </summary>
	private void UpdateStageDifficultyDelay_AfterStageBoss() {
		if (null != _afterStageBoss_Co) {
			fcGlobalObject.p_GlobalObject.StopCoroutine(_afterStageBoss_Co);
			_afterStageBoss_Co = null;
		}

		_afterStageBoss_Co = fcUIUtil.EntrustCorutineToGlobal(_UpdateAfterStageBoss());
	}
	private IEnumerator _UpdateAfterStageBoss() {
		_UpdateContentSize();

		//일단 모두 다 로드가 완료되었는지 기다렸다가 이동한다. 한 번에 처리하고 가정하는 것.
		while(true) {
			// Each frame until both binding passes report done, the view is held at scroll rate 1;
			// only then is the saved rate applied.
			if (p_is_complete_minimap_ui == true) {
				break;
			}
			this.contentScrollRate = 1f;
			yield return null;
		}

		this.SetAutoScrollRate(fcSingleton<fcPlayerInfo>.Instance._lastMiniMapInfo_StageBoss.p_Scroll_rate, false);
	}

	/// <summary>
	/// Looks up the last stage's icon only when the stage belongs to the selected continent and
	/// difficulty; otherwise the view falls back to scroll rate 1.
	/// </summary>
	private void UpdateStageDifficultyDelay() {
		fcUI_MiniMapIconStage select_icon = null;

		fcDataInfoStage stage_data = _LastStageData();
		if (null != stage_data && fcSingleton<fcBattleManager>.Instance.p_select_continent == stage_data._continentGroupKey && fcSingleton<fcBattleManager>.Instance.selectMissionDifficulty == stage_data._difficulty) {
			select_icon = _scroll_item.FindStageIcon(stage_data);
		}

		_UpdateContentSize();
		this._UpdatePosition(select_icon);
	}

	/// <summary>
	/// Places the item at the top of the content and sets the content height to the item's full
	/// height, keeping the wider of the default and current widths.
	/// </summary>
	private void _UpdateContentSize() {
		if (null == _scroll_item) {
			return;
		}

		float anchored_y = 0;
		RectTransform rt = _scroll_item.GetComponent<RectTransform>();
		rt.anchoredPosition3D = new Vector3(0, anchored_y, 0);
		anchored_y -= _scroll_item.ComputePreferredHeight;

		content.sizeDelta = new Vector2(Mathf.Max(_defaultContentSize.x, content.sizeDelta.x), _scroll_item.ComputePreferredHeight);
	}

	/// <summary>
	/// Centres the icon's parent in the view. With parent y -2000, view height 800 and stage size
	/// 400, the center is -1600 and the margin 200, so the target offset is 1800; dividing it by
	/// contentScrollSize gives the rate.
	/// </summary>
	private void _UpdatePosition(fcUI_MiniMapIconStage select_icon) {
		if (null == _scroll_item) {
			return;
		}

		if (select_icon != null) {
			RectTransform rect = select_icon.transform.parent.GetComponent<RectTransform>();
			float center = rect.anchoredPosition3D.y + rectTransformBase.sizeDelta.y * .5f;
			float firstStartMargin = this.GetStageSize() * .5f;
			float anchoredYPos = -((center) - firstStartMargin);
			this.SetAutoScrollRate(anchoredYPos / contentScrollSize, false);

		} else {
			this.contentScrollRate = 1f;
		}
	}

	public void SelectMissionStage(fcDataInfoStage stage_data, bool show_stage_ui = true) {
		if (null == _scroll_item) {
			return;
		}
		
		SelectMissionStage(_scroll_item.FindStageIcon(stage_data), show_stage_ui);
	}

	public void SelectMissionStage(fcUI_MiniMapIconStage selectedStage, bool show_stage_ui = true) {
		if (null == selectedStage) {
			return;
		}
		
		this._UpdatePosition(selectedStage);

		if (show_stage_ui) {
			fcSingleton<fcUIManager>.Instance.OpenStageInfoUI(selectedStage.dataInfoStage);
		}
	}

	/// <summary>
	/// Clicks that end a drag are ignored.
	/// </summary>
	public override void OnPointerClick(PointerEventData eventData) {
		if (false == _isDragged) {
			base.OnPointerClick(eventData);

			//콘텐츠 클릭시 이벤트 추가
			this.SelectMissionStage((fcUI_MiniMapIconStage)null);
		}
	}

	/// <summary>
	/// Unparenting first removes the item from the content at once, since Destroy only takes effect
	/// at the end of the frame.
	/// </summary>
	private void _DestroyBattleStageScrollList() {
		if (null != _scroll_item) {
			_scroll_item.gameObject.transform.SetParent(null);
			GameObject.Destroy(_scroll_item.gameObject);
		}

		_scroll_item = null;
	}

	public float GetStageSize() {
		if (null == _scroll_item) {
			return 0;
		}

		return _scroll_item.p_stage_size;
	}

	/// <summary>
	/// 마지막으로 선택한 스테이지
	/// </summary>
	private fcDataInfoStage _LastStageData() {
		// Prefers the saved region boss key over the last played stage. Only enabled Normal,
		// Adventure or RegionBoss stages are returned, and a Normal stage must be on the selected
		// continent.
		int lastStageKey = 0;
		if (fcSingleton<fcPlayerInfo>.Instance._lastMiniMapInfo_StageBoss.p_LastStageBossStageKey != 0) {
			lastStageKey = fcSingleton<fcPlayerInfo>.Instance._lastMiniMapInfo_StageBoss.p_LastStageBossStageKey;
		}
		else {
			lastStageKey = fcSingleton<fcBattleManager>.Instance.lastPlayedMissionStage;
		}

		if (lastStageKey == 0) {
			return null;
		}

		fcDataInfoStage data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage> (lastStageKey, fcE_DATAINFO_TYPE.Stage);
		if (data == null) {
			return null;
		}

		if (data._stageType == StageType.Normal || data._stageType == StageType.Adventure || data._stageType == StageType.RegionBoss) {
			if (data.IsEnableStage() == true) {
				if (data._stageType == StageType.Normal) {
					if (data._continentGroupKey != fcSingleton<fcBattleManager>.Instance.p_select_continent) { // 대륙이 다르면 null
						return null;
					}
				}
				return data;
			}
		}
		return null;
	}

	public GameObject GetPickObject(Vector2 mouse_position) {
		if (null == _mini_map_object) {
			return null;
		}

		return _mini_map_object.GetPickObject(mouse_position);
	}

	public fcUI_MiniMapIconEvent GetMiniMapIconEvent(int index) {
		if (null == _scroll_item) {
			return null;
		}

		return _scroll_item.GetMiniMapIconEvent(index);
	}

	public void SetBattleMission(fcUI_Battle_Mission battle_mission) {
		_battle_mission = battle_mission;
	}
}

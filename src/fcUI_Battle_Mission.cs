/*
 * Drives the mission minimap slide page. It ties together the stage scroll panel, a difficulty
 * dropdown, a region-reward gauge and button, the region boss and training buttons, and player
 * buff icons. _OnAwake wires these, and each frame Update works out which region is in view from
 * the scroll offset. When the continent or region changes, Update refreshes the reward gauge, the
 * quest check and the region-filtered buff icons. Work from elsewhere arrives through sync events
 * bound in Inner_Bind and UI messages routed by _BindFunction. Stage unlock animations are taken
 * one at a time from the UI manager's shared queue, with input blocked on three canvases until
 * each one finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Enter, Leave and SlideCompletion satisfy fcUI_ISubPanel. Enter repeats the minimap-on and
/// reward-request steps that _OpenUI runs when the minimap is shown.
/// </summary>
public class fcUI_Battle_Mission : fcUIBase
    , fcUI_ISubPanel
{

	[SerializeField]
	private Slider		_region_reward_gauge_bar		= null;		// 보상 게이지바
	[SerializeField]
	private Text		_region_reward_point			= null;		// 포인트
	[SerializeField]
	private Text		_region_reward_remain_time		= null;		// 남은시간
	[SerializeField]
	private fcUIButton	_btn_region_reward				= null;		// 지역 리워드 버튼
	/// <summary>
	/// Not serialized: _OnAwake takes it from the Image on the region reward button, and
	/// _UpdateRegionReward swaps its sprite by reward level.
	/// </summary>
	private Image		_img_region_rewardIcon			= null;
	/// <summary>
	/// Found under the reward button's "NoticeIcon" child and started hidden. _UpdateRegionReward
	/// shows it only while some earned rewards are still unclaimed.
	/// </summary>
	private GameObject	_region_reward_notice			= null;		// 지역 리워드 업무중
	private Text		_region_reward_notice_text		= null;		// 지역 리워드 업무 수
	[SerializeField]
	private Text		_region_reward_clear_text		= null;		// 지역 리워드 모두 완료시 텍스트 출력
	[SerializeField]
	private Image		_region_reward_handle			= null;		// 지역 리워드 보상받을수있음을 나타내주는핸들
	[SerializeField]
	private fcUIButton	_region_reward_desc				= null;		// 지역 리워드 물음표(도움말)
	[SerializeField]
	private Text		_txtStageName					= null;
	[SerializeField]
	private RawImage	_minimap_image					= null;
	[SerializeField]
	private fcUIButton	_btnRegionQuest					= null;
	[SerializeField]
	private GameObject	_goNotice						= null;		// 새로운지역게임퀘스트업무 알림
	/// <summary>
	/// Looked up under _goNotice's "NoticeText" child in _OnAwake; holds the completed region quest
	/// count.
	/// </summary>
	private Text		_txtNotice						= null;		// 알림 갯수
	[SerializeField]
	private fcUIButton	_button_region_boss				= null;
	[SerializeField]
	private fcUIButton	_button_test_mission			= null;

	/// <summary>
	/// Created on the first call that marks a reward as receivable. After that it is only toggled,
	/// never recreated.
	/// </summary>
	private fcEffectObject					_effectReward;
	/// <summary>
	/// Pulse animation on the reward button; it is kept disabled except while the current gauge
	/// tier is full.
	/// </summary>
	private fcUI_ActionScale					_region_reward_action_scale	= null;
	private fcUI_BattleStageScrollPanel		_stageScrollPanel;
	private fcUIButton						_btnSelectDifficulty;
	private Text							_txtSelectDifficulty;
	private Image							_imgSelectDifficulty;
	private GameObject						_goDropMenuDifficulty;
	private GridLayoutGroup                 _gridLayoutGroup;
    /// <summary>
    /// Filled in child order Btn_Difficult1, Btn_Difficult2, ..., so list index k holds the button
    /// for difficulty k + 1.
    /// </summary>
    private List<fcUIButton>				_lstDropMenuMissionDifficult = new List<fcUIButton>();
	/// <summary>
	/// Keeps a second unlock coroutine from starting. Unity stops coroutines when the object is
	/// deactivated, so OnDisable clears this flag; otherwise a later _UpdateStageOpenAnimation
	/// would never start the next animation.
	/// </summary>
	private bool							_isPlayingStageOpenAnimation = false;
	/// <summary>
	/// -1 never matches a real value, so the first Update always triggers a refresh. A stored
	/// region is never below 1 after Update has run.
	/// </summary>
	private int								_current_continent = -1;
	private int								_current_region = -1;

	/// <summary>
	/// Both are created lazily by SetBackgourndPositionInfo and used only for converting minimap
	/// world positions into image coordinates.
	/// </summary>
	private RectTransform					_image_rect_trans = null;
	private Camera							_copy_camera = null;
	/// <summary>
	/// Holds one icon per buff key. Icons for other regions are detached (parent null) and hidden
	/// rather than destroyed, so they can be reattached when their region comes into view.
	/// </summary>
	private List<fcUI_PlayerBuffIcon>		_player_buff_icons = new List<fcUI_PlayerBuffIcon>();
	private GameObject						_buff_icon_position = null;
	private GameObject						_buff_icon_area = null;

	/// <summary>
	/// The integer values are the _sub_type carried by UI messages to this panel, so reordering the
	/// members changes which handler a sender reaches.
	/// </summary>
	public enum fcE_Sub_Type
	{
		SelectStage = 0,
		FocusStage,
		FocusRegion,
		UpdateStageInfo,
		UpdateRegionReward,
		UpdateCompleteRegionQuestCount,
		RefreshRegionBoss,
		SaveMiniMapPos,

		UpdateAll,
	}

	public override fcE_UI_Type p_ui_type
	{
		get
		{
			return fcE_UI_Type.Slide_Mission_Minimap;
		}
	}

	/// <summary>
	/// 미니맵 이미지.
	/// </summary>
	public RawImage p_minimap_image
	{
		get
		{
			return _minimap_image;
		}
	}

	/// <summary>
	/// 스테이지 스크롤 패널.
	/// </summary>
	public fcUI_BattleStageScrollPanel p_stageScrollPanel
	{
		get
		{
			return _stageScrollPanel;
		}
	}

	/// <summary>
	/// Runs once to look up child objects and attach listeners. It finishes by setting the boss
	/// button and reward gauge from the current data.
	/// </summary>
	protected override void _OnAwake()
	{
		// 스테이지 스크롤 패널을 찾기
		fcUIUtil.FindComponent(gameObject, "Scroll_MissionSelect", ref _stageScrollPanel, false);
		// 스크롤 패널 자기 자신(BattleMission)을 등록.
		_stageScrollPanel.SetBattleMission(this);
		
		// 버튼 이벤트.
		fcUIButton uiButton = _stageScrollPanel.gameObject.GetComponent<fcUIButton>();
		// Reuses or adds an fcUIButton on the scroll panel so a tap anywhere on the map reaches
		// _MinimapPicking. The empty sound name and Transition.None give map taps no press
		// feedback.
		if (uiButton == null)
			uiButton = _stageScrollPanel.gameObject.AddComponent<fcUIButton>();
		uiButton.soundNamePressRelease = string.Empty;
		uiButton.transition = Selectable.Transition.None;
		uiButton.onClick.AddListener(() => {
			_MinimapPicking();
		});


		fcUIUtil.FindComponent(gameObject, "Btn_DifficultySelect", ref _btnSelectDifficulty, false);
		if (_btnSelectDifficulty)
		{
			fcUIUtil.FindComponent(_btnSelectDifficulty.gameObject, "Text", ref _txtSelectDifficulty, false);
			_imgSelectDifficulty = _btnSelectDifficulty.gameObject.GetComponent<Image>();
		}

		if (_btnSelectDifficulty)
			_btnSelectDifficulty.onClick.AddListener(_OnHandle_OpenMenuSelectDifficulty);

		// 난이도 선택 메뉴.
		_goDropMenuDifficulty = fcUIUtil.FindChild(gameObject, "DropdownMenu");
		if (_goDropMenuDifficulty)
		{
            _gridLayoutGroup = _goDropMenuDifficulty.GetComponent<GridLayoutGroup>();

            // Open-ended loop that stops at the first missing Btn_DifficultN or at one without an
            // fcUIButton. Children Btn_Difficult1..3 give three buttons.
            for (int i = 1; ; ++i)
			{
				GameObject goButtonDifficult = fcUIUtil.FindChild(_goDropMenuDifficulty, "Btn_Difficult" + i.ToString());
				if (!goButtonDifficult)
					break;

				fcUIButton btnSelectStageDifficult = goButtonDifficult.GetComponent<fcUIButton>();
				if (!btnSelectStageDifficult)
					break;

				// A fresh local per iteration is captured; the lambdas would otherwise share the
				// single for-loop variable i and all see its final value.
				int difficulty = i;
				btnSelectStageDifficult.onClick.AddListener(() => {
					OnHandle_SelectDifficulty(difficulty);
				});
				// Label key follows the same "UI_MissionDifficulty" + number pattern that
				// UpdateSelectMissionDifficulty uses for the selected difficulty.
				fcUIUtil.SetGameTextToChild(btnSelectStageDifficult.gameObject, "Text", "UI_MissionDifficulty" + i.ToString());
				_lstDropMenuMissionDifficult.Add(btnSelectStageDifficult);
			}

			// The dropdown starts closed; only _OnHandle_OpenMenuSelectDifficulty opens it, and it
			// closes on selection or on an UpdateAll message.
			fcUIUtil.SetActive(_goDropMenuDifficulty, false);
		}

		//         지역별 리워드 정보 초기화
		if (_btn_region_reward)
		{
			_btn_region_reward.onClick.AddListener(OnRegionRewardPopup);
			// The pulse stays off until _UpdateRegionReward finds a full gauge.
			_region_reward_action_scale = _btn_region_reward.gameObject.GetComponent<fcUI_ActionScale>();
			if (_region_reward_action_scale != null)
				_region_reward_action_scale.enabled = false;

			_img_region_rewardIcon = _btn_region_reward.gameObject.GetComponent<Image>();

			_region_reward_notice = fcUIUtil.FindChild(_btn_region_reward.gameObject, "NoticeIcon");
			if (_region_reward_notice != null)
			{
				fcUIUtil.FindComponent(_region_reward_notice, "NoticeText", ref _region_reward_notice_text, false);
				_region_reward_notice.gameObject.SetActive(false);
			}
		}


		// 지역 게임 퀘스트
		if (_btnRegionQuest)
		{
			_btnRegionQuest.onClick.AddListener(() => {
				OnHandle_RegionQuest();
			});
			_btnRegionQuest.gameObject.SetActive(false);
		}
		if (_goNotice)
		{
			fcUIUtil.FindComponent(_goNotice, "NoticeText", ref _txtNotice, false);
		}
		if(_region_reward_clear_text != null)
			_region_reward_clear_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_RegionReward_Completed");
		if (_region_reward_desc != null)
		{
			// The help tooltip stays up only while the ? button is held. It is anchored to the
			// gauge bar, 70 units above it, and is closed on release.
			_region_reward_desc.onPressDown.AddListener(() =>
			{
				fcUI_PlayerTooltip.p_instance.ShowNormalTooltip(_region_reward_gauge_bar.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Battle_RegionReward_Help"), new Vector3(0, 70, 0), gameObject);
			});
			_region_reward_desc.onPressUp.AddListener(() =>
			{
				fcUI_PlayerTooltip.p_instance.CloseTooltip();
			});
		}
		
		// The buff area is hidden until _AddPlayerBuffIcon or _RegionUpdatePlayerBuffIcon finds an
		// icon to show.
		_buff_icon_position = fcUIUtil.FindChild(gameObject, "BuffIconPosition");
		if (_buff_icon_position != null)
		{
			_buff_icon_position.SetActive(false);

			_buff_icon_area = fcUIUtil.FindChild(_buff_icon_position, "BuffIconArea");
		}

		if (_button_test_mission != null)
		{
			Text name = fcUIUtil.FindComponent<Text>(_button_test_mission.gameObject, "Text");
			name.text = fcSingleton<fcGameText>.Instance.GetText("UI_TrainningStageButton");
			_button_test_mission.gameObject.SetActive(true);

			_button_test_mission.onClick.AddListener(() =>
			{
				fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_TrainningStageOptionPopup);
			});
		}
		_button_region_boss.onClick.AddListener(() =>
		{
			fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_StageBoss);
		});

		// Sets the initial state before Update has chosen a region; Update calls
		// _UpdateRegionReward again once it has computed one.
		_RefreshRegionBoss();
		_UpdateRegionReward();
	}

	/// <summary>
	/// 현재위치를 기준으로 top parents 위치
	/// </summary>
	/// <param name="target">Target.</param>
	/// <param name="targetParents">Target parents.</param>
	private Vector3 GetPositionToTargetParents( GameObject target, GameObject targetParents )
	{
		if( target == null )
			return Vector3.zero;

		if( targetParents == null )
			return Vector3.zero;

		// Adds each ancestor's localPosition up the chain, including targetParents itself. With
		// target at (10,0), its parent at (5,0) and targetParents at (2,0), the result is (17,0).
		Vector3 position_result = target.transform.localPosition;

		Transform targetParent = null;	
		while( targetParent != targetParents.transform ) {
			targetParent = (targetParent == null) ? target.transform.parent : targetParent.parent;
			if( targetParent != null ) {
				position_result += targetParent.localPosition;
			}
		}

		return position_result;
	}
	
	protected override void Inner_Bind()
	{
		// Each Bind here has a matching UnBind in Inner_UnBind with the same handler; add or
		// remove them in pairs.
		base.Inner_Bind();

		// 스테이지 선택.
		Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_Mission_SelectStage, _SelectStage);
		Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_Mission_AddPlayerBuffInfo, _AddPlayerBuffInfoAck);
		Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_Mission_Remove_Player_Buff, _RemovePlayerBuffIcon);
		Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_Mission_MinimapEvent_Update, _UpdateMinimapEvent);

		Bind<fcSyncSendInfo_MinimapRewardEffect>(fcE_SyncSpecific.Battle_Mission_Minimap_RewardEffect, _RewardEffect);
	}

	protected override void Inner_UnBind()
	{
		base.Inner_UnBind();

		// 스테이지 선택.
		UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_Mission_SelectStage, _SelectStage);
		UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_Mission_AddPlayerBuffInfo, _AddPlayerBuffInfoAck);
		UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_Mission_Remove_Player_Buff, _RemovePlayerBuffIcon);
		UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_Mission_MinimapEvent_Update, _UpdateMinimapEvent);

		UnBind<fcSyncSendInfo_MinimapRewardEffect>(fcE_SyncSpecific.Battle_Mission_Minimap_RewardEffect, _RewardEffect);
	}

	/// <summary>
	/// Runs before the first Update while _current_region is still -1, so icons for specific
	/// regions are hidden until Update applies the region filter.
	/// </summary>
	private void Start()
	{
		_UpdatePlayerBuffIcon();
	}


	protected override void _OpenUI(object param)
	{
		base._OpenUI( param );

		// Each open resets the battle manager to normal stages before the stage info and unlock
		// queue are processed.
		fcSingleton<fcBattleManager>.Instance.currentStageType = StageType.Normal;
		_UpdateStageInfo();

		// With no current slide panel info the minimap is shown; otherwise it is shown only when
		// the current panel is Slide_Mission_Panel.
		bool is_show_minimap = true;
		fcUI_MainSlidePanelView.PanelInfo current_panel_info = fcUI_MainSlidePanelView.instance.GetCurrentPanelInfo();
		if (current_panel_info != null)
			is_show_minimap = current_panel_info._panel.p_ui_type == fcE_UI_Type.Slide_Mission_Panel;

		if (is_show_minimap)
		{
			// 미니맵 표시 On Off,
			_ShowMinimapOnOff(true);
			// 지역별 보상정보 서버에 요청
			_SendRegionRewardInfoList();
		}

		// The training button is visible only while the Training content is open for the player.
		_button_test_mission.gameObject.SetActive(fcSingleton<fcPlayerInfo>.Instance.IsOpenContents(CONTENT_TYPE.Training));
	}

	private void OnDisable()
	{
		_isPlayingStageOpenAnimation = false;
	}

	private void Update()
	{
		if ( _stageScrollPanel != null ) {
			// Takes the content position at the middle of the viewport and divides it by the stage
			// height to count stages scrolled past. For example, scroll 1000 and view height 800
			// give 1400; with stage size 500 that is 2.8, truncated to 2; with 5 regions the
			// region index is 5 - 2 = 3.
			float targetScroll = _stageScrollPanel.contentScroll + _stageScrollPanel.rectTransformBase.sizeDelta.y * 0.5f;
			targetScroll /= _stageScrollPanel.GetStageSize();

			int targetRegionIndex = _stageScrollPanel.p_stage_region_count - (int)targetScroll;
			// The refreshes below run only when the continent or the computed region index differs
			// from the stored pair.
			if (_current_continent != fcSingleton<fcBattleManager>.Instance.p_select_continent || _current_region != targetRegionIndex) {
				_current_continent = fcSingleton<fcBattleManager>.Instance.p_select_continent;
				_current_region = targetRegionIndex;

				// Regions start at 1, so a computed index of zero or less is stored as 1.
				if (_current_region < 1)
					_current_region = 1;
				_UpdateRegionReward();

				UpdateCheckRegionQuest();

				// 지역별 버프 처리 시작
				_RegionUpdatePlayerBuffIcon();
			}
		}
	}

	/// <summary>
	/// 미니맵 클릭처리.
	/// </summary>
	private void _MinimapPicking()
	{
		// UV 좌표계 변환.	
		Vector2 v = Input.mousePosition;
		// Converts the mouse position into minimap texture pixels. The steps subtract the image's
		// y position and half the screen size, then divide by lossyScale to reach the image's
		// local rect space.
		RectTransform trans = _minimap_image.rectTransform;
		v.y -= trans.position.y;

		v.x -= Screen.width * 0.5f;
		v.y -= Screen.height * 0.5f;

		v.x /= trans.lossyScale.x;
		v.y /= trans.lossyScale.y;

		// Only taps inside the image rect are handled; anything outside is ignored.
		if (trans.rect.Contains(v)) {
			v.x += Mathf.Abs(trans.rect.x);
			v.y += Mathf.Abs(trans.rect.y);

			Texture texture = _minimap_image.mainTexture;

			// Shifts the rect so its bottom-left corner is (0,0), then scales local units to
			// texture pixels across the visible uvRect part. With a 1024-wide texture, uvRect
			// width 0.5 and sizeDelta.x 512, the factor is 1.
			v.x *= texture.width * _minimap_image.uvRect.width / trans.sizeDelta.x;
			v.y *= texture.height * _minimap_image.uvRect.height / trans.sizeDelta.y;

			// Adds the uvRect offset in pixels; uvRect.x 0.25 on a 1024-wide texture adds 256.
			v.x += texture.width * _minimap_image.uvRect.x;
			v.y += texture.height * _minimap_image.uvRect.y;

			// 미니맵 화면에서  오브젝트 얻어와. 이벤트를 만들어라.
			GameObject hit_object = _stageScrollPanel.GetPickObject(v);
			if (hit_object != null) {
				fcUI_MiniMapBackgroundObject map_object = hit_object.GetComponent<fcUI_MiniMapBackgroundObject>();
				if (map_object == null)
					map_object = hit_object.GetComponentInParent<fcUI_MiniMapBackgroundObject>();

				if (map_object != null) {
					map_object.Action();

					// Any icon event registered under the same index as the background object runs
					// after the object's own action.
					fcUI_MiniMapIconEvent icon_event = _stageScrollPanel.GetMiniMapIconEvent(map_object.p_index);
					if (icon_event != null) {
						icon_event.Action();
					}
				}
			}
		}
	}

	/// <summary>
	/// 스테이지 선택했을 때 정보 갱신.
	/// </summary>
	private void _UpdateStageInfo()
	{
		// Stage info refresh consists of running the unlock-animation queue step.
		_UpdateStageOpenAnimation();
	}

	/// <summary>
	/// 스테이지 오픈 연출.
	/// </summary>
	private void _UpdateStageOpenAnimation()
	{
		// Looks only at the head of the UI manager's queue. An empty queue just refreshes the
		// difficulty and tells the mission panel to refresh.
		if (fcSingleton<fcUIManager>.Instance.lstStageOpenAnimationInfo.Count > 0) {
			fcUI_StageOpenAnimationInfo animationInfo = fcSingleton<fcUIManager>.Instance.lstStageOpenAnimationInfo[0];
			// A next-difficulty entry drops the whole queue and switches the mission panel to that
			// entry's difficulty on the current continent.
			if (animationInfo.p_is_next_difficulty) {
				fcSingleton<fcUIManager>.Instance.lstStageOpenAnimationInfo.Clear();
				
				fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Panel, (int)fcUI_BattlePanel.fcE_Sub_Type.ChangeContinent
					, fcSingleton<fcBattleManager>.Instance.p_select_continent
					, animationInfo.difficult
					);
			}
			else if (_isPlayingStageOpenAnimation == false) {
				_isPlayingStageOpenAnimation = true;

				// Top, Base, Slide Ui 조작 못하게.
				fcSingleton<fcUIManager>.Instance.GetCanvas(fcE_Canvas_SortOrder.SlideUI).GetComponent<GraphicRaycaster>().enabled = false;
				fcSingleton<fcUIManager>.Instance.GetCanvas(fcE_Canvas_SortOrder.BaseUI).GetComponent<GraphicRaycaster>().enabled = false;
				fcSingleton<fcUIManager>.Instance.GetCanvas(fcE_Canvas_SortOrder.TopUI).GetComponent<GraphicRaycaster>().enabled = false;

				UpdateSelectMissionDifficulty();
				StartCoroutine(_PlayUpdateStageOpenAnimation());
			}
		}
		else {
			UpdateSelectMissionDifficulty();
			fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Panel, (int)fcUI_BattlePanel.fcE_Sub_Type.Refresh);
		}
	}

	/// <summary>
	/// 타겟 스테이지 해금 연출 플레이.
	/// </summary>
	/// <returns></returns>
	private IEnumerator _PlayUpdateStageOpenAnimation()
	{
		// 리프레시 그래픽(해금 대상 스테이지) 그래픽 딴걸로 체인지.
		yield return null;
		// Reads the head entry one frame later without removing it. The entry stays queued until
		// the animation completes.
		fcUI_StageOpenAnimationInfo animationInfo = fcSingleton<fcUIManager>.Instance.lstStageOpenAnimationInfo[0];
		// Shows the target region's stage as locked right away, before the loading screen has
		// faded.
		_stageScrollPanel.p_scroll_item.SetAnimationStageLock(animationInfo.regionKey, true, 0.01f);

		// 로딩 씬이 다 사라졌을 때.
		while (fcUI_LoadingSceneManager.instance.canvasGroup.alpha != 0)
			yield return null;

		// 스크롤 속도 서서히.
		// 타겟 스테이지로 스크롤 옮기기.
        float defaultScrollSpeedRate = _stageScrollPanel.autoScrollSpeedRate;
        // Auto-scroll is slowed to 0.6 and aimed a quarter stage above the current scroll. Scroll
        // 2000, stage size 400 and content size 8000 give (2000 - 100) / 8000 = 0.2375. The
        // original speed is restored once auto-scroll stops.
        _stageScrollPanel.autoScrollSpeedRate = 0.6f;
        _stageScrollPanel.SetAutoScrollRate(((_stageScrollPanel.contentScroll - _stageScrollPanel.p_scroll_item.p_stage_size * 0.25f) / _stageScrollPanel.contentScrollSize), false);

		yield return null;
		// 오토 스크롤이 끝나길 기다린다.
		while (_stageScrollPanel.isAutoScrollRate)
			yield return null;

		_stageScrollPanel.autoScrollSpeedRate = defaultScrollSpeedRate;

		yield return null;
		// 스테이지 해금 연출 및 그래픽 변경.
		yield return StartCoroutine(_stageScrollPanel.p_scroll_item.PlayAnimationStageOpen());

		// 마무리.
		yield return null;
		// Top, Base, Slide Ui 조작 못하게 했던거 풀어주기.
		fcSingleton<fcUIManager>.Instance.GetCanvas(fcE_Canvas_SortOrder.SlideUI).GetComponent<GraphicRaycaster>().enabled = true;
		fcSingleton<fcUIManager>.Instance.GetCanvas(fcE_Canvas_SortOrder.BaseUI).GetComponent<GraphicRaycaster>().enabled = true;
		fcSingleton<fcUIManager>.Instance.GetCanvas(fcE_Canvas_SortOrder.TopUI).GetComponent<GraphicRaycaster>().enabled = true;

		// Removes the finished entry, then calls _UpdateStageOpenAnimation again so the next
		// queued entry starts or the panel refreshes.
		fcSingleton<fcUIManager>.Instance.lstStageOpenAnimationInfo.RemoveAt(0);
		_isPlayingStageOpenAnimation = false;
		_UpdateStageOpenAnimation();
	}

	/// <summary>
	/// 난이도 선택 버튼이 눌림.
	/// </summary>
	private void _OnHandle_OpenMenuSelectDifficulty()
	{
		// Toggles the dropdown. On opening, difficulty 1 is always offered and button k is shown
		// only if the continent record's difficulty is at least k. A record difficulty of 2 shows
		// buttons 1 and 2; with no record, only button 1 is shown.
		fcUIUtil.SetActive(_goDropMenuDifficulty, !_goDropMenuDifficulty.activeInHierarchy);
		if (_goDropMenuDifficulty.activeInHierarchy)
		{
			StageRecordInfo record = fcSingleton<fcPlayerInfo>.Instance.GetStageRecord(fcSingleton<fcBattleManager>.Instance.p_select_continent);
			int index = 1;
			foreach (fcUIButton button in _lstDropMenuMissionDifficult)
			{
				if (index == 1)
					button.SetActive(true);
				else
					button.SetActive(record != null && record._difficulty >= index);

				++index;
			}

            // GridLayoutGroup skips inactive children, so the recomputed preferred height fits
            // just the visible buttons, and the menu is resized to it.
            if (_gridLayoutGroup) {
                _gridLayoutGroup.CalculateLayoutInputHorizontal();
			    _gridLayoutGroup.CalculateLayoutInputVertical();

				RectTransform rt = _goDropMenuDifficulty.GetComponent<RectTransform>();
				Vector2 s = rt.sizeDelta;
				s.y = _gridLayoutGroup.preferredHeight;
				rt.sizeDelta = s;
			} 
		}
	}

	/// <summary>
	/// Reapplies the difficulty only when it changes; the menu closes either way.
	/// </summary>
	private void OnHandle_SelectDifficulty(int difficulty)
	{
		if (fcSingleton<fcBattleManager>.Instance.selectMissionDifficulty != difficulty)
		{
			fcSingleton<fcBattleManager>.Instance.selectMissionDifficulty = difficulty;
			UpdateSelectMissionDifficulty();

			UpdateCheckRegionQuest();
		}

		fcUIUtil.SetActive(_goDropMenuDifficulty, false);
	}

	/// <summary>
	/// Updates the label, the icon sprite and the scroll panel's stage display for the selected
	/// difficulty.
	/// </summary>
	private void UpdateSelectMissionDifficulty()
	{
		StageRecordInfo record_stage = fcSingleton<fcPlayerInfo>.Instance.GetStageRecord(fcSingleton<fcBattleManager>.Instance.p_select_continent);

		if (_txtSelectDifficulty)
		{
			_txtSelectDifficulty.text = fcSingleton<fcGameText>.Instance.GetText("UI_MissionDifficulty" + fcSingleton<fcBattleManager>.Instance.selectMissionDifficulty.ToString());
		}

		// The difficulty button is shown only when the continent record's difficulty is above 1;
		// with no record it is hidden.
		fcUIUtil.SetActive(_btnSelectDifficulty, record_stage != null && record_stage._difficulty > 1);

		if (_imgSelectDifficulty)
		{
			_imgSelectDifficulty.sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetStageDifficultSpriteName(fcSingleton<fcBattleManager>.Instance.selectMissionDifficulty), fcE_Preload_Type.None, true);
		}

		if (_stageScrollPanel)
		{
			_stageScrollPanel.UpdateStageDifficulty();
		}
	}

	/// <summary>
	/// Changes only the selected difficulty to the stage's difficulty, and only if the stage
	/// exists, its continent has a record and its region is enabled. No scrolling happens here.
	/// </summary>
	private void _SetFocusStage(int stage_key)
	{
		fcDataInfoStage stage_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>(stage_key, fcE_DATAINFO_TYPE.Stage);
		if (stage_data == null)
			return;

		StageRecordInfo record_stage = fcSingleton<fcPlayerInfo>.Instance.GetStageRecord((byte)stage_data._continentGroupKey);
		if (record_stage == null || stage_data.IsEnableRegion() == false)
			return;

		// 다음 스테이지로.
		fcSingleton<fcBattleManager>.Instance.selectMissionDifficulty = stage_data._difficulty;
		UpdateSelectMissionDifficulty();
	}

	/// <summary>
	/// An enabled stage switches the mission panel's continent and difficulty, then scrolls to the
	/// stage with its stage UI shown. A stage that is disabled but in an enabled region only gets
	/// its difficulty focused.
	/// </summary>
	private void _SetSelectStage(int stage_key)
	{
		fcDataInfoStage stage_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>(stage_key, fcE_DATAINFO_TYPE.Stage);
		if (stage_data == null)
			return;

		StageRecordInfo record_stage = fcSingleton<fcPlayerInfo>.Instance.GetStageRecord((byte)stage_data._continentGroupKey);
		if (record_stage == null)
			return;

		if (stage_data.IsEnableStage())
		{			
			fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Panel, (int)fcUI_BattlePanel.fcE_Sub_Type.ChangeContinent, stage_data._continentGroupKey, stage_data._difficulty);
			StartCoroutine(_MoveStage(stage_data, true));
		}
		else if (stage_data.IsEnableRegion())
		{
			_SetFocusStage(stage_key);
		}
	}

	/// <summary>
	/// Switches continent and difficulty, then scrolls without stage UI to the region's stage whose
	/// _sectorIndex is 4 at the requested difficulty.
	/// </summary>
	private void _SetFocusRegion(int continent, int region, int difficulty)
	{
		fcDataInfoStageRegion regionInfo = fcSingleton<fcDataManager>.Instance.GetStageRegionData(continent, region);
		if (regionInfo == null)
			return;

		StageRecordInfo record_stage = fcSingleton<fcPlayerInfo>.Instance.GetStageRecord(continent);
		if (record_stage == null || regionInfo.IsEnableRegion() == false)
			return;

		fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Panel, (int)fcUI_BattlePanel.fcE_Sub_Type.ChangeContinent, continent, difficulty);

		List<fcDataInfoStage> stage_list = fcSingleton<fcDataManager>.Instance.GetWorldMapStageData(continent, region);
		fcDataInfoStage stage_data = stage_list.Find(item => { return item._sectorIndex == 4 && item._difficulty == difficulty; });
		StartCoroutine(_MoveStage(stage_data, false));
	}

	/// <summary>
	/// 타겟 스테이지 스크롤 중앙으로 옮기기.
	/// </summary>
	private IEnumerator _MoveStage(fcDataInfoStage stage_data, bool show_stage_ui)
	{
        // Waits frame by frame until the scroll panel reports its minimap UI complete, so a
        // selection made right after a continent change is applied afterwards.
        while(_stageScrollPanel.p_is_complete_minimap_ui == false)
			yield return null;

        _stageScrollPanel.SelectMissionStage(stage_data, show_stage_ui);
	}

	/// <summary>
	/// 지역 리워드 팝업 보여줌
	/// </summary>
	private void OnRegionRewardPopup()
	{
		// With no reward record, the level 1 info popup opens. Otherwise the level is
		// _complete_cnt + 1: a full gauge sends a claim request to the server, and a partial one
		// opens the info popup. For example, 2 completes, 150 points and a level 3 goal of 200
		// give 0.75, so the popup opens.
		RegionRewardInfo regionReward = fcSingleton<fcPlayerInfo>.Instance.GetRegionReward(fcSingleton<fcBattleManager>.Instance.p_select_continent, _current_region);
		if (regionReward == null) {
			_ShowRegionReward(_current_region, 1);
			return;
		}

		int realRewardLevel = regionReward._complete_cnt + 1;
		float goal_point = fcSingleton<fcDataManager>.Instance._other_data.GetRegionRewardGoalPoint(realRewardLevel);
		float current_point = regionReward._point;

		float normal_rate = current_point / goal_point;
		if (normal_rate >= 1f) {
			// 서버에 받으려고 요청 패킷
			fcSingleton<fcNetManager>.Instance.m_packetHandler_RegionReward.GetRegionRewardReq(fcSingleton<fcBattleManager>.Instance.p_select_continent, _current_region);
		}
		else {
			// 팝업 윈도우를 띄워준다.
			_ShowRegionReward(_current_region, realRewardLevel);
		}
	}	

	/// <summary>
	/// Picks the reward row to display by continent, region and difficulty. The difficulty is one
	/// below the record's, or equal to it once the continent is cleared; record difficulty 3 not
	/// yet cleared shows difficulty 2.
	/// </summary>
	private void _ShowRegionReward(int region_key, int reward_level)
	{
		StageRecordInfo record_stage = fcSingleton<fcPlayerInfo>.Instance.GetStageRecord(fcSingleton<fcBattleManager>.Instance.p_select_continent);
		if (record_stage == null)
			return ;

		int show_difficulty = record_stage._difficulty - 1;
		if (record_stage._is_clear)
			show_difficulty = record_stage._difficulty;

		fcDataInfoRegionReward region_reward_data = null;
		// Linear scan over all region reward rows; the first matching row wins, and with no match
		// no popup opens.
		Dictionary<int, fcDataInfoBase> dic_reward_data = fcSingleton<fcDataManager>.Instance.GetDataInfoList(fcE_DATAINFO_TYPE.RegionReward);
		foreach (fcDataInfoBase dataInfo in dic_reward_data.Values)
		{
			fcDataInfoRegionReward regionRewardInfo = dataInfo as fcDataInfoRegionReward;
			if (regionRewardInfo == null) continue;
			if (regionRewardInfo._continent != record_stage._continent)
				continue;

			if (regionRewardInfo._region_key == region_key && regionRewardInfo._difficulty == show_difficulty) {
				region_reward_data = regionRewardInfo;
				break;
			}
		}

		if (region_reward_data == null)
			return;

		fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Mission_Minimap_RegionRewardInfo, region_reward_data);
	}

	/// <summary>
	/// 지역별 리워드 정보 갱신.
	/// </summary>
	private void _UpdateRegionReward()
	{
		// The region name label falls back to empty text when the continent and region pair has no
		// data.
		if (_txtStageName != null)
		{
			fcDataInfoStageRegion regionInfo = fcSingleton<fcDataManager>.Instance.GetStageRegionData(fcSingleton<fcBattleManager>.Instance.p_select_continent, _current_region);
			_txtStageName.text = regionInfo != null ? regionInfo._name : string.Empty;
		}

		RegionRewardInfo regionReward = fcSingleton<fcPlayerInfo>.Instance.GetRegionReward(fcSingleton<fcBattleManager>.Instance.p_select_continent, _current_region);
		if (regionReward == null) {
			// A region with no reward record is shown as zero completes and zero points.
			_UpdateRegionReward(0, 0);
			return;
		}
		_UpdateRegionReward((int)regionReward._complete_cnt, regionReward._point);
	}

	private void _UpdateRegionReward(int complete_count, int point)
	{
		// Runs on every refresh, but the request is sent only once the reset time has passed.
		_SendRegionRewardInfoList();  // 지역별 리워드 만료시간 갱신
        
		// complete_count counts rewards already claimed, while region_complete_count is derived
		// from points. Their difference, only_view_complete_count, is the number earned but not
		// yet claimed, which drives the badge and the effect.
		float region_reward_goal_point = fcUIUtil.GetRegionRewardGoalPoint(fcSingleton<fcBattleManager>.Instance.p_select_continent, complete_count);
		int region_complete_count = fcSingleton<fcDataManager>.Instance._other_data.GetRegionRewardCompleteCountFromPoint(point);
		int region_reward_max_count = fcUIUtil.GetRegionRewardMaxCount(fcSingleton<fcBattleManager>.Instance.p_select_continent);

		// The reward button shows only if the next goal is positive. The handle is hidden, and the
		// clear text and ? button shown, once every reward is complete or there is no goal.
		fcUIUtil.SetActive(_btn_region_reward, region_reward_goal_point > 0);
		fcUIUtil.SetActive(_region_reward_handle.gameObject, region_reward_max_count != region_complete_count);
		
		// 지역 리워드가 모두 완료됨
		fcUIUtil.SetActive(_region_reward_clear_text.gameObject, (region_reward_goal_point == 0 
			|| region_reward_max_count == region_complete_count));
		// 지역 리워드 설명 버튼(? 버튼) 지역 리워드 모두 완료시 활성
		fcUIUtil.SetActive(_region_reward_desc.gameObject, (region_reward_goal_point == 0
			|| region_reward_max_count == region_complete_count));

		// 지역 리워드 아이콘 갱신
		if (region_reward_goal_point > 0 && _img_region_rewardIcon) {
			// The icon level is the derived count + 1, capped at the maximum. The loop steps down
			// to the highest level that has a sprite; if none exists down to 1, the old sprite
			// stays.
			int level = region_complete_count + 1;
			if (level > region_reward_max_count)
				level = region_reward_max_count;

			// 이미지가 없을 시 이미지를 못찾을 시까지 시도
			for(; level > 0; --level) {
				string imageName = AssetName.Ui_Main.REGION_REWARD_ICON + level.ToString();
				Sprite sprite = fcResourceManager.Load<Sprite>(imageName, fcE_Preload_Type.None, false);
				if (sprite != null) {
					_img_region_rewardIcon.sprite = sprite;
					break;
				}
			}
		}
		
		if (_region_reward_action_scale != null)
			_region_reward_action_scale.enabled = false;
		// The remaining-time text is always hidden. The point text is hidden once everything is
		// complete, but the goal_point > 0 branch below shows it again.
		fcUIUtil.SetActive(_region_reward_remain_time, false);
		fcUIUtil.SetActive(_region_reward_point, (region_reward_max_count != region_complete_count));

		// The gauge shows progress within the current tier only. With a previous goal of 100, a
		// current goal of 250 and 160 points, the tier span is 150 and the progress 60, so the
		// gauge reads 0.4, shown as 40 percent; Min caps the rate at 1.
		float baseValue = fcUIUtil.GetRegionRewardGoalPoint(fcSingleton<fcBattleManager>.Instance.p_select_continent, region_complete_count);
		float prevValue = fcUIUtil.GetRegionRewardGoalPoint(fcSingleton<fcBattleManager>.Instance.p_select_continent, region_complete_count - 1);

		float goal_point = baseValue - prevValue;
		float current_point = point - prevValue;
		float normal_rate = Mathf.Min(1f, current_point / goal_point);

		int only_view_complete_count = region_complete_count - complete_count;
		fcUIUtil.SetActive(_region_reward_notice, only_view_complete_count > 0);
		if (only_view_complete_count > 0) {
			_region_reward_notice_text.text = only_view_complete_count.ToString();
		}

		// A tier with no span leaves the gauge at 0 and the pulse off.
		if (goal_point > 0) {
			if (_region_reward_point != null) {
				fcUIUtil.SetActive(_region_reward_point, true);

				string strComplete = fcSingleton<fcGameText>.Instance.GetText("UI_RegionReward_Clear_Percent");
				strComplete = strComplete.Replace("{Value}", fcUIUtil.FloatToString(normal_rate * 100f));
				_region_reward_point.text = strComplete;
			}

			if (_region_reward_gauge_bar != null)
			{
				_region_reward_gauge_bar.value = normal_rate;
			}

			// The pulse turns on only when the tier's progress is full.
			if (normal_rate >= 1 && _region_reward_action_scale != null)
				_region_reward_action_scale.enabled  = true;
		}
		else {
			if (_region_reward_gauge_bar != null)
			{
				_region_reward_gauge_bar.value = 0;
			}
			if (_region_reward_action_scale)
				_region_reward_action_scale.enabled  = false;
		}
		// The reward effect appears exactly while unclaimed rewards exist.
		_SetRecieveRewardState(only_view_complete_count > 0);
	}

	private void UpdateCheckRegionQuest(bool openRegionCheck = false)
	{
	}

	/// <summary>
	/// Quest 버튼 선택.
	/// </summary>
	public void OnHandle_RegionQuest()
	{
		UpdateCheckRegionQuest(true);
	}

	/// <summary>
	/// The notice badge appears only when the completed count is above 0. SetActive is called only
	/// when the visibility actually changes.
	/// </summary>
	private void _UpdateCompleteRegionQuestCount()
	{
		int count = fcSingleton<fcPlayerInfo>.Instance.GetCurRegionQuestCompleteCount();
		bool isView = count > 0;
		if (_goNotice.activeSelf != isView)
			_goNotice.SetActive(isView );

		if (isView)
		{
			_txtNotice.text = count.ToString();
		}
	}

	private void _SelectStage(fcSyncSendInfo_Basic send_info)
	{
		// The event's data object is cast with as to the minimap stage icon, and the scroll panel
		// selects it with the stage UI shown.
		if (_stageScrollPanel != null) {
			_stageScrollPanel.SelectMissionStage((send_info._data_object as fcUI_MiniMapIconStage), true);
		}
	}

	private void _UpdateMinimapEvent(fcSyncSendInfo_Basic info)
	{
		if (_stageScrollPanel != null && _stageScrollPanel.p_scroll_item != null) {
			_stageScrollPanel.p_scroll_item.UpdateStageInfoNormal();
		}
	}

	/// <summary>
	/// 배경의 위치 정보
	/// </summary>
	public void SetBackgourndPositionInfo()
	{
		// Creates the copies once. The RectTransform lives on a new root object that copies the
		// minimap image's rect settings.
		if (_image_rect_trans == null)
		{
			GameObject newObject = new GameObject("RawImageCopyTrans");
			_image_rect_trans = newObject.AddComponent<RectTransform>();
			fcUIUtil.SetRectTransform(_image_rect_trans, _minimap_image.rectTransform);
		}

		if (_copy_camera == null)
		{
			// Instantiating the Camera component clones its whole GameObject. The clone is kept
			// inactive and used only for WorldToScreenPoint at the original camera's position.
			_copy_camera = Instantiate(_stageScrollPanel.p_minimap_camera);
			_copy_camera.gameObject.SetActive(false);
			_copy_camera.gameObject.transform.position = _stageScrollPanel.p_minimap_camera.transform.position;
		}
	}

	/// <summary>
	/// Runs the steps of _MinimapPicking in reverse, from world point to texture pixels, then to
	/// local image units, then to scaled units. It does not undo the screen-centre and y-position
	/// offsets; _RewardEffect adjusts for scrolling afterwards.
	/// </summary>
	public Vector3 ConvertPositionBackgroundToImage(Vector3 object_position)
	{
		Texture texture = _minimap_image.mainTexture;

		SetBackgourndPositionInfo();

		// The copied camera is positioned like the minimap camera, so screen points come out in
		// the minimap texture's pixel space.
		Vector3 result_position = _copy_camera.WorldToScreenPoint(object_position);
		result_position.x -= texture.width * _minimap_image.uvRect.x;
		result_position.y -= texture.height * _minimap_image.uvRect.y;

		result_position.x /= texture.width * _minimap_image.uvRect.width / _image_rect_trans.sizeDelta.x;
		result_position.y /= texture.height * _minimap_image.uvRect.height / _image_rect_trans.sizeDelta.y;


		result_position.x -= Mathf.Abs(_image_rect_trans.rect.x);
		result_position.y -= Mathf.Abs(_image_rect_trans.rect.y);

		result_position.x *= _image_rect_trans.lossyScale.x;
		result_position.y *= _image_rect_trans.lossyScale.y;

		return result_position;
	}

	/// <summary>
	/// Refreshes the player's buff data, adds or updates one icon per buff, then hides any icons
	/// outside the current region.
	/// </summary>
	private void _UpdatePlayerBuffIcon()
	{
		fcSingleton<fcPlayerInfo>.Instance.UpdatePlayerBuff();

        for(int i = 0; i < fcSingleton<fcPlayerInfo>.Instance.p_player_buff.Count; ++ i) {            
			_AddPlayerBuffIcon(fcSingleton<fcPlayerInfo>.Instance.p_player_buff[i]._key,
				fcSingleton<fcPlayerInfo>.Instance.p_player_buff[i]._is_enhance,
				fcSingleton<fcPlayerInfo>.Instance.p_player_buff[i]._remain_dateTime);
		}

		_RegionUpdatePlayerBuffIcon();
	}

	/// <summary>
	/// _data_int1 holds the buff key; keys with no current buff info are ignored.
	/// </summary>
	private void _AddPlayerBuffInfoAck(fcSyncSendInfo_Basic info )
	{
		PlayerBuffInfo player_buff = fcSingleton<fcPlayerInfo>.Instance.GetPlayerBuff(info._data_int1);
		if (player_buff == null)
			return;
		
		_AddPlayerBuffIcon(player_buff._key, player_buff._is_enhance, player_buff._remain_dateTime);
	}

	/// <summary>
	/// The third argument receives each buff's _is_enhance flag and is passed on to SetData.
	/// </summary>
	private void _AddPlayerBuffIcon( int player_buff_key, bool is_advertisement, DateTime end_time )
	{
		fcDataInfoPlayerBuff dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlayerBuff>(player_buff_key, fcE_DATAINFO_TYPE.PlayerBuff);
		if (dataInfo == null)
			return;

		// An existing icon for the key is updated in place. A new one is instantiated under the
		// buff area on the UI layer and sized to the area.
		fcUI_PlayerBuffIcon buff_icon = _player_buff_icons.Find(item => { return item.p_buff_key == player_buff_key; });
		if (buff_icon != null) {
			buff_icon.SetData(dataInfo, end_time, is_advertisement);
		}
		else {
			GameObject prefab = fcResourceManager.LoadPrefab("UI_PlayerBuffIcon", fcE_Preload_Type.None, true);
			GameObject buff_icon_object = Instantiate(prefab);
			buff_icon = buff_icon_object.GetComponent<fcUI_PlayerBuffIcon>();

			fcUIUtil.ChangeParent(buff_icon_object, _buff_icon_area);
			fcUIUtil.SetLayerRecursively(buff_icon_object, fcLayer.p_ui);

			buff_icon.p_rect_transform.localScale = Vector3.one;
			buff_icon.p_rect_transform.sizeDelta = _buff_icon_area.GetComponent<RectTransform>().sizeDelta;

			buff_icon.SetData(dataInfo, end_time, is_advertisement);
			buff_icon.SetTooltipTarget(_buff_icon_area, gameObject);
			_player_buff_icons.Add(buff_icon);
		}

		// An icon tied to another continent or region is detached and hidden at once;
		// _RegionUpdatePlayerBuffIcon reattaches it when its region comes into view.
		if (buff_icon.p_all_region == false) {
			if (buff_icon.p_continent != fcSingleton<fcBattleManager>.Instance.p_select_continent || buff_icon.p_region != _current_region) {
				buff_icon.gameObject.transform.SetParent(null);
				buff_icon.Hide();
			}
		}

		// Shows the buff area whenever any icon exists, even a hidden one. The next region pass
		// sets the area from the visible icons only.
		if(_player_buff_icons.Count > 0)
			fcUIUtil.SetActive(_buff_icon_position, true);
	}

	/// <summary>
	/// Removes the icon for _data_int1, detaches and destroys it, and refreshes the buff data. The
	/// area hides once no icons remain.
	/// </summary>
	private void _RemovePlayerBuffIcon( fcSyncSendInfo_Basic send_info )
	{
		fcUI_PlayerBuffIcon buff_icon = _player_buff_icons.Find(item => { return item.p_buff_key == send_info._data_int1; });
		if (buff_icon != null) {
			_player_buff_icons.Remove(buff_icon);

			buff_icon.gameObject.transform.SetParent(null);
			Destroy(buff_icon.gameObject);

			fcSingleton<fcPlayerInfo>.Instance.UpdatePlayerBuff();
		}

		if (_player_buff_icons.Count <= 0)
			fcUIUtil.SetActive(_buff_icon_position, false);
	}

	/// <summary>
	/// Shows icons that apply to all regions or match the current continent and region. Only
	/// detached icons (parent null) are reattached and resized, so icons already placed are left as
	/// they are.
	/// </summary>
	private void _RegionUpdatePlayerBuffIcon()
	{
		bool is_active = false;

		for (int i = 0; i < _player_buff_icons.Count; ++i ) {
			if (_player_buff_icons[i].p_all_region || (_player_buff_icons[i].p_continent == fcSingleton<fcBattleManager>.Instance.p_select_continent && _player_buff_icons[i].p_region == _current_region)) {
				if (_player_buff_icons[i].gameObject.transform.parent == null) {
					fcUIUtil.ChangeParent(_player_buff_icons[i].gameObject, _buff_icon_area);

					RectTransform rt = _player_buff_icons[i].p_rect_transform;
					rt.localScale = Vector3.one;
					rt.sizeDelta = _buff_icon_area.GetComponent<RectTransform>().sizeDelta;

					_player_buff_icons[i].Show();
				}

				is_active = true;
			}
			else {
				_player_buff_icons[i].gameObject.transform.SetParent(null);
				_player_buff_icons[i].Hide();
			}
		}

		// The buff area is visible only if at least one icon passed the filter.
		fcUIUtil.SetActive(_buff_icon_position, is_active);
	}

	/// <summary>
	/// 미니맵 보여줘라.
	/// </summary>
	private void _ShowMinimapOnOff(bool is_show)
	{
		// Minimap visibility is broadcast as a sync notification whose _data_bool1 carries the on
		// or off state.
		fcSyncSendInfo_Basic send_info = new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_Mission_Minimap_OnOff);
		send_info._data_bool1 = is_show;
		send_info.Notify();
	}

	/// <summary>
	/// The effect is built only on the first active call and reset to unit scale; later calls just
	/// toggle it.
	/// </summary>
	private void _SetRecieveRewardState(bool active)
	{
		if (_effectReward == null && active) {
			_effectReward = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.MissionReward, _btn_region_reward.gameObject, 1);
			_effectReward.isNonLifeCycleEffect = true;
			_effectReward.transform.localScale = Vector3.one;
		}

		if (_effectReward != null) {
			fcUIUtil.SetActive(_effectReward, active);
		}
	}


	/// <summary>
	/// UI 닫을 때.
	/// </summary>
	protected override void _CloseWindow()
	{
		// The base window closes first, then the minimap is switched off.
		base._CloseWindow();
		_ShowMinimapOnOff(false);
		
	}

	/// <summary>
	/// UI 페이지가 입장 했습니다.
	/// </summary>
	public void Enter()	
	{
		// 미니맵 표시 On Off,
		_ShowMinimapOnOff(true);
		// 지역별 보상정보 서버에 요청
		_SendRegionRewardInfoList();
	}

	/// <summary>
	/// UI 페이지가 떠나갑니다.
	/// </summary>
	public void Leave()	
	{
		// 미니맵 표시 On Off,
		_ShowMinimapOnOff(false);

        // Leaving returns the slide view to its first tab and resets the saved stage boss minimap
        // key to 0.
        fcUI_MainSlidePanelView.instance.GoBackToTheFirstTab(p_ui_type);
		fcSingleton<fcPlayerInfo>.Instance._lastMiniMapInfo_StageBoss.SetStageKey(0);
	}

	/// <summary>
	/// UI 슬라이드 완료.
	/// </summary>
	public void SlideCompletion()
	{

	}

	/// <summary>
	/// 지역별 보상정보 요청
	/// </summary>
	private void _SendRegionRewardInfoList()
	{
		// Requests the reward list only when the player's reset time is now or earlier, measured
		// against local DateTime.Now.
		if((fcSingleton<fcPlayerInfo>.Instance.p_region_reward_reset_time - DateTime.Now).TotalSeconds <= 0 )
			fcSingleton<fcNetManager>.Instance.m_packetHandler_RegionReward.Packet_Packet_GetRegionRewardInfoListReq();
	}

	/// <summary>
	/// Plays pickup effects at a minimap background object's on-screen spot for each positive gold,
	/// carat or stamina reward.
	/// </summary>
	private void _RewardEffect(fcSyncSendInfo_MinimapRewardEffect send_info)
	{
		fcUI_MiniMapBackgroundObject ui_object = _stageScrollPanel.p_mini_map_object.GetBackgroundScript(send_info._event_index);
		if (ui_object == null)
			return;

		// The background position is converted to image units, moved down by the scrolled distance
		// (content size times vertical normalized position), then scaled by this object's
		// lossyScale.
		Vector3 vEffectPosition = ConvertPositionBackgroundToImage(ui_object.p_effect_position);
		vEffectPosition.y -= _stageScrollPanel.contentScrollSize * _stageScrollPanel.verticalNormalizedPosition;
		vEffectPosition.y *= this.gameObject.transform.lossyScale.y;
		vEffectPosition.x *= this.gameObject.transform.lossyScale.x;

		// Counts the rewards shown so far and is passed to the text animation. With gold and
		// stamina but no carat, gold gets 0 and stamina 1.
		int add_effect_count = 0;
		if (send_info._add_gold > 0) {
			fcSingleton<fcUIManager>.Instance.AddPlayerGoldEffect(send_info._add_gold, vEffectPosition, 5);
			if (fcUI_PlayerStatus.instance != null) {
				fcUI_PlayerStatus.instance.ShowSimpleTextAnimation("+" + send_info._add_gold.ToString(), vEffectPosition, TextAnchor.MiddleCenter, add_effect_count);
			}
			++add_effect_count;
		}

		if (send_info._add_carat > 0) {
			fcSingleton<fcUIManager>.Instance.AddPlayerCaratEffect(send_info._add_carat, vEffectPosition, 5);
			if (fcUI_PlayerStatus.instance != null) {
				fcUI_PlayerStatus.instance.ShowSimpleTextAnimation("+" + send_info._add_carat.ToString(), vEffectPosition, TextAnchor.MiddleCenter, add_effect_count);
			}
			++add_effect_count;
		}

		if (send_info._add_normal_stamina > 0) {
			fcSingleton<fcUIManager>.Instance.AddPlayerStaminaEffect(send_info._add_normal_stamina, vEffectPosition, 5);
			if (fcUI_PlayerStatus.instance != null) {
				fcUI_PlayerStatus.instance.ShowSimpleTextAnimation("+" + send_info._add_normal_stamina.ToString(), vEffectPosition, TextAnchor.MiddleCenter, add_effect_count);
			}
		}
	}

	private void _RefreshRegionBoss()
	{
		// The boss button appears only while the region boss display list has entries.
		bool is_show = fcSingleton<fcPlayerInfo>.Instance._region_boss_display_list.Count > 0;

		if (_button_region_boss)
			_button_region_boss.SetActive(is_show);
	}

	private void _SaveMiniMapPos()
	{
		// Stores the current scroll rate and difficulty in the stage boss minimap info, which
		// Leave later resets.
		fcSingleton<fcPlayerInfo>.Instance._lastMiniMapInfo_StageBoss.SetData(p_stageScrollPanel.contentScrollRate, fcSingleton<fcBattleManager>.Instance.selectMissionDifficulty);
	}

	/// <summary>
	/// Routes UI messages by sub-type, reading stage or region arguments from
	/// _data_int1.._data_int3; unlisted values are ignored.
	/// </summary>
	protected override void _BindFunction(fcUIMessage_Basic ui_info)
	{
		// UpdateAll reruns the stage, reward and boss refreshes, then closes the difficulty menu
		// and every popup.
		switch ((fcE_Sub_Type)ui_info._sub_type)
		{
		case fcE_Sub_Type.FocusStage:		// 스테이지 이동.
			_SetFocusStage(ui_info._data_int1);
			break;
		case fcE_Sub_Type.SelectStage:		// 스테이지 이동 및 입장.
			_SetSelectStage(ui_info._data_int1);
			break;
		case fcE_Sub_Type.FocusRegion:		// 지역으로 이동.
			_SetFocusRegion(ui_info._data_int1, ui_info._data_int2, ui_info._data_int3);
			break;
		case fcE_Sub_Type.UpdateStageInfo:	// 스테이지 이동 했을 때 정보 갱신.
			_UpdateStageInfo();
			break;
		case fcE_Sub_Type.UpdateRegionReward:	// 지역별 리워드 갱신.
			_UpdateRegionReward();
			break;
		case fcE_Sub_Type.UpdateCompleteRegionQuestCount:	// 완료 지역 게임 퀘스트 갯수 갱신.
			_UpdateCompleteRegionQuestCount();
			break;
		case fcE_Sub_Type.RefreshRegionBoss:		// 지역 보스
			_RefreshRegionBoss();
			break;
		case fcE_Sub_Type.SaveMiniMapPos:
			_SaveMiniMapPos();
				break;
		case fcE_Sub_Type.UpdateAll:	// 전부 갱신.
			_UpdateStageInfo();
			_UpdateRegionReward();
			_RefreshRegionBoss();
			fcUIUtil.SetActive(_goDropMenuDifficulty, false);
			fcSingleton<fcUIManager>.Instance.CloseAllPopUpUI();
			break;
		}
	}
}

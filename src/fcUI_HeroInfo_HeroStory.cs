/*
 * Shows a hero's story progress inside the hero info popup: the companion heroes each step
 * requires, the next step's rewards, four milestone reward buttons and a scrolling list of story
 * speech lines. SetData runs when the popup activates or a refresh sync message arrives. It reads
 * the hero's story entries and the player's saved page step, then derives the current step, the
 * milestone index and the step within that milestone. It passes these to SetCharacterData,
 * SetCurRewardData, SetRewardData and RefreshSpeechList. The reward, tooltip and drop-menu
 * handlers later read the same fields, so SetData must run before those buttons act sensibly.
 */
#region
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

#endregion

public class fcUI_HeroInfo_HeroStory : fcUI_HeroInfo_Base
{
	/// <summary>
	/// RefreshSpeechList passes the milestone index times this value as the second argument when
	/// fetching speech, so milestone 2 asks for 10.
	/// </summary>
	const int                        MAX_ONESTEP_COUNT = 5;              //!< 1단계당 대사 개수
	[SerializeField] fcUI_ScrollRect _scrollRect;                        //!< HeroStoryScrollRect
	fcUI_HeroStorySpeechGroupItem    _speechGroupItem;                   //!< 대사를 보여주는 그룹 아이템
	[SerializeField] GameObject      _goSlotBackground;                  //!< 캐릭터 슬롯 백그라운드
	[SerializeField] Text            _txtComplete;                       //!< 완료 메시지        
	[SerializeField] fcUIButton      _btnSkipAnimation;                  //!< 스크롤 넘기기 버튼
	GameObject                       _goSkipAnimation;                   //!< 스크롤 넘기기 버튼 오브젝트            
	[SerializeField] fcTweenUIPosition _tweenPos;                        //!< 스크롤 이동 트윈
	[SerializeField] GameObject      _goBottomAnchor;                    //!< 하단 모두 anchor 한 오브젝트
	[SerializeField] GameObject      _goLock;                            //!< 공개되지 않은 히어로 스토리 비활성화
	[SerializeField] Text            _txtLock;                           //!< 공개되지 않은 히어로 텍스트
	[SerializeField] GameObject[]    _lstCurRewardItem;                  //!< 현재 다음 보상 아이템
	[SerializeField] fcUIButton      _btnStoryBook;
	fcUI_HeroSettingMenu             _heroMenu;                          //!< 영웅 셋팅 메뉴
	fcUI_RewardTooltip               _toolTip;                           //!< 툴팁
	
	/// <summary>
	/// Zero means nothing to claim, because OnHandle_ReceiveReward sends a request only when this
	/// is positive. SetData sets it to 0 once the story is cleared.
	/// </summary>
	int _rewardHeroStoryKey;                 //!< 보상 받을 히어로 스토리의 Key값
	int _curStoryStep;                       //!< 현재 히어로 스토리 스텝
	int _groupKey;                           //!< 키
	
	bool _isShowHeroStory;                   //!< 히어로 스토리 토글
	bool _clearThisStory;                    //!< 이미 해금한 히어로 스토리일 경우 패스
	
	bool _is_notExistHero;                   //!< 히어로 해금 여부
	bool _is_notEnoughLevel;                 //!< 히어로 레벨업 여부
	
	/// <summary>
	/// Story steps per milestone, which is the entry count divided by 4 with a minimum of 1. For
	/// example, 20 entries give 5.
	/// </summary>
	int _curRewardIndexMaxStep;              //!< 보상 레벨 0단계, 1단계, 2단계, 3단계중 어떠한 단계인지
	/// <summary>
	/// Milestone the current step falls in (step / steps-per-milestone). It selects which of the
	/// four reward buttons is active.
	/// </summary>
	int _curRewardIndex;                     //!< 현재 보상 받을 레벨
	/// <summary>
	/// Position inside the current milestone (step % steps-per-milestone), shown as the left number
	/// of "(x/y)".
	/// </summary>
	int _curRewardIndexStep;                 //!< 현재 보상 받을 단계(ex: 6단계중에서 2번째 보상)



	
	Coroutine _coUpdateScrollDownArrow;         //!< 스크롤 다운 화살표 갱신 코루틴
	
	[SerializeField] fcUIButton[] _lstBtnHeroItem = new fcUIButton[5];                  //!< 필요 영웅 버튼
	GameObject[] _lstNotOwend = new GameObject[5];                                      //!< 미보유 상태의 캐릭터
	List<fcUI_HeroCommonInfo> _lstHeroDragInfo = new List<fcUI_HeroCommonInfo>();       //!< 영웅 드래그 할 리스트
	List<fcUI_RewardCommonItem> _lstCurRewardInfo = new List<fcUI_RewardCommonItem>();  //!< 현재 보상 아이템 리스트
	[SerializeField] fcUIButton[] _lstRewardBtn = new fcUIButton[4];                    //!< 보상 버튼
	[SerializeField] Image[] _lstRewardIcon = new Image[4];                             //!< 보상 아이콘
	[SerializeField] Text[] _lstRewardStep = new Text[4];         //!< 보상을 위한 단계(0/3 단계)
	/// <summary>
	/// One lazily created effect per reward button. Its active state is what OnHandle_ReceiveReward
	/// and OnHandle_ShowToolTip check to tell whether a milestone can be claimed.
	/// </summary>
	fcEffectObject[] _lstAbleReceiveRewardEffect = new fcEffectObject[4];              //!< 보상을 받을 수 있을 때, 재생할 이펙트
	
	/// <summary>
	/// -1 means no hero drop menu is open. _ShowHeroDropMenu compares against it to toggle the menu
	/// on a second tap.
	/// </summary>
	int _currentSelectHeroIndex = -1;             //!< 현재 선택 중인 히어로 인덱스

    
	/***********************************************************
	 * @brief
	 ***********************************************************/
	protected override void _OnAwake()
    {
	    // Cached so the scroll-arrow coroutine can poll and toggle the skip button's object.
	    if(_btnSkipAnimation != null)
		    _goSkipAnimation = _btnSkipAnimation.gameObject;
	    
		//보상에 대한 툴팁
	    GameObject go = null;
		// The reward tooltip is created as a child of this panel and kept for its lifetime. The
		// rest of the method assumes creation succeeded.
		fcUIUtil.CreateUIInstanceObject(out go, fcResourceManager.LoadPrefab("UIH_RewardToolTip"), this.gameObject);
	    _toolTip = go.GetComponent<fcUI_RewardTooltip>();
	    if(_toolTip != null)
	    {
		    _toolTip.CloseToolTip();
		    _toolTip.close_delayTime = 0.5f;
	    }
	    
	    
	    //영웅을 드래그 할 수 있는 이벤트 리스너 셋팅
	    for(int i = 0; i < _lstBtnHeroItem.Length; ++i)
	    {
		    if(_lstBtnHeroItem[i] != null)
		    {
			    // Copies the loop variable so each lambda captures its own slot index instead of
			    // the final value of i.
			    var index = i;
			    _lstBtnHeroItem[i].onPressDown.AddListener(() => _ShowHeroTooltip(index));
			    _lstBtnHeroItem[i].onPressUp.AddListener(() => _CloseHeroTooltip());
			    _lstBtnHeroItem[i].onClick.AddListener(() => _ShowHeroDropMenu(index));
		    }
	    }
	    
	    //보상 버튼에 대한 이벤트 리스너 셋팅
	    for(int i = 0; i < _lstRewardBtn.Length; ++i)
	    {
		    if(_lstRewardBtn[i] != null)
		    {
			    var index = i;
			    _lstRewardBtn[i].onPressDown.AddListener(() => OnHandle_ShowToolTip(index));
			    _lstRewardBtn[i].onPressUp.AddListener(() => OnHandler_CloseToolTip());
			    _lstRewardBtn[i].onClick.AddListener(() => OnHandle_ReceiveReward(index));
		    }
	    }

	    if(_btnStoryBook != null)
	    {
		    // The story book popup receives _groupKey as it is at click time, so it reflects the
		    // most recent SetData.
		    _btnStoryBook.onClick.AddListener(() => fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_StoryBook_Mission, _groupKey, fcE_Canvas_SortOrder.Popup));
		    fcUIUtil.SetGameTextToChild(_btnStoryBook, "Text", "UI_HeroStoryPopup_Open");
	    }

	    if(_txtLock != null)
		    _txtLock.text = fcSingleton<fcGameText>.Instance.GetText("UI_Hero_EmptyHeroStory");
	    
	    //speech 아이템 세팅
	    if(_speechGroupItem == null)
	    {
		    GameObject go_speechGroupItem = null;
		    GameObject prefab_heroStorySpeechGroupItem = fcResourceManager.LoadPrefab("UI_HeroStorySpeechGroupItem");
		    // The speech group item is parented under the scroll content so it moves with
		    // scrolling. It is created only once.
		    fcUIUtil.CreateUIInstanceObject(out go_speechGroupItem, prefab_heroStorySpeechGroupItem, _scrollRect.content.gameObject);
		    _speechGroupItem = go_speechGroupItem.GetComponent<fcUI_HeroStorySpeechGroupItem>();
		    if(_speechGroupItem == null)
		    {
			    fcLog.Log("HeroSpeechScrollRectItem Not Exist");
		    }
	    }
	    
	    //텍스트 입력
	    fcUIUtil.SetGameTextToChild(this.gameObject, "RequiredCardTxt", "UI_HeroStoryMission_Condition");
	    fcUIUtil.SetGameTextToChild(this.gameObject, "RewardInfoTxt", "UI_HeroStoryMission_RewardInfo");

	    //HeroSettingMenu
	    var heroMenu = fcResourceManager.LoadPrefabAndInstantiate("UI_HeroSettingMenu");
	    _heroMenu = heroMenu.GetComponent<fcUI_HeroSettingMenu>();
	    // The setting menu starts under this panel. _ShowHeroDropMenu reparents it under the
	    // selected hero slot later.
	    _heroMenu.p_rtTransform.SetParent(transform);
    }

	/***********************************************************
	 * @brief
	 ***********************************************************/
	void Start()
	{
		// The menu is activated just long enough to turn off its Canvas overrideSorting, then
		// hidden again until a hero slot is tapped.
		_heroMenu.gameObject.SetActive(true);
		
		var cav = _heroMenu.GetComponent<Canvas>();
		if(cav != null)
		{
			cav.overrideSorting = false;
		}
		

		_heroMenu.gameObject.SetActive(false);
	}

	void OnDisable()
	{
		// Closing the tooltip and drop menu on disable keeps them from staying open when the panel
		// comes back.
		OnHandler_CloseToolTip();
		_ResetDropMenu();
	}
	
	protected override void Inner_Bind()
	{
		// Sync messages drive auto-scrolling, skipping and refreshing. Inner_UnBind removes the
		// same three handlers.
		Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.HeroStory_AutoScroll, OnAutoScroll);
		Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.HeroStory_SkipScroll, OnSkipScroll);
		Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.HeroStory_Refresh, RefreshData);
	}

	protected override void Inner_UnBind()
	{
		UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.HeroStory_AutoScroll, OnAutoScroll);
		UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.HeroStory_SkipScroll, OnSkipScroll);
		UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.HeroStory_Refresh, RefreshData);
	}

	public override void SetActiveByHeroPopupType(bool active)
	{
		// Only activation reloads data; deactivation does nothing here.
		if(active)
			SetData();
	}

	#region Bind Function
	void RefreshData(fcSyncSendInfo_Basic send_info)
	{
		// Passing false rebuilds the speech list only if the milestone changed since the last
		// SetData.
		SetData(false);
	}
	#endregion //Bind Function







	#region 실제 데이터 셋팅 함수
	/// <summary>
	/// 히어로 정보 세팅 함수
	/// </summary>
	void SetData(bool isRefreshScroll = true)
	{
		// Shared state is reset first, so a story the player has not started yet reads as step 0
		// with no reward key.
		_curStoryStep			 = 0;               //!< 진행할 스탭(단계)
		_clearThisStory			 = false;           //!< 이미 히어로 스토리를 해금했을 경우
		_rewardHeroStoryKey		 = 0;               //!< 히어로 스토리 보상 키
		_groupKey                = 0;
		
		_ResetDropMenu();
		
		fcDataInfoHeroStory char_story_info = null;

		// Entries come from the hero's key. The first entry supplies the group key and the key
		// used when no progress exists.
		var char_story_infos = fcSingleton<fcDataManager>.Instance.GetHeroStoryByGroupKey(_heroInfo.hero_key);
		bool is_char_story = char_story_infos != null && char_story_infos.Count > 0;
		// The story is shown only when the hero has story entries and its group key matches the
		// first entry's group key.
		_isShowHeroStory = is_char_story && _heroBaseInfo._heroStoryGroupKey == char_story_infos[0]._groupKey;
		
		if(is_char_story && _isShowHeroStory)
		{
			// With no saved progress, the first entry is both the reward target and the current
			// step's data.
			int curStoryKey = _rewardHeroStoryKey = char_story_infos[0]._key;
			var story_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroStoryInfo(char_story_infos[0]._groupKey);
			
			//해당 히어로의 스토리가 시작되었다면 본인이 현재 진행해야할 스탭에 대한 정보를 받아온다.
			if(story_info != null)
			{
				// Finds the entry matching the saved page step; the entry after it is the step
				// being worked on. FindIndex gives -1 when there is no match.
				int idx = char_story_infos.FindIndex(item => item._stageStep == story_info._page_step);
				// The story counts as cleared when the saved step equals the last entry's step.
				// The reward key then becomes 0 and the current data stays on that last entry.
				_clearThisStory = char_story_infos[char_story_infos.Count - 1]._stageStep == story_info._page_step;
				_rewardHeroStoryKey = _clearThisStory ? 0 : char_story_infos[idx + 1]._key;
				curStoryKey = _clearThisStory ? char_story_infos[idx]._key : char_story_infos[idx + 1]._key;
				_curStoryStep = story_info._page_step;
			}

			char_story_info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHeroStory>(curStoryKey, fcE_DATAINFO_TYPE.HeroStory); //현재 스텝 데이터
			_groupKey = char_story_info == null ? 0 : char_story_info._groupKey;
		}
		
		//보상 인덱스(4단계로 나누어지는 전체 단계)와 그 단계 중에서의 현재 단계 보상을 위한 계산
		_curRewardIndexMaxStep = Mathf.Max(1, is_char_story ? char_story_infos.Count / 4 : 1);     //총 스토리 개수 / 4
		_curRewardIndexStep = (_curStoryStep % _curRewardIndexMaxStep);   //보상 단계 안에서의 현재 단계
		// Stored before recomputing so a refresh can tell whether the milestone changed.
		int prevRewardIndex = _curRewardIndex;
		_curRewardIndex = _curStoryStep / _curRewardIndexMaxStep;         //현재 스토리 단계보다 4단계중에 어떤 단계인지
		_is_notExistHero = false;        //!< 히어로 해금 여부
		_is_notEnoughLevel = false;      //!< 히어로 레벨업 여부

		
		
		fcUIUtil.SetActive(_goBottomAnchor, !_clearThisStory);
		
		// Required heroes and next-step rewards are filled only while the story is unfinished.
		// SetCharacterData must run before SetRewardData because it sets the hero flags that
		// SetRewardData reads.
		if(!_clearThisStory)
		{
            //영웅을 데이터에 연결
            SetCharacterData(char_story_info);

			//현재 보상
            SetCurRewardData(char_story_info);
		}

        //버튼 이벤트 데이터 연결(최종 미션 보상포함)
        SetRewardData();
		
		//스크롤 정보
		fcUIUtil.SetActive(_scrollRect, _isShowHeroStory);
		
		fcUIUtil.SetActive(_goLock, !_isShowHeroStory);
		fcUIUtil.SetActive(_btnStoryBook, _isShowHeroStory);
		// This is equivalent to isRefreshScroll || prevRewardIndex != _curRewardIndex.
		bool isRefreshSpeech = (isRefreshScroll || (!isRefreshScroll && prevRewardIndex != _curRewardIndex));
		if(_isShowHeroStory && isRefreshSpeech)
		{
			
			RefreshSpeechList();
		}
		
		fcUIUtil.SetActive(_txtComplete, _clearThisStory);
		//완료를 했을 때, 완료 메시지 출력
		if(_txtComplete != null && _clearThisStory)
		{
			string comlete = fcSingleton<fcGameText>.Instance.GetText("UI_HeroStoryMissionComplete");
			// The {Value} placeholder in the completion text is replaced with the hero's name.
			comlete = comlete.Replace("{Value}", _heroBaseInfo._name); //현재 가져온 히어로 이름
			_txtComplete.text = comlete;
		}
		
		//슬롯 백그라운드
		fcUIUtil.SetActive(_goSlotBackground, !_clearThisStory && _isShowHeroStory);
	}

	void RefreshSpeechList()
	{
		List<fcDataInfoHeroStoryMent> all_speech_list = new List<fcDataInfoHeroStoryMent>();
		int lastChatIndex = 0;
		
		// Speech for every milestone up to the current one is accumulated, so earlier dialogue
		// stays in the list.
		for(int i = 0; i <= _curRewardIndex; ++i)
		{
			// lastChatIndex ends as the number of lines before the current milestone's lines. Once
			// the story is cleared it becomes the full count instead.
			lastChatIndex = all_speech_list.Count;
			
			List<fcDataInfoHeroStoryMent> speech_list = fcSingleton<fcDataManager>.Instance.GetHeroStoryMentByGroupKey(_groupKey, i * MAX_ONESTEP_COUNT);
			if(speech_list != null && speech_list.Count > 0)
				all_speech_list.AddRange(speech_list);

			if(_clearThisStory && _curRewardIndex == i)
			{
				lastChatIndex = all_speech_list.Count;
			}
		}
			
		// The scroll position is reset before the list is rebuilt.
		if(_scrollRect != null) _scrollRect.ResetMovePosition();
		if(_speechGroupItem != null)
		{
			OnSkipScroll(false);
			// The last argument is true when the player is partway through the current milestone.
			_speechGroupItem.RefreshHeroStorySpeech(all_speech_list, lastChatIndex, _scrollRect, _curRewardIndexStep > 0);
		}
		
		// Any previous arrow coroutine is stopped, so only one polls the scroll at a time.
		if(_coUpdateScrollDownArrow != null)
			StopCoroutine(_coUpdateScrollDownArrow);
		_coUpdateScrollDownArrow = StartCoroutine(_UpdateScrollDownArrow_Co());
	}
	
	
	/// <summary>
	/// 영웅 스토리 셋팅
	/// </summary>
	void SetCharacterData(fcDataInfoHeroStory data)
	{
		if(_clearThisStory) return;
		
		//영웅에 대한 정보를 리스트에 넣어주는 코드(0, 1, 2번째 인덱스)
		int lstHeroCount = data == null ? 0 : data._lstHeroKey.Count;
		for(int i = 0; i < _lstBtnHeroItem.Length; ++i)
		{
			bool enable = (lstHeroCount > i);
			fcUIUtil.SetActive(_lstBtnHeroItem[i], enable);
			if(enable)
			{
				fcUI_HeroCommonInfo heroInfo = null;
				// Drag info items are created once per slot and reused. Slots are enabled from 0
				// upward, so list positions match slot indexes.
				if(_lstHeroDragInfo.Count <= i)
				{
					//start 드래그 아이템 생성
					GameObject go = null;
					fcUIUtil.CreateUIInstanceObject(out go, fcResourceManager.LoadPrefab(AssetName.Prefab.HERO_COMMON_INFO), _lstBtnHeroItem[i].gameObject);
					heroInfo = go.GetComponent<fcUI_HeroCommonInfo>();
					_lstHeroDragInfo.Add(heroInfo);
					
					//아직 획득하지 않은 캐릭터면 추가
					if(_lstNotOwend[i] == null)
					{
						// The NotOwned child is looked up once and moved to the last sibling so it
						// draws over the hero info.
						_lstNotOwend[i] = fcUIUtil.FindChild(_lstBtnHeroItem[i].gameObject, "NotOwned");
						_lstNotOwend[i].transform.SetAsLastSibling();
						fcUIUtil.SetGameTextToChild(_lstNotOwend[i], "Text", "UI_HeroDragInfo_NotOwned");
					}
				}
				else
				{
					heroInfo = _lstHeroDragInfo[i];
				}
				var heroStoryInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(data._lstHeroKey[i]);

				// Both flags only ever turn on during one SetData call. Any missing hero or any
				// hero under its required level blocks the milestone reward in SetRewardData.
				if(!_is_notExistHero) _is_notExistHero = heroStoryInfo == null;
				if(!_is_notEnoughLevel && heroStoryInfo != null) _is_notEnoughLevel = heroStoryInfo.level < data._lstHeroLevel[i];
				int requiredLevel = data._lstHeroLevel[i];
				// The second argument is true when the hero is not owned or is below the required
				// level.
				heroInfo.SetData_ByLevel(data._lstHeroKey[i], heroStoryInfo == null || heroStoryInfo.level < data._lstHeroLevel[i], 0, requiredLevel);
				heroInfo.heroInfo = heroStoryInfo;
				
				fcUIUtil.SetActive(_lstNotOwend[i], heroStoryInfo == null);
			}
		}
	}

	/// <summary>
	/// 현재 보상 데이터 준비
	/// </summary>
	void SetCurRewardData(fcDataInfoHeroStory data)
	{
		if(_clearThisStory) return;

		// Rewards shown belong to the next step, _curStoryStep + 1, which is the one the player
		// works toward.
		var rewardInfo = fcSingleton<fcDataManager>.Instance.GetHeroStoryByGroupKeyAndStep(_groupKey, _curStoryStep + 1);
		if(rewardInfo != null)
		{
			var lstReward = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(rewardInfo._rewardGroupKey);

			int idx = 0;
			// idx always equals i. A slot is shown only when the reward group has an entry at that
			// position.
			for(int i = 0; i < _lstCurRewardItem.Length; ++i)
			{
				bool enable = (lstReward.Count > idx);
				_lstCurRewardItem[idx].SetActive(enable);
				if(enable)
				{
					fcUI_RewardCommonItem rewardInfo2 = null;
					if(_lstCurRewardInfo.Count > idx)
					{
						rewardInfo2 = _lstCurRewardInfo[idx];
					}
					else
					{
						GameObject go = null;
						// Reward items are created lazily and given a tooltip offset 30 units
						// below. Later calls reuse them.
						fcUIUtil.CreateUIInstanceObject(out go, fcResourceManager.LoadPrefab(AssetName.Prefab.REWARD_COMMON_ITEM), _lstCurRewardItem[idx]);
						rewardInfo2 = go.GetComponent<fcUI_RewardCommonItem>();
						rewardInfo2.AttachToolTip();
						rewardInfo2.SetPosTooltipPos(new Vector3(0f, -30f, 0f));
						
						_lstCurRewardInfo.Add(rewardInfo2);
					}
					rewardInfo2.SetData_RewardData(lstReward[idx], true);
				}

				++idx;
			}
		}
	}

	/// <summary>
	/// 현재 데이터에 대한 보상 값
	/// </summary>
	void SetRewardData()
	{
		// There are always four milestone buttons, independent of the story length.
		for(int i = 0; i < 4; ++i)
		{
			if(_clearThisStory || !_isShowHeroStory)
			{
				// A hidden story clears all icons. A cleared story shows the open-book icon on
				// every button. In both cases no button is enabled or shows the effect.
				string iconName = !_isShowHeroStory ? string.Empty : "UI_BookOpenIcon";
				SetEnableRewardButton(i, iconName, false, false);
			}
			else
			{
				//보상버튼
				bool enableReceiveRewardButton = (_curRewardIndex == i && !_is_notExistHero && !_is_notEnoughLevel);
				
				if(_curRewardIndex == i)
				{
					
					// Box icons are numbered from 1, so milestone 0 uses Box1. When not claimable,
					// the icon is cleared but the button stays enabled so its tooltip still opens.
					string iconName = enableReceiveRewardButton ? $"UI_StoryReward_Box{i + 1}" : string.Empty;
					SetEnableRewardButton(i, iconName, enableReceiveRewardButton, true);
				}
				else
				{
					// Past milestones show the open-book icon with the button disabled. Future
					// milestones have a blank icon but stay enabled for the tooltip.
					SetEnableRewardButton(i, _curRewardIndex < i ? string.Empty : "UI_BookOpenIcon", false, _curRewardIndex < i);
				}
			}
			
			if(_lstRewardStep.Length > i)
			{
				//각 보상에 따른 단계수 표시
				bool act = !_clearThisStory && _isShowHeroStory && _curRewardIndex == i;
				fcUIUtil.SetActive(_lstRewardStep[i], act);
				if(act)
				{
					// For example, step 7 with 5 steps per milestone shows "(2/5)".
					_lstRewardStep[i].text = string.Format("({0}/{1})", _curRewardIndexStep, _curRewardIndexMaxStep);
				}
			}
		}
	}

	void SetEnableRewardButton(int itemIndex, string iconName, bool isReceive, bool enableButton)
	{
		//리소스가 있을 때만 넣고 리소스가 없거나, 리소스의 이름이 ""라면 클리어 시켜준다.
		if(_lstRewardIcon.Length > itemIndex)
			_lstRewardIcon[itemIndex].overrideSprite = iconName == string.Empty ? null : fcResourceManager.Load<Sprite>(iconName);
		_SetReceiveRewardState(itemIndex, isReceive);
		if(_lstRewardBtn.Length > itemIndex)
			_lstRewardBtn[itemIndex].enabled = enableButton;

	}

	void _SetReceiveRewardState(int index, bool active)
	{
		//보상 가능 이펙트를 생성한다.
		if(_lstAbleReceiveRewardEffect[index] == null)
		{
			if(active)
			{
				var obj = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.HeroStoryReward, _lstRewardIcon[index].gameObject);
				obj.isNonLifeCycleEffect = true;
				obj.transform.localScale = Vector3.one;
				_lstAbleReceiveRewardEffect[index] = obj;
			}
		}
		fcUIUtil.SetActive(_lstAbleReceiveRewardEffect[index], active);
	}
	#endregion //실제 데이터 셋팅 함수
	
	
	
	
	
	
	
	#region event handler
	void OnAutoScroll(fcSyncSendInfo_Basic send_info)
	{
		// The tween moves the content up by the amount _data_float1 exceeds the viewport height.
		// For example, 900 against a 600 viewport moves it 300, while anything up to 600 does
		// nothing.
		float moveOffsetY = Mathf.Max(Mathf.Abs(send_info._data_float1) - _scrollRect.rectTransformBase.sizeDelta.y, 0);
		if(moveOffsetY > 0)
		{
			_tweenPos.duration = send_info._data_float2;    
			_tweenPos._startValue = _scrollRect.content.anchoredPosition;
			_tweenPos._targetValue = Vector2.up * moveOffsetY;
			// A zero duration in _data_float2 places the content at the target immediately instead
			// of tweening.
			if(_tweenPos.duration == 0f)
			{
				_tweenPos.rectTransform.anchoredPosition = _tweenPos._targetValue;
			}
			else
			{
				_tweenPos.PlayAnimation();
			}
		}
	}
	
	void OnSkipScroll(fcSyncSendInfo_Basic send_info)
	{
		OnSkipScroll(send_info._data_bool1);
	}

	void OnSkipScroll(bool skip)
	{

	}
	#endregion //event handler
	
	
	
	#region Drag & Drop
	/// <summary>
	/// 영웅 툴팁 표시
	/// </summary>
	void _ShowHeroTooltip(int index)
	{
		// Only slots whose drag info has been created respond.
		if(_lstHeroDragInfo.Count > index && _lstHeroDragInfo[index] != null)
		{
			fcUI_PlayerTooltip.p_instance.CloseTooltip(true);
			// An owned hero's tooltip uses its hero_no; an unowned one uses its character data
			// key.
			if(_lstHeroDragInfo[index].heroInfo != null)
			{
				fcUI_PlayerTooltip.p_instance.ShowTooltip(fcE_REWARD_TYPE.Hero_Key, new Vector3(0f, -30f, 0f), _lstHeroDragInfo[index].heroInfo.hero_no);
			}
			else
			{
				fcUI_PlayerTooltip.p_instance.ShowTooltip(fcE_REWARD_TYPE.Hero_Key, new Vector3(0f, -30f, 0f), _lstHeroDragInfo[index].characterData._key);
			}
		}
	}

	void _ResetDropMenu()
	{
		_currentSelectHeroIndex = -1;
		_heroMenu.gameObject.SetActive(false);
	}

	void _ShowHeroDropMenu(int index)
	{
		if(_lstHeroDragInfo.Count > index && _lstHeroDragInfo[index] != null)
		{
			// An open menu is closed first, so reopening places it freshly under the new slot.
			if(_heroMenu.gameObject.activeInHierarchy)
			{
				_heroMenu.gameObject.SetActive(false);
			}
			
			// Tapping the same slot again, or the slot of the hero being viewed, leaves the menu
			// closed and clears the selection.
			if(_currentSelectHeroIndex != index && _lstHeroDragInfo[index].characterData._key != _heroBaseInfo._key)
			{
				_currentSelectHeroIndex = index;
				_heroMenu.SetData_HeroKey(_lstHeroDragInfo[index].characterData._key);
				_heroMenu.p_rtTransform.SetParent(_lstHeroDragInfo[index].transform);
				_heroMenu.transform.localPosition = Vector3.zero;
				_heroMenu.transform.localScale = Vector3.one;
				_heroMenu.gameObject.SetActive(true);
			}
			else
			{
				_currentSelectHeroIndex = -1;
			}
		}
	}

	void _CloseHeroTooltip()
	{
		fcUI_PlayerTooltip.p_instance.CloseTooltip(false);
	}
	#endregion //Drag & Drop







	#region reward funtion
	void OnHandle_ReceiveReward(int index)
	{
		// A claim is sent only when a reward key exists and this button's effect is showing, which
		// marks it as the claimable milestone in SetRewardData. No UI state changes here.
		if(_rewardHeroStoryKey > 0 && _lstAbleReceiveRewardEffect[index] != null && _lstAbleReceiveRewardEffect[index].gameObject.activeSelf)
		{
			OnSkipScroll(true);
			fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_ReceiveHeroStoryRewardReq(_rewardHeroStoryKey);
		}
	}
	#endregion //reward funtion







		
	#region toolTip
	void OnHandle_ShowToolTip(int index)
	{
		// The reward preview opens only on buttons that are not currently claimable.
		if(_lstAbleReceiveRewardEffect[index] == null || !_lstAbleReceiveRewardEffect[index].gameObject.activeSelf)
		{
			int curIndex = index * _curRewardIndexMaxStep;
			int curStoryIndex = (curIndex < _curStoryStep) ? _curStoryStep : curIndex;
			
			//툴팁 데이터 만들기
			var lstToolTipData = new List<fcUI_RewardTooltip.RewardTooltipData>();
			
			// Sums rewards for steps index*5+1 through index*5+5; for example, button 1 covers
			// steps 6 to 10, because step numbers start at 1 and not 0.
			int startIndex = index * 5; //현재
			int endIndex = startIndex + 5; //다음
			for(int i = startIndex + 1; i <= endIndex; ++i) //0부터 시작하는 리소스가 아닌
			{
				var storyInfo = fcSingleton<fcDataManager>.Instance.GetHeroStoryByGroupKeyAndStep(_groupKey, i);
				if(storyInfo != null)
				{
					var lstReward = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(storyInfo._rewardGroupKey);
					if(lstReward != null)
					{
                        for(int j = 0; j < lstReward.Count; ++j)
                        {
                            //보상 아이템 키값이 없을 때
                            int idx = -1;
                            // Rewards without an item key are merged by reward type, and keyed
                            // rewards by key. Matching entries add their values into one tooltip
                            // row.
                            if(lstReward[j]._rewardKey == 0)
                                idx = lstToolTipData.FindIndex(item => item._rewardType == lstReward[j]._rewardType);
                            else
                                idx = lstToolTipData.FindIndex(item => item._key == lstReward[j]._rewardKey);

							if(idx != -1)
							{
								lstToolTipData[idx]._value += lstReward[j]._rewardValue;
							}
							else
							{
								lstToolTipData.Add(new fcUI_RewardTooltip.RewardTooltipData(lstReward[j]));
							}
						}
					}
				}
			}

			//툴팁을 생성한다.
			if(lstToolTipData.Count > 0)
			{
				Vector3 offset = Vector3.down * 30f;
				fcUI_PlayerTooltip.p_instance.CloseTooltip(true);
				
				// The preview anchors to that button's icon, 30 units below, after closing any
				// player tooltip.
				_toolTip.Show(gameObject, _lstRewardIcon[index].GetComponent<RectTransform>(), lstToolTipData, offset);
			}
		}
	}

	void OnHandler_CloseToolTip()
	{
		// CloseToolTip is called only while the tooltip is active.
		if(_toolTip && _toolTip.IsActiveSelf)
		{
			_toolTip.CloseToolTip();
		}
	}
	#endregion //toolTip
	
	
	
	
	
	#region scrollRect

	void SetSkipButtonState()
	{
		if(_btnSkipAnimation)
			_btnSkipAnimation.gameObject.SetActive(!_speechGroupItem.isSkipAnimation);
	}

	/// <summary>
	/// Shows the skip button, waits a second, then every 0.1 seconds compares the bottom of the
	/// visible area to the speech item height. It hides the button and ends once within 35 units.
	/// For example, a 600 viewport scrolled 400 gives 1000, and 1000 + 35 exceeds a height of 1030,
	/// so the button hides.
	/// </summary>
	IEnumerator _UpdateScrollDownArrow_Co()
	{
		if(_goSkipAnimation)
		{
			fcUIUtil.SetActive(_goSkipAnimation, true);
			yield return new WaitForSeconds(1f);
			while(_goSkipAnimation.activeSelf)
			{
				bool isUpdate = true;
				if(_scrollRect == null || _scrollRect.content == null)
					isUpdate = false;
				if(_speechGroupItem == null)
					isUpdate = false;
				
				if(isUpdate)
				{
					float offsetY = _scrollRect.rectTransformBase.sizeDelta.y + _scrollRect.content.anchoredPosition.y;
					if(offsetY + 35f > _speechGroupItem.rectTransform.sizeDelta.y)
						fcUIUtil.SetActive(_goSkipAnimation, false);
				}
				yield return new WaitForSeconds(0.1f);
			}
		}
	}
	#endregion //scrollRect
}

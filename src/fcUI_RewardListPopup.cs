/*
 * Shows a popup listing the rewards of one content type. fcUI_RewardInfo is a single reward entry.
 * _OpenUI receives an fcContentRewardInfo, confirms that the UI manager holds stored info for its
 * type, sets the reason title and the single-reward caption, and passes the list to the scroll
 * rect, which fills its group item. The popup stays almost transparent until the scroll rect's
 * done event resizes the scroll view and the flexible background and reveals it. A coroutine waits
 * for the group's layout to finish and then plays hero card animations from the recorded slots. On
 * close, the popup sends type-specific refresh notices, removes the stored reward info and closes
 * the card animation and tooltip before the base close.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds one reward entry. _serial_no is an inventory serial, or a data key when _is_not_serial_no
/// is set.
/// </summary>
public class fcUI_RewardInfo
{
	private ulong _serial_no;
	private int _add_count;
	private int _rewardGroupNo;
	private UInt32 _herald_message_no;
	private bool _new_reward;
	private bool _is_not_serial_no;

	/// <summary>
	/// Defaults to Count, and the group item skips entries of that type.
	/// </summary>
	protected fcUI_Define.UI_RewardListPopup.RewardType _rewardType = fcUI_Define.UI_RewardListPopup.RewardType.Count;
	private REWARD_REASON _reward_reason = REWARD_REASON.Max;

	// 생성시 
	public fcUI_RewardInfo( fcUI_Define.UI_RewardListPopup.RewardType rewardType, REWARD_REASON reason, ulong serial_no, int add_count, int rewardgroup_no, UInt32 herald_message_no = 0, bool new_reward = false, bool is_not_serial_no = false)
	{
		_rewardType = rewardType;
		_serial_no = serial_no;
		_add_count = add_count;
		_rewardGroupNo = rewardgroup_no;
		_herald_message_no = herald_message_no;
		_new_reward = new_reward;
		_reward_reason = reason;
		_is_not_serial_no = is_not_serial_no;
	}

	public fcUI_Define.UI_RewardListPopup.RewardType rewardType { get { return _rewardType; } }
	public ulong p_serial_no { get { return _serial_no; } }
	public int p_add_count { get { return _add_count; } set { _add_count = value; } }
	public int p_rewardGroupNo { get { return _rewardGroupNo; } }
	public UInt32 p_herald_message_no { get { return _herald_message_no; } }
	public bool p_new_reward { get { return _new_reward; } }
	public REWARD_REASON p_reward_reason { get { return _reward_reason; } }
	public bool p_is_not_serial_no { get { return _is_not_serial_no; } }
}

public class fcUI_RewardListPopup : fcUI_PopupBase
{
	// component -----------------------------------------
	[SerializeField]
	protected Image			_imgTitle = null;
	[SerializeField]
	protected Text			_txtReasonTitle = null;
	[SerializeField]
	protected Text			_txtItemName = null;										// 전체보상 아이템 이름
	[SerializeField]
	protected string[] _soundNameContentRewardTypeList = new string[44];

	[SerializeField]
	protected fcUIButton	_btnCover = null;
	[SerializeField]
	protected fcUIButton	_btnConfirm = null;
	[SerializeField]
	protected fcUI_ActionOpenWindow		_actionOpenWindow = null;						// 창 열 때 애니메이션
	[SerializeField]
	protected fcUI_ClickAction_Wave		_actionWave = null;
	[SerializeField]
	protected fcUI_RewardListScrollRect	_rewardListScrollRect = null;
	/// <summary>
	/// Vertical scrolling is turned on only when the grid has more children than this.
	/// </summary>
	[SerializeField]
	protected int _enableScrollItemCount = 8;
	/// <summary>
	/// Zero means the view height is taken from the scroll rect's default content size instead of
	/// being clamped.
	/// </summary>
	[SerializeField]
	protected float _scrollViewHeightMax = 0.0f;
	[SerializeField]
	protected RectTransform _flexibleBackground = null;
	[SerializeField] protected GameObject				_goToolTipPosition = null;					// 툴팁 붙을 앵커

	/// <summary>
	/// Captured in OnAwake and used as the base for background resizing.
	/// </summary>
	protected Vector2 _defaultBackgroundSize = Vector2.zero;
	/// <summary>
	/// This list and _flexibleBG_relativeSize are parallel: entry i of the sizes is the original
	/// sizeDelta of rect i.
	/// </summary>
	private List<RectTransform> _flexibleBG_relative = new List<RectTransform>();
	private List<Vector2> _flexibleBG_relativeSize = new List<Vector2>();

	// manage ---------------------------------------
	protected CanvasGroup _canvasGroup = null;
	private Coroutine _coShowHeroAddCardAnimation = null;
	/// <summary>
	/// Max means no reward type is being viewed. _CloseWindow resets the value to Max after
	/// removing the stored info.
	/// </summary>
	protected ContentsRewardType _currentViewReward = ContentsRewardType.Max;

	// property ------------------------------------------------ 
	private bool _isRewardReasonLimitedDataType = false;

	// override ----------------------------------------------------------------------
	public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_Common_RewardList; } }

	public Image					imgTitle { get { return _imgTitle; } set { _imgTitle = value; } }
	public Text						txtReasonTitle { get { return _txtReasonTitle; } set { _txtReasonTitle = value; } }
	public Text						txtItemName { get { return _txtItemName; } set { _txtItemName = value; } }
	public fcUIButton				btnCover { get { return _btnCover; } set { _btnCover = value; } }
	public fcUIButton				btnConfirm { get { return _btnConfirm; } set { _btnConfirm = value; } }
	public fcUI_ActionOpenWindow	actionOpenWindow { get { return _actionOpenWindow; } set { _actionOpenWindow = value; } }
	public fcUI_ClickAction_Wave	actionWave { get { return _actionWave; } set { _actionWave = value; } }
	public fcUI_RewardListScrollRect	rewardListScrollRect { get { return _rewardListScrollRect; } set { _rewardListScrollRect = value; } }
	public string[] soundNameContentRewardTypeList	{ get { return _soundNameContentRewardTypeList; } set { _soundNameContentRewardTypeList = value; } }
	public float scrollViewHeightMax { get { return _scrollViewHeightMax; } set { _scrollViewHeightMax = value; } }

	public int enableScrollItemCount { get { return _enableScrollItemCount; } set { _enableScrollItemCount = value; } }

	public RectTransform flexibleBackground { get{ return _flexibleBackground; } set{ _flexibleBackground = value; } }
	public GameObject goTooltipPosition { get { return _goToolTipPosition; } set { _goToolTipPosition = value; } }


	/// <summary>
	/// Wires the button and done-event listeners, disables the open animations until the list is
	/// built, and records the background sizes.
	/// </summary>
	protected override void OnAwake()
	{
		if (_rewardListScrollRect)
		{
			_rewardListScrollRect.listenerCreateRewardListDone.AddListener(_OnHandle_CreateRewardListDone);
		}
		if (_btnConfirm)
		{
			fcUIUtil.SetGameTextToChild(_btnConfirm, "Text", "GT_OK");
			_btnConfirm.onClick.AddListener(_CloseWindow);
		}
		if (_btnCover)
		{
			_btnCover.onClick.AddListener(_CloseWindow);
		}
		if (_txtReasonTitle)
		{
			_txtReasonTitle.text = string.Empty;
		}
		if (_actionOpenWindow)
		{
			_actionOpenWindow.enabled = false;
		}
		if (_actionWave)
		{
			_actionWave.enabled = false;
		}

		if (_flexibleBackground)
		{
			_defaultBackgroundSize = _flexibleBackground.sizeDelta;
			_flexibleBG_relative.Add(fcUIUtil.FindComponent<RectTransform>(_flexibleBackground.gameObject, "BG_Left"));
			_flexibleBG_relative.Add(fcUIUtil.FindComponent<RectTransform>(_flexibleBackground.gameObject, "BG_Right"));
			_flexibleBG_relative.Add(fcUIUtil.FindComponent<RectTransform>(_flexibleBackground.gameObject, "BG2"));

			// The index advances only when a part is kept, so missing parts are dropped and the
			// size list stays aligned with the rect list.
			for (int i = 0; i < _flexibleBG_relative.Count; )
			{
				if (_flexibleBG_relative[i] == null)
				{
					_flexibleBG_relative.RemoveAt(i);
					continue;
				}
				_flexibleBG_relativeSize.Add(_flexibleBG_relative[i].sizeDelta);
				++i;
			}
		}

		_canvasGroup = gameObject.GetComponent<CanvasGroup>();
		if (!_canvasGroup)
		{
			_canvasGroup = gameObject.AddComponent<CanvasGroup>();
		}
		if (_txtItemName)
		{
			_txtItemName.text = string.Empty;
		}
		// Near-transparent until _OnHandle_CreateRewardListDone sets alpha to 1 after the layout
		// is sized.
		_canvasGroup.alpha = 0.01f;
		_isRewardReasonLimitedDataType = false;
	}

	/// <summary>
	/// Performs side effects by reward type, removes the stored reward info, and closes any card
	/// animation and tooltip before the base close runs.
	/// </summary>
	protected override void _CloseWindow()
	{
		if (_isFirstOpen)
		{
			fcSingleton<fcUIManager>.Instance.OpenCollectNewStoryBook();
		}

		if (_currentViewReward == ContentsRewardType.HeroStory)
		{
			fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroStory_Refresh));
		}
		else if(_currentViewReward == ContentsRewardType.Present)
		{
			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Present, (int)fcUI_PresentPopup.fcE_Sub_Type.RefreshAll);
			// Set in SetRewardList when entries with Limited_DataType were removed from the list.
			// It triggers the full-inventory message after a Present reward.
			if (_isRewardReasonLimitedDataType)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_PresentPopup_Receive_Full"), fcE_MESSAGEBOX_TYPE.OK);
			}
		}
		
		if (_currentViewReward != ContentsRewardType.Max)
		{
			// Removes the stored entry for this type. A later open of the same type closes at once
			// in SetRewardList unless new info is stored.
			fcSingleton<fcUIManager>.Instance.RemoveContentsRewardInfoList(_currentViewReward);
			_currentViewReward = ContentsRewardType.Max;
		}

		_isRewardReasonLimitedDataType = false;

		// 카드 애니메이션 보고 있는 중이었다면 끝내줌
		fcUI_PlayerStatus.instance.CloseHeroAddCardStatus();
		fcUI_PlayerTooltip.p_instance.CloseTooltip();

		base._CloseWindow();
	}

	/// <summary>
	/// A call while already shown is ignored. A parameter that is not an fcContentRewardInfo closes
	/// the window.
	/// </summary>
	protected override void _OpenUI(object param = null)
	{
		if (gameObject.activeInHierarchy) return;

		object contentsRewardInfoData = param as fcContentRewardInfo;

		if (contentsRewardInfoData == null)
		{
			_CloseWindow();
			return;
		}

		// 타입 재정의
		ContentsRewardType contentsRewardType = ((fcContentRewardInfo)contentsRewardInfoData)._contents_reward_type;
		_currentViewReward = contentsRewardType;

		// Passes the parameter's own list by ref, so SetRewardList's removals change the list
		// stored in that object.
		SetRewardList(ref ((fcContentRewardInfo)contentsRewardInfoData)._reward_info_list, contentsRewardType);
		
		// Note 팝업 오픈에 따른 사운드 플레이
		fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.COMMON_REWARD_POPUP_1, true);

		// Runs only if the popup is active after SetRewardList, which may have closed it.
		if (IsActive)
		{
			StartCoroutine(ShowHeroAddCardAnimation_Co());
		}
	}

	/// <summary>
	/// Needs stored reward info for the type in the UI manager, or the popup closes. The base open
	/// must leave the object active before the content is built.
	/// </summary>
	protected virtual void SetRewardList(ref List<fcUI_RewardInfo> rewardList, ContentsRewardType contentsRewardType)
	{
		fcContentRewardInfo contentRewardInfoData;
		if (!fcSingleton<fcUIManager>.Instance.GetContentsRewardInfoList(contentsRewardType, out contentRewardInfoData))
		{
			fcSingleton<fcUIManager>.Instance.ClosePopUp(this);
			return;
		}

		base._OpenUI();

		if (!IsActiveSelf)
		{
			_CloseWindow();
			return;
		}

		fcUI_WaitingMessageManager.instance.Close();

		if (_txtReasonTitle)
		{
			// 퀘스트 타이틀을 설정(ConrtentsReward_Quest 이 때 퀘스트 정보가 들어옴)
			_txtReasonTitle.text = string.Empty;
			// For quests, _int_param is used as the quest data key.
			if (contentsRewardType == ContentsRewardType.Quest)
			{
				fcDataInfoQuest questData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoQuest>(contentRewardInfoData._int_param, fcE_DATAINFO_TYPE.Quest);
				if (questData._questType == QuestType.Achievement)
				{
					_txtReasonTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_RewardPopupReason_Achievement");
				}
			}
			// Reads the first entry of the stored info's list. The Costume and Shop checks assume
			// that list is not empty.
			if (contentsRewardType == ContentsRewardType.Costume 
				&& contentRewardInfoData._reward_info_list[0].p_reward_reason == REWARD_REASON.Costume_Unequip)
			{
				_txtReasonTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_RewardPopupReason_Costume_JewelUnEquip");
			}
			if(contentsRewardType == ContentsRewardType.Shop
				&& contentRewardInfoData._reward_info_list[0].rewardType == fcUI_Define.UI_RewardListPopup.RewardType.Jewel)
			{
				_txtReasonTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_RewardPopupReason_ShopBuyJewel");
			}

			// The fallback title key is built from the enum name, so ContentsRewardType.Shop gives
			// "UI_RewardPopupReason_Shop". RegionReward keeps an empty title here.
			if(_txtReasonTitle.text == string.Empty)
			{
				if (rewardList.Count > 0 && rewardList[0].p_reward_reason == REWARD_REASON.EventDungeon_CostumeShop )
				{	//이벤트 의상상점
					_txtReasonTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_RewardPopupReason_EventCostume");
				}
				else if (contentsRewardType != ContentsRewardType.RegionReward)  // RegionReward는 내려온 값에 따라 설정
				{
					_txtReasonTitle.text = fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_RewardPopupReason_{0}", contentsRewardType));
				}
			}
		}
		//리스트에 공통 정보 넘겨주기
		_rewardListScrollRect.rewardListGroupItem.p_tooltipAnchor = _goToolTipPosition.GetComponent<RectTransform>();
		_rewardListScrollRect.rewardListGroupItem.p_item_name = _txtItemName;

		// Removes every Limited_DataType entry before display, so those rewards are never shown.
		// The flag records whether any were removed.
		_isRewardReasonLimitedDataType = rewardList.RemoveAll(item => item.p_reward_reason == REWARD_REASON.Limited_DataType) > 0;
		_rewardListScrollRect.CreateRewardList(ref rewardList);

		if (_imgTitle)
		{
			_imgTitle.sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetContentRewardTypeIconName(contentsRewardType), fcE_Preload_Type.None);
		}

		if (_txtItemName)
		{
			_txtItemName.text = string.Empty;
			if (rewardList != null && rewardList.Count > 0)
			{
				if (rewardList.Count == 1)
				{
					//획득내역, 획득한 보상 텍스트의 경우, 신규영웅, 아이템 갯수와 상관없이 영웅보상의 경우 '[신규영웅]' '영웅의 카드' 로 명칭 및 단위 중복을 제거한다.
					bool isNewHero = rewardList[0].p_add_count == 0;
					string rewardText = fcSingleton<fcGameText>.Instance.GetText(isNewHero ? "UI_RewardSubTitle_NewHero" : "UI_RewardSubTitle_Text");
					string resultItemName = string.Empty;
					string resultItemAmount = string.Empty;

					switch (rewardList[0].rewardType)
					{
						case fcUI_Define.UI_RewardListPopup.RewardType.Hero:
							HeroInfo heroInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(rewardList[0].p_serial_no);
							if (heroInfo != null)
							{
								fcDataInfoHero heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(heroInfo.hero_key, fcE_DATAINFO_TYPE.Hero);
								if (heroData != null)
									resultItemName = heroData._name;

								resultItemAmount = fcSingleton<fcGameText>.Instance.GetText("UI_Company_BreakHeroPanel_CardCount");
							}
							break;
						case fcUI_Define.UI_RewardListPopup.RewardType.Equipment:
							EquipmentInfo equipmentInfo = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo(rewardList[0].p_serial_no);
							if (equipmentInfo != null)
							{
								fcDataInfoEquipment equipmentData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>(equipmentInfo.key, fcE_DATAINFO_TYPE.Equipment);
								if (equipmentData != null)
								{
									resultItemName = equipmentData._name;
								}
								resultItemAmount = fcSingleton<fcGameText>.Instance.GetText("UI_CraftItemAmount");
							}
							break;
						case fcUI_Define.UI_RewardListPopup.RewardType.Item:
							fcDataInfoItem itemData = null;
							if(rewardList[0].p_is_not_serial_no)
							{
								// For these rewards (e.g. ancient ruins currency items) p_serial_no holds the item key, not an inventory serial.
								//시리얼 넘버가 키값으로 오기 때문에 데이터에서 키값으로 접근할 수 없다
								itemData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>((int)rewardList[0].p_serial_no, fcE_DATAINFO_TYPE.Item);
							}
							else
							{
								ItemInfo itemInfo = fcSingleton<fcPlayerInfo>.Instance.GetItemInfo(rewardList[0].p_serial_no);
								if(itemInfo != null)
								{
									itemData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>((int)itemInfo._key, fcE_DATAINFO_TYPE.Item);
								}
							}
							
							if (itemData != null)
							{
								resultItemName = itemData._name;
								resultItemAmount = fcSingleton<fcGameText>.Instance.GetText("UI_CraftItemAmount");
							}
							break;
						case fcUI_Define.UI_RewardListPopup.RewardType.Jewel:
							fcJewelInfo jewelInfo = fcSingleton<fcPlayerInfo>.Instance.GetJewelInfo(rewardList[0].p_serial_no);
							if (jewelInfo != null)
							{
								resultItemName = jewelInfo.p_JewelName;

								resultItemAmount = fcSingleton<fcGameText>.Instance.GetText("UI_CraftItemAmount");
							}
							break;
						case fcUI_Define.UI_RewardListPopup.RewardType.Gold:
						case fcUI_Define.UI_RewardListPopup.RewardType.Carat:
						case fcUI_Define.UI_RewardListPopup.RewardType.TalentPoint:
						case fcUI_Define.UI_RewardListPopup.RewardType.NormalStamina:
						case fcUI_Define.UI_RewardListPopup.RewardType.ArenaStamina:
						case fcUI_Define.UI_RewardListPopup.RewardType.OutpostStamina:
						case fcUI_Define.UI_RewardListPopup.RewardType.AdventureStamina:
						case fcUI_Define.UI_RewardListPopup.RewardType.GuildBossStamina:
						case fcUI_Define.UI_RewardListPopup.RewardType.GuildPoint:
							// The title key comes from the enum name; for example, Gold gives
							// "UI_ItemToolTip_Title_Gold".
							resultItemName = fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_ItemToolTip_Title_{0}", rewardList[0].rewardType));
							resultItemAmount = fcSingleton<fcGameText>.Instance.GetText("UI_CraftItemAmount");
							break;
						case fcUI_Define.UI_RewardListPopup.RewardType.Costume:
							// 코스튬 보상의 경우 바로 내용을 채운다.
							int costumeKey = (int)rewardList[0].p_serial_no;
							if(fcSingleton<fcDataManager>.Instance._dataHeroCostumeByCostumeKey.ContainsKey(costumeKey))
							{
								int heroKey = fcSingleton<fcDataManager>.Instance._dataHeroCostumeByCostumeKey[costumeKey];
								fcDataInfoHero heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(heroKey, fcE_DATAINFO_TYPE.Hero);
								if(heroData != null)
								{
									resultItemName = fcSingleton<fcGameText>.Instance.GetText("UI_CanCheckTheCostume_Desc");
									resultItemName = resultItemName.Replace("{name}", heroData._name);
								}
							}
							break;
					}
					// An empty name means no lookup succeeded, so the caption stays empty.
					if (resultItemName != string.Empty)
					{
						// 코스튬 보상의 경우 완성된 문장이 주어진다. 그대로 사용한다
						if(rewardList[0].rewardType == fcUI_Define.UI_RewardListPopup.RewardType.Costume)
						{
							_txtItemName.text = resultItemName;
						}
						else
						{
							// Replaces {value} in the amount template with the formatted count,
							// then fills {Name} and {Amount} in the caption template.
							resultItemAmount	= resultItemAmount.Replace("{value}", fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Big, rewardList[0].p_add_count));
							rewardText 			= rewardText.Replace("{Name}", resultItemName);
							rewardText 			= rewardText.Replace("{Amount}", resultItemAmount);
							_txtItemName.text 	= rewardText;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Plays the type's configured sound. It falls back to the parameterless overload when type is
	/// Max or its slot is empty.
	/// </summary>
	protected void _PlaySoundOpen(ContentsRewardType type)
	{
		if (type != ContentsRewardType.Max && !string.IsNullOrEmpty(_soundNameContentRewardTypeList[(int)type]))
		{
			fcSingleton<fcSoundManager>.Instance.PlaySound(_soundNameContentRewardTypeList[(int)type], true, fcE_SOUND_MIXER_GROUP.UI);
		}
		else
		{
			_PlaySoundOpen();
		}

	}

	/// <summary>
	/// Runs after the group item has been filled. It sizes the scroll view, enables scrolling,
	/// sizes the background and then reveals the popup.
	/// </summary>
	protected void _OnHandle_CreateRewardListDone()
	{
		if (!_rewardListScrollRect)
		{
			return;
		}

		float scrollViewHeight = _rewardListScrollRect.content.sizeDelta.y;

		if (_scrollViewHeightMax == 0.0f)
		{
			scrollViewHeight = _rewardListScrollRect.defaultContentSize.y;
		}
		else
		{
			// Clamps the content height to the maximum; for example, content of 600 with a maximum
			// of 400 gives 400.
			scrollViewHeight = Mathf.Min(_scrollViewHeightMax, scrollViewHeight);
		}

		_rewardListScrollRect.rectTransformBase.sizeDelta = new Vector2(Mathf.Max(_rewardListScrollRect.rectTransformBase.sizeDelta.x, _rewardListScrollRect.content.sizeDelta.x), scrollViewHeight);
		_rewardListScrollRect.vertical = _rewardListScrollRect.rewardListGroupItem.childrenCount > _enableScrollItemCount;
		_rewardListScrollRect.contentScroll = 0.0f;

		// Row count from children per row. For example, 10 children with constrainCount 4 give
		// 2.5, then (int)3.5 = 3. Four children give 1.0, which is not above 1, so the result is
		// 0.
		float lineCount = (float)_rewardListScrollRect.rewardListGroupItem.childrenCount / (float)_rewardListScrollRect.rewardListGroupItem.constrainCount;
		lineCount = lineCount > 1.0f ? (int)(lineCount + 1.0f) : 0;

		// Extra height for row gaps; for example, spacing.y 10 with 3 lines adds 30.
		float spacingValue = _rewardListScrollRect.rewardListGroupItem._spacing.y * lineCount;

		// flexible background control
		if (_flexibleBackground)
		{
			_flexibleBackgroundControl(scrollViewHeight, spacingValue);
		}

		_canvasGroup.alpha = 1.0f;
		
		if (_actionOpenWindow)
		{
			_actionOpenWindow.enabled = true;
		}

		if (_actionWave)
		{
			_actionWave.enabled = true;
		}
	}

	/// <summary>
	/// Grows the background by delta = view height - default content height + spacing. The main
	/// background's height grows by twice delta and each part by delta. For example, default 300,
	/// view 400 and spacing 30 give delta 130, so +260 and +130.
	/// </summary>
	protected virtual void _flexibleBackgroundControl(float scroll_view_height, float spacing_value)
	{
		// flexible background control
		_flexibleBackground.sizeDelta = new Vector2(_defaultBackgroundSize.x, _defaultBackgroundSize.y + (scroll_view_height - _rewardListScrollRect.defaultContentSize.y + spacing_value) * 2);

		for (int i = 0; i < _flexibleBG_relative.Count; ++i)
		{
			if (_flexibleBG_relative[i] == null)
				continue;

			Vector2 v2Temp = _flexibleBG_relativeSize[i];
			v2Temp.y += scroll_view_height - _rewardListScrollRect.defaultContentSize.y + spacing_value;
			_flexibleBG_relative[i].sizeDelta = v2Temp;
		}


		// Counts pooled slots whose own active flag is set.
		int		activeChildCount = _rewardListScrollRect.rewardListGroupItem.lstRewardItem.FindAll(item => { bool Tmp = true; return (item.gameObject.activeSelf == Tmp); }).Count;

		if (_flexibleBackground)
		{
			// More than three active slots raise the background to y 120; otherwise it sits at y
			// 20.
			_flexibleBackground.anchoredPosition3D = Vector3.up * (activeChildCount > 3 ? 120 : 20);
		}
	}
	
	/// <summary>
	/// Waits for the group item to exist and finish positioning its children, pauses 0.5 s, then
	/// animates each recorded hero.
	/// </summary>
	private IEnumerator ShowHeroAddCardAnimation_Co()
	{
		if (_rewardListScrollRect == null)
		{
			yield break;
		}

		while (_rewardListScrollRect.rewardListGroupItem == null)
		{
			yield return null;
		}

		while (!_rewardListScrollRect.rewardListGroupItem.isUpdateChildPositionDone)
		{
			yield return null;
		}

		yield return new WaitForSeconds(0.5f);

		foreach (ulong key in _rewardListScrollRect.rewardListGroupItem.dicShowHeroStatus.Keys)
		{			
			ShowHeroAddCardAnimation(key);
		}
		// Cleared after the loop, since changing the dictionary while enumerating its keys would
		// throw.
		_rewardListScrollRect.rewardListGroupItem.dicShowHeroStatus.Clear();
	}

	/// <summary>
	/// Starts the card animation from the slot object recorded for this hero. Heroes no longer
	/// found in player info are skipped.
	/// </summary>
	protected void ShowHeroAddCardAnimation(ulong key)
	{	
		HeroInfo heroInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(key);
		if (heroInfo != null)
		{
			GameObject goStart = _rewardListScrollRect.rewardListGroupItem.dicShowHeroStatus[key];
			fcUI_PlayerStatus.instance.ShowHeroAddCardStatusAnimation(heroInfo, goStart, 20, new Vector3(13, 0, 0));
		}
	}
}

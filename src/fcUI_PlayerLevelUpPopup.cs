/*
 * Runs the popup shown after a player level-up. `_OpenUI` looks up the level's table data and
 * clears the previous slots. It then starts `_PlayResult`, which reveals the pending PlayerLevelUp
 * rewards one slot at a time, filtered to this popup's reward group. Next it grows the mask
 * background and reveals the company and shop products that unlock at this level. Closing stays
 * blocked until that sequence finishes or a 30 second timer fires. A close attempt made earlier
 * sets `_isEnableSkip` instead, and every wait and per-frame animation loop checks that flag so
 * the remaining steps finish at once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

public class fcUI_PlayerLevelUpPopup : fcUI_PopupBase
{
    /// <summary>
    /// Both the cover and the confirm button are wired to `_CloseWindow` in `OnAwake`, so either
    /// one first skips the presentation and later closes the popup.
    /// </summary>
    [SerializeField]
    private fcUIButton  _btnCover;
    [SerializeField]
    private fcUIButton  _btnConfirm;
    /// <summary>
    /// Found in `OnAwake` as the child named "Text" under the confirm button, then filled with
    /// localized text.
    /// </summary>
    private Text        _confirmText;
    private CanvasGroup _canvasGroupConfirm;
    [SerializeField]
    private Text        _txtPlayerLevel;
    [SerializeField]
    private Text        _txtLevelUpTitle;    
    [SerializeField]
    private Text        _txtUnlockContentDescription;
    [SerializeField]
    private fcUI_ScrollRect     _scrollRectRewardSlot;
    /// <summary>
    /// Created in `OnAwake` with raycasts off, so reward slots cannot be clicked while they are
    /// being revealed. Raycasts are turned on when the unlock-contents stage begins.
    /// </summary>
    private CanvasGroup         _canvasGroupRewardSlot;
    [SerializeField]
    private GridLayoutGroup     _gridLayoutRewardSlot;
    [SerializeField]
    private fcUI_ScrollRect     _scrollRectContentsSlot;
    /// <summary>
    /// Starts invisible with raycasts off. The alpha fades in during the unlock stage, and raycasts
    /// are enabled at the end of `_UpdateReward`.
    /// </summary>
    private CanvasGroup         _canvasGroupContentsSlot;
    [SerializeField]
    private GridLayoutGroup		_gridLayoutContentsSlot;
    [SerializeField]
    private GameObject          _goToolTipPosition;
    /// <summary>
    /// Its anchored position is handed to every reward item so that each item's tooltip appears at
    /// the same spot.
    /// </summary>
    private RectTransform       _rtTooltipPosition;
    [SerializeField]
    private RectTransform       _rtMaskBackground;
    [SerializeField]
    private CanvasGroup         _canvasGroupUnlockContentsTip;
    /// <summary>
    /// Mask height used while only rewards are shown. It is also the lower clamp of the expansion
    /// animation in `_UpdateUnlockContents`.
    /// </summary>
    [SerializeField]
    private float               _rewardOnlyHeight = 440.0f;
    /// <summary>
    /// Target mask height once unlocked contents exist. The expansion loop stops when the height
    /// reaches this value.
    /// </summary>
    [SerializeField]
    private float               _unlockContentsHeight = 740.0f;

    /// <summary>
    /// Table row for the new level. Its `_key` is shown as the level number and matched against
    /// product and shop unlock levels.
    /// </summary>
    fcDataInfoPlayerLevelUp     _playerLevelUpData;
    /// <summary>
    /// Reward group number. Only pending reward entries whose `p_rewardGroupNo` equals it are
    /// shown.
    /// </summary>
    int                         _rewardNo;
    /// <summary>
    /// Set by an early close attempt. Once true, every timed wait and every per-frame animation
    /// loop stops yielding, so the rest of the sequence completes immediately.
    /// </summary>
    bool                        _isEnableSkip;
    /// <summary>
    /// Gate for real closing. It becomes true when `_PlayResult` ends or when the 30 second timer
    /// set in `_OpenUI` fires, whichever comes first.
    /// </summary>
    bool                        _isEnableCloseWindow;
    int                         _reward_gold = 0;
    int                         _reward_carat = 0;
    int                         _reward_stamina = 0;

    /// <summary>
    /// Handles of the current per-slot delay coroutines. Each one is stopped before a new one
    /// starts, so only one scroll animation runs per grid.
    /// </summary>
    Coroutine                   _nextRewardSlotDelay_Corutine;
    Coroutine                   _nextContentSlotDelay_Corutine;
    /// <summary>
    /// Designer-set grid constraint counts captured in `OnAwake`. Each run restores the grids to
    /// these baselines, and the scroll logic compares the grown counts against them.
    /// </summary>
    int                         _rewardSlot_Count;
    int                         _contentSlot_Count;

    /// <summary>
    /// Parameter object that `_OpenUI` expects: the new player level and the reward group number to
    /// display.
    /// </summary>
    public class LevelUpInfo
    {
        public int _player_level;
        public int _reward_no;
    }

    public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_Common_PlayerLevelUp; } }

    /// <summary>
    /// One-time setup: wires the buttons, adds canvas groups, hides the unlock-contents parts and
    /// records the baseline grid counts.
    /// </summary>
    protected override void OnAwake()
    {
        if (_btnCover)
            _btnCover.onClick.AddListener( _CloseWindow );

        if (_btnConfirm)
        {
            _btnConfirm.onClick.AddListener( _CloseWindow );
            _canvasGroupConfirm = fcUIUtil.CreateComponent<CanvasGroup>(_btnConfirm.gameObject);
        }

        if (_rtMaskBackground)
        {
            // Starts the mask at reward-only height. `_UpdateInfo` resets it again on every open.
            _rtMaskBackground.sizeDelta = new Vector2(_rtMaskBackground.sizeDelta.x, _rewardOnlyHeight);
        }

        if (_canvasGroupUnlockContentsTip)
        {
            _canvasGroupUnlockContentsTip.alpha = 0.0f;
        }

        if (_scrollRectRewardSlot)
        {
            _canvasGroupRewardSlot = fcUIUtil.CreateComponent<CanvasGroup>(_scrollRectRewardSlot.gameObject);
            _canvasGroupRewardSlot.blocksRaycasts = false;
        }

        if (_scrollRectContentsSlot)
        {
            _canvasGroupContentsSlot = fcUIUtil.CreateComponent<CanvasGroup>(_scrollRectContentsSlot.gameObject);
            _canvasGroupContentsSlot.alpha = 0.0f;
            _canvasGroupContentsSlot.blocksRaycasts = false;
        }

        if (_goToolTipPosition)
        {
            _rtTooltipPosition = _goToolTipPosition.GetComponent<RectTransform>();
        }

        // Must be read before any run, because `_UpdateReward` and `_UpdateUnlockContents`
        // overwrite `constraintCount` as slots are added.
        _rewardSlot_Count   = _gridLayoutRewardSlot.constraintCount;
        _contentSlot_Count  = _gridLayoutContentsSlot.constraintCount;

        //버튼 텍스트 설정
        _confirmText        = fcUIUtil.FindComponent<Text>(_btnConfirm.gameObject, "Text");
        _confirmText.text   = fcSingleton<fcGameText>.Instance.GetText("UI_SYSTEM_Confirm");
    }

    /// <summary>
    /// Opens the popup only when the level's table data exists. If the lookup returns null, the
    /// method returns before `base._OpenUI`, and nothing else is set up.
    /// </summary>
    protected override void _OpenUI(object param)
    {
        // Cleared on every open so a skip from an earlier showing does not shorten this one.
        _isEnableSkip = false;
        LevelUpInfo info = param as LevelUpInfo;
        int playerLevel	= info._player_level;
        int rewardNo    = info._reward_no;

        _playerLevelUpData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlayerLevelUp>(playerLevel, fcE_DATAINFO_TYPE.PlayerLevelUp);
        if (_playerLevelUpData == null)
        {
            return;
        }

        _rewardNo = rewardNo;
        // The base open runs before `_UpdateInfo`, which clears slots and starts the presentation
        // coroutine.
        base._OpenUI(param);
        _UpdateInfo();

        _isEnableCloseWindow = false;
        // Fallback so the popup can always be closed after 30 seconds. `_PlayResult` also sets the
        // flag when the sequence completes.
        Invoke("_SetEnableCloseWindow", 30.0f);
        // 레벨 업 보상 사운드 재생
        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.COMMON_POPUP_DELIGHT_1, true);
    }

    /// <summary>
    /// While closing is gated, a click only requests a skip. Once the gate opens, the next click
    /// closes through the base class.
    /// </summary>
    protected override void _CloseWindow()
    {
        if (!_isEnableCloseWindow)
        {
            _isEnableSkip = true;
            return;
        }

        base._CloseWindow();
    }

    /// <summary>
    /// Stops the given coroutine if it is still running. Callers then store a freshly started
    /// coroutine in their field.
    /// </summary>
    private void CorutineReset(Coroutine corutine)
    {
        if (corutine != null)
        {
            StopCoroutine(corutine);
            corutine = null;
        }
    }
  
    /// <summary>
    /// Fills the title, description and level text, empties both grids, and resets the mask, tip
    /// and contents group to the reward-only state. It then starts the presentation.
    /// </summary>
    private void _UpdateInfo()
    {
        if (_txtLevelUpTitle)
        {
            _txtLevelUpTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_PlayerLevelUpPopup_Title");
        }

        if (_txtUnlockContentDescription)
        {
            _txtUnlockContentDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_PlayerLevelUpPopup_UnlockContentDescription");
        }

        if (_txtPlayerLevel)
        {
            _txtPlayerLevel.text = _playerLevelUpData._key.ToString();
        }

        //Free Slot
        List<Transform> lstChildObj = new List<Transform>();
        // Children are collected first and destroyed afterwards. Unparenting inside an index loop
        // would shift the child indices.
        for (int i = 0; i < _gridLayoutRewardSlot.transform.childCount; i++)
        {
            lstChildObj.Add(_gridLayoutRewardSlot.transform.GetChild(i));
        }

        for (int i = 0; i < _gridLayoutContentsSlot.transform.childCount; i++)
        {
            lstChildObj.Add(_gridLayoutContentsSlot.transform.GetChild(i));
        }

        for (int i = 0; i < lstChildObj.Count; i++)
        {
            // Detaching before `Destroy` takes each old slot out of the grid at once. `Destroy`
            // only takes effect later in the frame, so without this `childCount` would still count
            // the old slots when new ones are added.
            lstChildObj[i].SetParent(null);
            GameObject.Destroy(lstChildObj[i].gameObject);
        }

        // Restores the reward-only layout in case an earlier showing expanded it.
        if (_rtMaskBackground)
        {
            _rtMaskBackground.sizeDelta = new Vector2(_rtMaskBackground.sizeDelta.x, _rewardOnlyHeight);
        }

        if (_canvasGroupUnlockContentsTip)
        {
            _canvasGroupUnlockContentsTip.alpha = 0.0f;
        }

        if (_canvasGroupContentsSlot != null)
        {
            _canvasGroupContentsSlot.alpha = 0.0f;
            _canvasGroupContentsSlot.blocksRaycasts = false;
        }

        StartCoroutine(_PlayResult());
    }

    /// <summary>
    /// Waits one second unless a skip is already requested. It then runs the reward stage and the
    /// unlock stage strictly one after the other before allowing close.
    /// </summary>
    IEnumerator _PlayResult()
    {
        if (!_isEnableSkip)
        {
            yield return new WaitForSeconds(1.0f);
        }

        yield return StartCoroutine(_UpdateReward());
        yield return StartCoroutine(_UpdateUnlockContents());

        _isEnableCloseWindow = true;
    }

    /// <summary>
    /// 보상 매니저에 들어있는 플레이어 레벨 업으로 들어온 보상을 설정해준다.
    /// </summary>
    IEnumerator _UpdateReward()
    {
        // Yields one frame before reading the pending rewards.
        yield return null;

        fcContentRewardInfo         content_reward_info = null;
        List<fcUI_RewardInfo>       lstLevelUpRewardInfos = new List<fcUI_RewardInfo>();

        // Fetches the pending PlayerLevelUp reward bundle from the UI manager. This popup consumes
        // that shared list.
        fcSingleton<fcUIManager>.Instance.GetContentsRewardInfoList( ContentsRewardType.PlayerLevelUp,  out content_reward_info );
        if (content_reward_info != null)
        {
            foreach( var reward_info in content_reward_info._reward_info_list )
            {
                if( reward_info.p_rewardGroupNo == _rewardNo )
                {
                    lstLevelUpRewardInfos.Add(reward_info);
                }
            }
        }

        // With no pending bundle or no reward grid, the top player info is still refreshed before
        // the stage ends.
        if( content_reward_info == null
           || _gridLayoutRewardSlot == null
           || _scrollRectRewardSlot == null)
        {
            fcUIManager.SendUIMessage(fcE_UI_Type.Top_PlayerInfo, (int)fcUI_PlayerInfo.fcE_Sub_Type.Refresh);
            yield break;
        }

        yield return null;

        if (lstLevelUpRewardInfos.Count > 0 && _gridLayoutRewardSlot)
        {   
            RectTransform rtRewardSlot = _gridLayoutRewardSlot.gameObject.GetComponent<RectTransform>();
            // Restores the baseline count and scrolls to the left edge before the first slot is
            // added.
            _gridLayoutRewardSlot.constraintCount = _rewardSlot_Count;
            _scrollRectRewardSlot.horizontalNormalizedPosition = 0;
            for (int i = 0; i < lstLevelUpRewardInfos.Count; i++)
            {
                bool            isRewardUnique  = false;
                fcUI_RewardInfo rewardInfo      = lstLevelUpRewardInfos[i];
                fcE_REWARD_TYPE rewardType      = fcUIUtil.ConvertRewardListTypeToRewardType(rewardInfo.rewardType);
                GameObject      goItemDragInfo  = null;
                fcUI_RewardCommonItem   itemDragInfo    = null;

                switch (rewardType)
                {
                    // Rewards identified by a serial number. A zero serial hides the slot, and
                    // `continue` skips the rest of the iteration, including the removal from the
                    // pending list, so that entry stays in the bundle.
                    case fcE_REWARD_TYPE.Item_Key:		// 아이템 지급
                    case fcE_REWARD_TYPE.Hero_Key:
                    case fcE_REWARD_TYPE.Equipment_Key:     // 장비 지급
                    case fcE_REWARD_TYPE.Costume_Key:
                    case fcE_REWARD_TYPE.PlayerBuff:        // 플레이어 버프 지급
                    case fcE_REWARD_TYPE.Jewel_Key:
                        {
                            itemDragInfo = _CreateItemDragInfo(out goItemDragInfo, AssetName.Prefab.REWARD_COMMON_ITEM);
                            bool check_value = rewardInfo.p_serial_no != 0;
                            fcUIUtil.SetActive( itemDragInfo, check_value );
                            if( !check_value )
                            {
                                continue;
                            }
                            itemDragInfo.SetData_SerialNo(rewardType, rewardInfo.p_serial_no, rewardInfo.p_add_count, rewardInfo.p_reward_reason);
                        }
                        break;
                    // Random or region rewards have no concrete instance. A temporary reward row
                    // is built with Common rarity, in the hero rarity field for hero types and the
                    // item rarity field otherwise.
                    case fcE_REWARD_TYPE.Hero_Region:	// 영웅 지정 지급
                    case fcE_REWARD_TYPE.Hero_All:		// 무작위 지급
                    case fcE_REWARD_TYPE.Equipment_All: // 무작위 지급
                    case fcE_REWARD_TYPE.Equipment_Weapon_All:  // 무작위 지급
                    case fcE_REWARD_TYPE.Equipment_Armor_All:   // 무작위 지급
                    case fcE_REWARD_TYPE.Equipment_Accessory1_All:  // 무작위 지급
                    case fcE_REWARD_TYPE.Equipment_Accessory2_All:  // 무작위 지급
                        {
                            itemDragInfo = _CreateItemDragInfo(out goItemDragInfo, AssetName.Prefab.REWARD_COMMON_ITEM);
                            fcDataInfoReward	data_info = new fcDataInfoReward();

                            data_info._rewardType = rewardType;
                            data_info._rewardValue = rewardInfo.p_add_count;
                            if (rewardType == fcE_REWARD_TYPE.Hero_All || rewardType == fcE_REWARD_TYPE.Hero_Region)
                            {
                                data_info._heroOutputRarity = HERO_RARITY_TYPE.Common;
                            }
                            else
                            {
                                data_info._itemOutputRarity = ITEM_RARITY_TYPE.Common;
                            }

                            itemDragInfo.SetData_TypeRandom(data_info, true, rewardInfo.p_reward_reason);
                        }
                        break;
                    // Every other reward type, such as currencies, is shown by type and amount.
                    default:
                        {
                            itemDragInfo = _CreateItemDragInfo(out goItemDragInfo, AssetName.Prefab.REWARD_COMMON_ITEM);
                            fcUIUtil.SetActive(itemDragInfo, true);
                            itemDragInfo.SetData_Common(rewardType, rewardInfo.p_add_count, rewardInfo.p_reward_reason);
                        }
                        break;
                }

                // Decides whether a second reward effect is played for this slot.
                isRewardUnique = CheckRewardUnique(rewardType, rewardInfo.p_serial_no);

                //해금 프리 슬롯 갯수가 그리드 셀 갯수 보다 많을 경우
                if (_gridLayoutRewardSlot.transform.childCount + 1 > _gridLayoutRewardSlot.constraintCount)
                {
                    _gridLayoutRewardSlot.constraintCount = _gridLayoutRewardSlot.transform.childCount + 1;
                }

                fcUIUtil.SetLocalScale(itemDragInfo.GetComponent<RectTransform>(), _gridLayoutRewardSlot.cellSize );
                // Recomputes the layout input so `preferredWidth` includes the slot just added
                // before the content is resized.
                _gridLayoutRewardSlot.CalculateLayoutInputHorizontal();
                _gridLayoutRewardSlot.CalculateLayoutInputVertical();

                //슬롯 크기 조정
                if (_scrollRectRewardSlot)
                {
                    // The content width is never smaller than the scroll rect's default content
                    // size, so a short row still fills the view.
                    rtRewardSlot.sizeDelta = new Vector2(Mathf.Max(_gridLayoutRewardSlot.preferredWidth, _scrollRectRewardSlot.defaultContentSize.x), rtRewardSlot.sizeDelta.y);
                }
                else
                {
                    rtRewardSlot.sizeDelta = new Vector2(_gridLayoutRewardSlot.preferredWidth, rtRewardSlot.sizeDelta.y);
                }

                // The slot stays invisible while the scroll and effect play, then appears together
                // with the effect.
                itemDragInfo.SetActiveAlpha(false);

                // Stops any earlier delay before starting a new one and waits for it, so scroll
                // animations never overlap.
                CorutineReset(_nextRewardSlotDelay_Corutine);
                _nextRewardSlotDelay_Corutine = StartCoroutine(_NextRewardSlotDelay());
                yield return _nextRewardSlotDelay_Corutine;

                yield return StartCoroutine(_CreateRewardEffect(itemDragInfo.gameObject, isRewardUnique));
                itemDragInfo.SetActiveAlpha(true);
                //_isEnableSkip 을 이용한 건너뛰기 연출에는 적용 되지 않도록 함.
                if (rewardType != fcE_REWARD_TYPE.Count  && _isEnableSkip == false)
                {
                    yield return new WaitForSeconds(0.12f);
                }

                // Removes the shown entry from the shared bundle so it is not shown again. Once
                // the bundle is empty it is dropped below.
                content_reward_info._reward_info_list.Remove(rewardInfo);
            }
        }

        // Unlocked-content slots become clickable once all rewards are done.
        if (_canvasGroupContentsSlot)
        {
            _canvasGroupContentsSlot.blocksRaycasts = true;
        }

        lstLevelUpRewardInfos.Clear();
        lstLevelUpRewardInfos = null;

        // `content_reward_info` cannot be null here, because the earlier check ends the stage in
        // that case.
        if (content_reward_info._reward_info_list.Count == 0)
        {
            //완료 되었다면 컨텐츠 보상 리스트에서 삭제 처리
            fcSingleton<fcUIManager>.Instance.RemoveContentsRewardInfoList(ContentsRewardType.PlayerLevelUp);
        }

        fcUIManager.SendUIMessage(fcE_UI_Type.Top_PlayerInfo, (int)fcUI_PlayerInfo.fcE_Sub_Type.Refresh);
    }

    /// <summary>
    /// Looks up the player's owned instance by serial number, then reads its table rarity. Jewels
    /// use their `p_isGetSpecial` flag instead. It returns false when no owned instance is found
    /// and for every other reward type.
    /// </summary>
    private bool CheckRewardUnique(fcE_REWARD_TYPE type, ulong serial_no)
    {
        switch (type)
        {
            case fcE_REWARD_TYPE.Hero_Key: // 히어로를 보상 받았을때
                HeroInfo heroInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(serial_no);
                if (heroInfo == null)
                {
                    return false;
                }

                fcDataInfoHero heroInfoData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(heroInfo.hero_key, fcE_DATAINFO_TYPE.Hero);                
                return heroInfoData._heroRarity == HERO_RARITY_TYPE.Unique;               
                          

            case fcE_REWARD_TYPE.Equipment_Key: // 장비를 보상 받았을때
                EquipmentInfo equipInfo = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo(serial_no);
                if (equipInfo == null)
                {
                    return false;
                }

                fcDataInfoEquipment equipInfoData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>(equipInfo.key, fcE_DATAINFO_TYPE.Equipment);                
                return equipInfoData._itemRarity == ITEM_RARITY_TYPE.Unique;               

            case fcE_REWARD_TYPE.Item_Key: // 아이템을 보상 받았을때
                ItemInfo itemInfo = fcSingleton<fcPlayerInfo>.Instance.GetItemInfo(serial_no);
                if (itemInfo == null)
                {
                    return false;
                }

                fcDataInfoItem itemInfoData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>((int)itemInfo._key, fcE_DATAINFO_TYPE.Item);                
                return itemInfoData._itemRarity == ITEM_RARITY_TYPE.Unique;               

            case fcE_REWARD_TYPE.Jewel_Key: // 보석을 보상 받았을때
                fcJewelInfo jewelInfo = fcSingleton<fcPlayerInfo>.Instance.GetJewelInfo(serial_no);
                if (jewelInfo == null)
                {
                    return false;
                }

                return jewelInfo.p_isGetSpecial;
            default:
                return false;
        }
    }

    /// <summary>
    /// Instantiates the prefab under the reward grid, so the new slot already counts in the grid's
    /// `childCount`. It then sets up tooltip placement, the tooltip and a canvas group on the item.
    /// </summary>
    private fcUI_RewardCommonItem _CreateItemDragInfo(out GameObject goItem, string prefabName)
    {
        fcUIUtil.CreateUIInstanceObject(out goItem, fcResourceManager.LoadPrefab(prefabName), _gridLayoutRewardSlot.gameObject, string.Empty);
        fcUI_RewardCommonItem scItem = goItem.GetComponent<fcUI_RewardCommonItem>();

        // 얼러트 탑 중앙 말풍선 툴팁 생성 위치 설정
        scItem.SetPosTooltipPos(_rtTooltipPosition.anchoredPosition3D);
        // 보상 버튼 클릭 시 얼러트 탑 중앙 말풍선 툴팁 생성 조건 추가
        scItem.AttachToolTip();
        // 보상받은 아이템 버튼 비활성화 조건 추가
        scItem.AttachCanvasGroup();

        return scItem;
    }

    /// <summary>
    /// Plays the add-reward effect and sound on the slot. For a unique reward, a second effect
    /// follows after 0.12 seconds, or immediately when skipping.
    /// </summary>
    IEnumerator _CreateRewardEffect(GameObject goTarget, bool isRewardUnique = false)
    {
        yield return null;

        fcEffectObject effectObj;
        effectObj = fcUIUtil.CreateScrollItemUIEffect(fcE_EFFECT_TYPE.AddReward, goTarget);
        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.COMMON_REWARD_EFF_1, true);
        if (_isEnableSkip == false)
        {
            yield return new WaitForSeconds(0.12f);
        }

        if (isRewardUnique == true)
        {
            fcEffectObject effectObj2;
            effectObj2 = fcUIUtil.CreateScrollItemUIEffect(fcE_EFFECT_TYPE.AddReward, goTarget);
        }
        
    }

    /// <summary>
    /// The count is reset to the baseline and only grows, so the first branch is taken whenever the
    /// scroll rect exists. At exactly the baseline it snaps to the right edge. Above it, it scrolls
    /// smoothly to the right edge. Without a scroll rect it only waits.
    /// </summary>
    IEnumerator _NextRewardSlotDelay()
    {
        if (_scrollRectRewardSlot && _gridLayoutRewardSlot.constraintCount >= _rewardSlot_Count)
        {
            if (_gridLayoutRewardSlot.constraintCount == _rewardSlot_Count)
            {
                _scrollRectRewardSlot.horizontalNormalizedPosition = 1.0f;
                if (_isEnableSkip == false)
                {
                    yield return new WaitForSeconds(0.100f); // 보상 하나 생성후 기다리는 시간
                }
            }
            else
            {
                if (_scrollRectRewardSlot.horizontalNormalizedPosition < 0)
                {
                    _scrollRectRewardSlot.horizontalNormalizedPosition = 0;
                }

                // The step uses the distance captured at the start, so the scroll takes about 1/6
                // second whatever its length. For example, with distance 0.5 and deltaTime 0.016,
                // each frame adds 0.048, and the scroll ends after about 11 frames. When skipping,
                // the loop runs within one frame.
                float distance = 1.0f - _scrollRectRewardSlot.horizontalNormalizedPosition;
                float horizonPos = _scrollRectRewardSlot.horizontalNormalizedPosition;

                while (horizonPos < 1.0f)
                {
                    horizonPos = Mathf.Min(horizonPos + (Time.deltaTime * distance * 6.0f), 1.0f);
                    _scrollRectRewardSlot.horizontalNormalizedPosition = horizonPos;

                    if (_isEnableSkip == false)
                    {
                        yield return null;
                    }
                }

                if (_isEnableSkip == false)
                {
                    yield return new WaitForSeconds(0.050f); // 보상 하나 생성후 기다리는 시간
                }
            }
        }
        else if (_isEnableSkip == false)
        {
            yield return new WaitForSeconds(0.100f);
        }
    }

    /// <summary>
    /// Collects the company products and shop entries whose unlock level equals this level. It
    /// grows the mask, fades in the tip and contents grid, then adds one slot per product, company
    /// products first and shop entries after them.
    /// </summary>
    IEnumerator _UpdateUnlockContents()
    {
        // Reward slots become clickable at the start of this stage.
        if (_canvasGroupRewardSlot)
        {
            _canvasGroupRewardSlot.blocksRaycasts = true;
        }

        if (_playerLevelUpData == null)
        {
            yield break;
        }

        if (_gridLayoutContentsSlot == null)
        {
            yield break;
        }

        RectTransform rtContentsSlot = _gridLayoutContentsSlot.gameObject.GetComponent<RectTransform>();
        List<fcDataInfoCompanyProduct> lstUnlockCompanyProduct  = new List<fcDataInfoCompanyProduct>();
        List<fcDataInfoShop>           lstUnlockShopProduct     = new List<fcDataInfoShop>();
        // `_productKeyByPlayerLevel` maps a product key to its unlock level. Keys whose level
        // matches are resolved to company product rows, and missing rows are skipped.
        foreach (int key in fcSingleton<fcDataManager>.Instance._productKeyByPlayerLevel.Keys)
        {
            if(fcSingleton<fcDataManager>.Instance._productKeyByPlayerLevel[key] == _playerLevelUpData._key)
            {
                fcDataInfoCompanyProduct companyProductData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCompanyProduct>(key, fcE_DATAINFO_TYPE.CompanyProduct);
                if (companyProductData != null)
                {
                    lstUnlockCompanyProduct.Add(companyProductData);
                }
            }
        }

        foreach (fcDataInfoShop shopProductData in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.Shop].Values)
        {
            if (shopProductData.unLockLevel == _playerLevelUpData._key)
            {
                lstUnlockShopProduct.Add(shopProductData);
            }
        }

        // When nothing unlocks, or there is no mask, the popup stays at reward-only height.
        if ((lstUnlockCompanyProduct.Count == 0 && lstUnlockShopProduct.Count == 0)
            || (_rtMaskBackground == null))
        {
            yield break;
        }

        //연출
        float addRate = 1.0f;
        // Accelerating expansion: `addRate` grows by deltaTime × height × 0.5 each frame and is
        // added to the height. With height 740 and deltaTime 0.016, `addRate` rises by about 5.92
        // per frame, so covering 440 → 740 takes about 10 frames.
        Vector2 maskSize = _rtMaskBackground.sizeDelta;
        while (maskSize.y < _unlockContentsHeight)
        {
            addRate = Mathf.Clamp(addRate + (Time.deltaTime * _unlockContentsHeight * 0.5f), 1.0f, _unlockContentsHeight);
            maskSize.y = Mathf.Clamp(maskSize.y + addRate, _rewardOnlyHeight, _unlockContentsHeight);
            _rtMaskBackground.sizeDelta = maskSize;

            if (_isEnableSkip == false)
            {
                yield return null;
            }
        }

        // Fades the tip and contents grid in together at a rate of 2 per second, which takes about
        // half a second.
        if (_canvasGroupUnlockContentsTip || _canvasGroupContentsSlot)
        {
            float alpha = 0.0f;
            while (alpha < 1.0f)
            {
                alpha = Mathf.Clamp(alpha + (Time.deltaTime * 2.0f), 0.0f, 1.0f);
                if (_canvasGroupUnlockContentsTip)
                {
                    _canvasGroupUnlockContentsTip.alpha = alpha;
                }
                if (_canvasGroupContentsSlot)
                {
                    _canvasGroupContentsSlot.alpha = alpha;
                }

                if (_isEnableSkip == false)
                {
                    yield return null;
                }
            }
        }
        

        // Restores the baseline count and scrolls to the left edge before adding unlock slots.
        _gridLayoutContentsSlot.constraintCount = _contentSlot_Count;
        _scrollRectContentsSlot.horizontalNormalizedPosition = 0;
        foreach (fcDataInfoCompanyProduct companyProductData in lstUnlockCompanyProduct)
        {
            //해금 프리 슬롯 갯수가 그리드 셀 갯수 보다 많을 경우
            if (_gridLayoutContentsSlot.transform.childCount + 1 > _gridLayoutContentsSlot.constraintCount)
            {
                _gridLayoutContentsSlot.constraintCount = _gridLayoutContentsSlot.transform.childCount + 1;
            }

            GameObject goContentDragInfo = null;
            fcUIUtil.CreateUIInstanceObject(out goContentDragInfo, fcResourceManager.LoadPrefab(AssetName.Prefab.CONTENTS_DRAGINFO), _gridLayoutContentsSlot.gameObject, string.Empty);
            // Adds the contents component to the new instance and fills it with the product row.
            fcUI_ContentsDragInfo scContentsDragInfo = fcUIUtil.CreateComponent<fcUI_ContentsDragInfo>(goContentDragInfo);
            scContentsDragInfo.transform.localScale = Vector3.one;
            scContentsDragInfo.SetData(companyProductData);

            // The unlock effect is created one frame after the slot.
            yield return null;

            fcEffectObject effectObj;
            effectObj = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.UnlockContents, goContentDragInfo);
            effectObj.SetUIParticleSystemControl();
            effectObj.SetParticleScaleRate(3.0f);

            _gridLayoutContentsSlot.CalculateLayoutInputHorizontal();
            _gridLayoutContentsSlot.CalculateLayoutInputVertical();

            //슬롯 크기 조정
            if (_scrollRectContentsSlot)
            {
                // Recomputed width for company-product slots, never smaller than the scroll rect's
                // default content size.
                rtContentsSlot.sizeDelta = new Vector2(Mathf.Max(_gridLayoutContentsSlot.preferredWidth, _scrollRectContentsSlot.defaultContentSize.x), rtContentsSlot.sizeDelta.y);
            }
            else
            {
                rtContentsSlot.sizeDelta = new Vector2(_gridLayoutContentsSlot.preferredWidth, rtContentsSlot.sizeDelta.y);
            }

            CorutineReset(_nextContentSlotDelay_Corutine);
            _nextContentSlotDelay_Corutine = StartCoroutine(_NextContentsSlotDelay());
            yield return _nextContentSlotDelay_Corutine;
        }

        foreach (fcDataInfoShop shopProductData in lstUnlockShopProduct)
        {
            //해금 프리 슬롯 갯수가 그리드 셀 갯수 보다 많을 경우
            if (_gridLayoutContentsSlot.transform.childCount + 1 > _gridLayoutContentsSlot.constraintCount)
            {
                _gridLayoutContentsSlot.constraintCount = _gridLayoutContentsSlot.transform.childCount + 1;
            }

            GameObject goContentDragInfo = null;
            fcUIUtil.CreateUIInstanceObject(out goContentDragInfo, fcResourceManager.LoadPrefab(AssetName.Prefab.CONTENTS_DRAGINFO), _gridLayoutContentsSlot.gameObject, string.Empty);
            fcUI_ContentsDragInfo scContentsDragInfo = fcUIUtil.CreateComponent<fcUI_ContentsDragInfo>(goContentDragInfo);
            scContentsDragInfo.transform.localScale = Vector3.one;
            scContentsDragInfo.SetData(shopProductData);

            yield return null;

            fcEffectObject effectObj;
            effectObj = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.UnlockContents, goContentDragInfo);
            effectObj.SetUIParticleSystemControl();
            effectObj.SetParticleScaleRate(3.0f);

            _gridLayoutContentsSlot.CalculateLayoutInputHorizontal();
            _gridLayoutContentsSlot.CalculateLayoutInputVertical();

            //슬롯 크기 조정
            if (_scrollRectContentsSlot)
            {
                // Shop slots add 40 to the preferred width before the same minimum is applied.
                rtContentsSlot.sizeDelta = new Vector2(Mathf.Max(_gridLayoutContentsSlot.preferredWidth + 40.0f, _scrollRectContentsSlot.defaultContentSize.x), rtContentsSlot.sizeDelta.y);
            }
            else
            {
                rtContentsSlot.sizeDelta = new Vector2(_gridLayoutContentsSlot.preferredWidth, rtContentsSlot.sizeDelta.y);
            }

            CorutineReset(_nextContentSlotDelay_Corutine);
            _nextContentSlotDelay_Corutine = StartCoroutine(_NextContentsSlotDelay());
            yield return _nextContentSlotDelay_Corutine;
        }

        // Enables reward-slot raycasts again at the end of the stage.
        if (_canvasGroupRewardSlot)
        {
            _canvasGroupRewardSlot.blocksRaycasts = true;
        }

        lstUnlockCompanyProduct.Clear();
        lstUnlockShopProduct.Clear();
        lstUnlockCompanyProduct = null;
        lstUnlockShopProduct = null;
    }
    /// <summary>
    /// Same three-way delay as `_NextRewardSlotDelay`. This version plays a sound for each slot,
    /// scrolls at rate 3 (about 1/3 second per scroll) and waits 0.12 seconds in the snap and
    /// no-scroll cases.
    /// </summary>
    IEnumerator _NextContentsSlotDelay()
    {
		fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.COMMON_REWARD_EFF_1, true);

        if (_scrollRectContentsSlot && _gridLayoutContentsSlot.constraintCount >= _contentSlot_Count)
        {
            if (_gridLayoutContentsSlot.constraintCount == _contentSlot_Count)
            {
                _scrollRectContentsSlot.horizontalNormalizedPosition = 1.0f;
                if (_isEnableSkip == false)
                {
                    yield return new WaitForSeconds(0.120f); // 보상 하나 생성후 기다리는 시간
                }
            }
            else
            {
                if (_scrollRectContentsSlot.horizontalNormalizedPosition < 0)
                {
                    _scrollRectContentsSlot.horizontalNormalizedPosition = 0;
                }

                float distance = 1.0f - _scrollRectContentsSlot.horizontalNormalizedPosition;
                float horizonPos = _scrollRectContentsSlot.horizontalNormalizedPosition;

                while (horizonPos < 1.0f)
                {
                    horizonPos = Mathf.Min(horizonPos + (Time.deltaTime * distance * 3.0f), 1.0f);
                    _scrollRectContentsSlot.horizontalNormalizedPosition = horizonPos;

                    if (_isEnableSkip == false)
                    {
                        yield return null;
                    }
                }

                if (_isEnableSkip == false)
                {
                    yield return new WaitForSeconds(0.050f); // 보상 하나 생성후 기다리는 시간
                }
            }
        }
        else if (_isEnableSkip == false)
        {
            yield return new WaitForSeconds(0.120f); 
        }
    }

    /// <summary>
    /// Called by name through `Invoke` in `_OpenUI`. Renaming this method without updating that
    /// string would stop the 30 second fallback.
    /// </summary>
    private void _SetEnableCloseWindow()
    {
        _isEnableCloseWindow = true;
    }
}

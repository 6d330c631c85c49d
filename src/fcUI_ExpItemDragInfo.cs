/*
 * Shows one experience or card-experience item slot and sends the request to use that item on a
 * hero. SetData fills the slot from an ItemInfo and also acts as the acknowledgement of a use
 * request: each refresh lowers the pending count that _OnHandleUseExpItem raises when it sends a
 * request. The use handler checks the hero against level and experience caps before any request
 * goes out. SetHeroInfo must have been called before any use request is sent. Selection is driven
 * by a callback, so the owning list can clear the other highlights before this slot shows its own.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_ExpItemDragInfo : fcMono
{
    [SerializeField] GameObject _goExpItemPosition;
    [SerializeField] Text		_txtName;
	[SerializeField] Text		_txtDescription;
    [SerializeField] Image      _imgSelect;
    [SerializeField] GameObject _btn_use;

    fcUIButton                  _uiButton;          // 경험치 약 및 타입 변경 아이템 선택
    fcUI_ClickAction_Wave		_uiClickActionWave;	// 활성화 이펙트

	/// <summary>
	/// Reward item view created in Awake under _goExpItemPosition; SetData writes the item serial
	/// number and amount into it.
	/// </summary>
	fcUI_RewardCommonItem		_itemDragInfo;
	fcDataInfoItem				_itemData;
    fcDataInfoHero              _heroData;
    ItemInfo                    _itemInfo;
    HeroInfo                    _heroInfo;

    /// <summary>
    /// Count of use requests sent and not yet matched by a SetData refresh; while it is above zero,
    /// _OnHandleUseExpItem sends nothing, so only one request is pending at a time.
    /// </summary>
    int                         _sendCount;
    /// <summary>
    /// Set when SetData switches to a different item; the next use call clears it and returns
    /// without sending.
    /// </summary>
    bool                        _isSkipUseExp;

    UnityEngine.Events.UnityAction _callback_select;
	fcE_ITEM_TYPE _currentExpType = fcE_ITEM_TYPE.ExpPotion;

	//=================================================================================
	//
	//=================================================================================

	public ItemInfo itemInfo
    {
        get { return _itemInfo; }
    }

    public UInt64 item_no
    {
        // Returns 0 when no item has been assigned yet, and likewise for item_key below.
        get { return _itemInfo == null ? 0 : _itemInfo._serial_no; }
    }

    public int item_key
    {
        get { return _itemInfo == null ? 0 : (int)_itemInfo._key; }
    }

    public int sendCount
    {
        get { return _sendCount; }
        // Negative values clamp to zero, so assigning -3 stores 0.
        set { _sendCount = Mathf.Max(0,value); }
    }

    //=================================================================================
    //
    //=================================================================================

    void Awake()
    {
		fcUIUtil.FindComponent<Text>(gameObject, "EXPItemName", ref _txtName);
        fcUIUtil.FindComponent<Text>(gameObject, "EXPDesc", ref _txtDescription);
        fcUIUtil.FindComponent<Image>(gameObject, "Select", ref _imgSelect);

        // The reward item is built only when the holder has no child, so a slot that already has
        // one does not get a second.
        if (_goExpItemPosition.transform.childCount == 0)
        {
            GameObject goExpItemPrefab = fcResourceManager.LoadPrefab(AssetName.Prefab.REWARD_COMMON_ITEM);
            if (goExpItemPrefab)
            {
                GameObject goExpItem = null;
                fcUIUtil.CreateUIInstanceObject(out goExpItem, goExpItemPrefab, _goExpItemPosition, string.Empty);

                RectTransform rectItemInstance = goExpItem.GetComponent<RectTransform>();
                rectItemInstance.anchoredPosition	= Vector2.zero;
                // The instance is scaled to the holder's sizeDelta so it fills the slot area.
                fcUIUtil.SetLocalScale(rectItemInstance, _goExpItemPosition.GetComponent<RectTransform>().sizeDelta);
                _itemDragInfo = goExpItem.GetComponent<fcUI_RewardCommonItem>();
                _itemDragInfo.SetEnableButton(false);
            }
        }
        _uiButton = gameObject.GetComponent<fcUIButton>();
        // A click on the slot runs the selection callback first and then shows this slot's
        // highlight.
        _uiButton.onClick.AddListener(SelestOn);

        fcUIUtil.SetGameTextToChild(_btn_use, "Text", "UI_HeroExpPotion_Use");
        fcUIButton btn_uiButton = _btn_use.GetComponent<fcUIButton>();
        // Press-up and delayed press-down both call the same use handler, with a 0.5 s first delay
        // and a 0.3 s repeat delay; a tap and a hold therefore both send requests, paced by the
        // _sendCount gate.
        btn_uiButton.isEnableDownEventLoop  = true;
        btn_uiButton.pressDownEventDelay    = 0.5f;
        btn_uiButton.pressDownEventLoopDelay= 0.3f;
        btn_uiButton.onPressUp.AddListener(_OnHandleUseExpItem);
        btn_uiButton.onPressDownDelay.AddListener(_OnHandleUseExpItem);

        _uiClickActionWave = gameObject.GetComponent<fcUI_ClickAction_Wave>();
    }

    void OnEnable()
    {
        // Every time the slot is shown, it starts out unselected.
        fcUIUtil.SetActive(_imgSelect, false);
    }

    void OnDisable()
    {
        // Stops the coroutines running on both buttons while the slot is hidden.
        _uiButton.StopAllCoroutinesCustom();
        _btn_use.GetComponent<fcUIButton>().StopAllCoroutinesCustom();
    }

    //=================================================================================
    //
    //=================================================================================

    public void SetHeroInfo(HeroInfo heroInfo)
    {
        // The slot keeps its own HeroInfo, created on the first call and filled through Copy on
        // each call.
        if (_heroInfo == null)
            _heroInfo = new HeroInfo();

        _heroInfo.Copy(heroInfo);
    }

    public void SetData(ItemInfo item_info, fcE_ITEM_TYPE expType)
    {
        if (item_info == null)
            return;

		_currentExpType = expType;

		// A change from one item to another sets the skip flag, so the next use call is dropped;
		// the first assignment does not set it.
		if (_itemInfo != null && _itemInfo != item_info)
            _isSkipUseExp = true;

        // A new item resets the pending count; a refresh of the same item keeps it, so the
        // decrement below can match the request that was sent.
        if (_itemInfo != item_info)
            _sendCount = 0;

		_itemInfo				= item_info;
		_itemData				= fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>((int)_itemInfo._key, fcE_DATAINFO_TYPE.Item);

        if (_itemInfo == null)
            return;

        _itemDragInfo.SetData_SerialNo(fcE_REWARD_TYPE.Item_Key, item_info._serial_no, (int)item_info._value);
        _itemDragInfo.SetAmountText((int)item_info._value);

        _txtName.text = _itemData._name;
        fcGameText.SetText("UI_HeroExpPotion_ExpValue");
        fcGameText.Replace("{value}", fcUIUtil.ConvertNumberToString<int>(_itemData._expValue));
        _txtDescription.text =fcGameText.p_temp_text;

        // The wave effect plays only for a refresh that answers a sent request while the slot
        // button is still held.
        if (_uiClickActionWave && _sendCount > 0 && _uiButton._isPressed)
            _uiClickActionWave.PlayAction(false);
        
        // Each refresh counts as one answer: with 1 pending it drops to 0 and unlocks the next
        // use, and at 0 it stays at 0.
        _sendCount = Mathf.Max(0, _sendCount - 1);
    }

    public void SetCallbackSelect(UnityEngine.Events.UnityAction action)
    {
        _callback_select = action;
    }

    void SelestOn()
    {
        if (_callback_select != null)
            _callback_select();

        fcUIUtil.SetActive(_imgSelect, true);
    }

    public void SelestOff()
    {
        fcUIUtil.SetActive(_imgSelect, false);
    }

    void _OnHandleUseExpItem()
    {
        // Nothing is sent while a request is pending, while no hero is set, or when the item
        // amount is zero.
        if (_sendCount > 0 || _heroInfo == null || _itemInfo._value == 0)
            return;

        if (_isSkipUseExp)
        {
            _isSkipUseExp = false;
            return;
        }

        // Hero table data is cached and looked up again only when the hero key changes.
        if (_heroData == null || _heroData._key != _heroInfo.hero_key)
            _heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(_heroInfo.hero_key, fcE_DATAINFO_TYPE.Hero);

        if (_heroData == null)
        {
            SelestOff();
            return;
        }

		if (_currentExpType == fcE_ITEM_TYPE.ExpPotion)
		{
			// The cap is the level-up entry at the rarity's maximum level; if that entry's _accExp
			// is 1000, a hero holding 1000 exp is refused.
			int levelMax = fcSingleton<fcDataManager>.Instance.GetLevelMax(_heroData._heroRarity);
			fcDataInfoHeroLevelUp levelUpData = fcSingleton<fcDataManager>.Instance.GetLevelUpData(_heroData._heroRarity, levelMax);
            if (levelUpData == null)
            {
                SelestOff();
                return;
            }

			//현재 영웅 레벨 보다 작다면 성급을 올릴수 있다 하고, 경험치 획득량이 0이 많다면 연속 사용 중지.
			int limitLevel = fcSingleton<fcDataManager>.Instance._other_data.GetHeroLimitLevelByGrade((HERO_GRADE_TYPE)_heroInfo.grade);
			// Any one of these ends the use: the level has reached the limit for the hero's grade,
			// the level is above the rarity maximum, or the exp has reached the cap.
			if (_heroInfo.level >= limitLevel || _heroInfo.level > levelMax || _heroInfo.exp >= levelUpData._accExp)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_HeroExpPotion_FailedMaxHeroLevel"), fcE_MESSAGEBOX_TYPE.OK);
				SelestOff();
				return;
			}
		}
		else
		{
			int levelMax = fcSingleton<fcDataManager>.Instance.GetCardLevelMax(_heroData._heroRarity);
			fcDataInfoCardLevelUp levelUpData = fcSingleton<fcDataManager>.Instance.GetCardLevelUpData(_heroData._heroRarity, levelMax);
			if (levelUpData == null)
			{
				SelestOff();
				return;
			}

			// Card experience has no grade limit; only the card level against the rarity maximum
			// and the card exp against the cap are checked.
			if (_heroInfo.card_level > levelMax || _heroInfo.card_exp >= levelUpData._accExp)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_HeroExpPotion_FailedMaxHeroCardLevel"), fcE_MESSAGEBOX_TYPE.OK);
				SelestOff();
				return;
			}
		}

		// Before the request goes out, the hero preview popup is told to update when it closes.
		fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_List_Preview, (int)fcUI_HeroPreviewManager.fcE_Sub_Type.IsUpdateWhileCloseThisPopup, true);

		if (_currentExpType == fcE_ITEM_TYPE.ExpPotion)
		{
			// The pending count rises only when the request call returns true.
			if (fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.UseExpPotionItemReq(_itemInfo._serial_no, _heroInfo.hero_no) == true)
				_sendCount++;
		}
		else
		{
			if (fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.UseCardExpPotionItemReq(_itemInfo._serial_no, _heroInfo.hero_no) == true)
				_sendCount++;
		}
    }
}

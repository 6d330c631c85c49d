/*
 * Lets the player choose up to ten available heroes to send to a star gate, then requests its
 * reward. _OpenUI lists owned heroes not in p_LstStartGate_useHerokey. Clicks on them arrive as
 * HotTime_SelectHero messages in _OnHandleSelectHero, which updates the key list, a mirrored grid
 * of chosen items, the score, the star total and the stamina text. The score picks the reward
 * group _ShowRewardInfo opens, and _SendStarGate checks stamina before sending the keys and
 * closing.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;
using System;

public class fcUI_HotTime_SelectHeroPopup : fcUI_Lobby_PopupBase
{
	#region attribute
	/// <summary>
	/// Compared with the count of active mirrored items, which is recounted before each select
	/// request.
	/// </summary>
	const int SELECT_HERO_MAX = 10;
	#endregion

	#region inspector property
	[SerializeField]
	fcUIButton _coverClose;
	[SerializeField]
	fcUIButton _X_Close;
	[SerializeField]
	fcUIButton _sendStarGate;
	[SerializeField]
	fcUIButton _showRewardInfo;
	[SerializeField]
	fcUIButton _autoSetting;

	[SerializeField]
	Text _sendStarGateTitle;
	[SerializeField]
	Text _sendStarGateText;
	[SerializeField]
	Text _sendStarGate_StaminaText;
	[SerializeField]
	Text _showRewardInfoText;
    [SerializeField]
    Text _AutoSettingText;
	[SerializeField]
	Text _emptyHero;

	[SerializeField]
	fcUI_HotTime_SelectHero_GroupItem _groupItem;

    [SerializeField]
    GridLayoutGroup _selectItemGrid;

	[SerializeField]
	Text _deckStar_Desc;
	[SerializeField]
	Text _deckStar_Count;
    #endregion


	#region Field
    fcDataInfoStarGate _stargateData;
	/// <summary>
	/// Hero keys sent with the request, one per selected hero, narrowed to ushort.
	/// </summary>
	List<ushort> _selectHeroKey = new List<ushort>();

	/// <summary>
	/// Count of active items in _selectItemGrid; _AddSelectHero creates a new item only when this
	/// reaches the pooled count.
	/// </summary>
	int _selectHeroindex = 0;
    List<fcUI_HotTime_SelectHeroItem> _lstSelectHeroItem = new List<fcUI_HotTime_SelectHeroItem>();
    #endregion
	/// <summary>
	/// Sum of GetHeroScore over the selected heroes, used to pick the reward band; _starCount sums
	/// their grades for the deck star text.
	/// </summary>
	int _score;
	int _starCount;

	#region Override
	public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_Hero_Lobby_HotTime_SelectHeroPopup; } }

	protected override void _Inner_Bind()
	{
		base._Inner_Bind();
		this.Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.HotTime_SelectHero, _OnHandleSelectHero);
	}

	protected override void _Inner_UnBind()
	{
		base._Inner_UnBind();
		this.UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.HotTime_SelectHero, _OnHandleSelectHero);

	}


    protected override void OnAwake()
    {
        base.OnAwake();
        _coverClose.onClick.AddListener(_CloseWindow);
        _X_Close.onClick.AddListener(_CloseWindow);
		_sendStarGate.onClick.AddListener(_SendStarGate);
		_showRewardInfo.onClick.AddListener(_ShowRewardInfo);
        _autoSetting.onClick.AddListener(_AutoSetting);
		_showRewardInfoText.text = fcSingleton<fcGameText>.Instance.GetText("UI_StarGate_RewardInfo");
        _sendStarGateText.text = fcSingleton<fcGameText>.Instance.GetText("UI_StarGate_SendHero");
		_emptyHero.text = fcSingleton<fcGameText>.Instance.GetText("UI_StarGate_Help_Desc3");
		_AutoSettingText.text = fcSingleton<fcGameText>.Instance.GetText("UI_StarGete_AutoSet");
		_deckStar_Desc.text = fcSingleton<fcGameText>.Instance.GetText("UI_StarGate_Help_Desc4");
	}

	protected override void _OpenUI(object param = null)
	{
		base._OpenUI();

		// Reset runs before the param check, so even a failed open leaves no selection behind.
		_lstSelectHeroItem.ForEach(x => { x.gameObject.SetActive(false);});

		_selectHeroKey.Clear();
		_selectHeroindex = 0;
		_score = 0;
		_starCount = 0;

		_SetDeckStarCount();
		_SetStaminaText();

		_stargateData = param as fcDataInfoStarGate;

        if (_stargateData == null)
		{
			_CloseWindow();
			return;
		}

		_sendStarGateTitle.text = _stargateData._gateName;

		var lst = new List<HeroInfo>();

		// Heroes already used on a star gate are left out of the list.
		foreach (var item in fcSingleton<fcPlayerInfo>.Instance.dicHeroList.Values)
        {
			if (fcSingleton<fcPlayerInfo>.Instance.p_LstStartGate_useHerokey.Contains(item.hero_key))
			{
				continue;
			}

			lst.Add(item);
		}

		_groupItem.RefreshItemList(lst);
		_emptyHero.gameObject.SetActive(lst.Count == 0);
	}

	/// <summary>
	/// _selectHeroindex is not reset here because _OnHandleSelectHero recounts it from the active
	/// items before use.
	/// </summary>
	void _AutoSetting()
	{
		_lstSelectHeroItem.ForEach(x => { x.gameObject.SetActive(false);});

		_selectHeroKey.Clear();
		_starCount = 0;
		_score = 0;

		_groupItem.AutoSet();
    }

	protected override void _CloseWindow()
	{
		base._CloseWindow();
	}
	#endregion

	#region private function
	/// <summary>
	/// Required stamina is hero count times _heroPerStamina. For example, 3 heroes at 5 each need
	/// 15, so 12 stamina shows UI_StarGate_ERR_1 and blocks the send. Without StarGate stamina info
	/// the current value counts as 0.
	/// </summary>
	bool _sendCheck()
	{
		var starGateData = fcSingleton<fcDataManager>.Instance._other_data.p_StarGateInfo;

		uint curStamina = 0;
		var staminaInfo = default(StaminaInfo);
		if (fcSingleton<fcPlayerInfo>.Instance.GetStaminaInfo(STAMINA_TYPE.StarGate, out staminaInfo))
		{
			curStamina = staminaInfo._stamina;
		}

		if (curStamina < _selectHeroKey.Count * starGateData._heroPerStamina )
		{

			fcSingleton<fcUIManager>.Instance.ShowMessageBox(
					fcSingleton<fcGameText>.Instance.GetText("UI_StarGate_ERR_1"),
					fcE_MESSAGEBOX_TYPE.OK,
					null
				);

			return false;
		}

		return true;
	}

	/// <summary>
	/// Nothing happens with no hero selected. After the stamina check, a HotTime_SendHero message
	/// carries the gate key and the request carries the group key and hero keys; the popup then
	/// closes.
	/// </summary>
	void _SendStarGate()
	{
		if (_selectHeroKey.Count == 0)
			return;

		if (!_sendCheck())
			return;

		fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HotTime_SendHero){ _data_int1 = _stargateData._key});

		fcSingleton<fcNetManager>.Instance.m_packetHandler_Hero.ReceiveStarGateRewardReq(
			_stargateData._groupKey, 
			_selectHeroKey.ToArray() );

		_CloseWindow();
	}

	void _ShowRewardInfo()
    {
		var rewardGroupKey = GetRewardGroupKey();
		// 0 means no score band matched for the current sequence, so only a help message is shown.
		if (rewardGroupKey == 0)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(
					fcSingleton<fcGameText>.Instance.GetText("UI_StarGate_Help_Desc2"),
					fcE_MESSAGEBOX_TYPE.OK,
					null);
			return;
		}

        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_StageInfo_Reward, new List<int>() { rewardGroupKey });
    }

    /// <summary>
    /// Shows a hero in the selected grid, making a new item when every pooled one is active and
    /// reusing the first hidden one otherwise. New items get unit scale after reparenting and their
    /// button disabled, so the mirror can't be clicked to toggle.
    /// </summary>
    bool _AddSelectHero(HeroInfo heroinfo)
    {
        fcUI_HotTime_SelectHeroItem newItem = null;
        if (_selectHeroindex >= _lstSelectHeroItem.Count)
        {
            var itemPrefab = fcResourceManager.LoadPrefab(AssetName.Prefab.HOTTIME_SELECT_HERO_ITEM);

            var selectItemPrefab = GameObject.Instantiate(itemPrefab);

            selectItemPrefab.transform.SetParent(_selectItemGrid.transform);
            selectItemPrefab.transform.localScale = Vector3.one;

            newItem = selectItemPrefab.GetComponent<fcUI_HotTime_SelectHeroItem>();
            var newBoard = selectItemPrefab.GetComponent<fcUIButton>();
            if (newBoard != null)
                newBoard.enabled = false;

            newItem.FindCanvasRenderer();
            _lstSelectHeroItem.Add(newItem);
        }
        else
        {
            newItem = _lstSelectHeroItem.Find(x => !x.gameObject.activeInHierarchy);
        }

        newItem.gameObject.SetActive(true);
        newItem.transform.SetAsLastSibling();
        newItem.SetData(heroinfo, true);

        return true;
    }

    void _calSelectIndex()
    {
        var activedItem = _lstSelectHeroItem.FindAll(x =>
        {
            return (x.gameObject.activeInHierarchy == true);
        });

        _selectHeroindex = activedItem != null ? activedItem.Count : 0;
    }

    void _DeleteHero(HeroInfo heroinfo)
    {
        // Only active mirrored items are matched, by hero_no; if none matches nothing changes.
        var targetHeroItem = _lstSelectHeroItem.Find(x => x.gameObject.activeInHierarchy && x.heroInfo.hero_no == heroinfo.hero_no);
        if (targetHeroItem != null)
        {
            targetHeroItem.transform.SetAsLastSibling();
            targetHeroItem.gameObject.SetActive(false);		
        }
    }

    /// <summary>
    /// A select request with ten heroes already chosen is turned back by resetting the list item to
    /// unselected. Otherwise select and deselect update _groupItem.LstSelectHeroNo, the key list,
    /// the mirror, the item status and the score in matching pairs, then both texts refresh.
    /// </summary>
    void _OnHandleSelectHero(fcSyncSendInfo_Basic sendinfo)
    {		
        var targetHeroItem = sendinfo._data_object as fcUI_HotTime_SelectHeroItem;
        if (targetHeroItem == null)
            return;

        _calSelectIndex();

        if (sendinfo._data_bool1)
        {
            if (_selectHeroindex >= SELECT_HERO_MAX)
            {
                targetHeroItem.UpdateSelectStatus(false);
                return;
            }

			_groupItem.LstSelectHeroNo.Add(targetHeroItem.heroInfo.hero_no);

			_selectHeroKey.Add((ushort)targetHeroItem.hero_key);
			_AddSelectHero(targetHeroItem.heroInfo);
			targetHeroItem.UpdateSelectStatus(true);

			AddHeroScore( targetHeroItem.heroInfo );
		}
        else
        {
			_groupItem.LstSelectHeroNo.Remove(targetHeroItem.heroInfo.hero_no);

			_selectHeroKey.Remove((ushort)targetHeroItem.hero_key);
            _DeleteHero(targetHeroItem.heroInfo);
			targetHeroItem.UpdateSelectStatus(false);

			RemoveHeroScore( targetHeroItem.heroInfo );
		}

		_SetDeckStarCount();
		_SetStaminaText();
	}

	void _SetDeckStarCount()
	{
		_deckStar_Count.text = fcUIUtil.ConvertNumberToString(_starCount);
	}

	void _SetStaminaText()
	{
		var starGateData = fcSingleton<fcDataManager>.Instance._other_data.p_StarGateInfo;

		uint curStamina = 0;
		var staminaInfo = default(StaminaInfo);
		if (fcSingleton<fcPlayerInfo>.Instance.GetStaminaInfo(STAMINA_TYPE.StarGate, out staminaInfo))
		{
			curStamina = staminaInfo._stamina;
		}

		_sendStarGate_StaminaText.text = string.Format("{0}/{1}", curStamina, _selectHeroKey.Count * starGateData._heroPerStamina);
	}
	#endregion

	#region score
    /// <summary>
    /// Score = rarity score + grade score + _sendPerCharacterScore, where a rarity or grade missing
    /// from its table adds 0; e.g. 20 + 10 + 5 = 35.
    /// </summary>
    int GetHeroScore(HeroInfo info)
	{
		var gateInfo = fcSingleton<fcDataManager>.Instance._other_data.p_StarGateInfo;

		var dataHero = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(info.hero_key, fcE_DATAINFO_TYPE.Hero);

		int rare;
		gateInfo._rarityScoreValue.TryGetValue((int)dataHero._heroRarity, out rare);

		int grade;
		gateInfo._gradeScoreValue.TryGetValue((int)info.grade , out grade );

		return (rare + grade + gateInfo._sendPerCharacterScore);
	}

	void AddHeroScore( HeroInfo info )
	{
		_score += GetHeroScore(info);
		_starCount += info.grade;
	}

	void RemoveHeroScore( HeroInfo info )
    {
		_score -=  GetHeroScore(info);
		_starCount -= info.grade;
	}

	/// <summary>
	/// Looks up the gate list for the player's sequinceIndex. It returns the reward group key of
	/// the first entry with this gate's group key whose inclusive min..max holds _score, so a score
	/// of 35 matches a 30–49 band. It returns 0 when nothing matches.
	/// </summary>
	int GetRewardGroupKey()
	{
		var ps = fcSingleton<fcPlayerInfo>.Instance.p_StarGateInfo;
		
		List<fcDataInfoStarGate> rewardInfo = null;
		if (!fcSingleton<fcDataManager>.Instance._dataStarGate.TryGetValue(ps.sequinceIndex, out rewardInfo))
		{
			return 0;
		}

		foreach (var item in rewardInfo)
		{
			if (item._groupKey == _stargateData._groupKey &&
				(item._scoreMax >= _score && item._scoreMin <= _score))
			{
				return item._rewardGroupKey;
			}
		}

		return 0;
	}
	#endregion
}

/*
 * Drives the outpost mission panel, showing either the main content or a lock overlay depending on
 * whether Outpost content is open for the player. When the panel is unlocked it asks the server
 * for outpost info, and SetData later fills best step, rank, score, trivia, best time and stage
 * attribute slots when an UpdateOutpostInfo message reaches _BindFunction. _OnAwake wires the
 * buttons and sets placeholder texts. OnEnable starts a coroutine that refreshes stamina and its
 * recovery countdown every half second and asks the server for stamina when it is missing or due,
 * throttled through _isRequestGetStamina and _getStaminaRequestAtTime.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_Battle_Outpost : fcUIBase, fcUI_ISubPanel
{
	[SerializeField]
	private CanvasGroup _mainCanvasGroup;

	[SerializeField]
	private CanvasGroup _lockCanvasGroup;

	[SerializeField]
	private Text _txtLockPlayerLevel;

	[SerializeField]
	private Text _txtLockDescription;

	[SerializeField]
	private Text _txtTrivia;

	[SerializeField]
	private Text _txtBestStepText;

	[SerializeField]
	private Text _txtRankingText;

	[SerializeField]
	private Text _txtTicketAmount;

	[SerializeField]
	private Text _txtBestScoreText;

	[SerializeField]
	private Text _txtBestTimeText;

	[SerializeField]
	private fcUIButton _btnHeroPreference;

	[SerializeField]
	private fcUIButton _btnRewardList;

	[SerializeField]
	private GameObject _goStaminaRecoveryTime;

	[SerializeField]
	private Text _txtStaminaRecoveryTime;

	[SerializeField]
	private Text _txtOutpostStart;

	[SerializeField]
	private GameObject _goAttributeBase;

	[SerializeField]
	private GameObject _goAttribute;

	/// <summary>
	/// Three attribute slots filled in index order from the sector's feature list, so any feature
	/// past the array length gets no slot.
	/// </summary>
	[SerializeField]
	private fcUI_StageAttributeInfo[] _lstStageAttributeInfo = new fcUI_StageAttributeInfo[3];

	public enum fcE_Sub_Type
	{
		UpdateOutpostInfo
	}

	/// <summary>
	/// Set when a stamina packet is sent; with _getStaminaRequestAtTime it keeps the coroutine from
	/// sending again until the 5-second window has passed.
	/// </summary>
	private bool _isRequestGetStamina;

	/// <summary>
	/// Time after which a pending stamina request may be cleared and resent.
	/// </summary>
	private DateTime _getStaminaRequestAtTime = DateTime.Now;

	/// <summary>
	/// Reused builder for the possibly red-tagged stamina value, created lazily by the coroutine.
	/// </summary>
	private StringBuilder _sbOutpostStaminaValue;

	public override fcE_UI_Type p_ui_type
	{
		get
		{
			return fcE_UI_Type.Slide_Mission_Outpost;
		}
	}

	protected override void _OnAwake()
	{
		// The prefab must contain Btn_OutpostStart with an fcUIButton, since the result is used
		// directly.
		GameObject buttonObject = fcUIUtil.FindChild(base.gameObject, "Btn_OutpostStart");
		fcUIButton startButton = buttonObject.GetComponent<fcUIButton>();
		startButton.onClick.AddListener(_BattleStart);
		if (_txtTrivia)
		{
			_txtTrivia.text = fcSingleton<fcGameText>.Instance.GetText("UI_Outpost_Trivia");
		}
		if (_txtTicketAmount)
		{
			_txtTicketAmount.text = "0";
		}
		if (_txtBestStepText)
        {
            fcUIUtil.SetGameTextToChild(_txtBestStepText.gameObject, "BestStepDesc", "UI_Outpost_BestStep");
            _txtBestStepText.text = "0";
		}
		if (_txtRankingText)
        {
            fcUIUtil.SetGameTextToChild(_txtRankingText.gameObject, "RankingDesc", "UI_Outpost_Rank");
            _txtRankingText.text = "0";
		}
        if (_txtBestScoreText)
        {
            fcUIUtil.SetGameTextToChild(_txtBestScoreText.gameObject, "BestScoreDesc", "UI_Outpost_BestScore");
            _txtBestScoreText.text = "0";
		}
		if (_txtBestTimeText)
        {
            fcUIUtil.SetGameTextToChild(_txtBestTimeText.gameObject, "BestTimeDesc", "UI_Outpost_BestTime");
            // Placeholder best time taken from the current time until SetData replaces it.
            _txtBestTimeText.text = fcSingleton<fcGameText>.Instance.GetTimeShortString(DateTime.Now);
		}
		buttonObject = fcUIUtil.FindChild(base.gameObject, "Btn_Help");
		fcUIButton helpButton = buttonObject.GetComponent<fcUIButton>();
		helpButton.onClick.AddListener(_ShowHelp);
		if (_txtOutpostStart)
		{
			_txtOutpostStart.text = fcSingleton<fcGameText>.Instance.GetText("UI_Outpost_Start");
		}
		if (_txtLockPlayerLevel)
		{
			_txtLockPlayerLevel.text = fcSingleton<fcGameText>.Instance.GetText("UI_OpenContentsLock");
		}
		// The lock description text comes from the open-content level record for Outpost.
		fcOtherData.fcOpenContentsLevel openContentLevel = fcSingleton<fcDataManager>.Instance._other_data.GetOpenContentLevel(CONTENT_TYPE.Outpost);
		if (_txtLockDescription)
		{
			_txtLockDescription.text = openContentLevel.GetDesc();
		}
		fcUIUtil.SetActive(_goStaminaRecoveryTime, false);
		if (_btnHeroPreference != null)
		{
			_btnHeroPreference.onClick.AddListener(OnHandle_OpenHeroPreference);
            fcUIUtil.SetGameTextToChild(_btnHeroPreference.gameObject, "Text", "UI_Preference_Title");
        }
        if (_btnRewardList != null)
        {
            fcUIUtil.SetGameTextToChild(_btnRewardList.gameObject, "Text", "UI_Battle_WorldBoss_ShowReward");
            _btnRewardList.onClick.AddListener(_OnHandle_ShowRewardList);
        }
        if (_lockCanvasGroup != null)
        {
            // The lock group is left active; CheckLockStatus switches between the two groups by
            // alpha and raycast blocking instead of activation.
            _lockCanvasGroup.gameObject.SetActive(true);
        }
        if (_goAttribute)
        {
            fcUIUtil.SetGameTextToChild(_goAttribute, "AttributeText", "UI_Label_Property");
        }
        // One tooltip position, offset (-150, 50) from _goAttribute, is computed here and shared
        // by every attribute slot.
        Vector3 position = fcUI_PlayerTooltip.p_instance.CalcTooltipPosition(fcUI_PlayerTooltip.TooltipType.Normal, _goAttribute, new Vector3(-150f, 50f), base.gameObject);
        for (int i = 0; i < _lstStageAttributeInfo.Length; i++)
        {
            if (_lstStageAttributeInfo[i])
            {
                _lstStageAttributeInfo[i].SetTooltipPos(position);
            }
        }
        // Hidden until SetAttributeIcon finds at least one stage feature.
        fcUIUtil.SetActive(_goAttributeBase, false);
    }

    protected override void _OpenUI(object param)
	{
		base._OpenUI(param);
		// Each open marks the battle manager's current stage type as Outpost.
		fcSingleton<fcBattleManager>.Instance.currentStageType = StageType.Outpost;
		// Info is requested only when unlocked; the panel's data is filled later by SetData
		// through _BindFunction.
		if (!CheckLockStatus())
		{
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Outpost.GetOutpostInfoReq();
		}
	}

	/// <summary>
	/// Like _OpenUI but driven by activating the object; hiding it skips the lock check and
	/// request.
	/// </summary>
	public void SetShow(bool isShow)
	{
		base.gameObject.SetActive(isShow);
		if (isShow)
		{
			bool isLocked = CheckLockStatus();
			if (!isLocked)
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Outpost.GetOutpostInfoReq();
			}
		}
	}

	private void OnEnable()
	{
		// Started by name; deactivating the GameObject stops the coroutine, and each enable starts
		// a fresh loop.
		StartCoroutine("_UpdateStaminaInfo");
	}

	public void _BattleStart()
	{
		int stageKeyByOutpost = fcSingleton<fcDataManager>.Instance.GetStageKeyByOutpost(fcSingleton<fcPlayerInfo>.Instance.outpostInfo.wday);
		// -1 means no stage is mapped for the current wday value, so the click does nothing.
		if (stageKeyByOutpost == -1)
		{
			return;
		}
		fcDataInfoStage dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>(stageKeyByOutpost, fcE_DATAINFO_TYPE.Stage);
		fcSingleton<fcUIManager>.Instance.OpenStageInfoUI(dataInfo);
	}

	private void SetData()
	{
		if (_txtBestStepText)
		{
			_txtBestStepText.text = fcSingleton<fcPlayerInfo>.Instance.outpostInfo.clear_step.ToString();
		}
		if (_txtRankingText)
		{
			// Rank 0 is shown as the not-entered text instead of a number.
			if (fcSingleton<fcPlayerInfo>.Instance.outpostInfo.rank == 0)
			{
				_txtRankingText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_NotEntered");
			}
			else
			{
				string text = fcSingleton<fcGameText>.Instance.GetText("UI_Lobby_ArenaRanking_Value");
				// For rank 12, {Value} in the ranking template is replaced by the formatted 12.
				_txtRankingText.text = text.Replace("{Value}", fcUIUtil.ConvertNumberToString<int>(fcSingleton<fcPlayerInfo>.Instance.outpostInfo.rank));
			}
		}
		if (_txtBestScoreText)
		{
			_txtBestScoreText.text = fcSingleton<fcPlayerInfo>.Instance.outpostInfo.point.ToString();
		}
		if (_txtTrivia)
		{
			// The trivia label shows the name of the outpost data for this wday with second
			// argument 1, and keeps its previous text when none is found.
			fcDataInfoOutpost outpostData = fcSingleton<fcDataManager>.Instance.GetOutpostData(fcSingleton<fcPlayerInfo>.Instance.outpostInfo.wday, 1);
			if (outpostData != null)
			{
				_txtTrivia.text = outpostData._name;
			}
		}
		if (_txtBestTimeText)
		{
			// The stored seconds are added to the current time and formatted as a time; for
			// example, 95 gives now plus 95 seconds.
			DateTime value = DateTime.Now.AddSeconds(fcSingleton<fcPlayerInfo>.Instance.outpostInfo.clear_time_sec);
			_txtBestTimeText.text = fcSingleton<fcGameText>.Instance.GetTimeShortString(value);
		}
		// The lock state is reapplied each time fresh data arrives.
		CheckLockStatus();
		int stageKeyByOutpost = fcSingleton<fcDataManager>.Instance.GetStageKeyByOutpost(fcSingleton<fcPlayerInfo>.Instance.outpostInfo.wday);
		// Loads only the stage info so the stage manager's sector is available for the attribute
		// slots.
		fcSingleton<fcStageManager>.Instance.LoadStageInfoOnly(stageKeyByOutpost);
        SetAttributeIcon(fcSingleton<fcStageManager>.Instance.sector);
	}

    private void SetAttributeIcon(fcStageSector sector)
    {
        // A null sector counts as zero features, which hides the whole attribute row.
        int attrCount = sector == null ? 0 : sector._stage_feature_types.Count;
        fcUIUtil.SetActive(_goAttributeBase, attrCount > 0);
        if (attrCount > 0)
        {
            for (int i = 0; i < _lstStageAttributeInfo.Length; ++i)
            {
                // With 2 features and 3 slots, slots 0 and 1 show only if their feature exists in
                // dicStageFeature, and slot 2 is hidden; an unknown feature hides its slot without
                // shifting later ones.
                bool isActive = attrCount > i;
                if (isActive)
                {
                    isActive = fcSingleton<fcDataManager>.Instance._other_data.dicStageFeature.ContainsKey(sector._stage_feature_types[i]);
                }
                fcUIUtil.SetActive(_lstStageAttributeInfo[i], isActive);
                if (isActive)
                {
                    _lstStageAttributeInfo[i].SetData(fcSingleton<fcDataManager>.Instance._other_data.dicStageFeature[sector._stage_feature_types[i]]);
                }
            }
        }
    }

	private void _UpdateOutpostInfo()
	{
		SetData();
	}

	private void _ShowHelp()
	{
		fcUI_MessageBoxScroll helpPopup = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_MessageBoxScroll>(fcE_UI_Type.Popup_Common_MessageBoxScroll);
		// The message box is reused when already loaded, otherwise loaded into the popup sort
		// order.
		if (helpPopup == null)
		{
			helpPopup = fcSingleton<fcUIManager>.Instance.LoadUI<fcUI_MessageBoxScroll>(fcE_UI_Type.Popup_Common_MessageBoxScroll, fcE_Canvas_SortOrder.Popup, false, false, false);
		}
		helpPopup.SetData(fcSingleton<fcGameText>.Instance.GetText("UI_HeroPartyDeck_Tab_Outpost"), fcSingleton<fcGameText>.Instance.GetText("UI_Outpost_Help"));
		fcUIManager.OpenUI(helpPopup, null);
	}

	private bool CheckLockStatus()
	{
		// Open content gives main alpha 1 and lock alpha 0, and the reverse when locked; only the
		// visible group blocks raycasts.
		bool isOpen = fcSingleton<fcPlayerInfo>.Instance.IsOpenContents(CONTENT_TYPE.Outpost);
		if (_mainCanvasGroup != null)
		{
			_mainCanvasGroup.alpha = ((!isOpen) ? 0f : 1f);
			_mainCanvasGroup.blocksRaycasts = isOpen;
		}
		if (_lockCanvasGroup != null)
		{
			_lockCanvasGroup.alpha = ((!isOpen) ? 1f : 0f);
			_lockCanvasGroup.blocksRaycasts = !isOpen;
		}
		// Returns true when locked, read from the lock group's alpha, so _lockCanvasGroup must be
		// assigned.
		return _lockCanvasGroup.alpha == 1f;
	}

	private void OnHandle_OpenHeroPreference()
	{
		// If the favorite-rank data is not current, this click only requests it from the server
		// and does not open the popup.
		bool isUpToDate = fcSingleton<fcPlayerInfo>.Instance.IsUpdateFavoriteHeroRankOutpost();
		if (!isUpToDate)
		{
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Hero.GetFavoriteHeroRankOutpostReq();
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_HeroPrefrence, (int)fcUI_HeroPreferencePopup.HeroPreferenceType.Outpost, fcE_Canvas_SortOrder.Popup);
		}
	}

	private void _OnHandle_ShowRewardList()
	{
		fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Mission_Outpost_RewardPopup, null, fcE_Canvas_SortOrder.Popup);
	}

	private IEnumerator _UpdateStaminaInfo()
	{
        if(_sbOutpostStaminaValue == null)
        {
            _sbOutpostStaminaValue = new StringBuilder();
        }
        // The use count is read once per coroutine start, while max stamina is re-read each tick
        // because it depends on player level.
        int useStamina = fcSingleton<fcDataManager>.Instance._other_data.GetStaminaContentUseNumber(STAMINA_TYPE.Outpost, false);
        while (true)
		{
            int maxStamina = fcSingleton<fcDataManager>.Instance.GetMaxStamina(fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level, STAMINA_TYPE.Outpost);
            StaminaInfo staminaInfo;
            if (fcSingleton<fcPlayerInfo>.Instance.GetStaminaInfo(STAMINA_TYPE.Outpost, out staminaInfo))
			{
                _txtTicketAmount.supportRichText = false;
				if (_txtTicketAmount)
				{
                    // SetText loads a template into fcGameText's shared temp text; the two Replace
                    // calls then edit it and p_temp_text returns the result, so this order must
                    // hold.
                    fcGameText.SetText("UI_StageInfoPopup_TicketAmount");
                    // With a use count of 1, stamina 0 is wrapped in red color tags and stamina 3
                    // is shown plain.
                    bool isOver = staminaInfo._stamina >= useStamina;
                    string sValue = fcUIUtil.ConvertNumberToString(staminaInfo._stamina);
                    string_Expension.Reset(_sbOutpostStaminaValue);
                    if (isOver)
                        _sbOutpostStaminaValue.Append(sValue);
                    else
                    {
                        _sbOutpostStaminaValue.Append("<color=" + fcUIUtil.ConvertColorString(Color.red) + ">");
                        _sbOutpostStaminaValue.Append(sValue);
                        _sbOutpostStaminaValue.Append("</color>");
                    }
                    // Rich text is turned on only when color tags were added, so a plain value is
                    // shown as it is.
                    _txtTicketAmount.supportRichText = !isOver;
                    fcGameText.Replace("{currentValue}", _sbOutpostStaminaValue.ToString());
                    fcGameText.Replace("{needValue}", fcUIUtil.ConvertNumberToString(maxStamina));
                    _txtTicketAmount.text = fcGameText.p_temp_text;
                }
                fcUIUtil.SetActive(_goStaminaRecoveryTime, staminaInfo._stamina < maxStamina);
				// Time left until the next recovery; it is zero or negative once recovery is due.
				TimeSpan timeSpan = staminaInfo._recovery_dateTime - DateTime.Now;
				if (staminaInfo._stamina < maxStamina)
				{
					if (_txtStaminaRecoveryTime)
					{
						_txtStaminaRecoveryTime.text = fcSingleton<fcGameText>.Instance.GetTimeShortString(timeSpan);
					}
					// When recovery is due, one packet is sent; if still due after the 5-second
					// window, the flag is cleared so the next tick sends again.
					if (timeSpan.TotalSeconds <= 0.0)
					{
						if (!_isRequestGetStamina)
						{
							_isRequestGetStamina = true;
							_getStaminaRequestAtTime = DateTime.Now.AddSeconds(5.0);
							fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_GetStaminaByType(1);
						}
						else if (_getStaminaRequestAtTime.Subtract(DateTime.Now).TotalSeconds <= 0.0)
						{
							_isRequestGetStamina = false;
						}
					}
					else
					{
						// While the countdown is still running, any pending flag is cleared.
						_isRequestGetStamina = false;
					}
				}
			}
			else
			{
                // With no stamina info, a red 0 over max stamina is shown and the same throttled
                // request is made.
                _txtTicketAmount.supportRichText = true;
                if (_txtTicketAmount)
				{
					_txtTicketAmount.text = string.Format("<color={0}>0</color> / {1}", fcUIUtil.ConvertColorString(Color.red), maxStamina);
				}
				fcUIUtil.SetActive(_goStaminaRecoveryTime, false);
				if (!_isRequestGetStamina)
				{
					_isRequestGetStamina = true;
					_getStaminaRequestAtTime = DateTime.Now.AddSeconds(5.0);
					fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_GetStaminaByType(1);
				}
				else if (_getStaminaRequestAtTime.Subtract(DateTime.Now).TotalSeconds <= 0.0)
				{
					_isRequestGetStamina = false;
				}
			}
			// Half-second refresh interval.
			yield return new WaitForSeconds(0.5f);
		}
	}

	public void Enter()
	{
	}

	public void Leave()
	{
		// Leaving closes any open tooltip and returns the main slide panel to its first tab.
		fcUI_PlayerTooltip.p_instance.CloseTooltip(true);
		fcUI_MainSlidePanelView.instance.GoBackToTheFirstTab(p_ui_type);
	}

	public void SlideCompletion()
	{
	}

	protected override void _BindFunction(fcUIMessage_Basic ui_info)
	{
		// Only the UpdateOutpostInfo subtype is handled; other subtypes are ignored.
		fcE_Sub_Type subType = (fcE_Sub_Type)ui_info._sub_type;
		if (subType == fcE_Sub_Type.UpdateOutpostInfo)
		{
			_UpdateOutpostInfo();
		}
	}
}

/*
 * Popup that shows one hero's details through an embedded fcUI_HeroInfoPopup while the hero list
 * slide is hidden. _OpenUI reads an Info parameter, re-resolves the hero's static data from the
 * owned hero when one is given, and then shows the details on the requested tab. Other UI code
 * drives it by messages handled in _BindFunction: refreshing by flag or by hero number, skill
 * level-up, effect switches and prev/next buttons. Closing resets the tab, shows the hero list
 * again, and sends the list a Refresh if a message asked for one while the popup was open.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

public class fcUI_HeroPreviewManager : fcUI_PopupBase, fcUI_IHeroInfo
{
    public enum fcE_Sub_Type
	{
		SkillLevelUp,
		UpdateHeroPreview,
		Refresh,
        RefreshByHeroInfo,
		SetActiveRenderViewEffect,
		SetIgnoreSpecialCardFrameEffect,
        SetActiveEffectCardFrameAndRenderView,
		IsUpdateWhileCloseThisPopup,
		IsEnablePrevNextButton
	}

	/// <summary>
	/// Open parameter: an owned hero, or only static hero data, plus the tab to show first.
	/// </summary>
	public class Info
	{
		public HeroInfo _hero_info;
		public fcDataInfoHero _hero_data;
		public bool _is_initialized;
		public int _tabIndex = -1;
	}

	[SerializeField] private fcUI_HeroInfoPopUp _heroInfoPopup;

    [SerializeField] private fcUIButton _btnCloseCover;

    private HeroInfo _hero_info;

    private fcDataInfoHero _hero_data;

	/// <summary>
	/// Set by the IsUpdateWhileCloseThisPopup message and consumed once by _CloseWindow.
	/// </summary>
	private bool _isUpdateInfo = false;

	public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_Hero_List_Preview; } }

    public HeroInfo p_hero_info { get { return _hero_info; } }
    public fcDataInfoHero p_hero_data { get { return _hero_data; } }

    protected override void OnAwake()
    {
        if(_btnCloseCover)
            _btnCloseCover.onClick.AddListener(_CloseWindow);

		_isUpdateInfo = false;
    }

    protected override void _OpenUI(object param = null)
    {
        // The parameter must be an Info instance.
        Info _param = param as Info;
        _hero_info = _param._hero_info;
        _hero_data = _param._hero_data;
		bool isInitialized = _param._is_initialized;

		// For an owned hero, its data is looked up by hero_key and replaces any _hero_data passed
		// in.
		if(_hero_info != null)
        {
            _hero_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(_hero_info.hero_key, fcE_DATAINFO_TYPE.Hero);
        }

        // Hero fields are set before the base open runs, and the details are shown after it.
        base._OpenUI(param);

        _RefreshShowInfo(isInitialized, _param._tabIndex);
    }

    protected override void _CloseWindow()
    {
		// Returns early when the popup is not active, so a second close does nothing.
		if (!gameObject.activeInHierarchy)
			return;

		if (_heroInfoPopup)
            _heroInfoPopup.Close();

        if (_isFirstOpen)
            _PlaySoundClose();

		// The hero list is refreshed only if a message asked for it during this open; the flag is
		// cleared so the request applies once.
		if (_isUpdateInfo)
		{
			fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_List, (int)fcUI_HeroSettingPanel.fcE_Sub_Type.Refresh);
		}

		_isUpdateInfo = false;

		fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_List, (int)fcUI_HeroSettingPanel.fcE_Sub_Type.SetActive, true);

		fcUIManager.SendUIMessage(fcE_UI_Type.Top_PlayerInfo, (int)fcUI_PlayerInfo.fcE_Sub_Type.Refresh);

		// Tab goes back to 0 so the next open does not start on a leftover tab.
		if(_heroInfoPopup)
			_heroInfoPopup.SetTab(0);

        base._CloseWindow();
    }

    private void _RefreshShowInfo(bool isInitialized, int tabIndex, bool isUpdateExp = true)
    {
		// The tab is set before Show, so the details are drawn for the requested tab.
		if(_heroInfoPopup)
			_heroInfoPopup.SetTab(tabIndex);

		if (_heroInfoPopup)
            _heroInfoPopup.Show(_hero_info, _hero_data, isInitialized,isUpdateExp);

		// While this popup shows, the hero list's select menu is closed and the list slide is
		// hidden; _CloseWindow shows it again.
		fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_List, (int)fcUI_HeroSettingPanel.fcE_Sub_Type.CloseHeroSelectMenu);

		fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_List, (int)fcUI_HeroSettingPanel.fcE_Sub_Type.SetActive, false);
    }
	private void _RefreshByHeroInfo(ulong hero_no, int tabIndex)
	{
		if (!this.gameObject.activeInHierarchy)
			return;

		HeroInfo updateHeroInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(hero_no);
		// This is a reference comparison, true when the looked-up hero differs from the one shown,
		// so a different hero gets a full first-time setup.
		bool is_first_setheroinfo = _hero_info != updateHeroInfo;
		this._hero_info = updateHeroInfo;
		// If the lookup finds no hero, _hero_data keeps its previous value, and _RefreshInfo can
		// still show it.
		if (_hero_info != null)
		{
			this._hero_data = this._hero_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(_hero_info.hero_key, fcE_DATAINFO_TYPE.Hero);
		}
		_RefreshInfo(is_first_setheroinfo, tabIndex);
	}
	public void _RefreshInfo(bool isInitialized, int tabIndex, bool isUpdateExp = true)
	{
        // Showing needs either an owned hero or static data; with neither, nothing is refreshed.
        if (_hero_info != null || _hero_data != null)
		{
			_RefreshShowInfo(isInitialized, tabIndex, isUpdateExp);
        }
    }

	private void SetActiveRenderViewEffect(bool active)
	{
		if(_heroInfoPopup)
			_heroInfoPopup.SetActiveRenderViewEffect(active);
	}

    private void SetIgnoreSpecialCardFrameEffect(bool isIgnore)
	{
		if(_heroInfoPopup)
			_heroInfoPopup.SetIgnoreSpecialCardFrameEffect(isIgnore);
	}

	/// <summary>
	/// True only when the info popup, its hero panel and the panel entry at the type's index all
	/// exist.
	/// </summary>
	public bool IsActiveHeroInfo(fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE type)
	{
		if (_heroInfoPopup == null)
			return false;
		if (_heroInfoPopup.p_hero_panel == null)
			return false;
		if (_heroInfoPopup.p_hero_panel.p_lstHeroInfo[(int)type] == null)
			return false;
		
		return true;

	}

    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
		// Messages are ignored while the popup is not active.
		if (!IsActiveSelf)
			return;

        switch ((fcE_Sub_Type)ui_info._sub_type)
        {
            // The message must carry the hero number (ulong) in _data_object and a value in
            // _data_int1; an open skill popup handles the level-up itself, otherwise a sync
            // request is sent. Either way the details are redrawn on tab 0.
            case fcE_Sub_Type.SkillLevelUp:
                fcUI_SkillInfoPopup skillPopup = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_SkillInfoPopup>(fcE_UI_Type.Popup_Hero_List_Preview_Skill);
                if (skillPopup != null && skillPopup.IsActive == true)
                {
					skillPopup.SetSkillLevelUp();
                }
                else
                {
					fcSyncSendInfoExtend.Notify(new fcSyncSendinfo_SkillLevelUp((ulong)ui_info._data_object, ui_info._data_int1));
                }
                _RefreshInfo(false, 0);
                break;
            case fcE_Sub_Type.UpdateHeroPreview:
                if(_heroInfoPopup)
					_heroInfoPopup.Show(_hero_info, _hero_data, false,ui_info._data_bool1);
                break;
            case fcE_Sub_Type.Refresh:
                // _data_object must hold a bool (the initialized flag), with the tab in _data_int1
                // and the exp-update flag in _data_bool1.
                _RefreshInfo((bool)ui_info._data_object, ui_info._data_int1, ui_info._data_bool1);
                break;
            case fcE_Sub_Type.RefreshByHeroInfo:
                _RefreshByHeroInfo((ulong)ui_info._data_object, ui_info._data_int1);
                break;
			case fcE_Sub_Type.SetActiveRenderViewEffect:
				SetActiveRenderViewEffect(ui_info._data_bool1);
				break;
			case fcE_Sub_Type.SetIgnoreSpecialCardFrameEffect:
				SetIgnoreSpecialCardFrameEffect(ui_info._data_bool1);
				break;
            case fcE_Sub_Type.SetActiveEffectCardFrameAndRenderView:
                // _data_object must hold a bool for the render view, and _data_bool1 carries the
                // card-frame flag.
                SetActiveRenderViewEffect((bool)ui_info._data_object);
                SetIgnoreSpecialCardFrameEffect(ui_info._data_bool1);
                break;
            case fcE_Sub_Type.IsUpdateWhileCloseThisPopup:
				this._isUpdateInfo = ui_info._data_bool1;
                break;
			case fcE_Sub_Type.IsEnablePrevNextButton:
				if (_heroInfoPopup)
					_heroInfoPopup.SetEnablePrevNextButton(ui_info._data_bool1);
				break;
		}
	}
}

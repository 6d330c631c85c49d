/*
 * Shows a lobby popup that lists guilds in one of two layouts: a tabbed join view, where the
 * recommend and ranking tabs share the recommend scroll and grid, and a standalone ranking view.
 * Opening with a list type picks the panel and the scroll/grid pair, then asks the guild packet
 * handler for data. Replies come back through _BindFunction as a sub type, which redraws the
 * active grid from the guild manager's list or from a single search result. Toggle listeners are
 * added on each open and removed on close. Closing also resets the active type to None, which is
 * what blocks a later open with no parameter.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class fcUI_GuildListPopup : fcUI_Lobby_PopupBase
{
    #region SerialField
    [SerializeField] private GameObject _tab_object;
    [SerializeField] private GameObject _recommend_object;
    [SerializeField] private GameObject _ranking_object;

    [SerializeField] private GameObject _grid_item;
    [SerializeField] private fcUIButton _exit_button;
    [SerializeField] private fcUIButton _cover_exit_button;

    [SerializeField] private fcUIToggle _recommend_button;
    [SerializeField] private fcUIToggle _ranking_button;

    [SerializeField] private fcUIButton _search_button;

    [SerializeField] private Text _title;
    [SerializeField] private Text _recommend_button_lable;
    [SerializeField] private Text _ranking_button_lable;
    [SerializeField] private Text _search_button_lable;
    [SerializeField] private Text _input_placeholder_text;
    [SerializeField] private InputField _search_input;

    #region Recommend
    [SerializeField] private fcUI_ScrollRect _recommend_scroll;
    [SerializeField] private fcUI_GuildListGroupItem _recommend_grid;
    #endregion

    #region Ranking
    [SerializeField] private fcUI_ScrollRect _ranking_scroll;
    [SerializeField] private fcUI_GuildListGroupItem _ranking_grid;




    #endregion


    #endregion

    #region Loacal Field
    /// <summary>
    /// None means closed or never opened; _OpenUI with a null parameter reopens with this value
    /// unless it is None.
    /// </summary>
    private fcE_GuildList_Type _activeType;

    /// <summary>
    /// Set only by _SetOpenType and null until the first successful open; both join types point at
    /// the recommend pair.
    /// </summary>
    private fcUI_ScrollRect _use_scroll;
    private fcUI_GuildListGroupItem _use_grid;
    #endregion

    #region Local Type
    /// <summary>
    /// Cast from ui_info._sub_type in _BindFunction; no case handles Count, so it does nothing.
    /// </summary>
    public enum fcE_Sub_Type
    {
        RecommendGuildList,
        SearchGuild,
        GuildPointRank,
        Count
    }
    #endregion

    #region Unity Engine
    public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_Hero_Lobby_Guild_List; } }

    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        // Both list replies redraw from the same guild-manager list; a search reply replaces the
        // grid contents with one entry.
        switch ((fcE_Sub_Type)ui_info._sub_type)
        {
            case fcE_Sub_Type.RecommendGuildList:
            case fcE_Sub_Type.GuildPointRank:
                _ResetGuildList();
                break;
            case fcE_Sub_Type.SearchGuild:
                // A data object of another type becomes null here, and _SetSearchGuild then
                // ignores it.
                RecommendGuildInfo r_info = ui_info._data_object as RecommendGuildInfo;
                _SetSearchGuild(r_info);
                break;
        }
    }

    protected override void _Inner_Bind()
    {
        this.Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Guild_GuildList_Update, _OnNotify_GuildListUpdate);
    }


    protected override void _Inner_UnBind()
    {
        this.UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Guild_GuildList_Update, _OnNotify_GuildListUpdate);
    }

    protected override void OnAwake()
    {
        #region SetText
        _title.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Title");
        _recommend_button_lable.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Recommend_Guild");
        _ranking_button_lable.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Main_GuildRank");
        _search_button_lable.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Search_Guild");
        _input_placeholder_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Make_Help2");
        #endregion

        #region Bind EventFunction
        _exit_button.onClick.AddListener(_CloseWindow);
        _cover_exit_button.onClick.AddListener(_CloseWindow);
        _search_button.onClick.AddListener(_OnClick_Search);
        #endregion

        _recommend_button.isOn = true;

        // Leaves the popup in the closed state: type None, no toggle listeners, both toggles off.
        _CloseWindow();
    }

    private void _SetOpenType(fcE_GuildList_Type type)
    {
        
        // Join_Ranking still uses the recommend scroll and grid because it is drawn inside the tab
        // panel, not the ranking panel.
        switch (type)
        {
            case fcE_GuildList_Type.Join_Recommend:
                _RankingActive(false);
                _use_scroll = _recommend_scroll;
                _use_grid = _recommend_grid;
                
                _recommend_button.isOn = true;
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.GetRecommendGuildListReq();
                break;
            case fcE_GuildList_Type.Join_Ranking:
                _RankingActive(false);
                _use_scroll = _recommend_scroll;
                _use_grid = _recommend_grid;
                
                _ranking_button.isOn = true;
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.GetGuildPointRankListReq();
                break;
            case fcE_GuildList_Type.Ranking:
                _RankingActive(true);
                _use_scroll = _ranking_scroll;
                _use_grid = _ranking_grid;

                fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.GetGuildPointRankListReq();
                break;
            // Unknown values, including None, return before storing the type, so _activeType and
            // allowSwitchOff stay unchanged.
            default:
                return;

        }

        _activeType = type;
        // Once a type is shown, the group cannot have both tabs off; _SetSearchGuild and
        // _CloseWindow re-allow it before clearing them.
        _recommend_button.group.allowSwitchOff = false;
    }

    private void _RankingActive(bool OnOff)
    {
        // true shows only the ranking panel; false shows the tab and recommend panels.
        _ranking_object.SetActive(OnOff);
        _tab_object.SetActive(!OnOff);
        _recommend_object.SetActive(!OnOff);
    }

    protected override void _OpenUI(object param = null)
    {
        // If the popup was closed and is opened with no parameter, this returns without calling
        // base._OpenUI.
        if (null == param && _activeType == fcE_GuildList_Type.None)
        {
            return;
        }

        // A non-null parameter must be a boxed fcE_GuildList_Type, or the cast throws.
        _SetOpenType(null != param ? (fcE_GuildList_Type)param : _activeType);

        // Added after _SetOpenType, so setting isOn above cannot re-enter it; the lambdas read
        // isOn rather than x.
        _recommend_button.onValueChanged.AddListener((x) => { _OnClick_Recommend(_recommend_button.isOn); });
        _ranking_button.onValueChanged.AddListener((x) => { _OnClick_Ranking(_ranking_button.isOn); });

        base._OpenUI(param);
    }

    protected override void _CloseWindow()
    {
        _activeType = fcE_GuildList_Type.None;
        // Removing the listeners first keeps open/close cycles from stacking duplicate listeners,
        // and it stops the toggle resets below from sending requests.
        _recommend_button.onValueChanged.RemoveAllListeners();
        _ranking_button.onValueChanged.RemoveAllListeners();
        _recommend_button.group.allowSwitchOff = true;
        _recommend_button.isOn = false;
        _ranking_button.isOn = false;
        base._CloseWindow();
    }
    #endregion
    #region private

    private void _OnClick_Search()
    {
        // An empty query shows a message box and sends no request.
        if (_search_input.text == string.Empty)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Make_Fail4"), fcE_MESSAGEBOX_TYPE.OK);
            return;
        }
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.GetSearchGuildReq(_search_input.text);
    }

    private void _OnClick_Recommend(bool on)
    {
        // Ignore the toggle being turned off so each tab change sends only one request.
        if (!on) return;
        _SetOpenType(fcE_GuildList_Type.Join_Recommend);
    }

    private void _OnClick_Ranking(bool on)
    {
        if (!on) return;
        _SetOpenType(fcE_GuildList_Type.Join_Ranking);
    }


    private void _ResetGuildList()
    {
        ResetMovePosition();
        if (_use_scroll)
        {
            // The item count always comes from p_RecommendGuildList, whatever the active type is.
            _use_scroll.UpdateContentObjectSize(_use_grid, fcSingleton<fcGuildManager>.Instance.p_RecommendGuildList.Count);
        }
        if (_use_grid)
        {
            _use_grid.RefreshGuildList(fcSingleton<fcGuildManager>.Instance.p_RecommendGuildList, _activeType);
        }
    }

    void ResetMovePosition()
    {
        if (_use_scroll) _use_scroll.ResetMovePosition();
        if (_use_grid) _use_grid.ResetPosition();
    }

    private void _SetSearchGuild(RecommendGuildInfo info)
    {
        // A null result is ignored. Otherwise the guild is wrapped in a one-element list and shown
        // in the current grid.
        if (null == info) return;
        List<fcRecommendGuildInfo> l_info = new List<fcRecommendGuildInfo>();
        l_info.Add(new fcRecommendGuildInfo(info));

        _use_grid.RefreshGuildList(l_info, this._activeType);
        // Switch-off must be allowed first, or the group keeps one tab on; off events are ignored
        // by the handlers, so no request is sent.
        _recommend_button.group.allowSwitchOff = true;
        _recommend_button.isOn = false;
        _ranking_button.isOn = false;
    }

    private void _OnNotify_GuildListUpdate(fcSyncSendInfo_Basic sendInfo)
    {
        if(_use_grid != null)
        {
            // Refreshes the existing items in place without requesting the list again.
            _use_grid.lstGuildItem.ForEach(x => { x.Refresh(); } );
        }
    }
    #endregion
}

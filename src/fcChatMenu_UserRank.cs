/*
 * fcChatUserRankInfo carries a player's four rank values. The fcChatItem_UserRank popup shows them
 * in four rows: adventurer level, arena, outpost and world boss. Each row is a UserRank wrapper
 * that binds the title text, rank text and icon found under its row object. Titles are set once in
 * OnAwake. Rank texts are filled on every open from the fcChatUserRankInfo parameter, and a
 * missing parameter closes the popup. The arena rank is first turned into a league type, which
 * picks the row's icon, and an adjusted rank, which is the one shown.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class fcChatUserRankInfo
{
    private ulong _playerNo;
    private int _playerRank;
    private int _arenaRank;
    private int _outpostRank;
    private int _worldBossRank;

    /// <summary>
    /// A rank of 0 is shown as "out of ranking" by UserRank.SetrankText.
    /// </summary>
    public fcChatUserRankInfo(ulong playerNo, int playerRank, int arenaRank, int outpostRank, int worldBossRank)
    {
        this._playerNo = playerNo;
        this._playerRank = playerRank;
        this._arenaRank = arenaRank;
        this._outpostRank = outpostRank;
        this._worldBossRank = worldBossRank;
    }

    public int p_PlayerRank
    {
        get
        {
            return this._playerRank;
        }
    }

    public int p_ArenaRank
    {
        get
        {
            return this._arenaRank;
        }
    }

    public int p_OutpostRank
    {
        get
        {
            return this._outpostRank;
        }
    }

    public int p_WorldBossRank
    {
        get
        {
            return this._worldBossRank;
        }
    }
}

public class fcChatItem_UserRank : fcUI_PopupBase, fcI_AutoSetUIComp
{
    /// <summary>
    /// Wraps one row's child components. They are bound by name through reflection when the row is
    /// built from its parent object.
    /// </summary>
    internal class UserRank : fcI_AutoSetUIComp
    {
        [fcUIAttrAutoSetUIComp("Title", "")]
        internal Text _title;
        [fcUIAttrAutoSetUIComp("Rank", "")]
        internal Text _rank;
        [fcUIAttrAutoSetUIComp("Icon", "")]
        internal Image _icon;
        internal GameObject _obj;

        public UserRank(GameObject parentObj)
        {
            this._obj = parentObj;
            // Fills the fields marked with fcUIAttrAutoSetUIComp from children of _obj, so each
            // row object needs children named Title, Rank and Icon.
            fcUIUtil.Reflection_UI_AutoSetComp<fcChatItem_UserRank.UserRank>(this._obj, this);
        }

        public void SetTitleText(string title)
        {
            this._title.text = title;
        }

        /// <summary>
        /// Zero selects the out-of-ranking text. Any other value replaces {value} in the rank
        /// template, so 12 gives the template with "12".
        /// </summary>
        public void SetrankText(int rank)
        {
            string str = string.Empty;
            if (rank == 0)
                str = fcSingleton<fcGameText>.Instance.GetText("UI_RankingBoard_RankOut", true);
            else
                str = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBoss_Rank_Help", true).Replace("{value}", rank.ToString());
            this._rank.text = str;
        }

        public void SetIcon(string IconName)
        {
            // Loads the sprite by name on every call.
            this._icon.sprite = fcResourceManager.Load<Sprite>(IconName, fcE_Preload_Type.None, true);
        }
    }

    /// <summary>
    /// The cover image and the OK button both only close the popup.
    /// </summary>
    [fcUIAttrAutoSetUIComp("CoverImage", "")]
    private fcUIButton _coverX;
    [fcUIAttrAutoSetUIComp("Btn_OK", "")]
    private fcUIButton _btn_ok;
    [fcUIAttrAutoSetUIComp("Text", "Btn_OK")]
    private Text _btnText;
	[fcUIAttrAutoSetUIComp("PlayerLevel", "")]
	private GameObject _playerLevel_obj;
    [fcUIAttrAutoSetUIComp("Arena", "")]
    private GameObject _arena_obj;
    [fcUIAttrAutoSetUIComp("OutPost", "")]
    private GameObject _outpost_obj;
    [fcUIAttrAutoSetUIComp("WorldBoss", "")]
    private GameObject _worldBoss_obj;
    /// <summary>
    /// Built in OnAwake from the matching row objects above.
    /// </summary>
    private fcChatItem_UserRank.UserRank _playerLevel_Rank;
    private fcChatItem_UserRank.UserRank _arena_Rank;
    private fcChatItem_UserRank.UserRank _outpost_Rank;
    private fcChatItem_UserRank.UserRank _worldBoss_Rank;

    private fcChatUserRankInfo _rankInfo;

    public override fcE_UI_Type p_ui_type
    {
        get
        {
            return fcE_UI_Type.Popup_Common_ChatItemMenu_UserRank;
        }
    }

    protected override void OnAwake()
    {
        base.OnAwake();
		// Rows are created before their titles are set below. Setting a title needs the row's
		// bound _title.
		this._playerLevel_Rank = new fcChatItem_UserRank.UserRank(this._playerLevel_obj);
        this._arena_Rank = new fcChatItem_UserRank.UserRank(this._arena_obj);
        this._outpost_Rank = new fcChatItem_UserRank.UserRank(this._outpost_obj);
        this._worldBoss_Rank = new fcChatItem_UserRank.UserRank(this._worldBoss_obj);
        this._coverX.onClick.AddListener(new UnityAction(this._CloseWindow));
        this._btn_ok.onClick.AddListener(new UnityAction(this._CloseWindow));
        this._btnText.text = fcSingleton<fcGameText>.Instance.GetText("UI_SYSTEM_Confirm", true);
		this._playerLevel_Rank.SetTitleText(fcSingleton<fcGameText>.Instance.GetText("UI_RankingBoard_Tab_Adventurer", true));
        this._arena_Rank.SetTitleText(fcSingleton<fcGameText>.Instance.GetText("UI_RankingBoard_Tab_Arena", true));
        this._outpost_Rank.SetTitleText(fcSingleton<fcGameText>.Instance.GetText("UI_RankingBoard_Tab_Outpost", true));
        this._worldBoss_Rank.SetTitleText(fcSingleton<fcGameText>.Instance.GetText("UI_RankingBoard_Tab_WorldBoss", true));
    }

    protected override void _CloseWindow()
    {
        base._CloseWindow();
    }

    protected override void _OpenUI(object param = null)
    {
        base._OpenUI(param);
        // Anything other than an fcChatUserRankInfo closes the popup without filling the rows.
        this._rankInfo = (param as fcChatUserRankInfo);
        if (this._rankInfo == null)
        {
            this._CloseWindow();
        }
        else
        {
            this.SetData();
        }
    }

    /// <summary>
    /// Refills all four rank texts and the arena icon from _rankInfo. It runs only after _OpenUI
    /// has checked that _rankInfo is not null.
    /// </summary>
    private void SetData()
    {
		this._playerLevel_Rank.SetrankText(this._rankInfo.p_PlayerRank);
        this._outpost_Rank.SetrankText(this._rankInfo.p_OutpostRank);
        this._worldBoss_Rank.SetrankText(this._rankInfo.p_WorldBossRank);
        int p_ArenaRank = this._rankInfo.p_ArenaRank;
        // The rank is passed by ref, so the arena row shows whatever value is left in p_ArenaRank
        // after the conversion, not the raw rank.
        fcE_ArenaLeagueRankType fcE_ArenaLeagueRankType = fcDataType.ConvertRealRankToLeagueRank(ref p_ArenaRank);
        // The icon name is "League_" followed by the league enum's name.
        this._arena_Rank.SetIcon(string.Format("League_{0}", fcE_ArenaLeagueRankType));
        this._arena_Rank.SetrankText(p_ArenaRank);
    }
}

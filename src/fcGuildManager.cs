/*
 * Keeps the client-side copy of the player's guild state: guild info, member lists, recommended or
 * ranked guilds, guild boss damage and reward rankings, and guild battle match data. It turns
 * server packet payloads into fc* wrapper objects that the UI reads through the p_ properties. The
 * member list and the boss damage and reward lists can arrive over several calls; each is cleared
 * only on the first call after its Ready...Req method resets a first-flag, and the member and
 * reward builders return true once the final chunk is in and sorted. Guild number, points and
 * member grade are mirrored into the fcPlayerInfo singleton, which OpenGuild reads to pick a
 * window. Server time limits arrive as seconds from now and are stored as absolute local
 * DateTimes, so the remaining-time properties count down without further updates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Single shared instance reached through fcSingleton; the constructor runs the fcI_Syncer setup
/// and Dispose runs its cleanup.
/// </summary>
public class fcGuildManager : fcSingleton<fcGuildManager>, IDisposable, fcI_Syncer
{
    /// <summary>
    /// Threshold compared with _guildInfoTimer's elapsed value in OpenGuild: only above it is a new
    /// guild info request sent, otherwise the cached data opens the main window directly.
    /// </summary>
    public const float SEND_GAP = 10.0f;

    /// <summary>
    /// Null until GuildInfoUpdate creates it and null again after GuildInfoReset; GuildJoinCheck,
    /// GuildNoticeUpdate, GuildIntroUpdate and SetGuildMatchInfo dereference it directly, so they
    /// need GuildInfoUpdate to have run first.
    /// </summary>
    private fcGuildInfo _player_guild;
    /// <summary>
    /// Points at the entry in the parsed member chunks whose player number equals the local
    /// player's; set while chunks are read, not when the list completes.
    /// </summary>
    private fcGuildMemberInfo _player_memberInfo;

    /// <summary>
    /// Final ordered member list, filled only when the last member chunk arrives: master first,
    /// then online members, then offline members, each group by points descending.
    /// GuildJoinRequestListAdd also inserts join requesters at its front.
    /// </summary>
    private List<fcGuildMemberInfo> _guild_members = new List<fcGuildMemberInfo>();

    /// <summary>
    /// Last member flagged as master in the current chunks; moved to index 0 of _guild_members on
    /// completion.
    /// </summary>
    private fcGuildMemberInfo _master;
    /// <summary>
    /// Staging lists that gather members across chunks; they are merged into _guild_members only
    /// when send_complete is 1 and cleared when a new member fetch starts.
    /// </summary>
    private List<fcGuildMemberInfo> _online_members = new List<fcGuildMemberInfo>();
    private List<fcGuildMemberInfo> _offline_members = new List<fcGuildMemberInfo>();

    /// <summary>
    /// Shared by the recommend list and the guild point ranking: RecommendGuildListUpdate and
    /// SetGuildPointRank each clear and refill it, so whichever ran last decides its contents.
    /// </summary>
    private List<fcRecommendGuildInfo> _recommendGuildList = new List<fcRecommendGuildInfo>();

    /// <summary>
    /// The guild with a pending join request, or null; IsJoinRequested_Guild compares guild numbers
    /// against it.
    /// </summary>
    private fcRecommendGuildInfo _join_requested_guild_infos;

    /// <summary>
    /// Created once and not reassigned in this class; callers read and update it through
    /// p_Current_BossInfo.
    /// </summary>
    private fcGuildBossInfo _current_BossInfo = new fcGuildBossInfo();

    /// <summary>
    /// Not reassigned here; its remaining time is refreshed whenever a new member fetch starts.
    /// </summary>
    private fcGuildBossTimeInfo _current_BossTimeInfo = new fcGuildBossTimeInfo();

    /// <summary>
    /// One reward entry per guild member with positive notorious damage, built in member-list order
    /// when the member list completes, and cleared together with the member list.
    /// </summary>
    private List<fcGuildBossRewardInfo> _bossRewardinfo_myMember = new List<fcGuildBossRewardInfo>();
    /// <summary>
    /// The local guild's own boss reward entry, built from the guild info passed with the final
    /// reward chunk.
    /// </summary>
    private fcGuildBossRewardInfo _bossrewardinfo_myGuild;

    private bool _guildWindowOpen = false;
    private bool _attend_today = false;
    /// <summary>
    /// Set by JoinGuildCheck for joins that need no approval; GuildJoinCheck consumes it once to
    /// show the join success message.
    /// </summary>
    private bool _guildJoinReq = false;

    /// <summary>
    /// Boss damage ranking built across chunks by SetBossDamageRankInfo, kept in arrival order.
    /// </summary>
    private List<fcGuildBossRewardInfo> bossRewardInfo_server_damage = new List<fcGuildBossRewardInfo>();
    /// <summary>
    /// Boss reward ranking built across chunks by SetBossRewardRankInfo and sorted by rank
    /// ascending on the final chunk.
    /// </summary>
    private List<fcGuildBossRewardInfo> bossRewardInfo_server_reward = new List<fcGuildBossRewardInfo>();

    /// <summary>
    /// Total number of ranked guilds, used as the upper end of the percentage calculation in the
    /// rank text methods.
    /// </summary>
    private int _bossMaxRank = 0;
    /// <summary>
    /// The guild's boss rank; 0 means the guild has not entered, which both rank text methods
    /// handle first.
    /// </summary>
    private int _currentGuildBossRank = 0;

    /// <summary>
    /// True means the next GuildMemberInfoUpdate_reward_AND_DBTime call starts a fresh member list;
    /// starts true so the first fetch also resets.
    /// </summary>
    private bool _guildmemberReq_first = true;

    /// <summary>
    /// Reward state taken from the first reward chunk of each reward fetch.
    /// </summary>
    private fcE_GuildRewardFlag _complete_reward = fcE_GuildRewardFlag.Not_participation;
    /// <summary>
    /// True means the next SetBossDamageRankInfo call clears the damage list before appending.
    /// </summary>
    private bool _bossdamageReq_first = true;

    /// <summary>
    /// True means the next SetBossRewardRankInfo call clears the list and stores reward state and
    /// guild rank before appending.
    /// </summary>
    private bool _bossrewardReq_first = true;

    /// <summary>
    /// Member picked for a master transfer; GuildMemberGradeUpdate promotes it to master on its
    /// next call and then clears it.
    /// </summary>
    private fcGuildMemberInfo _toMasterMemberInfo;

    /// <summary>
    /// Obtained from fcSyncUIManager during setup; if TryGetBinder fails it stays unset and
    /// Inner_Bind is not called.
    /// </summary>
    private fcSyncBinder _binder;

    /// <summary>
    /// Reset each time OpenGuild sends a guild info request, so its elapsed value measures time
    /// since the last request.
    /// </summary>
    private fcSimpleTimer _guildInfoTimer = new fcSimpleTimer("GetGuildInfo");

    /// <summary>
    /// Pending notice text set before a change request; GuildNoticeUpdate applies it to the guild
    /// and empties it.
    /// </summary>
    private string _to_change_notice_str = string.Empty;
    /// <summary>
    /// Pending introduction text, applied and emptied by GuildIntroUpdate.
    /// </summary>
    private string _to_change_intro_str = string.Empty;

    /// <summary>
    /// Absolute times computed from second offsets given at the start of a member fetch; both start
    /// at construction time.
    /// </summary>
    private DateTime _finish_notorious_time = DateTime.Now;
    private DateTime _start_notorious_time = DateTime.Now;

    public bool p_GuildWindowOpen { get { return _guildWindowOpen; } }

    public void SetGuildWindowOpen(bool set) { _guildWindowOpen = set; }

    public bool p_Attend_today { get { return _attend_today; } }

    public void SetAttend_Today(bool set) { _attend_today = set; }

    public DateTime p_Finish_notorious_time { get { return _finish_notorious_time; } }

    public DateTime p_Start_notorious_time { get { return _start_notorious_time; } }

    public fcGuildInfo p_Player_guild
    {
        get { return _player_guild; }
    }

    public List<fcGuildMemberInfo> p_Guild_members
    {
        get { return _guild_members; }
    }

    public fcGuildMemberInfo p_Player_memberInfo
    {
        get { return _player_memberInfo; }
    }

    public List<fcRecommendGuildInfo> p_RecommendGuildList
    {
        get { return _recommendGuildList; }
    }

    /// <summary>
    /// Write-only: the value is consumed by GuildMemberGradeUpdate.
    /// </summary>
    public fcGuildMemberInfo p_ToMasterMemberInfo
    {
        set { _toMasterMemberInfo = value; }
    }

    /// <summary>
    /// Write-only setters for the pending notice and introduction text consumed by
    /// GuildNoticeUpdate and GuildIntroUpdate.
    /// </summary>
    public string p_To_change_notice_str
    {
        set { _to_change_notice_str = value; }
    }
    public string p_To_change_intro_str
    {
        set { _to_change_intro_str = value; }
    }

    public fcGuildBossInfo p_Current_BossInfo
    {
        get { return _current_BossInfo; }
    }

    public fcGuildBossTimeInfo p_Current_BossTimeInfo
    {
        get { return _current_BossTimeInfo; }
    }

    public List<fcGuildBossRewardInfo> p_BossRewardInfo_server_damage { get { return bossRewardInfo_server_damage; } }

    public List<fcGuildBossRewardInfo> p_BossRewardInfo_server_reward { get { return bossRewardInfo_server_reward; } }

    public List<fcGuildBossRewardInfo> p_BossRewardinfo_myMember { get { return _bossRewardinfo_myMember; } }

    public fcGuildBossRewardInfo p_Bossrewardinfo_myGuild { get { return _bossrewardinfo_myGuild; } }

    /// <summary>
    /// fcE_UI_Type.Count serves as "nothing to open"; OpenGuild stores the requested window and
    /// AutoOpenGuildUI opens it once.
    /// </summary>
    private fcE_UI_Type _auto_openUI_type = fcE_UI_Type.Count;
    public fcE_UI_Type auto_openUI_type { get { return _auto_openUI_type; } }

    public void SetComplete_reward(fcE_GuildRewardFlag complete) { _complete_reward = complete; }
    public fcE_GuildRewardFlag p_Complete_reward { get { return _complete_reward; } }


    /// <summary>
    /// False when no join request is pending; when one is pending, ginfo must not be null because
    /// its guild number is read.
    /// </summary>
    public bool IsJoinRequested_Guild(fcRecommendGuildInfo ginfo)
    {
        return _join_requested_guild_infos != null ? _join_requested_guild_infos.p_GuildNo == ginfo.p_GuildNo : false;
    }

    /// <summary>
    /// Mirrors guild number and experience into fcPlayerInfo; experience is cast to int for
    /// guild_point. Does nothing while no guild is loaded.
    /// </summary>
    private void _UpdateGuildInfoToPlayerInfo()
    {
        if (_player_guild == null)
            return;

        fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.guild_no = this._player_guild.p_GuildNo;
        fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.guild_point = (int)this._player_guild.p_Exp;
    }

    /// <summary>
    /// Also zeroes the member grade, which _UpdateGuildInfoToPlayerInfo never sets; the grade is
    /// set only while member chunks are parsed.
    /// </summary>
    private void _ResetPlayerInfoGuildInfo()
    {
        fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.guild_no = 0;
        fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.guild_point = 0;
        fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.guild_member_grade = 0;
    }

    #region >Init,Update

    #endregion

    #region > Constructor U Destructor

    public fcGuildManager()
    {
        ((fcI_Syncer)this).SetUp();
    }

    #endregion

    #region > Interface Function

    public void Dispose()
    {
        ((fcI_Syncer)this).Cleanup();
    }

    void fcI_Syncer.SetUp()
    {
        // Without a binder the method returns before binding, leaving _binder unset.
        if (!fcSingleton<fcSyncUIManager>.Instance.TryGetBinder(fcE_SyncBindType.Native, out this._binder)) return;

        this.Inner_Bind();
    }

    void fcI_Syncer.Cleanup()
    {
        this.Inner_UnBind();
    }

    #endregion

    #region > Public Function

    /// <summary>
    /// Closes a fixed set of guild and guild battle windows; SecedeME calls it before wiping guild
    /// state.
    /// </summary>
    public void CloseAllGuildPopup()
    {
        fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_Hero_Lobby_Guild_List);
        fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_Hero_Lobby_Guild_Main);
        fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_Hero_Lobby_Guild_Make);
        fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_Hero_Lobby_Guild_Memeber);
        fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_Hero_Lobby_Guild_Option);
        fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_Hero_Lobby_Guild_RegionBoss);
        fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_Hero_Lobby_Guild_RegionBossReward);
        fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_Hero_Lobby_Guild_Start);
        fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_GuildBattle_ResultGuildPopup);
        fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_GuildBattle_BattleUserPopup);
        fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_GuildBattle_GuildSquadWarApplyPopup);
        fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_Common_GuildBattleStageInfoStart);
    }

    /// <summary>
    /// Clears guild, member, join request and guild battle state but leaves fcPlayerInfo, the boss
    /// ranking lists and the first-flags alone; SecedeME pairs it with _ResetPlayerInfoGuildInfo.
    /// </summary>
    public void GuildInfoReset()
    {
        this._player_guild = null;
        this._player_memberInfo = null;

        this._join_requested_guild_infos = null;

        this._guild_members.Clear();
        this._recommendGuildList.Clear();

        this._attend_today = false;

        this._currentGuildBossRank = 0;

        this._ClearGuildBattelInfos();
    }
    /// <summary>
    /// Call before requesting the member list so that its first chunk clears the old list instead
    /// of appending to it.
    /// </summary>
    public void ReadyGuildMemberListReq()
    {
        this._guildmemberReq_first = true;
    }

    /// <summary>
    /// Call before requesting the boss damage ranking so the first chunk starts a fresh list.
    /// </summary>
    public void ReadyBossDamageRankInfoReq()
    {
        this._bossdamageReq_first = true;
    }

    /// <summary>
    /// Call before requesting the boss reward ranking so the first chunk clears the list and
    /// records reward state and rank.
    /// </summary>
    public void ReadyBossRewardRakInfoReq()
    {
        this._bossrewardReq_first = true;
    }

    #endregion

    #region > Private Function

    void Inner_Bind()
    {

    }

    void Inner_UnBind()
    {

    }

    #endregion

    #region > Callback Function

    #endregion

    #region Guild

    /// <summary>
    /// Chooses one of three paths from the mirrored guild number and the request timer: no guild
    /// opens the start popup; a guild with the timer past SEND_GAP marks the window open and sends
    /// a guild info request without opening a window here; otherwise the main popup opens from
    /// cached data. The auto-open type is stored on every path for AutoOpenGuildUI.
    /// </summary>
    public void OpenGuild(fcE_UI_Type auto_opentype = fcE_UI_Type.Count)
    {
        if (fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.guild_no == 0)
        {
            fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_Guild_Start, null, fcE_Canvas_SortOrder.Popup);
        }
        else if (_guildInfoTimer.Get_Elapse() > SEND_GAP)
        {
            _guildWindowOpen = true;

            fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.GetGuildInfoReq();
            _guildInfoTimer.Reset();
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_Guild_Main, null, fcE_Canvas_SortOrder.Popup);
        }
        _auto_openUI_type = auto_opentype;
    }

    /// <summary>
    /// Creates the guild object on first use and updates it in place; a null info or log array
    /// leaves that part untouched, while the mirror into fcPlayerInfo runs on every call.
    /// </summary>
    public void GuildInfoUpdate(GuildInfo info, GuildLogInfo[] log_Infos)
    {
        if (_player_guild == null)
        {
            _player_guild = new fcGuildInfo();
        }

        if (info != null)
        {
            _player_guild.Update(info);
        }

        if (log_Infos != null)
        {
            _player_guild.UpdateLog(log_Infos);
        }

        this._UpdateGuildInfoToPlayerInfo();

    }

    /// <summary>
    /// Shows the join success message once per flagged join, replacing {Name} with the loaded
    /// guild's name, then clears the flag so later calls show nothing.
    /// </summary>
    public void GuildJoinCheck()
    {
        if (_guildJoinReq == true)
        {
            _guildJoinReq = false;
            string text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Join_Success");
            text = text.Replace("{Name}", _player_guild.p_Name);
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(text, fcE_MESSAGEBOX_TYPE.OK, null, 0, fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.GUILD_JOIN));
        }
    }

    /// <summary>
    /// Rebuilds the list with the requested guild first, then recommended guilds. recommendGuilds
    /// must hold at least 10 elements, and entries with guild number 0 are skipped.
    /// </summary>
    public void RecommendGuildListUpdate(RecommendGuildInfo Request_join_guild_info, RecommendGuildInfo[] recommendGuilds)
    {

        _recommendGuildList.Clear();

        // A zero guild number means no pending request; in that case _join_requested_guild_infos
        // keeps whatever value it had.
        if (Request_join_guild_info._guild_no != 0)
        {
            fcRecommendGuildInfo info = new fcRecommendGuildInfo(true);
            info.Update(Request_join_guild_info);
            _recommendGuildList.Add(info);

            _join_requested_guild_infos = info;
        }

        for (int i = 0; i < 10; ++i)
        {
            if (recommendGuilds[i]._guild_no == 0)
                continue;
            fcRecommendGuildInfo r_info = new fcRecommendGuildInfo();
            r_info.Update(recommendGuilds[i]);
            _recommendGuildList.Add(r_info);
        }
    }

    /// <summary>
    /// Appends one guild built with the same true constructor argument as the requested-guild
    /// entry; a null argument adds nothing.
    /// </summary>
    public void AddRecommentGuild(RecommendGuildInfo addGuildInfo)
    {
        if (addGuildInfo != null)
        {
            fcRecommendGuildInfo info = new fcRecommendGuildInfo(true);
            info.Update(addGuildInfo);
            _recommendGuildList.Add(info);
        }

    }

    /// <summary>
    /// Starts a member fetch only while the first-flag is set: it clears the member, master,
    /// staging and member reward state, clears the flag, and converts the second offsets to
    /// absolute times. Later calls in the same fetch do nothing.
    /// </summary>
    public void GuildMemberInfoUpdate_reward_AND_DBTime(double start_notorious_time_sec, double finish_notorious_time_sec)
    {
        if ( _guildmemberReq_first == true)
        {
            _guild_members.Clear();
            _master = null;
            _online_members.Clear();
            _offline_members.Clear();

            _bossRewardinfo_myMember.Clear();

            this._guildmemberReq_first = false;

            this._finish_notorious_time = DateTime.Now.AddSeconds(finish_notorious_time_sec);
            this._start_notorious_time = DateTime.Now.AddSeconds(start_notorious_time_sec);

            _current_BossTimeInfo.RemainTimeUpdate();
        }
    }

    /// <summary>
    /// Parses one chunk into the online and offline staging lists and returns true only when
    /// send_complete is 1. That call sorts, merges and builds member reward entries, so the member
    /// list stays empty until it arrives.
    /// </summary>
    public bool GuildMemberInfoUpdate_MemberInfo(int infoCount, GuildMemberInfo[] memberinfos, int send_complete)
    {
        // 길드내 랭킹은 온라인 멤버를 우선 표시하고, 그 다음 오프라인 멤버를 표시하게 된다.
        for (int i = 0; i < infoCount; ++i)
        {
            fcGuildMemberInfo member_info = new fcGuildMemberInfo(memberinfos[i]);
            if (member_info.p_isMaster)
            {
                _master = member_info;
            }

            if (member_info.p_isOnline)
            {
                _online_members.Add(member_info);
            }
            else
            {
                _offline_members.Add(member_info);
            }

            // The local player's grade is mirrored into fcPlayerInfo as a byte as soon as their
            // entry is parsed.
            if (member_info.p_Player_no == fcSingleton<fcPlayerInfo>.Instance.p_player_no)
            {
                _player_memberInfo = member_info;
                fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.guild_member_grade = (byte)_player_memberInfo.p_Guild_member_grade;
            }
        }

        if (send_complete == 1)
        {
            // The negated comparison sorts by points descending: online points 300, 100, 200 end
            // up as 300, 200, 100.
            _online_members.Sort(
            delegate (fcGuildMemberInfo x, fcGuildMemberInfo y)
            {
                return x.p_Point.CompareTo(y.p_Point) * (-1);
            });

            _offline_members.Sort(
            delegate (fcGuildMemberInfo x, fcGuildMemberInfo y)
            {
                return x.p_Point.CompareTo(y.p_Point) * (-1);
            }
            );

            _guild_members.AddRange(_online_members);
            _guild_members.AddRange(_offline_members);

            // Removing then inserting moves the master from its sorted place to index 0.
            _guild_members.Remove(_master);
            _guild_members.Insert(0, _master);

            // Only members with damage above 0 get reward entries, so a member with 0 damage is
            // absent from p_BossRewardinfo_myMember.
            for (int i = 0; i < _guild_members.Count ; ++i)
            {
                if (_guild_members[i].p_notorious_damage <= 0)
                    continue;

                fcGuildBossRewardInfo rInfo = new fcGuildBossRewardInfo(_guild_members[i]);
                
                _bossRewardinfo_myMember.Add(rInfo);
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Approval-required joins remember the requested guild from the current list (null if it is
    /// not listed); other joins set the flag that GuildJoinCheck later consumes.
    /// </summary>
    public void JoinGuildCheck(GUILD_JOIN_OPTION option, long guild_no)
    {
        if (option == GUILD_JOIN_OPTION.GJO_APPROVAL)
        {
            _join_requested_guild_infos = _recommendGuildList.Find(x => x.p_GuildNo == guild_no);
        }
        else
        {
            _guildJoinReq = true;
        }
    }

    /// <summary>
    /// Applies any pending master transfer first, then changes the named member's grade. It returns
    /// false only when the player is not in _guild_members; grades other than member and master
    /// change nothing but still return true.
    /// </summary>
    public bool GuildMemberGradeUpdate(ulong player_no, GUILD_MEMBER_GRADE grade)
    {
        if (_toMasterMemberInfo != null)
        {
            _toMasterMemberInfo.ChangeGrade(GUILD_MEMBER_GRADE.GMG_MASTER);
            _toMasterMemberInfo = null;
        }

        fcGuildMemberInfo member = _guild_members.Find(x => x.p_Player_no == player_no);
        if (member == null)
            return false;

        switch (grade)
        {
            case GUILD_MEMBER_GRADE.GMG_MEMBER:
                member.ChangeGrade(GUILD_MEMBER_GRADE.GMG_MEMBER);
                break;
            // A master change demotes the current master before promoting the target.
            case GUILD_MEMBER_GRADE.GMG_MASTER:
                fcGuildMemberInfo master = _guild_members.Find(x => x.p_isMaster == true);
                master.ChangeGrade(GUILD_MEMBER_GRADE.GMG_MEMBER);
                member.ChangeGrade(GUILD_MEMBER_GRADE.GMG_MASTER);
                break;
        }
        return true;
    }

    /// <summary>
    /// Applies the pending notice to the loaded guild and empties it, so a repeat call applies an
    /// empty string.
    /// </summary>
    public void GuildNoticeUpdate()
    {
        _player_guild.UpdateNotice(_to_change_notice_str);

        _to_change_notice_str = string.Empty;
    }

    /// <summary>
    /// Same pattern as GuildNoticeUpdate for the introduction text.
    /// </summary>
    public void GuildIntroUpdate()
    {
        _player_guild.UpdateIntro(_to_change_intro_str);

        _to_change_intro_str = string.Empty;
    }

    public void ResetRequestedGuild()
    {
       _join_requested_guild_infos = null;
    }

    /// <summary>
    /// Walks the ten slots backwards, inserting each at the front, so requesters keep their array
    /// order at the head of the list: A at slot 0 and B at slot 1 end up as A, B. Slots with player
    /// number 0 are skipped, and the array must hold at least 10 elements.
    /// </summary>
    public void GuildJoinRequestListAdd(GuildJoinRequestMember[] request_members)
    {
        for (int i = 9; i >= 0; --i)
        {
            if (request_members[i]._player_no == 0)
                continue;
            fcGuildMemberInfo member = new fcGuildMemberInfo(request_members[i]);
            _guild_members.Insert(0, member);
        }
    }
    /// <summary>
    /// Closes guild windows, clears local guild state, then zeroes the guild fields mirrored in
    /// fcPlayerInfo.
    /// </summary>
    public void SecedeME()
    {
        CloseAllGuildPopup();
        GuildInfoReset();
        _ResetPlayerInfoGuildInfo();
    }

    /// <summary>
    /// Appends one chunk of damage ranking, clearing only on the first call after
    /// ReadyBossDamageRankInfoReq; rows with 0 damage are dropped, and there is no completion
    /// signal or sort.
    /// </summary>
    public void SetBossDamageRankInfo(int infoCount, NotoriousBossDamageRankInfo[] rankinfo)
    {
        if (_bossdamageReq_first == true)
        {
            bossRewardInfo_server_damage.Clear();
            _bossdamageReq_first = false;
        }

        for (int i = 0; i < infoCount; ++i)
        {
            if (rankinfo[i].damage_point == 0)
                continue;

            fcGuildBossRewardInfo info = new fcGuildBossRewardInfo(rankinfo[i]);

            bossRewardInfo_server_damage.Add(info);
        }
    }

    /// <summary>
    /// First chunk clears the list, stores the reward flag and sets the guild boss rank, which also
    /// sends a rank update notification. Rows with 0 reward points are dropped. The final chunk
    /// sorts by rank ascending, builds the guild's own entry and returns true.
    /// </summary>
    public bool SetBossRewardRankInfo(int infoCount, NotoriousBossRewardRankInfo[] rankinfo, bool sendComplete, NotoriousBossRewardRankInfo myguildInfo, fcE_GuildRewardFlag complete_reward, int guildrankMax)
    {
        if (_bossrewardReq_first == true)
        {
            bossRewardInfo_server_reward.Clear();
            _complete_reward = complete_reward;
            SetGuildBossRank(myguildInfo.rank, guildrankMax);
            _bossrewardReq_first = false;
        }

        for (int i = 0; i < infoCount; ++i)
        {
            if (rankinfo[i].reward_point == 0)
                continue;
            fcGuildBossRewardInfo info = new fcGuildBossRewardInfo(rankinfo[i]);
            bossRewardInfo_server_reward.Add(info);
        }

        if (sendComplete == true)
        {
            bossRewardInfo_server_reward.Sort(
            delegate (fcGuildBossRewardInfo x, fcGuildBossRewardInfo y)
            {
                return x.p_Rank.CompareTo(y.p_Rank);
            });
            _bossrewardinfo_myGuild = new fcGuildBossRewardInfo(myguildInfo);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Rebuilds the shared guild list as a point ranking from ten slots, skipping slots with guild
    /// level 0; ranks count only kept entries, so levels 5, 0, 3 give ranks 1 and 2.
    /// </summary>
    public void SetGuildPointRank(GuildPointRankInfo[] info)
    {
        _recommendGuildList.Clear();
        int ranking = 1;
        for (int i = 0; i < 10; ++i)
        {
            if (info[i]._guild_level == 0)
                continue;

            fcRecommendGuildInfo ginfo = new fcRecommendGuildInfo(info[i], ranking);

            _recommendGuildList.Add(ginfo);

            ++ranking;
        }
    }

    /// <summary>
    /// Searches whichever list was last loaded into _recommendGuildList; returns null when no guild
    /// matches.
    /// </summary>
    public fcRecommendGuildInfo FindGuildInfo(long guild_no)
    {
        return _recommendGuildList.Find(item => item.p_GuildNo == guild_no);
    }

    /// <summary>
    /// Returns null when the player is not in the completed member list.
    /// </summary>
    public fcGuildMemberInfo FindGuildMemberInfo(ulong player_no)
    {
        return _guild_members.Find(item => item.p_Player_no == player_no);
    }

    /// <summary>
    /// Opens the stored window at most once, then resets the type to Count so later calls do
    /// nothing.
    /// </summary>
    public void AutoOpenGuildUI()
    {
        if (_auto_openUI_type != fcE_UI_Type.Count)
        {
            fcSingleton<fcUIManager>.Instance.OpenUI(_auto_openUI_type, null, fcE_Canvas_SortOrder.Popup);
        }

        _auto_openUI_type = fcE_UI_Type.Count;
    }

    /// <summary>
    /// Stores the rank and the total, then notifies sync listeners with Guild_CurrentRank_Update.
    /// </summary>
    public void SetGuildBossRank(int currentRank, int maxRank)
    {
        _currentGuildBossRank = currentRank;
        _bossMaxRank = maxRank;
        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Guild_CurrentRank_Update));
    }

    /// <summary>
    /// Builds the localized "my guild rank" text. Rank 0 shows the not-entered text. Ranks within
    /// the highest _rank_max of the Ranking rows show the plain rank. Higher ranks also show the
    /// Ratio band holding their percentile among the remaining guilds.
    /// </summary>
    public string GetMyGuildRankText()
    {
        if (_currentGuildBossRank == 0)
        {
            string notjoinstr = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_NotEntered");
            return fcSingleton<fcGameText>.Instance.GetText("UI_GuildBoss_RewardMyGuildRank").Replace("{Rank}", notjoinstr);
        }

        string showrankText = string.Empty;
        Dictionary<int, fcDataInfoBase> reward_list = fcSingleton<fcDataManager>.Instance.GetDataInfoList(fcE_DATAINFO_TYPE.NotoriousBossReward);
        int maxRank = 0;
        // maxRank ends as the largest _rank_max among Ranking rows; ranks up to it are shown
        // without a percentage.
        foreach (fcDataInfoBase ibase in reward_list.Values)
        {
            fcDataInfoNotoriousBossReward info = ibase as fcDataInfoNotoriousBossReward;
            if (info._rankType == NotoriousBossRankType.Ranking)
            {
                if (maxRank < info._rank_max)
                    maxRank = info._rank_max;
            }
        }
        if (_currentGuildBossRank > maxRank)
        {
            int currentRankElem = _currentGuildBossRank;
            int totalRankElem = _bossMaxRank - maxRank;
            currentRankElem = currentRankElem - maxRank;

            // Percentile among the guilds ranked beyond the fixed places: with maxRank 100,
            // _bossMaxRank 1100 and rank 350 this gives 250 / 1000 * 100 = 25.
            float rRank = ((float)currentRankElem / (float)totalRankElem) * 100f;

            // Values at or below 1 become 1 and larger ones are floored, so rank 105 in the
            // example gives 0.5 and falls into the band containing 1, while 25.7 becomes 25.
            float obtainRank = (rRank > 1f) ? Mathf.Floor(rRank) : 1f;
            fcDataInfoNotoriousBossReward ginfo = null;
            // Takes the first Ratio row whose inclusive min..max range contains the floored
            // percentile.
            foreach (fcDataInfoBase ibase in reward_list.Values)
            {
                fcDataInfoNotoriousBossReward info = ibase as fcDataInfoNotoriousBossReward;
                if (info._rankType == NotoriousBossRankType.Ratio)
                {
                    if (info._rank_min <= obtainRank)
                    {
                        if (info._rank_max >= obtainRank)
                        {
                            ginfo = info;
                            break;
                        }
                    }
                }
            }

            // Appends the band as "(min%~max%)" after the localized rank text.
            showrankText = string.Format("{0}({1}%~{2}%)", 
                fcSingleton<fcGameText>.Instance.GetText("UI_GuildBoss_RewardMyGuildRank").Replace("{Rank}", fcUIUtil.ConvertNumberToString<int>(_currentGuildBossRank)),
                ginfo._rank_min, ginfo._rank_max
                );

        }
        else
        {
            showrankText = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBoss_RewardMyGuildRank").Replace("{Rank}", fcUIUtil.ConvertNumberToString<int>(_currentGuildBossRank));
        }

        return showrankText;
    }

    /// <summary>
    /// Same rank-to-band computation as GetMyGuildRankText, but the not-entered case returns the
    /// bare not-entered text and the rank is placed in the UI_GuildBoss_Rank_Help text through
    /// {value}.
    /// </summary>
    public string GetGuildRankTextSimple()
    {
        if (_currentGuildBossRank == 0)
        {
            return fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_NotEntered");
        }

        string showrankText = string.Empty;
        Dictionary<int, fcDataInfoBase> reward_list = fcSingleton<fcDataManager>.Instance.GetDataInfoList(fcE_DATAINFO_TYPE.NotoriousBossReward);
        int maxRank = 0;
        foreach (fcDataInfoBase ibase in reward_list.Values)
        {
            fcDataInfoNotoriousBossReward info = ibase as fcDataInfoNotoriousBossReward;
            if (info._rankType == NotoriousBossRankType.Ranking)
            {
                if (maxRank < info._rank_max)
                    maxRank = info._rank_max;
            }
        }
        if (_currentGuildBossRank > maxRank)
        {
            int currentRankElem = _currentGuildBossRank;
            int totalRankElem = _bossMaxRank - maxRank;
            currentRankElem = currentRankElem - maxRank;

            // Same percentile formula as GetMyGuildRankText: rank beyond the fixed places divided
            // by the guilds beyond them, times 100.
            float rRank = ((float)currentRankElem / (float)totalRankElem) * 100f;

            float obtainRank = (rRank > 1f) ? Mathf.Floor(rRank) : 1f;
            fcDataInfoNotoriousBossReward ginfo = null;
            foreach (fcDataInfoBase ibase in reward_list.Values)
            {
                fcDataInfoNotoriousBossReward info = ibase as fcDataInfoNotoriousBossReward;
                if (info._rankType == NotoriousBossRankType.Ratio)
                {
                    if (info._rank_min <= obtainRank)
                    {
                        if (info._rank_max >= obtainRank)
                        {
                            ginfo = info;
                            break;
                        }
                    }
                }
            }

            showrankText = string.Format("{0}({1}%~{2}%)",
                fcSingleton<fcGameText>.Instance.GetText("UI_GuildBoss_Rank_Help").Replace("{value}", fcUIUtil.ConvertNumberToString<int>(_currentGuildBossRank)),
                ginfo._rank_min, ginfo._rank_max
                );
        }
        else
        {
            showrankText = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBoss_Rank_Help").Replace("{value}", fcUIUtil.ConvertNumberToString<int>(_currentGuildBossRank));
        }

        return showrankText;
    }
    #endregion
    #region GuildBattle
    /// <summary>
    /// Enemy battle users from the latest SetGuildBattleUserInfo; SetShowDetailUserInfo and
    /// _SetGuildBattleMyUserInfo search it.
    /// </summary>
    private System.Collections.Generic.List<fcGuildBattle_BattleUserInfo> _battleUserAll = new System.Collections.Generic.List<fcGuildBattle_BattleUserInfo>();

    private System.Collections.Generic.List<fcGuildBattle_MemberInfo> _guildBattle_memberInfos = new List<fcGuildBattle_MemberInfo>();
    private System.Collections.Generic.List<fcGuildBattle_ResultSeasonRankInfo> _guildBattle_resultSeasonInfos = new List<fcGuildBattle_ResultSeasonRankInfo>();

    /// <summary>
    /// Count before any state change; SetGuildBattleState copies the current state here before
    /// overwriting it.
    /// </summary>
    private fcE_GuildBattle_MatchState _prev_guildBattleState = fcE_GuildBattle_MatchState.Count;

    /// <summary>
    /// Absolute deadlines computed from seconds-from-now offsets; the remaining-time properties
    /// subtract the current time and turn negative once a deadline passes.
    /// </summary>
    private DateTime _battle_finish_time = DateTime.Now;
    private DateTime _reward_finish_time = DateTime.Now;
    private DateTime _season_start_time = DateTime.Now;
    private DateTime _season_finish_time = DateTime.Now;


    /// <summary>
    /// Both reward flags go back to true on every guild battle reset.
    /// </summary>
    private bool _getGuildBattleReward = true;
    private bool _getGuildBattle_SeasonReward = true;
    private bool _setGuildBattleRankChange = false;

    /// <summary>
    /// Season rank and score are set by their setters and are not cleared by
    /// _ClearGuildBattelInfos.
    /// </summary>
    private int _guildBattle_seasonRank;
    private long _guildBattle_Score;

    public TimeSpan p_GuildBattle_finish_RemainTime { get { return _battle_finish_time - DateTime.Now; } }
    public TimeSpan p_GuildBattleReward_finish_RemainTime { get { return _reward_finish_time - DateTime.Now; } }

    public TimeSpan p_GuildBattle_Seasonfinish_RemainTime { get { return _season_finish_time - DateTime.Now; } }
    public TimeSpan p_GuildBattle_SeasonStart_RemainTime { get { return _season_start_time - DateTime.Now; } }

    public bool p_SetGuildBattleRankChange { get { return _setGuildBattleRankChange; } }

    public bool p_GetGuildBattle_SeasonReward { get { return _getGuildBattle_SeasonReward; } }
    public bool p_GetGuildBattleReward { get { return _getGuildBattleReward; } }

    public int p_GuildBattle_seasonRank { get { return _guildBattle_seasonRank; } }

    public long p_GuildBattle_Score { get { return _guildBattle_Score; } }


    private fcGuildBattle_BattleUserInfo _showDetailBattleUser;
    public fcGuildBattle_BattleUserInfo p_ShowDetailBattleUser { get { return _showDetailBattleUser; } }

    /// <summary>
    /// Match info for both sides, built by SetGuildMatchInfo; SetShowDetailUserInfo reads the
    /// target guild's name.
    /// </summary>
    private fcGuildBattle_MatchGuildInfo _myguildMatchInfo, _targetguildMatchInfo;
    public fcGuildBattle_MatchGuildInfo p_MyguildMatchInfo { get { return _myguildMatchInfo; } }
    public fcGuildBattle_MatchGuildInfo p_TargetguildMatchInfo { get { return _targetguildMatchInfo; } }

    public List<fcGuildBattle_MemberInfo> p_GuildBattle_memberinfos { get { return _guildBattle_memberInfos; } }
    public List<fcGuildBattle_ResultSeasonRankInfo> p_GuildBattle_resultSeasonInfos { get { return _guildBattle_resultSeasonInfos; } }






    private fcE_GuildBattle_MatchState _current_guildBattleState;
    private fcE_GuildBattle_SesonState _current_guildBattle_SeasonState;

    public fcE_GuildBattle_MatchState p_GuildBattleMatchState { get { return _current_guildBattleState; } }
    public fcE_GuildBattle_SesonState p_GuildBattle_SeasonState { get { return _current_guildBattle_SeasonState; } }
    public List<fcGuildBattle_BattleUserInfo> p_BattleUserAll { get { return _battleUserAll; } }

    private fcGuildBattle_BattleUserInfo _myBattleUserInfo;
    public fcGuildBattle_BattleUserInfo p_MyBattleUserInfo { get { return _myBattleUserInfo; } }

    /// <summary>
    /// Fallback win and loss counts from SetWinRate, used by p_GuildBattleWinRateString only while
    /// no match info exists.
    /// </summary>
    private int _winCount = 0;
    private int _loseCount = 0;
    /// <summary>
    /// Prefers the match info's own win rate text; without match info it fills {WinValue} and
    /// {LoseValue} into the localized template.
    /// </summary>
    public string p_GuildBattleWinRateString { get { if (_myguildMatchInfo != null) 
                                                        return _myguildMatchInfo.p_WinRateString;

                                                    string result = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_WinRate1");
                                                    result = result.Replace("{WinValue}", _winCount.ToString());
                                                    result = result.Replace("{LoseValue}", _loseCount.ToString());
                                                    return result;
                                                    } }
    #region InitMethod

    /// <summary>
    /// Restores guild battle defaults: lists emptied, state MatchAble with previous state Count,
    /// season state Season_Start, the three pieces of info cleared and both reward flags true.
    /// Times, score and season rank keep their values.
    /// </summary>
    private void _ClearGuildBattelInfos()
    {
        this._battleUserAll.Clear();

        this._guildBattle_memberInfos.Clear();
        this._guildBattle_resultSeasonInfos.Clear();

        this._prev_guildBattleState = fcE_GuildBattle_MatchState.Count;
        this._current_guildBattleState = fcE_GuildBattle_MatchState.MatchAble;
        this._current_guildBattle_SeasonState = fcE_GuildBattle_SesonState.Season_Start;

        this._myBattleUserInfo = null;
        this._myguildMatchInfo = null;
        this._targetguildMatchInfo = null;
        this._showDetailBattleUser = null;
        this._getGuildBattleReward = true;
        this._getGuildBattle_SeasonReward = true;

        this._setGuildBattleRankChange = false;
    }

    /// <summary>
    /// Turns a seconds-from-now offset into an absolute local time; the three setters below work
    /// the same way.
    /// </summary>
    public void SetBattle_FinishTime(long remainTime)
    {
        this._battle_finish_time = DateTime.Now.AddSeconds(remainTime);
    }
    public void SetReward_FinishTime(long remainTime)
    {
        this._reward_finish_time = DateTime.Now.AddSeconds(remainTime);
    }

    public void SetSeason_FinishTime(long remainTime)
    {
        this._season_finish_time = DateTime.Now.AddSeconds(remainTime);
    }

    public void SetSeason_StartTime(long remainTime)
    {
        this._season_start_time = DateTime.Now.AddSeconds(remainTime);
    }

    public void SetGuildBattleRankChange(bool change)
    {
        this._setGuildBattleRankChange = change;
    }

    /// <summary>
    /// Only sends the season state request; this class stores the result when
    /// SetGuildBattleSeasonState is called.
    /// </summary>
    public void GetGuildSeasonStateReq()
    {
        fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildBattle.GuildBattleSeasonStateReq();
    }

    public void GetGuildBattleStateReq()
    {
        fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildBattle.GuildBattleMatchStateReq();
    }
    #endregion

    #region DetailUserInfo
    /// <summary>
    /// Clears the user picked for the detail view.
    /// </summary>
    public void ReSetDetailUserInfo()
    {
        _showDetailBattleUser = null;
    }

    /// <summary>
    /// Looks up the battle user, refreshes their deck from the enemy deck info and records them for
    /// the detail view; an unknown player clears the selection.
    /// </summary>
    public void SetShowDetailUserInfo(ulong playerno, bool isPlayingBattle, fcGuildBattleEnemyDeck enemy_deckInfo)
    {
        fcGuildBattle_BattleUserInfo userInfo = this._battleUserAll.Find(x => x.p_Player_no == playerno);

        if (userInfo != null)
        {
            userInfo.UpdateHeroDeck(enemy_deckInfo._enemy_Info);
            _showDetailBattleUser = userInfo;
        }
        else
        {
            _showDetailBattleUser = null;
        }

        // Passes the user's deck and rank to fcBattleManager as an arena enemy. This needs
        // _targetguildMatchInfo from SetGuildMatchInfo, and the guild name and nickname copies
        // need the fixed arrays in ArenaEnemyRankInfo to be at least as long as the strings, or
        // String.CopyTo throws.
        if (_showDetailBattleUser != null)
        {
            fcSingleton<fcBattleManager>.Instance.SetArenaEnemyDeck((uint)_showDetailBattleUser.p_Current_rank, _showDetailBattleUser.p_Deck_info);
            ArenaEnemyRankInfo info = new ArenaEnemyRankInfo();
            this._targetguildMatchInfo.p_Guild_name.CopyTo(0, info._guild_name, 0, this._targetguildMatchInfo.p_Guild_name.Length);
            _showDetailBattleUser.p_UserName.CopyTo(0, info._nick_name, 0, _showDetailBattleUser.p_UserName.Length);
            info._enemy_player_no = _showDetailBattleUser.p_Player_no;
            info._ranking = (uint)_showDetailBattleUser.p_Current_rank;

            fcSingleton<fcBattleManager>.Instance.SetArenaEnemyRankInfo(info);
        }
    }

    #endregion

    #region Update Data
    /// <summary>
    /// Keeps the prior state so transitions can be checked: after a reset, one call with
    /// Battle_Progress leaves previous MatchAble and current Battle_Progress.
    /// </summary>
    public void SetGuildBattleState(int state)
    {
        this._prev_guildBattleState = this._current_guildBattleState;
        this._current_guildBattleState = (fcE_GuildBattle_MatchState)state;
    }

    public void SetGuildBattleSeasonState(int state)
    {
        this._current_guildBattle_SeasonState = (fcE_GuildBattle_SesonState)state;
    }

    /// <summary>
    /// True only for a step from MatchAble or Matching straight to Battle_Progress; a repeat call
    /// with Battle_Progress makes the previous state Battle_Progress and the check false.
    /// </summary>
    public bool IsChangeBattleStateToBatteProgress()
    {
        return (this._prev_guildBattleState == fcE_GuildBattle_MatchState.MatchAble ||
            this._prev_guildBattleState == fcE_GuildBattle_MatchState.Matching) && (this._current_guildBattleState == fcE_GuildBattle_MatchState.Battle_Progress);
    }

    /// <summary>
    /// The ack may describe either side of the match. Whichever side's guild_no matches yours
    /// becomes "my" side, and the other side's name, points and world become the target's.
    /// _player_guild must not be null.
    /// </summary>
    public void SetGuildMatchInfo(fcPacket_GetGuildBattleEnemyListAck ack)
    {
        string myMatchGuildName = string.Empty;
        long myMatchGuildPoint = 0;
        string targetMatchGuildName = string.Empty;
        long targetMatchGuildPoint = 0;
        // Guild number decides the side: the primary side's name comes from the loaded guild
        // rather than the packet, and the other names are converted from packet fields.
        bool isMyGuildPrimary = ack._guild_no == this._player_guild.p_GuildNo;

        if (isMyGuildPrimary)
        {
            myMatchGuildName = this._player_guild.p_Name;
            myMatchGuildPoint = ack._guild_Battle_point;
            targetMatchGuildName = fcNetManager.ConvertString(ack._target_guild_name);
            targetMatchGuildPoint = ack._target_guild_Battle_point;
        }
        else
        {
            targetMatchGuildName = fcNetManager.ConvertString(ack._guild_name);
            targetMatchGuildPoint = ack._guild_Battle_point;
            myMatchGuildName = fcNetManager.ConvertString(ack._target_guild_name);
            myMatchGuildPoint = ack._target_guild_Battle_point;
        }

        // World numbers and win/loss counts swap the same way: the primary side takes _world_no,
        // _win_count and _lose_count, the other side the _target_world_no and _enemy_ counts.
        this._myguildMatchInfo = new fcGuildBattle_MatchGuildInfo(myMatchGuildName, myMatchGuildPoint, isMyGuildPrimary ? ack._world_no : ack._target_world_no);
        this._myguildMatchInfo.UpdateBattleWinRate(isMyGuildPrimary ? ack._win_count : ack._enemy_win_count, isMyGuildPrimary ? ack._lose_count : ack._enemy_lose_count);

        this._targetguildMatchInfo = new fcGuildBattle_MatchGuildInfo(targetMatchGuildName,targetMatchGuildPoint,isMyGuildPrimary ? ack._target_world_no : ack._world_no);
        this._targetguildMatchInfo.UpdateBattleWinRate(isMyGuildPrimary ? ack._enemy_win_count : ack._win_count, isMyGuildPrimary ? ack._enemy_lose_count : ack._lose_count);
    }

    /// <summary>
    /// Rebuilds the battle user list from twenty slots, skipping player number 0; the array must
    /// hold at least 20 elements. The local player's entry is then resolved.
    /// </summary>
    public void SetGuildBattleUserInfo(fcGuildBattleEnemyInfo[] userInfos, int mybattleCount)
    {
        this._battleUserAll.Clear();

        this._myBattleUserInfo = null;

        for (int i = 0; i < 20; ++i)
        {
            if(userInfos[i]._player_no == 0)
                continue;

            fcGuildBattle_BattleUserInfo info = new fcGuildBattle_BattleUserInfo(userInfos[i]);

            this._battleUserAll.Add(info);
        }

        _SetGuildBattleMyUserInfo(mybattleCount);
    }
    #region GuildBattle_MyInfo

    /// <summary>
    /// Uses the local player's entry if present; otherwise it builds a placeholder carrying only
    /// the battle count, so _myBattleUserInfo is not null afterwards.
    /// </summary>
    private void _SetGuildBattleMyUserInfo(int battleCount)
    {
        this._myBattleUserInfo = this._battleUserAll.Find(x => x.p_Player_no == fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.player_no);

        if (this._myBattleUserInfo == null)
        {
            this._myBattleUserInfo = new fcGuildBattle_BattleUserInfo();
            this._myBattleUserInfo.SetMyUserInfo(battleCount);
        }
    }
    #endregion

    /// <summary>
    /// Reads fifty slots, skipping null entries and player number 0; the array must hold at least
    /// 50 elements.
    /// </summary>
    public void SetGuildBattleMemberList(fcGuildBattleMember[] members)
    {
        _guildBattle_memberInfos.Clear();
        for(int i = 0; i < 50; ++i)
        {
            if (members[i] == null || members[i]._player_no == 0)
                continue;

            this._guildBattle_memberInfos.Add(new fcGuildBattle_MemberInfo(members[i]));
        }
    }

    public void SetGuildBattleReward(bool getReward)
    {
        this._getGuildBattleReward = getReward;
    }

    public void SetGuildBattle_SeasonReward(bool getSeasonReward)
    {
        this._getGuildBattle_SeasonReward = getSeasonReward;
    }

    public void SetGuildBattle_MySeasonRank(int rank)
    {
        this._guildBattle_seasonRank = rank;
    }

    /// <summary>
    /// Unlike the fixed-size loops above, this walks the whole array; entries with guild number 0
    /// are skipped.
    /// </summary>
    public void SetGuildBattleRankBoard(fcGuildBattleRankBoard[] rankInfos)
    {
        _guildBattle_resultSeasonInfos.Clear();
        for (int i = 0; i < rankInfos.Length; ++i)
        {
            if(rankInfos[i]._guild_no == 0)
                continue;

            fcGuildBattle_ResultSeasonRankInfo info = new fcGuildBattle_ResultSeasonRankInfo(rankInfos[i]);
            _guildBattle_resultSeasonInfos.Add(info);
        }
    }

    public void SetGuildBattleScore(long score)
    {
        this._guildBattle_Score = score;
    }

    /// <summary>
    /// Stores the counts for the fallback text and, when match info exists, pushes them into it,
    /// which p_GuildBattleWinRateString then uses instead.
    /// </summary>
    public void SetWinRate(int win, int lose)
    {
        this._winCount = win;
        this._loseCount = lose;
        if (this._myguildMatchInfo != null)
            this._myguildMatchInfo.UpdateBattleWinRate(_winCount, _loseCount);
    }
    #endregion
    #endregion
}

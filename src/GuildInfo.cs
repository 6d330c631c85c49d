/*
 * Turns server guild packets into view models for the UI. fcRecommendGuildInfo holds the fields
 * shown for a guild in recommendation or point-rank lists. fcGuildInfo extends it with experience,
 * notice, a formatted activity log and notorious boss totals. fcGuildMemberInfo wraps either a
 * member or a join applicant. Each Update copies packet fields, converts packet strings through
 * fcNetManager.ConvertString, then looks up the GuildLevelUp row for the guild level to fill the
 * member cap and, in fcGuildInfo, the experience bounds; if no row exists it returns early and
 * those values keep what they held before.
 */
using System.Collections.Generic;
using System;

public class fcRecommendGuildInfo
{
	/// <summary>
	/// Upper bound on lines kept in fcGuildInfo's log queue; UpdateLog drops the oldest lines past
	/// it.
	/// </summary>
	public const int GUILD_LOG_MAX                  = 20;

	/// <summary>
	/// Level-up table row for _level, fetched again on every Update; null when the table has no row
	/// for that level.
	/// </summary>
	protected fcDataInfoGuild _guildData;

	protected long					_guildNo;
	protected string				_name = string.Empty;
	protected int					_level;
	protected int					_rank;

	protected int					_member_count;
	/// <summary>
	/// Taken from the table row, not the packet, so on a fresh object it stays 0 if the lookup
	/// fails.
	/// </summary>
	protected int					_member_count_Max;

	protected GUILD_JOIN_OPTION		_guild_option;
	protected string				_guild_introduce = string.Empty;
	protected int					_limit_level;

	/// <summary>
	/// Set only by the bool constructor; neither Update overload touches it.
	/// </summary>
	protected bool					_isRequest_join_guild;

	public fcRecommendGuildInfo() { }
	public fcRecommendGuildInfo(bool requestGuild)
	{
		_isRequest_join_guild = requestGuild;
	}

	public fcRecommendGuildInfo(RecommendGuildInfo ackInfo)
	{
		Update(ackInfo);
	}

	public fcRecommendGuildInfo(GuildPointRankInfo ackInfo, int rank)
	{
		Update(ackInfo, rank);
	}

	public long p_GuildNo							{ get { return _guildNo; } }
	public string p_Name							{ get { return _name; } }
	public int p_Level								{ get { return _level; } }
	public int p_Rank								{ get { return _rank; } }
	public string p_RankText
	{
		get
		{
			// Rank 0 shows the localized "none" text instead of a number.
			if(_rank == 0)
			{
				return fcGameText.Instance.GetText("UI_Guild_Rank_None");
			} // if

			return fcUIUtil.ConvertNumberToString(_rank);
		} // get
	} // ~RankText

	/// <summary>
	/// Uses &gt;=, so a count at or above the cap counts as full; for example 30/30 is full.
	/// </summary>
	public bool p_IsFull							{ get { return _member_count >= _member_count_Max; } }
	public string p_Member_count_string				{ get { return _member_count.ToString() + "/" + _member_count_Max.ToString(); } }
	/// <summary>
	/// Fill fraction for a bar, for example 15 of 30 gives 0.5.
	/// </summary>
	public float p_Member_count_CalValue			{ get { return ((float)_member_count / (float)_member_count_Max); } }
	public string p_Guild_introduce					{ get { return _guild_introduce; } }
	public int p_limit_level						{ get { return _limit_level; } }
	public GUILD_JOIN_OPTION p_Guild_option			{ get { return _guild_option; } }
	public bool p_IsRequest_join_guild				{ get { return _isRequest_join_guild; } }

	/// <summary>
	/// Rank comes from the packet here, unlike the point-rank overload below.
	/// </summary>
	public void Update(RecommendGuildInfo ackInfo)
	{
		_guildNo = ackInfo._guild_no;
		_level = ackInfo._guild_level;
		
		_limit_level = ackInfo._guild_join_limit_level;

		_member_count = ackInfo._guild_member_cnt;
		_rank = ackInfo._guild_rank;

		_name = fcNetManager.ConvertString(ackInfo._guild_name);
		_guild_option = (GUILD_JOIN_OPTION)ackInfo._guild_join_option;
		_guild_introduce = fcNetManager.ConvertString(ackInfo._guild_introduce);

		_guildData = fcDataManager.Instance.GetDataInfo<fcDataInfoGuild>(_level, fcE_DATAINFO_TYPE.GuildLevelUp);
		if(_guildData == null) { return; }

		_member_count_Max = _guildData._max_member;
	}

	/// <summary>
	/// Same copy and table lookup as the other overload, but rank is taken from the argument rather
	/// than the packet.
	/// </summary>
	public void Update(GuildPointRankInfo ackInfo, int rank)
	{
		_guildNo = ackInfo._guild_no;
		_level = ackInfo._guild_level;

		_limit_level = ackInfo._guild_join_limit_level;
		_member_count = ackInfo._guild_member_cnt;
		_rank = rank;

		_name = fcNetManager.ConvertString(ackInfo._guild_name);
		_guild_option = (GUILD_JOIN_OPTION)ackInfo._guild_join_option;
		_guild_introduce = fcNetManager.ConvertString(ackInfo._guild_introduce);

		_guildData = fcDataManager.Instance.GetDataInfo<fcDataInfoGuild>(_level, fcE_DATAINFO_TYPE.GuildLevelUp);
		if(_guildData == null) { return; }

		_member_count_Max = _guildData._max_member;
	}
} // end fcRecommendGuildInfo

/// <summary>
/// Detailed data for one guild, adding experience progress, notice, master name, log lines and
/// notorious boss sums to the list fields.
/// </summary>
public class fcGuildInfo : fcRecommendGuildInfo
{
	protected long					_exp;
	/// <summary>
	/// Starts at 1 so p_Exp_desc divides by 1 until a table row supplies the real bound.
	/// </summary>
	protected float					_expMax = 1f;

	string							_guild_mastername = string.Empty;
	string							_guild_notice = string.Empty;
	/// <summary>
	/// Formatted log lines in the order UpdateLog read them, oldest first.
	/// </summary>
	Queue<string>					_guild_log = new Queue<string>(fcRecommendGuildInfo.GUILD_LOG_MAX);

	long							_guild_notorious_damage = 0;
	long							_guild_notorious_reward = 0;

	public fcGuildInfo() { }
	public fcGuildInfo(GuildInfo ackInfo, GuildLogInfo[] ackLog)
	{
		Update(ackInfo);
		UpdateLog(ackLog);
	}

	public long p_Exp								{ get { return _exp; } }
	/// <summary>
	/// Progress fraction; after Update on a level above 1 both values are relative to the current
	/// level, for example 500 / 1000 = 0.5.
	/// </summary>
	public float p_Exp_desc							{ get { return (float)_exp / _expMax; } }
	public string p_Guild_notice					{ get { return _guild_notice; } }

	public Queue<string> p_Guild_log				{ get { return _guild_log; } }

	public long p_Guild_notorious_damage			{ get { return _guild_notorious_damage; } }
	public long p_Guild_notorious_reward			{ get { return _guild_notorious_reward; } }

	/// <summary>
	/// Overwrites both totals rather than adding to them.
	/// </summary>
	public void UpdateNotoriousBossInfoValueSum(long sumDamage, long sumReward)
	{
		_guild_notorious_damage = sumDamage;
		_guild_notorious_reward = sumReward;
	}

	/// <summary>
	/// Reads the full guild packet, including exp, notice, master name and boss totals; rank is not
	/// set here.
	/// </summary>
	public void Update(GuildInfo ackInfo)
	{
		_guildNo = ackInfo._guild_no;
		_level = ackInfo._guild_level;
		_exp = ackInfo._guild_exp;
		
		_limit_level = ackInfo._guild_join_limit_level;

		_member_count = ackInfo._guild_member_cnt;

		_guild_notice = fcNetManager.ConvertString(ackInfo._guild_notice);
		_guild_introduce = fcNetManager.ConvertString(ackInfo._guild_introduce);
		_name = fcNetManager.ConvertString(ackInfo._guild_name);
		_guild_mastername = fcNetManager.ConvertString(ackInfo._guild_master_name);

		_guild_option = (GUILD_JOIN_OPTION)ackInfo._guild_join_option;

		_guild_notorious_damage = ackInfo._guild_notorious_damage;
		_guild_notorious_reward = ackInfo._guild_notorious_reward;

		_guildData = fcDataManager.Instance.GetDataInfo<fcDataInfoGuild>(this._level, fcE_DATAINFO_TYPE.GuildLevelUp);
		// With no row, _exp keeps the raw total and _expMax keeps its earlier value.
		if(this._guildData == null) { return; }

		// For level 1 the accumulated exp is used as the divisor as is; higher levels replace it
		// below.
		this._expMax = this._guildData._acc_exp;

		this._member_count_Max = this._guildData._max_member;

		// Exp is converted to progress within the current level: total exp minus the previous
		// level's accumulated exp. For example, 1500 total with 1000 needed for the previous level
		// stores 500, and the divisor _expMax becomes this level's accumulated exp minus the previous level's.
		if(this._level > 1)
		{
			fcDataInfoGuild lvData = fcDataManager.Instance.GetDataInfo<fcDataInfoGuild>(this._level - 1, fcE_DATAINFO_TYPE.GuildLevelUp);
			if (lvData != null)
			{
				this._exp = this._exp - lvData._acc_exp;
				this._expMax = this._guildData._acc_exp - lvData._acc_exp;
			}
		}
	} // ~Update()

	/// <summary>
	/// Rebuilds the log from the full array: each entry becomes a localized line with its
	/// placeholder filled from _param, battle match lines are copied into the guild chat log, and
	/// the queue is trimmed to GUILD_LOG_MAX.
	/// </summary>
	public void UpdateLog(GuildLogInfo[] ackLog)
	{
		// Both the queue and the chat guild log are cleared first, so rebuilding from the full
		// list does not leave duplicate chat entries.
		this._guild_log.Clear();

		fcChatManager2.Instance.ClearChatGuildLog();

		for (int i = 0; i < ackLog.Length; ++i)
		{
			GuildLogInfo info = ackLog[i];

			// Entries that are null or whose _param converts to an empty string are skipped
			// entirely, including types that never use _param.
			if (null == info || "" == fcNetManager.ConvertString(info._param))
				continue;

			string strText = string.Empty;

			// A log type with no case here leaves strText empty and still enqueues that empty
			// line.
			switch ((GUILD_LOG_TYPE)info._guild_log_type)
			{
			case GUILD_LOG_TYPE.GLT_JOIN:
				{
					strText = fcGameText.Instance.GetText("UI_Guild_Log_Join");
					strText = strText.Replace("{Name}", fcNetManager.ConvertString(info._param));
				} break;

			case GUILD_LOG_TYPE.GLT_LEAVE:
				{
					strText = fcGameText.Instance.GetText("UI_Guild_Log_Leave");
					strText = strText.Replace("{Name}", fcNetManager.ConvertString(info._param));
				} break;

			case GUILD_LOG_TYPE.GLT_SECEDE:
				{
					strText = fcGameText.Instance.GetText("UI_Guild_Log_Leave_Secede");
					strText = strText.Replace("{Name}", fcNetManager.ConvertString(info._param));
				} break;

			case GUILD_LOG_TYPE.GLT_GUILD_LEVEL_UP:
				{
					strText = fcGameText.Instance.GetText("UI_Guild_Log_Guild_LevelUp");
					strText = strText.Replace("{Value}", fcNetManager.ConvertString(info._param));
				} break;

			case GUILD_LOG_TYPE.GLT_CHANGE_NOTICE:
				{
					strText = fcGameText.Instance.GetText("UI_Guild_Log_Change_Notice");
				} break;

			case GUILD_LOG_TYPE.GLT_MANDATE:
				{
					strText = fcGameText.Instance.GetText("UI_Guild_Log_Mandate");
					strText = strText.Replace("{Name}", fcNetManager.ConvertString(info._param));
				} break;

			case GUILD_LOG_TYPE.GLT_CREATE_NOTORIOUS:
				{
					strText = fcGameText.Instance.GetText("UI_Guild_Log_Create_Notorious");

					// The param carries the boss key as digits, resolved as boss row, then monster
					// row, then name; if any step fails the {Name} placeholder stays in the text.
					int notoriousKey = 0;
					if (int.TryParse(fcNetManager.ConvertString(info._param), out notoriousKey))
					{
						fcDataInfoNotoriousBossData notoriousBoss = fcDataManager.Instance.GetDataInfo<fcDataInfoNotoriousBossData>(notoriousKey, fcE_DATAINFO_TYPE.NotoriousBossData);
						if (notoriousBoss != null)
						{
							fcDataInfoMonster monserInfo = fcDataManager.Instance.GetDataInfo<fcDataInfoMonster>(notoriousBoss._monster_key, fcE_DATAINFO_TYPE.Monster);
							if (monserInfo != null)
							{
								strText = strText.Replace("{Name}", monserInfo._name);
							}
						}
					}
				} break;

			case GUILD_LOG_TYPE.GLT_DELETE_NOTORIOUS:
				{
					// Same key-to-name lookup as the create case.
					strText = fcGameText.Instance.GetText("UI_Guild_Log_Delete_Notorious");

					int notoriousKey = 0;
					if (int.TryParse(fcNetManager.ConvertString(info._param), out notoriousKey))
					{
						fcDataInfoNotoriousBossData notoriousBoss = fcDataManager.Instance.GetDataInfo<fcDataInfoNotoriousBossData>(notoriousKey, fcE_DATAINFO_TYPE.NotoriousBossData);
						if (notoriousBoss != null)
						{
							fcDataInfoMonster monserInfo = fcDataManager.Instance.GetDataInfo<fcDataInfoMonster>(notoriousBoss._monster_key, fcE_DATAINFO_TYPE.Monster);
							if (monserInfo != null)
							{
								strText = strText.Replace("{Name}", monserInfo._name);
							}
						}
					}
				} break;

			case GUILD_LOG_TYPE.GLT_GUILD_BATTLE_MATCH_START:
				{
					strText = fcGameText.Instance.GetText("UI_Guild_Log_GB_Match_Start");

					strText = strText.Replace("{TargetName}", fcNetManager.ConvertString(info._param));
				} break;

			case GUILD_LOG_TYPE.GLT_GUILD_BATTLE_MATCH_FINISH:
				{
					// A value of 1 selects the win text; any other value selects the lose text.
					if (info._param_int1 == 1)      // win!
					{
						strText = fcGameText.Instance.GetText("UI_Guild_Log_GB_Match_Finish_Win");

						strText = strText.Replace("{TargetName}", fcNetManager.ConvertString(info._param));
					}
					else
					{
						strText = fcGameText.Instance.GetText("UI_Guild_Log_GB_Match_Finish_Lose");

						strText = strText.Replace("{TargetName}", fcNetManager.ConvertString(info._param));
					}
				} break;
			} // switch

			_guild_log.Enqueue(strText);

			// Runs for each entry before trimming, so chat can receive battle lines that the queue
			// later drops.
			_AddGuildLogToChat(strText, (GUILD_LOG_TYPE)info._guild_log_type);
		} // for i
		// Keeps the last GUILD_LOG_MAX lines in array order; for example 25 entries dequeue the 5
		// oldest, leaving entries 6 to 25.
		if(_guild_log.Count > GUILD_LOG_MAX)
		{
			int iLen = _guild_log.Count - GUILD_LOG_MAX;

			for(int i = 0; i < iLen; ++i)
			{
				this._guild_log.Dequeue();
			}
		} // if
	} // ~UpdateLog()

	void _AddGuildLogToChat(string message, GUILD_LOG_TYPE logtype)
	{
		// Only battle match start and finish lines reach the chat log.
		if(logtype == GUILD_LOG_TYPE.GLT_GUILD_BATTLE_MATCH_START || logtype == GUILD_LOG_TYPE.GLT_GUILD_BATTLE_MATCH_FINISH)
		{
			fcChatManager2.Instance.AddChatGuildLog(message);
		}
	}

	#region Local Update
	/// <summary>
	/// The methods in this region overwrite one field each, with no string conversion and no table
	/// lookup.
	/// </summary>
	public void Update(GUILD_JOIN_OPTION updateOption)
	{
		_guild_option = updateOption;
	}

	public void UpdateNotice(string notice)
	{
		_guild_notice = notice;
	}

	public void UpdateIntro(string intro)
	{
		_guild_introduce = intro;
	}

	public void UpdateLimitLevel(int level)
	{
		_limit_level = level;
	}

	public void UpdateGuildName(string changeName)
	{
		_name = changeName;
	}
	#endregion
} // end fcGuildInfo

/// <summary>
/// A guild member or join applicant row; applicants are marked by the request flag and have fewer
/// fields filled.
/// </summary>
public class fcGuildMemberInfo
{
	ulong			_player_no = 0;
	string			_player_name = string.Empty;

	int				_level = 0;
	int				_point = 0;

	GUILD_MEMBER_GRADE _guild_member_grade	= GUILD_MEMBER_GRADE.GMG_MEMBER;

	/// <summary>
	/// Zero means online, as p_isOnline reads it.
	/// </summary>
	long			_logout_time_sec = 0;

	bool			_joinRequestUser = false;

	string			_time_desc = string.Empty;

	//Notorious Boss
	long			_notorious_damage = 0;

	public fcGuildMemberInfo() { }
	/// <summary>
	/// Applicant packets fill only name, level and number; points, grade and logout time keep their
	/// defaults, so p_isOnline is true for applicants.
	/// </summary>
	public fcGuildMemberInfo(GuildJoinRequestMember info)
	{
		_player_name = fcNetManager.ConvertString(info._player_name);
		_level = info._player_level;
		_player_no = info._player_no;

		_joinRequestUser = true;
	}

	public fcGuildMemberInfo(GuildMemberInfo info)
	{
		_player_name = fcNetManager.ConvertString(info._player_name);
		// The packet number is cast to ulong to match _player_no.
		_player_no = (ulong)info._player_no;
		_level = info._player_level;
		_point = info._guild_point;
		_guild_member_grade = (GUILD_MEMBER_GRADE)info._guild_member_grade;
		_logout_time_sec = info._logout_time_sec;

		_notorious_damage = info._notorious_damage;
	}

	public ulong p_Player_no							{ get { return _player_no; } }
	public string p_player_name							{ get { return _player_name; } }
	public bool p_isOnline								{ get { return (0 == _logout_time_sec); } }

	public string p_Time_desc
	{
		get
		{
			// Online
			if (p_isOnline == true)
			{ return fcGameText.Instance.GetText("UI_Guild_Member_Contacting"); }

			string lastDateText = fcGameText.Instance.GetText("UI_Guild_Member_Last_LogOut");

			// The stored seconds are turned into a duration for fcUIUtil and placed in {Time}; for
			// example 3600 becomes a one-hour span.
			return lastDateText.Replace("{Time}", fcUIUtil.GetTimeSpanText(TimeSpan.FromSeconds(_logout_time_sec)));
		} // get
	} // ~p_Time_desc

	public int p_Level									{ get { return _level; } }
	public int p_Point									{ get { return _point; } }
	public GUILD_MEMBER_GRADE p_Guild_member_grade		{ get { return _guild_member_grade; } }
	public bool p_isMaster								{ get { return GUILD_MEMBER_GRADE.GMG_MASTER == _guild_member_grade; } }
	public bool p_isRequestUser							{ get { return _joinRequestUser; } }

	public long p_notorious_damage						{ get { return _notorious_damage; } }

	/// <summary>
	/// Changes the grade locally only; p_isMaster follows the new value.
	/// </summary>
	public void ChangeGrade( GUILD_MEMBER_GRADE grade)
	{
		_guild_member_grade = grade;
	}
}

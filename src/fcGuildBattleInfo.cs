/// <summary>
/// Holds display data for guild battles: a guild summary, member rows, matched opponent guilds,
/// opponent players and season rank board entries. Most of these classes copy a network record in
/// their constructor, converting name fields with fcNetManager.ConvertString, and then expose
/// read-only properties. Only a few values change afterwards, through the Update and Set methods.
/// Both win-rate strings fill the localized "UI_GuildBattle_WinRate1" template by replacing
/// {WinValue} and {LoseValue} with the stored counts.
/// </summary>
public class fcGuildBattle_GuildInfo
{
    public string p_GuildName { get { return _guildName; } }
    public int p_GuildRank { get { return _guildRank; } }
    public float p_WinRate { get { return _winRate; } }
    public int p_WinCount { get { return _winCount; } }
    public int p_EnterWarCount { get { return _enterWarCount; } }
    string _guildName = string.Empty;
    int _guildRank;
    float _winRate;
    int _winCount;
    int _enterWarCount;
}

public class fcGuildBattle_MemberInfo
{
    /// <summary>
    /// Copies only the player number, converted name and deck points; the win rate, win count and
    /// entered-war count keep their default of zero.
    /// </summary>
    public fcGuildBattle_MemberInfo( fcGuildBattleMember memeberinfo )
    {
        _player_no = memeberinfo._player_no;
        _memberName = fcNetManager.ConvertString( memeberinfo._player_name );
        _deckScore = memeberinfo._deck_point;
    }

    public ulong p_Player_no { get { return _player_no; } }
    public string p_MemberName { get { return _memberName; } }
    public float p_WinRate { get { return _winRate; } }
    public int p_WinCount { get { return _winCount; } }
    public int p_EnterWarCount { get { return _enterWarCount; } }
    public int p_DeckScore { get { return _deckScore; } }

    ulong _player_no;
    string _memberName = string.Empty;
    float _winRate;
    int _winCount;
    int _enterWarCount;
    int _deckScore;
}

public class fcGuildBattle_MatchGuildInfo
{
    public fcGuildBattle_MatchGuildInfo( string name, long battlePoint, int worldNo )
    {
        _guild_name = name;
        _guild_battlePoint = battlePoint;
        _world_no = worldNo;
    }

    public string p_Guild_name { get { return _guild_name; } }
    public long p_Guild_battlePoint { get { return _guild_battlePoint; } }
    public int p_World_no { get { return _world_no; } }

    /// <summary>
    /// Rebuilds the text on each read. With 3 wins and 2 losses, every {WinValue} in the template
    /// becomes "3" and every {LoseValue} becomes "2".
    /// </summary>
    public string p_WinRateString
    {
        get
        {
            string temp =  fcSingleton<fcGameText>.Instance.GetText( "UI_GuildBattle_WinRate1" );
            temp = temp.Replace( "{WinValue}", _winCount.ToString() );
            temp = temp.Replace( "{LoseValue}", _loseCount.ToString() );
            return temp;
        }
    }

    /// <summary>
    /// The int argument widens into the long field, so values above int range can come from the
    /// constructor but not from this method.
    /// </summary>
    public void UpdateBattlePoint( int battlePoint )
    {
        _guild_battlePoint = battlePoint;
    }
    public void UpdateBattleWinRate( int win, int lose )
    {
        _winCount = win;
        _loseCount = lose;
    }
    string _guild_name = string.Empty;
    long _guild_battlePoint;
    int _winCount;
    int _loseCount;
    int _world_no;
}

public class fcGuildBattle_BattleUserInfo
{


    public fcGuildBattle_BattleUserInfo() 
    {
        
    }

    /// <summary>
    /// Copies the enemy record and then looks up the score that belongs to the copied rank.
    /// </summary>
    public fcGuildBattle_BattleUserInfo( fcGuildBattleEnemyInfo userinfo )
    {
        _player_no = userinfo._player_no;
        _userName = fcNetManager.ConvertString( userinfo._name );
        _current_rank = (int)userinfo._rank_no;
        _battleCount = userinfo._battle_count;
        _guild_no = userinfo._guild_no;
        _is_playing_battle = userinfo._is_playing_battle;
        _deckScore = userinfo._deck_point;
        // Defaults to 0, so a rank with no matching entry in p_LstGuildBattle_ScoreInfo scores
        // zero.
        _current_rank_Score = 0;
        // Find returns the first entry whose Rank equals the player's current rank, or null when
        // none does.
        fcOtherData.fcGuildBattle_ScoreInfo score_info = fcSingleton<fcDataManager>.Instance._other_data.p_LstGuildBattle_ScoreInfo.Find(x => x.Rank == _current_rank);
        if (score_info != null)
        {
            _current_rank_Score = score_info.Score;
        }
        _winCount = userinfo._player_win_count;
        _loseCount = userinfo._player_lose_count;
    }


    public ulong p_Player_no { get { return _player_no; } }
    public string p_UserName { get { return _userName; } }
    public int p_DeckScore { get { return _deckScore; } }
    public HeroInfo[] p_Deck_info { get { return _Deck_info; } }

    public int p_Current_rank { get { return _current_rank; } }
    public int p_Current_rankScore { get { return _current_rank_Score; } }

    public long p_Guild_no { get { return _guild_no; } }

    public bool p_Is_playing_battle { get { return _is_playing_battle; } }

    /// <summary>
    /// Holds whatever was passed as the battle count: the enemy record's _battle_count, or the
    /// argument to SetMyUserInfo.
    /// </summary>
    public int p_RemainBattleCount { get { return _battleCount; } }

    public string p_WinRateString
    {
        get
        {
            string temp = fcSingleton<fcGameText>.Instance.GetText( "UI_GuildBattle_WinRate1" );
            temp = temp.Replace( "{WinValue}", _winCount.ToString() );
            temp = temp.Replace( "{LoseValue}", _loseCount.ToString() );
            return temp;
        }
    }

    /// <summary>
    /// Fills the identity fields from the local player's basic info instead of a network record;
    /// the rank, deck score and win/loss counts stay unchanged.
    /// </summary>
    public void SetMyUserInfo( int battleCount )
    {
        _player_no = fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.player_no;
        _userName = fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.name;
        _battleCount = battleCount;
        _guild_no = fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.guild_no;
    }

    /// <summary>
    /// Copies slot by slot into the fixed ten-slot deck, so heroInfo needs at least ten elements or
    /// indexing throws. A null source slot leaves the existing slot as it is, so earlier heroes
    /// stay. A HeroInfo is created only the first time a slot is filled; after that, the existing
    /// object is overwritten through Copy.
    /// </summary>
    public void UpdateHeroDeck( HeroInfo[] heroInfo )
    {
        for ( int i = 0; i < 10; ++i)
        { 
            if ( heroInfo[i] != null )
            {
                if ( _Deck_info[i] == null )
                {
                    _Deck_info[i] = new HeroInfo();
                }
                _Deck_info[i].Copy( heroInfo[i] );
                
            }
        }
    }

    ulong _player_no;
    string _userName = string.Empty;
    int _current_rank;
    int _battleCount;
    bool _is_playing_battle;
    int _current_rank_Score;
    long _guild_no;
    int _deckScore;

    /// <summary>
    /// Allocated with ten null slots, which UpdateHeroDeck fills in as needed.
    /// </summary>
    HeroInfo[] _Deck_info = new HeroInfo[10];

    int _winCount;
    int _loseCount;
}


public class fcGuildBattle_ResultSeasonRankInfo
{
    /// <summary>
    /// Stores the guild battle point as the score shown on the season rank board.
    /// </summary>
    public fcGuildBattle_ResultSeasonRankInfo( fcGuildBattleRankBoard info )
    {
        _guild_no = info._guild_no;
        _guildName = fcNetManager.ConvertString( info._guild_name );
        _score = info._guild_battle_point;
        _rank = info._guild_rank;
        _guildLevel = info._guild_level;
    }
    public int p_Rank { get { return _rank; } }
    public long p_Guild_no { get { return _guild_no; } }
    public string p_GuildName { get { return _guildName; } }
    public int p_GuildLevel { get { return _guildLevel; } }
    public long p_Score { get { return _score; } }
    long _guild_no;
    string _guildName = string.Empty;
    int _guildLevel;
    long _score;
    int _rank;
}

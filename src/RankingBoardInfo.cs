/*
 * Models rows of several ranking boards. RankingBoardInfoBase serializes rank, player number,
 * level, name and guild name and offers virtual score and text accessors that return neutral
 * values; each subclass either keeps that layout or inserts its own score right after the rank,
 * and precomputes display text in Deserialize and Copy so the accessors only return stored
 * strings.
 */
using UnityEngine;

public class RankingBoardInfoBase : fcSerializedObject
{
    public int _rank = 0;
    public ulong _player_no = 0;
    public byte _player_level = 0;
    public char[] _player_name = new char[21];
    public char[] _guild_name = new char[25];

    public RankingBoardInfoBase() { }
    public RankingBoardInfoBase( RankingBoardInfoBase original )
    {
        Copy( original );
    }

    virtual public void Serialize( ref fcByteStream stream )
    {
        Serialize( ref stream, _rank );
        Serialize( ref stream, _player_no );
        Serialize( ref stream, _player_level );
        Serialize( ref stream, _player_name );
        Serialize( ref stream, _guild_name );
    }

    virtual public void Deserialize( ref fcByteStream stream )
    {
        Deserialize( ref stream, ref _rank );
        Deserialize( ref stream, ref _player_no );
        Deserialize( ref stream, ref _player_level );
        Deserialize( ref stream, ref _player_name );
        Deserialize( ref stream, ref _guild_name );
    }

    public void Copy( RankingBoardInfoBase original )
    {
        _rank = original._rank;
        _player_no = original._player_no;
        _player_level = original._player_level;
        // Clones the name buffers so the copy owns its own arrays and edits to one row leave the
        // other untouched.
        _player_name = ( char[] )original._player_name.Clone();
        _guild_name = ( char[] )original._guild_name.Clone();
    }

    /// <summary>
    /// Neutral defaults: subclasses without a score return 0 and empty text, and no subclass here
    /// overrides GetWorldName.
    /// </summary>
    virtual public float GetScore() { return 0f; }
    virtual public string GetScoreConvertString() { return string.Empty; }
    virtual public string GetWorldName() { return string.Empty; }
};

public class OutpostRankingBoardInfo : RankingBoardInfoBase
{
    public float _score = 0f;
    /// <summary>
    /// Display form of _score, rebuilt whenever the score is read or copied rather than on each
    /// GetScoreConvertString call.
    /// </summary>
    public string _score_calc = string.Empty;

    public OutpostRankingBoardInfo() { }
    public OutpostRankingBoardInfo( OutpostRankingBoardInfo original )
    {
        Copy( original );
    }

    /// <summary>
    /// Same fields as the base plus a float score placed second; a reader expecting the base layout
    /// would misread everything after the rank.
    /// </summary>
    override public void Serialize( ref fcByteStream stream )
    {
        Serialize( ref stream, _rank );
        Serialize( ref stream, _score );
        Serialize( ref stream, _player_no );
        Serialize( ref stream, _player_level );
        Serialize( ref stream, _player_name );
        Serialize( ref stream, _guild_name );
    }

    override public void Deserialize( ref fcByteStream stream )
    {
        Deserialize( ref stream, ref _rank );
        Deserialize( ref stream, ref _score );
        Deserialize( ref stream, ref _player_no );
        Deserialize( ref stream, ref _player_level );
        Deserialize( ref stream, ref _player_name );
        Deserialize( ref stream, ref _guild_name );

        // The float score is truncated to long before formatting, so 1234.9 is formatted as 1234.
        _score_calc = fcUIUtil.ConvertNumberAsciiType( NumberConvertType.Big, ( long )_score );
    }

    public void Copy( OutpostRankingBoardInfo original )
    {
        _rank = original._rank;
        _score = original._score;
        _player_no = original._player_no;
        _player_level = original._player_level;
        _player_name = ( char[] )original._player_name.Clone();
        _guild_name = ( char[] )original._guild_name.Clone();
        // Recomputes the text from the copied score instead of taking original._score_calc.
        _score_calc = fcUIUtil.ConvertNumberAsciiType( NumberConvertType.Big, ( long )_score );
    }

    override public float GetScore() { return _score; }
    override public string GetScoreConvertString() { return _score_calc; }
};

/// <summary>
/// Uses the base layout unchanged; it adds only constructors and a typed Copy, and GetScore stays
/// at 0.
/// </summary>
public class ArenaRankingBoardInfo : RankingBoardInfoBase
{
    public ArenaRankingBoardInfo() { }
    public ArenaRankingBoardInfo( ArenaRankingBoardInfo original )
    {
        Copy( original );
    }

    public void Copy( ArenaRankingBoardInfo original )
    {
        _rank = original._rank;
        _player_no = original._player_no;
        _player_level = original._player_level;
        _player_name = ( char[] )original._player_name.Clone();
        _guild_name = ( char[] )original._guild_name.Clone();
    }
};

public class WorldBossRankingBoardInfo : RankingBoardInfoBase
{
    /// <summary>
    /// An int score; GetScore widens it to float, so very large values lose precision there.
    /// </summary>
    public int _score = 0;
    public string _score_calc = string.Empty;

    public WorldBossRankingBoardInfo() { }
    public WorldBossRankingBoardInfo( WorldBossRankingBoardInfo original )
    {
        Copy( original );
    }

    public void Copy( WorldBossRankingBoardInfo original )
    {
        _rank = original._rank;
        _score = original._score;
        _player_no = original._player_no;
        _player_level = original._player_level;
        _player_name = ( char[] )original._player_name.Clone();
        _guild_name = ( char[] )original._guild_name.Clone();
        _score_calc = fcUIUtil.ConvertNumberAsciiType( NumberConvertType.Big, _score );
    }

    /// <summary>
    /// Same order as the outpost row, but the second field is an int.
    /// </summary>
    override public void Serialize( ref fcByteStream stream )
    {
        Serialize( ref stream, _rank );
        Serialize( ref stream, _score );
        Serialize( ref stream, _player_no );
        Serialize( ref stream, _player_level );
        Serialize( ref stream, _player_name );
        Serialize( ref stream, _guild_name );
    }

    override public void Deserialize( ref fcByteStream stream )
    {
        Deserialize( ref stream, ref _rank );
        Deserialize( ref stream, ref _score );
        Deserialize( ref stream, ref _player_no );
        Deserialize( ref stream, ref _player_level );
        Deserialize( ref stream, ref _player_name );
        Deserialize( ref stream, ref _guild_name );

        // Formats the int score directly, with no truncation step.
        _score_calc = fcUIUtil.ConvertNumberAsciiType( NumberConvertType.Big, _score );
    }

    override public float GetScore() { return _score; }
    override public string GetScoreConvertString() { return _score_calc; }
};

public class PlayerLevelRankingBoardInfo : RankingBoardInfoBase
{
    /// <summary>
    /// Accumulated experience; ConvertToStringExp turns it into progress within the current level.
    /// </summary>
    public int _exp = 0;
    public string exp_convertString = string.Empty;

    public PlayerLevelRankingBoardInfo() { }
    public PlayerLevelRankingBoardInfo( PlayerLevelRankingBoardInfo original )
    {
        Copy( original );
    }

    public void Copy( PlayerLevelRankingBoardInfo original )
    {
        _rank = original._rank;
        _exp = original._exp;
        _player_no = original._player_no;
        _player_level = original._player_level;
        _player_name = ( char[] )original._player_name.Clone();
        _guild_name = ( char[] )original._guild_name.Clone();

        // Rebuilds the percentage from the copied values, which needs level-up data from
        // fcDataManager.
        ConvertToStringExp();
    }

    override public void Serialize( ref fcByteStream stream )
    {
        Serialize( ref stream, _rank );
        Serialize( ref stream, _exp );
        Serialize( ref stream, _player_no );
        Serialize( ref stream, _player_level );
        Serialize( ref stream, _player_name );
        Serialize( ref stream, _guild_name );
    }

    override public void Deserialize( ref fcByteStream stream )
    {
        Deserialize( ref stream, ref _rank );
        Deserialize( ref stream, ref _exp );
        Deserialize( ref stream, ref _player_no );
        Deserialize( ref stream, ref _player_level );
        Deserialize( ref stream, ref _player_name );
        Deserialize( ref stream, ref _guild_name );

        ConvertToStringExp();
    }

    /// <summary>
    /// Percent of the current level completed. The level starts at _accExp minus _exp of the
    /// level's data row, and spans that row's _exp; e.g. _accExp 1500, _exp 500 and a player _exp
    /// of 1250 give (1250 - 1000) / 500 = 0.5, times 100 is 50, passed through fcUIUtil.RoundValue
    /// with 3 and followed by a % sign. Ratios outside the level are clamped to 0 or 1 first.
    /// </summary>
    void ConvertToStringExp()
    {
        // A player number of 0 skips the data lookup and falls through to "0%", as does a level
        // with no level-up row.
        fcDataInfoPlayerLevelUp playerLevelUpInfo = ( _player_no == 0UL ) ? null : fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlayerLevelUp>( _player_level, fcE_DATAINFO_TYPE.PlayerLevelUp );
        if ( playerLevelUpInfo != null )
        {
            // The numerator is cast to float first, so the division keeps its fractional part.
            float level_exp = Mathf.Clamp( ( float )( _exp - ( playerLevelUpInfo._accExp - playerLevelUpInfo._exp ) ) / ( float )playerLevelUpInfo._exp, 0f, 1f );
            exp_convertString = string.Format( "{0}%", fcUIUtil.RoundValue( level_exp * 100f, 3 ) );
        }
        else
            exp_convertString = "0%";
    }

    /// <summary>
    /// Only the text is overridden; GetScore still returns the base 0.
    /// </summary>
    override public string GetScoreConvertString() { return exp_convertString; }
};

/*
 * Tracks time spent in game against up to four reward flags. Deserialize reads seven fields and
 * turns the start and end offsets into local DateTimes; in_game_time then grows with the clock
 * from the received play time, IsUpdateInfo tells when the end time has passed, and
 * IsUpdateReceiveRewardCount checks play time and the claimable count against limits from
 * fcDataManager and fcPlayerInfo.
 */
using UnityEngine;
using System;

public class InGameTimeRewardInfo : fcSerializedObject 
{
	public long _server_start_time;
	public long _end_time;
	/// <summary>
	/// Play time in seconds as received; read directly only by the serializer, Copy and
	/// p_dtStartTimeWithGameTime.
	/// </summary>
	private int _in_game_time;
	public byte _reward_flag01 = 0;
	public byte _reward_flag02 = 0;
	public byte _reward_flag03 = 0;
	public byte _reward_flag04 = 0;

    public DateTime _dt_start_time;
    public DateTime _dt_end_time;

    public bool _isLock       = false;
    public int _receptibleRewardCount = 0;

    /// <summary>
    /// Equals the received play time plus seconds since _dt_start_time: with _server_start_time 0
    /// and _in_game_time 600, it reads 630 thirty seconds after Deserialize.
    /// </summary>
    public int in_game_time
    {
        get
        {
            return (int)(DateTime.Now - p_dtStartTimeWithGameTime).TotalSeconds;
        }
    }

    public DateTime p_dtStartTimeWithGameTime
    {
        get { return _dt_start_time.AddSeconds( -_in_game_time ); }
    }

	public InGameTimeRewardInfo(){}
	public InGameTimeRewardInfo( InGameTimeRewardInfo original )
	{
		Copy( original );
	}
	
	public void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, _server_start_time );
		Serialize( ref stream, _end_time );
		Serialize( ref stream, _in_game_time );
		Serialize( ref stream, _reward_flag01 );
		Serialize( ref stream, _reward_flag02 );
		Serialize( ref stream, _reward_flag03 );
		Serialize( ref stream, _reward_flag04 );
	}
	
	public void Deserialize( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref _server_start_time );
		Deserialize( ref stream, ref _end_time );
		Deserialize( ref stream, ref _in_game_time );
		Deserialize( ref stream, ref _reward_flag01 );
		Deserialize( ref stream, ref _reward_flag02 );
		Deserialize( ref stream, ref _reward_flag03 );
		Deserialize( ref stream, ref _reward_flag04 );

        _dt_start_time = DateTime.Now.AddSeconds( _server_start_time );
        _dt_end_time = DateTime.Now.AddSeconds( _end_time );
	}
	
	public void Copy( InGameTimeRewardInfo original )
	{
		_server_start_time = original._server_start_time;
		_end_time = original._end_time;
		_in_game_time = original._in_game_time;
		_reward_flag01 = original._reward_flag01;
		_reward_flag02 = original._reward_flag02;
		_reward_flag03 = original._reward_flag03;
		_reward_flag04 = original._reward_flag04;
        _dt_start_time = original._dt_start_time;
        _dt_end_time = original._dt_end_time;
		_isLock = original._isLock;
        _receptibleRewardCount = original._receptibleRewardCount;
	}

    /// <summary>
    /// Indices 1 to 4 map to the four flags, where any non-zero byte counts as received; any other
    /// index returns true.
    /// </summary>
    public bool IsCompleteReceiveReward( int index )
    {
        switch ( index )
        {
            case 1: return _reward_flag01 > 0;
            case 2: return _reward_flag02 > 0;
            case 3: return _reward_flag03 > 0;
            case 4: return _reward_flag04 > 0;
        }

        return true;
    }

    public bool IsUpdateInfo()
    {
        if ( _isLock ) return false;
        if ( DateTime.Now <= _dt_end_time ) return false;

        return true;
    }
    
    /// <summary>
    /// False once play time exceeds the configured total or the counter already reaches the
    /// player's allowed count; true otherwise.
    /// </summary>
    public bool IsUpdateReceiveRewardCount()
    {
        if ( in_game_time > fcSingleton<fcDataManager>.Instance._other_data._ingameTimeRewardTotalTime ) return false;
        if ( _receptibleRewardCount >= fcSingleton<fcPlayerInfo>.Instance.GetAbleReceiveIngameTimeRewardCount() ) return false;

        return true;
    }
}

/*
 * Carries attendance state received as four serialized fields and turns the relative update time
 * into a local deadline, which IsUpdateInfo compares with the clock.
 */
using UnityEngine;
using System;

public class AttendInfo : fcSerializedObject 
{
	public byte _type;
	public byte _flag;
	public byte _day;
	public long _next_update_time;

    /// <summary>
    /// Set in Deserialize to the clock plus _next_update_time seconds; it is not part of the wire
    /// format, so within this class only Deserialize and Copy set it.
    /// </summary>
    public DateTime _dt_end_time;

	public bool _isLock = false;

	public AttendInfo(){}
	public AttendInfo( AttendInfo original )
	{
		Copy( original );
	}
	
	public override void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, _type );
		Serialize( ref stream, _flag );
		Serialize( ref stream, _day );
		Serialize( ref stream, _next_update_time );
	}
	
	public override void Deserialize( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref _type );
		Deserialize( ref stream, ref _flag );
		Deserialize( ref stream, ref _day );
		Deserialize( ref stream, ref _next_update_time );

        _dt_end_time = DateTime.Now.AddSeconds( _next_update_time );
	}
	
	public void Copy( AttendInfo original )
	{
		_type = original._type;
		_flag = original._flag;
		_day = original._day;
		_next_update_time = original._next_update_time;
        _dt_end_time = original._dt_end_time;
		_isLock = original._isLock;
	}

    /// <summary>
    /// True only when unlocked and the clock has passed _dt_end_time; e.g. with _next_update_time
    /// 60 it stays false for the first minute after Deserialize.
    /// </summary>
    public bool IsUpdateInfo()
    {
        if ( _isLock ) return false;
        if ( DateTime.Now <= _dt_end_time ) return false;

        return true;
    }
}

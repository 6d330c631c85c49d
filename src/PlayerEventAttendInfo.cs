/*
 * Holds a player's progress in one attendance event, keyed by the event number: the current day, a
 * flag byte and a next update time, serialized in that order.
 */
using UnityEngine;

public class PlayerEventAttendInfo : fcSerializedObject 
{
	public ulong event_attend_no;
	public byte day;
	public byte flag;
	/// <summary>
	/// Stored as received; no local DateTime is derived from it here.
	/// </summary>
	public long next_update_time;

	public PlayerEventAttendInfo(){}
	public PlayerEventAttendInfo( PlayerEventAttendInfo original )
	{
		Copy( original );
	}
	
	public void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, event_attend_no );
		Serialize( ref stream, day );
		Serialize( ref stream, flag );
		Serialize( ref stream, next_update_time );
	}
	
	public void Deserialize( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref event_attend_no );
		Deserialize( ref stream, ref day );
		Deserialize( ref stream, ref flag );
		Deserialize( ref stream, ref next_update_time );
	}
	
	public void Copy( PlayerEventAttendInfo original )
	{
		event_attend_no = original.event_attend_no;
		day = original.day;
		flag = original.flag;
		next_update_time = original.next_update_time;
	}
};

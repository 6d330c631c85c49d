/*
 * Describes an attendance event: its number, a fixed 21-char name buffer, a day count, start and
 * end times and 28 reward group keys, serialized in that order.
 */
using UnityEngine;

public class EventAttendInfo : fcSerializedObject 
{
	public ulong event_attend_no;
	public char[] event_attend_name = new char[21];
	public byte max_day;
	public long start_time;
	public long end_time;
	/// <summary>
	/// Fixed at 28 entries; Copy copies exactly 28 values element by element, so both arrays must
	/// keep that length.
	/// </summary>
	public int[] reward_group_key = new int[28];

	public EventAttendInfo(){}
	public EventAttendInfo( EventAttendInfo original )
	{
		Copy( original );
	}
	
	public void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, event_attend_no );
		Serialize( ref stream, event_attend_name );
		Serialize( ref stream, max_day);
		Serialize( ref stream, start_time );
		Serialize( ref stream, end_time );
		Serialize( ref stream, reward_group_key );
	}
	
	public void Deserialize( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref event_attend_no );
		Deserialize( ref stream, ref event_attend_name );
		Deserialize( ref stream, ref max_day);
		Deserialize( ref stream, ref start_time );
		Deserialize( ref stream, ref end_time );
		Deserialize( ref stream, ref reward_group_key );
	}
	
	public void Copy( EventAttendInfo original )
	{
		event_attend_no = original.event_attend_no;
		event_attend_name = original.event_attend_name;
		max_day = original.max_day;
		start_time = original.start_time;
		end_time = original.end_time;
        for ( int i = 0; i < 28; ++i )
            reward_group_key[ i ] = original.reward_group_key[ i ];
	}
}

/*
 * Holds a star gate sequence number with start and end times stored as doubles, serialized in that
 * order; duplicating goes through Copy on an existing instance, as there is no copy constructor.
 */
using UnityEngine;

public class StarGateInfo : fcSerializedObject
{
	public int _sequence_no;
	public double _start_time;
	public double _end_time;

	public StarGateInfo() { }

	public void Serialize( ref fcByteStream stream )
	{
        Serialize( ref stream, _sequence_no);
        Serialize( ref stream, _start_time);
        Serialize( ref stream, _end_time);
	}
	
	public void Deserialize( ref fcByteStream stream )
	{
        Deserialize( ref stream, ref _sequence_no);
        Deserialize( ref stream, ref _start_time);
        Deserialize( ref stream, ref _end_time);
	}
	
	public void Copy( StarGateInfo original )
	{
        _sequence_no = original._sequence_no;
        _start_time = original._start_time;
        _end_time = original._end_time;
	}
}

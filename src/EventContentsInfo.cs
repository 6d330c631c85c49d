using System;

/// <summary>
/// A limited-time event; event number 0 marks an empty slot. Times arrive as second offsets from
/// the moment of reading, like EventDungeonInfo.
/// </summary>
public class EventContentsInfo : fcSerializedObject
{
	public ulong _event_no;
	public int _event_key;

	public long _start_time;
	public long _end_time;

	public DateTime _event_start_time = DateTime.Now;
	public DateTime _event_end_time = DateTime.Now;

	public override void Serialize(ref fcByteStream stream)
	{
		Serialize(ref stream, _event_no);
		Serialize(ref stream, _event_key);
		Serialize(ref stream, _start_time);
		Serialize(ref stream, _end_time);
	}

	public override void Deserialize(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref _event_no);
		Deserialize(ref stream, ref _event_key);
		Deserialize(ref stream, ref _start_time);
		Deserialize(ref stream, ref _end_time);

		_event_start_time = DateTime.Now.AddSeconds(_start_time);
		_event_end_time = DateTime.Now.AddSeconds(_end_time);
	}
}

/*
 * Event dungeon schedule entry. The stream carries the event number, the key, and start and end
 * times as second offsets. Deserialize turns those offsets into local DateTimes anchored at the
 * moment of reading.
 */
using System;

public class EventDungeonInfo : fcSerializedObject
{
    #region Data Member
    public ulong _event_no;
    public int _event_key;

    public long _start_time;
    public long _end_time;

    public DateTime _event_start_time = System.DateTime.Now;
    public DateTime _event_end_time = System.DateTime.Now;

    #endregion

    #region Function
    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _event_no);
        Serialize(ref stream, _event_key);
        Serialize(ref stream, _start_time);
        Serialize(ref stream, _end_time);
    }

    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _event_no);
        Deserialize(ref stream, ref _event_key);
        Deserialize(ref stream, ref _start_time);
        Deserialize(ref stream, ref _end_time);

        // Offsets are added to the current local clock, so a _start_time of -3600 gives a start
        // one hour before this call. Serialize never writes these DateTimes.
        _event_start_time = System.DateTime.Now.AddSeconds(_start_time);
        _event_end_time = System.DateTime.Now.AddSeconds(_end_time);
    }

    public void Copy(EventDungeonInfo original)
    {
        _event_no = original._event_no;
        _event_key = original._event_key;

        _start_time = original._start_time;
        _end_time = original._end_time;

        // Copies the DateTimes already computed instead of recomputing them, so the copy keeps the
        // original's anchor time.
        _event_start_time = original._event_start_time;
        _event_end_time = original._event_end_time;
    }

    #endregion
}

/// <summary>
/// Per-player state for one event dungeon. It is written to and read from a byte stream one field
/// at a time in a fixed order, and isCompleteEvent checks the four reward flags.
/// </summary>
public class EventDungeonDetailInfo : fcSerializedObject
{
    #region Data Member
    public ulong _event_no;
    public ulong[] _hero_no = new ulong[5];

    public bool[] is_rewarded = new bool[4];

    public int _point;  //- 점수
    public short _play_cnt; //- 가능 회차
    public int _coin;   //- 티켓(보유량)
    #endregion

    #region Function
    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _event_no);
        Serialize(ref stream, _hero_no);
        Serialize(ref stream, is_rewarded);
        Serialize(ref stream, _point);
        Serialize(ref stream, _play_cnt);
        Serialize(ref stream, _coin);
    }

    /// <summary>
    /// Reads the fields in the same order Serialize writes them. Reordering one method without the
    /// other misreads every field that follows.
    /// </summary>
    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _event_no);
        Deserialize(ref stream, ref _hero_no);
        Deserialize(ref stream, ref is_rewarded);
        Deserialize(ref stream, ref _point);
        Deserialize(ref stream, ref _play_cnt);
        Deserialize(ref stream, ref _coin);
    }

    public void Copy(EventDungeonDetailInfo original)
    {
        _event_no = original._event_no;
        // Both arrays are assigned by reference, so after Copy the two objects share them, and an
        // element change in one shows in the other.
        _hero_no = original._hero_no;
        is_rewarded = original.is_rewarded;
        _point = original._point;
        _play_cnt = original._play_cnt;
        _coin = original._coin;
    }

    public bool isCompleteEvent()
    {
        // Returns false at the first unset flag; for example, {true, true, false, true} stops at
        // index 2. An empty array returns true.
        for(int i = 0; i < is_rewarded.Length; ++i)
        {
            if (is_rewarded[i] == false)
                return false;
        }

        return true;
    }

    #endregion
}

/// <summary>
/// One guild battle member with a player number, a 21-character name and a deck point. They are
/// streamed in that order, which differs from the declaration order and must match on both sides,
/// and Copy shares the name array rather than duplicating it.
/// </summary>
public class fcGuildBattleMember : fcSerializedObject
{
    public ulong _player_no;
    public int _deck_point;
    public char[] _player_name = new char[21];

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _player_no);
        Serialize(ref stream, _player_name);
        Serialize(ref stream, _deck_point);
    }

    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _player_no);
        Deserialize(ref stream, ref _player_name);
        Deserialize(ref stream, ref _deck_point);
    }

    public void Copy(fcGuildBattleMember original)
    {
        _player_no = original._player_no;
        _player_name = original._player_name;
        _deck_point = original._deck_point;
    }
}

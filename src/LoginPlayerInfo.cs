/// <summary>
/// One character of the account in LoginAck: number (0 marks an empty slot), level, 21-char
/// nickname.
/// </summary>
public class LoginPlayerInfo : fcSerializedObject
{
	public ulong _player_no = 0;
	public byte _level = 0;
	public char[] _nick_name = new char[21];

	public LoginPlayerInfo() { }

	public override void Serialize(ref fcByteStream stream)
	{
		Serialize(ref stream, _player_no);
		Serialize(ref stream, _level);
		Serialize(ref stream, _nick_name);
	}

	public override void Deserialize(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref _player_no);
		Deserialize(ref stream, ref _level);
		Deserialize(ref stream, ref _nick_name);
	}
}

/// <summary>
/// A blocked chat player: number, then the 21-char name.
/// </summary>
public class fcChatBlockPlayerInfo : fcSerializedObject
{
	public ulong _player_no = 0;
	public char[] _name = new char[21];

	public fcChatBlockPlayerInfo() { }

	public override void Serialize(ref fcByteStream stream)
	{
		Serialize(ref stream, _player_no);
		Serialize(ref stream, _name);
	}

	public override void Deserialize(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref _player_no);
		Deserialize(ref stream, ref _name);
	}
}

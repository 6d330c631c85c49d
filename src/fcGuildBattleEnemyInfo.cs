/// <summary>
/// One member row of the guild battle opponent list; player number 0 marks an empty slot.
/// </summary>
public class fcGuildBattleEnemyInfo : fcSerializedObject
{
	public ulong _player_no = 0;
	public long _guild_no = 0;
	/// <summary>
	/// The name buffer is allocated with 21 characters.
	/// </summary>
	public char[] _name = new char[21];
	public uint _rank_no = 0;
	public int _battle_count = 0;
	public bool _is_playing_battle = false;
	public int _deck_point = 0;
	/// <summary>
	/// The win and lose counts are bytes, so each holds only 0 to 255.
	/// </summary>
	public byte _player_win_count = 0;
	public byte _player_lose_count = 0;

	public fcGuildBattleEnemyInfo() { }

	/// <summary>
	/// Writes the fields in declaration order. Deserialize must read the same types in exactly this
	/// order, or every field after a mismatch is read wrongly.
	/// </summary>
	public override void Serialize(ref fcByteStream stream)
	{
		Serialize(ref stream, _player_no);
		Serialize(ref stream, _guild_no);
		Serialize(ref stream, _name);
		Serialize(ref stream, _rank_no);
		Serialize(ref stream, _battle_count);
		Serialize(ref stream, _is_playing_battle);
		Serialize(ref stream, _deck_point);
		Serialize(ref stream, _player_win_count);
		Serialize(ref stream, _player_lose_count);
	}

	public override void Deserialize(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref _player_no);
		Deserialize(ref stream, ref _guild_no);
		Deserialize(ref stream, ref _name);
		Deserialize(ref stream, ref _rank_no);
		Deserialize(ref stream, ref _battle_count);
		Deserialize(ref stream, ref _is_playing_battle);
		Deserialize(ref stream, ref _deck_point);
		Deserialize(ref stream, ref _player_win_count);
		Deserialize(ref stream, ref _player_lose_count);
	}
}

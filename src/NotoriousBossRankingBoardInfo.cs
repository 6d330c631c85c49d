/*
 * Builds a guild ranking row either from a guild battle board entry or from the byte stream, and
 * both paths cache the formatted score string that GetScoreConvertString returns. Serialize and
 * Deserialize must keep the same field order.
 */
using System;

/// <summary>
/// Guild row of the notorious boss and guild battle boards. _player_no holds the guild number and
/// _player_level the guild level. Wire order: rank, score, world, guild number, level, guild name.
/// </summary>
public class NotoriousBossRankingBoardInfo : RankingBoardInfoBase
{
	public long _score = 0;
	public short _world_no = 0;
	public string _score_calc = string.Empty;

	public NotoriousBossRankingBoardInfo() { }

	public NotoriousBossRankingBoardInfo(fcGuildBattleRankBoard board)
	{
		_rank = board._guild_rank;
		_score = board._guild_battle_point;
		_world_no = board._world_no;
		_player_no = (ulong)board._guild_no;
		_player_level = (byte)board._guild_level;
		// The array is cloned, so later edits to the board entry's name do not change this row.
		_guild_name = (char[])board._guild_name.Clone();
		_score_calc = fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Big, _score);
	}

	override public void Serialize(ref fcByteStream stream)
	{
		Serialize(ref stream, _rank);
		Serialize(ref stream, _score);
		Serialize(ref stream, _world_no);
		Serialize(ref stream, _player_no);
		Serialize(ref stream, _player_level);
		Serialize(ref stream, _guild_name);
	}

	override public void Deserialize(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref _rank);
		Deserialize(ref stream, ref _score);
		Deserialize(ref stream, ref _world_no);
		Deserialize(ref stream, ref _player_no);
		Deserialize(ref stream, ref _player_level);
		Deserialize(ref stream, ref _guild_name);

		// The formatted score is not on the wire, so it is rebuilt after every read to keep it
		// matching _score.
		_score_calc = fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Big, _score);
	}

	override public float GetScore() { return _score; }
	override public string GetScoreConvertString() { return _score_calc; }
	/// <summary>
	/// The text key is built from the world number, so world 3 looks up "World_Name_3".
	/// </summary>
	override public string GetWorldName() { return fcSingleton<fcGameText>.Instance.GetText("World_Name_" + _world_no.ToString(), false); }
}

/*
 * Holds a guild's ranking card: number, name, level, introduction, join limit, join option and
 * member count. Serialization starts with the name buffer and only then the number, which differs
 * from the field order, so both methods and the side that writes this data must keep that same
 * sequence.
 */
using UnityEngine;

public class GuildPointRankInfo : fcSerializedObject 
{
	public long _guild_no = 0;							// 길드 고유번호
	public char[] _guild_name = new char[25];			// 길드 이름
	public int _guild_level = 0;						// 길드 레벨
	public char[] _guild_introduce = new char[76];	// 길드 소개
	public short _guild_join_limit_level = 0;			// 길드 가입 제한 레벨
	public byte _guild_join_option = 0;					// 길드 가입 옵션(가입 방법)
	public byte _guild_member_cnt = 0;					// 길드원 수

	public GuildPointRankInfo() { }
	public GuildPointRankInfo( GuildPointRankInfo original )
	{
		Copy( original );
	}
	
	/// <summary>
	/// The order here is the wire order; swapping _guild_name and _guild_no would shift every later
	/// field on read.
	/// </summary>
	public override void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, _guild_name );
		Serialize( ref stream, _guild_no );
		Serialize( ref stream, _guild_level );
		Serialize( ref stream, _guild_introduce );
		Serialize( ref stream, _guild_join_limit_level );
		Serialize( ref stream, _guild_join_option );
		Serialize( ref stream, _guild_member_cnt );
	}
	
	public override void Deserialize( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref _guild_name );
		Deserialize( ref stream, ref _guild_no );
		Deserialize( ref stream, ref _guild_level );
		Deserialize( ref stream, ref _guild_introduce );
		Deserialize( ref stream, ref _guild_join_limit_level );
		Deserialize( ref stream, ref _guild_join_option );
		Deserialize( ref stream, ref _guild_member_cnt );
	}
	
	public void Copy( GuildPointRankInfo original )
	{
		_guild_name = original._guild_name;
		_guild_no = original._guild_no;
		_guild_level = original._guild_level;
		_guild_introduce = original._guild_introduce;
		_guild_join_limit_level = original._guild_join_limit_level;
		_guild_join_option = original._guild_join_option;
		_guild_member_cnt = original._guild_member_cnt;
	}
}

//----------------------------------------
// 자동 생성된 소스 입니다.
// 수정을 원하시면 DB명세서의 사용자 코드를 작성해 주세요
//----------------------------------------
using UnityEngine;
using System;

/// <summary>
/// Holds the player's account, progress, currencies and guild data. The wire order is set by
/// Serialize and Deserialize, not by declaration order. From _guild_no onward the fields go out in
/// a different sequence than they are declared, and _preminumExpireTime never travels at all.
/// </summary>
public class PlayerInfo : fcSerializedObject
{
	public ulong	_account_no;
	public ulong	_player_no;
	public byte	_level;
	public int	_exp;
	public int	_talent_point;
	public byte	_talent_point_index;
	public short	_costume_level;
	public int	_costume_exp;
	/// <summary>
	/// Fixed length of 21 chars: MAX_NICK_NAME_SIZE plus one extra slot.
	/// </summary>
	public char[]	_name = new char[fcE_CONST.MAX_NICK_NAME_SIZE + 1];
	public uint	_gold;
	public uint	_purchase_carat;
	public uint	_reward_carat;
	public ushort	_honor;
	public ushort	_stamina;
	public ushort	_energy;
	public uint	_mileage;
	/// <summary>
	/// Set to the local clock at construction and recomputed after every Deserialize; it is not
	/// part of the stream.
	/// </summary>
	public System.DateTime	_preminumExpireTime = DateTime.Now;
	/// <summary>
	/// Deserialize treats this as a number of seconds counted from the moment of loading.
	/// </summary>
	public long	_premium_end_time;
	public long	_guild_no;
	public byte	_guild_member_grade;
	public int	_guild_point;
	public byte	_visit_view_type;
	public bool	_is_first_buy;
	public byte	_authlevel;
	
	 
	public override void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, _account_no ); 
		Serialize( ref stream, _player_no ); 
		Serialize( ref stream, _level ); 
		Serialize( ref stream, _exp ); 
		Serialize( ref stream, _talent_point ); 
		Serialize( ref stream, _talent_point_index ); 
		Serialize( ref stream, _costume_level ); 
		Serialize( ref stream, _costume_exp ); 
		Serialize( ref stream, _name ); 
		Serialize( ref stream, _gold ); 
		Serialize( ref stream, _purchase_carat ); 
		Serialize( ref stream, _reward_carat ); 
		Serialize( ref stream, _honor ); 
		Serialize( ref stream, _stamina );
		Serialize( ref stream, _energy );
		Serialize( ref stream, _mileage );
		Serialize( ref stream, _guild_no );
		Serialize( ref stream, _guild_member_grade ); 
		Serialize( ref stream, _guild_point ); 
		// The bool, premium time, view type and auth level follow the guild fields here, and
		// Deserialize must keep this exact order.
		Serialize( ref stream, _is_first_buy ); 
		Serialize( ref stream, _premium_end_time ); 
		Serialize( ref stream, _visit_view_type ); 
		Serialize( ref stream, _authlevel ); 
	}
		
	public override void Deserialize( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref _account_no ); 
		Deserialize( ref stream, ref _player_no ); 
		Deserialize( ref stream, ref _level ); 
		Deserialize( ref stream, ref _exp ); 
		Deserialize( ref stream, ref _talent_point ); 
		Deserialize( ref stream, ref _talent_point_index ); 
		Deserialize( ref stream, ref _costume_level ); 
		Deserialize( ref stream, ref _costume_exp ); 
		Deserialize( ref stream, ref _name ); 
		Deserialize( ref stream, ref _gold ); 
		Deserialize( ref stream, ref _purchase_carat ); 
		Deserialize( ref stream, ref _reward_carat ); 
		Deserialize( ref stream, ref _honor ); 
		Deserialize( ref stream, ref _stamina ); 
		Deserialize( ref stream, ref _energy ); 
		Deserialize( ref stream, ref _mileage ); 
		Deserialize( ref stream, ref _guild_no ); 
		Deserialize( ref stream, ref _guild_member_grade ); 
		Deserialize( ref stream, ref _guild_point ); 
		Deserialize( ref stream, ref _is_first_buy ); 
		Deserialize( ref stream, ref _premium_end_time ); 
		Deserialize( ref stream, ref _visit_view_type ); 
		Deserialize( ref stream, ref _authlevel ); 
		
		// Turns the received seconds into a local expiry moment: with _premium_end_time at 3600,
		// the expiry is one hour after this call. A value of 0 gives the current time, and a
		// negative value gives a moment in the past.
		_preminumExpireTime = System.DateTime.Now.AddSeconds(_premium_end_time);
	}
		
}

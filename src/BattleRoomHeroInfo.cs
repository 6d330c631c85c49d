//----------------------------------------
// 자동 생성된 소스 입니다.
// 수정을 원하시면 DB명세서의 사용자 코드를 작성해 주세요
//----------------------------------------
using UnityEngine;

/// <summary>
/// Describes one hero or monster placed in a battle room. Serialize and Deserialize walk the same
/// twenty fields in the same order. The four arrays are preallocated at fcE_CONST sizes and pass
/// through the stream whole.
/// </summary>
public class BattleRoomHeroInfo : fcSerializedObject
{
	public byte	hero_create_type;
	public byte	is_monster;
	public int	hero_key;
	public ulong	hero_no;
	public ushort	battle_id;
	public ushort	level;
	/// <summary>
	/// hp starts at 1 rather than 0 on a fresh instance, until Copy or Deserialize overwrites it.
	/// </summary>
	public int	hp = 1;
	public uint	team_id;
	public float	pos_x;
	public float	pos_z;
	public float	dir_x;
	/// <summary>
	/// With dir_x at 0 and dir_z at 1, a new hero faces along the +z axis by default.
	/// </summary>
	public float	dir_z = 1f;
	/// <summary>
	/// Fixed sizes: 22 stats, 10 skill keys with 10 matching levels, and 8 costume keys. Index i in
	/// skill_key pairs with index i in skill_level.
	/// </summary>
	public float[]	hero_stat = new float[fcE_CONST.MAX_HERO_STAT_SIZE];
	public int[]	skill_key = new int[fcE_CONST.MAX_SKILL_COUNT];
	public byte[]	skill_level = new byte[fcE_CONST.MAX_SKILL_COUNT];
	public int[]	costume_key_list = new int[fcE_CONST.MAX_COSTUME_SIZE];
	public byte	costume_view_option;
	public uint	link_hero_name_hash_key;
	public byte	skill_gauge;
	public byte	hero_state;
	 
	public BattleRoomHeroInfo() { }
	/// <summary>
	/// Field initializers run before this body, so the arrays already exist when Copy fills them
	/// element by element.
	/// </summary>
	public BattleRoomHeroInfo( BattleRoomHeroInfo original ) ///< 복제생성자
	{ 
		Copy( original ); 
	}
	public override void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, hero_create_type ); 
		Serialize( ref stream, is_monster ); 
		Serialize( ref stream, hero_key ); 
		Serialize( ref stream, hero_no ); 
		Serialize( ref stream, battle_id ); 
		Serialize( ref stream, level ); 
		Serialize( ref stream, hp ); 
		Serialize( ref stream, team_id ); 
		Serialize( ref stream, pos_x ); 
		Serialize( ref stream, pos_z ); 
		Serialize( ref stream, dir_x ); 
		Serialize( ref stream, dir_z ); 
		Serialize( ref stream, hero_stat ); 
		Serialize( ref stream, skill_key ); 
		Serialize( ref stream, skill_level ); 
		Serialize( ref stream, costume_key_list ); 
		Serialize( ref stream, costume_view_option ); 
		Serialize( ref stream, link_hero_name_hash_key ); 
		Serialize( ref stream, skill_gauge ); 
		Serialize( ref stream, hero_state ); 
	}
		
	public override void Deserialize( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref hero_create_type ); 
		Deserialize( ref stream, ref is_monster ); 
		Deserialize( ref stream, ref hero_key ); 
		Deserialize( ref stream, ref hero_no ); 
		Deserialize( ref stream, ref battle_id ); 
		Deserialize( ref stream, ref level ); 
		Deserialize( ref stream, ref hp ); 
		Deserialize( ref stream, ref team_id ); 
		Deserialize( ref stream, ref pos_x ); 
		Deserialize( ref stream, ref pos_z ); 
		Deserialize( ref stream, ref dir_x ); 
		Deserialize( ref stream, ref dir_z ); 
		Deserialize( ref stream, ref hero_stat ); 
		Deserialize( ref stream, ref skill_key ); 
		Deserialize( ref stream, ref skill_level ); 
		Deserialize( ref stream, ref costume_key_list ); 
		Deserialize( ref stream, ref costume_view_option ); 
		Deserialize( ref stream, ref link_hero_name_hash_key ); 
		Deserialize( ref stream, ref skill_gauge ); 
		Deserialize( ref stream, ref hero_state ); 
	}
		
	public void Copy( BattleRoomHeroInfo original )
	{
		this.hero_create_type = original.hero_create_type; 
		this.is_monster = original.is_monster; 
		this.hero_key = original.hero_key; 
		this.hero_no = original.hero_no; 
		this.battle_id = original.battle_id; 
		this.level = original.level; 
		this.hp = original.hp; 
		this.team_id = original.team_id; 
		this.pos_x = original.pos_x; 
		this.pos_z = original.pos_z; 
		this.dir_x = original.dir_x; 
		this.dir_z = original.dir_z; 
		// Arrays are filled element by element rather than by assigning references. Later edits to
		// the original's stats, skills or costumes therefore do not show up in this copy.
		for( int i = 0; i < fcE_CONST.MAX_HERO_STAT_SIZE; ++ i ) 
			this.hero_stat[ i ] = original.hero_stat[ i ]; 
		// skill_key and skill_level share one loop because they are parallel arrays of the same
		// length.
		for( int i = 0; i < fcE_CONST.MAX_SKILL_COUNT; ++ i ) 
		{ 
			this.skill_key[ i ] = original.skill_key[ i ]; 
			this.skill_level[ i ] = original.skill_level[ i ]; 
		} 
		for( int i = 0; i < fcE_CONST.MAX_COSTUME_SIZE; ++ i ) 
			this.costume_key_list[ i ] = original.costume_key_list[ i ]; 
		this.costume_view_option = original.costume_view_option; 
		this.link_hero_name_hash_key = original.link_hero_name_hash_key; 
		this.skill_gauge = original.skill_gauge; 
		this.hero_state = original.hero_state; 
	}
		
}

//----------------------------------------
// 자동 생성된 소스 입니다.
// 수정을 원하시면 DB명세서의 사용자 코드를 작성해 주세요
//----------------------------------------
using UnityEngine;

/// <summary>
/// Describes a hero's state change in battle: the acting hero, a target by id and by position, the
/// skill used, and one float parameter.
/// </summary>
public class HeroStateInfo : fcSerializedObject
{
	public byte	state;
	public ushort	battle_id;
	public ushort	target_battle_id;
	public float	pos_x;
	public float	pos_z;
	public float	target_pos_x;
	public float	target_pos_z;
	public int	skill_key;
	public float	param1;
	 
	public override void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, state ); 
		Serialize( ref stream, battle_id ); 
		Serialize( ref stream, target_battle_id ); 
		Serialize( ref stream, pos_x ); 
		Serialize( ref stream, pos_z ); 
		Serialize( ref stream, target_pos_x ); 
		Serialize( ref stream, target_pos_z ); 
		Serialize( ref stream, skill_key ); 
		Serialize( ref stream, param1 ); 
	}
		
	/// <summary>
	/// Nine fields are read in the order Serialize writes them: state, the two ids, both positions,
	/// skill_key, then param1. Reordering either method misaligns every later field.
	/// </summary>
	public override void Deserialize( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref state ); 
		Deserialize( ref stream, ref battle_id ); 
		Deserialize( ref stream, ref target_battle_id ); 
		Deserialize( ref stream, ref pos_x ); 
		Deserialize( ref stream, ref pos_z ); 
		Deserialize( ref stream, ref target_pos_x ); 
		Deserialize( ref stream, ref target_pos_z ); 
		Deserialize( ref stream, ref skill_key ); 
		Deserialize( ref stream, ref param1 ); 
	}
		
}

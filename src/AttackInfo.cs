//----------------------------------------
// 자동 생성된 소스 입니다.
// 수정을 원하시면 DB명세서의 사용자 코드를 작성해 주세요
//----------------------------------------
using UnityEngine;

/// <summary>
/// Holds the result of one hit. Six fields pass through the stream in a fixed order shared by
/// Serialize and Deserialize. damge_shield is neither written nor read, so it only moves between
/// objects through Copy.
/// </summary>
public class AttackInfo : fcSerializedObject
{
	public ushort	attacker_battle_id;
	public ushort	target_battle_id;
	public int	abnormal_key;
	public int 	damge_shield;		// 데미지로 깍인 방어막 값
	public byte	damage_type;
	public float	damage;
	public float	current_shield;
	 
	public override void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, attacker_battle_id ); 
		Serialize( ref stream, target_battle_id ); 
		Serialize( ref stream, abnormal_key ); 
		Serialize( ref stream, damage_type ); 
		Serialize( ref stream, damage ); 
		Serialize( ref stream, current_shield ); 
	}
		
	public override void Deserialize( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref attacker_battle_id ); 
		Deserialize( ref stream, ref target_battle_id ); 
		Deserialize( ref stream, ref abnormal_key ); 
		Deserialize( ref stream, ref damage_type ); 
		Deserialize( ref stream, ref damage ); 
		Deserialize( ref stream, ref current_shield ); 
	}
		
	/// <summary>
	/// Copies all seven fields, damge_shield included. A copied instance keeps the shield amount,
	/// while a fresh instance filled only by Deserialize leaves it at 0.
	/// </summary>
	public void Copy( AttackInfo origianl )
	{
		this.attacker_battle_id = origianl.attacker_battle_id;
		this.target_battle_id = origianl.target_battle_id;
		this.abnormal_key = origianl.abnormal_key;
		this.damage_type = origianl.damage_type;
		this.damage = origianl.damage;
		this.current_shield = origianl.current_shield;
		this.damge_shield = origianl.damge_shield;
	}
}

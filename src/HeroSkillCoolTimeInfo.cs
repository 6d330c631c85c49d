//----------------------------------------
// 자동 생성된 소스 입니다.
// 수정을 원하시면 DB명세서의 사용자 코드를 작성해 주세요
//----------------------------------------
using UnityEngine;

/// <summary>
/// Reports the remaining cool time of one skill for the battle participant given by battle_id. The
/// three fields are written and read in the same fixed order.
/// </summary>
public class HeroSkillCoolTimeInfo : fcSerializedObject
{
	public ushort	battle_id;
	public int	skill_key;
	public float	current_cool_time;
	 
	public override void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, battle_id ); 
		Serialize( ref stream, skill_key ); 
		Serialize( ref stream, current_cool_time ); 
	}
		
	public override void Deserialize( ref fcByteStream stream)
	{
		Deserialize( ref stream, ref battle_id ); 
		Deserialize( ref stream, ref skill_key ); 
		Deserialize( ref stream, ref current_cool_time ); 
	}
		
	/// <summary>
	/// Copies every field; all are value types, so nothing is shared with the original afterwards.
	/// </summary>
	public void Copy( HeroSkillCoolTimeInfo origianl )
	{
		this.battle_id = origianl.battle_id;
		this.skill_key = origianl.skill_key;
		this.current_cool_time = origianl.current_cool_time;
	}
}

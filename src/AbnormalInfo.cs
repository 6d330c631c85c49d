//----------------------------------------
// 자동 생성된 소스 입니다.
// 수정을 원하시면 DB명세서의 사용자 코드를 작성해 주세요
//----------------------------------------
using UnityEngine;

/// <summary>
/// Carries one abnormal-state record to and from the stream. The two override methods mirror each
/// other and walk the six fields in the same order.
/// </summary>
public class AbnormalInfo : fcSerializedObject
{
	public int	abnormal_key;
	public ulong	abnormal_uid;
	public ushort	attacker_uid;
	public ushort	target_uid;
	public float	abnormal_time;
	public float	param_value;
	 
	public override void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, abnormal_key ); 
		Serialize( ref stream, abnormal_uid ); 
		Serialize( ref stream, attacker_uid ); 
		Serialize( ref stream, target_uid ); 
		Serialize( ref stream, abnormal_time ); 
		Serialize( ref stream, param_value ); 
	}
		
	public override void Deserialize( ref fcByteStream stream )
	{
		// Reads back in exactly the order Serialize wrote. A field added to one method must go in
		// at the same position in the other.
		Deserialize( ref stream, ref abnormal_key ); 
		Deserialize( ref stream, ref abnormal_uid ); 
		Deserialize( ref stream, ref attacker_uid ); 
		Deserialize( ref stream, ref target_uid ); 
		Deserialize( ref stream, ref abnormal_time ); 
		Deserialize( ref stream, ref param_value ); 
	}
		
}

//----------------------------------------
// 자동 생성된 소스 입니다.
// 수정을 원하시면 DB명세서의 사용자 코드를 작성해 주세요
//----------------------------------------
using UnityEngine;

/// <summary>
/// Carries a hero's level and experience, keyed by serial number. Deserialize reads hero_no, level
/// and exp in the order Serialize writes them, so both lists must change together.
/// </summary>
public class HeroLevelExpInfo : fcSerializedObject
{
	public ulong	hero_no;
	public ushort	level;
	public int	exp;
	 
	public override void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, hero_no ); 
		Serialize( ref stream, level ); 
		Serialize( ref stream, exp ); 
	}
		
	public override void Deserialize( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref hero_no ); 
		Deserialize( ref stream, ref level ); 
		Deserialize( ref stream, ref exp ); 
	}
}

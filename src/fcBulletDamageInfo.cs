using UnityEngine;

// 데미지 정보
public class fcBulletDamageInfo
{
	public fcBulletDamageInfo()
	{
	}

	public ulong					_damage_id;							// 데미지 아이디
	public AttackInfo				_attack_info = new AttackInfo();	// 공격 정보
	public ReactionInfo				_reaction_info = new ReactionInfo();// 반응 정보
}

/*
 * Moves one battle character to a server x/z position and then adjusts its running action. A Rush
 * ends with its arrival animation and the skill button switched to SkillAttack. A SkillAttack
 * state gets a lerp target and, if the character has a target, faces it.
 */
using UnityEngine;

public class alnoDex_Packet_SetPositionAck : fcGameMessage
{
	float posx;
	float posz;
	ushort hero_no;

	public alnoDex_Packet_SetPositionAck()
	{
	}
	public override bool p_is_battle_message
	{
		get { return true; }
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_SetPositionAck pPacket = new fcPacket_SetPositionAck();
		pPacket.ByteToPacket(pData);

		hero_no = pPacket.hero_no;
		posx = pPacket.posx;
		posz = pPacket.posz;
	}

	public override bool Update()
	{
		fcCharacter pCharacter = fcBattleManager.Instance.GetCharacter(hero_no);
        if (pCharacter != null )
        {
            pCharacter.SetPositionV2(posx, posz);

            if (pCharacter.p_state == fcE_Character_State.Rush)
            {
                pCharacter.animation.PlayArrivalActive();

                fcSyncSendInfoExtend.Notify(new fcSyncSendinfo_BattleSkillButtonState(pCharacter.battleId, pCharacter.useSkillKey, fcBattleUI_SkillButton.fcE_Sub_Type.SkillAttack));
            }
            else if ( pCharacter.p_state == fcE_Character_State.SkillAttack )
            {
                // The cast gives null if the current state object is not a skill state, and then
                // nothing else runs.
                fcCharacterStateSkillBase pStateSkill = pCharacter.GetState( pCharacter.p_state ) as fcCharacterStateSkillBase;
                if ( pStateSkill != null )
                {
                    pStateSkill.SetLerp_Pos( new Vector2( posx, posz ) );

                    if ( pCharacter.targetCharacter != null )
                    {
                        Vector3 SkillAttackDir = pCharacter.targetCharacter.p_position - pCharacter.p_position;
                        // The height difference is dropped so the character only turns on the
                        // horizontal plane.
                        SkillAttackDir.y = 0;
                        SkillAttackDir.Normalize();
                        // The old direction is kept when the target stands on the same x/z spot,
                        // since the normalized vector is then zero.
                        if ( SkillAttackDir != Vector3.zero )
                        {
                            pCharacter.SetDirection( SkillAttackDir );
                        }                            
                    }                        
                }            
            }            
        }        

		return false;
	}
}

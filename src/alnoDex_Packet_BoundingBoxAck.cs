/*
 * Copies four corner points of a box, x and z only, for one battle character into its debugLineX
 * and debugLineZ arrays, with corner n going to index n-1. SetData keeps the values, and Update
 * writes them only if the battle id resolves to a character; otherwise they are dropped.
 */
using UnityEngine;

public class alnoDex_Packet_BoundingBoxAck : fcGameMessage
{
	ushort battle_id;

	float pos1_x;
	float pos1_z;
	float pos2_x;
	float pos2_z;
	float pos3_x;
	float pos3_z;
	float pos4_x;
	float pos4_z;

	public alnoDex_Packet_BoundingBoxAck()
	{

	}
	public override bool p_is_battle_message
	{
		get { return true; }
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_BoundingBoxAck pPacket = new fcPacket_BoundingBoxAck();
		pPacket.ByteToPacket(pData);

		battle_id = pPacket.battle_id;

		pos1_x = pPacket.pos1_x;
		pos1_z = pPacket.pos1_z;
		pos2_x = pPacket.pos2_x;
		pos2_z = pPacket.pos2_z;
		pos3_x = pPacket.pos3_x;
		pos3_z = pPacket.pos3_z;
		pos4_x = pPacket.pos4_x;
		pos4_z = pPacket.pos4_z;
	}

	public override bool Update()
	{
		fcCharacter pCharacter = fcBattleManager.Instance.GetCharacter(battle_id);
		if (pCharacter != null)
		{
			pCharacter.debugLineX[0] = pos1_x;
			pCharacter.debugLineX[1] = pos2_x;
			pCharacter.debugLineX[2] = pos3_x;
			pCharacter.debugLineX[3] = pos4_x;

			pCharacter.debugLineZ[0] = pos1_z;
			pCharacter.debugLineZ[1] = pos2_z;
			pCharacter.debugLineZ[2] = pos3_z;
			pCharacter.debugLineZ[3] = pos4_z;
		}
		return false;
	}
}

/*
 * Handles the server's world boss fever notice: SetData decodes the on/off flag from the packet
 * bytes, then Update starts or ends fever in the battle manager and shows the matching fever UI.
 */
using UnityEngine;

public class alnoDex_Packet_NotifyWorldBossFeverTimeAck : fcGameMessage
{
	bool run_fever_time;

	public	alnoDex_Packet_NotifyWorldBossFeverTimeAck()	{}

	public	override void SetData(byte[] pData)
	{
		fcPacket_NotifyWorldBossFeverTimeAck	packet = new fcPacket_NotifyWorldBossFeverTimeAck();
		packet.ByteToPacket(pData);
		
		this.run_fever_time = packet.run_fever_time;
	}

	public	override bool Update()
	{
		// When no battle UI instance exists, the fever change is skipped entirely and the flag is
		// not applied.
		if(null == fcBattleUIManager.instance)
			return false;

		if(run_fever_time)
		{
			fcSingleton<fcBattleManager>.Instance.StartWorldBossFever();
		}
		else
		{
			fcSingleton<fcBattleManager>.Instance.EndtWorldBossFever();
		}

		fcBattleUIManager.instance.ShowWorldBossFever(run_fever_time);

		return false;
	}
}

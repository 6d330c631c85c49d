/*
 * Stores the star gate info sent by the server in player info. It then writes the resulting
 * _startRemain value, in ToBinary form, into the local game config under the star-gate alarm key
 * and saves the config.
 */
using UnityEngine;

public class alnoDex_Packet_GetStarGateInfoAck : fcGameMessage
{
    public fcPacket_GetStarGateInfoAck _ack = new fcPacket_GetStarGateInfoAck();

	public alnoDex_Packet_GetStarGateInfoAck()
	{

	}

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
        fcSingleton<fcPlayerInfo>.Instance.UpdateStarGeteInfo(_ack.stargateinfo);

        // 스타게이트 was 푸쉬 : 획득한 스타게이트에 대한 local 패스 저장
        fcGameConfig.Set(fcGameManager.Alarm.Alarm_StarGate.ToString(), fcSingleton<fcPlayerInfo>.Instance._starGateInfo._startRemain.ToBinary());
        fcGameConfig.Save();

        return false;
	}
}

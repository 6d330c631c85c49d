/*
 * Applies a star gate reward. Update records each nonzero hero key in the reply as a used
 * star-gate hero, then passes the full key list, zeros included, to the hot-time dungeon popup.
 */
using UnityEngine;

public class alnoDex_Packet_ReceiveStarGateRewardAck : fcGameMessage
{
    public fcPacket_ReceiveStarGateRewardAck _ack = new fcPacket_ReceiveStarGateRewardAck();

	public alnoDex_Packet_ReceiveStarGateRewardAck()
	{

	}

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
        for (int i = 0; i < _ack.heroKey_list.Length; i++)
        {
            if (_ack.heroKey_list[i] == 0)
            {
                continue;
            }            

            fcSingleton<fcPlayerInfo>.Instance.AddStartGateUseHero(_ack.heroKey_list[i]);
        }

        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_HotTimeDungeonPopup, (int)fcUI_HotTimeDungeonPopup.fcE_Sub_Type.ReceiveStarGate, _ack.heroKey_list);

        return false;
	}
}

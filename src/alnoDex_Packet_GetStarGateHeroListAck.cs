/*
 * Receives, possibly over several replies, the heroes recorded as used at the star gate. Update
 * adds the first _hero_key_list_cnt keys from each reply to player info. Once a reply is marked
 * complete, it tells the hero lobby to show the star-gate hero list.
 */
using UnityEngine;
using System.Collections.Generic;
public class alnoDex_Packet_GetStarGateHeroListAck : fcGameMessage
{
    private List<ushort> _uesHeroKeys = new List<ushort>();

    public fcPacket_GetStarGateHeroListAck _ack = new fcPacket_GetStarGateHeroListAck();

	public alnoDex_Packet_GetStarGateHeroListAck()
	{

	}

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
        for (int i = 0; i < _ack._hero_key_list_cnt; i++)
        {
            fcSingleton<fcPlayerInfo>.Instance.AddStartGateUseHero(_ack.heroKey_list[i]);
        }

        if (_ack.send_complete)
        {
            fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_Lobby, (int)fcUI_Lobby.fcE_Sub_Type.StarGateHeroList);
        }     

        return false;
	}
}

//필요한 namespace를 추가하는 부분입니다.
using UnityEngine;

//필요한 다른 파일을 지정할 수 있습니다.
//유니티에서 선언해준 타입을 쓸 수 있습니다.
public class fcPacketHandler_HeroDefense : fcPacketHandler
{
    #region override 함수

    /// <summary>
    /// 외부에서 해당 타입의 패킷을 핸들러에 존재하는지 찾는 함수
    /// </summary>
    public override fcGameMessage FindPacketMessage(fcPacketType eType)
    {

        // Each listed type yields a new acknowledgement object, and any other type returns null.
        fcGameMessage pMessage = null;
        switch (eType)
        {
            case fcPacketType.Packet_RegisterHeroDefenseMatchInfoAck:
                pMessage = new alnoDex_Packet_RegisterHeroDefenseMatchInfoAck();
                break;

            case fcPacketType.Packet_UnregisterHeroDefenseMatchInfoAck:
                pMessage = new alnoDex_Packet_UnregisterHeroDefenseMatchInfoAck();
                break;

            case fcPacketType.Packet_StartHeroDefenseAck:
                pMessage = new alnoDex_Packet_StartHeroDefenseAck();
                break;

            case fcPacketType.Packet_HeroDefenseCreateHeroAck:
                pMessage = new alnoDex_Packet_HeroDefenseCreateHeroAck();
                break;

            case fcPacketType.Packet_HeroDefenseDeckAck:
                pMessage = new alnoDex_Packet_HeroDefenseDeckAck();
                break;

            case fcPacketType.Packet_HeroDefenseNextDeckAck:
                pMessage = new alnoDex_Packet_HeroDefenseNextDeckAck();
                break;

            case fcPacketType.Packet_SetHeroDefenseDeckAck:
                pMessage = new alnoDex_Packet_SetHeroDefenseDeckAck();
                break;

            case fcPacketType.Packet_GetHeroDefenseDeckAck:
                pMessage = new alnoDex_Packet_GetHeroDefenseDeckAck();
                break;

            case fcPacketType.Packet_SetAiHeroDefenseDeckAck:
                pMessage = new alnoDex_Packet_SetAiHeroDefenseDeckAck();
                break;

            case fcPacketType.Packet_HeroDefenseUpdateMaxManaAck:
                pMessage = new alnoDex_Packet_HeroDefenseUpdateMaxManaAck();
                break;

        }

        return pMessage;
    }
    #endregion override 함수

    #region 외부 호출 함수 선언

	public void RegisterHeroDefenseMatchInfoReq()
	{
	    fcPacket_RegisterHeroDefenseMatchInfoReq req = new fcPacket_RegisterHeroDefenseMatchInfoReq();
	    // Both match registration requests carry no fields and pass false as the second Send
	    // argument.
	    fcSingleton<fcNetManager>.Instance.Send(req, false, 10f);
	}

	public void UnregisterHeroDefenseMatchInfoReq()
	{
	    fcPacket_UnregisterHeroDefenseMatchInfoReq req = new fcPacket_UnregisterHeroDefenseMatchInfoReq();
	    fcSingleton<fcNetManager>.Instance.Send(req, false, 10f);
	}

    public void HeroDefenseCreateHeroReq(Vector3 position, int deck_index)
    {
        fcPacket_HeroDefenseCreateHeroReq req = new fcPacket_HeroDefenseCreateHeroReq();
        // The position is split into three separate float fields; deck_index is narrowed to a
        // byte, so only values 0 to 255 are sent unchanged.
        req.pos_x = position.x;
        req.pos_y = position.y;
        req.pos_z = position.z;
		req.deck_index = (byte)deck_index;

		fcSingleton<fcNetManager>.Instance.Send(req, false, 10f);
    }

    public void SetHeroDefenseDeckReq(ulong[] hero_no_list)
    {
        fcPacket_SetHeroDefenseDeckReq req = new fcPacket_SetHeroDefenseDeckReq();
        // Copies up to thirty hero numbers; the loop stops at the end of a shorter array, leaving
        // later slots as the request created them, and ignores entries past the thirtieth.
        for (int i = 0; i < 30; ++i)
        {
            if (i >= hero_no_list.Length || i >= 30)
                break;


			req.hero_no_list[i] = hero_no_list[i];
        }
        // Unlike the other requests in this file, the deck is sent with true as the second Send
        // argument.
        fcSingleton<fcNetManager>.Instance.Send(req, true, 10f);
    }

    #endregion 외부 호출 함수 선언
}

/*
 * Builds and sends requests for player-wide systems such as tutorials, decks, hero stories,
 * talents, stamina, rewards, coupons, rankings and invite events, and maps the matching
 * acknowledgement types to message objects. FindPacketMessage is the receive side: given a packet
 * type, it returns a fresh message instance for the caller to fill. Each Req method creates a
 * fcPacket_* object, copies its arguments into it and passes it to fcNetManager.Send. Most calls
 * pass true and 10 as the extra Send arguments. The tutorial, attendance, in-game time reward info
 * and ranking requests pass false instead, and the tutorial request also passes 0.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class fcPacketHandler_System : fcPacketHandler
{
	/// <summary>
	/// Exposed by reference through lstHeroStoryInfoTemp, so callers share and can change the same
	/// instance. It starts empty and is not reassigned in this class.
	/// </summary>
	protected List<HeroStoryInfo> _lstHeroStoryInfoTemp = new List<HeroStoryInfo>();
	public List<HeroStoryInfo> lstHeroStoryInfoTemp{ get{ return _lstHeroStoryInfoTemp; } }

	public fcPacketHandler_System() { } 

	/// <summary>
	/// Creates a new message object on every call, so no instance is shared between received
	/// packets. Any type not listed, including request types and the world boss acks, yields null.
	/// </summary>
	public override fcGameMessage FindPacketMessage(fcPacketType eType)
	{
		fcGameMessage TGM = null;
		switch (eType)
		{
		case fcPacketType.Packet_GetPlayerInfoAck:		TGM = new alnoDex_Packet_GetPlayerInfoAck();	break;
		case fcPacketType.Packet_GetLoginPlayerInfoAck:		TGM = new alnoDex_Packet_GetLoginPlayerInfoAck();	break;
		case fcPacketType.Packet_AddCaratAck:			TGM = new alnoDex_Packet_AddCaratAck();		break;
		case fcPacketType.Packet_AddGoldAck:			TGM = new alnoDex_Packet_AddGoldAck();			break;
		case fcPacketType.Packet_CompleteTutorialAck:			TGM = new alnoDex_Packet_CompleteTutorialAck();			break;
		case fcPacketType.Packet_TutorialInfoAck:			TGM = new alnoDex_Packet_TutorialInfoAck();			break;
		case fcPacketType.Packet_AddHonorAck:			TGM = new alnoDex_Packet_AddHonorAck();			break;
		case fcPacketType.Packet_AddMileageAck:			TGM = new alnoDex_Packet_AddMileageAck();			break;
		case fcPacketType.Packet_GetCaratAck:			TGM = new alnoDex_Packet_GetCaratAck();			break;
		case fcPacketType.Packet_GetGoldAck:			TGM = new alnoDex_Packet_GetGoldAck();			break;
		case fcPacketType.Packet_GetHonorAck:			TGM = new alnoDex_Packet_GetHonorAck();			break;
		case fcPacketType.Packet_GetMileageAck:			TGM = new alnoDex_Packet_GetMileageAck();			break;
		case fcPacketType.Packet_RewardAck:			TGM = new alnoDex_Packet_RewardAck();			break;
		case fcPacketType.Packet_SetHeroDeckAck:			TGM = new alnoDex_Packet_SetHeroDeckAck();			break;
		case fcPacketType.Packet_GetHeroDeckListAck:			TGM = new alnoDex_Packet_GetHeroDeckListAck();			break;
		case fcPacketType.Packet_GetPlayerDeckSlotInfoListAck:			TGM = new alnoDex_Packet_GetPlayerDeckSlotInfoListAck();			break;
		case fcPacketType.Packet_ActivateWaveAck:			TGM = new alnoDex_Packet_ActivateWaveAck();			break;
		case fcPacketType.Packet_SetPlayerLevelAndExpAck:			TGM = new alnoDex_Packet_SetPlayerLevelAndExpAck();			break;
		case fcPacketType.Packet_SetPlayerCostumeLevelAndExpAck:			TGM = new alnoDex_Packet_SetPlayerCostumeLevelAndExpAck();			break;
		case fcPacketType.Packet_StartHeroStoryAck:                     TGM = new alnoDex_Packet_StartHeroStoryAck();      break;
        case fcPacketType.Packet_GetHeroStoryAck:                       TGM = new alnoDex_Packet_GetHeroStoryAck();        break;
        case fcPacketType.Packet_UpdateHeroStoryAck:                    TGM = new alnoDex_Packet_UpdateHeroStoryAck();     break;
        case fcPacketType.Packet_SetTalentPointAck:                     TGM = new alnoDex_Packet_SetTalentPointAck();      break;
        case fcPacketType.Packet_GetPlayerTalentInfoListAck:            TGM = new alnoDex_Packet_GetPlayerTalentInfoListAck();      break;
        case fcPacketType.Packet_UpgradePlayerTalentInfoAck:            TGM = new alnoDex_Packet_UpgradePlayerTalentInfoAck();      break;
        case fcPacketType.Packet_ResetPlayerTalentInfoAck:              TGM = new alnoDex_Packet_ResetPlayerTalentInfoAck();        break;
		case fcPacketType.Packet_GetStaminaByTypeAck:                   TGM = new alnoDex_Packet_GetStaminaByTypeAck();			 break;
		case fcPacketType.Packet_AddCostumeAck:                         TGM = new alnoDex_Packet_AddCostumeAck();			 break;
		case fcPacketType.Packet_GetStaminaListAck:						TGM = new alnoDex_Packet_GetStaminaListAck();			break;
		case fcPacketType.Packet_AddStaminaByTypeAck:                   TGM = new alnoDex_Packet_AddStaminaByTypeAck();			break;
		case fcPacketType.Packet_GetPlayerBuffInfoListAck:              TGM = new alnoDex_Packet_GetPlayerBuffInfoListAck();       break;
	    case fcPacketType.Packet_AddPlayerBuffInfoAck:                  TGM = new alnoDex_Packet_AddPlayerBuffInfoAck();           break; 
		case fcPacketType.Packet_GetMinimapEventInfoListAck:			TGM = new alnoDex_Packet_GetMinimapEventInfoListAck();		break;
		case fcPacketType.Packet_GetMinimapEventInfoAck:				TGM = new alnoDex_Packet_GetMinimapEventInfoAck();			break;
		case fcPacketType.Packet_GetMinimapEventRewardAck:				TGM = new alnoDex_Packet_GetMinimapEventRewardAck();		break;
		case fcPacketType.Packet_AttendInfoAck:							TGM = new alnoDex_Packet_AttendInfoAck();					break;
		case fcPacketType.Packet_InGameTimeRewardInfoAck:               TGM = new alnoDex_Packet_InGameTimeRewardInfoAck();        break;
		case fcPacketType.Packet_ReceiveInGameTimeRewardAck:            TGM = new alnoDex_Packet_ReceiveInGameTimeRewardAck();     break;
		case fcPacketType.Packet_UseCouponAck:                          TGM = new alnoDex_Packet_UseCouponAck();                   break;
		case fcPacketType.Packet_GetPlayerRankingInfoAck:               TGM = new alnoDex_Packet_GetPlayerRankingInfoAck();        break;
		case fcPacketType.Packet_SyriRoFigureRewardAck:			TGM = new alnoDex_Packet_SyriRoFigureRewardAck();		break;
		case fcPacketType.Packet_SpamInviteInfoListAck:                 TGM = new alnoDex_Packet_SpamInviteInfoListAck();          break;
        case fcPacketType.Packet_UpdateSpamInviteInfoAck:               TGM = new alnoDex_Packet_UpdateSpamInviteInfoAck();        break;
        case fcPacketType.Packet_ReceiveSpamInviteRewardAck:            TGM = new alnoDex_Packet_ReceiveSpamInviteRewardAck();     break;
		case fcPacketType.Packet_RecommendPlayerAck:						TGM = new alnoDex_Packet_RecommendPlayerAck();					break;
		case fcPacketType.Packet_RecommendRewardInfoAck:						TGM = new alnoDex_Packet_RecommendRewardInfoAck();						break;
case fcPacketType.Packet_ReceiveRecommendRewardAck:						TGM = new alnoDex_Packet_ReceiveRecommendRewardAck();						break;
	    
                
        // The Kakao invite and Tapjoy acknowledgements are matched in the same switch. A new ack
        // type needs its own case here, or it maps to null.
        case fcPacketType.Packet_GetKakaoInviteEventListAck: TGM = new alnoDex_Packet_GetKakaoInviteEventListAck(); break;
        case fcPacketType.Packet_SetKakaoInviteEventAck: TGM = new alnoDex_Packet_SetKakaoInviteEventAck(); break;
            case fcPacketType.Packet_ReceiveKakaoInviteEventRewardAck: TGM = new alnoDex_Packet_ReceiveKakaoInviteEventRewardAck(); break;
			case fcPacketType.Packet_GetKakaoInviteEventRewardInfoAck: TGM = new alnoDex_Packet_GetKakaoInviteEventRewardInfoAck(); break;
            case fcPacketType.Packet_NotifyTapjoyRewardAck: TGM = new alnoDex_Packet_NotifyTapjoyRewardAck(); break;
        }
		return TGM;
	}

	// 튜토리얼 완료 요청
	public void Packet_CompleteTutorialReq(int key)
	{
		fcPacket_CompleteTutorialReq packet = new fcPacket_CompleteTutorialReq();
		packet.tutorial_key = key;
		
		// Carries only the tutorial key and is sent with false and 0 as the other Send arguments.
		fcSingleton<fcNetManager>.Instance.Send(packet, false, 0f);
	}
	
	/// <summary>
	/// Sends the five hero numbers of one local deck. An index outside 0 to 4, such as 5 or -1,
	/// returns without sending anything.
	/// </summary>
	public void Packet_SetHeroDeckReq(int deckIndex)
	{
		// 덱 인덱스 확인
		if( deckIndex < 0 || deckIndex >= 5)
		{
			return;
		}
		
		// 덱 확인 < 해당 덱에 해당 하는 게임 정보 얻기
		HeroInfo[] list = fcSingleton<fcPlayerInfo>.Instance.deckInfo[deckIndex];
		
		// A null deck at that index also ends the call silently, with no packet built.
		if(list == null)
		{
			return;
		}
		
		// 패킷 구성
		fcPacket_SetHeroDeckReq packet = new fcPacket_SetHeroDeckReq();
		// The cast to byte cannot lose data, because deckIndex has already been checked to be 0 to
		// 4.
		packet.hero_deck_type = (byte)deckIndex;
		// Exactly five slots are copied, so the deck array must hold at least five entries. An
		// empty slot is sent as hero number 0, so heroes 11, null, 12, null, null become 11, 0,
		// 12, 0, 0.
		for(int i = 0 ; i < 5 ; ++i)
		{
			packet.hero_no_list[i] = list[i] != null ? list[i].hero_no : 0;
		}
		
		// 패킷 전송
		fcSingleton<fcNetManager>.Instance.Send(packet, true, 10f);
	}
	

	/// <summary>
	/// Sends the story key together with the auto play flag chosen by the caller.
	/// </summary>
	public void Packet_StartHeroStroyReq(int hero_story_key,bool isAutoPlay)
	{
		fcPacket_StartHeroStoryReq packet = new fcPacket_StartHeroStoryReq();
		packet.hero_story_key = hero_story_key;
		packet.is_auto_play = isAutoPlay;
		fcSingleton<fcNetManager>.Instance.Send(packet, true, 10f);
	}

	public void Packet_GetHeroStoryReq()
	{
		// No fields are set before sending.
		fcPacket_GetHeroStoryReq packet = new fcPacket_GetHeroStoryReq();
		fcSingleton<fcNetManager>.Instance.Send(packet, true, 10f);
	}

	public void Packet_UpgradePlayerTalentInfoReq(int presetIndex,TalentInfoPreset talentinfo)
	{
		fcPacket_UpgradePlayerTalentInfoReq packet = new fcPacket_UpgradePlayerTalentInfoReq();
		// The preset index is cast to byte, so values above 255 wrap; 257 is sent as 1. The talent
		// data is passed to Copy on the packet's existing _playerTalentInfo rather than assigned.
		packet._preset_index = (byte)presetIndex;
		packet._playerTalentInfo.Copy(talentinfo);
		fcSingleton<fcNetManager>.Instance.Send(packet, true, 10f);
	}

	public void Packet_GetStaminaByType( byte stamina_type )
	{
		fcPacket_GetStaminaByTypeReq packet = new fcPacket_GetStaminaByTypeReq();
		// The stamina type byte is passed through unchecked.
		packet.stamina_type = stamina_type;
		fcSingleton<fcNetManager>.Instance.Send(packet, true, 10f);
	}

	public void Packet_GetMinimapEventRewardReq(int index, bool is_advertisement)
	{
		fcPacket_GetMinimapEventRewardReq packet = new fcPacket_GetMinimapEventRewardReq();
		// Sends the event index together with the is_advertisement flag given by the caller.
		packet.index = index;
		packet.is_advertisement = is_advertisement;
		fcSingleton<fcNetManager>.Instance.Send( packet, true, 10f );
	}

	public void Packet_ReceiveHeroStoryRewardReq(int groupKey)
	{
		fcPacket_ReceiveHeroStoryRewardReq packet = new fcPacket_ReceiveHeroStoryRewardReq();
		// The groupKey argument goes into the hero_story_key field.
		packet.hero_story_key = groupKey;
		fcSingleton<fcNetManager>.Instance.Send( packet, true, 10f );
	}

	public void Packet_AttendInfoReq()
	{
		fcPacket_AttendInfoReq packet = new fcPacket_AttendInfoReq();
		// Needs no arguments and is one of the requests sent with false.
		fcSingleton<fcNetManager>.Instance.Send( packet, false, 10f );
	}

	public void Packet_InGameTimeRewardInfoReq()
	{
		fcPacket_InGameTimeRewardInfoReq packet = new fcPacket_InGameTimeRewardInfoReq();
		fcSingleton<fcNetManager>.Instance.Send( packet, false, 10f );
	}

	public void Packet_ReceiveInGameTimeRewardReq(int index)
	{
		fcPacket_ReceiveInGameTimeRewardReq packet = new fcPacket_ReceiveInGameTimeRewardReq();
		packet.index = index;
		fcSingleton<fcNetManager>.Instance.Send( packet, true, 10f );
	}

	public void Packet_UseCouponReq(string coupon_code)
	{
		fcPacket_UseCouponReq packet = new fcPacket_UseCouponReq();
		// string.CopyTo copies the code's characters into the packet's char array starting at
		// position 0. A code longer than that array throws ArgumentOutOfRangeException, and a null
		// code throws NullReferenceException. Trailing positions the code does not reach keep
		// whatever values the packet set.
		coupon_code.CopyTo(0, packet.coupon_code, 0, coupon_code.Length);
		fcSingleton<fcNetManager>.Instance.Send(packet, true, 10f);
	}

	public void Packet_GetPlayerRankingInfoReq()
	{
		fcPacket_GetPlayerRankingInfoReq packet = new fcPacket_GetPlayerRankingInfoReq();
		fcSingleton<fcNetManager>.Instance.Send( packet, false, 10f );
	}

	public void Packet_SyriRoFigureRewardReq(string pco_code)
	{
		fcPacket_SyriRoFigureRewardReq packet = new fcPacket_SyriRoFigureRewardReq();
		// Uses the same copy as for coupons: pco_code must fit in the packet's char array, so a 10
		// character code needs at least 10 slots.
		pco_code.CopyTo(0, packet.pco_code, 0, pco_code.Length);
		fcSingleton<fcNetManager>.Instance.Send(packet, true, 10f);
	}

	public void Packet_SpamInviteInfoListReq()
	{
		fcPacket_SpamInviteInfoListReq packet = new fcPacket_SpamInviteInfoListReq();
		fcSingleton<fcNetManager>.Instance.Send(packet, true, 10f); 
	}

	public void Packet_UpdateSpamInviteInfoReq(int key, byte add_value)
	{
		fcPacket_UpdateSpamInviteInfoReq packet = new fcPacket_UpdateSpamInviteInfoReq();
		packet.key = key;
		// add_value is a byte, so only 0 to 255 can be sent per call.
		packet.add_value = add_value;
		fcSingleton<fcNetManager>.Instance.Send(packet, true, 10f);
	}

	public void Packet_ReceiveSpamInviteRewardReq(int key)
	{
		fcPacket_ReceiveSpamInviteRewardReq packet = new fcPacket_ReceiveSpamInviteRewardReq();
		packet.key = key;
		fcSingleton<fcNetManager>.Instance.Send(packet, true, 10f);
	}

	public void Packet_RecommendPlayerReq(string nick_name)
	{
		fcPacket_RecommendPlayerReq packet = new fcPacket_RecommendPlayerReq();
		// The nickname is copied the same way. Its length is bounded by the packet's nick_name
		// array, and no terminator is written after it.
		nick_name.CopyTo(0, packet.nick_name, 0, nick_name.Length);
		fcSingleton<fcNetManager>.Instance.Send(packet, true, 10f);
	}

	public void Packet_RecommendRewardInfoReq()
	{
		fcPacket_RecommendRewardInfoReq packet = new fcPacket_RecommendRewardInfoReq();
		fcSingleton<fcNetManager>.Instance.Send(packet, true, 10f);
	}

	public void Packet_ReceiveRecommendRewardReq(byte index)
	{
		fcPacket_ReceiveRecommendRewardReq packet = new fcPacket_ReceiveRecommendRewardReq();
		// The reward index is a byte chosen by the caller and is not range-checked here.
		packet.index = index;
		fcSingleton<fcNetManager>.Instance.Send(packet, true, 10f);
	}

    public void Packet_GetKakaoInviteEventListReq()
    {
        fcPacket_GetKakaoInviteEventListReq packet = new fcPacket_GetKakaoInviteEventListReq();
        fcSingleton<fcNetManager>.Instance.Send(packet, true, 10f);
    }

    public void Packet_SetKakaoInviteEventReq(string provider_id)
    {
        fcPacket_SetKakaoInviteEventReq packet = new fcPacket_SetKakaoInviteEventReq();
        // provider_id follows the same CopyTo rule as the coupon code.
        provider_id.CopyTo(0, packet.provider_id, 0, provider_id.Length);    
        fcSingleton<fcNetManager>.Instance.Send(packet, true, 10f);
    }

    public void Packet_ReceiveKakaoInviteEventRewardReq(byte step)
    {
        fcPacket_ReceiveKakaoInviteEventRewardReq packet = new fcPacket_ReceiveKakaoInviteEventRewardReq();
        // Sends the reward step as a byte, with no check on the step before sending.
        packet.step = step;
        fcSingleton<fcNetManager>.Instance.Send(packet, true, 10f);
    }
}

/*
 * Builds community requests and sends them to the server, and maps the matching acknowledgement
 * types to new message objects. The requests cover presents, buddies, player detail views, village
 * herald messages, chat rooms, chat blocking and bans. Each request method creates a new packet,
 * copies its arguments into the packet's fields and hands it to fcNetManager.Send or the static
 * fcNetManagerExtend.Send. MoveChatRoomReq is the only one that also reads the local player number
 * from fcPlayerInfo. Strings are copied into packet char arrays with String.CopyTo; SearchBuddyReq
 * caps its copy at 20 characters, while the others copy the whole string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 커뮤니티 패킷 핸들러
/// </summary>
public class fcPacketHandler_Community : fcPacketHandler
{
    /// <summary>
    /// 패킷에 해당하는 프로그램 메시지를 찾아서 반환한다.
    /// </summary>
    /// <param name="eType"></param>
    /// <returns></returns>
    public override fcGameMessage FindPacketMessage(fcPacketType eType)
    {
        // Left null for any eType with no case below, and that null is what the caller gets.
        fcGameMessage pkMsg = null;

        switch (eType)
        {
            // 선물
            case fcPacketType.Packet_GetPresentListAck:
                {
                    pkMsg = new alnoDex_Packet_GetPresentListAck();
                }
                break;

            case fcPacketType.Packet_GetPresentListByTypeAck:
                {
                    pkMsg = new alnoDex_Packet_GetPresentListByTypeAck();
                }
                break;

            case fcPacketType.Packet_IsExistPresentAck:
                {
                    pkMsg = new alnoDex_Packet_IsExistPresentAck();
                }
                break;

            case fcPacketType.Packet_NotifyNewPresentAck:
                {
                    pkMsg = new alnoDex_Packet_NotifyNewPresentAck();
                }
                break;

            case fcPacketType.Packet_OpenPresentAck:
                {
                    pkMsg = new alnoDex_Packet_OpenPresentAck();
                }
                break;

            case fcPacketType.Packet_OpenPresentGroupAck:
                {
                    pkMsg = new alnoDex_Packet_OpenPresentGroupAck();
                }
                break;

            // 친구
            case fcPacketType.Packet_GetBuddyListAck:
                {
                    pkMsg = new alnoDex_Packet_GetBuddyListAck();
                }
                break;

            case fcPacketType.Packet_GetRequestBuddyListAck:
                {
                    pkMsg = new alnoDex_Packet_GetRequestBuddyListAck();
                }
                break;

            case fcPacketType.Packet_GetDoRequestBuddyListAck:
                {
                    pkMsg = new alnoDex_Packet_GetDoRequestBuddyListAck();
                }
                break;

            case fcPacketType.Packet_GetRecommendBuddyListAck:
                {
                    pkMsg = new alnoDex_Packet_GetRecommendBuddyListAck();
                }
                break;

            case fcPacketType.Packet_SearchBuddyAck:
                {
                    pkMsg = new alnoDex_Packet_SearchBuddyAck();
                }
                break;

            case fcPacketType.Packet_DoRequestBuddyAck:
                {
                    pkMsg = new alnoDex_Packet_DoRequestBuddyAck();
                }
                break;

            case fcPacketType.Packet_DoRequestCancelBuddyAck:
                {
                    pkMsg = new alnoDex_Packet_DoRequestCancelBuddyAck();
                }
                break;

            case fcPacketType.Packet_AcceptBuddyAck:
                {
                    pkMsg = new alnoDex_Packet_AcceptBuddyAck();
                }
                break;

            case fcPacketType.Packet_AcceptCancelBuddyAck:
                {
                    pkMsg = new alnoDex_Packet_AcceptCancelBuddyAck();
                }
                break;

            case fcPacketType.Packet_DeleteBuddyAck:
                {
                    pkMsg = new alnoDex_Packet_DeleteBuddyAck();
                }
                break;

            // 호랑이 마을 : 2017-07-04

            case fcPacketType.Packet_NotifyHeraldMessageAck:
                {
                    pkMsg = new alnoDex_Packet_NotifyHeraldMessageAck();
                }
                break;

            case fcPacketType.Packet_GetPlayerDetailInfoAck:
                {
                    pkMsg = new alnoDex_Packet_GetPlayerDetailInfoAck();
                }
                break;

            case fcPacketType.Packet_SetVisitViewTypeAck:
                {
                    pkMsg = new alnoDex_Packet_SetVisitViewTypeAck();
                }
                break;

            case fcPacketType.Packet_SendPresentBuddyAck:
                {
                    pkMsg = new alnoDex_Packet_SendPresentBuddyAck();
                }
                break;

            case fcPacketType.Packet_SendPresentTotalBuddyAck:
                {
                    pkMsg = new alnoDex_Packet_SendPresentTotalBuddyAck();
                }
                break;

            // 채팅

            case fcPacketType.Packet_JoinChatRoomAck:
                {
                    pkMsg = new alnoDex_Packet_JoinChatRoomAck();
                }
                break;

            case fcPacketType.Packet_MoveChatRoomAck:
                {
                    pkMsg = new alnoDex_Packet_MoveChatRoomAck();
                }
                break;

            case fcPacketType.Packet_GetChatPlayerInfoAck:
                {
                    pkMsg = new alnoDex_Packet_GetChatPlayerInfoAck();
                }
                break;

            case fcPacketType.Packet_Chat16Ack:
            case fcPacketType.Packet_Chat32Ack:
            case fcPacketType.Packet_Chat64Ack:
                {
                    // All three chat packet types create the same message class and pass eType to
                    // its constructor; this is the only case here that passes an argument.
                    pkMsg = new alnoDex_Packet_ChatBaseAck(eType);
                }
                break;

            //++: 2018-01-24 채팅 차단
            case fcPacketType.Packet_GetChatBlockPlayerListAck:
                {
                    pkMsg = new alnoDex_Packet_GetChatBlockPlayerListAck();
                }
                break;
            case fcPacketType.Packet_SetChatBlockPlayerAck:
                {
                    pkMsg = new alnoDex_Packet_SetChatBlockPlayerAck();
                }
                break;
            //--: 2018-01-24 채팅 차단

            case fcPacketType.Packet_GetChatPlayerRankingInfoAck:
                {
                    pkMsg = new alnoDex_Packet_GetChatPlayerRankingInfoAck();
                }
                break;

            //++2018-03-15 Expend Chatting Ban
            case fcPacketType.Packet_SetChatBanAck:
                {
                    pkMsg = new alnoDex_Packet_SetChatBanAck();
                }
                break;
            case fcPacketType.Packet_SetServerBanAck:
                {
                    pkMsg = new alnoDex_Packet_SetServerBanAck();
                }
                break;
            //--2018-03-15 Expend Chatting Ban
        }

        return pkMsg;
    }

    /// <summary>
    /// 선물 조회 요청
    /// </summary>
    public void GetPresentListReq()
    {
        // The packet is sent without setting any field.
        fcPacket_GetPresentListReq pkPacket = new fcPacket_GetPresentListReq();

        fcSingleton<fcNetManager>.Instance.Send(pkPacket, true);
    }

    /// <summary>
    /// last_present_no defaults to 0 when omitted, and both arguments are copied into the packet
    /// unchanged.
    /// </summary>
    public void GetPresentListByTypeReq(byte present_call_type,  ulong last_present_no = 0)
    {
        fcPacket_GetPresentListByTypeReq pkPacket = new fcPacket_GetPresentListByTypeReq();

        pkPacket._present_call_type = present_call_type;
        pkPacket._last_present_no = last_present_no;

        fcSingleton<fcNetManager>.Instance.Send(pkPacket, true);
    }

    /// <summary>
    /// 선물 존재 유무 확인 요청
    /// </summary>
    public void IsExistPresentReq()
    {
        fcPacket_IsExistPresentReq pkPacket = new fcPacket_IsExistPresentReq();
        // Unlike the other present requests, this one calls Send with only the packet argument.
        fcSingleton<fcNetManager>.Instance.Send(pkPacket);
    }

    /// <summary>
    /// 선물 받기 요청
    /// </summary>
    /// <param name="present_call_type">선물 타입</param>
    /// <param name="presentNo">선물 번호</param>
    public void OpenPresentReq(byte present_call_type, ulong presentNo)
    {
        fcPacket_OpenPresentReq pkPacket = new fcPacket_OpenPresentReq();

        pkPacket._present_call_type = present_call_type;
        // Type and number are passed through unchanged; nothing here checks that presentNo belongs
        // to that call type.
        pkPacket._present_no = presentNo;

        fcSingleton<fcNetManager>.Instance.Send(pkPacket, true);
    }

    /// <summary>
    /// 선물 받기 요청
    /// </summary>
    /// <param name="present_call_type">선물 타입</param>
    /// 
    public void OpenPresentGroupReq(byte present_call_type)
    {
        fcPacket_OpenPresentGroupReq pkPacket = new fcPacket_OpenPresentGroupReq();

        // Only the call type is sent and no present number is included, unlike OpenPresentReq.
        pkPacket._present_call_type = present_call_type;

        fcSingleton<fcNetManager>.Instance.Send(pkPacket, true);
    }
    #region 친구 패킷 요청 메소드

    /// <summary>
    /// 친구 목록 요청
    /// </summary>
    public void GetBuddyListReq()
    {
        // Each buddy list request in this region sends a packet with no fields set, and they
        // differ only in packet class.
        fcPacket_GetBuddyListReq pkPacket = new fcPacket_GetBuddyListReq();
        fcSingleton<fcNetManager>.Instance.Send(pkPacket, true);
    }

    /// <summary>
    /// 요청 받은 사람들의 목록 요청
    /// </summary>
    public void GetRequestBuddyListReq()
    {
        fcPacket_GetRequestBuddyListReq pkPacket = new fcPacket_GetRequestBuddyListReq();
        fcSingleton<fcNetManager>.Instance.Send(pkPacket, true);
    }

    /// <summary>
    /// 요청 한 사람들 목록 요청
    /// </summary>
    public void GetDoRequestBuddyListReq()
    {
        fcPacket_GetDoRequestBuddyListReq pkPacket = new fcPacket_GetDoRequestBuddyListReq();
        fcSingleton<fcNetManager>.Instance.Send(pkPacket, true);
    }

    /// <summary>
    /// 추천 친구 목록 요청
    /// </summary>
    public void GetRecommendBuddyListReq()
    {
        fcPacket_GetRecommendBuddyListReq pkPacket = new fcPacket_GetRecommendBuddyListReq();
        fcSingleton<fcNetManager>.Instance.Send(pkPacket, true);
    }

    /// <summary>
    /// 검색 닉네임과 비슷한 대상 목록 요청
    /// </summary>
    /// <param name="search_name">검색 닉네임</param>
    public void SearchBuddyReq(string search_name)
    {
        fcPacket_SearchBuddyReq pkPacket = new fcPacket_SearchBuddyReq();

        // The copy is capped at 20 characters, so a 25-character search name sends its first 20
        // and a 5-character name sends all 5. _buddy_nick_name must hold at least 20 characters
        // for the copy to stay in range.
        int copyLength = Math.Min(search_name.Length, 20);

        search_name.CopyTo(0, pkPacket._buddy_nick_name, 0, copyLength);

        fcSingleton<fcNetManager>.Instance.Send(pkPacket, true);
    }

    /// <summary>
    /// 대상에게 친구 요청 보내기
    /// </summary>
    /// <param name="buddy_player_no">요청 보낼 대상의 플레이어 번호</param>
    public void DoRequestBuddyReq(ulong buddy_player_no)
    {
        fcPacket_DoRequestBuddyReq pkPacket = new fcPacket_DoRequestBuddyReq();
        // The target player number is copied as given; the cancel, accept, accept-cancel and
        // delete requests below follow the same single-field pattern.
        pkPacket._buddy_player_no = buddy_player_no;
        fcSingleton<fcNetManager>.Instance.Send(pkPacket, true);
    }

    /// <summary>
    /// 대상에 대한 친구 요청 취소하기
    /// </summary>
    /// <param name="buddy_player_no">요청 보낸 대상의 플레이어 번호</param>
    public void DoRequestCancelBuddyReq(ulong buddy_player_no)
    {
        fcPacket_DoRequestCancelBuddyReq pkPacket = new fcPacket_DoRequestCancelBuddyReq();
        pkPacket._buddy_player_no = buddy_player_no;
        fcSingleton<fcNetManager>.Instance.Send(pkPacket, true);
    }

    /// <summary>
    /// 대상에 대한 친구 허락하기
    /// </summary>
    /// <param name="buddy_player_no">대상의 플레이어 번호</param>
    public void AcceptBuddyReq(ulong buddy_player_no)
    {
        fcPacket_AcceptBuddyReq pkPacket = new fcPacket_AcceptBuddyReq();
        pkPacket._buddy_player_no = buddy_player_no;
        fcSingleton<fcNetManager>.Instance.Send(pkPacket, true);
    }

    /// <summary>
    /// 대상에 대한 친구 허락 취소하기
    /// </summary>
    /// <param name="buddy_player_no">대상의 플레이어 번호</param>
    public void AcceptCancelBuddyReq(ulong buddy_player_no)
    {
        fcPacket_AcceptCancelBuddyReq pkPacket = new fcPacket_AcceptCancelBuddyReq();
        pkPacket._buddy_player_no = buddy_player_no;
        fcSingleton<fcNetManager>.Instance.Send(pkPacket, true);
    }

    /// <summary>
    /// 대상을 친구에서 삭제 요청
    /// </summary>
    /// <param name="buddy_player_no">삭제 할 대상의 플레이어 번호</param>
    public void DeleteBuddyReq(ulong buddy_player_no)
    {
        fcPacket_DeleteBuddyReq pkPacket = new fcPacket_DeleteBuddyReq();
        pkPacket._buddy_player_no = buddy_player_no;
        fcSingleton<fcNetManager>.Instance.Send(pkPacket, true);
    }

    #endregion

    /// <summary>
    /// 마을 확성기 사용 요청
    /// </summary>
    /// <param name="herald_message_no"></param>
    public void NotifyHeraldMessageReq(uint herald_message_no)
    {
        fcPacket_NotifyHeraldMessageReq pkPacket = new fcPacket_NotifyHeraldMessageReq();
        pkPacket._herald_message_no = herald_message_no;
        // The herald message number is passed through unchanged, and Send gets only the packet,
        // without the true flag the buddy requests pass.
        fcSingleton<fcNetManager>.Instance.Send(pkPacket);
    }

    #region 플레이어 상세정보 요청

    /// <summary>
    /// 플레이어 상세 정보 요청(커뮤니티 방문의경우는 본인을 포함해서 모든 경우에 적용됨)
    /// </summary>
    /// <param name="detail_player_no">상세정보 요청을 보낼 유저번호</param>
    public void GetPlayerDetailInfoReq(ulong detail_player_no, int deck_index = 0)
    {
        fcPacket_GetPlayerDetailInfoReq pkPacket = new fcPacket_GetPlayerDetailInfoReq();

        pkPacket._detail_player_no = detail_player_no;
        // deck_index defaults to 0 and is narrowed to byte, so 0 to 255 pass unchanged and 256
        // would become 0.
        pkPacket._deck_index = (byte)deck_index;

        fcSingleton<fcNetManager>.Instance.Send(pkPacket, true);
    }

    /// <summary>
    /// 커뮤니티 방문시 뷰타입 변경 메시지
    /// </summary>
    /// <param name="setViewType">변경할 뷰타입(VISIT_NONER 기본방문뷰, VISIT_MINE 내정보보기뷰)</param>
    public void SetVisitViewTypeReq(VISIT_VIEW_TYPE setViewType)
    {
        fcPacket_SetVisitViewTypeReq pkPacket = new fcPacket_SetVisitViewTypeReq();

        // The VISIT_VIEW_TYPE value is narrowed to a byte for the packet.
        pkPacket._visit_view_Type = (byte)setViewType;

        fcSingleton<fcNetManager>.Instance.Send(pkPacket, true);
    }

    #endregion

    #region 친구 선물 요청

    /// <summary>
    /// 친구에게 호랑이(우정스탬프) 선물 요청
    /// </summary>
    /// <param name="buddy_player_no">친구의 유저번호</param>
	public void SendPresentBuddyReq(ulong buddy_player_no)
    {
        fcPacket_SendPresentBuddyReq pkPacket = new fcPacket_SendPresentBuddyReq();

        // Only the buddy's player number is sent; SendPresentTotalBuddyReq below sends a packet
        // with no fields for the all-buddies case.
        pkPacket._buddy_player_no = buddy_player_no;

        fcSingleton<fcNetManager>.Instance.Send(pkPacket, true);
    }

    /// <summary>
    /// 모든 친구에게 호랑이(우정스탬프) 선물 요청
    /// </summary>
	public void SendPresentTotalBuddyReq()
    {
        fcPacket_SendPresentTotalBuddyReq pkPacket = new fcPacket_SendPresentTotalBuddyReq();

        fcSingleton<fcNetManager>.Instance.Send(pkPacket, true);
    }

    #endregion
    // ++ 2015-12-24 : 단계적 채팅룸 입장과 참여자 확인 작업. 
    // 채팅방 이동요청. 
    public void MoveChatRoomReq(ulong current_room_no, ulong next_room_no)
    {
        fcPacket_MoveChatRoomReq pkPacket = new fcPacket_MoveChatRoomReq();
        // The local player's number comes from fcPlayerInfo, not from an argument.
        pkPacket._player_no = fcSingleton<fcPlayerInfo>.Instance.p_player_no;
        // next_room_no goes into _after_room_no and current_room_no into _before_room_no, so
        // swapping the arguments would reverse the move.
        pkPacket._after_room_no = next_room_no;
        pkPacket._before_room_no = current_room_no;
        // This and the remaining chat requests in this class go through the static
        // fcNetManagerExtend.Send.
        fcNetManagerExtend.Send(pkPacket);
    }

    // 채팅플레이어 상세정보 요청
    public void GetChatPlayerInfoReq(string player_name)
    {
        fcPacket_GetChatPlayerInfoReq pkPacket = new fcPacket_GetChatPlayerInfoReq();

        // The whole name is copied into _name from index 0, and String.CopyTo throws if the name
        // is longer than that array.
        player_name.CopyTo(0, pkPacket._name, 0, player_name.Length);
        fcNetManagerExtend.Send(pkPacket);
    }

    /// <summary>
    /// 채팅방에서 유저차단요청
    /// </summary>
    /// <param name="playerNo">차단요청할 유저번호</param>
    /// <param name="player_name">차단요청할 유저이름</param>
    /// <param name="block">차단여부 : true 차단, false 차단 해제</param>
    public void SetChatBlockPlayerReq(ulong playerNo, string player_name, bool block = false)
    {
        fcPacket_SetChatBlockPlayerReq pkPacket = new fcPacket_SetChatBlockPlayerReq();

        // block defaults to false, so a call with only two arguments sends REMOVE and lifts a
        // block; passing true sends ADD.
        pkPacket._mode = (byte)(block ? (int)BLOCK_PLAYER_MODE.ADD : (int)BLOCK_PLAYER_MODE.REMOVE);
        // The player number and name are written into the packet's nested _blockPlayerInfo rather
        // than top-level fields.
        pkPacket._blockPlayerInfo._player_no = playerNo;
        // The name must fit in _blockPlayerInfo._name, or String.CopyTo throws before the packet
        // is sent.
        player_name.CopyTo(0, pkPacket._blockPlayerInfo._name, 0, player_name.Length);

        // This request and GetChatPlayerRankingInfoReq pass true as the second Send argument,
        // unlike the other chat requests here.
        fcNetManagerExtend.Send(pkPacket, true);
    }

    //랭킹 상세보기
    public void GetChatPlayerRankingInfoReq(ulong playerNo)
    {
        fcPacket_GetChatPlayerRankingInfoReq pkPacket = new fcPacket_GetChatPlayerRankingInfoReq();

        // Only the target player number is sent.
        pkPacket._playerNo = playerNo;

        fcNetManagerExtend.Send(pkPacket, true);
    }

    //++2018-03-15 Expend Chatting Ban
    /// <summary>
    /// 채팅 차단
    /// </summary>
    /// <param name="banPlayerNo">플레이어번호</param>
    /// <param name="time">차단 횟수</param>
    public void SetChatBanReq(ulong banPlayerNo, int time)
    {
        // Chat bans and server bans carry the same two fields, the banned player number and time,
        // and differ only in packet class.
        fcPacket_SetChatBanReq pkPacket = new fcPacket_SetChatBanReq();

        pkPacket._ban_player_no = banPlayerNo;                      //차단 번호
        pkPacket._time = time;                                      //차단 횟수

        fcNetManagerExtend.Send(pkPacket);
    }

    /// <summary>
    /// 서버 차단
    /// </summary>
    /// <param name="banPlayerNo">플레이어번호</param>
    /// <param name="time">차단 횟수</param>
    public void SetServerBanReq(ulong banPlayerNo, int time)
    {
        fcPacket_SetServerBanReq pkPacket = new fcPacket_SetServerBanReq();

        pkPacket._ban_player_no = banPlayerNo;                      //차단 번호
        pkPacket._time = time;                                      //차단 횟수

        // Sent with only the packet argument, the same as SetChatBanReq.
        fcNetManagerExtend.Send(pkPacket);
    }
    //--2018-03-15 Expend Chatting Ban
}

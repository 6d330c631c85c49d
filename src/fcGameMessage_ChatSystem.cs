/*
 * Handles the chat server's replies for joining and moving rooms, incoming chat lines, whisper
 * target lookups, block list changes, rank lookups and bans. Each class decodes the raw bytes into
 * a packet object in SetData, and Update checks the result code before acting. Room changes update
 * the chat manager's current room and the saved last channel. Incoming lines go into the chat
 * manager's queue. Outcomes are pushed to open windows with fcUIManager.SendUIMessage or shown in
 * system message boxes.
 */
using UnityEngine;
using System;

//fcPacketType.Packet_JoinChatRoomAck 					= 932,	// 채팅방에 입장을 했다.
public class alnoDex_Packet_JoinChatRoomAck : fcGameMessage
{
    public fcPacket_JoinChatRoomAck _ack = new fcPacket_JoinChatRoomAck();

    public alnoDex_Packet_JoinChatRoomAck()
    {}

    public override void SetData(byte[] pData)
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
    {
        // On failure only an assert log is written; the current room and the saved channel stay as
        // they were.
        if (_ack._result != (byte)CHAT_RETURN_CODE.Success)
        {
            fcAssert.Log("Failed To JoinChatRoom!");
            return false;
        }
        // The order is fixed: the current room is set, then the channel to restore is saved, and
        // only then is the chat popup told that a room was joined.
        fcSingleton<fcChatManager2>.Instance.SetCurrentRoom_NO(_ack._room_no);
        
        uint defaultChannelHash = string_Expension.Hash(fcSingleton<fcChatManager2>.Instance.GetDefaultChannelName());
        // The upper 32 bits of the joined room number hold a channel name hash, matched against
        // the default channel name hash.
        uint lastChannelHash = (uint)(_ack._room_no >> 32);

        // If the joined channel is the default one, 0 is saved so the default is used next
        // time; otherwise the new room number is kept.
        if (defaultChannelHash == lastChannelHash)
            fcSingleton<fcUserConfig>.Instance.SetLastChannelNumber(0ul);
        else
            fcSingleton<fcUserConfig>.Instance.SetLastChannelNumber(_ack._room_no);

        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_Chatting, (int)SYSTEM_CHAT_REFRESH_TYPE.SYSTEM_ROOM_JOIN);

        return false;
    }
}

//fcPacketType.Packet_MoveChatRoomAck 					= 933,	// 채팅 방을 옮겼을때 결과
public class alnoDex_Packet_MoveChatRoomAck : fcGameMessage
{
    public fcPacket_MoveChatRoomAck _ack = new fcPacket_MoveChatRoomAck();

    public alnoDex_Packet_MoveChatRoomAck()
    {}

    public override void SetData(byte[] pData)
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
    {
        // Only FullChatRoom shows a message to the player. Every other failure code is only
        // logged, and in both cases the current room is left unchanged.
        if (_ack._result != (byte)CHAT_RETURN_CODE.Success)
        {
            CHAT_RETURN_CODE retCode = (CHAT_RETURN_CODE)_ack._result;
            switch (retCode)
            {
                case CHAT_RETURN_CODE.FullChatRoom:
                    {
                        string comment = fcSingleton<fcGameText>.Instance.GetText("UI_Chat_Change_Error");
                        fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(comment, fcE_MESSAGEBOX_TYPE.OK);
                        break;
                    }
                default:
                    fcAssert.Log("Failed To MoveChatRoom!");
                    return false;
            }
            return false;
        }
        fcSingleton<fcChatManager2>.Instance.SetCurrentRoom_NO(_ack._after_room_no);
        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_Chatting, (int)SYSTEM_CHAT_REFRESH_TYPE.SYSTEM_ROOM_JOIN);
        // Unlike a join, a move always saves the new room number as the last channel, with no
        // check against the default channel hash.
        fcSingleton<fcUserConfig>.Instance.SetLastChannelNumber(_ack._after_room_no);
        return false;
    }
}

//fcPacketType.Packet_Chat16Ack 						= 934,	// 16 바이트 Msg 입니다 (월드 & 길드)
//fcPacketType.Packet_Chat32Ack 						= 935,	// 32 바이트 Msg 입니다 (월드 & 길드)
//fcPacketType.Packet_Chat64Ack 						= 936,	// 64 바이트 Msg 입니다 (월드 & 길드)
//fcPacketType.Packet_Chat64Ack 						= 937,	// 64 바이트 Msg 입니다 (whisper)
public class alnoDex_Packet_ChatBaseAck : fcGameMessage
{
    public fcPacket_ChatBaseAck _ack;

    /// <summary>
    /// Chooses the concrete packet layout from the packet type so that SetData reads the right
    /// size. Each of the three Chat*Ack types maps to its own packet class.
    /// </summary>
    public alnoDex_Packet_ChatBaseAck(fcPacketType type)
    {
        switch (type)
        {
            case fcPacketType.Packet_Chat16Ack:
                _ack = new fcPacket_Chat16Ack();
                break;
            case fcPacketType.Packet_Chat32Ack:
                _ack = new fcPacket_Chat32Ack();
                break;
            case fcPacketType.Packet_Chat64Ack:
                _ack = new fcPacket_Chat64Ack();
                break;
        }
    }

    public override void SetData(byte[] pData)
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
    {        
        // For failures, an offline target, a player you blocked and a player who blocked you each
        // get their own text; any other code is only logged and the line is not queued.
        if (_ack._result != (byte)CHAT_RETURN_CODE.Success)
        {
            CHAT_RETURN_CODE retCode = (CHAT_RETURN_CODE)_ack._result;
            switch (retCode)
            {
                case CHAT_RETURN_CODE.NotFoundPlayer:
                    {
                        string comment = fcSingleton<fcGameText>.Instance.GetText("UI_Chat_User_not_Login");
                        fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(comment, fcE_MESSAGEBOX_TYPE.OK);
                        break;
                    }
                case CHAT_RETURN_CODE.BlockedPlayer:
                    {
                        string comment = fcSingleton<fcGameText>.Instance.GetText("UI_ChatMenu_Sendwhisper_Desc2");
                        fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(comment, fcE_MESSAGEBOX_TYPE.OK);
                        break;
                    }
                case CHAT_RETURN_CODE.BlockedMe:
                    {
                        string comment = fcSingleton<fcGameText>.Instance.GetText("UI_ChatMenu_Sendwhisper_Desc1");
                        fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(comment, fcE_MESSAGEBOX_TYPE.OK);
                        break;
                    }
                default:
                    fcAssert.Log("Failed To Send ChatMessage. error!");
                    return false;
            }
            return false;
        }
        
        // On success the line is queued first, with its chat type, receiver and sender numbers,
        // converted name and text, and auth level. Only after that is any UI told.
        fcSingleton<fcChatManager2>.Instance.AddChatQueue(_ack._type, _ack._recv_player_no,
                                                         _ack._send_player_no,
                                                         fcNetManager.ConvertString(_ack._name),
                                                         fcNetManager.ConvertString(_ack._text),
                                                         (AUTH_LEVEL)_ack._auth_level);
        if (_ack._type == (byte)CHAT_TYPE.Notice)
        {
            // Notice lines also go to the notice panel. When GetUI finds no panel, it is loaded
            // before the message is sent to it.
            fcUI_ChatWindow_Notice noticeUI = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_ChatWindow_Notice>(fcE_UI_Type.Panel_ChatNotice);
            if (noticeUI == null)
            {
                fcSingleton<fcUIManager>.Instance.LoadUI<fcUI_ChatWindow_Notice>(fcE_UI_Type.Panel_ChatNotice, fcE_Canvas_SortOrder.Notice, true);
            }
            fcUIManager.SendUIMessage(fcE_UI_Type.Panel_ChatNotice, 0, (int)_ack._type);   //. 공지 타입일 경우 
        }
        // Every accepted line, notices included, is announced to the chat popup as NEW_CHAT
        // together with its type.
        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_Chatting, (int)SYSTEM_CHAT_REFRESH_TYPE.NEW_CHAT, (int)_ack._type);       //채팅메시지로 온것을 알림
        return false;
    }
}

// 16 바이트 Msg 입니다 (월드 & 길드)
public class alnoDex_Packet_Chat16Ack : fcGameMessage
{
    /// <summary>
    /// Holds a 16-byte chat packet but does nothing in Update; alnoDex_Packet_ChatBaseAck handles this
    /// size.
    /// </summary>
    public fcPacket_Chat16Ack _ack = new fcPacket_Chat16Ack();

    public alnoDex_Packet_Chat16Ack()
    {}
    public override void SetData(byte[] pData)
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
    {
        return false;
    }
}

// 32 바이트 Msg 입니다 (월드 & 길드)
public class alnoDex_Packet_Chat32Ack : fcGameMessage
{
    /// <summary>
    /// Holds a 32-byte chat packet but does nothing in Update; alnoDex_Packet_ChatBaseAck handles this
    /// size.
    /// </summary>
    public fcPacket_Chat32Ack _ack = new fcPacket_Chat32Ack();

    public alnoDex_Packet_Chat32Ack()
    {}
    public override void SetData(byte[] pData)
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
    {
        return false;
    }
}

// 64 바이트 Msg 입니다 (월드 & 길드)
public class alnoDex_Packet_Chat64Ack : fcGameMessage
{
    /// <summary>
    /// Holds a 64-byte chat packet but does nothing in Update; alnoDex_Packet_ChatBaseAck handles this
    /// size.
    /// </summary>
    public fcPacket_Chat64Ack _ack = new fcPacket_Chat64Ack();

    public alnoDex_Packet_Chat64Ack()
    {}
    public override void SetData(byte[] pData)
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
    {
        return false;
    }
}


//fcPacketType.Packet_GetChatPlayerInfoAck 				= 940,	// 단일 플레이어의 정보를 검색했다.
public class alnoDex_Packet_GetChatPlayerInfoAck : fcGameMessage
{
    public fcPacket_GetChatPlayerInfoAck _ack = new fcPacket_GetChatPlayerInfoAck();

    public alnoDex_Packet_GetChatPlayerInfoAck()
    {}

    public override void SetData(byte[] pData)
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
    {
        // Any non-success result, whatever the code, is shown to the player as the target not
        // being logged in.
        if (_ack._result != (byte)CHAT_RETURN_CODE.Success)
        {
            string comment = fcSingleton<fcGameText>.Instance.GetText("UI_Chat_User_not_Login");
            fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(comment, fcE_MESSAGEBOX_TYPE.OK);
            return false;
        }

        // 타겟이 로그인되어있는지 정보를 받아왔다.
        fcSingleton<fcChatManager2>.Instance.SetCurrent_WhisperInfo(fcNetManager.ConvertString(_ack._name), _ack._rev_player_no);
        // Once the whisper target is stored, the chat popup is told whispering is allowed and the
        // chat item menu is closed.
        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_Chatting, (int)SYSTEM_CHAT_REFRESH_TYPE.NEW_WHISPER_ALLOWED);

        // 이 경우 ChatUI가 닫힌 상태
        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_ChatItemMenu, (int)fcChatItemMenu.fcE_Sub_Type.Close);
        return false;
    }
}

//fcPacketType.Packet_SetChatBlockPlayerAck 					= 943,	// 차단 유저 등록/해제.
public class alnoDex_Packet_SetChatBlockPlayerAck : fcGameMessage
{
    public fcPacket_SetChatBlockPlayerAck _ack = new fcPacket_SetChatBlockPlayerAck();

    public alnoDex_Packet_SetChatBlockPlayerAck()
    {}

    public override void SetData(byte[] pData)
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
    {
        if (_ack._result != (byte)BLOCK_RETURN_CODE.OK)
        {
            // comment holds a text key, not display text. It is resolved with GetText only when it
            // is not empty, so NOT_ENOUGH and any unlisted code return without a box.
            string comment = string.Empty;
            switch(_ack._result)
            {
                case (byte)BLOCK_RETURN_CODE.NOT_ENOUGH:    // 100 = 등록 할 수 없습니다. 한도 초과.
                     break;
                case (byte)BLOCK_RETURN_CODE.ALREADY_BLOCK: //101 = 이미 차단 등록했습니다.
                     comment = "UI_ChatMenu_AddBlackList_Desc3";
                     break;
            }

            if( comment != string.Empty)
            {
                fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText(comment), fcE_MESSAGEBOX_TYPE.OK);
            }
            return false;
        }

        // Any mode other than ADD is treated as a removal from the black list.
        bool isRegist = _ack._mode == (byte)BLOCK_PLAYER_MODE.ADD ? true : false;
        string refreshComment = string.Empty;
        if (isRegist)
        {
            // 블럭리스트에 업데이트.
            fcSingleton<fcChatManager2>.Instance.AddBlackListItem(fcNetManager.ConvertString(_ack._blockPlayerInfo._name), _ack._blockPlayerInfo._player_no);
            refreshComment = fcSingleton<fcGameText>.Instance.GetText("UI_ChatMenu_AddBlackList_Desc6");

            // 이 경우 ChatUI가 닫힌 상태
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_ChatItemMenu, (int)fcChatItemMenu.fcE_Sub_Type.Close);
        }
        else
        {
            // 블럭리스트에서 제거
            fcSingleton<fcChatManager2>.Instance.RemoveBlackListItem(_ack._blockPlayerInfo._player_no);
            refreshComment = fcSingleton<fcGameText>.Instance.GetText("UI_ChatMenu_AddBlackList_Desc7");
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_Chatting, (int)SYSTEM_CHAT_REFRESH_TYPE.BLOCK_ADD_OR_REMOVE);
        }

        // Any {name} placeholder in the fetched text is replaced with the blocked player's
        // converted name before the box is shown.
        if (refreshComment != string.Empty)
        {
            refreshComment = refreshComment.Replace("{name}", fcNetManager.ConvertString(_ack._blockPlayerInfo._name));
            fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(refreshComment, fcE_MESSAGEBOX_TYPE.OK);
        }

        return false;
    }
}

//fcPacketType.Packet_GetChatBlockPlayerListAck 				= 945,	// 차단 유저 리스트 받기.
public class alnoDex_Packet_GetChatBlockPlayerListAck : fcGameMessage
{
    public fcPacket_GetChatBlockPlayerListAck _ack = new fcPacket_GetChatBlockPlayerListAck();

    public alnoDex_Packet_GetChatBlockPlayerListAck()
    {}

    public override void SetData(byte[] pData)
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
    {
        // The list is cleared before it is refilled, so each reply replaces the black list instead
        // of adding to it. At most 50 entries are read: a count of 60 adds 50, and a count of 0
        // leaves the list empty.
        fcSingleton<fcChatManager2>.Instance.ClearBlackListItem();
        for (int i = 0; i < _ack._player_count && i < 50; ++i)
        {
            fcSingleton<fcChatManager2>.Instance.AddBlackListItem(fcNetManager.ConvertString(_ack._blockPlayerInfos[i]._name), _ack._blockPlayerInfos[i]._player_no);
        }
        return false;
    }
}
//fcPacketType.Packet_GetChatPlayerRankingInfoAck 			= 946,	// 해당 유저 랭킹 리스트 받기.
public class alnoDex_Packet_GetChatPlayerRankingInfoAck : fcGameMessage
{
    public fcPacket_GetChatPlayerRankingInfoAck _ack = new fcPacket_GetChatPlayerRankingInfoAck();

    public alnoDex_Packet_GetChatPlayerRankingInfoAck()
    {}

    public override void SetData(byte[] pData)
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
    {
        // Any nonzero result returns without showing a message.
        if (_ack._result != 0)
        {
            return false;
        }

        // The item menu is closed before the rank popup opens. The popup receives the player
        // number, level rank, arena, outpost and world boss ranks.
        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_ChatItemMenu, (int)fcChatItemMenu.fcE_Sub_Type.Close);
        fcChatUserRankInfo chatUserRankInfo = new fcChatUserRankInfo(_ack._playerNo, _ack._player_level_rank, _ack._arena_rank, _ack._outpost_rank,_ack._world_boss_rank);
        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_ChatItemMenu_UserRank, chatUserRankInfo, fcE_Canvas_SortOrder.Chatting);

        return false;
    }
}

// 채팅 차단 알림 패킷
//fcPacketType.Packet_SetChatBanAck 							= 950,	// 채팅 차단 알림용 패킷
public class alnoDex_Packet_SetChatBanAck : fcGameMessage
{
    public fcPacket_SetChatBanAck _ack = new fcPacket_SetChatBanAck();

    public alnoDex_Packet_SetChatBanAck()
    {}

    public override void SetData(byte[] pData)
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
    {
        switch(_ack._result)
        {
            case (byte)CHAT_RETURN_CODE.CHAT_BAN:
                {
                    // CHAT_BAN first stores the remaining ban time in the chat manager and then
                    // shows the restriction description.
                    fcSingleton<fcChatManager2>.Instance.ChatLimitSet(_ack._expire_remain_Time);
                    fcSingleton<fcChatManager2>.Instance.ShowChatRestrictionDesc();
                }
                break;

            case 0:
                {
                    string comment = fcSingleton<fcGameText>.Instance.GetText("UI_FriendPopup_Invite_Complete");
                    fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(comment, fcE_MESSAGEBOX_TYPE.OK);
                }
                break;

            default:
                {
                    // An unknown code appends the raw result in brackets to a general failure
                    // text; for example, a result of 7 gives that text followed by "[7]".
                    string comment = fcSingleton<fcGameText>.Instance.GetText("UI_Equipment_Levelup_Fail") + string.Format("[{0}]", _ack._result);
                    fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(comment, fcE_MESSAGEBOX_TYPE.OK);
                }
                break;
        }

        return false;
    }
}

//fcPacketType.Packet_SetServerBanAck 							= 951,	// 캐릭터 차단 알림용 패킷
public class alnoDex_Packet_SetServerBanAck : fcGameMessage
{
    public fcPacket_SetServerBanAck _ack = new fcPacket_SetServerBanAck();

    public alnoDex_Packet_SetServerBanAck()
    {}

    public override void SetData(byte[] pData)
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
    {
        // Works like the chat ban reply but has no ban case: 0 shows the completion text, and
        // every other code shows the failure text with the code in brackets.
        switch(_ack._result)
        {
            case 0:
                {
                    string comment = fcSingleton<fcGameText>.Instance.GetText("UI_FriendPopup_Invite_Complete");
                    fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(comment, fcE_MESSAGEBOX_TYPE.OK);
                }
                break;

            default:
                {
                    string comment = fcSingleton<fcGameText>.Instance.GetText("UI_Equipment_Levelup_Fail") + string.Format("[{0}]", _ack._result);
                    fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(comment, fcE_MESSAGEBOX_TYPE.OK);
                }
                break;
        }

        return false;
    }
}

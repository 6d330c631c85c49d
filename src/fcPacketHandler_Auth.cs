/*
 * Sends the client's authentication and account requests to the server, and maps the server's
 * matching acknowledgement types to new message objects. Each request method builds a fresh packet
 * and fills it from its arguments or from the fcPlayerInfo, fcUserConfig, fcDataManager and
 * fcChatManager2 singletons. It then hands the packet to fcNetManager.Send, and the handler keeps
 * no state of its own. Packet_LoginReq and Packet_CheckLoginReq copy the same account number and
 * access key. Packet_GetGameplayReq and Packet_CheckLoginReq resolve the selected player with the
 * same lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 인증 패킷 헨들러
/// </summary>
public class fcPacketHandler_Auth : fcPacketHandler
{
    /// <summary>
    /// 패킷에 해당하는 프로그램 메시지를 찾아서 반환한다.
    /// </summary>
    /// <param name="eType"></param>
    /// <returns></returns>
    public override fcGameMessage FindPacketMessage(fcPacketType eType)
    {
        // Stays null when eType matches none of the cases, so any packet type outside this list
        // yields null to the caller.
        fcGameMessage pkMsg = null;

        switch (eType)
        {
            case fcPacketType.Packet_LoginAck:
                pkMsg = new alnoDex_Packet_LoginAck();
                break;

            case fcPacketType.Packet_GetGameplayAck:
                pkMsg = new alnoDex_Packet_GetGameplayAck();
                break;

            case fcPacketType.Packet_CheckLoginAck:
                pkMsg = new alnoDex_Packet_CheckLoginAck();
                break;

            case fcPacketType.Packet_CreateNickNameAck:
                pkMsg = new alnoDex_Packet_CreateNickNameAck();
                break;

            case fcPacketType.Packet_KeepAliveAck:
                pkMsg = new alnoDex_Packet_KeepAliveAck();
                break;

            case fcPacketType.Packet_ChangeGameplayAck:
                pkMsg = new alnoDex_Packet_ChangeGameplayAck();
                break;

            case fcPacketType.Packet_RemovePlayerAck:
                pkMsg = new alnoDex_Packet_RemovePlayerAck();
                break;

            case fcPacketType.Packet_ChangeNickNameAck:
                pkMsg = new alnoDex_Packet_ChangeNickNameAck();
                break;

            case fcPacketType.Packet_ChangeGuildNameAck:
                pkMsg = new alnoDex_Packet_ChangeGuildNameAck();
                break;
        }

        return pkMsg;
    }

    /// <summary>
    /// 로그인
    /// </summary>
    public void Packet_LoginReq()
    {
        fcPacket_LoginReq pkPacket = new fcPacket_LoginReq();

        // The key is copied into the packet's token char array from index 0, and String.CopyTo
        // throws if the key is longer than that array.
        string strToken = fcSingleton<fcPlayerInfo>.Instance.p_access_key;
        pkPacket.account_no = (long)fcSingleton<fcPlayerInfo>.Instance.p_account_no;
        strToken.CopyTo(0, pkPacket.token, 0, strToken.Length);

        pkPacket.os_type = 1;

        fcSingleton<fcNetManager>.Instance.Send(pkPacket, false, 0f);
    }

    /// <summary>
    /// 게임 플레이 요청
    /// </summary>
    public void Packet_GetGameplayReq()
    {
        fcPacket_GetGameplayReq pkPacket = new fcPacket_GetGameplayReq();

        // The selected player is sent only if _select_player_no matches an entry in the login
        // player list. For a list holding players 101 and 202 with 202 selected, 202 goes out; a
        // selection of 303, or an empty list, sends 0.
        if (0 < fcSingleton<fcPlayerInfo>.Instance.p_game_server_info._lstLoginPlayerInfo.Count)
        {
            LoginPlayerInfo plyerInfo = fcSingleton<fcPlayerInfo>.Instance.p_game_server_info._lstLoginPlayerInfo.Find(item => item._player_no == fcSingleton<fcPlayerInfo>.Instance.p_game_server_info._select_player_no);

            if (null != plyerInfo)
            {
                pkPacket.selected_player_no = plyerInfo._player_no;
            }
            else
            {
                pkPacket.selected_player_no = 0;
            }
        }
        else
        {
            pkPacket.selected_player_no = 0;
        }

        pkPacket.gameplay_no = fcSingleton<fcPlayerInfo>.Instance.p_game_server_info.gamePlayNo;

        fcSingleton<fcNetManager>.Instance.Send(pkPacket, false, 0f);
    }

    /// <summary>
    /// 로그인 확인 요청
    /// </summary>
    public void Packet_CheckLoginReq()
    {
        fcPacket_CheckLoginReq pkPacket = new fcPacket_CheckLoginReq();

        string strToken = fcSingleton<fcPlayerInfo>.Instance.p_access_key;
        pkPacket.account_no = (long)fcSingleton<fcPlayerInfo>.Instance.p_account_no;
        strToken.CopyTo(0, pkPacket.token, 0, strToken.Length);
        // client_version is a fixed constant, while data_version is read from the data manager at
        // the moment of sending.
        pkPacket.client_version = 18;
        pkPacket.data_version = fcSingleton<fcDataManager>.Instance._data_version;

        // The default country_type is the hash of the chat manager's default channel name, and the
        // block below may replace it.
        pkPacket.country_type = string_Expension.Hash(fcSingleton<fcChatManager2>.Instance.GetDefaultChannelName());

        if (fcSingleton<fcUserConfig>.Instance.p_last_channel_number != 0)
        {
            // The upper 32 bits of the stored last channel number are taken as the country and the
            // lower 32 bits are dropped; 0x0000000500000007 gives 5.
            uint lastCountry = (uint)(fcSingleton<fcUserConfig>.Instance.p_last_channel_number >> 32);

            // The extracted value replaces the default only if the chat manager accepts it as a
            // channel type; otherwise the hashed default stays.
            if (fcSingleton<fcChatManager2>.Instance.IsChannelType(lastCountry))
            {
                pkPacket.country_type = lastCountry;
            }
        }

        if (0 < fcSingleton<fcPlayerInfo>.Instance.p_game_server_info._lstLoginPlayerInfo.Count)
        {
            LoginPlayerInfo plyerInfo = fcSingleton<fcPlayerInfo>.Instance.p_game_server_info._lstLoginPlayerInfo.Find(item => item._player_no == fcSingleton<fcPlayerInfo>.Instance.p_game_server_info._select_player_no);

            if (null != plyerInfo)
            {
                pkPacket.selected_player_no = plyerInfo._player_no;
            }
            else
            {
                pkPacket.selected_player_no = 0;
            }
        }
        else
        {
            pkPacket.selected_player_no = 0;
        }

        // The flag is true only when p_login_type equals that one eLOGIN_TYPE member; any other
        // login type sends false.
        pkPacket.is_kakao_login = (fcSingleton<fcPlayerInfo>.Instance.p_login_type == eLOGIN_TYPE.Kakao);

        fcSingleton<fcNetManager>.Instance.Send(pkPacket, false, 0f);
    }

    /// <summary>
    /// 생존 체크 패킷 요청
    /// </summary>
    public void Packet_KeepAliveReq()
    {
        fcPacket_KeepAliveReq pkPacket = new fcPacket_KeepAliveReq();
        fcSingleton<fcNetManager>.Instance.Send(pkPacket, false, 0f);

        // The timestamp is set after Send returns, using local DateTime.Now, so it records when
        // this keep-alive was handed to the network manager.
        fcSingleton<fcNetManager>.Instance._pingTime = DateTime.Now;
    }

    /// <summary>
    /// 닉네임 생성
    /// </summary>
    /// <param name="nick_name">닉네임</param>
    /// <param name="system_language">OS 언어타입</param>
    public void Packet_CreateNickNameReq(string nick_name, UnityEngine.SystemLanguage system_language)
    {
        fcPacket_CreateNickNameReq pkPacket = new fcPacket_CreateNickNameReq();

        // The nickname must not be longer than the packet's nick_name array, or String.CopyTo
        // throws before any packet is sent.
        nick_name.CopyTo(0, pkPacket.nick_name, 0, nick_name.Length);
        // The SystemLanguage enum value is narrowed to a byte, so only its low 8 bits reach the
        // server.
        pkPacket.language_type = (byte)(int)system_language;

        // These name requests pass true to Send, while the login-phase requests above pass false
        // and 0f.
        fcSingleton<fcNetManager>.Instance.Send(pkPacket, true);
    }

    /// <summary>
    /// 닉네임 변경
    /// </summary>
    /// <param name="nick_name">닉네임</param>
    /// <param name="system_language">OS 언어타입</param>
    public void Packet_ChangeNickNameReq(string nick_name, UnityEngine.SystemLanguage system_language)
    {
        fcPacket_ChangeNickNameReq pkPacket = new fcPacket_ChangeNickNameReq();

        nick_name.CopyTo(0, pkPacket.nick_name, 0, nick_name.Length);
        pkPacket.language_type = (byte)(int)system_language;

        fcSingleton<fcNetManager>.Instance.Send(pkPacket, true);
    }

    /// <summary>
    /// 길드 이름 변경
    /// </summary>
    /// <param name="guild_name">길드 이름</param>
    /// <param name="system_language">OS 언어타입</param>
    public void Packet_ChangeGuildNameReq(string guild_name, UnityEngine.SystemLanguage system_language)
    {
        fcPacket_ChangeGuildNameReq pkPacket = new fcPacket_ChangeGuildNameReq();

        // Same pattern as the nickname requests: the guild name must fit the guild_name array, and
        // the language goes out as one byte.
        guild_name.CopyTo(0, pkPacket.guild_name, 0, guild_name.Length);
        pkPacket.language_type = (byte)(int)system_language;

        fcSingleton<fcNetManager>.Instance.Send(pkPacket, true);
    }

}

/*
 * Turns the server's reply to a player detail request into the friend visit UI. SetData decodes
 * the raw packet into private fields, converting the name and guild name from bytes to strings.
 * Update reads only those fields, so it relies on SetData having run first. When the result is
 * SUCCESS, a deck index of 0 opens the visit popup with the full profile. Any other index passes
 * only that deck's data to listeners through a sync notification.
 */
using UnityEngine;


// 방문의 추천영웅과 상세 덱 정보 반환
public class alnoDex_Packet_GetPlayerDetailInfoAck : fcGameMessage
{
    int                         _result;          // 결과
    int                         _arena_rank;      // 플레이어 로비에서 볼 수 있는 정보
    int                         _outpost_rank;    // 플레이어 로비에서 볼 수 있는 정보
    int                         _world_boss_rank;    // 플레이어 로비에서 볼 수 있는 정보
    ulong                       _player_no;
    string                      _nick_name   = string.Empty;
    string                      _guild_name  = string.Empty;  
    int                         _deck_index;
    PlayerDeckInfo[]            _detail_deck_info;

    public alnoDex_Packet_GetPlayerDetailInfoAck()
    { }

    /// <summary>
    /// The decoded packet exists only inside this method. Every value Update needs is copied into
    /// fields here, and the byte names go through fcNetManager.ConvertString.
    /// </summary>
    public override void SetData(byte[] pData)
    {
        fcPacket_GetPlayerDetailInfoAck ack = new fcPacket_GetPlayerDetailInfoAck();
        ack.ByteToPacket(pData);

        _result = ack._result;

        _arena_rank = ack._arena_rank;
        _outpost_rank = ack._outpost_rank;
        _world_boss_rank = ack._world_boss_rank;
        _detail_deck_info = ack._detail_deck_info;

        _player_no = ack._detail_player_no;
        _nick_name = fcNetManager.ConvertString(ack._name);
        _guild_name = fcNetManager.ConvertString(ack._guild_name);

        _deck_index = ack._deck_index;
    }


    public override bool Update()
    {
        // Only SUCCESS and FAIL lead to any action; any other result code falls through and
        // nothing happens.
        if (_result == (int)PLAYERDETAILINFO_RET.SUCCESS)
        {
            if (_deck_index == 0)       // 첫번째 덱에 대한 정보 인 경우 처리
            {
                fcUI_FriendVisitPopup.VisitInfo info = new fcUI_FriendVisitPopup.VisitInfo();
                info._player_no = _player_no;
                info._nick_name = _nick_name;
                info._guild_name = _guild_name;

                info._arena_rank = _arena_rank;
                info._outpost_rank = _outpost_rank;
                info._world_boss_rank = _world_boss_rank;

                // The deck array is handed to the popup as the same array reference the packet
                // produced.
                info._detail_deck_info = _detail_deck_info;
                
                // 여기서 UI 출력
                fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_Friend_Visit, info, fcE_Canvas_SortOrder.Popup);
            }
            else    // 다음덱 정보를 받아옴
            {
                // A later deck carries only its index, the player number and the deck array; the
                // name, guild and ranks are not sent again.
                fcUI_FriendVisitPopup.VisitInfoNext info = new fcUI_FriendVisitPopup.VisitInfoNext();

                info._deckIndex = _deck_index;
                info._player_no = _player_no;
                info._detail_deck_info = _detail_deck_info;

                fcSyncSendInfo_Basic sync = new fcSyncSendInfo_Basic(fcE_SyncSpecific.FriendVisit_AddNextPlayerDeck);
                sync._data_object = info;
                fcSyncSendInfoExtend.Notify(sync);                
            }
        }
        else if (_result == (int)PLAYERDETAILINFO_RET.FAIL)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_FriendPopup_Visit_Fail"), fcE_MESSAGEBOX_TYPE.OK);
        }

        return false;
    }
}

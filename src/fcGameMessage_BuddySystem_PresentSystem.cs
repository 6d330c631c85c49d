/*
 * Applies the replies to sending friendship points, either to one friend or to all friends. On a
 * result of 0, the matching Friend entries get _can_send_present set to 1. The friend popup is
 * then told to show its sent message and to refresh its category view. Set failure codes show a
 * text box, and other codes do nothing.
 */
using UnityEngine;

// 지정한 친구에게 우정포인트 선물 하기
public class alnoDex_Packet_SendPresentBuddyAck : fcGameMessage
{
    int _result;        // 결과
    ulong _buddy_player_no;

    public alnoDex_Packet_SendPresentBuddyAck()
    {}

    public override void SetData(byte[] pData)
    {
        fcPacket_SendPresentBuddyAck ack = new fcPacket_SendPresentBuddyAck();
        ack.ByteToPacket(pData);

        _result = ack._result;
        _buddy_player_no = ack._buddy_player_no;
    }

    public override bool Update()
    {        
        // The popup messages are sent even when the friend is no longer in the local list; only
        // the flag update depends on the lookup.
        if (_result == 0)
        {
            BuddyInfo find = fcSingleton<fcPlayerInfo>.Instance.p_community_info.GetBuddyInfo(fcE_Buddy_Type.Friend, _buddy_player_no);

            if (find != null)
            {
                find._can_send_present = 1;
            }

            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Friend, (int)fcUI_FriendPopup.fcE_Sub_Type.ShowSendingGiftMessage);
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Friend, (int)fcUI_FriendPopup.fcE_Sub_Type.RefreshCategory);        // 갱신 필요
        }
        else if (_result == (int)BUDDY_RETURN_CODE.NOTFOUNDPLAYER)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_FriendPopup_Not_Found_User");
        }

        return false;
    }
}


// 모든 친구들에게 우정포인트 선물하기 (우정\n가득 채우기)
public class alnoDex_Packet_SendPresentTotalBuddyAck : fcGameMessage
{
    int _result;        // 결과
    
    public alnoDex_Packet_SendPresentTotalBuddyAck()
    {}

    public override void SetData(byte[] pData)
    {
        fcPacket_SendPresentTotalBuddyAck ack = new fcPacket_SendPresentTotalBuddyAck();
        ack.ByteToPacket(pData);

        _result = ack._result;        
    }

    public override bool Update()
    {        
        if (_result == 0)
        {
            // Every entry in the Friend list is marked. If the list is empty, no entry changes,
            // but the popup messages are still sent.
            System.Collections.Generic.List<BuddyInfo> recvList = fcSingleton<fcPlayerInfo>.Instance.p_community_info.GetBuddyInfoList(fcE_Buddy_Type.Friend);
            for (int i = 0; i < recvList.Count; i++)
                recvList[i]._can_send_present = 1;

            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Friend, (int)fcUI_FriendPopup.fcE_Sub_Type.ShowAllSendingGiftMessage);
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Friend, (int)fcUI_FriendPopup.fcE_Sub_Type.RefreshCategory);        // 갱신 필요
        }
        else if (_result == 100)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_FriendPopup_Present_Failed");
        }

        return false;
    }
}

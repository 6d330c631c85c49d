/*
 * Applies the server's reply to a guild creation request. SetData decodes straight into the public
 * _ack packet, and Update branches on its result code: 0 is success and any other value shows a
 * failure box. On success, the gold change and all guild and lobby refreshes run only when the
 * reply's player number matches the local player, so a reply naming another player changes nothing
 * on this client.
 */
using UnityEngine;

/// <summary>
/// Handles the guild creation reply. Only the creating player's client applies the gold change and
/// updates its guild screens.
/// </summary>
public class alnoDex_Packet_CreateGuildAck : fcGameMessage
{
    public fcPacket_CreateGuildAck _ack = new fcPacket_CreateGuildAck();

    public alnoDex_Packet_CreateGuildAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
    {
        if (_ack.result == 0)
        {
            // 결과 골드 합 표시
            if (fcSingleton<fcPlayerInfo>.Instance.p_player_no == _ack.player_no)
            {
                // The old gold is kept so the status bar is given the difference; e.g. 5000 before
                // and a result_gold of 4000 passes -1000.
                long curGold = fcSingleton<fcPlayerInfo>.Instance.CurrentGold;
                fcSingleton<fcPlayerInfo>.Instance.CurrentGold = _ack.result_gold;
                fcSingleton<fcUIManager>.Instance.SetPlayerStatus_AddGold(fcSingleton<fcPlayerInfo>.Instance.CurrentGold - curGold);
            }

            if (fcSingleton<fcPlayerInfo>.Instance.p_player_no == _ack.player_no)
            {
                // Stores the new guild info with no log info, then closes the guild make and guild
                // start popups before the success box is shown.
                fcSingleton<fcGuildManager>.Instance.GuildInfoUpdate(_ack.info, null);

                fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_Hero_Lobby_Guild_Make);
                fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_Hero_Lobby_Guild_Start);

                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Make_Success", true),
                                                                 fcE_MESSAGEBOX_TYPE.OK,
                                                                 delegate(fcE_MESSAGEBOX_CONFIRM_TYPE type) {
                                                                         // The guild main popup opens only after the player
                                                                         // confirms the OK box.
                                                                         fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_Guild_Main, null, fcE_Canvas_SortOrder.Popup);
                                                                     },
                                                                 0f,
                                                                 fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.GUILD_FOUNDATION));

                // Asks the server for the new guild's member list and season state.
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.GetGuildMemberListReq();
                fcSingleton<fcGuildManager>.Instance.GetGuildSeasonStateReq();

                fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Hero_Lobby_Refresh));
                fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Guild_Info_Update));

                fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_Lobby, 0);
            }
        }
        else
        {
            // Result codes 1, 2, 3 and 100 each add a reason line under the generic failure text;
            // any other nonzero code shows the generic text alone, since errKey then stays empty.
            string errKey = string.Empty;

            switch (_ack.result)
            {
            case 1:
                errKey = "UI_Guild_Make_Fail1";
                break;

            case 2:
                errKey = "UI_Guild_Make_Fail5";
                break;

            case 3:
                errKey = "UI_Guild_Make_Fail2";
                break;

            case 100:
                errKey = "UI_Guild_Make_Fail3";
                break;
            }

            if (errKey != string.Empty)
                errKey = "\n" + fcSingleton<fcGameText>.Instance.GetText(errKey, true);

            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Make_Fail", true) + errKey, fcE_MESSAGEBOX_TYPE.OK, null);
        }

        return false;
    }
}

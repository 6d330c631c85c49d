/*
 * Clears the client's guild state after the server confirms leaving. On success, all popups close,
 * the guild manager resets and the player's guild number, points and grade drop to 0. Then the
 * lobby refreshes, a success box plays the guild quit sound and every guild battle deck slot is
 * emptied before the deck toggle notification.
 */
using UnityEngine;

public class alnoDex_Packet_LeaveGuildAck : fcGameMessage
{
    public fcPacket_LeaveGuildAck _ack	= new fcPacket_LeaveGuildAck();

    public alnoDex_Packet_LeaveGuildAck()
    { }
	
	public override void SetData( byte[] pData )
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
	{
        if (_ack.result != 0)
        {
            switch (_ack.result)
            {
                case 101:
                    // Only code 101 shows a message, the can't-leave-during-guild-battle text.
                    // Other nonzero codes return silently.
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Cant_Leave_Secede_InGuildBattle"));
                    break;
            }
            return false;
        }

        fcSingleton<fcUIManager>.Instance.CloseAllPopUpUI();


		fcSingleton<fcGuildManager>.Instance.GuildInfoReset();
        // Zeroing these basic info fields keeps them in step with the reset guild manager state.
        fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.guild_no = 0; 
        fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.guild_point = 0;
        fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.guild_member_grade = 0;
        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Hero_Lobby_Refresh));
        fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Leave_Success")
            , fcE_MESSAGEBOX_TYPE.OK, null, 0f, fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.GUILD_QUIT));

        // 길드 탈퇴후 길드일 관련 튜토리얼 방송 표시 하지 않는 버그 수정
        fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_Lobby, 0); 


        // Slots are set to null, not removed, so the array keeps its length. The notification
        // after the loop lets listeners see the emptied deck.
        for (int i = 0; i < fcSingleton<fcPlayerInfo>.Instance.guildBattleDeckInfo.Length; ++i)
        {
            fcSingleton<fcPlayerInfo>.Instance.guildBattleDeckInfo[i] = null;
        }
        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_Toggle_PartyDeck_GuildBattleDelay) { _data_int1 = (int)REQUEST_HERO_LIST_LOCK_TYPE.GUILD_BATTLE_DELAY });
		return false;
	}
}

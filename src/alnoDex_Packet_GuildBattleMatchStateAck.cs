/// <summary>
/// Applies a guild battle match-state change. The new state goes to the guild manager, and the
/// guild main and squad war apply popups are told to update. When the guild manager reports a
/// change to battle progress, a system chat line is queued, the chat window is refreshed, and an OK
/// message box shows the same battle-progress text.
/// </summary>
public class alnoDex_Packet_GuildBattleMatchStateAck : fcGameMessage
{
	public fcPacket_GuildBattleMatchStateAck _ack = new fcPacket_GuildBattleMatchStateAck();

	public alnoDex_Packet_GuildBattleMatchStateAck()
	{
	
	}

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
		int match_state = _ack._guild_match_state;
		fcSingleton<fcGuildManager>.Instance.SetGuildBattleState(match_state);

		fcUIManager.SendUIMessage( fcE_UI_Type.Popup_Hero_Lobby_Guild_Main, (int)fcUI_Guild_ReqMsg_Type.GuildBattle_Update );
		fcUIManager.SendUIMessage( fcE_UI_Type.Popup_GuildBattle_GuildSquadWarApplyPopup, (int)fcUI_GuildSquadWarApply_ReqMsg_Type.Update );

		if(fcSingleton<fcGuildManager>.Instance.IsChangeBattleStateToBatteProgress() )
        {
			fcSingleton<fcChatManager2>.Instance.AddChatQueue( 0, 0, 0, fcSingleton<fcGameText>.Instance.GetText("UI_Chat_Sender_System", true ),
															 fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_Battle_Progress", true ), AUTH_LEVEL.Admin );
			fcUIManager.SendUIMessage( fcE_UI_Type.Popup_Common_Chatting, (int)fcUI_ChatWindow.fcE_Sub_Type.Refresh_Chat, 0 );
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText( "UI_GuildBattle_Battle_Progress", true ), fcE_MESSAGEBOX_TYPE.OK);
        }

		return false;
	}
}

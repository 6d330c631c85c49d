/*
 * Handles an expulsion result, which takes one of two paths depending on whether the expelled
 * player number matches the local player. For the local player, SecedeME clears guild state, the
 * lobby refreshes, a message shows and the guild battle deck is emptied. For anyone else, guild
 * info is re-requested and a message names the expelled member.
 */
using UnityEngine;

public class alnoDex_Packet_SecedeGuildAck : fcGameMessage
{
    public fcPacket_SecedeGuildAck _ack	= new fcPacket_SecedeGuildAck();

    public alnoDex_Packet_SecedeGuildAck()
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
                    // This is the same code 101 handling as in the leave handler; other nonzero
                    // codes return silently.
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Cant_Leave_Secede_InGuildBattle"));
                    break;
            }
            return false;
        }

        if (fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.player_no == _ack.to_player_no) // 나를 추방했을 시.
        {
            fcSingleton<fcGuildManager>.Instance.SecedeME();
            fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Hero_Lobby_Refresh));
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Secede_ME")); // 당신은 길드에서 추방 당했습니다.
            
            // The deck is cleared the same way as after leaving: slots are set to null, then the
            // toggle notification is sent.
            for (int i = 0; i < fcSingleton<fcPlayerInfo>.Instance.guildBattleDeckInfo.Length; ++i)
            {
                fcSingleton<fcPlayerInfo>.Instance.guildBattleDeckInfo[i] = null;
            }
            fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_Toggle_PartyDeck_GuildBattleDelay) { _data_int1 = (int)REQUEST_HERO_LIST_LOCK_TYPE.GUILD_BATTLE_DELAY });

            return false;
        }

        // The member is looked up by player number in the current member list. If none matches, no
        // request is sent and no message shows.
        fcGuildMemberInfo info = fcSingleton<fcGuildManager>.Instance.p_Guild_members.Find(x => x.p_Player_no == _ack.to_player_no);
        if (info != null)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.GetGuildInfoReq();

            string str = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Secede_SomeOne"); // {Name} 님을 길드에서 추방 했습니다.
            // string.Replace swaps every "{Name}" occurrence in the template, not just the first.
            str = str.Replace("{Name}", info.p_player_name);
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(str);
        }
      
		return false;
	}
}

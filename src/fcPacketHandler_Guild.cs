/*
 * Builds guild and guild-boss request packets and maps guild ack packet types to new message
 * objects. Guild creation and search copy names into the packets' character arrays, and creation
 * also fills in a default introduction taken from game text. Some senders first check local state
 * held in the fcGuildManager and fcPlayerInfo singletons. Boss starts need stamina, and
 * LeaveGuildReq and SecedeGuild are refused during guild-battle matching or play in the prepare
 * season, with a message box shown instead of a send. Several list requests first call a matching
 * Ready method on fcGuildManager, and all requests go out through fcNetManagerExtend.Send.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class fcPacketHandler_Guild : fcPacketHandler
{
	public fcPacketHandler_Guild()
	{
	}

	/// <summary>
	/// Returns a fresh ack object per call for each listed guild and notorious-boss type and null
	/// for any other.
	/// </summary>
	public override fcGameMessage FindPacketMessage(fcPacketType eType)
	{
		fcGameMessage result = null;
		switch (eType)
		{
		case fcPacketType.Packet_CreateGuildAck:
			result = new alnoDex_Packet_CreateGuildAck();
			break;
		case fcPacketType.Packet_GetGuildInfoAck:
			result = new alnoDex_Packet_GetGuildInfoAck();
			break;
		case fcPacketType.Packet_GetRecommendGuildListAck:
			result = new alnoDex_Packet_GetRecommendGuildListAck();
			break;
		case fcPacketType.Packet_GetGuildPointRankAck:
			result = new alnoDex_Packet_GetGuildPointRankAck();
			break;
		case fcPacketType.Packet_GetSearchGuildAck:
			result = new alnoDex_Packet_GetSearchGuildAck();
			break;
		case fcPacketType.Packet_JoinGuildAck:
			result = new alnoDex_Packet_JoinGuildAck();
			break;
		case fcPacketType.Packet_LeaveGuildAck:
			result = new alnoDex_Packet_LeaveGuildAck();
			break;
		case fcPacketType.Packet_CancelGuildAck:
			result = new alnoDex_Packet_CancelGuildAck();
			break;
		case fcPacketType.Packet_AcceptGuildAck:
			result = new alnoDex_Packet_AcceptGuildAck();
			break;
		case fcPacketType.Packet_RejectGuildAck:
			result = new alnoDex_Packet_RejectGuildAck();
			break;
		case fcPacketType.Packet_SecedeGuildAck:
			result = new alnoDex_Packet_SecedeGuildAck();
			break;
		case fcPacketType.Packet_ChangeGuildMemberGradeAck:
			result = new alnoDex_Packet_ChangeGuildMemberGradeAck();
			break;
		case fcPacketType.Packet_GetGuildMemberListAck:
			result = new alnoDex_Packet_GetGuildMemberListAck();
			break;
		case fcPacketType.Packet_DisconnectCommunityAck:
			result = new alnoDex_Packet_DisconnectCommunityAck();
			break;
		case fcPacketType.Packet_SetGuildJoinOptionAck:
			result = new alnoDex_Packet_SetGuildJoinOptionAck();
			break;
		case fcPacketType.Packet_SetGuildJoinLimitLevelAck:
			result = new alnoDex_Packet_SetGuildJoinLimitLevelAck();
			break;
		case fcPacketType.Packet_SetGuildNoticeAck:
			result = new alnoDex_Packet_SetGuildNoticeAck();
			break;
		case fcPacketType.Packet_SetGuildIntroduceAck:
			result = new alnoDex_Packet_SetGuildIntroduceAck();
			break;
		case fcPacketType.Packet_GetGuildJoinRequestListAck:
			result = new alnoDex_Packet_GetGuildJoinRequestListAck();
			break;
		case fcPacketType.Packet_StartNotoriousBossAck:
			result = new alnoDex_Packet_StartNotoriousBossAck();
			break;
		case fcPacketType.Packet_FinishNotoriousBossAck:
			result = new alnoDex_Packet_FinishNotoriousBossAck();
			break;
		case fcPacketType.Packet_SetNotoriousBossInfoAck:
			result = new alnoDex_Packet_SetNotoriousBossInfoAck();
			break;
		case fcPacketType.Packet_ReceiveNotoriousRewardAck:
			result = new alnoDex_Packet_ReceiveNotoriousRewardAck();
			break;
		case fcPacketType.Packet_NotifyNotoriousBerserkAck:
			result = new alnoDex_Packet_NotifyNotoriousBerserkAck();
			break;
		case fcPacketType.Packet_AttendGuildAck:
			result = new alnoDex_Packet_AttendGuildAck();
			break;
		case fcPacketType.Packet_AddGuildPointAck:
			result = new alnoDex_Packet_AddGuildPointAck();
			break;
		case fcPacketType.Packet_GetNotoriousBossDamageRankInfoAck:
			result = new alnoDex_Packet_GetNotoriousBossDamageRankInfoAck();
			break;
		case fcPacketType.Packet_GetNotoriousBossRewardRankInfoAck:
			result = new alnoDex_Packet_GetNotoriousBossRewardRankInfoAck();
			break;
		case fcPacketType.Packet_GetNotoriousBossGuildRankInfoAck:
			result = new alnoDex_Packet_GetNotoriousBossGuildRankInfoAck();
			break;
		}
		return result;
	}

	public void CreateGuildReq(string guildName, int needgold, SystemLanguage systemLanguage)
	{
		// Only an exactly empty name is refused here; a name made of spaces still goes to the
		// server.
		if (guildName == string.Empty)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Make_Fail4", true), fcE_MESSAGEBOX_TYPE.OK, null, 0f, string.Empty);
			return;
		}
		// The random index picks one of several default introduction texts, whose {Name}
		// placeholder is then filled with the guild name.
		int index = fcUIUtil.p_Random.Next(1, 5);
		string arg = fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_Guild_Option_GuildIntro_Default_{0}", index), true);
		arg = arg.Replace("{Name}", guildName);
		fcPacket_CreateGuildReq fcPacket_CreateGuildReq = new fcPacket_CreateGuildReq();
		// guild_name must be long enough for the whole name, since string.CopyTo throws when the
		// destination is too small. The introduction, by contrast, is cut to 75 characters, so a
		// 90-character text sends only its first 75.
		guildName.CopyTo(0, fcPacket_CreateGuildReq.guild_name, 0, guildName.Length);
		arg.CopyTo(0, fcPacket_CreateGuildReq.default_introduce, 0, (arg.Length <= 75) ? arg.Length : 75);
		// The Unity SystemLanguage enum value is sent narrowed to a byte.
		fcPacket_CreateGuildReq.language_type = (byte)systemLanguage;
		fcNetManagerExtend.Send(fcPacket_CreateGuildReq, true, 10f);
	}

	public void GetRecommendGuildListReq()
	{
		fcPacket_GetRecommendGuildListReq p = new fcPacket_GetRecommendGuildListReq();
		fcNetManagerExtend.Send(p, true, 10f);
	}

	public void GetGuildPointRankListReq()
	{
		fcPacket_GetGuildPointRankReq p = new fcPacket_GetGuildPointRankReq();
		fcNetManagerExtend.Send(p, true, 10f);
	}

	public void GetSearchGuildReq(string guildName)
	{
		fcPacket_GetSearchGuildReq fcPacket_GetSearchGuildReq = new fcPacket_GetSearchGuildReq();
		fcPacket_GetSearchGuildReq.player_no = fcSingleton<fcPlayerInfo>.Instance.p_player_no;
		// Copies the whole name as CreateGuildReq does, but without an empty-name check, so an
		// empty string copies nothing into the array.
		guildName.CopyTo(0, fcPacket_GetSearchGuildReq.guild_name, 0, guildName.Length);
		fcNetManagerExtend.Send(fcPacket_GetSearchGuildReq, true, 10f);
	}

	public void JoinGuildReq(long guild_no, int playerLevel)
	{
		// The player level is narrowed to a byte when copied into the packet.
		fcPacket_JoinGuildReq p = new fcPacket_JoinGuildReq
		{
			guild_no = guild_no,
			player_level = (byte)playerLevel
		};
		fcNetManagerExtend.Send(p, true, 10f);
	}

	public void AcceptGuildReq(ulong memberNo)
	{
		fcPacket_AcceptGuildReq p = new fcPacket_AcceptGuildReq
		{
			to_player_no = memberNo
		};
		fcNetManagerExtend.Send(p, true, 10f);
	}

	public void RejectGuildReq(ulong memberNo)
	{
		fcPacket_RejectGuildReq p = new fcPacket_RejectGuildReq
		{
			to_player_no = memberNo
		};
		fcNetManagerExtend.Send(p, true, 10f);
	}

	public void StartNotoriousBossReq(int heroDeckIndex, int preset_index)
	{
		StaminaInfo staminaInfo = null;
		// With no notorious-boss stamina record the method returns without any message, while a
		// record with zero stamina shows a help message instead.
		if (!fcSingleton<fcPlayerInfo>.Instance.GetStaminaInfo(STAMINA_TYPE.NotoriousBoss, out staminaInfo))
		{
			return;
		}
		if (staminaInfo._stamina <= 0u)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_GuildBoss_Battel_Start_Help1", true), fcE_MESSAGEBOX_TYPE.OK, null, 0f, string.Empty);
			return;
		}
		// The preset is stored locally before the send, so it changes whatever the server replies.
		fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset = preset_index;
		// The guild number comes from the player's current guild in fcGuildManager, and the speed
		// type is requested for the notorious-boss stage type.
		fcPacket_StartNotoriousBossReq p = new fcPacket_StartNotoriousBossReq
		{
			player_no = fcSingleton<fcPlayerInfo>.Instance.p_player_no,
			guild_no = fcSingleton<fcGuildManager>.Instance.p_Player_guild.p_GuildNo,
			is_auto_play = fcSingleton<fcBattleManager>.Instance.isAutoPlay,
			hero_deck_index = (byte)heroDeckIndex,
			preset_index = (byte)preset_index,
			battle_speed_type = fcSingleton<fcBattleManager>.Instance.GetBattleSpeedTypeRequest(StageType.NotoriousBoss)
		};
		fcNetManagerExtend.Send(p, true, 10f);
	}

	public void GetGuildMemberListReq(bool isOpenPopup = false)
	{
		// Runs the guild manager's ready step for member lists before sending, the same pairing
		// used by the two boss rank requests below.
		fcSingleton<fcGuildManager>.Instance.ReadyGuildMemberListReq();
		fcPacket_GetGuildMemberListReq p = new fcPacket_GetGuildMemberListReq();
		fcNetManagerExtend.Send(p, true, 10f);
	}

	public void GetGuildInfoReq()
	{
		fcPacket_GetGuildInfoReq p = new fcPacket_GetGuildInfoReq();
		fcNetManagerExtend.Send(p, true, 10f);
		// The attendance request follows the info request only while p_Attend_today is false, so
		// each guild-info refresh sends one until that flag turns true.
		if (!fcSingleton<fcGuildManager>.Instance.p_Attend_today)
		{
			fcPacket_AttendGuildReq p2 = new fcPacket_AttendGuildReq();
			fcNetManagerExtend.Send(p2, true, 10f);
		}
	}

	public void GetBossDamageRankInfoReq()
	{
		fcSingleton<fcGuildManager>.Instance.ReadyBossDamageRankInfoReq();
		fcPacket_GetNotoriousBossDamageRankInfoReq p = new fcPacket_GetNotoriousBossDamageRankInfoReq();
		fcNetManagerExtend.Send(p, true, 10f);
	}

	public void GetBossRewardRakInfoReq()
	{
		fcSingleton<fcGuildManager>.Instance.ReadyBossRewardRakInfoReq();
		fcPacket_GetNotoriousBossRewardRankInfoReq p = new fcPacket_GetNotoriousBossRewardRankInfoReq();
		fcNetManagerExtend.Send(p, true, 10f);
	}

	public void GetNotoriousBossGuildRankInfoReq()
	{
		fcPacket_GetNotoriousBossGuildRankInfoReq p = new fcPacket_GetNotoriousBossGuildRankInfoReq
		{
			player_no = fcSingleton<fcPlayerInfo>.Instance.p_player_no,
			guild_no = fcSingleton<fcGuildManager>.Instance.p_Player_guild.p_GuildNo
		};
		fcNetManagerExtend.Send(p, true, 10f);
	}

	public void ReceiveNotoriousBossReward()
	{
		fcPacket_ReceiveNotoriousRewardReq p = new fcPacket_ReceiveNotoriousRewardReq();
		// Passes false as the second Send argument, as SecedeGuild does, while most other guild
		// requests pass true.
		fcNetManagerExtend.Send(p, false, 10f);
	}

	public void LeaveGuildReq()
	{
		// Leave and secede run the same battle-state check and send nothing when it fails; the
		// check has already shown the message.
		if (!this._CheckGuildBattleProgress())
		{
			return;
		}
		fcPacket_LeaveGuildReq p = new fcPacket_LeaveGuildReq();
		fcNetManagerExtend.Send(p, true, 10f);
	}

	public void SecedeGuild(ulong targetPlayerNo)
	{
		if (!this._CheckGuildBattleProgress())
		{
			return;
		}
		fcPacket_SecedeGuildReq p = new fcPacket_SecedeGuildReq
		{
			to_player_no = targetPlayerNo
		};
		fcNetManagerExtend.Send(p, false, 10f);
	}

	/// <summary>
	/// Returns false, after showing a message, only when the season state is Prepare and the match
	/// state is Battle_Progress or Matching. Prepare with any other match state, or any other
	/// season state, returns true.
	/// </summary>
	private bool _CheckGuildBattleProgress()
	{
		if (fcSingleton<fcGuildManager>.Instance.p_GuildBattle_SeasonState == fcE_GuildBattle_SeasonState.Prepare)
		{
			if (fcSingleton<fcGuildManager>.Instance.p_GuildBattleMatchState == fcE_GuildBattle_MatchState.Battle_Progress || fcSingleton<fcGuildManager>.Instance.p_GuildBattleMatchState == fcE_GuildBattle_MatchState.Matching)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Cant_Leave_Secede_InGuildBattle", true), fcE_MESSAGEBOX_TYPE.OK, null, 0f, string.Empty);
				return false;
			}
		}
		return true;
	}
}

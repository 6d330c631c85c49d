//필요한 namespace를 추가하는 부분입니다.
using UnityEngine;
using System;
using DG.Tweening;

//필요한 다른 파일을 지정할 수 있습니다.
//유니티에서 선언해준 타입을 쓸 수 있습니다.
public class fcPacketHandler_GuildBattle : fcPacketHandler
{
	#region override 함수

	/// <summary>
	/// 외부에서 해당 타입의 패킷을 핸들러에 존재하는지 찾는 함수
	/// </summary>
	public override fcGameMessage FindPacketMessage(fcPacketType eType)
	{
		// Each call builds a fresh acknowledgement object for the matched packet type; any type
		// not listed leaves pMessage null, and that null is what is returned.
		fcGameMessage pMessage = null;
		switch (eType)
		{
			case fcPacketType.Packet_SetGuildBattleDeckInfoAck:
				pMessage = new alnoDex_Packet_SetGuildBattleDeckInfoAck();
				break;
			case fcPacketType.Packet_GetGuildBattleDeckInfoAck:
				pMessage = new alnoDex_Packet_GetGuildBattleDeckInfoAck();
				break;
			case fcPacketType.Packet_GetGuildBattleMemberListAck:
				pMessage = new alnoDex_Packet_GetGuildBattleMemberListAck();
				break;
			case fcPacketType.Packet_RegisterGuildBattleMatchAck:
				pMessage = new alnoDex_Packet_RegisterGuildBattleMatchAck();
				break;
			case fcPacketType.Packet_UnregisterGuildBattleMatchAck:
				pMessage = new alnoDex_Packet_UnregisterGuildBattleMatchAck();
				break;
			case fcPacketType.Packet_GuildBattleMatchStateAck:
				pMessage = new alnoDex_Packet_GuildBattleMatchStateAck();
				break;
			case fcPacketType.Packet_GetGuildBattleEnemyListAck:
				pMessage = new alnoDex_Packet_GetGuildBattleEnemyListAck();
				break;
			case fcPacketType.Packet_GetGuildBattleEnemyInfoAck:
				pMessage = new alnoDex_Packet_GetGuildBattleEnemyInfoAck();
				break;
			case fcPacketType.Packet_StartGuildBattleAck:
				pMessage = new alnoDex_Packet_StartGuildBattleAck();
				break;
			case fcPacketType.Packet_GuildBattleRankSwapAck:
				pMessage = new alnoDex_Packet_GuildBattleRankSwapAck();
				break;
			case fcPacketType.Packet_GuildBattleReconnectAck:
				pMessage = new alnoDex_Packet_GuildBattleReconnectAck();
				break;
			case fcPacketType.Packet_GuildBattleSeasonStateAck:
				pMessage = new alnoDex_Packet_GuildBattleSeasonStateAck();
				break;
			case fcPacketType.Packet_GetGuildBattleSeasonRewardRankAck:
				pMessage = new alnoDex_Packet_GetGuildBattleSeasonRewardRankAck();
				break;
			case fcPacketType.Packet_DisconnectGuildBattleProxyAck:
				pMessage = new alnoDex_Packet_DisconnectGuildBattleProxyAck();
				break;
			case fcPacketType.Packet_GetGuildBattleGuildInfoAck:
				pMessage = new alnoDex_Packet_GetGuildBattleGuildInfoAck();
				break;
		}

		return pMessage;
	}
	#endregion override 함수

	#region 외부 호출 함수 선언

	public void SetGuildBattleDeckInfoReq(ulong[] arrheroNo)
	{
		fcPacket_SetGuildBattleDeckInfoReq req = new fcPacket_SetGuildBattleDeckInfoReq();

		// Copies exactly ten hero numbers into the request by index, so arrheroNo must hold at
		// least ten entries; any entries past the tenth are not sent.
		for (int i = 0; i < 10; ++i)
			req.hero_no_list[i] = arrheroNo[i];

		fcSingleton<fcNetManager>.Instance.Send(req, true, 10f);
	}

	public void GetGuildBattleDeckInfoReq()
	{
		fcPacket_GetGuildBattleDeckInfoReq req = new fcPacket_GetGuildBattleDeckInfoReq();

		fcNetManagerExtend.Send(req, true, 10f);
	}

	//길드전 매칭 요청
	public void RegisterGuildBattleMatch()
	{
		//길드전 핵심 전투원 매칭 신청 가능 인원 체크
		if (fcSingleton<fcDataManager>.Instance._other_data.p_GuildBattle_NeedMemberDeck
			> fcSingleton<fcGuildManager>.Instance.p_GuildBattle_memberinfos.Count)
		{
			// Matching is refused locally, with no packet sent, when the guild has fewer battle
			// members than the required deck count; that required count fills the {Value}
			// placeholder of the message.
			string text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_Match_Unable2", true);
			text = text.Replace("{Value}", fcSingleton<fcDataManager>.Instance._other_data.p_GuildBattle_NeedMemberDeck.ToString());

			fcSingleton<fcUIManager>.Instance.ShowMessageBox(text, fcE_MESSAGEBOX_TYPE.OK, null, 0f, string.Empty);
			return;
		}

		//매칭 가능 시간 체크
		fcOtherData.fcGuildBattle_TimeConditionInfo battleIngInfo = fcSingleton<fcDataManager>.Instance._other_data.p_LstGuildBattle_TimeConditionInfo.Find((x) => { return x.p_Type == fcE_GuildBattle_TimeCondition.GuildBattle_Ing; });
		// Both time entries are optional: Find returns null when the table has no entry of that
		// type, and a missing entry simply adds nothing to the required time below.
		fcOtherData.fcGuildBattle_TimeConditionInfo battleEndInfo = fcSingleton<fcDataManager>.Instance._other_data.p_LstGuildBattle_TimeConditionInfo.Find((x) => { return x.p_Type == fcE_GuildBattle_TimeCondition.GuildBattle_End; });

		int needTimeMinuete = 5;		//보정치
		// Example: with an ongoing phase of 30 minutes and an end phase of 10 minutes,
		// needTimeMinuete becomes 5 + 30 + 10 = 45.
		if (battleIngInfo != null)
			needTimeMinuete += battleIngInfo.p_Time_minuete;

		if (battleEndInfo != null)
			needTimeMinuete += battleEndInfo.p_Time_minuete;

		// Compares against the season-finish remaining time; with the 45-minute example, 40
		// minutes left blocks the request while 50 minutes left lets it through.
		if (fcSingleton<fcGuildManager>.Instance.p_GuildBattle_Seasonfinish_RemainTime.TotalMinutes < needTimeMinuete)
		{
			// The message shows the current local time plus the required minutes, formatted by
			// GetOnePartTimeString into the {Time} placeholder.
			DateTime unableMatchTime = DateTime.Now.AddMinutes(needTimeMinuete);

			string text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_Match_Unable1", true);
			text = text.Replace("{Time}", fcSingleton<fcGameText>.Instance.GetOnePartTimeString(unableMatchTime));

			fcSingleton<fcUIManager>.Instance.ShowMessageBox(text, fcE_MESSAGEBOX_TYPE.OK, null, 0f, string.Empty);
			return;
		}

		// Reached only after both local checks pass; the request itself carries no fields.
		fcPacket_RegisterGuildBattleMatchReq req = new fcPacket_RegisterGuildBattleMatchReq();

		fcNetManagerExtend.Send(req, true, 10f);
	}

	//길드전 매칭 신청 취소
	public void UnRegisterGuildBattleMatch()
	{
		fcPacket_UnregisterGuildBattleMatchReq req = new fcPacket_UnregisterGuildBattleMatchReq();

		fcNetManagerExtend.Send(req, true, 10f);
	}

	//길드전 매칭 Get (매칭을 했는지)
	public void GuildBattleMatchStateReq()
	{
		fcPacket_GuildBattleMatchStateReq req = new fcPacket_GuildBattleMatchStateReq();

		fcNetManagerExtend.Send(req, true, 10f);
	}

	public void GuildBattleSeasonStateReq()
	{
		fcPacket_GuildBattleSeasonStateReq req = new fcPacket_GuildBattleSeasonStateReq();

		// This request, ReceiveGuildBattleRewardReq and ReceiveGuildBattleSeasonRewardReq pass
		// false as the second Send argument, while the other requests in this file pass true.
		fcNetManagerExtend.Send(req, false, 10f);
	}

	public void GetGuildBattleEnemyListReq()
	{
		fcPacket_GetGuildBattleEnemyListReq req = new fcPacket_GetGuildBattleEnemyListReq();

		fcNetManagerExtend.Send(req, true, 10f);
	}

	//길드전 상대 전투원 정보를 받아요
	public void GetGuildBattleEnemyInfoReq(ulong targetPlayerNo, long targetGuildNo)
	{
		// The enemy player number and guild number are set through an object initializer; neither
		// value is checked locally before sending.
		fcPacket_GetGuildBattleEnemyInfoReq req = new fcPacket_GetGuildBattleEnemyInfoReq()
		{
			_enemy_player_no = targetPlayerNo,
			_enemy_guild_no = targetGuildNo
		};

		fcNetManagerExtend.Send(req, true, 10f);
	}

	//길드전 시작
	public void GuildBattleStart(ulong enemyPlayerno)
	{
		// This reads the guild battle finish remaining time, a different field from the
		// season-finish time checked in RegisterGuildBattleMatch.
		TimeSpan finishTime = fcSingleton<fcGuildManager>.Instance.p_GuildBattle_finish_RemainTime;
		fcOtherData.fcGuildBattle_TimeConditionInfo info = fcSingleton<fcDataManager>.Instance._other_data.p_LstGuildBattle_TimeConditionInfo.Find((x) => { return x.p_Type == fcE_GuildBattle_TimeCondition.GuildBattleCoolTime; });

		// The cooldown entry's minutes are converted to seconds for the comparison; with a
		// 10-minute cooldown and 8 minutes (480 seconds) left, the battle is refused and the
		// message shows 10.
		if (finishTime.TotalSeconds < (info.p_Time_minuete * 60))
		{
			String time = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBattle_Battle_Desc1", true);
			time = time.Replace("{Time}", info.p_Time_minuete.ToString());
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(time, fcE_MESSAGEBOX_TYPE.OK, null, 0f, string.Empty);
			return;
		}

		// The battle speed type is taken from the battle manager for the GuildBattle stage type at
		// the moment the request is built.
		fcPacket_StartGuildBattleReq req = new fcPacket_StartGuildBattleReq()
		{
			enemy_player_no = enemyPlayerno,
			battle_speed_type = fcSingleton<fcBattleManager>.Instance.GetBattleSpeedTypeRequest(StageType.GuildBattle)
		};

		fcNetManagerExtend.Send(req, true, 10f);
	}

	//길드원 정보 GET
	public void GetGuildBattleMemberListReq()
	{
		fcPacket_GetGuildBattleMemberListReq req = new fcPacket_GetGuildBattleMemberListReq();

		fcNetManagerExtend.Send(req, true, 10f);
	}

	//길드전 보상 요청
	public void ReceiveGuildBattleRewardReq()
	{
		fcPacket_ReceiveGuildBattleRewardReq req = new fcPacket_ReceiveGuildBattleRewardReq();

		fcNetManagerExtend.Send(req, false, 10f);
	}

	//시즌보상 랭킹 정보 받아오기	
	public void GetGuildBattleSeasonRewardRankReq()
	{
		fcPacket_GetGuildBattleSeasonRewardRankReq req = new fcPacket_GetGuildBattleSeasonRewardRankReq();

		fcNetManagerExtend.Send(req, true, 10f);
	}

	//시즌 보상 받기
	public void ReceiveGuildBattleSeasonRewardReq()
	{
		fcPacket_ReceiveGuildBattleSeasonRewardReq req = new fcPacket_ReceiveGuildBattleSeasonRewardReq();

		fcNetManagerExtend.Send(req, false, 10f);
	}

	public void GetGuildBattleGuildInfoReq()
	{
		fcPacket_GetGuildBattleGuildInfoReq req = new fcPacket_GetGuildBattleGuildInfoReq();

		fcNetManagerExtend.Send(req, true, 10f);
	}
	#endregion 외부 호출 함수 선언
}

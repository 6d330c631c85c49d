/// <summary>
/// Every packet code the client and server exchange. The underlying type is int, and both ends must
/// agree on every value, so never renumber or reorder members once a build has shipped.
/// </summary>
public enum fcPacketType
{
    /// <summary>
    /// Zero is the default value of the enum, so an uninitialised or cleared packet type reads as
    /// Packet_None rather than as a real request.
    /// </summary>
    Packet_None = 0,
    /// <summary>
    /// Packet_Nak is fixed at 1, outside every feature range, so it stays distinct from all request
    /// and reply codes.
    /// </summary>
    Packet_Nak = 1,

    #region Admin
    /// <summary>
    /// The admin codes are explicit and start at 1000, below the gameplay range that begins at
    /// 10000.
    /// </summary>
    Packet_AdminCommandReq = 1000,		// 1000.어드민 명령
    Packet_AdminCommandAck = 1001,
    Packet_AdminSetGuildLevelReq = 1002,	// 1002.어드민 길드 레벨 세팅
    Packet_AdminCreateWorldBossReq = 1003,  // 1003.어드민 월드 보스 생성
    #endregion

    #region Authorize
    /// <summary>
    /// 9001 is explicit and sits apart from the admin range and from the 10000-based gameplay
    /// range.
    /// </summary>
    Packet_AuthorizeReq = 9001,
    #endregion

    #region Gameplay
    Packet_LoginReq = 10000,				// 10000.로그인 요청
    /// <summary>
    /// Members with no initialiser take the previous value plus one, so this is 10001. Inserting a
    /// member anywhere in a run like this shifts every later code in the run and breaks agreement
    /// with the other end. Add new members only at the end of a run, before the next explicit
    /// value.
    /// </summary>
    Packet_LoginAck,				// 10001.로그인 응답
    Packet_GetGameplayReq,			// 10002.게임 초기 정보 요청
    Packet_GetGameplayAck,		    // 10003.게임 초기 정보 응답
    Packet_CheckLoginReq,			// 10004.로그인 체크 요청
    Packet_CheckLoginAck,		    // 10005.로그인 체크 응답
    Packet_KeepAliveReq,			// 10006.KeepAlive 요청
    Packet_KeepAliveAck,		    // 10007.KeepAlive 응답
    Packet_CreateNickNameReq,		// 10008.닉네임 생성 요청
    Packet_CreateNickNameAck,	    // 10009.닉네임 생성 응답
    Packet_ChangeGameplayReq,		// 10010.게임 주요 정보 갱신
    Packet_ChangeGameplayAck,	    // 10011.게임 주요 정보 응답
    Packet_RemovePlayerAck,	        // 10012.플레이어 제거
    /// <summary>
    /// These four codes are noted as removed but are still declared. Keeping them holds 10013 to
    /// 10016, and the explicit 10017 below means later codes do not depend on them.
    /// </summary>
    Packet_ChangeNickNameReq,       // 10013.닉네임 변경 요청->삭제
    Packet_ChangeNickNameAck,       // 10014.닉네임 변경 응답->삭제
    Packet_ChangeGuildNameReq,		// 10015.길드 연맹명 변경 요청->삭제
    Packet_ChangeGuildNameAck,	    // 10016.길드 연맹명 변경 응답->삭제
    /// <summary>
    /// The explicit 10017 equals the implicit successor of the line above, so the run reads the
    /// same with or without it.
    /// </summary>
    Packet_RemoveConnectPlayerReq = 10017,  // 10017.연결된 플레이어 퇴장처리 요청

    /// <summary>
    /// This opens a new run at 10200, leaving 10018 to 10199 unused for the run above to grow into.
    /// </summary>
    Packet_WaitingClientInfoAck = 10200,	// 10200.대기중인 클라이언트 정보 전송
    Packet_GamePlayUserCountAck,        // 10201.현재 게임 접속 인원 정보 응답
    Packet_RegisterGamePlayReq,         // 10202.게임서버 등록 요청 
    Packet_UpdateBattleRoomHistoryReq,  // 10203.배틀룸 정보 히스토리 갱신
	Packet_BlockConnectPlayerReq,		// 10204.플레이어 연결차단
	#endregion Gameplay
	
    #region Tutorial
	/// <summary>
	/// This opens a new run at 10300. The tutorial and battle-pause codes continue implicitly up to
	/// 10306.
	/// </summary>
	Packet_CompleteTutorialReq = 10300,     // 10300.튜토리얼 완료
    Packet_CompleteTutorialAck,		        // 10301.튜토리얼 응답
    Packet_TutorialInfoAck,                 // 10302.튜토리얼 정보 전송
    Packet_BattlePauseReq,                  // 10303.배틀 일시정지 요청
    Packet_BattlePauseAck,                  // 10304.배틀 일시정지 답변
    Packet_StageRecordAck,                  // 10305.스테이지 기록 전송
    Packet_ActivateWaveAck,                 // 10306.웨이브 ONOFF 정보 전송
    #endregion
	
    #region AttendEvent/TimeReward/GiftCode
    /// <summary>
    /// The explicit 10307 is exactly one past the previous member. C# accepts duplicate enum values
    /// without an error, so adding a member to the tutorial run above would give it 10307 and
    /// silently collide with this code. Move this value first if that run grows.
    /// </summary>
    Packet_AttendInfoReq = 10307,			// 10307.출석 체크 정보
    Packet_AttendInfoAck,			        // 10308.출석 체크 정보 응답
	Packet_InGameTimeRewardInfoReq,			// 10309.시간 보상 정보
    Packet_InGameTimeRewardInfoAck,			// 10310.시간 보상 정보 응답
    Packet_ReceiveInGameTimeRewardReq,		// 10311.시간 보상 정보 받기
    Packet_ReceiveInGameTimeRewardAck,		// 10312.시간 보상 정보 받기 응답
	Packet_UseCouponReq,					// 10313.쿠폰 사용 요청
	Packet_UseCouponAck,					// 10314.쿠폰 사용 응답
	Packet_SyriRoFigureRewardReq,		// 10315.오로라 드래곤 몬스터보상 요청	//보상 받을 시 초기화
	Packet_SyriRoFigureRewardAck,		// 10316.오로라 드래곤 몬스터보상 응답
	#endregion

    #region KakaoInviteEvent
	/// <summary>
	/// The explicit 10317 continues directly from 10316. It has the same collision risk as 10307 if
	/// a member is added to the run above.
	/// </summary>
	Packet_GetKakaoInviteEventListReq = 10317,				// 10317.카카오 초대 이벤트 정보 요청
	Packet_GetKakaoInviteEventListAck,					    // 10318.카카오 초대 이벤트 정보 응답
	Packet_SetKakaoInviteEventReq,							// 10319.카카오 초대 이벤트 갱신 요청
	Packet_SetKakaoInviteEventAck,							// 10320.카카오 초대 이벤트 갱신 응답
	Packet_ReceiveKakaoInviteEventRewardReq,				// 10321.카카오 초대 이벤트 보상 요청
	Packet_ReceiveKakaoInviteEventRewardAck,				// 10322.카카오 초대 이벤트 보상 응답
	Packet_GetKakaoInviteEventRewardInfoAck,				// 10323.카카오 초대 이벤트 보상 정보 받기 응답
	#endregion

    #region OotBattle
	/// <summary>
	/// The battle run starts at 11000 and continues implicitly through 11049, so inserted members
	/// shift every battle code after them.
	/// </summary>
	Packet_StartBattleReq = 11000,			// 11000.스테이지 배틀 요청
    Packet_StartBattleAck,			        // 11001.스테이지 배틀 응답
	Packet_NextStartBattleReq,				// 11002.연속 스테이지 바틀 요청
	Packet_NextStartBattleAck,				// 11003.연속 스테이지 배틀 답변	
    Packet_FinishBattleAck,		            // 11004.스테이지 완료 응답// 완료 응답
    Packet_ExitBattleReq,					// 11005.스테이지 종료 요청
    Packet_ExitBattleAck,					// 11006.스테이지 종료 응답
    Packet_MovePathAck,				        // 11007.영웅이동 응답
    Packet_HeroStateInfoAck,		        // 11008.영웅의 스테이트 정보 응답
    Packet_HeroStateInfoPathAck,	        // 11009.영웅의 스테이트와 경로 정보 응답
	
    Packet_BattleRoomHeroListAck,		    // 11010.배틀룸 영웅 리스트 응답
    Packet_BattleRoomRespawnHeroListAck,	// 11011.배틀룸 리스폰 영웅 리스트
    Packet_BattleRoomCreateHeroAck,		    // 11012.배틀룸 영웅 생성 응답

    Packet_UseSkillReq,						// 11013.스킬 사용 요청
    Packet_UseSkillAck,				        // 11014.스킬 사용 응답
    Packet_ReserveSkillAck,                 // 11015.스킬 예약 전송
    Packet_SetPositionAck,			        // 11016.포지션 정보 응답
    Packet_AttackInfoAck,			        // 11017.공격 정보 응답
    Packet_AbnormalInfoAck,					// 11018.이상상태 정보 응답
    Packet_AbnormalInfoListAck,				// 11019.이상상태 리스트 정보 응답
    Packet_LoadCompleteBattleRoomReq,		// 11020.배틀방 로드 완료 요청
    Packet_LoadCompleteBattleRoomAck,		// 11021.배틀방 로드 완료 응답
    Packet_HeroAllStatAck,					// 11022.영웅 전체 스텟 응답
    Packet_HeroStatAck,						// 11023.영웅 개인 스텟 응답
    Packet_BoundingBoxAck,                  // 11024.영웅의 보안박스
    Packet_MoveHeroReq,						// 11025.이동
    Packet_MoveAllHeroReq,					// 11026.전체 이동
    Packet_RetreatHeroReq,					// 11027.퇴각 요청
    Packet_RetreatHeroAck,					// 11028.퇴각 응답
    Packet_UseAutoPlayReq,					// 11029.자동 플레이 요청
    Packet_UseAutoPlayAck,					// 11030.자동 플레이 응답
    Packet_SelectTargetReq,					// 11031.타겟 선택 요청
    Packet_SelectTargetAck,					// 11032.타겟 선택 응답
    Packet_SelectAllTargetReq,				// 11033.전체 타겟 선택 요청
    Packet_SelectAllTargetAck,				// 11034.전체 타겟 선택 응답
    Packet_BattleRoomAddPlayerAck,			// 11035.배틀방 플레이어 추가
    Packet_RewardAck,						// 11036.배틀 보상 응답
    Packet_BattleInfoAck,					// 11037.배틀 정보 전송

    Packet_HeroSkillCoolTimeInfoAck,        // 11038.영웅 스킬 쿨타임 정보 
    Packet_RepeatBattleReq,                 // 11039.반복 배틀 요청
    Packet_RepeatBattleAck,                 // 11040.반복 배틀 정보 전송
    Packet_BattleResultLogAck,              // 11041.배틀 결과 보고 전송

	/// <summary>
	/// The trailing note ties this request to a stage level of 0, the first play.
	/// </summary>
	Packet_StartTutorialReq,				// 11042.튜토리얼 == StageLevel == 0 (최초) 
	Packet_StartTutorialAck,				// 11043.튜토리얼 답변

    Packet_SetSkillGaugeAck,                // 11044.스킬 게이지 충전
    Packet_FinishSkillAck,                  // 11045.스킬 종료

    // 전투 속도조절
    Packet_SetBattleSpeedReq,               // 11046.전투속도 조절 요청
    Packet_SetBattleSpeedAck,               // 11047.전투속도 조절 답변
		
    Packet_StartTrainingReq,                // 11048.수련시작 요청
    Packet_StartTrainingAck,                // 11049.수련시작 응답
    #endregion OotBattle

    #region Post-Item

    /// <summary>
    /// This opens a new run at 12000.
    /// </summary>
    Packet_AddHeroAck = 12000,              // 12000.영웅 추가 응답
    Packet_GetHeroListAck,			        // 12001.영웅 리스트 정보 응답
    Packet_SetHeroLevelExpAck,				// 12002.영웅 레벨, 경험치 설정 응답
    Packet_SetHerosLevelExpAck,				// 12003.다수 영웅 레벨, 경험치 설정 응답
    /// <summary>
    /// The explicit 12004 matches the implicit value at this position. If members are added above
    /// it, two names will share one code without any compiler warning.
    /// </summary>
    Packet_SetCardsLevelExpAck = 12004,		// 12004.카드 레벨, 경험치 설정 응답
    Packet_UpgradeHeroReq,					// 12005.영웅 업그레이드 요청
    Packet_UpgradeHeroAck,					// 12006.영웅 업그레이드 응답
    Packet_LevelUpSkillReq,					// 12007.스킬 레벨 업 요청
    Packet_LevelUpSkillAck,					// 12008.스킬 레벨 업 응답
    Packet_GetHeroSkillListAck,				// 12009.영웅 스킬 리스트 정보 응답
	Packet_EquipCostumeReq,					// 12010	코스튬 장착 요청
	Packet_EquipCostumeAck,					// 12011	코스튬 장착 응답
    Packet_ExchangeCostumeReq,				// 12012	코스튬 교환 요청
    Packet_ExchangeCostumeAck,				// 12013	코스튬 교환 응답
	Packet_BreakHeroReq,					// 12014.영웅 카드 일괄 분해 요청
	Packet_BreakHeroAck,					// 12015.영웅 카드 일괄 분해 응답
    Packet_GetFavoriteHeroRankWorldBossReq, // 12016.월드 보스 애용하는 영웅 순위 정보 요청
    Packet_GetFavoriteHeroRankWorldBossAck, // 12017.월드 보스 애용하는 영웅 순위 정보 답변
    Packet_GetFavoriteHeroRankArenaReq,     // 12018.아레나 애용하는 영웅 순위 정보 요청
    Packet_GetFavoriteHeroRankArenaAck,     // 12019.아레나 애용하는 영웅 순위 정보 답변
    Packet_GetFavoriteHeroRankOutpostReq,   // 12020.아이젠가르드 애용하는 영웅 순위 정보 요청
    Packet_GetFavoriteHeroRankOutpostAck,   // 12021.아이젠가르드 애용하는 영웅 순위 정보 답변
    Packet_GetFavoriteHeroRankAdventureReq, // 12022.어드벤쳐 애용하는 영웅 순위 정보 요청
    Packet_GetFavoriteHeroRankAdventureAck, // 12023.어드벤쳐 애용하는 영웅 순위 정보 답변
    Packet_SetCostumeViewOptionReq,         // 12024.형상 보기 옵션 설정 요청
    Packet_SetCostumeViewOptionAck,         // 12025.형상 보기 옵션 설정 응답
    Packet_GetStarGateInfoReq,              // 12026.스타 게이트 정보 요청
    Packet_GetStarGateInfoAck,              // 12027.스타 게이트 정보 응답
    Packet_GetStarGateHeroListReq,          // 12028.스타 게이트 영웅 습득 현황 요청
    Packet_GetStarGateHeroListAck,          // 12029.스타 게이트 영웅 습득 현황 답변
    Packet_ReceiveStarGateRewardReq,        // 12030.스타 게이트 보상 요청
    Packet_ReceiveStarGateRewardAck,        // 12031.스타 게이트 보상 답변

    /// <summary>
    /// This opens a new run at 12500, leaving room for the hero run above, which ends at 12031.
    /// </summary>
    Packet_GetPlayerInfoReq = 12500,			// 12500.플레이어 정보 요청 
    Packet_GetPlayerInfoAck,			        // 12501.플레이어 정보 응답
    Packet_GetPlayerAdditoryInfoReq,            // 12502.플레이어 추가 정보 (타인의 방문시에 전송됨)
    Packet_GetPlayerAdditoryInfoAck,			// 12503.플레이어 추가 정보 응답
    Packet_GetLoginPlayerInfoAck,			    // 12504.로그인 플레이어 정보 응답
    Packet_AddCaratAck,						    // 12505.캐럿 추가 응답
    Packet_AddGoldAck,						    // 12506.골드 추가 응답
    Packet_AddHonorAck,						    // 12507.명예 추가 응답
    Packet_AddMileageAck,					    // 12508.마일리지 추가 응답
    Packet_GetCaratAck,						    // 12509.캐럿 가져오기 응답
    Packet_GetGoldAck,						    // 12510.골드 가져오기 응답
    Packet_GetHonorAck,						    // 12511.명예 가져오기 응답
    Packet_GetMileageAck,					    // 12512.마일리지 가져오기 응답
    Packet_SetHeroDeckReq,                      // 12513.핫전채 설정 요청
    Packet_SetHeroDeckAck,                      // 12514.핫전채 설정 답변
    Packet_GetHeroDeckListAck,                  // 12515.핫전채 정보 리스트 전송
    Packet_GetCostumeListAck,                   // 12516.코스튬 리스트 전송
    /// <summary>
    /// The explicit 12517 matches the implicit successor of 12516. It has the same duplicate risk
    /// as the other explicit values placed mid-run.
    /// </summary>
    Packet_GetPlayerDeckSlotInfoListAck = 12517,// 12517.플레이어 핫전채 슬롯 
    Packet_SetPlayerLevelAndExpAck,             // 12518.플레이어 레벨과 경험치 세팅
    Packet_SetPlayerCostumeLevelAndExpAck,      // 12519.플레이어 코스튬 레벨과 경험치 세팅
    Packet_SetTalentPointAck,                   // 12520.플레이어 재능 포인트 세팅
    Packet_GetPlayerTalentInfoListAck,          // 12521.플레이어 재능 리스트 전송
    Packet_UpgradePlayerTalentInfoReq,          // 12522.플레이어 재능 강화 요청
    Packet_UpgradePlayerTalentInfoAck,          // 12523.플레이어 재능 강화 답변

    Packet_GetStaminaListAck,                   // 12524.스테미나 리스트 전송
    Packet_GetStaminaByTypeReq,				    // 12525.스테미나 획득 요청
    Packet_GetStaminaByTypeAck,				    // 12526.스테미나 획득 응답
	Packet_AddCostumeAck,					    // 12527.코스튬 추가
	Packet_AddStaminaByTypeAck,				    // 12528.스테미나 추가
    Packet_GetPlayerBuffInfoListAck,            // 12529.플레이어 버프 리스트 전송
    Packet_AddPlayerBuffInfoAck,                // 12530.플레이어 버프 추가 전송
    Packet_GetMinimapEventInfoListAck,          // 12531.이벤트 정보 리스트 전송
    Packet_GetMinimapEventInfoAck,              // 12532.이벤트 정보 전송
    Packet_GetMinimapEventRewardReq,            // 12533.이벤트 보상 획득 요청
    Packet_GetMinimapEventRewardAck,            // 12534.이벤트 보상 획득 답변
    Packet_GetPlayerRankingInfoReq,             // 12535.플레이어 랭킹 정보 요청
    Packet_GetPlayerRankingInfoAck,             // 12536.플레이어 랭킹 정보 응답
	Packet_AddJewelAck,						    // 12537.보석 추가
	Packet_GetJewelListAck,					    // 12538.보석 리스트 전송
	Packet_EquipJewelReq,					    // 12539.보석 장착 요청
	Packet_EquipJewelAck,					    // 12540.보석 장착 답변
	Packet_UnEquipJewelReq,					    // 12541.보석 장착 해제 요청
	Packet_UnEquipJewelAck,					    // 12542.보석 장착 해제 답변
	Packet_EnhanceJewelReq,					    // 12543.보석 강화 요청
	Packet_EnhanceJewelAck,					    // 12544.보석 강화 답변
	Packet_BreakJewelReq,					    // 12545.보석 분해 요청
	Packet_BreakJewelAck,					    // 12546.보석 분해 답변
    Packet_SetVisitViewTypeReq,                 // 12547.방문자 뷰 타입 설정 요청
    Packet_SetVisitViewTypeAck,                 // 12548.방문자 뷰 타입 설정 답변
    Packet_SpamInviteInfoListReq,               // 12549.초대 스팸 정보(YN) 요청
    Packet_SpamInviteInfoListAck,               // 12550.초대 스팸 정보(YN) 답변
    Packet_UpdateSpamInviteInfoReq,             // 12551.초대 스팸 정보(YN) 설정 요청
    Packet_UpdateSpamInviteInfoAck,             // 12552.초대 스팸 정보(YN) 설정 답변
    Packet_ReceiveSpamInviteRewardReq,          // 12553.초대 스팸 보상 받기 요청
    Packet_ReceiveSpamInviteRewardAck,          // 12554.초대 스팸 보상 받기 답변 (DB접근)
    Packet_RecommendPlayerReq,                  // 12555.추천 아이디 요청
    Packet_RecommendPlayerAck,                  // 12556.추천 아이디 답변
    Packet_RecommendRewardInfoReq,              // 12557.추천인에 대한 보상 정보 요청
    Packet_RecommendRewardInfoAck,              // 12558.추천인에 대한 보상 정보 응답
    Packet_ReceiveRecommendRewardReq,           // 12559.추천인에 대한 보상 받기 요청
    Packet_ReceiveRecommendRewardAck,           // 12560.추천인에 대한 보상 받기 응답
    Packet_ResetPlayerTalentInfoReq             = 12561,    // 12561.플레이어 재능 초기화 요청
    Packet_ResetPlayerTalentInfoAck,            // 12562.플레이어 재능 초기화 답변
    /// <summary>
    /// This jumps to 13000 directly after 12560. The player run has no explicit boundary of its own
    /// beyond 12999.
    /// </summary>
    Packet_AddItemAck = 13000,					// 13000.아이템 추가 응답
	Packet_SetItemAck,							// 13001.아이템 설정 응답
	Packet_GetItemListAck,						// 13002.아이템 정보 리스트 응답
	Packet_UseExpPotionItemReq,					// 13003.경험치 아이템 사용 요청
	Packet_UseExpPotionItemAck,					// 13004.경험치 아이템 사용 응답
	Packet_UseCardExpPotionItemReq,				// 13005.영웅 카드 성장 아이템 사용 요청
	Packet_UseCardExpPotionItemAck,				// 13006.영웅 카드 성장 아이템 사용 응답
	Packet_OpenRandomBoxItemReq,				// 13007.랜덤 선물 상자 아이템 사용 요청
	Packet_OpenRandomBoxItemAck,				// 13008.랜덤 선물 상자 아이템 사용 응답
	Packet_UseJokerItemReq,						// 13009.조커 아이템 사용 요청
	Packet_UseJokerItemAck,						// 13010.조커 아이템 사용 응답
	Packet_UseChangeNickNameItemReq,			// 13011.닉네임 변경 아이템 사용 요청
	Packet_UseChangeNickNameItemAck,			// 13012.닉네임 변경 아이템 사용 응답
	Packet_UseChangeGuildNameItemReq,			// 13013.연맹명 변경 아이템 사용 요청
	Packet_UseChangeGuildNameItemAck,			// 13014.연맹명 변경 아이템 사용 응답
	Packet_UseTimeLeapItemReq,					// 13015.타임 립 아이템 사용 요청
	Packet_UseTimeLeapItemAck,					// 13016.타임 립 아이템 사용 응답

    /// <summary>
    /// This opens a new run at 13500. The item run above ends at 13016.
    /// </summary>
    Packet_PurchaseShopReq = 13500,			    // 13500.상점 구매 요청
    Packet_PurchaseShopAck,			            // 13501.상점 구매 응답
	Packet_PurchaseCostumeReq,					// 13502	코스튬 구매 요청
	Packet_PurchaseCostumeAck,					// 13503	코스튬 구매 응답
	Packet_GetShopFreeProductInfoListAck,		// 13504.상점 무한 획득 상품 정보 리스트 전송
	Packet_GetShopFreeProductInfoAck,			// 13505.상점 무한 획득 상품 정보 전송
	Packet_GetShopFixedHeroProductTotalInfoReq,	// 13506.고정 영웅 아이템 totalInfo 요청
	Packet_GetShopFixedHeroProductMainInfoAck,	// 13507.고정 영웅 아이템 Main 답변
	Packet_GetShopFixedHeroProductInfoListAck,	// 13508.고정 영웅 아이템 리스트 전송
	Packet_GetShopFixedHeroProductInfoAck,		// 13509.고정 영웅 아이템 상품 전송
    Packet_PurchaseCashShopReq,                 // 13510.캐쉬 상점 아이템 구매 요청
    Packet_PurchaseCashShopAck,                 // 13511.캐쉬 상점 아이템 구매 답변
    /// <summary>
    /// Store purchases are confirmed with separate codes for each store: 13512, 13513 and 13514.
    /// They all share the single reply 13515.
    /// </summary>
    Packet_ConsumeGooglePlayCashShopReq,        // 13512.캐쉬 상점 아이템 소비요청(구글)
    Packet_ConsumeAppStoreCashShopReq,          // 13513.캐쉬 상점 아이템 소비요청(애플)
    Packet_ConsumeFacebookCashShopReq,          // 13514.캐쉬 상점 아이템 소비요청(페이스북)
    Packet_ConsumeCashShopAck,                  // 13515.캐쉬 상점 아이템 소비답변
    Packet_FailPurchaseCashShopReq,             // 13516.캐쉬 상점 아이템 구매실패요청
    Packet_CreateShopHeroListAck,               // 13517.상점 영웅 생성 정보 전송
    Packet_GetCashShopAccountPensionInfoListAck,// 13518.캐쉬상점 정액제 정보 전송
    Packet_PurchaseCashShopAccountPensionInfoAck,//13519.캐쉬상점 정액제 구매답변
    Packet_GetCashShopAccountPensionRewardReq,  //13520.캐쉬상점 정액제 보상 요청
    Packet_GetCashShopAccountPensionRewardAck,  //13521.캐쉬상점 정액제 보상 답변
    Packet_GetCashShopAccountGrowthInfoListAck, //13522.캐쉬상점 무한 정액제 정보 전송
    Packet_PurchaseCashShopAccountGrowthInfoAck,// 13523.캐쉬상점 무한 정액제 상품 구매 답변
    Packet_GetCashShopAccountGrowthRewardReq,   //13524.캐쉬상점 무한 정액제 보상 받기 요청
    Packet_GetCashShopAccountGrowthRewardAck,   //13525.캐쉬상점 무한 정액제 보상 받기 답변
    Packet_GetCashShopTermPensionInfoListAck,   //13526.캐쉬상점 기간제 정액제 정보 전송
    Packet_PurchaseCashShopTermPensionInfoAck,  //13527.캐쉬상점 기간제 정액제 상품 구매 답변
    Packet_GetCashShopTermPensionRewardReq,     //13528.캐쉬상점 기간제 정액제 보상 받기 요청
    Packet_GetCashShopTermPensionRewardAck,     //13529.캐쉬상점 기간제 정액제 보상 받기 답변
    Packet_GetCashShopTermInfoListAck,          // 13530.캐쉬상점 기간제 아이템 정보 전송
    Packet_PurchaseCashShopTermInfoAck,         // 13531.캐쉬상점 기간제 아이템 상품 구매 답변
    Packet_GetIsFirstBuyAck,                    // 13532.특정 상품 첫구매 여부
    Packet_GetPremiumEndTimeAck,                // 13533.프리미엄 상품 만료시간 답변
	Packet_GetShopTermInfoListAck,				// 13534.상점 기간제 정보
	Packet_PurchaseShopTermInfoAck,				// 13535.상점 기간제 업데이트
    Packet_UseTicketCashShopReq,                // 13536.캐쉬 상점 티켓 사용
    Packet_UseTicketCashShopAck,                // 13537.캐쉬 상점 티켓 사용 답변
    Packet_GetShopJewelTotalInfoReq,            // 13538.상점 보석 상품 개수 정보 요청
    Packet_GetShopJewelTotalInfoAck,            // 13539.상점 보석 상품 개수 정보 답변
    Packet_GetShopJewelProductInfoAck,          // 13540.상점 보석 상품 정보 답변
    Packet_ResetShopJewelTotalInfoReq,          // 13541.상점 보석 상품 갱신 요청 답변
    Packet_TestPurchaseCashShopReq,             // 13542.테스트 상품 구매
    /// <summary>
    /// This jumps to 14000 directly after 13542, the last shop code.
    /// </summary>
    Packet_GetArenaInfoReq = 14000,			    // 14000.아레나 정보 요청
    Packet_GetArenaRewardInfoAck,				// 14001.아레나 랭킹 보상 정보
    Packet_GetArenaAttackEnemyListReq,			// 14002.아레나 내 공격자 리스트 보기 요청
    Packet_GetArenaAttackEnemyListAck,			// 14003.아레나 내 공격자 리스트 보기 답변
    Packet_ChangeArenaEnemyAck,					// 14004.아레나 새로고침 답변
    Packet_GetArenaAttackEnemyInfoReq,			// 14005.아레나 공격자 정보 보기 요청
    Packet_GetArenaAttackEnemyInfoAck,			// 14006.아레나 공격자 정보 보기 답변
    Packet_StartArenaReq,						// 14007.아레나 전투 요청
    Packet_StartArenaAck,						// 14008.아레나 전투 답변
    Packet_ArenaRankSwapAck,					// 14009.아레나 순위 변경 답변	
    Packet_ReceiveArenaRewardReq,				// 14010.아레나 보상 요청
    Packet_ReceiveArenaRewardAck,				// 14011.아레나 보상 답변
    Packet_GetArenaHistoryReq,					// 14012.아레나 히스토리 요청
    Packet_GetArenaHistoryAck,					// 14013.아레나 히스토리 답변
    Packet_GetArenaEnemyRankInfoAck,			// 14014.상대 순위로 정보 요청
    Packet_SetArenaDeckInfoReq,					// 14015.아레나 덱 세팅 요청
    Packet_SetArenaDeckInfoAck,					// 14016.아레나 덱 세팅 응답
    Packet_GetArenaDeckInfoAck,					// 14017.아레나 덱 정보 전송
    Packet_SetArenaPointAck,				    // 14018.아레나 포인트 정보 전송
    Packet_GetArenaPointRewardReq,				// 14019.아레나 포인트 보상 요청
    Packet_StartBattleBuddyReq,					// 14020.배틀 시작 친구 요청
    Packet_StartBattleBuddyAck,				    // 14021.배틀 시작 친구 응답
    /// <summary>
    /// The production run restarts at 14500. The arena run above ends at 14021.
    /// </summary>
    Packet_GetCompanyProductListAck = 14500,	// 14500.공장 제조 리스트 정보 답변
    Packet_MakeCompanyProductReq,				// 14501.제품 제조 요청
    Packet_MakeCompanyProductAck,				// 14502.제품 제조 답변
    Packet_GetCompletedCompanyProductReq,		// 14503.제품 받기 요청
    Packet_GetCompletedCompanyProductAck,		// 14504.제품 받기 답변
    Packet_ImmediatelyCompleteCompanyProductReq,// 14505.즉시 완성 요청
    Packet_ImmediatelyCompleteCompanyProductAck,// 14506.즉시 완성 답변
    /// <summary>
    /// The hero defense run is anchored at 15000 and continues implicitly through 15013.
    /// </summary>
    Packet_RegisterHeroDefenseMatchInfoReq		= 15000,	// 15000.영웅 디펜스 매칭 정보 등록 요청
    Packet_RegisterHeroDefenseMatchInfoAck,					// 15001.영웅 디펜스 매칭 정보 등록 응답
	Packet_UnregisterHeroDefenseMatchInfoReq,				// 15002.영웅 디펜스 매칭 정보 등록 해제 요청
	Packet_UnregisterHeroDefenseMatchInfoAck,				// 15003.영웅 디펜스 매칭 정보 등록 해제 응답
	Packet_StartHeroDefenseAck,								// 15004.영웅 디펜스 시작 응답
	Packet_HeroDefenseCreateHeroReq,						// 15005.영웅 디펜스 영웅 생성 요청
	Packet_HeroDefenseCreateHeroAck,						// 15006.영웅 디펜스 영웅 생성 응답
    Packet_HeroDefenseDeckAck,                              // 15007.영웅 디펜스 정보 답변
    Packet_HeroDefenseNextDeckAck,                          // 15008.영웅 디펜스 다음 정보 답변
    Packet_SetHeroDefenseDeckReq,                           // 15009.영웅 디펜스 정보 등록 요청
    Packet_SetHeroDefenseDeckAck,                           // 15010.영웅 디펜스 정보 등록 답변
    Packet_GetHeroDefenseDeckAck,                           // 15011.영웅 디펜스 정보 전송
    Packet_SetAiHeroDefenseDeckAck,                         // 15012.상대방 영웅 디펜스 정보 등록    
    Packet_HeroDefenseUpdateMaxManaAck,                     // 15013.영웅 디펜스 마나 정보 답변
    /// <summary>
    /// The world boss run is anchored at 15500 and runs through 15513.
    /// </summary>
    Packet_NotifyWorldBossInfoAck				= 15500,	// 15500.월드 보스 정보 통보
    Packet_StartWorldBossReq,								// 15501.월드 보스 시작 요청
    Packet_StartWorldBossAck,								// 15502.월드 보스 시작 답변
    Packet_GetWorldBossInfoReq,								// 15503.월드 보스 정보 요청
    Packet_GetWorldBossInfoAck,								// 15504.월드 보스 정보 답변
    Packet_UpdateWorldBossHpReq,							// 15505.월드 보스 체력 갱신 요청
    Packet_GetWorldBossRewardReq,							// 15506.월드 보스 보상 받기 요청
    Packet_GetWorldBossRewardAck,							// 15507.월드 보스 보상 받기 답변
	Packet_GetWorldBossRankReq,								// 15508.월드 보스 보유 보상 받기 요청
	Packet_GetWorldBossRankAck,								// 15509.월드 보스 보유 보상 받기 답변
    Packet_NotifyWorldBossPowerUpAck,                       // 15510.월드 보스 파워 업 답변
	Packet_SetWorldBossDeckInfoReq,							// 15511.월드 보스 덱 세팅 요청
	Packet_SetWorldBossDeckInfoAck,							// 15512.월드 보스 덱 세팅 답변
	Packet_GetWorldBossDeckInfoAck,							// 15513.월드 보스 덱 정보 답변
	Packet_NotifyWorldBossFeverTimeAck			= 15514,	// 15514.월드 보스 피버 타임 통보
	/// <summary>
	/// The equipment run is anchored at 16000 and runs through 16019.
	/// </summary>
	Packet_AddEquipmetAck						= 16000,	// 16000.장비 아이템 추가 응답
	Packet_GetEquipmentListAck,								// 16001.장비 아이템 리스트 정보 응답
	Packet_AttachEquipmentReq,								// 16002.장비 부착 요청
	Packet_AttachEquipmentAck,								// 16003.장비 부착 응답
    Packet_DetachEquipmentReq,								// 16004.장비 해제 요청
	Packet_DetachEquipmentAck,								// 16005.장비 해제 응답
	Packet_AttachEquipmentListReq,							// 16006.장비 일괄 부착 요청
	Packet_AttachEquipmentListAck,							// 16007.장비 일괄 부착 응답
    Packet_DetachEquipmentListReq,							// 16008.장비 일괄 해제 요청
	Packet_DetachEquipmentListAck,							// 16009.장비 일괄 해제 응답
	Packet_BreakEquipmentReq,								// 16010.장비 분해 요청
	Packet_BreakEquipmentAck,								// 16011.장비 분해 응답
	Packet_EnhanceEquipmentReq,								// 16012.장비 강화 요청
	Packet_EnhanceEquipmentAck,								// 16013.장비 강화 응답
	Packet_SetChangeAddStatEquipmentReq,					// 16014.장비 추가 능력 설정 요청
	Packet_SetChangeAddStatEquipmentAck,					// 16015.장비 추가 능력 설정 응답
	Packet_ChangeAddStatEquipmentReq,						// 16016.장비 추가 능력 변경 요청
	Packet_ChangeAddStatEquipmentAck,						// 16017.장비 추가 능력 변경 응답
	Packet_LevelUpEquipmentReq,					        	// 16018.장비 레벨 업 요청
	Packet_LevelUpEquipmentAck,							    // 16019.장비 레벨 업 응답

	/// <summary>
	/// This run is anchored at 17000 and continues implicitly for more than sixty members, through
	/// 17062. It mixes presents, buddies and chat, so an insertion early on shifts all of them.
	/// </summary>
	Packet_GetPresentListReq 					= 17000,	// 17000.전체 전달 상태 리스트 요청
	Packet_GetPresentListAck,								// 17001.전체 전달 상태 리스트 응답
	Packet_GetPresentListByTypeReq,							// 17002.타입별 전달 상태 리스트 요청
	Packet_GetPresentListByTypeAck,							// 17003.타입별 전달 상태 리스트 응답
	Packet_IsExistPresentReq,								// 17004.전달 상태 존재 요청
	Packet_IsExistPresentAck,								// 17005.전달 상태 존재 응답
	Packet_NotifyNewPresentAck,								// 17006.전달 상태 도착 응답
	Packet_OpenPresentReq,									// 17007.전달상태 받기 요청
	Packet_OpenPresentAck,									// 17008.전달상태 받기 응답
	Packet_OpenPresentGroupReq,								// 17009.전달상태 그룹 받기 요청
	Packet_OpenPresentGroupAck,								// 17010.전달상태 그룹 받기 응답
	Packet_GetBuddyListReq,									// 17011.친구 리스트 요청
	Packet_GetBuddyListAck,									// 17012.친구 리스트 응답
	Packet_GetRequestBuddyListReq,							// 17013.요청 친구 리스트 요청
	Packet_GetRequestBuddyListAck,									// 17014.요청 친구 리스트 응답
	Packet_GetDoRequestBuddyListReq,							// 17015.신청한 친구 리스트 요청
	Packet_GetDoRequestBuddyListAck,									// 17016.신청한 친구 리스트 응답
	Packet_GetRecommendBuddyListReq,							// 17017.추천 친구 리스트 요청
	Packet_GetRecommendBuddyListAck,							// 17018.추천 친구 리스트 응답
	Packet_SearchBuddyReq,					// 17019.친구 검색 요청
	Packet_SearchBuddyAck,					// 17020.친구 검색 응답
	Packet_DoRequestBuddyReq,				// 17021.친구신청 요청
	Packet_DoRequestBuddyAck,				// 17022.친구신청 응답
	Packet_DoRequestCancelBuddyReq,			// 17023.친구신청 취소 요청
	Packet_DoRequestCancelBuddyAck,			// 17024.친구신청 취소 응답
	Packet_AcceptBuddyReq,					// 17025.친구요청 수락 요청
	Packet_AcceptBuddyAck,					// 17026.친구요청 수락 응답
	Packet_AcceptCancelBuddyReq,			// 17027.친구요청 거절 요청
	Packet_AcceptCancelBuddyAck,			// 17028.친구요청 거절 응답
	Packet_DeleteBuddyReq,					// 17029.친구 끊기 요청
	Packet_DeleteBuddyAck,					// 17030.친구 끊기 응답
	Packet_NotifyHeraldMessageReq,							// 17031.전령 메시지 전송 요청
	Packet_NotifyHeraldMessageAck,							// 17032.전령 메시지 전송 응답
	Packet_GetPlayerDetailInfoReq,							// 17033.플레이어 정보 요청
	Packet_GetPlayerDetailInfoAck,							// 17034.플레이어 정보 응답
	Packet_SendPresentBuddyReq,					            // 17035.친구 전달 상태(카라트 제외) 요청
	Packet_SendPresentBuddyAck,					            // 17036.친구 전달 상태(카라트 포함) 응답
	Packet_SendPresentTotalBuddyReq,			            // 17037.친구 전달 상태(모든 친구) 요청
	Packet_SendPresentTotalBuddyAck,                        // 17038.친구 전달 상태(모든 친구) 응답
	Packet_JoinChatRoomReq,                                 // 17039.채팅방 참가 요청 
	Packet_JoinChatRoomAck,                                 // 17040.채팅방 참가 응답
	Packet_MoveChatRoomReq,                                 // 17041.채팅방 이동 요청
	Packet_MoveChatRoomAck,                                 // 17042.채팅방 이동 응답
    Packet_LeaveChatRoomReq,                                // 17043.채팅방 떠나기 요청
    Packet_GetChatPlayerInfoReq,                            // 17044.채팅 플레이어 정보 요청
    Packet_GetChatPlayerInfoAck,                            // 17045.채팅 플레이어 정보 답변
    /// <summary>
    /// The chat codes come in Req and Ack pairs for 16, 32 and 64 players: 17046 to 17051.
    /// </summary>
    Packet_Chat16Req,                                       // 17046.채팅 정보16명 요청
    Packet_Chat16Ack,                                       // 17047.채팅 정보16명 답변
    Packet_Chat32Req,                                       // 17048.채팅 정보32명 요청
    Packet_Chat32Ack,                                       // 17049.채팅 정보32명 답변
    Packet_Chat64Req,                                       // 17050.채팅 정보64명 요청
    Packet_Chat64Ack,                                       // 17051.채팅 정보64명 답변
	/// <summary>
	/// According to their notes, these two requests are sent from the web side to the game server.
	/// </summary>
	Packet_SyncReloadBuddyReq,								// 17052.친구 동기화 리로드 요청(웹->게임)
	Packet_SyncDeleteBuddyReq,								// 17053.친구 동기화 삭제 요청(웹->게임)
	Packet_GetChatBlockPlayerListAck,						// 17054.채팅 차단 리스트 전송 요청
	Packet_SetChatBlockPlayerReq,							// 17055.채팅 차단 설정 요청
	Packet_SetChatBlockPlayerAck,							// 17056.채팅 차단 설정 답변
	Packet_GetChatPlayerRankingInfoReq,						// 17057.채팅 정보 요청(3명:아이젠, 월드, 아레나)
	Packet_GetChatPlayerRankingInfoAck,						// 17058.채팅 정보 답변(3명:아이젠, 월드, 아레나)
    Packet_SetChatBanReq,                                   // 17059.채팅 차단 설정 요청
    Packet_SetChatBanAck,                                   // 17060.채팅 차단 설정 답변
	Packet_SetServerBanReq,									// 17061.서버 차단 설정 요청
	Packet_SetServerBanAck,									// 17062.서버 차단 설정 답변
	/// <summary>
	/// This opens a new run at 17500, right after 17062.
	/// </summary>
	Packet_StartOutpostReq = 17500,							// 17500.아이젠가르드 입장 및 시작 요청
	Packet_StartOutpostAck,									// 17501.아이젠가르드 입장 및 시작 응답
    Packet_FinishOutpostAck,                                // 17502.배틀 결과(성공) 답변
    Packet_GetOutpostInfoReq,                               // 17503.아이젠가르드 정보 요청
    Packet_GetOutpostInfoAck,                               // 17504.아이젠가르드 정보 답변
    Packet_ClearOutpostStepAck,                             // 17505.아이젠가르드 스텝 답변
    /// <summary>
    /// The adventure run is anchored at 18000 and runs through 18009.
    /// </summary>
    Packet_StartAdventureReq = 18000,						// 18000.어드벤쳐 모험 및 시작 요청
    Packet_StartAdventureAck,								// 18001.어드벤쳐 모험 및 시작 응답
    Packet_FinishAdventureAck,								// 18002.배틀 결과(성공) 응답
	Packet_ContinueAdventureReq,						    // 18003.던젼 계속하기 요청
	Packet_ContinueAdventureAck,						    // 18004.던젼 계속하기 응답
	Packet_SetAdventureDeckInfoReq,							// 18005.어드벤쳐1부 덱 정보 세팅 요청
	Packet_SetAdventureDeckInfoAck,							// 18006.어드벤쳐1부 덱 정보 세팅 응답
	Packet_GetAdventureDeckInfoAck,							// 18007.어드벤쳐1부 덱 정보 응답
    Packet_GetAdventureInfoListAck,                         // 18008.어드벤쳐 정보 리스트 전송
	Packet_SetAdventureInfoAck,								// 18009.어드벤쳐 정보 설정 답변

    /// <summary>
    /// The quest run is anchored at 18500 and runs through 18509.
    /// </summary>
    Packet_GetActiveQuestInfoAck = 18500,					// 18500.미션 정보 응답
    Packet_GetActiveQuestInfoListAck,						// 18501.미션 정보 리스트 응답
    Packet_GetQuestRewardReq,								// 18502.미션 보상 요청
    Packet_GetQuestRewardAck,								// 18503.미션 보상 응답
	Packet_GetRegionQuestInfoListAck,						// 18504.지역 미션 정보 리스트 전송
    Packet_GetRegionQuestInfoReq,							// 18505.지역 미션 정보 요청
    Packet_GetRegionQuestInfoAck,							// 18506.지역 미션 정보 답변
    Packet_GetActiveRegionQuestInfoAck,						// 18507.지역 미션 정보 답변
    Packet_GetRegionQuestRewardReq,							// 18508.지역 미션 보상 요청
    Packet_GetRegionQuestRewardAck,							// 18509.지역 미션 보상 답변

    /// <summary>
    /// The region reward run is anchored at 19000 and runs through 19004.
    /// </summary>
    Packet_GetRegionRewardInfoListReq = 19000,				// 19000.지역 보상 요청
    Packet_GetRegionRewardInfoListAck,    					// 19001.지역 보상 답변
    Packet_SetRegionRewardPointAck,    						// 19002.지역 보상 포인트 처리
    Packet_GetRegionRewardReq,								// 19003.지역 보상 요청
    Packet_GetRegionRewardAck,     							// 19004.지역 보상 응답

    /// <summary>
    /// The hero story run is anchored at 19500 and runs through 19505.
    /// </summary>
    Packet_StartHeroStoryReq = 19500,						// 19500.역사 스토리 시작 요청
    Packet_StartHeroStoryAck,								// 19501.역사 스토리 시작 응답
    Packet_GetHeroStoryReq,								    // 19502.역사 스토리 정보 요청
    Packet_GetHeroStoryAck,								    // 19503.역사 스토리 정보 응답
    Packet_UpdateHeroStoryAck,								// 19504.역사 스토리 정보 갱신
    Packet_ReceiveHeroStoryRewardReq,						// 19505.역사 스토리 보상 요청

    /// <summary>
    /// The region boss run is anchored at 20000 and runs through 20014.
    /// </summary>
    Packet_NotifyCreateRegionBossReq = 20000,				// 20000.리전 보스 생성 알림 요청
    Packet_NotifyCreateRegionBossAck,						// 20001.리전 보스 생성 알림 응답
    Packet_NotifyDeadRegionBossReq,							// 20002.리전 보스 사망 알림 요청
    Packet_NotifyDeadRegionBossAck,							// 20003.리전 보스 사망 알림 응답

    Packet_GetRegionBossInfoListReq,						// 20004.리전 보스 정보 리스트 요청
    Packet_GetRegionBossInfoListAck,						// 20005.리전 보스 정보 리스트 응답
    Packet_GetRegionBossInfoReq,							// 20006.리전 보스 정보 요청
    Packet_GetRegionBossInfoAck,							// 20007.리전 보스 정보 응답

    Packet_GetRegionBossRankAck,							// 20008.리전 보스 랭킹 응답
    Packet_StartRegionBossReq,								// 20009.리전 보스 시작 요청
    Packet_StartRegionBossAck,								// 20010.리전 보스 시작 응답
    Packet_UpdateRegionBossPointAck,						// 20011.리전 보스 체력 갱신 답변
    Packet_GetRegionBossRewardReq,							// 20012.리전 보스 보상 요청
    Packet_GetRegionBossRewardAck,							// 20013.리전 보스 보상 응답
    Packet_NotifyRegionBossBerserkAck,                      // 20014.리전 보스 광폭 시스템 답변

    /// <summary>
    /// The guild run is anchored at 20500 and continues implicitly through 20556.
    /// </summary>
    Packet_CreateGuildReq = 20500,							// 20500.길드 생성 요청
    Packet_CreateGuildAck,									// 20501.길드 생성 응답
    Packet_LoginGuildReq,									// 20502.길드 로그인 요청
    Packet_LogoutGuildReq,									// 20503.길드 로그아웃 요청
    Packet_GetGuildInfoReq,									// 20504.길드 정보 요청
    Packet_GetGuildInfoAck,									// 20505.길드 정보 응답
    Packet_GetRecommendGuildListReq,						// 20506.추천 길드 리스트 요청
    Packet_GetRecommendGuildListAck,						// 20507.추천 길드 리스트 응답
	Packet_GetGuildPointRankReq,							// 20508.길드 연맹 포인트 랭킹 요청
    Packet_GetGuildPointRankAck,							// 20509.길드 연맹 포인트 랭킹 응답
    Packet_GetSearchGuildReq,								// 20510.길드 검색 요청
    Packet_GetSearchGuildAck,								// 20511.길드 검색 응답
    Packet_JoinGuildReq,									// 20512.길드 가입 요청
    Packet_JoinGuildAck,									// 20513.길드 가입 응답
    Packet_LeaveGuildReq,									// 20514.길드 탈퇴 요청
    Packet_LeaveGuildAck,									// 20515.길드 탈퇴 응답
    Packet_CancelGuildReq,									// 20516.길드 가입 취소 요청
    Packet_CancelGuildAck,									// 20517.길드 가입 취소 응답
    Packet_AcceptGuildReq,									// 20518.길드 수락 요청
    Packet_AcceptGuildAck,									// 20519.길드 수락 응답
    Packet_RejectGuildReq,									// 20520.길드 거절 요청
    Packet_RejectGuildAck,									// 20521.길드 거절 응답
    Packet_SecedeGuildReq,									// 20522.길드 제명 요청
    Packet_SecedeGuildAck,									// 20523.길드 제명 응답
    Packet_ChangeGuildMemberGradeReq,						// 20524.길드 멤버 계급 변경 요청
    Packet_ChangeGuildMemberGradeAck,						// 20525.길드 멤버 계급 변경 응답
    Packet_GetGuildMemberListReq,							// 20526.길드 멤버 리스트 요청
    Packet_GetGuildMemberListAck,							// 20527.길드 멤버 리스트 응답
    Packet_DisconnectCommunityAck,							// 20528.커뮤니티 종료 확인 응답
    Packet_AddGuildLogReq,									// 20529.길드 로그 추가 요청
    Packet_SetGuildJoinOptionReq,							// 20530.길드 가입 옵션 설정 요청
    Packet_SetGuildJoinOptionAck,							// 20531.길드 가입 옵션 설정 응답
    Packet_SetGuildJoinLimitLevelReq,						// 20532.길드 가입 제한 레벨 설정 요청
    Packet_SetGuildJoinLimitLevelAck,						// 20533.길드 가입 제한 레벨 설정 응답
    Packet_SetGuildNoticeReq,								// 20534.길드 공지 설정 요청
    Packet_SetGuildNoticeAck,								// 20535.길드 공지 설정 응답
    Packet_SetGuildIntroduceReq,							// 20536.길드 소개 설정 요청
    Packet_SetGuildIntroduceAck,							// 20537.길드 소개 설정 응답
    Packet_GetGuildJoinRequestListAck,						// 20538.길드가입요청 리스트 전송
    Packet_StartNotoriousBossReq,							// 20539.보스전 요청
    Packet_StartNotoriousBossAck,							// 20540.보스전 답변
    Packet_FinishNotoriousBossAck,							// 20541.배틀 결과(성공) 답변
    Packet_SetNotoriousBossInfoAck,							// 20542.보스전 정보 전송
    Packet_UpdateNotoriousBossHpReq,						// 20543.보스전 체력 갱신 요청
    Packet_ReceiveNotoriousRewardReq,						// 20544.보스전 보상 요청
    Packet_ReceiveNotoriousRewardAck,						// 20545.보스전 보상 답변
    Packet_NotifyNotoriousBerserkAck,						// 20546.보스전 광폭 설정
    Packet_AttendGuildReq,									// 20547.길드 출석체크 요청
	Packet_AttendGuildAck,									// 20548.길드 출석체크 답변
	Packet_AddGuildPointReq,								// 20549.길드 포인트 추가 요청
	Packet_AddGuildPointAck,								// 20550.길드 포인트 추가 확인 응답
    Packet_GetNotoriousBossDamageRankInfoReq,               // 20551.포악한 보스 피해 랭킹 정보 요청
    Packet_GetNotoriousBossDamageRankInfoAck,               // 20552.포악한 보스 피해 랭킹 정보 답변
    Packet_GetNotoriousBossRewardRankInfoReq,               // 20553.포악한 보스 보상 랭킹 정보 요청
    Packet_GetNotoriousBossRewardRankInfoAck,               // 20554.포악한 보스 보상 랭킹 정보 답변
    Packet_GetNotoriousBossGuildRankInfoReq,                // 20555.포악한 보스 길드 랭킹 정보 요청
    Packet_GetNotoriousBossGuildRankInfoAck,                // 20556.포악한 보스 길드 랭킹 정보 답변

    /// <summary>
    /// The event run is anchored at 21000 and runs through 21029. Here the trailing comments give
    /// only the number, so they must be kept in step by hand with the implicit values.
    /// </summary>
    Packet_NotifyWorldEventAttendInfoListAck = 21000,       // 21000
	Packet_EventAttendInfoListAck,					        // 21001
    Packet_PlayerEventAttendInfoListReq,                    // 21002
    Packet_PlayerEventAttendInfoListAck,                    // 21003
    Packet_NotifyWorldEventConnectInfoListAck,              // 21004
    Packet_NotifyWorldEventConnectRewardInfoListAck,        // 21005
    Packet_IsExistEventConnectReq,                          // 21006
    Packet_NotifyWorldEventTermConnectInfoListAck,          // 21007
    Packet_NotifyWorldEventTermConnectRewardInfoListAck,    // 21008
    Packet_NotifyWorldEventContentsInfoListAck,             // 21009
    Packet_NotifyEventContentsInfoListAck,                  // 21010
    Packet_EventContentsInfoListReq,                        // 21011
    Packet_EventContentsInfoListAck,                        // 21012
    Packet_NotifyWorldEventDungeonInfoListAck,              // 21013
    Packet_NotifyEventDungeonInfoListAck,                   // 21014
    Packet_EventDungeonInfoListReq,                         // 21015
    Packet_EventDungeonInfoListAck,                         // 21016
    Packet_StartEventDungeonReq,                            // 21017
    Packet_StartEventDungeonAck,                            // 21018
    Packet_FinishEventDungeonAck,                           // 21019
    Packet_EventDungeonDetailInfoListAck,                   // 21020
    Packet_EventDungeonDetailInfoReq,                       // 21021
    Packet_EventDungeonDetailInfoAck,                       // 21022
    Packet_SetEventDungeonDeckInfoReq,                      // 21023
    Packet_SetEventDungeonDeckInfoAck,                      // 21024 
    Packet_ReceiveEventDungeonRewardReq,                    // 21025
    Packet_ReceiveEventDungeonRewardAck,                    // 21026
    Packet_BattleEventDungeonPointAck,                      // 21027
    Packet_PurchaseEventDungeonShopReq,                     // 21028
    Packet_PurchaseEventDungeonShopAck,                     // 21029

    /// <summary>
    /// The ranking board run is anchored at 21500 and runs through 21521.
    /// </summary>
    Packet_NotifyRankingBoardBaseInfoAck = 21500,                       // 21500.랭킹보드 기본 정보 답변
    Packet_NotifyOutpostRankingBoardInfoAck,                            // 21501.아이젠 가르드 랭킹보드 정보 답변
    Packet_NotifyWorldBossRankingBoardInfoAck,                          // 21502.월드 보스 랭킹보드 정보 답변
    Packet_NotifyPlayerLevelRankingBoardInfoAck,                        // 21503.플레이어 레벨 랭킹보드 정보 답변
    Packet_GetOutpostRankingBoardInfoReq,                               // 21504.아이젠 가르드 랭킹보드 정보 요청
    Packet_GetOutpostRankingBoardInfoAck,                               // 21505.아이젠 가르드 랭킹보드 정보 답변
    Packet_GetArenaRankingBoardInfoReq,                                 // 21506.아레나 랭킹보드 정보 요청
    Packet_GetArenaRankingBoardInfoAck,                                 // 21507.아레나 랭킹보드 정보 답변
    Packet_GetWorldBossRankingBoardInfoReq,                             // 21508.월드 보스 랭킹보드 정보 요청
    Packet_GetWorldBossRankingBoardInfoAck,                             // 21509.월드 보스 랭킹보드 정보 답변
    Packet_GetPlayerLevelRankingBoardInfoReq,                           // 21510.플레이어 레벨 랭킹보드 정보 요청
    Packet_GetPlayerLevelRankingBoardInfoAck,                           // 21511.플레이어 레벨 랭킹보드 정보 답변
    Packet_GetBuddyOutpostRankingBoardInfoReq,                          // 21512.친구 아이젠 가르드 랭킹보드 정보 요청
    Packet_GetBuddyOutpostRankingBoardInfoAck,                          // 21513.친구 아이젠 가르드 랭킹보드 정보 답변
    Packet_GetBuddyArenaRankingBoardInfoReq,                            // 21514.친구 아레나 랭킹보드 정보 요청
    Packet_GetBuddyArenaRankingBoardInfoAck,                            // 21515.친구 아레나 랭킹보드 정보 답변
    Packet_GetBuddyWorldBossRankingBoardInfoReq,                        // 21516.친구 월드 보스 랭킹보드 정보 요청
    Packet_GetBuddyWorldBossRankingBoardInfoAck,                        // 21517.친구 월드 보스 랭킹보드 정보 답변
    Packet_GetBuddyPlayerLevelRankingBoardInfoReq,                      // 21518.친구 플레이어 레벨 랭킹보드 정보 요청
    Packet_GetBuddyPlayerLevelRankingBoardInfoAck,                      // 21519.친구 플레이어 레벨 랭킹보드 정보 답변
    Packet_GetNotoriousBossRankingBoardInfoReq,                         // 21520.포악한 보스 랭킹보드 정보 요청
    Packet_GetNotoriousBossRankingBoardInfoAck,                         // 21521.포악한 보스 랭킹보드 정보 답변

    /// <summary>
    /// This operation run is anchored at 22000 and runs through 22013. It is the last implicitly
    /// numbered run.
    /// </summary>
    Packet_AddFilterTextReq = 22000,                            // 22000.필터 문자 추가 요청
    Packet_KickPlayerReq,                                       // 22001.특정 플레이어 접속 차단	
	Packet_AllKickPlayerReq,									// 22002.전체 플레이어 접속 차단
	Packet_KakaoEmoticonReq,									// 22003.카카오 이모티콘 - 이모티콘 File ID 취득 요청	
	Packet_KakaoPreRegistrationReq,								// 22004.카카오 사전등록 이벤트 참여 정보 요청
	Packet_KakaoPreRegistrationAck,								// 22005.카카오 사전등록 이벤트 참여 정보 응답
    Packet_ReloadWorldEventConnectReq,                          // 22006.월드 이벤트 - 월드 이벤트 접속 참여 정보 Reload 요청
    Packet_ReloadWorldEventTermConnectReq,                      // 22007.월드 이벤트 - 월드 이벤트 기간 접속 참여 정보 Reload 요청
    Packet_ReloadEventContentsReq,                              // 22008.이벤트 컨텐츠 리로드 요청
    Packet_ReloadReservationNoticeReq,                          // 22009.예약 공지 리로드 요청
    Packet_SetWebChatBanReq,									// 22010.채팅 차단 설정 요청(운영 웹->게임)
    Packet_ReloadEventDungeonReq,                               // 22011.월드 이벤트 - 월드 던전 참여 정보 Reload 요청
	Packet_TapjoyRewardReq,										// 22012.탭조이 리워드 실행
	Packet_NotifyTapjoyRewardAck,								// 22013.탭조이 리워드 결과
    #endregion Post-Item

    #region - 길드전 -
    /// <summary>
    /// Every guild battle member has an explicit value, so adding or removing a member here does
    /// not shift its neighbours. Keep new members explicit and unique, since duplicates still
    /// compile.
    /// </summary>
    Packet_SetGuildBattleDeckInfoReq            = 22500,        // 22500.길드전 영웅 덱 설정 요청
    Packet_SetGuildBattleDeckInfoAck            = 22501,        // 22501.길드전 영웅 덱 설정 답변
    Packet_GetGuildBattleDeckInfoReq            = 22502,        // 22502.길드전 영웅 덱 요청
    Packet_GetGuildBattleDeckInfoAck            = 22503,        // 22503.길드전 영웅 덱 답변
    Packet_GetGuildBattleMemberListReq          = 22504,        // 22504.길드전 멤버 리스트 요청
    Packet_GetGuildBattleMemberListAck          = 22505,        // 22505.길드전 멤버 리스트 답변
    Packet_RegisterGuildBattleMatchReq          = 22506,        // 22506.길드전 매칭 등록 요청
    Packet_RegisterGuildBattleMatchAck          = 22507,        // 22507.길드전 매칭 등록 답변
    Packet_UnregisterGuildBattleMatchReq        = 22508,        // 22508.길드전 매칭 등록 해제 요청
    Packet_UnregisterGuildBattleMatchAck        = 22509,        // 22509.길드전 매칭 등록 해제 답변
    Packet_GuildBattleMatchStateReq             = 22510,        // 22510.길드전 매칭 상태 요청
    Packet_GuildBattleMatchStateAck             = 22511,        // 22511.길드전 매칭 상태 답변
    Packet_GetGuildBattleEnemyListReq           = 22512,        // 22512.길드전 내 공격자 리스트 보기 요청
    Packet_GetGuildBattleEnemyListAck           = 22513,        // 22513.길드전 내 공격자 리스트 보기 답변
    Packet_GetGuildBattleEnemyInfoReq           = 22514,        // 22514.길드전 공격자 정보 보기 요청
    Packet_GetGuildBattleEnemyInfoAck           = 22515,        // 22515.길드전 공격자 정보 보기 답변
    Packet_StartGuildBattleReq                  = 22516,        // 22516.길드전 전투 요청
    Packet_StartGuildBattleAck                  = 22517,        // 22517.길드전 전투 답변
    Packet_GuildBattleRankSwapReq               = 22518,        // 22518.길드전 순위 변경 요청
    Packet_GuildBattleRankSwapAck               = 22519,        // 22519.길드전 순위 변경 답변
    Packet_ReceiveGuildBattleRewardReq          = 22520,        // 22520.길드전 시즌 점수 보상 요청
    Packet_ReceiveGuildBattleRewardAck          = 22521,        // 22521.길드전 시즌 점수 보상 답변
    Packet_GuildBattleReconnectAck              = 22522,        // 22522.길드전 재접속 답변
    Packet_GuildBattleSeasonStateReq            = 22523,        // 22523.길드전 시즌 상태 요청
    Packet_GuildBattleSeasonStateAck            = 22524,        // 22524.길드전 시즌 상태 답변
    Packet_GetGuildBattleRankBoardReq           = 22525,        // 22525.길드전 랭크 게시판 요청
    Packet_GetGuildBattleRankBoardAck           = 22526,        // 22526.길드전 랭크 게시판 답변
    Packet_GetGuildBattleSeasonRewardRankReq    = 22527,        // 22527.길드전 시즌 보상 랭킹 요청
    Packet_GetGuildBattleSeasonRewardRankAck    = 22528,        // 22528.길드전 시즌 보상 랭킹 답변
    Packet_ReceiveGuildBattleSeasonRewardReq    = 22529,        // 22529.길드전 시즌 보상 요청
    Packet_ReceiveGuildBattleSeasonRewardAck    = 22530,        // 22530.길드전 시즌 보상 답변
    Packet_DisconnectGuildBattleProxyAck        = 22531,        // 22531.길드전 프록시 종료 확인 응답
    Packet_GetGuildBattleGuildInfoReq           = 22532,        // 22532.길드전 연맹 정보 요청
    Packet_GetGuildBattleGuildInfoAck           = 22533,        // 22533.길드전 연맹 정보 답변
    #endregion - 길드전 -
}

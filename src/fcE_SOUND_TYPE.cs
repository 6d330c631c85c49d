/// <summary>
/// Sound ids are positional. The numbers in the trailing comments are not the enum values, since
/// the first member is zero and each later member is one more.
/// </summary>
public enum fcE_SOUND_TYPE
{
    BATTLE_BATTLEMAP_START,           // !
    COMMON_ADVENTURE_SUCSSESS,        // 2    이건 시스템?
    COMMON_TUTORIALGUIDE_BUTTON_1,    // !    
    OPTION_CHECK_CLICK,               // 6  
    COMMON_REWARD_POPUP_1,            // !     
    BATTLE_BOXOPEN_1,                 // 1
    COMMON_QUESTCOMPLETE_1,           // 전투 보상도 ?, 시스템
    COMMON_QUESTTALK_1,               // 5
    COMMON_REWARD_EFF_1,              // 3       이건 공용?
    COMMON_REWARD_GOLD_1,             // !
    COMMON_REWARD_GOLD_2,             // !
    COMMON_REWARD_CARAT_1,            // !
    COMMON_REWARD_CARAT_2,            // !
    COMMON_REWARD_EXP_1,              // !
    COMMON_REWARD_EXP_2,              // !
    COMMON_REWARD_STAMINA_1,          // !
    COMMON_REWARD_STAMINA_2,          // !
    BATTLE_STAGESELECT_1,             // 8		// 이건 상단 버튼
    COMMON_CHECK_COMPLETE_1,          // !   공용 후광     

    HERO_UPGRADE_1_1,                 // 캐릭터 승급1
    HERO_UPGRADE_1_2,                 // 캐릭터 승급2
    HERO_UPGRADE_1_3,                 // 캐릭터 승급3
    HERO_UPGRADE_1_4,                 // 캐릭터 승급4

    COMMON_POPUP_NOTIFY_1,            // 팝업창
    COMMON_POPUP_DELIGHT_1,           // 보상창
    BATTLE_STAGESELECT_START_1,       // 12      // 본게임 UI를 열 때 // 이건 상단 버튼
    SHOP_HERO_HEROPLUCK_BGM,          // 이건 보류        뽑기창에서 BGM
    BATTLE_HERO_LEVELUP_1,            // !        // 캐릭터 레벨업 위

    SHOP_HEROPLUCK_CARDEFFECT_11_1,   // 뽑기 효과
    SHOP_HEROPLUCK_CARDEFFECT_11_2,   // 뽑기 효과
    SHOP_HEROPLUCK_CARDEFFECT_4_1,    // 뽑기 효과
    SHOP_HEROPLUCK_CARDEFFECT_4_2,    // 뽑기 효과
    SHOP_HEROPLUCK_PICK_2,            // !        // 이건 공용은 아닌듯. 조각 선택하는 거. 뽑기창에서

    COMMON_STORYTALK_CHAT,            // !
    BATTLE_BOSS_CUTSCENE_1,           // 20      // 광역보상 창에 나오는 시간 UI
    BATTLE_MAP_CLOUD_1,               // !
    COMMON_PROGRESS_BUTTON_1,         // 95       // 이건 상단 버튼

    CRAFT_HEROCARD_DISASSEMBLE_1,     // ! 
    CRAFT_EQUIPMENT_DISASSEMBLE_1,    // !

    HERO_HEROCARD_DRAG_1,             // 캐릭터 카드 전투 배치 연출
    BATTLE_STAGE_NOTICE_1,            // !        // 전투 상단 보스가 있는 지역일때 이미지 애니메이션
    COMMON_QUEST_COMPLETE_1,          // 30      // 여기에서도 소리가 나는가. 잘 모르겠는데...

    BATTLE_BATTLE_GROUND_MATCH_1,     // 아레나 상대 찾기
    CRAFT_EQUPMENTUPGRADE_SUCCESS_1,  // ! 성공
    CRAFT_EQUPMENTUPGRADE_SUCCESS_2,  // !
    CRAFT_EQUPMENTUPGRADE_FAILED,      // 37    // 실패

    CRAFT_EQUIPMENTPROMOTION_1,       // 승급
    HERO_HERO_PARTYJOIN_1,            // !
    HERO_HERO_PARTYRELEASE_1,         // !        // 영웅 출전 취소
    SKILL_CUTSCENE_CRITICAL,          // !        // 45 // 컷씬 스킬 나올때

    BATTLE_WIN,                       // !        // 전투 승리
    BATTLE_LOSE,                      // !        // 전투 패배
    BATTLE_NOTIFY_NEWCONTENTS,        // !
    BATTLE_HIT_SOUND,                 // 49       // 타격 사운드
    
    JEWEL_UPGRADE_1,                  // 보석 승급1
    JEWEL_UPGRADE_2,                  // 보석 승급2
    BATTLE_AWAKENINGSKILL,            // 52
    JEWEL_PUTON_COSTUME,              // 보석 코스튬 장착
    
    JEWEL_PUTOFF_COSTUME,             // 보석 코스튬 착용 해제    // ! 53
    COMPLETE_DELIVERTY_MAIL,          // !      // 우편 수령하기      
    HERO_SPAWN,                       // ! // 몬스터 소환
    PUTON_COSTUME,                    // ! // 54 코스튬 장착 완료

    PUTOFF_COSTUME,                   // !  코스튬 벗겨지기
    LOADING_BREAK_HOUSE,              // 로딩창에 깨지는것
    ATTENDANCE_CONNECT_REWARD,        // ! // 55    출석보상 리턴해줌
    PLAYER_TALENT_LEVELUP,            // !  //플레이어 재능 레벨업

    // [추가]
    SEND_PRESENT_FRIEND,              // 친구에게 선물보내기
    SEND_PRESENT_ALLFRIENDS,          // 56   친구들에게 선물 보내기
    COMMON_CONTENTS_SELECT,           // !y   // 컨텐츠 소리 
    FRIEND_OPENPOPUP1,                // // 57  친구 요청 + 추천 친구 팝업 //23
    FRIEND_OPENPOPUP2,                // // 친구에 관련된 버튼 눌렀을 때

    GUILD_FOUNDATION,                    // 길드생성
    GUILD_JOIN,                          // 길드 가입
    GUILD_QUIT,                          // 58    길드 탈퇴
    CRAFT_MAKING_CLOCK,                // ! // 60

    CARDPLUCK_DOWN,                   // ! //61 카드 뽑기
    CARDPLUCK_TOUCH,                  // ! //"
    CARDPLUCK_PICK,                   // ! //"
    CARDPLUCK_TURN,                   // ! //61-01 카드 뒤집기
    CARDPLUCK_RESULT,                 // ! //"
    CARDPLUCK_GAUGEUP,                 // ! //62  잭팟      
    
    CRAFT_MAKING_START,                 // ! //63   제작 시간 시작
    CRAFT_MAKING_FAIL,                  // ! //64   만들하다 마는 기계사운드.
    COMMON_MENU_SWIPE,                // !
    WORLDBOSS_BERSERK,                // ! //46   월드보스 광폭화
    ABILITY_PLUS,
    EQUIPMENT_OPTION_CHANGE,          //  // 69       // 장비 스탯 변경 되는 소리
    ACTIVITY_COMPLETE,        // ! //70   // 스토리, 퀘스트, 미션, 업적 완료
    JOKER_GUAGE,                // ! //170   //임실 사용되는 비뎅 소리
    USE_JOKER,                // ! //70   //  //임실 조커 스킬과 돈주는 소리
	RESULT_TIMELEAP,          //71	//타임리프 결과창 사운드
    RESULT_TIMELEAP_LEVELUP,  //72 //타임리프 레벨업 이펙트가 튈때
    RESULT_TIMELEAP_GUAGEUP,  //73 //타임리프 레벨업 이펙트로 게이지 채울때

    TRAINING_ATTACKED_MOSTER, //74
    // 128
    UNCHAIN_CONTENTS_OPEN,
    // 129
    ArenaLeagueUp_HighRank,  // 투기장 리그 승급(5단계)
    ArenaLeagueUp_LowRank,  // 투기장 리그 승급(10단계)
    TimeLeap_CardLevelUp,  // (이미사운드없애기로결정됨)
    // [OST] 젬뽑기 사운드 추가
    JEWEL_PLUCK_1, // 보석 뽑는중 243
    JEWEL_PLUCK_2, // 보석 뽑기 완료 244

    /// <summary>
    /// Count equals the number of sounds as long as it stays last.
    /// </summary>
    Count
}

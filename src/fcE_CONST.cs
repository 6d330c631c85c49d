using UnityEngine;

/// <summary>
/// Protocol and gameplay limits. Array lengths built from these must match the server, so changing
/// one changes the wire layout.
/// </summary>
public class fcE_CONST
{
	public const int MAX_PATH_POSITION_CNT			= 5;
	public const int MAX_BATTLE_ROOM_HERO_CNT		= 5;	///< 배틀 방에 들어 갈 수 있는 최대 영웅 수
	public const int MAX_BATTLE_INTO_HERO_CNT		= 10;
	/// <summary>
	/// _name arrays allocate this size plus 1.
	/// </summary>
	public const int MAX_NICK_NAME_SIZE				= 20;	// 최대 닉네임 사이즈 byte는 항상 20으로 설정
	public const int MIN_NICK_NAME_SIZE				= 2;	// 최소 닉네임 사이즈
	public const int MAX_GUILD_NAME_SIZE			= 24;	// 마지막 글자가 Null 이 들어갈 수 있으므로 3의 배수로 맞춰달라 함(ServerInfo.cml 80~90 Lines)
	/// <summary>
	/// Sets the length of the skill_key and skill_level arrays in BattleRoomHeroInfo.
	/// </summary>
	public const int MAX_SKILL_COUNT				= 10;	// 몬스터가 사용할 수 있는 스킬의 최대개수는 10개
	public const int MAX_ABNORMAL_CNT 				= 10;	// 최대 이상 상태 개수
	public const float FORCE_MOVE_SPEED				= 5;	///< 강제이동 스킬의 강제 이동 속도 ( 실제 이동속도 아님 )
	public const int MAX_ID_SIZE					= 20;	// ID 사이즈
	public const int MAX_TOKEN_SIZE					= 1024;	// 토큰 사이즈
	public const int MAX_DNS_SIZE					= 65;
	public const int STAGE_INFO_FILE_NAME_SIZE      = 64;
	public const int HERO_LIST_SIZE_PER_PACKET		= 20;
	public const int MONSTER_TEAM_NO				= 0;
	public const int MAX_ADMIN_SIZE					= 256;	// 어드민 문자열 사이즈 (서버에서 쓰는 이름 SHOPPING_WORD_LIST_SIZE) ... 로그인응답 UDP32Kb, TCP 32Kb 육박(ServerProtocol.xml 1873~1879Lines)
	public const int MAX_TUTORIAL_SIZE_PER_PACKET	= 20;
	public const int MAX_ITEM_LIST_SIZE_PER_PACKET  = 20;
	public const float DEFAULT_SCREEN_WIDTH 		= 1280.0f;
	public const float DEFAULT_SCREEN_HEIGHT		= 720.0f;
	public const int MAX_ARENA_ENEMY_DECK_SIZE		= 5;
	public const int MAX_ARENA_HISTORY_SIZE			= 5;	//히스토리 5개의 정보가 쌓임
	public const int MAX_BATTLE_REWARD_SIZE			= 3;	//레이드 시즈모드 보상
	public const int COMPANY_LIST_SIZE_PER_PACKET   = 10;
	public const int COMPANY_PRODUCT_LIST_SIZE_PER_PACKET = 20;
	public const int MAX_COMPANY_PRODUCT_SOURCE_SIZE      = 4;

	public const int MAX_HERODEFENSE_DECKSIZE             = 30;
	public const int MAX_HERODEFENSE_DECKSIZE_CLIENT      = 30;
	public const int NEED_HERODEFENSE_DECKCOUNT           = 4;
	public const int TUTORIAL_STAGE_1               = 10000;
	public const int TUTORIAL_STAGE_2               = 10001;
	public const int TUTORIAL_STAGE_3               = 10002;

	public const int MAX_EQUIPMENT_STAT_CNT			= 4;
	public const int MAX_ADD_EQUIPMENT_STAT_CNT 	= 3;
	
	public const int MAX_EQUIPMENT_LIST_SIZE_PER_PACKET = 20;

	public const int MAX_WORLD_BOSS_RANK_SIZE			= 100;

    public const int HERO_SKILL_LIST_SIZE_PER_PACKET	= 30;
    public const int MAX_HERO_SKILL_COOL_TIME_INFO_SIZE	= 10; //한번에 동기화 해줄 수 있는 최대 스킬 쿨타임 정보 개수

	public const int MAX_EQUIPMENT_ENHANCE_SOURCE_SIZE = 4;
	public const int MAX_EQUIPMENT_LEVEL_UP_SOURCE_SIZE = 4;
	
	public const int MAX_TUTORIAL_COUNT             = 3;

	public const int COSTUME_LIST_SIZE_PER_PACKET   = 5;

	public const int MAX_HERO_DECK_SLOT_NUM			= 5; // 최대 영웅덱 슬롯수

	public const int MAX_STAGE_TYPE_COUNT			= 15;   // x1레이드(싱글) 전투의 최대 스테이지 수
	
	public const int MAX_QUEST_LIST_SIZE_PER_PACKET = 10;
	
	public const int MAX_PRESENT_MESSAGE_SIZE	 = 64;
	
	public const int MAX_OPEN_PRESENT_SIZE = 10;

	public const int MAX_PER_PAGE_PRESENT_SIZE = 10;

	// 친구
	public const int BUDDY_LIST_SIZE_PER_PACKET	= 10;
	public const int MAX_BUDDY_SIZE				= 50;

	// 지역, 난이도, 스테이지 등 스테이지 정보들(Scripts\@networktest\Assets\Scripts\Framework\Etc.cs 다수 참조 필요)
	public const int MAX_CONTINENT_SIZE			= 4;	// max 대륙 수
	public const int MAX_DIFFICULTY_SIZE		= 4;	// max 난이도 수
	public const int MAX_REGION_SIZE			= 7;	// max 지역 수
	public const int MAX_STAGE_SIZE				= 10;	// max 스테이지 수

	// 상점(DB.xml 2578 ~ 2598 Lines)
	public const int SHOP_FREE_PRODUCT_INFO_LIST_SIZE_PER_PACKET		= 5;
	public const int SHOP_FIXED_HERO_PRODUCT_INFO_LIST_SIZE_PER_PACKET	= 10;
	
	public const int HERO_STORY_LIST_SIZE_PER_PACKET = 10;

	//영웅들의 사용되는 스탯 종류
	public const int MAX_HERO_STAT_SIZE = 22;
	public const int MAX_HERO_CLASS_SIZE = 6;
	
	public const int REGION_BOSS_LIST_SIZE_PER_PACKET = 10;
	public const int REGION_BOSS_RANK_SIZE_PER_PACKET = 10;

	public const int MAX_PLAYER_TALENT_STAT_LEVEL = 10;

	public const int PURCHASE_GOOGLE_PLAY_TOKEN_SIZE	= 1024; //Google Play API의 TOKEN제한 길이
	public const int PURCHASE_GOOGLE_PLAY_ORDER_ID_SIZE	= 50;	//Google Play API의 orderId 제한 길이
	public const int PURCHASE_APP_STORE_RECEIPT_DATA_SIZE = 7500; //App Store API의 Receipt제한 길이
	public const int PURCHASE_FACEBOOK_PAYMENT_ID_SIZE = 20; //페이스북 구입시 PaymentID 길이
	public const int PURCHASE_ONE_STORE_TXID_SIZE = 128;	//원스토어 결제시 TxId 길이
	public const int PURCHASE_ONE_STORE_APPID_SIZE = 16;	//원스토어 결제시 AppId 길이
	public const int PURCHASE_ONE_STORE_SIGNDATA_SIZE = 4096;	//원스토어 결제시 SignData 길이
	
	public const int PURCHASE_AMAZON_DEVELOPER_SECRET_SIZE = 128;
	public const int PURCHASE_AMAZON_USER_ID_SIZE = 128;
	public const int PURCHASE_AMAZON_RECEIPT_ID_SIZE = 128;
		
	public const int CURRENCY_SIZE = 3;	///< 통화코드 사이즈
	public const int OS_SIZE = 20;		///< OS타입 사이즈
	public const int COUNTRY_SIZE = 10;	///< 국가코드 사이즈

	/// <summary>
	/// Sets the length of costume_key_list in BattleRoomHeroInfo.
	/// </summary>
	public const int MAX_COSTUME_SIZE = 8;	// 최대 코스튬 수

	//상점 영웅개수
	public const int MAX_SHOP_HERO_LIST_SIZE = 4;
	
	// 영웅 퀘스트(지역)
	public const int MAX_REGION_QUEST_LIST_SIZE_PER_PACKET				= 7;
	public const int MAX_REGION_QUEST_SIZE								= 3;
	
	//퀘스트(영웅)
	public const int MAX_HERO_QUEST_LIST_SIZE_PER_PACKET				= 10;
	
	public const int MAX_NOT_USE_EQUIPMENT_SIZE  = 50;
	public const int MAX_NOT_USE_JEWEL_SIZE  	 = 100;
	
	public const int MAX_ADVENTURE_DECK_SIZE  	 = 10;
	public const int MAX_ARENA_DECK_SIZE		 = 10;
	public const int MAX_WOLRD_BOSS_DECK_SIZE 	 = 10;
	
	public const int PLAYER_BUFF_INFO_LIST_SIZE_PER_PACKET = 10;
	
	public const int MINIMAP_EVENT_INFO_LIST_PER_PACKET = 30;
	
	public const int MAX_GUILD_BATTLE_DECK_SIZE 			= 10;
	public const int MAX_GUILD_BATTLE_MEMBER_SIZE			= 50;
	public const int MAX_GUILD_BATTLE_ENEMY_SIZE			= 20;

	//장비 강화
	public const int MAX_EQUIPMENT_BREAK_SIZE				= 10;
	public const int MAX_HERO_BREAK_SIZE					= 5;

	//아이템 장착
	public const int MAX_ATTACH_EQUIPMENT_SIZE				= 4;
	public const int MAX_DETACH_EQUIPMENT_SIZE				= 4;
	
	public const int MAX_RECOMMEND_GUILD_LIST_SIZE          = 10;
	public const int MAX_GUILD_INTRODUCE_SIZE				= 75;
	public const int MAX_GUILD_NOTICE_SIZE					= 128;
	public const int GUILD_MEMBER_SIZE_PER_PACKET			= 10;
	public const int MAX_GUILD_LOG_MESSAGE_SIZE				= 32;
	public const int MAX_GUILD_LOG_DEQUE_SIZE				= 20;
	public const int MAX_GUILD_JOIN_REQUEST_SIZE			= 10;
	
	public const int MAX_HERO_STORY_REWARD_CNT			= 4;
	
	public const int MAX_NOTORIOUS_BOSS_DAMAGE_RANK_SIZE_PER_PACKET	= 10;		// 악명 높은 보스 한 패킷 당 피해량 순위 수
	public const int MAX_NOTORIOUS_BOSS_REWARD_RANK_SIZE_PER_PACKET	= 10;		// 악명 높은 보스 한 패킷 당 보상 순위 수
	
	public const int MAX_EVENT_ATTEND_NAME_SIZE	 = 20;	// 이벤트 출석 네임 사이즈(DB에는 128크기로 명시됨)
	public const int MAX_EVENT_ATTEND_DAY		 = 28;	// 이벤트 출석 날짜
	public const int MAX_EVENT_ATTEND_CNT		 = 5;	// 출석 이벤트 보상개수
	public const int MAX_FAVORITE_HERO_RANK_SIZE = 10;	// 선호 영웅 순위
	public const int MAX_WDAY_SIZE 				 = 7;	// 7일 체크용
	
	public const int SHOP_TERM_INFO_LIST_SIZE_PER_PACKET		= 5;	// 스페셜 팩 개수
	public const int CASH_SHOP_ACCOUNT_PENSION_INFO_LIST_SIZE_PER_PACKET = 5;	// 계정당 펜션 리스트 개수
	
	public const int CASH_SHOP_ACCOUNT_GROWTH_INFO_LIST_SIZE_PER_PACKET = 5;	// 계정당 성장형 캐시샵 리스트 개수
	public const int CASH_SHOP_ACCOUNT_GROWTH_REWARD_CNT				 = 10;	// 계정당 성장형 캐시샵 패키지 타입 선택해서 나오는 리스트 개수
	public const int CASH_SHOP_TERM_INFO_LIST_SIZE_PER_PACKET			= 5;	// 기간제 캐시샵 리스트 갯수
	public const int CASH_SHOP_TERM_PENSION_INFO_LIST_SIZE_PER_PACKET	= 5;	// 기간제 캐시샵 펜션 리스트 갯수
	
	// 재화 양 제한
	public const int MAX_CARAT = 2000000000;
	public const int MAX_GOLD = 2000000000;
	public const int MAX_MILEAGE = 2000000000;
	public const int MAX_HONOR = 30000;
	
	public const int MAX_ITEM_VALUE = 2000000000;
	public const int MAX_NONE_STACK_ITEM_VALUE = 1;
	public const int MAX_HERO_CARD_CNT = 30000;

	public const int MAX_PLAYER_TALENT_POINT = 2000000000;
	public const int MAX_STAMINA = 2000000000;
	
	public const int MAX_GUILD_POINT = 2000000000;
	
	public const int MAX_OUTPOST_RANKING_BOARD_SIZE		= 100;		// 거점전 랭킹 수
	public const int MAX_ARENA_RANKING_BOARD_SIZE		= 100;		// 차원 대결 랭킹 수
	public const int MAX_WORLD_BOSS_RANKING_BOARD_SIZE	= 100;		// 월드 보스 랭킹 수
	public const int MAX_PLAYER_LEVEL_RANKING_BOARD_SIZE= 100;		// 플레이어 레벨 랭킹 수

	//jewel
	public const int MAX_JEWEL_SKILL_SIZE = 4;
	public const int MAX_JEWEL_STAT_SIZE = 4;
	
	public const int JEWEL_LIST_SIZE_PER_PACKET = 10;
	public const int MAX_JEWEL_ENHANCE_SOURCE_SIZE = 2;
	public const int MAX_JEWEL_BREAK_SIZE = 10;
	
	// 상점 내 보석 개수
	public const int MAX_SHOP_JEWEL_SIZE = 12;
	
	public const int MAX_STAR_GATE_HERO_SIZE_PER_PACKET = 10;
	
	public const int MAX_SPECIAL_SKILL_LEVEL = 20;
	
	public const int COUPON_CODE_SIZE 						= 16;	///< 쿠폰 코드 사이즈
	
	/// <summary>
	/// Sets the number of preset slots in HeroSkillInfo.stat_value, indexed 0 to 5.
	/// </summary>
	public const int MAX_PRESET_COUNT 						= 6;	// 가질 수 있는 전체 프리셋 종류의 최대 수
	public const int MAX_PRESET_NAME_SIZE 					= 9;	// 프리셋 이름 최대 길이
	/// <summary>
	/// A subset of MAX_PRESET_COUNT, so it must not exceed 6.
	/// </summary>
	public const int MAX_NOMAL_PRESET_COUNT_4C				= 5;	// 전체 프리셋 중 일반으로 등록된 프리셋 수
	
	public const int MAX_LOGIN_PLAYER_INFO_SIZE = 5;				// 플레이어 선택창(게임 시작 메뉴) 창에 노출될 최대 계정 수

	public const int MAX_NOTORIOUS_BOSS_RANKING_BOARD_SIZE	= 100;	// 피해량 랭킹 정보의 수
	
	public const int MAX_PCO_CODE_SIZE 						= 20;	///< BI 코드 사이즈
	public const int MAX_EVENT_CONTENTS_INFO_SIZE 			= 15;	///< 이벤트 컨텐츠 정보 사이즈

	// 초대 이벤트
	public const int MAX_SPAM_INVITE_INFO_LIST_SIZE_PER_PACKET	= 5;
	public const int MAX_RECOMMEND_REWARD_INDEX		= 3;
	
	public const int MAX_USE_TIME_LEAP_ITEM_CNT		= 10;
	
	// 카카오 친구초대요청 이벤트
	public const int MAX_KAKAO_INVITE_EVENT_REWARD_SIZE	= 4;
	public const int MAX_KAKAO_INVITE_EVENT_LIST_SIZE_PER_PACKET	= 10;
	
	public const int MAX_PROVIDER_ID_SIZE = 128;	///< 다중 계정 제공자 아이디 사이즈
	public const int MAX_CHAT_BLOCK_SIZE = 50;	///< 채팅 블럭 리스트 개수
	
	public const int MAX_EVENT_DUNGEON_INFO_SIZE_PER_PACKET		= 15;
	public const int MAX_EVENT_DUNGEON_REWARD_SIZE				= 4;	//전용 이벤트 던전 최대 보상 개수 ( 한 줄에 1개씩 보상 )
	public const int MAX_EVENT_DUNGEON_DECK_SIZE				= 5;
	public const int MAX_EVENT_DUNGEON_DETAIL_INFO_SIZE_PER_PACKET = 15;

	public const int MAX_GUILD_BATTLE_RANK_BOARD_SIZE	= 100;	///< 길드 랭킹 수
}

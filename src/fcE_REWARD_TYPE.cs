/// <summary>
/// NoGain is zero, so an unset reward type means no reward.
/// </summary>
public enum fcE_REWARD_TYPE {
    NoGain,                 // 아무것도 없다는 뜻임

    Gold,                   // 골드
    Carat,	                // 보석
    Honor,                  // 명예
    /// <summary>
    /// Values are positional. Reordering or inserting shifts every later reward code.
    /// </summary>
    Item_Key,               // 아이템. 경험의 조각, 하드니움, 각종 뽑기권 등. 종류는 재화, 삭제 등 따진다.

    Hero_Region,            // 영웅 ( 지역 )
    Hero_Key,               // 영웅 ( 키 지정 )
    Hero_All,               // 영웅 ( 전체 )

    Equipment_Key,          // 장비 ( 키 지정 )
    Equipment_All,          // 장비 ( 전체 - 강제지정 없음 )
    Equipment_Weapon_All,   // 장비 ( 무기 [제복] )
    Equipment_Armor_All,    // 장비 ( 갑옷 [대검] )
    Equipment_Accessory1_All,  // 장비 ( 액세서리1 [활] )
    Equipment_Accessory2_All,  // 장비 ( 액세서리2 [권총] )

    Player_Point,      // 유저 포인트
    Costume_Key,            // 코스튬
    
    // 스테미너 추가
    Stamina_Arena,	    // 대전 스테미너
    Stamina_Outpost, 	// 개척지 스테미너
    Stamina_Adventure, 	// 모험 스테미너
    Stamina_Normal, 	// 일반 스테미너
    Stamina_NotoriousBoss, // 악명보스
    PlayerBuff, // 본진 버프
    Guild_Point, // 길드 포인트
    Jewel_Key,              // 보석
    Jewel_All,              // 보석 전체 (무작위)
    Jewel_Emerald_All,      // 보석 (에메랄드)
    Jewel_Topaz_All,        // 보석 (토파즈)
    Jewel_Ruby_All,         // 보석 (루비)
    Jewel_Sapphire_All,     // 보석 (사파이어)
    Mileage,                // 마일리지
    Stamina_WorldBoss,
    /// <summary>
    /// Count is last and equals the number of reward types, NoGain included.
    /// </summary>
    Count
}

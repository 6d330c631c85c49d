/// <summary>
/// The first item type, RandomBox, is zero, so an unset item type reads as RandomBox.
/// </summary>
public enum fcE_ITEM_TYPE {
    RandomBox,            // '랜덤 박스'  ->  '경험의 조각'에 주사위 딸림
    ExpPotion,            // '체력 물약'  ->  '경험의 조각'
    CardExpPotion,        // '카드 경험 물약' -> '혼의 조각'
    Hardnium,             // 하드니움 -> '하드니움'
    CharacterUpgrade,     // '캐릭터 재료' -> '캐릭터 승급 재료'
    EquipmentUpgrade,     // '장비 재료' -> '장비 승급 재료'
    HeroGoods,            // Hero Goods
    Material,             // 기본재료..가 뭐지...-> '일반 재료'
    ShopTicket,           // 상점 새로고침 쿠폰
    Count,
}

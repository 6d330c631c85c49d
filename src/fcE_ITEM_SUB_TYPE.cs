/// <summary>
/// None is zero. Count is 4, including None.
/// </summary>
public enum fcE_ITEM_SUB_TYPE {
    None,

    FreeHero,           // 무료 영웅 뽑기 아이템
    UpgradeEquipment,   // 장비 재료
    OpenBox,
    Count,
}

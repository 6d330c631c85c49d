/// <summary>
/// Count is pinned at 3 rather than taken from its position. A new member added before it would
/// collide with Count at 3.
/// </summary>
public enum fcE_JewelShopType {
    RefreshJewelCarat,//보석 수동새로고침 비용
    AutoRefreshTime,//보석 상점 자동새로고침 시간
    CostGold,
    Count = 3,
}

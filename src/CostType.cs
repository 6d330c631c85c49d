using UnityEngine;

/// <summary>
/// None is 0, so an unset cost type reads as None.
/// </summary>
public enum CostType
{
	None,
    Carat,			// 캐럿 (코인 결제)
    Honor,			// 명예 (아레나 길드 보스)
    Gold,			// 골드 (해룡 모험 교환)
    Cash,			// 다이아 골드 (유료 결제)

    Mileage,		// 마일리지
	ItemKey,
}

/// <summary>
/// Each grade number equals its value, and Count is 8, one past Grade7.
/// </summary>
[System.Serializable]
public enum HERO_GRADE_TYPE : int
{
	/// <summary>
	/// 선택된 슬롯에 영웅이 없다
	/// </summary>
    None = 0,
	Grade1 = 1,
	Grade2 = 2,
	Grade3 = 3,
	Grade4 = 4,
	Grade5 = 5,
	Grade6 = 6,
	Grade7 = 7,
	Count,
}

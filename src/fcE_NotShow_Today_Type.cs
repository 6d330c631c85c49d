/// <summary>
/// Values start at one, so QuestRewardNotice is 2 and Count is 3.
/// </summary>
public enum fcE_NotShow_Today_Type {    
    DailyPackage = 1,
    QuestRewardNotice,
    Count
}

/// <summary>
/// None is zero, the default of an unset field, which means no deck restriction type is chosen.
/// </summary>
public enum fcE_EventDungeonDeckType {
    None,
    Class, // 직업 
    Cost, // 코스트
    Rarity, // 레어도
    Hero, // 지정 영웅
}

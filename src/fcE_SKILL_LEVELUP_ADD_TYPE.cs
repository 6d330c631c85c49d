/// <summary>
/// None is zero. The four area members follow ParamValuePCT as 6 to 9, and Count is 10.
/// </summary>
public enum fcE_SKILL_LEVELUP_ADD_TYPE {
    None,
    TimeSecond, // 예) 지속시간이 1초 증가한다.
    DmgABS, //예) 데미지값이 N 증가한다.
    DmgPCT, //예) 데미지값이 %가 증가한다.
    ParamValueABS, //예) 범주, 발동 조건, 대상을 선별하는 값이 N 증가한다. (해당 스킬의 ActivitySetInfoKeyList에 설정된 레벨별 값 중 N에 해당하는 값)
    ParamValuePCT, //예) 범주, 발동 조건, 대상을 선별하는 값이 %만큼 증가한다. 
    AreaRadius,
    AreaSectorAngle,
    AreaCylinderWidth,
    AreaCylinderHeight,
    Count
}

/// <summary>
/// Names the UI log events, mostly in pairs: a Click_ member followed by a matching press or button
/// member. Values are implicit and start at None = 0, so inserting a member renumbers every member
/// after it.
/// </summary>
public enum AdbLog_Event_Key
{
    None,
    Click_Icon_BuildingMap,
    Pressbtn_BuildingMap,

    Click_Icon_SystemMap,
    Pressbtn_SystemMap,

    Click_Btn_Dynamic,
    Pressbtn_Dynamic,

    Click_Btn_Battle_End,
    Pressbtn_Battle_End,

    Click_Main_Banner_New,
    Pressbtn_Main_Banner_New,

    Click_NPC_Bulid,
    Pressbtn_NPC_Bulid,

    Click_PVP_Arena,
    Pressbtn_PVP,

    Click_BTN_CLOSE,
    BTN_CLOSE,

    Click_Setjob_All_Master,            // 마스터 3개장비 구입
    Setjob_All_Master,

    Click_BTN_Gold_Storage_Popup,
    BTN_Gold_Storage_Popup,

    Click_BTN_HeroBuff,
    BTN_HeroBuff,

    Click_BTN_WorldBoss,
    BTN_WorldBoss,

    Click_Item_Equipment,
    Cick_Item_Jewelry,
    Click_Item_Material,
    Click_other_item,

}

/// <summary>
/// Messages to the bottom menu (fcUI_Global_Bottom).
/// </summary>
public enum fcE_BottomMenuMessage
{
    NewTag = (int)fcUI_Global_Bottom.fcE_Sub_Type.UpdateNewIconStatus,
}

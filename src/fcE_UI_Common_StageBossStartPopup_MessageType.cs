/// <summary>
/// Messages to the stage boss start popup.
/// </summary>
public enum fcE_UI_Common_StageBossStartPopup_MessageType
{
    ShopOpenCheck,
}

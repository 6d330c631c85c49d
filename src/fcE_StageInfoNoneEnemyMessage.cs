/// <summary>
/// Messages to the no-enemy stage info popup.
/// </summary>
public enum fcE_StageInfoNoneEnemyMessage
{
    ShowHidePopup,
}

/// <summary>
/// Messages to fcUI_FigureConnectPopup.
/// </summary>
public enum fcE_WorldFigureConnect
{
    Connect = (int)fcUI_FigureConnectPopup.fcE_Sub_Type.Complete,
}

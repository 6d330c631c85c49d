/// <summary>
/// Holds a static ready flag and a stored code string. Init_PelreRa sets the flag and sends the
/// lobby figure popup a ReadyPelreRa sub-message, while ActivateCode empties _Code and sends the
/// popup Scanner_ReturnComplete with false.
/// </summary>
public static class fcPelreRa
{
	public static bool IsReady { get; private set; }
	public static string _Code = string.Empty;

	public static void Init_PelreRa()
	{
		IsReady = true;
		fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_FigurePopup, (int)fcUI_FigurePopup.fcE_Sub_Type.ReadyPelreRa);
	}

	public static void ClearLinkCode()
	{
		_Code = string.Empty;
	}

	public static void ActivateCode(string code)
	{
		_Code = string.Empty;
		fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_FigurePopup, (int)fcUI_FigurePopup.fcE_Sub_Type.Scanner_ReturnComplete, false);
	}
}

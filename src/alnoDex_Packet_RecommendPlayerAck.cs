/// <summary>
/// Handles the reply to recommending a player. Result 0 sends the recommend popup message 1, marks
/// the recommendation complete and updates the friend popup. Failures may show a text.
/// </summary>
public class alnoDex_Packet_RecommendPlayerAck : fcGameMessage
{
	fcPacket_RecommendPlayerAck _ack = new fcPacket_RecommendPlayerAck();

	public alnoDex_Packet_RecommendPlayerAck()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}
	
	public override bool Update()
	{
		if(0 == _ack.result)
		{
			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_RecommendPlayer, 1);

			fcSingleton<fcPlayerInfo>.Instance.SetRecommendComplete(true);

			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Friend, (int)fcE_FriendPopupMessage.Recommend);
		}
		else
		{
			string strText = string.Empty;

			switch(_ack.result)
			{
			case 1:
				strText = fcSingleton<fcGameText>.Instance.GetText("UI_RecommendPlayer_Fail1");
				break;
			// Result 2 leaves the text empty, so no message box appears. Codes other than 1 and 3
			// also show nothing.
			case 2:
				break;
			case 3:
				strText = fcSingleton<fcGameText>.Instance.GetText("UI_RecommendPlayer_Fail2");
				break;
			}

			if(strText != string.Empty)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(strText, fcE_MESSAGEBOX_TYPE.OK);
			}
		}

		return false;
	}
}

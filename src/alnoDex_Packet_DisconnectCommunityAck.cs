/*
 * Reacts to a community disconnect notice. It closes all popups, shows a system message box with
 * the disconnect text and OK button, and focuses the main slide panel on the hero lobby. The
 * packet's decoded fields are not read.
 */
using UnityEngine;

public class alnoDex_Packet_DisconnectCommunityAck : fcGameMessage
{
    public fcPacket_DisconnectCommunityAck _ack	= new fcPacket_DisconnectCommunityAck();

    public alnoDex_Packet_DisconnectCommunityAck()
    { }
	
	public override void SetData( byte[] pData )
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
	{
        fcSingleton<fcUIManager>.Instance.CloseAllPopUpUI();

        fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("DisconnectCommunity"), fcE_MESSAGEBOX_TYPE.OK);
        fcUI_MainSlidePanelView.instance.SetFocusPanel(fcE_UI_Type.Slide_Hero_Lobby,false);
        
		return false;
	}
}

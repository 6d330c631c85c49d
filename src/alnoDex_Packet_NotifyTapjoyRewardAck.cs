/// <summary>
/// Shows an OK message box with the UI_Complete_OfferWall game text when this server notice is
/// handled. SetData only decodes the bytes into the held packet.
/// </summary>
public class alnoDex_Packet_NotifyTapjoyRewardAck : fcGameMessage
{
	fcPacket_NotifyTapjoyRewardAck _ack = new fcPacket_NotifyTapjoyRewardAck();

	public alnoDex_Packet_NotifyTapjoyRewardAck()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}
	
	public override bool Update()
	{
		fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_Complete_OfferWall", fcE_MESSAGEBOX_TYPE.OK);
		return false;
	}
}

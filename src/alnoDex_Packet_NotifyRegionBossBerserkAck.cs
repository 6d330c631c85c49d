/// <summary>
/// Decodes the region boss berserk notice without keeping any of its data, and Update asks the
/// battle UI manager to show the berserk UI.
/// </summary>
public class alnoDex_Packet_NotifyRegionBossBerserkAck : fcGameMessage
{

	public alnoDex_Packet_NotifyRegionBossBerserkAck( )
	{
	}

	public override void SetData( byte[] pData )
	{
		fcPacket_NotifyRegionBossBerserkAck p = new fcPacket_NotifyRegionBossBerserkAck();
		p.ByteToPacket( pData );

	}

	public override bool Update( )
	{
        fcBattleUIManager.instance.CreateBerserkUI();

		return false;
	}
}

/// <summary>
/// Decodes an acknowledgement holding a single BattleRoomHeroInfo. The object made at construction
/// is filled in place by its own Deserialize.
/// </summary>
public class fcPacket_HeroDefenseCreateHeroAck : fcPacketBase_Ack
{
	public BattleRoomHeroInfo hero_info = new BattleRoomHeroInfo();
	
	
	public fcPacket_HeroDefenseCreateHeroAck()
	{
		
	}
	
	#region abstract
	
	public override fcPacketType type { get { return (fcPacketType.Packet_HeroDefenseCreateHeroAck); } }
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		this.hero_info.Deserialize(ref stream);
		
	}
	#endregion
	
}

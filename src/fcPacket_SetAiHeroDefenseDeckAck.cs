/// <summary>
/// Decodes thirty HeroInfo records, each newly created and then filled from the stream in index
/// order, with no count or flag around them.
/// </summary>
public class fcPacket_SetAiHeroDefenseDeckAck : fcPacketBase_Ack
{
	public HeroInfo[] hero_list = new HeroInfo[30];   
	
	
	public fcPacket_SetAiHeroDefenseDeckAck()
	{
		
	}
	
	#region abstract
	
	public override fcPacketType type { get { return (fcPacketType.Packet_SetAiHeroDefenseDeckAck); } }
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		for(int i = 0; i < 30; i++)
		{
			hero_list[i] = new HeroInfo();
			hero_list[i].Deserialize(ref stream);
		}

	}
	#endregion
	
}

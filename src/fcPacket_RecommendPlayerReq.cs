/// <summary>
/// Writes the whole 21-element nick_name char array, whatever part of it the caller filled.
/// </summary>
public class fcPacket_RecommendPlayerReq : fcPacketBase_Req
{
    public char[] nick_name = new char[21];
	public fcPacket_RecommendPlayerReq()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_RecommendPlayerReq; } }
	protected override void	_PacketToByte( ref fcByteStream stream )
	{
		Serialize(ref stream, nick_name );
	}
}

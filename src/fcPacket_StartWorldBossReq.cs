/// <summary>
/// Writes the start request body as four fields in fixed order: auto-play flag, hero deck index,
/// preset index and battle speed type, each a bool or a single byte, so the indexes range 0 to 255.
/// </summary>
internal class fcPacket_StartWorldBossReq : fcPacketBase_Req
{
	public bool is_auto_play = false;
	public byte hero_deck_index = 0;
	public byte preset_index = 0;
	public byte battle_speed_type = 0;
	
	public fcPacket_StartWorldBossReq()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_StartWorldBossReq; } }
	protected override void	_PacketToByte( ref fcByteStream stream )
	{
		Serialize(ref stream, is_auto_play);
		Serialize(ref stream, hero_deck_index);
		Serialize(ref stream, preset_index);
		Serialize(ref stream, battle_speed_type);
	}
}

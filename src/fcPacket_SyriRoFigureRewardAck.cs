/// <summary>
/// Reads the figure reward reply: result byte, player number, hero key, first-time flag and reward
/// group key, in that order. The nested result_type enum lists seven codes from 0 to 6, with
/// success as 0; result is a byte, so comparing it with result_type needs a cast.
/// </summary>
public class fcPacket_SyriRoFigureRewardAck : fcPacketBase_Ack
{
    public byte result = 0;
    public ulong player_no = 0;
    public ushort hero_key = 0;
    public bool is_first = false;
    public int reward_group_key = 0;
    
	public enum result_type
	{
	    success = 0,
	    exception = 1,
	    invalid_hero_key = 2, // 없는 hero key
	    disconnect_web_manager_server = 3,
	    db_error_etc = 4,
	    db_error_cool_time = 5,
	    db_error_duplicate_hero_key = 6,
	};
	
	public fcPacket_SyriRoFigureRewardAck()
	{
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_SyriRoFigureRewardAck; } } 
	protected override void	_ByteToPacket( ref fcByteStream stream )
	{
		Deserialize(ref stream, ref result);
		Deserialize(ref stream, ref player_no);
		Deserialize(ref stream, ref hero_key);
		Deserialize(ref stream, ref is_first);
		Deserialize(ref stream, ref reward_group_key);
	}
}

/*
 * Decodes an acknowledgement for a reward: four scalar fields in a fixed order, then a nested
 * ItemInfo that reads its own bytes.
 */
using UnityEngine;

public class fcPacket_AddItemAck : fcPacketBase_Ack
{	
	public uint		reward_no;
	public int		contents_reward_type;
	public ushort	reward_reason;
	public byte		result;
	public ItemInfo	itemInfo = new ItemInfo();
	
	public fcPacket_AddItemAck() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_AddItemAck; } }
	
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref reward_no);					
		Deserialize(ref stream, ref contents_reward_type);		
		Deserialize(ref stream, ref reward_reason);				
		Deserialize(ref stream, ref result);					
		// ItemInfo consumes its bytes straight after result, so it has to stay the last read to
		// keep the layout the sender wrote.
		itemInfo.Deserialize(ref stream);						
	}
}

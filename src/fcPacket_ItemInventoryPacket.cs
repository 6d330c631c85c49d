/*
 * Decodes two inventory acknowledgements. One carries a reward type and a single ItemInfo. The
 * other carries a fixed block of twenty ItemInfo records, then a count and a completion byte.
 */
using UnityEngine;

public class fcPacket_SetItemAck : fcPacketBase_Ack
{	
	public int		contents_reward_type;
	public ItemInfo	itemInfo = new ItemInfo();
	
	public fcPacket_SetItemAck() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_SetItemAck; } }
	
	protected override void _ByteToPacket(ref fcByteStream stream)
	{	
		Deserialize(ref stream, ref contents_reward_type);
		itemInfo.Deserialize(ref stream);	
	}
}
public class fcPacket_GetItemListAck : fcPacketBase_Ack
{	
	public byte			item_info_cnt;							
	public byte 		send_complete;							
	public ItemInfo[]  	item_info = new ItemInfo[20];					
	
	public fcPacket_GetItemListAck() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_GetItemListAck; } }
	
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		// All 20 slots are freshly allocated and read on every decode, whatever item_info_cnt
		// says, because the count comes after the block in the stream. For example, a count of 3
		// still means 20 records are read first.
		for( int i = 0; i < 20; ++i ) { item_info[i] = new ItemInfo(); item_info[i].Deserialize(ref stream);	}
		Deserialize(ref stream, ref item_info_cnt);				
		Deserialize(ref stream, ref send_complete);				
	}
}

/*
 * Request and acknowledgement pairs for using consumable items. Each request writes its fields in
 * the order of its Serialize calls. Each acknowledgement reads a result byte first, and most then
 * read the item number and its updated value. Some add more data, such as a nested
 * level-and-experience record, a hero number and card count, or a name. The stream is read and
 * written by position, so the call order in each method is the wire layout; reordering it on one
 * side shifts every later field.
 */
using UnityEngine;

public class fcPacket_UseExpPotionItemReq : fcPacketBase_Req
{	
	public ulong	item_no;		// 아이템 번호
	public ulong	hero_no;		// 영웅 번호
	
	public fcPacket_UseExpPotionItemReq() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_UseExpPotionItemReq; } }
	
	protected override void _PacketToByte(ref fcByteStream stream)
	{
		// Both fields are ulong, so swapping these two calls keeps the same types on the wire but
		// sends each number in the other's place.
		Serialize(ref stream, item_no);				
		Serialize(ref stream, hero_no);				
	}
}
public class fcPacket_UseExpPotionItemAck : fcPacketBase_Ack
{	
	public byte				result;					
	public ulong			item_no;				
	public uint				item_value;				
	/// <summary>
	/// Allocated at construction so _ByteToPacket can fill it in place, after the three scalar
	/// fields.
	/// </summary>
	public HeroLevelExpInfo	hero_level_exp_info = new HeroLevelExpInfo();
	
	public fcPacket_UseExpPotionItemAck() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_UseExpPotionItemAck; } }
	
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref result);					
		Deserialize(ref stream, ref item_no);					
		Deserialize(ref stream, ref item_value);				
		hero_level_exp_info.Deserialize(ref stream);
	}
}
/// <summary>
/// Uses the same two-field request layout as fcPacket_UseExpPotionItemReq under its own packet
/// type; its acknowledgement returns a CardLevelExpInfo instead of a HeroLevelExpInfo.
/// </summary>
public class fcPacket_UseCardExpPotionItemReq : fcPacketBase_Req
{	
	public ulong	item_no;		// 아이템 번호
	public ulong	hero_no;		// 영웅 번호
	
	public fcPacket_UseCardExpPotionItemReq() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_UseCardExpPotionItemReq; } }
	
	protected override void _PacketToByte(ref fcByteStream stream)
	{
		Serialize(ref stream, item_no);				
		Serialize(ref stream, hero_no);				
	}
}
public class fcPacket_UseCardExpPotionItemAck : fcPacketBase_Ack
{	
	public byte				result;					
	public ulong			item_no;				
	public uint				item_value;				
	public CardLevelExpInfo	card_level_exp_info = new CardLevelExpInfo();
	
	public fcPacket_UseCardExpPotionItemAck() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_UseCardExpPotionItemAck; } }

	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref result);					
		Deserialize(ref stream, ref item_no);					
		Deserialize(ref stream, ref item_value);				
		// The nested card record reads its own bytes and stays last, after result, item_no and
		// item_value.
		card_level_exp_info.Deserialize(ref stream);			
	}
}
public class fcPacket_OpenRandomBoxItemReq : fcPacketBase_Req
{	
	public ulong	item_no;		// 아이템 번호		
	public bool		is_group;		// 그룹 열기 여부
	
	public fcPacket_OpenRandomBoxItemReq() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_OpenRandomBoxItemReq; } }
	
	protected override void _PacketToByte(ref fcByteStream stream)
	{
		Serialize(ref stream, item_no);				
		// is_group goes on the wire as the bool overload of Serialize, right after item_no.
		Serialize(ref stream, is_group);			
	}
}
/// <summary>
/// Unlike the potion acknowledgements, this one has no nested record: only result, item_no and
/// item_value.
/// </summary>
public class fcPacket_OpenRandomBoxItemAck : fcPacketBase_Ack
{	
	public byte		result;						
	public ulong	item_no;					
	public uint		item_value;					
	
	public fcPacket_OpenRandomBoxItemAck() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_OpenRandomBoxItemAck; } }
	
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref result);					
		Deserialize(ref stream, ref item_no);					
		Deserialize(ref stream, ref item_value);				
	}
}
public class fcPacket_UseJokerItemReq : fcPacketBase_Req
{	
	public ulong	hero_no;		// 사용 할 영웅 번호
	public ulong	item_no;		// 세이브 할 아이템 번호
	public uint		use_item_value;	// 현재 아이템 값
	
	public fcPacket_UseJokerItemReq() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_UseJokerItemReq; } }
	
	/// <summary>
	/// The wire order is hero_no, item_no, use_item_value, which matches the declaration order.
	/// </summary>
	protected override void _PacketToByte(ref fcByteStream stream)
	{
		Serialize(ref stream, hero_no);				
		Serialize(ref stream, item_no);				
		Serialize(ref stream, use_item_value);		
	}
}
public class fcPacket_UseJokerItemAck : fcPacketBase_Ack
{	
	public byte		result;			
	public ulong	item_no;		
	public uint		item_value;		
	public ulong	hero_no;		
	public ushort	card_cnt;
	
	public fcPacket_UseJokerItemAck() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_UseJokerItemAck; } }
	
	/// <summary>
	/// The acknowledgement reads item_no and item_value before hero_no, the reverse of the
	/// request's order, and ends with the ushort card_cnt.
	/// </summary>
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref result);					
		Deserialize(ref stream, ref item_no);					
		Deserialize(ref stream, ref item_value);				
		Deserialize(ref stream, ref hero_no);					
		Deserialize(ref stream, ref card_cnt);					
	}
}
public class fcPacket_UseChangeNickNameItemReq : fcPacketBase_Req
{
	public byte		language_type;
	public ulong	item_no;
	/// <summary>
	/// The 21-slot array is handed to Serialize as it stands, so its capacity is fixed here and not
	/// by the length of the name a caller stores.
	/// </summary>
	public char[]	nick_name = new char[21];
	
	public fcPacket_UseChangeNickNameItemReq() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_UseChangeNickNameItemReq; } }
	
	/// <summary>
	/// The wire order is language_type, nick_name, item_no, which differs from the declaration
	/// order. The Serialize calls define the layout, not the field declarations.
	/// </summary>
	protected override void _PacketToByte(ref fcByteStream stream)
	{
		Serialize(ref stream, language_type);				
		Serialize(ref stream, nick_name);	
		Serialize(ref stream, item_no);
	}
}
public class fcPacket_UseChangeNickNameItemAck : fcPacketBase_Ack
{
	public byte		result;
	public ulong	item_no;
	public uint		item_value;
	public char[]	nick_name = new char[21];
	
	public fcPacket_UseChangeNickNameItemAck() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_UseChangeNickNameItemAck; } }
	
	/// <summary>
	/// nick_name is read second, right after result, and item_value comes last, after item_no.
	/// </summary>
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref result);				
		Deserialize(ref stream, ref nick_name);
		Deserialize(ref stream, ref item_no);				
		Deserialize(ref stream, ref item_value);
	}
}
public class fcPacket_UseChangeGuildNameItemReq : fcPacketBase_Req
{
	public ulong	player_no;
	/// <summary>
	/// guild_no is a signed long, while player_no and item_no are ulong.
	/// </summary>
	public long 	guild_no;

	public byte 	language_type;
	public ulong 	item_no;
	public uint 	item_key;
	public uint		before_item_value;	

	/// <summary>
	/// Created with 25 slots and passed to Serialize as is.
	/// </summary>
	public char[]	guild_name = new char[25];
	
	public fcPacket_UseChangeGuildNameItemReq() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_UseChangeGuildNameItemReq; } }
	
	/// <summary>
	/// player_no and guild_no lead. Then come the item fields, with guild_name placed between
	/// language_type and item_no, and before_item_value sent last.
	/// </summary>
	protected override void _PacketToByte(ref fcByteStream stream)
	{
		Serialize(ref stream, player_no);
		Serialize(ref stream, guild_no);

		Serialize(ref stream, language_type);				
		Serialize(ref stream, guild_name);		
		Serialize(ref stream, item_no);		
		Serialize(ref stream, item_key);	
		Serialize(ref stream, before_item_value);
	}
}
public class fcPacket_UseChangeGuildNameItemAck : fcPacketBase_Ack
{
	public byte		result;
	
	public ulong	player_no;

	public ulong	item_no;
	public uint		item_key;
	public uint		item_value;
	public char[]	guild_name = new char[25];
	
	public fcPacket_UseChangeGuildNameItemAck() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_UseChangeGuildNameItemAck; } }
	
	/// <summary>
	/// Reads result and player_no, then guild_name before the item fields. No guild_no is read
	/// back.
	/// </summary>
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref result);
		Deserialize(ref stream, ref player_no);
		Deserialize(ref stream, ref guild_name);
		Deserialize(ref stream, ref item_no);
		Deserialize(ref stream, ref item_key);
		Deserialize(ref stream, ref item_value);
	}
}
public class fcPacket_UseTimeLeapItemReq : fcPacketBase_Req
{

	public ushort	stage_key;
	public byte 	hero_deck_index;
	public byte 	preset_index;	
	public ulong 	item_no;
	public uint 	repeat_count;

	
	public fcPacket_UseTimeLeapItemReq() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_UseTimeLeapItemReq; } }
	
	/// <summary>
	/// stage_key is a ushort and both indexes are single bytes, the same types as the like-named
	/// fields of fcPacket_StartOutpostReq. repeat_count is a uint sent last.
	/// </summary>
	protected override void _PacketToByte(ref fcByteStream stream)
	{
		Serialize(ref stream, stage_key);				
		Serialize(ref stream, hero_deck_index);		
		Serialize(ref stream, preset_index);		
		Serialize(ref stream, item_no);		
		Serialize(ref stream, repeat_count);
	}
}
public class fcPacket_UseTimeLeapItemAck : fcPacketBase_Ack
{	
	public byte		result;	
	public ulong 	item_no;
	public uint 	item_value;
		
	public fcPacket_UseTimeLeapItemAck() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_UseTimeLeapItemAck; } }
	
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		// Only result, item_no and item_value come back; nothing about the stage or the repeats is
		// returned.
		Deserialize(ref stream, ref result);	
		Deserialize(ref stream, ref item_no);		
		Deserialize(ref stream, ref item_value);	
	}
}

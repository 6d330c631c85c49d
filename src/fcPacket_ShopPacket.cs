/*
 * Request and acknowledgement packets for the in-game shop and the cash shop. Regular purchases
 * send a key, cost and count and get back a result byte that the nested result_type enum names.
 * The cash-shop packets include a purchase request, and three consume requests carrying platform
 * payment data: a Google Play token and order id, an App Store receipt, or Facebook payment ids. A
 * consume acknowledgement has its own result codes. Several list acknowledgements read a fixed
 * block of five records, then a count and send_complete. The pension and growth packets pass
 * single records after a result byte.
 */
using UnityEngine;

/// <summary>
/// Declared internal, unlike the other packets here, so only code in the same assembly can use it.
/// </summary>
internal class fcPacket_PurchaseShopReq : fcPacketBase_Req
{	
	public int		key;		// 상점 or 상품 번호
	public int		cost_value;	// 원 상품 가격
	public int		purchase_count;
	public ulong	item_no;	// 상점 구매 방식이 아이템 일경우 아이템 번호
	
	public fcPacket_PurchaseShopReq() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_PurchaseShopReq; } }
	
	/// <summary>
	/// key, cost_value and purchase_count are ints. item_no is always written last, whatever the
	/// payment method is.
	/// </summary>
	protected override void _PacketToByte(ref fcByteStream stream)
	{
		Serialize(ref stream, key);					
		Serialize(ref stream, cost_value);			
		Serialize(ref stream, purchase_count);		
		Serialize(ref stream, item_no);				
	}
}
public class fcPacket_PurchaseShopAck : fcPacketBase_Ack
{	
	/// <summary>
	/// Byte-backed codes numbered implicitly from 0: failed_openDate is 1, failed_lackOfcost is 2,
	/// and failed_Aready_Expired_Product is 15. Inserting a member in the middle renumbers every
	/// later one.
	/// </summary>
	public enum result_type : byte
	{
		success = 0,
		failed_openDate,
		failed_lackOfcost,
		failed_exceedLimitCountHero,
		failed_exceedLimitCount,
		failed_requireUserLevel,
		failed_MaxEquipmentInventory,
		failed_MaxHeroInventory,
		failed_MaxFriendshipCost,
		failed_AleadyPresentedHero,
		failed_SelectHeroPresentedNotExist,
		failed_RequireSomeHeroGrade,
		failed_NotExistProduct,
		failed_NotBuySomeHeroGrade,
		failed_LackSpecialFriendshipPoint,
		failed_Aready_Expired_Product,
	}

	/// <summary>
	/// Kept as a plain byte. Compare it by casting: a received 2 reads as (result_type)2, which is
	/// failed_lackOfcost.
	/// </summary>
	public byte result;				
	public int	product_key;		
	
	public fcPacket_PurchaseShopAck() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_PurchaseShopAck; } }
	
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref result);				
		Deserialize(ref stream, ref product_key);			
	}
}
/// <summary>
/// The five records are allocated once in the constructor and refilled on each decode. The pension,
/// growth and term lists below allocate fresh records every time instead.
/// </summary>
public class fcPacket_GetShopFreeProductInfoListAck : fcPacketBase_Ack
{	
	public byte					shop_free_product_info_cnt;	
	public bool					send_complete;					
	public ShopFreeProductInfo[] shop_free_product_info = new ShopFreeProductInfo[5];
	
	public fcPacket_GetShopFreeProductInfoListAck()
	{
		for(int i = 0; i < 5; ++i)
		{
			shop_free_product_info[i] = new ShopFreeProductInfo();
		}
	}
	
	public override fcPacketType type { get { return fcPacketType.Packet_GetShopFreeProductInfoListAck; } }
	
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		// All five records are read before shop_free_product_info_cnt, so the count cannot size
		// the read. send_complete is read last, as a bool.
		for(int i = 0; i < 5; ++i)
			shop_free_product_info[i].Deserialize(ref stream);					
		Deserialize(ref stream, ref shop_free_product_info_cnt);				
		Deserialize(ref stream, ref send_complete);								
	}
}
public class fcPacket_GetShopFreeProductInfoAck : fcPacketBase_Ack
{	
	/// <summary>
	/// A single record, allocated up front and filled in place by its own Deserialize.
	/// </summary>
	public ShopFreeProductInfo shop_free_product_info = new ShopFreeProductInfo();
	
	public fcPacket_GetShopFreeProductInfoAck() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_GetShopFreeProductInfoAck; } }
	
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		shop_free_product_info.Deserialize(ref stream);										
	}
}
public class fcPacket_GetShopFixedHeroProductTotalInfoReq : fcPacketBase_Req
{
	
	public fcPacket_GetShopFixedHeroProductTotalInfoReq() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_GetShopFixedHeroProductTotalInfoReq; } }
	
	/// <summary>
	/// Writes no payload fields; the request has no fields to send.
	/// </summary>
	protected override void _PacketToByte(ref fcByteStream stream)
	{
		
	}
}
public class fcPacket_GetShopFixedHeroProductMainInfoAck : fcPacketBase_Ack
{	
	/// <summary>
	/// This and the next two fixed-hero acknowledgements each wrap one nested record that reads its
	/// own bytes. The packets add no fields of their own.
	/// </summary>
	public ShopFixedHeroProductMainInfo shop_fixed_hero_product_main_info = new ShopFixedHeroProductMainInfo();
	
	public fcPacket_GetShopFixedHeroProductMainInfoAck() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_GetShopFixedHeroProductMainInfoAck; } }
	
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		shop_fixed_hero_product_main_info.Deserialize(ref stream);						
	}
}

public class fcPacket_GetShopFixedHeroProductInfoListAck : fcPacketBase_Ack
{	
	public ShopFixedHeroProductListInfo shop_fixed_hero_product_list_info = new ShopFixedHeroProductListInfo();
	
	public fcPacket_GetShopFixedHeroProductInfoListAck() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_GetShopFixedHeroProductInfoListAck; } }
	
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		shop_fixed_hero_product_list_info.Deserialize(ref stream);						
	}
}
public class fcPacket_GetShopFixedHeroProductInfoAck : fcPacketBase_Ack
{	
	public ShopFixedHeroProductInfo shop_fixed_hero_product_info = new ShopFixedHeroProductInfo();
	
	public fcPacket_GetShopFixedHeroProductInfoAck() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_GetShopFixedHeroProductInfoAck; } }
	
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		shop_fixed_hero_product_info.Deserialize(ref stream);							
	}
}

public class fcPacket_PurchaseCashShopReq : fcPacketBase_Req
{	
	public ulong	player_no;		
	public byte		store_type;		
	public short	product_key;	
	
	public fcPacket_PurchaseCashShopReq() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_PurchaseCashShopReq; } }
	
	/// <summary>
	/// product_key is a short here, while fcPacket_PurchaseShopReq uses an int key. store_type is
	/// one byte between player_no and product_key.
	/// </summary>
	protected override void _PacketToByte(ref fcByteStream stream)
	{ 
		Serialize(ref stream, player_no);		
		Serialize(ref stream, store_type);		
		Serialize(ref stream, product_key);	 
	}
}
public class fcPacket_PurchaseCashShopAck : fcPacketBase_Ack
{	
	/// <summary>
	/// Only success = 0 is named. Any other value in result has no member here, so checks can only
	/// test for 0.
	/// </summary>
	public enum result_type : byte
	{
		success = 0,
	}

	public byte		result;			
	public ulong 	player_no;		
	public short	product_key;	
	public int		payload;		
	
	public fcPacket_PurchaseCashShopAck() { }

	public override fcPacketType type { get { return fcPacketType.Packet_PurchaseCashShopAck; } }
	
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref result);			
		Deserialize(ref stream, ref player_no);		
		Deserialize(ref stream, ref product_key);		
		// payload is an int read last. The consume requests send an int payload right after
		// product_key.
		Deserialize(ref stream, ref payload);						
	}	
}
					
public class fcPacket_ConsumeGooglePlayCashShopReq : fcPacketBase_Req
{	
	public ulong	player_no;		
	public short	product_key;	
	public int		payload;		
	
	public float	price;			
	public bool		is_kakao_login;		
	public ulong	account_no;			
	
	/// <summary>
	/// The five char arrays are created with fixed capacities (1025, 51, 4, 21 and 11 slots) and
	/// passed to Serialize as they stand.
	/// </summary>
	public char[]	token = new char[1025];		
	public char[]	order_id = new char[51];		
	public char[]	currency = new char[4];		
	public char[]	os = new char[21];					
	public char[]	country = new char[11];				
	
	public fcPacket_ConsumeGooglePlayCashShopReq() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_ConsumeGooglePlayCashShopReq; } }

	/// <summary>
	/// The wire order interleaves scalars and arrays: player_no, product_key, payload, token,
	/// order_id, price, currency, os, country, is_kakao_login, account_no. price is declared before
	/// the arrays but written after order_id, and the two account fields go last.
	/// </summary>
	protected override void _PacketToByte(ref fcByteStream stream)
	{
		Serialize(ref stream, player_no);				
		Serialize(ref stream, product_key);				
		Serialize(ref stream, payload);					
		Serialize(ref stream, token);					
		Serialize(ref stream, order_id);				
		Serialize(ref stream, price);					
		Serialize(ref stream, currency);				
		Serialize(ref stream, os);						
		Serialize(ref stream, country);					
		Serialize(ref stream, is_kakao_login);		
		Serialize(ref stream, account_no);		
	}  
}
public class fcPacket_ConsumeAppStoreCashShopReq : fcPacketBase_Req
{	
	public ulong	player_no;		
	public short	product_key;	
	public int		payload;		
	
	public float	price;				
	public bool		is_kakao_login;		
	public ulong	account_no;			
	
	/// <summary>
	/// Has the same shape as the Google Play request, but with one 7501-slot receipt_data array in
	/// place of token and order_id.
	/// </summary>
	public char[]	receipt_data = new char[7501];   
	public char[]	currency = new char[4];    
	public char[]	os = new char[21];          
	public char[]	country = new char[11];      

									
	
	public fcPacket_ConsumeAppStoreCashShopReq() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_ConsumeAppStoreCashShopReq; } }

	/// <summary>
	/// The order matches the Google Play request, except that receipt_data alone sits between
	/// payload and price.
	/// </summary>
	protected override void _PacketToByte(ref fcByteStream stream)
	{		
		Serialize(ref stream, player_no);				
		Serialize(ref stream, product_key);				
		Serialize(ref stream, payload);					
		Serialize(ref stream, receipt_data);			
		Serialize(ref stream, price);					
		Serialize(ref stream, currency);				
		Serialize(ref stream, os);						
		Serialize(ref stream, country);					
		Serialize(ref stream, is_kakao_login);		
		Serialize(ref stream, account_no);			
	}  
}
public class fcPacket_ConsumeFacebookCashShopReq : fcPacketBase_Req
{	
	public ulong	player_no;			
	public short	product_key;		
	public int		payload;			
	
	/// <summary>
	/// After the shared player_no, product_key and payload header, this adds user_id as a signed
	/// long, request_id as an int and a 21-slot payment_id.
	/// </summary>
	public long		user_id;			
	public int		request_id;			
	public char[]	payment_id = new char[21];  
	
	public fcPacket_ConsumeFacebookCashShopReq() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_ConsumeFacebookCashShopReq; } }

	protected override void _PacketToByte(ref fcByteStream stream)
	{	
		Serialize(ref stream, player_no);				
		Serialize(ref stream, product_key);				
		Serialize(ref stream, payload);					

		Serialize(ref stream, user_id);					
		Serialize(ref stream, request_id);					
		Serialize(ref stream, payment_id);				
	}   
}								
		
															   											
public class fcPacket_ConsumeCashShopAck : fcPacketBase_Ack
{	
	/// <summary>
	/// Unlike the shop enums, this one has no byte base type and uses explicit values from 0 to 13.
	/// result is still a byte, so a received 9 maps to expired_payload by casting.
	/// </summary>
	public enum result_type
	{
		success						= 0,						
		invalid_app_id				= 1,						
		invalid_token				= 2,						
		incorrect_world_no			= 3,						
		invalid_payload				= 4,						
		cancelled_token				= 5,
		different_product_id		= 6,
		consumed_token				= 7,
		used_payload				= 8,						
		expired_payload				= 9,						
		db_error					= 10,						
		consume_error				= 11,						
		exception					= 12,						
		disconnect__billing_server	= 13,						
	}
	
	public byte 	result;			
	public ulong	player_no;		
	public short	world_no;		
	public byte		store_type;		
	public short	product_key;	
	public int		payload;		
	
	public fcPacket_ConsumeCashShopAck() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_ConsumeCashShopAck; } }
	
	/// <summary>
	/// Reads player_no, then world_no (a short), then store_type before product_key and payload.
	/// None of the requests here carries a world_no.
	/// </summary>
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref result);			
		Deserialize(ref stream, ref player_no);			
		Deserialize(ref stream, ref world_no);			
		Deserialize(ref stream, ref store_type);		
		Deserialize(ref stream, ref product_key);		
		Deserialize(ref stream, ref payload);			
	}
}
public class fcPacket_FailPurchaseCashShopReq : fcPacketBase_Req
{	
	public fcPacket_FailPurchaseCashShopReq() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_FailPurchaseCashShopReq; } }

	/// <summary>
	/// Sends no payload fields.
	/// </summary>
	protected override void _PacketToByte(ref fcByteStream stream) { }  
}
public class fcPacket_CreateShopHeroListAck : fcPacketBase_Ack
{		
	public uint					reward_no;					
	public int					contents_reward_type;		
	public ushort				reward_reason;				
	public JackpotHeroInfo		jackpot_hero_info = new JackpotHeroInfo();
	public bool 				send_complete;				

	public fcPacket_CreateShopHeroListAck() { }
	
	public override fcPacketType type { get { return fcPacketType.Packet_CreateShopHeroListAck; } }
	
	/// <summary>
	/// Starts with the same reward_no, contents_reward_type and reward_reason triple as
	/// fcPacket_AddItemAck, in the same order and types. Then come one JackpotHeroInfo record and a
	/// bool send_complete.
	/// </summary>
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref reward_no);					
		Deserialize(ref stream, ref contents_reward_type);		
		Deserialize(ref stream, ref reward_reason);				
		jackpot_hero_info.Deserialize(ref stream);						
		Deserialize(ref stream, ref send_complete);				
	}
}
public class fcPacket_GetCashShopAccountPensionInfoListAck : fcPacketBase_Ack
{	
	public byte							cash_shop_account_pension_info_cnt;		
	public bool							send_complete;							
	public CashShopAccountPensionInfo[] cash_shop_account_pension_info = new CashShopAccountPensionInfo[5];
	
	public fcPacket_GetCashShopAccountPensionInfoListAck() {}
	
	public override fcPacketType type { get { return fcPacketType.Packet_GetCashShopAccountPensionInfoListAck; } }
	
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		// The five records are newly allocated on every decode, so references kept from an earlier
		// packet still point to the old records. As in the other lists, the count and
		// send_complete follow the block.
		for(int i = 0; i < 5; ++i) { cash_shop_account_pension_info[i] = new CashShopAccountPensionInfo(); cash_shop_account_pension_info[i].Deserialize(ref stream); }
		Deserialize(ref stream, ref cash_shop_account_pension_info_cnt);								
		Deserialize(ref stream, ref send_complete);														
	}
}
public class fcPacket_PurchaseCashShopAccountPensionInfoAck : fcPacketBase_Ack
{
	public byte						result;									
	public CashShopAccountPensionInfo cash_shop_account_pension_info = new CashShopAccountPensionInfo();	
	
	public fcPacket_PurchaseCashShopAccountPensionInfoAck() {}
	
	public override fcPacketType type { get { return fcPacketType.Packet_PurchaseCashShopAccountPensionInfoAck; } }
	
	/// <summary>
	/// A result byte followed by one pension record that reads its own bytes.
	/// fcPacket_GetCashShopAccountPensionRewardAck has this same layout under a different packet
	/// type.
	/// </summary>
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref result);										
		cash_shop_account_pension_info.Deserialize(ref stream);									
	}
}
public class fcPacket_GetCashShopAccountPensionRewardReq : fcPacketBase_Req
{
	public short	product_key;
	
	public fcPacket_GetCashShopAccountPensionRewardReq(){}
	
	public override fcPacketType type { get { return fcPacketType.Packet_GetCashShopAccountPensionRewardReq; } }
	
	protected override void _PacketToByte(ref fcByteStream stream)
	{
		// Sends only product_key, as a short.
		Serialize(ref stream, product_key);											
	}
}
public class fcPacket_GetCashShopAccountPensionRewardAck : fcPacketBase_Ack
{
	public byte						result;									
	public CashShopAccountPensionInfo cash_shop_account_pension_info = new CashShopAccountPensionInfo();	
	
	public fcPacket_GetCashShopAccountPensionRewardAck() {}
	
	public override fcPacketType type { get { return fcPacketType.Packet_GetCashShopAccountPensionRewardAck; } }
	
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref result);										
		cash_shop_account_pension_info.Deserialize(ref stream);									
	}
}
public class fcPacket_GetCashShopAccountGrowthInfoListAck : fcPacketBase_Ack
{	
	public byte							cash_shop_account_growth_info_cnt;		
	public bool							send_complete;							
	public CashShopAccountGrowthInfo[] 	cash_shop_account_growth_info = new CashShopAccountGrowthInfo[5];
	
	public fcPacket_GetCashShopAccountGrowthInfoListAck() {}
	
	public override fcPacketType type { get { return fcPacketType.Packet_GetCashShopAccountGrowthInfoListAck; } }
	
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		// The same fixed five-record block as the pension list, with fresh
		// CashShopAccountGrowthInfo objects on each decode and the count read after them.
		for(int i = 0; i < 5; ++i) { cash_shop_account_growth_info[i] = new CashShopAccountGrowthInfo(); cash_shop_account_growth_info[i].Deserialize(ref stream); }
		Deserialize(ref stream, ref cash_shop_account_growth_info_cnt);								
		Deserialize(ref stream, ref send_complete);														
	}
}
public class fcPacket_PurchaseCashShopAccountGrowthInfoAck : fcPacketBase_Ack
{
	public byte						result;									
	public CashShopAccountGrowthInfo cash_shop_account_growth_info = new CashShopAccountGrowthInfo();	
	
	public fcPacket_PurchaseCashShopAccountGrowthInfoAck() {}
	
	public override fcPacketType type { get { return fcPacketType.Packet_PurchaseCashShopAccountGrowthInfoAck; } }
	
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref result);										
		cash_shop_account_growth_info.Deserialize(ref stream);									
	}
}
public class fcPacket_GetCashShopAccountGrowthRewardReq : fcPacketBase_Req
{
	public short	product_key;
	public byte 	reward_no;
	
	public fcPacket_GetCashShopAccountGrowthRewardReq(){}
	
	public override fcPacketType type { get { return fcPacketType.Packet_GetCashShopAccountGrowthRewardReq; } }
	
	/// <summary>
	/// product_key is a short and reward_no a single byte. This reward_no is one byte, unlike the
	/// uint reward_no in the reward acknowledgements.
	/// </summary>
	protected override void _PacketToByte(ref fcByteStream stream)
	{
		Serialize(ref stream, product_key);											
		Serialize(ref stream, reward_no);											
	}
}
public class fcPacket_GetCashShopAccountGrowthRewardAck : fcPacketBase_Ack
{
	public byte						result;									
	public CashShopAccountGrowthInfo cash_shop_account_growth_info = new CashShopAccountGrowthInfo();	
	
	public fcPacket_GetCashShopAccountGrowthRewardAck() {}
	
	public override fcPacketType type { get { return fcPacketType.Packet_GetCashShopAccountGrowthRewardAck; } }
	
	/// <summary>
	/// Same layout as the growth purchase acknowledgement: result, then one
	/// CashShopAccountGrowthInfo.
	/// </summary>
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref result);										
		cash_shop_account_growth_info.Deserialize(ref stream);									
	}
}
public class fcPacket_GetCashShopTermPensionInfoListAck : fcPacketBase_Ack
{	
	public byte					cash_shop_term_pension_info_cnt;		
	public bool					send_complete;							
	public CashShopTermPensionInfo[]	cash_shop_term_pension_info = new CashShopTermPensionInfo[5];
	
	public fcPacket_GetCashShopTermPensionInfoListAck() {}
	
	public override fcPacketType type { get { return fcPacketType.Packet_GetCashShopTermPensionInfoListAck; } }
	
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		// Five freshly allocated term-pension records, then the count and send_complete. The count
		// never limits how many records are read.
		for(int i = 0; i < 5; ++i) { cash_shop_term_pension_info[i] = new CashShopTermPensionInfo(); cash_shop_term_pension_info[i].Deserialize(ref stream); }
		Deserialize(ref stream, ref cash_shop_term_pension_info_cnt);								
		Deserialize(ref stream, ref send_complete);														
	}
}
public class fcPacket_PurchaseCashShopTermPensionInfoAck : fcPacketBase_Ack
{
	public byte							result;									
	public CashShopTermPensionInfo		cash_shop_term_pension_info = new CashShopTermPensionInfo();
	
	public fcPacket_PurchaseCashShopTermPensionInfoAck() {}
	
	public override fcPacketType type { get { return fcPacketType.Packet_PurchaseCashShopTermPensionInfoAck; } }
	
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref result);										
		cash_shop_term_pension_info.Deserialize(ref stream);									
	}
}
public class fcPacket_GetCashShopTermPensionRewardReq : fcPacketBase_Req
{
	public short	product_key;
	
	public fcPacket_GetCashShopTermPensionRewardReq(){}
	
	public override fcPacketType type { get { return fcPacketType.Packet_GetCashShopTermPensionRewardReq; } }
	
	protected override void _PacketToByte(ref fcByteStream stream)
	{
		// Like the account pension reward request, this sends only product_key, as a short.
		Serialize(ref stream, product_key);											
	}
}

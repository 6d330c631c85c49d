/*
 * Builds the shop and cash-shop request packets the client sends and, through FindPacketMessage,
 * turns an incoming purchase-related packet type into a new message object. Each request method
 * creates a fresh packet, copies in its arguments and, for some, the player number or SDK system
 * values, then sends it in one call, so no method here depends on another having run first.
 * PurchaseCashShopReq and TestPurchaseCashShopReq are the only ones that can return without
 * sending. The handler's own state is a list of free product info, created with the handler and
 * handed out by reference.
 */
using System.Collections.Generic;
using UnityEngine;
using Kakaogame;

public class fcPacketHandler_Purchase : fcPacketHandler
{
	/// <summary>
	/// Created empty with the handler. The getter below returns this same instance, so adding to or
	/// clearing the list through the property changes the handler's own list.
	/// </summary>
	protected List<ShopFreeProductInfo> _lstGetShopFreeProductInfoTemp = new List<ShopFreeProductInfo>();

	public List<ShopFreeProductInfo> lstGetShopFreeProductInfoTemp
	{
		get
		{
			return this._lstGetShopFreeProductInfoTemp;
		}
	}

	/// <summary>
	/// Maps a packet type to a new, empty message object, and each call allocates a fresh instance.
	/// Types outside this switch fall through and the method returns null, so a null result means
	/// the type is not one of the shop acks listed here.
	/// </summary>
	public override fcGameMessage FindPacketMessage(fcPacketType eType)
	{
		fcGameMessage result = null;
		switch (eType)
		{
		case fcPacketType.Packet_PurchaseShopAck:
			result = new alnoDex_Packet_PurchaseShopAck();
			break;
		case fcPacketType.Packet_GetShopFreeProductInfoListAck:
			result = new alnoDex_Packet_GetShopFreeProductInfoListAck();
			break;
		case fcPacketType.Packet_GetShopFreeProductInfoAck:
			result = new alnoDex_Packet_GetShopFreeProductInfoAck();
			break;
		case fcPacketType.Packet_GetShopFixedHeroProductMainInfoAck:
			result = new alnoDex_Packet_GetShopFixedHeroProductMainInfoAck();
			break;
		case fcPacketType.Packet_GetShopFixedHeroProductInfoListAck:
			result = new alnoDex_Packet_GetShopFixedHeroProductInfoListAck();
			break;
		case fcPacketType.Packet_GetShopFixedHeroProductInfoAck:
			result = new alnoDex_Packet_GetShopFixedheroProductInfoAck();
			break;
		case fcPacketType.Packet_CreateShopHeroListAck:
			result = new alnoDex_Packet_CreateShopHeroListAck();
			break;
		case fcPacketType.Packet_PurchaseCashShopAck:
			result = new alnoDex_Packet_PurchaseCashShopAck();
			break;
		case fcPacketType.Packet_ConsumeCashShopAck:
			result = new alnoDex_Packet_ConsumeCashShopAck();
			break;
		case fcPacketType.Packet_GetCashShopAccountPensionInfoListAck:
			result = new alnoDex_Packet_GetCashShopAccountPensionInfoListAck();
			break;
		case fcPacketType.Packet_PurchaseCashShopAccountPensionInfoAck:
			result = new alnoDex_Packet_PurchaseCashShopAccountPensionInfoAck();
			break;
		case fcPacketType.Packet_GetCashShopAccountPensionRewardAck:
			result = new alnoDex_Packet_GetCashShopAccountPensionRewardAck();
			break;
		case fcPacketType.Packet_GetCashShopAccountGrowthInfoListAck:
			result = new alnoDex_Packet_GetCashShopAccountGrowthInfoListAck();
			break;
		case fcPacketType.Packet_PurchaseCashShopAccountGrowthInfoAck:
			result = new alnoDex_Packet_PurchaseCashShopAccountGrowthInfoAck();
			break;
		case fcPacketType.Packet_GetCashShopAccountGrowthRewardAck:
			result = new alnoDex_Packet_GetCashShopAccountGrowthRewardAck();
			break;
		case fcPacketType.Packet_GetCashShopTermPensionInfoListAck:
			result = new alnoDex_Packet_GetCashShopTermPensionInfoListAck();
			break;
		case fcPacketType.Packet_PurchaseCashShopTermPensionInfoAck:
			result = new alnoDex_Packet_PurchaseCashShopTermPensionInfoAck();
			break;
		case fcPacketType.Packet_GetCashShopTermPensionRewardAck:
			result = new alnoDex_Packet_GetCashShopTermPensionRewardAck();
			break;
		case fcPacketType.Packet_GetCashShopTermInfoListAck:
			result = new alnoDex_Packet_GetCashShopTermInfoListAck();
			break;
		case fcPacketType.Packet_PurchaseCashShopTermInfoAck:
			result = new alnoDex_Packet_PurchaseCashShopTermInfoAck();
			break;
		case fcPacketType.Packet_GetIsFirstBuyAck:
			result = new alnoDex_Packet_GetIsFirstBuyAck();
			break;
		case fcPacketType.Packet_GetPremiumEndTimeAck:
			result = new alnoDex_Packet_GetPremiumEndTimeAck();
			break;
		case fcPacketType.Packet_GetShopTermInfoListAck:
			result = new alnoDex_Packet_GetShopTermInfoListAck();
			break;
		case fcPacketType.Packet_PurchaseShopTermInfoAck:
			result = new alnoDex_Packet_PurchaseShopTermInfoAck();
			break;
		case fcPacketType.Packet_UseTicketCashShopAck:
			result = new alnoDex_Packet_UseTicketCashShopAck();
			break;
		case fcPacketType.Packet_GetShopJewelTotalInfoAck:
			result = new alnoDex_Packet_GetShopJewelTotalInfoAck();
			break;
		case fcPacketType.Packet_GetShopJewelProductInfoAck:
			result = new alnoDex_Packet_GetShopJewelProductInfoAck();
			break;
		}
		return result;
	}

	/// <summary>
	/// ticket_serial_no is carried in the packet's item_no field and stays 0uL when the caller
	/// omits it.
	/// </summary>
	public void PurchaseShopReq(int key, int cost_value, int purchase_count, ulong ticket_serial_no = 0uL)
	{
		fcPacket_PurchaseShopReq fcPacket_PurchaseShopReq = new fcPacket_PurchaseShopReq();
		fcPacket_PurchaseShopReq.key = key;
		fcPacket_PurchaseShopReq.cost_value = cost_value;
		fcPacket_PurchaseShopReq.purchase_count = purchase_count;
		fcPacket_PurchaseShopReq.item_no = ticket_serial_no;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_PurchaseShopReq, true, 10f);
	}

	public void Packet_GetShopFixedHeroProductTotalInfoReq()
	{
		fcPacket_GetShopFixedHeroProductTotalInfoReq packet = new fcPacket_GetShopFixedHeroProductTotalInfoReq();
		// Unlike most sends in this class, this one passes false as the second argument.
		fcSingleton<fcNetManager>.Instance.Send(packet, false, 10f);
	}

	public void PurchaseCashShopReq(fcDataInfoCashShop cashShopData)
	{
		// A null product returns silently, before any billing or login check runs.
		if (cashShopData == null)
		{
			return;
		}
		// When billing is unavailable the method also returns with no message. Because this check
		// runs before the guest check, a guest in that state never sees the guest-block message
		// box.
		if (!fcSingleton<fcPurchaseManager>.Instance.IsBilling())
		{
			return;
		}
		// Guests are blocked only when neither review mode nor test mode is on. In either of those
		// modes a guest falls through and the request is sent like any other login type.
		if (fcSingleton<fcPlayerInfo>.Instance.p_login_type == eLOGIN_TYPE.GUEST && !fcVersionInfo.p_IsReviewMode && !fcVersionInfo.p_IsTestMode)
		{
			// This message box is the only feedback any of the three early returns gives the user.
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Shop_GuestBuy_Block", true), fcE_MESSAGEBOX_TYPE.OK, null, 0f, string.Empty);
			return;
		}
		fcPacket_PurchaseCashShopReq fcPacket_PurchaseCashShopReq = new fcPacket_PurchaseCashShopReq();
		fcPacket_PurchaseCashShopReq.player_no = fcSingleton<fcPlayerInfo>.Instance.p_player_no;
		fcPacket_PurchaseCashShopReq.store_type = 1;
		// _key is narrowed to short with no range check, so a key of 40000 is sent as -25536.
		fcPacket_PurchaseCashShopReq.product_key = (short)cashShopData._key;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_PurchaseCashShopReq, true, 10f);
	}

	/// <summary>
	/// The numeric fields come straight from the arguments, with item_key narrowed to short like
	/// the other product keys here. The OS name and country code are read from the SDK's system
	/// values rather than passed in by the caller.
	/// </summary>
	public void ConsumeCashShopReq(int item_key, string token, int payload, string currency, float price, string order_id)
	{
		fcPacket_ConsumeGooglePlayCashShopReq fcPacket_ConsumeGooglePlayCashShopReq = new fcPacket_ConsumeGooglePlayCashShopReq();
		fcPacket_ConsumeGooglePlayCashShopReq.player_no = fcSingleton<fcPlayerInfo>.Instance.p_player_no;
		fcPacket_ConsumeGooglePlayCashShopReq.product_key = (short)item_key;
		fcPacket_ConsumeGooglePlayCashShopReq.payload = payload;
		fcPacket_ConsumeGooglePlayCashShopReq.price = price;
		// String fields are set by ref through EncodeString, each with its own size argument,
		// while the numeric fields above are assigned directly.
		fcNetManager.EncodeString(ref fcPacket_ConsumeGooglePlayCashShopReq.os, Kakaogame.SDK.KGSystem.osName, 20);
		fcNetManager.EncodeString(ref fcPacket_ConsumeGooglePlayCashShopReq.country, Kakaogame.SDK.KGSystem.countryCode, 10);
		fcNetManager.EncodeString(ref fcPacket_ConsumeGooglePlayCashShopReq.token, token, 1024);
		fcNetManager.EncodeString(ref fcPacket_ConsumeGooglePlayCashShopReq.order_id, order_id, 50);
		fcNetManager.EncodeString(ref fcPacket_ConsumeGooglePlayCashShopReq.currency, currency, 3);
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_ConsumeGooglePlayCashShopReq, true, 10f);
	}

	public void GetCashShopAccountPensionRewardReq(short product_key)
	{
		fcPacket_GetCashShopAccountPensionRewardReq fcPacket_GetCashShopAccountPensionRewardReq = new fcPacket_GetCashShopAccountPensionRewardReq();
		fcPacket_GetCashShopAccountPensionRewardReq.product_key = product_key;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_GetCashShopAccountPensionRewardReq, true, 10f);
	}

	public void GetCashShopAccountGrowthRewardReq(short product_key, byte reward_no)
	{
		fcPacket_GetCashShopAccountGrowthRewardReq fcPacket_GetCashShopAccountGrowthRewardReq = new fcPacket_GetCashShopAccountGrowthRewardReq();
		fcPacket_GetCashShopAccountGrowthRewardReq.product_key = product_key;
		fcPacket_GetCashShopAccountGrowthRewardReq.reward_no = reward_no;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_GetCashShopAccountGrowthRewardReq, true, 10f);
	}

	public void GetCashShopTermPensionRewardReq(short product_key)
	{
		fcPacket_GetCashShopTermPensionRewardReq fcPacket_GetCashShopTermPensionRewardReq = new fcPacket_GetCashShopTermPensionRewardReq();
		fcPacket_GetCashShopTermPensionRewardReq.product_key = product_key;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_GetCashShopTermPensionRewardReq, true, 10f);
	}

	/// <summary>
	/// product_key is narrowed to short as in PurchaseCashShopReq, while item_no is passed through
	/// as the full ulong.
	/// </summary>
	public void UseTicketCashShopReq(int product_key, ulong item_no)
	{
		fcPacket_UseTicketCashShopReq fcPacket_UseTicketCashShopReq = new fcPacket_UseTicketCashShopReq();
		fcPacket_UseTicketCashShopReq.product_key = (short)product_key;
		fcPacket_UseTicketCashShopReq.item_no = item_no;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_UseTicketCashShopReq, true, 10f);
	}

	public void GetShopJewelTotalInfoReq()
	{
		fcPacket_GetShopJewelTotalInfoReq fcPacket_GetShopJewelTotalInfoReq = new fcPacket_GetShopJewelTotalInfoReq();
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_GetShopJewelTotalInfoReq, true, 10f);
	}

	public void ResetShopJewelTotalInfoReq(uint use_carat)
	{
		fcPacket_ResetShopJewelTotalInfoReq fcPacket_ResetShopJewelTotalInfoReq = new fcPacket_ResetShopJewelTotalInfoReq();
		fcPacket_ResetShopJewelTotalInfoReq.use_carat = use_carat;
		fcSingleton<fcNetManager>.Instance.Send(fcPacket_ResetShopJewelTotalInfoReq, true, 10f);
	}

	/// <summary>
	/// Both paths return true. Basic products return before anything is sent. Every other product
	/// type sends a test packet with the same player number, store type and narrowed key that
	/// PurchaseCashShopReq uses, but none of PurchaseCashShopReq's billing or guest checks run
	/// first.
	/// </summary>
	public bool TestPurchaseCashShopReq(fcDataInfoCashShop cashData)
	{
		if (cashData._cashProductType == fcE_CashProductType.Basic)
		{
			return true;
		}
		fcPacket_TestPurchaseCashShopReq packet = new fcPacket_TestPurchaseCashShopReq
		{
			player_no = fcSingleton<fcPlayerInfo>.Instance.p_player_no,
			store_type = 1,
			product_key = (short)cashData._key
		};
		// Sent through the static fcNetManagerExtend.Send rather than the fcNetManager singleton
		// used by the other requests in this class.
		fcNetManagerExtend.Send(packet, true, 10f);
		return true;
	}
}

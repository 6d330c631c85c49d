/*
 * Applies the reply to buying a costume from an event dungeon shop. On result 0, Update sets the
 * coin value from the reply on the matching detail entry and adds the costume for its hero. It
 * then queues and shows a costume reward popup and sends a purchase success sync; any other result
 * shows an error box.
 */
using UnityEngine;

public class alnoDex_Packet_PurchaseEventDungeonShopAck : fcGameMessage 
{
	byte _result;
	ulong _event_no;
	int _shop_key;
	int _costume_key;
	ushort _hero_key;
	int _coin;

	public alnoDex_Packet_PurchaseEventDungeonShopAck ()
	{
	}

	public override void SetData (byte[] pData)
	{
		var packet = new fcPacket_PurchaseEventDungeonShopAck ();
		packet.ByteToPacket(pData);
		_result = packet.result;
		_event_no = packet.event_no;
		_shop_key = packet.shop_key;
		_costume_key = packet.costume_key;
		_hero_key = packet.hero_key;
		_coin = packet.coin;
	}

	public override bool Update ()
	{
		if (_result == 0)
		{
			EventDungeonDetailInfo _detailInfo = fcSingleton<fcPlayerInfo>.Instance.p_lstEventDungeonDetail.Find(delegate(EventDungeonDetailInfo item){ return item._event_no == _event_no;});
			if (_detailInfo != null)
			{
				_detailInfo._coin = _coin;
			}

			// A fresh CostumeInfo holds only the hero and costume keys from the reply.
			CostumeInfo costumeInfo = new CostumeInfo ();
			costumeInfo._hero_key = _hero_key;
			costumeInfo._costume_key = _costume_key;
			fcSingleton<fcPlayerInfo>.Instance.AddCostumeInfo (costumeInfo);

			// The costume key is sent as the reward id with a count of 1, and the costume reward
			// popup is then shown.
			fcSingleton<fcUIManager>.Instance.AddContentsRewardInfo (ContentsRewardType.Costume, fcUI_Define.UI_RewardListPopup.RewardType.Costume, REWARD_REASON.EventDungeon_CostumeShop, (ulong)_costume_key, 1, 0);
			fcSingleton<fcUIManager>.Instance.ShowRewardListPopup (ContentsRewardType.Costume);

			var syncinfo = new fcSyncSendInfo_Basic (fcE_SyncSpecific.Shop_Product_BuySuccess);
			fcSyncSendInfoExtend.Notify (syncinfo);
		}
		else
		{
			string strText = string.Empty;

			Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> eventCallback = null;

			// Codes 100 to 104 map to specific texts; all others get the generic event dungeon
			// error text.
			switch (_result)
			{
			case 100: strText = "SYSTEM_EVENTDUNGEON_ERR1"; break;
			case 101: strText = "SYSTEM_EVENTDUNGEON_ERR2"; break;
			case 102: strText = "SYSTEM_EVENTDUNGEON_ERR6"; break;
			case 103: strText = "SYSTEM_EVENTDUNGEON_ERR4"; break;
			case 104: strText = "SYSTEM_EVENTDUNGEON_ERR7"; break;

			default:
				strText = "SYSTEM_EVENTDUNGEON_ERR";
				break;
			}

			fcSingleton<fcUIManager>.Instance.ShowMessageBox (fcSingleton<fcGameText>.Instance.GetText (strText, true), fcE_MESSAGEBOX_TYPE.OK, eventCallback);
		}

		return false;
	}
}

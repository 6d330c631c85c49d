/*
 * Applies the reply to claiming event dungeon rewards. On result 0, Update writes the reward flags
 * and coin total to the current event dungeon and its detail entry. It queues a coin reward for
 * any gain and refreshes the stage and content event list popups; other results show an error box.
 */
using UnityEngine;

public class alnoDex_Packet_ReceiveEventDungeonRewardAck : fcGameMessage 
{
	byte result;
	ulong event_no;
	int coin;
	bool[] is_rewarded = new bool[4];

	public alnoDex_Packet_ReceiveEventDungeonRewardAck()
	{}

	public override void SetData(byte[] pData)
	{
		var packet = new fcPacket_ReceiveEventDungeonRewardAck();
		packet.ByteToPacket(pData);

		result = packet.result;
		event_no = packet.event_no;
		is_rewarded = packet.is_rewarded;
		coin = packet.coin;
	}

	public override bool Update()
	{
		if (result == 0)
		{
			// The gain is the new coin total minus the stored one, clamped at 0; e.g. stored 30
			// and reply 45 gives 15, while reply 20 gives 0 and queues no reward. It must be taken
			// before the stored coin is overwritten below.
			int _addPoint = Mathf.Max (0, coin - fcSingleton<fcPlayerInfo>.Instance.p_currentEventDungeonInfo._coin);

			// The packet's flag array is assigned by reference, so the current info and the detail
			// entry share one array.
			fcSingleton<fcPlayerInfo>.Instance.p_currentEventDungeonInfo.is_rewarded = is_rewarded;
			fcSingleton<fcPlayerInfo>.Instance.p_currentEventDungeonInfo._coin = coin;

			EventDungeonDetailInfo _detailInfo = fcSingleton<fcPlayerInfo>.Instance.p_lstEventDungeonDetail.Find(delegate(EventDungeonDetailInfo item){ return item._event_no == event_no;});
			if (_detailInfo != null)
			{
				_detailInfo.is_rewarded = is_rewarded;
				_detailInfo._coin = coin;
			}

			EventDungeonInfo _info = fcSingleton<fcPlayerInfo>.Instance.p_lstEventDungeon.Find(delegate(EventDungeonInfo item){ return item._event_no == event_no;});
			if (_info != null && _addPoint > 0)
			{
				// The reward item comes from the event's data row, found by its event key; without
				// that row or the list entry, nothing is queued.
				fcDataInfoEventDungeon evnetDungeonData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEventDungeon> (_info._event_key, fcE_DATAINFO_TYPE.EventDungeon);
				if (evnetDungeonData != null)
				{
					fcSingleton<fcUIManager>.Instance.AddContentsRewardInfo (ContentsRewardType.EventDungeon, fcUI_Define.UI_RewardListPopup.RewardType.Item, REWARD_REASON.EventDungeon_PointReward, (ulong)evnetDungeonData._eventCoinKey, _addPoint, 0, 0, false, true);
				}
			}
			
			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_EventDungeonStagePopup, (int)fcUI_EventDungeonStagePopup.fcE_Sub_Type.Refresh, fcSingleton<fcPlayerInfo>.Instance.p_currentEventDungeonInfo);
			fcUIManager.SendUIMessage (fcE_UI_Type.Popup_ContentsEventList, (int)fcUI_ContentEventListPopup.fcE_Sub_Type.RefreshByServerReq);
		}
		else
		{
			string strText = string.Empty;

			Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> eventCallback = null;

			switch (result)
			{
			case 100: strText = "SYSTEM_EVENTDUNGEON_ERR1"; break;
			case 101: strText = "SYSTEM_EVENTDUNGEON_ERR2"; break;
			case 102: strText = "SYSTEM_EVENTDUNGEON_ERR4"; break;
			case 103: strText = "SYSTEM_EVENTDUNGEON_ERR5"; break;
			case 104: strText = "UI_GuildBoss_Reward_Get_Err1"; break;
				
			default:
				strText = "SYSTEM_EVENTDUNGEON_ERR";
				break;
			}

			fcSingleton<fcUIManager>.Instance.ShowMessageBox (fcSingleton<fcGameText>.Instance.GetText (strText, true), fcE_MESSAGEBOX_TYPE.OK, eventCallback);
		}

		return false;
	}
}

/// <summary>
/// Handles minimap event packets and feeds their events into fcMinimapEventManager. The list may be
/// split over several packets: each one adds its events, and only the one whose send_complete
/// equals 1 raises the minimap update notification. The single-event and reward handlers replace an
/// event by first removing any entry with the same index and then adding the received one.
/// </summary>
public class alnoDex_Packet_GetMinimapEventInfoListAck : fcGameMessage
{
	bool	_is_complete = false;

	System.Collections.Generic.List<MinimapEventInfo> _event_list = new System.Collections.Generic.List<MinimapEventInfo>();

	
	public override void	SetData( byte[] pData )
	{
		fcPacket_GetMinimapEventInfoListAck ack = new fcPacket_GetMinimapEventInfoListAck();
		ack.ByteToPacket( pData );
		for( int i=0; i<ack.minimap_event_info_cnt; ++i )
		{
			_event_list.Add( ack.minimap_event_info[ i ] );
		}
		// Any send_complete value other than 1 counts as not finished, so no update notification
		// is raised for that packet.
		_is_complete = ack.send_complete == 1;
	}

	
	public override	bool	Update()
	{
		fcSingleton<fcMinimapEventManager>.Instance.AddEventList( _event_list );
		if( _is_complete )
		{
			fcSyncSendInfoExtend.Notify (new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_Mission_MinimapEvent_Update));
		}
		return false;
	}
}

public class alnoDex_Packet_GetMinimapEventInfoAck : fcGameMessage
{
	MinimapEventInfo	_event_info;

	
	public override void	SetData( byte[] pData )
	{
		fcPacket_GetMinimapEventInfoAck ack = new fcPacket_GetMinimapEventInfoAck();
		ack.ByteToPacket( pData );
		_event_info = ack.minimap_event_info;
	}

	
	public override	bool	Update()
	{
		fcSingleton<fcMinimapEventManager>.Instance.RemoveEventInfo( _event_info._index );
		fcSingleton<fcMinimapEventManager>.Instance.AddEventInfo( _event_info );
		return false;
	}
}

public class alnoDex_Packet_GetMinimapEventRewardAck : fcGameMessage
{
	int		_result;
	MinimapEventInfo _minimap_event_info;

	public int		p_event_index { get{ return _minimap_event_info._index; } }


	public override void	SetData( byte[] pData )
	{
		fcPacket_GetMinimapEventRewardAck ack = new fcPacket_GetMinimapEventRewardAck();
		ack.ByteToPacket( pData );
		_result					= ack.result;
		_minimap_event_info		= ack.minimap_event_info;
	}

	
	public override	bool	Update()
	{
		if(_result == 0 /*성공*/)
		{
			// Only a zero result changes anything, and nonzero results do nothing. The event index
			// reaches the reward popup through _int_param before the waiting message for the
			// reward ack is shown.
			fcSingleton<fcMinimapEventManager>.Instance.RemoveEventInfo( _minimap_event_info._index );
			fcSingleton<fcMinimapEventManager>.Instance.AddEventInfo( _minimap_event_info );
			fcContentRewardInfo info = fcSingleton<fcUIManager>.Instance.CreateContentsRewardInfo(ContentsRewardType.MinimapEvent);
			info._int_param = _minimap_event_info._index;

			fcUI_WaitingMessageManager.instance.Show(fcPacketType.Packet_RewardAck);			

			fcSyncSendInfoExtend.Notify (new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_Mission_MinimapEvent_Update));
		}
		return false;
	}
}

/// <summary>
/// Client-side handlers for two buff packets. Each one reads its payload into private fields in
/// SetData and, in Update, passes the buffs to the fcPlayerInfo singleton. The list handler copies
/// a whole buff list. The single-buff handler also queues a reward-popup entry and raises a sync
/// notification that carries the buff key.
/// </summary>
public class alnoDex_Packet_GetPlayerBuffInfoListAck : fcGameMessage
{
	System.Collections.Generic.List<PlayerBuffInfo>	_buff_list = new System.Collections.Generic.List<PlayerBuffInfo>();



	public override void	SetData( byte[] pData )
	{
		fcPacket_GetPlayerBuffInfoListAck ack = new fcPacket_GetPlayerBuffInfoListAck();
		ack.ByteToPacket( pData );

		// Only the first player_buff_info_cnt entries are copied, so array slots past the count
		// are ignored; a count of zero leaves the list empty.
		for( int i=0; i < ack.player_buff_info_cnt; ++i )
		{
			_buff_list.Add( ack.player_buff_info[i] );
		}
	}
	
	
	public override	bool	Update()
	{
		fcSingleton<fcPlayerInfo>.Instance.AddPlayerBuff( _buff_list );
		
		return false;
	}
}

public class alnoDex_Packet_AddPlayerBuffInfoAck : fcGameMessage
{
	private int		_reward_no;
	private PlayerBuffInfo	_buff_info;
	private int		_buff_time;
	
	private ContentsRewardType _content_reward_type = ContentsRewardType.Max;

	private REWARD_REASON _reward_reason = REWARD_REASON.Max;

	
	
	public override void	SetData( byte[] pData )
	{
		fcPacket_AddPlayerBuffInfoAck ack = new fcPacket_AddPlayerBuffInfoAck();
		ack.ByteToPacket( pData );
		
		_reward_no				= (int)ack.reward_no;
		_content_reward_type	= (ContentsRewardType)ack.contents_reward_type;
		_reward_reason			= (REWARD_REASON)ack.reward_reason;

		_buff_info				= ack.player_buff_info;
		_buff_time				= ack.buff_time;
	}
	
	
	public override	bool	Update()
	{
		fcSingleton<fcPlayerInfo>.Instance.AddPlayerBuff( _buff_info );
		// The buff key is widened to ulong and used as the reward item id, and the buff time is
		// passed as the amount.
		fcSingleton<fcUIManager>.Instance.AddContentsRewardInfo(_content_reward_type, fcUI_Define.UI_RewardListPopup.RewardType.PlayerBuff, _reward_reason, (ulong)_buff_info._key, _buff_time, _reward_no);
		
		fcSyncSendInfoExtend.Notify( new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_Mission_AddPlayerBuffInfo) { _data_int1 = _buff_info._key } );
		
		return false;
	}
}

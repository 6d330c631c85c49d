/*
 * Turns a guild point grant from the server into a reward entry in the UI. Update forwards the
 * packet's fields, cast to the reward enums and to int, with GuildPoint as the reward list type.
 */
using UnityEngine;

public class alnoDex_Packet_AddGuildPointAck : fcGameMessage
{
    public fcPacket_AddGuildPointAck _ack	= new fcPacket_AddGuildPointAck();

    public alnoDex_Packet_AddGuildPointAck()
    { }
	
	public override void SetData( byte[] pData )
    {
        _ack.ByteToPacket(pData);
    }

    public override bool Update()
	{
		fcSingleton<fcUIManager>.Instance.AddContentsRewardInfo( (ContentsRewardType)_ack.contents_reward_type, fcUI_Define.UI_RewardListPopup.RewardType.GuildPoint, (REWARD_REASON)_ack.reward_reason, 1, (int)_ack.guild_point, (int)_ack.reward_no, 0 );
		return false;
	}
}

/// <summary>
/// Records a guild battle rank change. The before and after ranks go into the battle result info
/// through its arena rank setter, and the guild manager's rank-change flag is set true;
/// StartGuildBattleAck clears that flag.
/// </summary>
public class alnoDex_Packet_GuildBattleRankSwapAck : fcGameMessage
{
	public fcPacket_GuildBattleRankSwapAck _ack = new fcPacket_GuildBattleRankSwapAck();

	public alnoDex_Packet_GuildBattleRankSwapAck()
	{
	
	}

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
		fcSingleton<fcBattleManager>.Instance.battleResultInfo.SetArenaRank(_ack._before_rank, _ack._after_rank);
		fcSingleton<fcGuildManager>.Instance.SetGuildBattleRankChange(true);

		return false;
	}
}

/// <summary>
/// A battle reply to a retreat request. On a nonzero result, Update sends the skill-button error
/// sync event with the battle id; otherwise it charges the retreat cooldown in the battle skill UI.
/// </summary>
public class alnoDex_Packet_RetreatHeroAck : fcGameMessage
{
	public fcPacket_RetreatHeroAck _ack = new fcPacket_RetreatHeroAck();

	public override bool p_is_battle_message
	{
		get
		{
			return true;
		}
	}

	public override void SetData(byte[] pData)
	{
		this._ack.ByteToPacket(pData);
	}

	public override bool Update()
	{
		if (this._ack.result != 0)
		{
			fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_UI_SkillButton_Err1)
			{
				_data_int1 = (int)this._ack.battle_id
			});
			return false;
		}
		fcSingleton<fcUIManager>.Instance._BattleUISkillManager.ChargeReTreatCoolTime();
		return false;
	}
}

/// <summary>
/// Starts a training battle from the server's reply. On result 0, Update stores the mode, bot grade
/// and timer in the current training info, sets the battle speed for the Training stage and queues
/// a battle-loading message for the stage. A nonzero result does nothing.
/// </summary>
public class alnoDex_Packet_StartTrainingAck : fcGameMessage
{
	public fcPacket_StartTrainingAck _ack = new fcPacket_StartTrainingAck();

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
			return false;
		}
		// The timer is passed one lower than received; 180 becomes 179.
		fcSingleton<fcPlayerInfo>.Instance.p_CurrentTrainingInfo.Update(this._ack.training_battle_mode, this._ack.training_bot_grade, this._ack.training_battle_timer - 1);
		fcSingleton<fcBattleManager>.Instance.SetBattleSpeedType((BATTLE_SPEED_TYPE)this._ack.battle_speed_type, StageType.Training);
		// The second argument is true when the battle scene is already the current scene.
		fcSingleton<fcGameMessageManager>.Instance.AddMessage(new alnoDex_BattleLoadingAck(this._ack.stage_key, fcE_GAME_SCENE_TYPE.BattleScene == fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType, false));
		return false;
	}
}

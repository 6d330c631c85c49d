/// <summary>
/// Handles a push about a newly arrived present. SetData copies the decoded fields. Update sets
/// notifyPresentCount to 1 when _reward_no is nonzero and to 0 otherwise, and refreshes the lobby
/// new tag in the main scene. Only for reward reason 50 does it also queue a contents-reward entry
/// in the UI manager. That entry's type comes from converting the present type to a reward type and
/// then to a reward list type.
/// </summary>
public class alnoDex_Packet_NotifyNewPresentAck : fcGameMessage
{
	public uint _reward_no;

	public int _contents_reward_type;

	public ushort _reward_reason;

	public byte _present_type;

	public uint _present_key;

	public byte _present_rarity;

	public uint _present_value;

	public uint _present_etc;

	public long _expire_time;

	public override void SetData(byte[] pData)
	{
		fcPacket_NotifyNewPresentAck packet = new fcPacket_NotifyNewPresentAck();
		packet.ByteToPacket(pData);
		this._reward_no = packet.reward_no;
		this._contents_reward_type = packet.contents_reward_type;
		this._reward_reason = packet.reward_reason;
		this._present_type = packet.present_type;
		this._present_key = packet.present_key;
		this._present_rarity = packet.present_rarity;
		this._present_value = packet.present_value;
		this._present_etc = packet.present_etc;
		this._expire_time = packet.expire_time;
	}

	public override bool Update()
	{
		fcSingleton<fcPlayerInfo>.Instance.p_presentNoticeUpdateInfo.notifyPresentCount = ((this._reward_no != 0u) ? 1 : 0);
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
		{
			fcSingleton<fcUIManager>.Instance.UpdateNewTag(fcE_UI_Type.Slide_Hero_Lobby, 0);
		}
		if (this._reward_reason == 50)
		{
			fcE_REWARD_TYPE type = fcUIUtil.ConvertPresentTypeToRewardType((PRESENT_TYPE)this._present_type);
			ContentsRewardType content_type = (ContentsRewardType)this._contents_reward_type;
			// The key is passed as is, while the value and reward number are cast to int, which
			// keeps any value up to int.MaxValue unchanged; a _present_value of 300 stays 300.
			fcSingleton<fcUIManager>.Instance.AddContentsRewardInfo(content_type, fcUIUtil.ConvertRewardTypeToRewardListType(type), (REWARD_REASON)this._reward_reason, this._present_key, (int)this._present_value, (int)this._reward_no, 0u, false, false);
		}
		return false;
	}
}

/// <summary>
/// Skill state of a hero's skill button, sent to every bound skill button.
/// </summary>
public class fcSyncSendinfo_BattleSkillButtonState : fcSyncSendInfoBase
{
	public int _battleid;
	public int _skillKey;
	public fcBattleUI_SkillButton.fcE_Sub_Type _subtype;

	public fcSyncSendinfo_BattleSkillButtonState(int battleid, int skillKey, fcBattleUI_SkillButton.fcE_Sub_Type subtype)
	{
		_battleid = battleid;
		_skillKey = skillKey;
		_subtype = subtype;
	}

	public override fcE_SyncSpecific p_type { get { return fcE_SyncSpecific.Battle_UI_SkillButton; } }
}

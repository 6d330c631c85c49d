/// <summary>
/// A hero's skill went up a level.
/// </summary>
public class fcSyncSendinfo_SkillLevelUp : fcSyncSendInfoBase
{
	public ulong _hero_no;
	public int _skill_key;

	public fcSyncSendinfo_SkillLevelUp(ulong hero_no, int skill_key)
	{
		_hero_no = hero_no;
		_skill_key = skill_key;
	}

	public override fcE_SyncSpecific p_type { get { return fcE_SyncSpecific.HeroPanel_SkillLevelUp; } }
}

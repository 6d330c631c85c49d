/// <summary>
/// Currency gained at a minimap event, for the floating reward effect.
/// </summary>
public class fcSyncSendInfo_MinimapRewardEffect : fcSyncSendInfoBase
{
	public int _event_index;
	public int _add_gold;
	public int _add_carat;
	public int _add_normal_stamina;

	public fcSyncSendInfo_MinimapRewardEffect(int event_index, int add_gold, int add_carat, int add_normal_stamina)
	{
		_event_index = event_index;
		_add_gold = add_gold;
		_add_carat = add_carat;
		_add_normal_stamina = add_normal_stamina;
	}

	public override fcE_SyncSpecific p_type { get { return fcE_SyncSpecific.Battle_Mission_Minimap_RewardEffect; } }
}

/*
 * Fills one guild reward row with rank text, level-and-name text and the maximum gold reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_GuildRegionBoss_RewardItem : MonoBehaviour, fcUI_IGuildRegionBoss_PopUpItem
{
	[SerializeField]
	private Text _ranking_text;
	[SerializeField]
	private Text _Name_text;
	[SerializeField]
	private Text _carat_text;
	[SerializeField]
	private Text _gold_text;


	public void SetData(fcGuildBossRewardInfo rewardInfo)
	{
		// Null returns without hiding or clearing, so the row keeps whatever it showed before.
		if (rewardInfo == null)
		{
			return;
		}

		string rankStr = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBoss_Rank_Help");

		string guildnameFormat = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBoss_ListItem_Name");
		guildnameFormat = guildnameFormat.Replace("{level}", rewardInfo.p_level.ToString());

		int myrank = rewardInfo.p_Rank;
		// Rank 0 shows the unranked text, and any other rank fills the {value} placeholder.
		string rank_str = myrank == 0 ? fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Rank_None") : rankStr.Replace("{value}", myrank.ToString());

		_ranking_text.text = rank_str;
		_Name_text.text = guildnameFormat.Replace("{name}", rewardInfo.p_name);
		_gold_text.text = fcUIUtil.ConvertNumberToString(rewardInfo.p_Reward_max);
	}
}

/*
 * Fills one guild ranking row with rank text, level-and-name text and damage points, plus a crown
 * for ranks 1 to 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_GuildRegionBoss_RankingItem : MonoBehaviour, fcUI_IGuildRegionBoss_PopUpItem
{
	[SerializeField]
	private Text _ranking_text;
	[SerializeField]
	private Text _guildName_text;
	[SerializeField]
	private Text _damage_point;

	[SerializeField]
	private Image _crown_icon;

	public void SetData( fcGuildBossRewardInfo rewardInfo )
	{
		// Null hides the row instead of leaving old data showing.
		if (rewardInfo == null)
		{
			gameObject.SetActive(false);
			return;
		}

		gameObject.SetActive(true);

		string rankStr = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBoss_Rank_Help");

		string guildnameFormat = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBoss_ListItem_Name");
		guildnameFormat = guildnameFormat.Replace("{level}", rewardInfo.p_level.ToString());
		// Rank 0 means unranked and shows the "none" text instead of a number.
		string rank_str = rewardInfo.p_Rank == 0 ? fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Rank_None") : rankStr.Replace("{value}", rewardInfo.p_Rank.ToString());

		_ranking_text.text = rank_str;
		_guildName_text.text = guildnameFormat.Replace("{name}", rewardInfo.p_name);
		_damage_point.text = fcUIUtil.ConvertNumberToString(rewardInfo.p_Damage_point);

		// Only ranks 1 to 3 get a crown, so rank 2 loads the sprite "UI_Crown02".
		bool showCrown = (rewardInfo.p_Rank < 4 && rewardInfo.p_Rank > 0);
		_crown_icon.gameObject.SetActive(showCrown);

		if (showCrown)
		{
			_crown_icon.sprite = fcResourceManager.Load<Sprite>("UI_Crown0" + rewardInfo.p_Rank.ToString());
		}
	}
}

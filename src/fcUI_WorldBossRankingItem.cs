/*
 * Displays a single world boss ranking row, with flag, rank, user name, guild name and score.
 * SetData finds child components by name and fills them from a rank info. UpdateItem receives a
 * rank number from the scroll list, finds the matching entry in the battle manager's current rank
 * array and rebinds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class fcUI_WorldBossRankingItem : ScrollItem {

    WorldBossRankInfo _info = null;

	public void SetData(WorldBossRankInfo info)
	{
		// A null info is ignored and leaves the row showing its previous data.
		if (info == null) return;
        _info = info;

		Image imgFlag			= fcUIUtil.FindComponent<Image>(gameObject, "RankingFlag");

		Text txtRank			= fcUIUtil.FindComponent<Text>(gameObject, "RankingNumber");
		Text txtUserName		= fcUIUtil.FindComponent<Text>(gameObject, "UserName");
		Text txtGuildName		= fcUIUtil.FindComponent<Text>(gameObject, "GuildName");
		Text txtScore			= fcUIUtil.FindComponent<Text>(gameObject, "Score");

		// Ranks below 4 build the sprite name from the rank, so rank 2 loads UI_RankingFlag02.
		// Rank 4 and above all share UI_RankingFlag04.
		if (_info._rank < 4)
		{
			imgFlag.sprite	= fcResourceManager.Load<Sprite>("UI_RankingFlag0" +(_info._rank).ToString(), fcE_Preload_Type.None);
		}
		else
		{
			imgFlag.sprite	= fcResourceManager.Load<Sprite>("UI_RankingFlag04", fcE_Preload_Type.None );	
		}


		txtRank.text		= fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_Rank").Replace("{rank}", _info._rank.ToString());
		txtUserName.text	= fcNetManager.ConvertString(_info._nick_name);
		txtGuildName.text	= fcNetManager.ConvertString(_info._guild_name);
		txtScore.text		= fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_Point").Replace("{point}", fcUIUtil.ConvertNumberToString<int>(_info._score));
	}

    /// <summary>
    /// The argument is a rank value, not a list position. The first entry with that rank is bound,
    /// and if none is found the row is left unchanged.
    /// </summary>
    public override void UpdateItem(ulong index)
    {
        List<WorldBossRankInfo> tempRankInfo = new List<WorldBossRankInfo>(fcSingleton<fcBattleManager>.Instance.worldBossRankInfos);
        WorldBossRankInfo rankInfo = tempRankInfo.Find(x => x._rank == (int)index);
        if (rankInfo != null)
        {
            SetData(rankInfo);
        }
    }
}

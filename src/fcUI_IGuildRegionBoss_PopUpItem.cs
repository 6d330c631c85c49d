/*
 * Lets a popup fill either reward row type from one record.
 */
using UnityEngine;
using UnityEngine.UI;

public interface fcUI_IGuildRegionBoss_PopUpItem
{
	void SetData(fcGuildBossRewardInfo rewardInfo);
}

/*
 * Shows one row of a guild reward table: a rank or percentage range, a gold amount, an optional
 * crown and an alternating background. Both reward table types feed one shared setter.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_GuildRewardListItem : MonoBehaviour
{
	/// <summary>
	/// Chosen by casting the table's _rankType, so 0 is a rank range and 1 is a percentage range.
	/// </summary>
	private enum ShowType
	{
		Ranking = 0,
		Ratio,
		Count,
	}

	[SerializeField]
	private Text _rankText;
	[SerializeField]
	private Text _pointText;
	[SerializeField]
	private Image _crownImage;
	[SerializeField]
	private Image _bg;

	
	public void SetData(fcDataInfoNotoriousBossReward rewardData, int crownCount, bool bgOn)
	{
		this._SetData((ShowType)rewardData._rankType, rewardData._rank_max, rewardData._rank_min, rewardData._rewardGold, crownCount, bgOn);
	}

	public void SetData(fcDataInfoGuildBattleReward rewardData, int crownCount, bool bgOn)
	{
		this._SetData((ShowType)rewardData._rankType, rewardData._rank_max, rewardData._rank_min, rewardData._rewardGold, crownCount, bgOn);
	}

	private void _SetData(ShowType showType, int rankMax, int rankMin, int rewardValue, int crownCount, bool bgOn)
	{
		// Row index 0 to 2 gets crowns 01 to 03, and any other index hides the crown.
		if (0 <= crownCount && crownCount <= 2)
		{
			_crownImage.sprite = fcResourceManager.Load<Sprite>("UI_Crown0" + (crownCount + 1).ToString());
		}
		else
		{
			_crownImage.gameObject.SetActive(false);
		}

		_bg.gameObject.SetActive(bgOn);

		string rankStr = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_Rank");
		switch (showType)
		{
			case ShowType.Ranking:
				{
					// A range of 5 to 5 shows one rank. A range of 4 to 10 shows the template for
					// 4, then "~", then the template for 10.
					if (rankMin == rankMax)
					{
						_rankText.text = rankStr.Replace("{rank}", rankMax.ToString());
					}
					else
					{
						_rankText.text = rankStr.Replace("{rank}", rankMin.ToString()) + "~" + rankStr.Replace("{rank}", rankMax.ToString());
					}
				}
				break;
			case ShowType.Ratio:
				{
					// A ratio with a minimum of 0 shows only the maximum, such as "10%". Otherwise
					// it shows a range such as "10%~30%".
					if (rankMin == 0)
					{
						_rankText.text = rankMax.ToString() + "%";
					}
					else
					{
						_rankText.text = rankMin.ToString() + "%~" + rankMax.ToString() + "%";
					}
				}
				break;
			default:
				break;
		}
		_pointText.text = fcUIUtil.ConvertNumberToString(rewardValue);
	}
}

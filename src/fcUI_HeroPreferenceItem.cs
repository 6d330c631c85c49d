/*
 * Fills one row of the hero preference list from a rank entry: it looks up the hero's data by key,
 * then sets the name, icon, 1-based rank, score text and a gauge showing this hero's share of all
 * uses.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_HeroPreferenceItem : fcMono
{
	[SerializeField] private Image _imgIcon;
	[SerializeField] private Text _txtRank;
	[SerializeField] private Text _txtName;
	[SerializeField] private Text _txtScore;
	[SerializeField] private Slider _sldGauge;

	public void SetData(int index, FavoriteHeroRankInfo favoriteheroInfo, long totalCount)
	{
		fcDataInfoHero data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(favoriteheroInfo._hero_key, fcE_DATAINFO_TYPE.Hero);

		// If no hero data exists for the key, the row keeps whatever it showed before.
		if (null == data)
			return;

		if(null != _txtName)
			_txtName.text = data._name;

		if (null != _imgIcon)
			fcUIUtil.UISpriteAsyncSet(data._icon, _imgIcon, fcE_Preload_Type.None, null);

		if (null != _txtRank)
			_txtRank.text = (index + 1).ToString();

		if (null != _txtScore)
		{
			string gtext = fcSingleton<fcGameText>.Instance.GetText("UI_RegionBoss_Point", true);
			_txtScore.text = gtext.Replace("{Value}", favoriteheroInfo._use_cnt.ToString());
		}

		if (null != _sldGauge)
			_sldGauge.value = totalCount == 0 ? 0 : (float)favoriteheroInfo._use_cnt / (float)totalCount;
	}
}

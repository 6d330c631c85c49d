/*
 * Reusable scroll grid for the hero ranking list. RefreshRankingList sizes the grid for a ranking
 * list, records every entry's player number, and fills the visible row objects starting at the
 * first item the current scroll position shows. As rows are recycled while scrolling, OnUpdateItem
 * passes each one the player number recorded for its new index.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcUI_HeroRankingGroupItem : fcUI_ReuseGridLayoutGroup
{
    private string _dragResourceName = "UI_HeroRankingItem";

    private List<fcUI_HeroRankingItem> _lstHeroRaking = new List<fcUI_HeroRankingItem>();

	/// <summary>
	/// Player numbers in ranking order, rebuilt on each refresh, so recycled rows can be updated by
	/// index.
	/// </summary>
	private List<ulong> _lstPlayerKey = new List<ulong>();

	public override void AddScrollItem(GameObject goChild)
    {
        base.AddScrollItem(goChild);

        _lstHeroRaking.Add(goChild.GetComponent<fcUI_HeroRankingItem>());
    }

	public void RefreshRankingList(fcUI_HeroRankingPopup.HeroRankingType type, List<RankingBoardInfoBase> lstRanking, int rankingTypeIndex, bool isFriend)
	{
        GameObject goResource = fcResourceManager.LoadPrefab(_dragResourceName, fcE_Preload_Type.None, true);
        if (goResource == null)
        {
            return;
        }

		_lstPlayerKey.Clear();

        // The grid is sized for the ranking count; the loop below reads maxCount entries from
        // lstRanking, so the list must hold at least that many.
        InitScrollItem(lstRanking.Count);

        // The first visible index, clamped to 0; e.g. currentItemNo 12 with 8 children starts at
        // 4.
        int startIndex = Mathf.Max(this.currentItemNo - lstChildren.Count, 0);
        // Only as many rows as exist or may be instantiated are filled, the smaller of maxCount
        // and instantiateItemCount.
        int roopcount = (this.maxCount > this.instantiateItemCount) ? this.instantiateItemCount : this.maxCount;

		for (int i = 0; i < this.maxCount; i++)
		{
			_lstPlayerKey.Add(lstRanking[i]._player_no);
		}


		for (int i = 0; i < roopcount; i++)
        {
            fcUI_HeroRankingItem item = null;

            if (i < _lstHeroRaking.Count)
            {
                // An existing row is chosen by its current index; if none matches, item stays null
                // and this pass is skipped.
                item = _lstHeroRaking.Find( fcUI_HeroRankingItem => fcUI_HeroRankingItem.index == startIndex );
            }
            else
            {
                GameObject goChild = null;
                fcUIUtil.CreateUIInstanceObject(out goChild, goResource, null, string.Empty);
                item = goChild.GetComponent<fcUI_HeroRankingItem>();
                AddScrollItem(goChild);
            }

            if (null != item)
            {
                // Rows past the end of the ranking are hidden, and startIndex advances only for
                // rows that were filled.
                item.gameObject.SetActive((this.maxCount > startIndex));

                if (item.IsActiveSelf == true)
                {
                    item.SetData(type, lstRanking[startIndex], rankingTypeIndex, isFriend);
                    startIndex++;
                }
            }
        }

        _UpdatePanelSize(this.maxCount);
	}

	public override void OnUpdateItem(int index, ScrollItem obj)
	{
		base.OnUpdateItem(index, obj);

		// The count check skips indexes with no recorded player number.
		if (obj.IsActiveSelf && _lstPlayerKey.Count > index)
		{
			obj.UpdateItem(_lstPlayerKey[index]);
		}
	}
}

/*
 * Fills a reusable scroll grid with world boss ranking rows. RefreshList filters the battle
 * manager's rank array and keeps the surviving entries, in array order, in two parallel lists: one
 * of info objects and one of rank numbers. It then reuses or creates row objects and binds them
 * from the info list. Later scroll updates in OnUpdateItem pass the rank number, not the position,
 * to each row, and the row looks its data up by that rank.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class fcUI_WorldBossRankGroupItem : fcUI_ReuseGridLayoutGroup
{
	[SerializeField]
	protected string			_dragResourceName = "UIB_WorldbossRankingItem";

	int							_rankCount = 0;
	List<fcUI_WorldBossRankingItem> _worldBossRank = new List<fcUI_WorldBossRankingItem>();

    public int p_RankCount
    {
        get
        {
            return _rankCount;
        }
    }

	public override void AddScrollItem(GameObject goChild)
	{
		base.AddScrollItem(goChild);

		// Keeps this typed list in step with the base class registration, so rows created in
		// RefreshList can be found again by index.
		_worldBossRank.Add(goChild.GetComponent<fcUI_WorldBossRankingItem>());
	}

    List<ulong> _lstRank = new List<ulong>();
    List<WorldBossRankInfo> _worldBossRankInfo = new List<WorldBossRankInfo>();

	public void RefreshList()
	{                                                                                                    
		// Without the row prefab the refresh stops before any list is cleared, so the previous
		// data stays in place.
		GameObject goDragItem = fcResourceManager.LoadPrefab(_dragResourceName, fcE_Preload_Type.None);
		if (goDragItem == null) return;

        _rankCount = 0;
        _worldBossRankInfo.Clear();
        _lstRank.Clear();
        #region SortingRank
        WorldBossRankInfo[] worldBossRankInfos = fcSingleton<fcBattleManager>.Instance.worldBossRankInfos;
        for (int i = 0; i < worldBossRankInfos.Length; i++)
        {
            // An entry is skipped if it is null, has a rank of zero or below, or has an empty
            // converted nickname. Only the entries that pass are counted.
            if (worldBossRankInfos[i] == null) continue;
            if (worldBossRankInfos[i]._rank <= 0) continue;
            if (worldBossRankInfos[i]._nick_name_convert == string.Empty) continue;
            
            _rankCount++;
            _worldBossRankInfo.Add(worldBossRankInfos[i]);
            _lstRank.Add((ulong)worldBossRankInfos[i]._rank);
        }
        #endregion

        InitScrollItem(_rankCount);

		// Starts binding from the first visible data position. Example: currentItemNo 12 with 10
		// child rows gives 2, and a negative result is clamped to 0.
		int startIndex = Mathf.Max(currentItemNo - lstChildren.Count, 0);
        // Binds at most as many rows as are instantiated, or fewer if there is less data.
        int count = maxCount > instantiateItemCount ? instantiateItemCount : maxCount;
		for (int i = 0; i < count; ++i)
		{
            fcUI_WorldBossRankingItem fcUiItem = null;
			if (i < _worldBossRank.Count)
			{
                // Reuses the existing row whose index equals the current position. If none
                // matches, fcUiItem stays null and startIndex does not advance.
                fcUiItem = _worldBossRank.Find(x => x.index == startIndex);
			}
			else
			{
				GameObject item = null;
				fcUIUtil.CreateUIInstanceObject(out item, goDragItem);
				fcUiItem = item.AddComponent<fcUI_WorldBossRankingItem>();
				AddScrollItem(item);
			}
			
			if (fcUiItem != null)
			{
                // Rows beyond the data count are hidden, and only active rows take data and move
                // to the next position.
                fcUiItem.gameObject.SetActive((maxCount > startIndex));

                if (fcUiItem.IsActiveSelf == true)
                {
					fcUiItem.SetData(_worldBossRankInfo[startIndex]);
					startIndex++;
				}
            }
		}

        _UpdatePanelSize(maxCount);
	}

	public override void OnUpdateItem(int index, ScrollItem obj)
	{
		base.OnUpdateItem(index, obj);

		// Maps a scroll position to a rank value. The index check skips positions past the
		// filtered list.
		if (obj.IsActiveSelf && _lstRank.Count > index)
		{
			obj.UpdateItem(_lstRank[index]);
		}
	}
}

/*
 * Keeps the arena opponent grid in step with the enemy list held in fcPlayerInfo. SetData reuses
 * rows by position, creates and wires new rows from a prefab only when the list grows, and removes
 * rows from the end when it shrinks, so each row's arenaInfoIndex always equals its position.
 * RefreshItem redraws one row with its details open, and a row's battle button records that row's
 * opponent before the stage popup opens.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcUI_Battle_ArenaBattleGroupItem : fcUI_GridLayoutGroup
{
	[SerializeField] string _dragResourceName = "UX_ArenaPlayerItem";

	List<fcUI_Battle_ArenaPlayerItem> _lstArenaPlayer = new List<fcUI_Battle_ArenaPlayerItem>();

	public int itemCount { get { return _lstArenaPlayer.Count; } }
	public List<fcUI_Battle_ArenaPlayerItem> lstArenaPlayer { get { return _lstArenaPlayer; } }

	public void SetData()
	{
		GameObject prefab = fcResourceManager.LoadPrefab(_dragResourceName);
		// Without the prefab nothing changes, not even the removal of surplus rows.
		if (prefab == null)
			return;

		List<ArenaEnemyRankInfo> enemies = fcSingleton<fcPlayerInfo>.Instance.GetArenaEnemies();
		for (int i = 0; i < enemies.Count; ++i)
		{
			fcUI_Battle_ArenaPlayerItem item;
			if (i < _lstArenaPlayer.Count)
			{
				item = _lstArenaPlayer[i];
			}
			else
			{
				GameObject go = null;
				fcUIUtil.CreateUIInstanceObject(out go, prefab, _contentTransform.gameObject);
				item = go.GetComponent<fcUI_Battle_ArenaPlayerItem>();
				_lstArenaPlayer.Add(item);
				AddScrollItem(go);
				// The listener captures this row, so the click handler receives the row whose
				// button was pressed.
				fcUI_Battle_ArenaPlayerItem added = item;
				if (added.btnOpenDetailInfo)
				{
					added.btnOpenDetailInfo.onClick.AddListener(added.OnHandle_DetailEnemyInfo);
				}
				if (added.btnBattleStart)
				{
					added.btnBattleStart.onClick.AddListener(() => _OnHandleClickBattleStart(added));
				}
			}

			// Reused rows get the new index and fresh base info, with details collapsed.
			item.arenaInfoIndex = i;
			item.UpdateBaseInfo();
			item.ShowDetail(false);
		}

		// Surplus rows go from the end, so the remaining rows still match enemy indices 0 to
		// Count-1.
		while (_lstArenaPlayer.Count > enemies.Count)
		{
			GameObject target = _lstArenaPlayer[_lstArenaPlayer.Count - 1].gameObject;
			DetachScrollItem(target);
			_lstArenaPlayer.RemoveAt(_lstArenaPlayer.Count - 1);
			Destroy(target);
		}
	}

	public fcUI_Battle_ArenaPlayerItem RefreshItem(int index)
	{
		// Looks up by arenaInfoIndex rather than list position and returns null for an index with
		// no row.
		fcUI_Battle_ArenaPlayerItem item = _lstArenaPlayer.Find(x => x.arenaInfoIndex == index);
		if (item == null)
			return null;

		item.UpdateBaseInfo();
		item.ShowDetail(true);
		return item;
	}

	/// <summary>
	/// Picks the row's opponent and opens the arena stage's info popup, whose start button sends
	/// StartArenaReq.
	/// </summary>
	void _OnHandleClickBattleStart(fcUI_Battle_ArenaPlayerItem item)
	{
		// The selected index and enemy record are stored before the popup opens; no popup opens
		// when there is no arena stage data.
		fcSingleton<fcPlayerInfo>.Instance.arenaBattleInfo._selectedArrayIndex = item.arenaInfoIndex;
		fcSingleton<fcBattleManager>.Instance.SetArenaEnemyRankInfo(fcSingleton<fcPlayerInfo>.Instance.GetArenaEnemies()[item.arenaInfoIndex]);
		if (fcSingleton<fcDataManager>.Instance._dataArenaStage.Count > 0)
		{
			fcSingleton<fcUIManager>.Instance.OpenStageInfoUI(fcSingleton<fcDataManager>.Instance._dataArenaStage[0]);
		}
	}
}

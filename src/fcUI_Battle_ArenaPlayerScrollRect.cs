/*
 * Builds and lays out a vertical list of arena opponent rows inside a scroll view.
 * RefreshEnemyList matches rows to the player's current opponent list by position. It reuses
 * existing row objects, creates new ones from a prefab only when the list has grown, and destroys
 * surplus rows from the end. It then calls UpdateContentObjectSize, which stacks rows top-down by
 * preferred height and resizes the content. ShowArenaPlayerDetailInfo expands at most one row and
 * scrolls it into view, while the row buttons either collapse a row, request enemy info, or start
 * a battle against that row's opponent.
 */
using UnityEngine;

public class fcUI_Battle_ArenaPlayerScrollRect : fcUI_ScrollRect
{
	private System.Collections.Generic.List<fcUI_Battle_ArenaPlayerItem> _lstArenaPlayer = new System.Collections.Generic.List<fcUI_Battle_ArenaPlayerItem>();

	protected override void Start()
	{
		base.Start();

		_parentScrollRect = fcUI_MainSlidePanelView.instance;
	}

	/// <summary>
	/// Example: with 3 existing rows and 5 opponents, rows 0–2 are reused and 2 are created; with 5
	/// rows and 3 opponents, the last 2 are destroyed. Every kept row is collapsed and refreshed.
	/// </summary>
	public void RefreshEnemyList(bool isAttackList = true)
	{
		GameObject objArenaPlayerItem = fcResourceManager.LoadPrefab("UX_ArenaPlayerItem");

		// If the prefab fails to load, nothing changes, including rows that would otherwise be
		// removed.
		if (null == objArenaPlayerItem)
		{
			return;
		}

		System.Collections.Generic.List<ArenaEnemyRankInfo> arenaPlayerInfos = fcSingleton<fcPlayerInfo>.Instance.GetArenaEnemies();
		for (int i = 0; i < arenaPlayerInfos.Count; i++)
		{
			ArenaEnemyRankInfo playerInfo = arenaPlayerInfos[i];
			fcUI_Battle_ArenaPlayerItem arenaPlayer = null;
			if (_lstArenaPlayer.Count > i)
			{
				arenaPlayer = _lstArenaPlayer[i];
			}
			else
			{
				GameObject objArenaPlayer = null;

				fcUIUtil.CreateUIInstanceObject(out objArenaPlayer, objArenaPlayerItem, content.gameObject);

				arenaPlayer = objArenaPlayer.GetComponent<fcUI_Battle_ArenaPlayerItem>();
				if (null == arenaPlayer)
				{
					arenaPlayer = objArenaPlayer.AddComponent<fcUI_Battle_ArenaPlayerItem>();
				}

				// Set only at creation; because rows are reused by position, row i keeps index i,
				// which both click handlers use to look up its opponent.
				arenaPlayer.arenaInfoIndex = i;

				if (arenaPlayer.btnOpenDetailInfo)
				{
					// The lambda captures the loop-local arenaPlayer, so each listener acts on its
					// own row; reused rows skip this branch, so listeners are added once per row.
					arenaPlayer.btnOpenDetailInfo.onClick.AddListener(() =>
					{
						_OnHandleClickArenaPlayer(arenaPlayer);
					});
				}

				if (arenaPlayer.btnBattleStart)
				{
					arenaPlayer.btnBattleStart.onClick.AddListener(() =>
					{
						_OnHandleClickBattleStart(arenaPlayer);
					});
				}

				_lstArenaPlayer.Add(arenaPlayer);
			}

			arenaPlayer.ShowDetail(false);
			arenaPlayer.UpdateBaseInfo();
		}

		if (_lstArenaPlayer.Count > arenaPlayerInfos.Count)
		{
			for (int i = 0, count = _lstArenaPlayer.Count - arenaPlayerInfos.Count; i < count; i++)
			{
				// Taken from the tail and detached before Destroy, because Destroy is deferred to
				// the end of the frame and content's childCount would otherwise still count it.
				GameObject obj = _lstArenaPlayer[_lstArenaPlayer.Count - 1].gameObject;
				obj.transform.SetParent(null);
				_lstArenaPlayer.Remove(_lstArenaPlayer[_lstArenaPlayer.Count - 1]);
				Object.Destroy(obj);
			}
		}

		UpdateContentObjectSize();
	}

	public void ShowArenaPlayerDetailInfo(int index, bool isEnable)
	{
		if (index < 0 || index >= _lstArenaPlayer.Count)
		{
			return;
		}

		fcUI_Battle_ArenaPlayerItem arenaPlayerItem = null;
		int i = 0;
		foreach (fcUI_Battle_ArenaPlayerItem arenaPlayer in _lstArenaPlayer)
		{
			if (i == index)
			{
				arenaPlayerItem = arenaPlayer;
			}

			// Every other row is collapsed, so at most one row is expanded at a time.
			arenaPlayer.ShowDetail(i == index ? isEnable : false);
			i++;
		}

		// Layout is recomputed before focusing because SetFocusChildObject reads the row's new
		// position and height.
		UpdateContentObjectSize();

		if (null != arenaPlayerItem)
		{
			SetFocusChildObject(arenaPlayerItem.gameObject);
		}
	}

	public int arenaPlayerCount
	{
		get
		{
			return _lstArenaPlayer.Count;
		}
	}

	public override void UpdateContentObjectSize()
	{
		if (null == content)
		{
			return;
		}

		// Example: rows 100 and 150 high are placed at y 0 and -100, the offset ends at -250, and
		// the height becomes max(default, 250) plus the margin when content has children.
		Vector2 contentSize = _defaultContentSize;
		Vector2 offsetCellPosition = Vector2.zero;
		foreach (fcUI_Battle_ArenaPlayerItem arenaPlayer in _lstArenaPlayer)
		{
			arenaPlayer.rectTransform.anchoredPosition = offsetCellPosition;
			offsetCellPosition.y -= arenaPlayer.preferredHeight;
			contentSize.x = Mathf.Max(contentSize.x, arenaPlayer.preferredWidth);
		}
		contentSize.y = Mathf.Max(contentSize.y, Mathf.Abs(offsetCellPosition.y));

		if (content.transform.childCount > 0)
		{
			contentSize.y += _contentMarginHeight;
		}

		// The scroll value is read before and reapplied after the resize so changing sizeDelta
		// does not move the view.
		float currentScroll = contentScroll;

		content.sizeDelta = contentSize;

		contentScroll = currentScroll;
	}

	public override void SetFocusChildObject(GameObject childObject, bool isImmediately = false)
	{
		fcUI_Battle_ArenaPlayerItem arenaPlayer = childObject.GetComponent<fcUI_Battle_ArenaPlayerItem>();
		// Unity's bool conversion treats a missing or destroyed component as false.
		if (false == arenaPlayer)
		{
			return;
		}

		float childObjectHeight = arenaPlayer.preferredHeight;

		// Negated because rows sit at negative y, giving the row's distance from the content top.
		float currentChildPositionY = fcUIUtil.ComputeRealLocalPositionRecursively(arenaPlayer.rectTransform, content).y * -1;

		float nextChildPositionY = currentChildPositionY + childObjectHeight + 10.0f;

		// A row above the view is aligned to the top; a row whose bottom plus 10 padding is below
		// the view is aligned to the bottom. Example: row at 300, height 100, view 250, scroll 0
		// gives rate (410-250)/contentScrollSize.
		if (contentScroll > currentChildPositionY)
		{
			SetAutoScrollRate(currentChildPositionY / contentScrollSize, isImmediately);
		}
		else if (contentScroll + rectTransformBase.rect.height < nextChildPositionY)
		{
			SetAutoScrollRate((nextChildPositionY - rectTransformBase.rect.height) / contentScrollSize, isImmediately);
		}
	}

	private void _OnHandleClickArenaPlayer(fcUI_Battle_ArenaPlayerItem arenaPlayer)
	{
		// An expanded row collapses here; a collapsed row only sends a request and is not expanded
		// by this method.
		if (arenaPlayer.isShowDetailInfo)
		{
			ShowArenaPlayerDetailInfo(arenaPlayer.arenaInfoIndex, false);
		}
		else
		{
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Arena.GetArenaAttackEnemyInfoReq(arenaPlayer.arenaRankInfo);
		}
	}

	private void _OnHandleClickBattleStart(fcUI_Battle_ArenaPlayerItem arenaPlayer)
	{
		fcSingleton<fcPlayerInfo>.Instance.arenaBattleInfo._selectedArrayIndex = arenaPlayer.arenaInfoIndex;

		fcSingleton<fcBattleManager>.Instance.SetArenaEnemyRankInfo(fcSingleton<fcPlayerInfo>.Instance.GetArenaEnemies()[arenaPlayer.arenaInfoIndex]);

		// Stays null when no arena stage data exists and is still passed to OpenStageInfoUI.
		fcDataInfoStage stageInfo = null;
		if (fcSingleton<fcDataManager>.Instance._dataArenaStage.Count > 0)
		{
			stageInfo = fcSingleton<fcDataManager>.Instance._dataArenaStage[0];
		}

		fcSingleton<fcUIManager>.Instance.OpenStageInfoUI(stageInfo);
	}
}

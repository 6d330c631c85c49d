using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UI업적 GroupItem
/// </summary>
public class fcUI_AchievementGroupItem : fcUI_ReuseGridLayoutGroup
{
	[SerializeField]
	protected string _dragResourceName = "UI_QuestItem";

	private List<fcUI_QuestDragInfo> _lstAchievement = new List<fcUI_QuestDragInfo>();
	private List<int> _lstAhievementKey = new List<int>();

	/// <summary>
	/// 아이템을 추가
	/// </summary>
	public override void AddScrollItem(GameObject goChild)
	{
		base.AddScrollItem (goChild);

		_lstAchievement.Add (goChild.GetComponent<fcUI_QuestDragInfo>());
	}

	public void RefreshQuestList( List<fcDataInfoQuest> lstQuest )
	{
		GameObject goPrefab = fcResourceManager.LoadPrefab(_dragResourceName);
		
		if (goPrefab == null)
		{
			return;
		}

		_lstAhievementKey.Clear ();

		// 항목 개수 결정
		InitScrollItem (lstQuest.Count);

		// Index of the first visible row: the current item number minus the count of live
		// children, clamped to 0.
		int nStartIndex = Mathf.Max (currentItemNo - lstChildren.Count, 0);

		// Never instantiates more rows than the pool size; e.g. maxCount 30 with pool 8 creates 8
		// and reuses them.
		int nItemLength = maxCount > instantiateItemCount ? instantiateItemCount : maxCount;

		// 한번에 생성할 항목 개수가 최대 생성 가능한 개수보다 많으면 최대 생성 가능한 개수만큼 생성하고 나머지는 재사용한다.
		for (int i = 0; i < maxCount; i++) 
		{
			// Keeps every quest key, not only the visible rows, so OnUpdateItem can rebind any
			// reused row by index.
			_lstAhievementKey.Add(lstQuest[i]._key);
		}
		
		for (int i = 0; i < nItemLength; i++)
		{
			fcUI_QuestDragInfo questInfo = null;

			// 최대 생성 가능한 개수에 못 미쳤으면 기존에 생성한 항목들 중에서 현재 인덱스와 일치하는게 있는지 찾고 없으면 생성한다.
			if(i < _lstAchievement.Count)
			{
				questInfo = _lstAchievement.Find(item => item.index == nStartIndex);
			}
			else
			{
				GameObject goInstance;
				
				fcUIUtil.CreateUIInstanceObject(out goInstance, goPrefab);
				
				questInfo = goInstance.GetComponent<fcUI_QuestDragInfo>();
				
				// 리스트에 추가한다. (좌표도 설정됨)
				AddScrollItem(goInstance);
			}

			// 항목의 월드 영역이 스크롤 영역 내에 위치하면 항목을 현재 인덱스에 맞게 갱신한다.
			if (questInfo != null)
			{
				// A row past the end of the data is hidden and its index is not advanced.
				questInfo.gameObject.SetActive (maxCount > nStartIndex);

				if (questInfo.IsActiveSelf)
				{
					questInfo.SetData(lstQuest[nStartIndex]);

					nStartIndex ++;
				}
			}
		}

		_UpdatePanelSize (maxCount);
	}

	/// <summary>
	/// index번째 항목의 위치를 계산한다.
	/// </summary>
	public override Vector3 CalcItemPosition(int index, bool isSetStartPosition = true)
	{
		return base.CalcItemPosition(index, isSetStartPosition);
	}

	public override void OnUpdateItem(int index, ScrollItem obj)
	{
		base.OnUpdateItem(index, obj);

		if (obj.IsActiveSelf)
		{
			// Range check guards rows whose index is past the current key list.
			if(_lstAhievementKey.Count > index)
				obj.UpdateItem((ulong)_lstAhievementKey[index]);
		}
	}
}

/// <summary>
/// 친구리스트 정보 GroupItem
/// </summary>
public class fcUI_FriendListGroupItem : fcUI_ReuseGridLayoutGroup
{
	/// <summary>
	/// Prefab name used by RefreshListItem to create rows when the pool is too small.
	/// </summary>
	[UnityEngine.SerializeField]
	protected string _dragResourceName = "UI_FriendListItem";
	public string dragResourceName
	{
		get{ return _dragResourceName; }
	}

	/// <summary>
	/// Row pool in creation order, appended by AddScrollItem; rows are reused across refreshes and
	/// never removed here.
	/// </summary>
	private System.Collections.Generic.List<fcUI_FriendListDragInfo> _lstFriendList = 
		new System.Collections.Generic.List<fcUI_FriendListDragInfo>();
	public System.Collections.Generic.List<fcUI_FriendListDragInfo> lstFriendList
	{
		get{ return _lstFriendList; }
	}
	/// <summary>
	/// Player numbers in data order, so OnUpdateItem can turn a scroll index into a key for
	/// UpdateItem.
	/// </summary>
	private System.Collections.Generic.List<ulong> _lstFriend_no = new System.Collections.Generic.List<ulong>();

	public override void AddScrollItem(UnityEngine.GameObject goChild)
	{
		base.AddScrollItem (goChild);
		_lstFriendList.Add (goChild.GetComponent<fcUI_FriendListDragInfo> ());
	}

	public void RefreshListItem(System.Collections.Generic.List<BuddyInfo> lstBuddy, fcUI_Define.UI_FriendPopup.PanelCategory type)
	{
		var prefab = fcResourceManager.LoadPrefab (_dragResourceName);
		if (prefab == null) {
			return;
		}

		// Rebuilt on every refresh so indices always match the latest lstBuddy.
		_lstFriend_no.Clear ();

		InitScrollItem (lstBuddy.Count);

		// First data index to show, clamped at zero: with currentItemNo 12 and 8 children it is 4.
		var startItemNo = UnityEngine.Mathf.Max (currentItemNo - lstChildren.Count, 0);
		// The smaller of maxCount and instantiateItemCount, so at most that many rows are filled
		// or created.
		var createMaxCnt = maxCount > instantiateItemCount ? instantiateItemCount : maxCount;
		var usedItems = new System.Collections.Generic.HashSet<fcUI_FriendListDragInfo> ();
		
		// Reads lstBuddy up to maxCount, so maxCount after InitScrollItem must not exceed the list
		// length.
		for (var i = 0; i < maxCount; i++) {
			_lstFriend_no.Add (lstBuddy [i]._player_no);
		}
		for(var i = 0; i < createMaxCnt; i++) {
			fcUI_FriendListDragInfo listItem = null;
			if (i < _lstFriendList.Count) {
				// Existing rows are matched by the data index they show, not by their place in the
				// pool; a missing match takes a pooled row not yet filled in this pass.
				listItem = _lstFriendList.Find (item => item.index == startItemNo && !usedItems.Contains (item))
					?? _lstFriendList.Find (item => !usedItems.Contains (item));
			} else {
				UnityEngine.GameObject goListCell = null;
				fcUIUtil.CreateUIInstanceObject(out goListCell, prefab);
				listItem = goListCell.GetComponent<fcUI_FriendListDragInfo>();
				AddScrollItem(goListCell);
			}

			if(listItem != null)
			{
				usedItems.Add (listItem);
				// Rows past the end of the data are hidden; only active rows get data and move
				// startItemNo forward.
				listItem.gameObject.SetActive (maxCount > startItemNo ? true : false);
				if(listItem.IsActiveSelf)
				{
					listItem.SetData(lstBuddy[startItemNo], type);
					startItemNo++;
				}
			}
		}
		// Panel size follows the data count, not the number of pooled rows.
		_UpdatePanelSize (maxCount);
	}

	/// <summary>
	/// 친구리스트 아이템 데이터 세팅
	/// </summary>
	public override void OnUpdateItem (int index, ScrollItem obj)
	{
		base.OnUpdateItem (index, obj);
		// Hidden rows and indices beyond the stored numbers are skipped.
		if (obj.IsActiveSelf && _lstFriend_no.Count > index) {
			obj.UpdateItem (_lstFriend_no [index]);
		}
	}
}

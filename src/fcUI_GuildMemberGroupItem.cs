/*
 * Fills the reusable grid with guild member rows and keeps their data in step as the list scrolls.
 * RefreshGuildList records every member's player number by list position and sizes the pool. It
 * then fills the rows that are on screen, creating row objects from the prefab when none exist
 * yet. OnUpdateItem later refills recycled rows by looking up the stored player number and applies
 * the current management mode.
 */
using System.Collections.Generic;
using UnityEngine;

/*
==========================================
fcUI_GuildMemberGroupItem
menber list contents.
==========================================
*/

public class fcUI_GuildMemberGroupItem : fcUI_ReuseGridLayoutGroup 
{	
	[SerializeField]
	protected string             _dragResourceName       = "UI_GuildMemberListItem";

	private List<fcUI_GuildMemberItem> _lstGuildMemberItem = new List<fcUI_GuildMemberItem>();
	/// <summary>
	/// Player numbers indexed by list position. OnUpdateItem uses this list to map a scroll index
	/// back to a member.
	/// </summary>
	private List<ulong> _lstGuildMember_No = new List<ulong>();

	private bool _managementmode = false;


	#region Accessor

	public List<fcUI_GuildMemberItem> lstGuildMemberItem
	{
		get {return _lstGuildMemberItem;}
	}

	#endregion



	public override void AddScrollItem(GameObject goChild)
	{
		base.AddScrollItem(goChild);
		_lstGuildMemberItem.Add(goChild.GetComponent<fcUI_GuildMemberItem>());
		
	}

	public void SetManagement(bool modeOn)
	{
		_managementmode = modeOn;
	}

	//guild data refresh
	public void RefreshGuildList( List<fcGuildMemberInfo> lstGuildMember, bool isManagement)
	{		
		GameObject goItemResource = fcResourceManager.LoadPrefab(_dragResourceName);
		if( goItemResource == null )
			return;

		_lstGuildMember_No.Clear();		


		//pool 추가
		InitScrollItem(lstGuildMember.Count);		


		// Starts from the first index the existing children cover, clamped at 0. For example,
		// currentItemNo 12 with 8 children starts at member 4.
		int vi_start_index = Mathf.Max(currentItemNo-lstChildren.Count, 0);
		// Fills at most the smaller of maxCount and the instantiated count. For example, 30
		// members with 10 instantiated rows fills 10 rows.
		int vi_end_index = maxCount > instantiateItemCount ? instantiateItemCount : maxCount;

		// lstGuildMember must hold at least maxCount entries, or this indexing throws.
		for( int i = 0; i < maxCount; i++ )
		
			_lstGuildMember_No.Add(lstGuildMember[i].p_Player_no);
		

		for( int i = 0; i < vi_end_index; i++ )
		{
			fcUI_GuildMemberItem item_script = null;

			//자식 안에 데이터 있는지 체크.
			if(i < _lstGuildMemberItem.Count)
				item_script = _lstGuildMemberItem.Find(((fcUI_GuildMemberItem item) => item.index == vi_start_index));
			else
			{
				GameObject item_spawn = null;
				fcUIUtil.CreateUIInstanceObject(out item_spawn, goItemResource);

				
				item_script = item_spawn.GetComponent<fcUI_GuildMemberItem>();

				// Registers the new row with the base pool and appends it to _lstGuildMemberItem,
				// so later refreshes reuse it instead of creating another.
				AddScrollItem(item_spawn);
			}

			if( item_script != null )
			{
				// A row stays active only while the member index is below maxCount. Inactive rows
				// skip SetData and do not advance the index.
				item_script.gameObject.SetActive( maxCount > vi_start_index );

				if( item_script.IsActiveSelf )
				{
					item_script.SetData(lstGuildMember[vi_start_index]);
					vi_start_index++;
				}
				
			}
		}
		_UpdatePanelSize(maxCount);
		
	}

	public override void OnUpdateItem(int index, ScrollItem obj)
	{
		base.OnUpdateItem(index, obj);

		if( obj.IsActiveSelf == false )
			return;

		// Guards scroll indexes past the recorded members, for example after the list shrank.
		if ( _lstGuildMember_No.Count <= index )
			return;

		obj.UpdateItem( _lstGuildMember_No[index] );

		fcUI_GuildMemberItem item = (obj as fcUI_GuildMemberItem);

		if( item != null)
		{
			item.SetManageMent_Mode(_managementmode);
		}
	}
}

/*
 * Scroll list of lobby items for one continent and region. Refresh clears the grid, creates a
 * lobby item for each displayed boss in that area, and shows the empty text if none match. It then
 * restarts the grid's layout coroutine and waits for it to finish before resizing the content.
 * When called while inactive, it only stores the area so that OnEnable can rebuild the list once
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class fcUI_StageBossScrollRect : fcUI_ScrollRect
{
	private fcUI_GridLayoutGroup _grid_layout;
	private Text                 _text_empty;

	private int _continent;
	private int _region;

	// --------------------------------------------------

	protected override void Awake()
	{
		_grid_layout = gameObject.GetComponentInChildren<fcUI_GridLayoutGroup>();
		
		GameObject go = fcUIUtil.FindChild( gameObject, "TextEmpty" );
		
		if( go != null )
		{
			_text_empty = go.GetComponent<Text>();
			
			if( _text_empty )
			{
				_text_empty.text = fcSingleton<fcGameText>.Instance.GetText( "UI_RegionBoss_NoDetection" );
			}
		}
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();

		// A positive _region marks a deferred refresh; a completed Refresh leaves both fields at
		// zero, so OnEnable rebuilds only after a skipped call.
		if( _region > 0 )
		{
			Refresh( _continent, _region );
		}
	}
	
	// --------------------------------------------------

	public void Refresh( int continent, int region )
	{
		// Zeroed first, so a completed build leaves no area pending for OnEnable.
		_continent = 0;
		_region = 0;

		// Unity cannot start coroutines on an inactive object, so the build is deferred instead.
		if( isActiveAndEnabled == false )
		{
			_region = region;
			_continent = continent;
			return;
		}

		if( _grid_layout == null )
		{
			_grid_layout = gameObject.GetComponentInChildren<fcUI_GridLayoutGroup>();
		}

		_grid_layout.ReleaseScrollItem();

		GameObject item_prefab = fcResourceManager.LoadPrefab( "UI_StageBossLobbyItem" );

		for( int i = 0; i < fcSingleton<fcPlayerInfo>.Instance._region_boss_display_list.Count; ++i )
		{
			fcRegionBossData data = fcSingleton<fcPlayerInfo>.Instance._region_boss_display_list[i];

			if( data._data_region_boss._continent != continent ||
				data._data_region_boss._region != region )
			{
				continue;
			}

			GameObject instantiate = null;
			fcUIUtil.CreateUIInstanceObject( out instantiate, item_prefab, content.gameObject );
			fcUI_StageBossLobbyItem item = instantiate.GetComponent<fcUI_StageBossLobbyItem>();
			item.SetData( fcSingleton<fcPlayerInfo>.Instance._region_boss_display_list[i] );

			_grid_layout.AddScrollItem( instantiate );
		}

		if( _text_empty != null )
		{
			// The empty text appears only when no boss in the area produced an item.
			_text_empty.gameObject.SetActive( _grid_layout.childrenCount == 0 );
		}

		// Stopping by name before starting keeps a single running instance when Refresh is called
		// repeatedly; this works because these coroutines are started by string name.
		_grid_layout.StopCoroutine( "UpdateChildrenPosition" );
		_grid_layout.StartCoroutine( "UpdateChildrenPosition" );

		StopCoroutine( "_UpdatePanelSize" );
		StartCoroutine( "_UpdatePanelSize" );
	}

	IEnumerator _UpdatePanelSize()
	{
		if( _grid_layout == null )
		{
			yield break;
		}

		// Polls once per frame until the grid reports that child positions are done, so the
		// content size uses the final layout.
		while( _grid_layout.isUpdateChildPositionDone == false )
		{
			yield return null;
		}

		UpdateContentObjectSize();
	}
}

/*
 * Lobby popup that lists region bosses grouped by continent and region. OnAwake collects every
 * child shortcut button and sorts them by continent, then region. On open it picks an area to
 * show: the one passed in, the first shortcut with new bosses, or the stage just left in battle.
 * It selects that area through _OnClickShortcutButton, which moves the highlight and then calls
 * _Refresh to recount the shortcut badges and reload the scroll list. UI messages either refresh
 * the popup or switch the selected area.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class fcUI_StageBossLobbyPopup : fcUI_PopupBase
{
	public enum fcE_Sub_Type
	{
		Refresh,
		UpdateShortcut,
	}

	[SerializeField]
	private fcUIButton             _close;
	[SerializeField]
	private fcUIButton             _close_bg;
	[SerializeField]
	private Text                   _title;
	[SerializeField]
	private fcUI_StageBossScrollRect _scroll_rect;

	/// <summary>
	/// Sorted in OnAwake, so the first shortcut with new bosses found on open has the lowest
	/// continent, then the lowest region.
	/// </summary>
	private List<fcUI_StageBossButton> _shortcut_list = new List<fcUI_StageBossButton>();

	/// <summary>
	/// Currently selected area; 0/0 means nothing is selected.
	/// </summary>
	private int _current_continent;
	private int _current_region;
	/// <summary>
	/// Area requested when the popup opens, defaulting to continent 1, region 1.
	/// </summary>
	private int _open_continent;
	private int _open_region;

	public override fcE_UI_Type p_ui_type
	{
		get {
			return fcE_UI_Type.Popup_Hero_Lobby_StageBoss;
		}
	}

	protected override void OnAwake()
	{
		if( _close != null )
		{
			_close.onClick.AddListener( () => { gameObject.SetActive( false ); } );
		}

		if( _close_bg != null )
		{
			_close_bg.onClick.AddListener( () => { gameObject.SetActive( false ); } );
		}

		if( _title != null )
		{
			_title.text = fcSingleton<fcGameText>.Instance.GetText( "UI_RegionBoss_Title" );
		}

		_shortcut_list.AddRange( gameObject.GetComponentsInChildren<fcUI_StageBossButton>() );
		_shortcut_list.Sort( delegate( fcUI_StageBossButton x, fcUI_StageBossButton y )
		{
			int ret = x.p_continent.CompareTo( y.p_continent );
			if( ret == 0 )
			{
				return x.p_region.CompareTo( y.p_region );
			}
			return ret;
		});
	}

	protected override void _OpenUI( object param = null )
	{
		base._OpenUI( param );

		_open_continent = 1;
		_open_region = 1;

		if( param != null )
		{
			fcDataInfoRegionBossData data = param as fcDataInfoRegionBossData;
			_open_continent = data._continent;
			_open_region = data._region;
		}

		fcSingleton<fcPlayerInfo>.Instance.RefreshRegionBossData();

		for( int i = 0; i < _shortcut_list.Count; ++i )
		{
			// Every frame is dimmed first so that only the area picked by _Refresh ends up lit.
			_shortcut_list[i].SetFrameAlpha( false, true );
		}

		_Refresh( true );
	}

	void _Refresh( bool is_open = false )
	{
		for( int i = 0; i < _shortcut_list.Count; ++i )
		{
			// Badges are rebuilt from zero, with one increment per displayed boss in that area;
			// two bosses in continent 1, region 2 give that shortcut a count of 2.
			_shortcut_list[i].ResetNewCount();
		}

		for( int i = 0; i < fcSingleton<fcPlayerInfo>.Instance._region_boss_display_list.Count; ++i )
		{
			fcRegionBossData data = fcSingleton<fcPlayerInfo>.Instance._region_boss_display_list[i];
			fcUI_StageBossButton button = _GetShortcut( data._data_region_boss._continent, data._data_region_boss._region );
			button.IncreaseNewCount();
		}
		
		if( is_open == true )
		{
			int continent = 1;
			int region = 1;

			// A requested area of 1/1 counts as no request: the first sorted shortcut with a
			// nonzero count is used instead, and if none has one, 1/1 stays.
			if( continent == _open_continent && region == _open_region )
			{
				for( int i = 0; i < _shortcut_list.Count; ++i )
				{
					if( _shortcut_list[i].p_new_count > 0 )
					{
						continent = _shortcut_list[i].p_continent;
						region = _shortcut_list[i].p_region;
						break;
					}
				}
			}
			else
			{
				continent = _open_continent;
				region = _open_region;
			}

			// Coming back from a region boss battle overrides both choices with that stage's
			// continent and region.
			if( fcSingleton<fcGameManager>.Instance.p_ePrevGameSceneType == fcE_GAME_SCENE_TYPE.BattleScene &&
				fcSingleton<fcBattleManager>.Instance.currentStageType == StageType.RegionBoss &&
				fcSingleton<fcBattleManager>.Instance.selectStageData != null )
			{
				continent = fcSingleton<fcBattleManager>.Instance.selectStageData._continentGroupKey;
				region = fcSingleton<fcBattleManager>.Instance.selectStageData._regionGroupKey;
			}
			
			// Zeroing the current area forces _OnClickShortcutButton to see a change, so the
			// highlight is applied even if the target matches the old selection.
			_current_continent = 0;
			_current_region = 0;
			
			// This call runs _Refresh(false), which loads the scroll list; the scroll refresh
			// below then repeats it for the same area.
			_OnClickShortcutButton( continent, region );
		}

		if( _scroll_rect != null )
		{
			_scroll_rect.Refresh( _current_continent, _current_region );
		}
	}

	fcUI_StageBossButton _GetShortcut( int continent, int region )
	{
		return _shortcut_list.Find( delegate( fcUI_StageBossButton item )
		{
			return item.p_continent == continent &&
				   item.p_region == region ;
		});
	}

	void _OnClickShortcutButton( int continent, int region )
	{
		// Frames are swapped only when the area changes, but _Refresh runs either way.
		if( _current_continent != continent || _current_region != region )
		{
			fcUI_StageBossButton button = _GetShortcut( _current_continent, _current_region );
			if( button != null )
			{
				button.SetFrameAlpha( false, true );
			}

			button = _GetShortcut( continent, region );
			if( button != null )
			{
				button.SetFrameAlpha( true, true );
			}

			_current_continent = continent;
			_current_region = region;
		}

		_Refresh( false );
	}

	protected override void _BindFunction( fcUIMessage_Basic ui_info )
	{
		// Refresh only recounts and reloads. UpdateShortcut selects the continent in _data_int1
		// and the region in _data_int2.
		switch( ( fcE_Sub_Type )ui_info._sub_type )
		{
		case fcE_Sub_Type.Refresh:
			{
				_Refresh( false );
			}
			break;
		case fcE_Sub_Type.UpdateShortcut:
			{
				_OnClickShortcutButton( ui_info._data_int1, ui_info._data_int2 );
			}
			break;
		}
	}
}

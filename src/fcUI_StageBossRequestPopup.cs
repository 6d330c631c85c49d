/*
 * Popup that announces a detected region boss. It is opened with an fcRegionBossData and shows the
 * boss's name, image and description. Closing it through the background or the OK button opens the
 * stage boss lobby popup, passing the boss's table data.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_StageBossRequestPopup : fcUI_PopupBase
{
	[SerializeField]
	private fcUIButton       _bg_close;
	[SerializeField]
	private Text             _title;
	[SerializeField]
	private Image            _boss_icon;
	[SerializeField]
	private Text             _boss_name;
	[SerializeField]
	private Text             _boss_desc;
	[SerializeField]
	private fcUIButton       _btn_ok;
	[SerializeField]
	private Text             _text_ok;

	fcRegionBossData _region_boss_data;

	// --------------------------------------------------

	public override fcE_UI_Type p_ui_type
	{
		get { return fcE_UI_Type.Popup_Battle_StageBoss; }
	}

	protected override void OnAwake()
	{
		if( _bg_close != null )
		{
			_bg_close.onClick.AddListener( () => { _CloseWindow(); } );
		}
		
		if( _btn_ok != null )
		{
			_btn_ok.onClick.AddListener( () => { _CloseWindow(); } );
		}

		if( _text_ok != null )
		{
			_text_ok.text = fcSingleton<fcGameText>.Instance.GetText( "GT_OK" );
		}

		if( _title != null )
		{
			_title.text = fcSingleton<fcGameText>.Instance.GetText( "UI_RegionBoss_Detection" );
		}
	}

	protected override void _OpenUI( object param = null )
	{
		// Cleared first, so a param that is not fcRegionBossData leaves no earlier boss stored and
		// returns before the base open runs.
		_region_boss_data = null;
		
		fcRegionBossData region_boss_data = param as fcRegionBossData;
		if( region_boss_data == null )
		{
			return;
		}

		_region_boss_data = region_boss_data;
		// The base open runs only after the data has been checked.
		base._OpenUI( param );

		if( _boss_name != null )
			_boss_name.text = region_boss_data._data_monster._name;
		if( _boss_icon != null )
			_boss_icon.sprite = fcResourceManager.Load<Sprite>( region_boss_data._data_region_boss._boss_image );
		if( _boss_desc != null )
			_boss_desc.text = region_boss_data._data_region_boss._boss_desc;
	}

	protected override void _CloseWindow()
	{
		base._CloseWindow();
		
		// The lobby popup's _OpenUI reads this param as fcDataInfoRegionBossData to choose which
		// continent and region to show.
		fcSingleton<fcUIManager>.Instance.OpenUI(
			fcE_UI_Type.Popup_Hero_Lobby_StageBoss, _region_boss_data._data_region_boss, fcE_Canvas_SortOrder.Popup );
	}
}

/*
 * Shows one region boss entry in the lobby list. SetData stores an fcRegionBossData, fills the
 * icon, level, names, remaining plays and remaining time, then chooses which button is visible.
 * Update then refreshes the countdown every frame from the data's own Update result, and it
 * re-runs the button check once the reward can be received. Both buttons call the same click
 * handler. If the boss has ended with nothing to collect, the handler removes it and has the
 * minimap and lobby popup refresh; otherwise it asks the server for that boss's info.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_StageBossLobbyItem : MonoBehaviour
{
	[SerializeField]
	private Image          _boss_icon;
	[SerializeField]
	private Text           _boss_level;
	[SerializeField]
	private Text           _boss_name;
	[SerializeField]
	private Text           _desc;
	[SerializeField]
	private Text           _user_name;
	[SerializeField]
	private fcUIButton     _btn_move;
	private Text           _btn_StartBattle;
	[SerializeField]
	private fcUIButton     _btn_reward;
	private Text           _btn_reward_text;
	[SerializeField]
	private Text           _play_count;
	[SerializeField]
	private Text           _remain_time;
	[SerializeField]
	private GameObject     _timer;

	/// <summary>
	/// Set only by SetData; while it is null, Update skips all countdown work.
	/// </summary>
	private fcRegionBossData _region_boss_data;

	// --------------------------------------------------

	private void Awake()
	{
		if( _desc != null )
		{
			_desc.text = fcSingleton<fcGameText>.Instance.GetText( "UI_RegionBoss_Finder" );
		}

		if( _btn_move != null )
		{
			// The start and reward buttons share one handler, which picks the action from the
			// data's state, not from which button was pressed.
			_btn_move.onClick.AddListener( () => { _ClickDetailInfo(); } );

			_btn_StartBattle = fcUIUtil.FindComponent<Text>( _btn_move.gameObject, "Text" );
			_btn_StartBattle.text = fcSingleton<fcGameText>.Instance.GetText( "UI_Battle_Mission_Start" );
		}

		if( _btn_reward != null )
		{
			_btn_reward.onClick.AddListener( () => { _ClickDetailInfo(); } );

			_btn_reward_text = fcUIUtil.FindComponent<Text>( _btn_reward.gameObject, "Text" );
			_btn_reward_text.text = fcSingleton<fcGameText>.Instance.GetText( "UI_RegionBoss_Reward_Button" );
		}
	}

	void Update()
	{
		if( _remain_time != null && _region_boss_data != null )
		{
			TimeSpan time_span = _region_boss_data.Update();
			_remain_time.text = fcUIUtil.GetTimeSpanText( time_span );

			// While the reward flag is true, _CheckButton runs every frame and keeps the reward
			// button shown with the start button and timer hidden.
			if( _region_boss_data._region_boss_info._is_able_receive_reward == true )
			{
				_CheckButton();
			}
		}
	}

	// --------------------------------------------------

	public void SetData( fcRegionBossData region_boss_data )
	{
		_region_boss_data = region_boss_data;
		RegionBossInfo region_boss_info = _region_boss_data._region_boss_info;

		_boss_icon.sprite = fcResourceManager.Load<Sprite>( _region_boss_data._data_region_boss._boss_icon );
		_boss_level.text = "Lv."+region_boss_info._region_boss_level.ToString();
		
		if( _boss_name != null )
			_boss_name.text = _region_boss_data._data_monster._name;

		if( _user_name != null )
		{
			_user_name.text = fcNetManager.ConvertString( region_boss_info._buddy_name );
		}

		if( _play_count != null )
		{
			// Remaining plays are the stamina cap minus plays used; with a cap of 5 and a
			// _play_cnt of 2, the message shows Count 3 and Max 5.
			int play_count = ( int )fcSingleton<fcPlayerInfo>.Instance.MaxRegionBossStamina - region_boss_info._play_cnt;

			string message = fcSingleton<fcGameText>.Instance.GetText( "UI_RegionBoss_Play_Count" );
			message = message.Replace( "{Count}", play_count.ToString() );
			message = message.Replace( "{Max}", fcSingleton<fcPlayerInfo>.Instance.MaxRegionBossStamina.ToString() );
			_play_count.text = message;
		}

		if( _remain_time != null && _timer != null )
		{
			// The first countdown text is set only if the timer is already active and uses local
			// DateTime.Now. A timer that _CheckButton shows afterwards gets its text on the next
			// Update.
			if( _timer.activeSelf == true )
			{
				TimeSpan time_span = region_boss_info._end_time - DateTime.Now;
				_remain_time.text = fcUIUtil.GetTimeSpanText( time_span );
			}
		}
		
		_CheckButton();
	}

	// --------------------------------------------------

	void _ClickDetailInfo()
	{
		// An ended boss with no reward to collect shows a message, is removed by its boss number,
		// and the player's list is rebuilt before the minimap and lobby popup are told to refresh.
		if( _region_boss_data._game_over == true && _region_boss_data._region_boss_info._is_able_receive_reward == false )
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText( 
				"UI_RegionBoss_GameOver", fcE_MESSAGEBOX_TYPE.OK );

			fcSingleton<fcPlayerInfo>.Instance.RemoveRegionBossData( _region_boss_data._region_boss_no );
			fcSingleton<fcPlayerInfo>.Instance.RefreshRegionBossData();

			fcUIManager.SendUIMessage( fcE_UI_Type.Slide_Mission_Minimap, (int)fcUI_Battle_Mission.fcE_Sub_Type.RefreshRegionBoss );
			fcUIManager.SendUIMessage( fcE_UI_Type.Popup_Hero_Lobby_StageBoss, ( int )fcUI_StageBossLobbyPopup.fcE_Sub_Type.Refresh );
		}
		else
		{
			// Otherwise the cached rank entries are cleared and the boss info is requested from
			// the server by boss number.
			_region_boss_data._region_boss_rank_info.Clear();
			fcSingleton<fcNetManager>.Instance.m_packetHandler_RegionBoss.Packet_GetRegionBossInfoReq( _region_boss_data._region_boss_no );
		}
	}

	void _CheckButton()
	{
		// The reward button and the start button are never shown together, and the timer follows
		// the start button.
		bool is_able_receive_reward = _region_boss_data._region_boss_info._is_able_receive_reward;

		if( _btn_reward != null )
		{
			_btn_reward.gameObject.SetActive( is_able_receive_reward );
		}

		if( _btn_move != null )
		{
			_btn_move.gameObject.SetActive( !is_able_receive_reward );
		}

		if( _timer != null )
		{
			_timer.gameObject.SetActive( !is_able_receive_reward );
		}
	}
}

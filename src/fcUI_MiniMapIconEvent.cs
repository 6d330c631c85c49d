/*
 * Timed minimap event icon running a three-state machine: NotExists, Wait, Action. _SetData first
 * resets to NotExists, and then moves to Wait with the stored start time if the event manager has
 * info for this object index. Each frame _Update promotes Wait to Action once the local clock
 * passes that time. Subclasses react through _ChangeState on transitions, _Action on clicks with
 * the current state and start time, and _Update every frame. The shared helpers request the
 * reward, either directly or through an advertisement popup, and resolve the reward icon sprite
 * name.
 */
using UnityEngine;

public class fcUI_MiniMapIconEvent : fcUI_MiniMapIconBase 
{
	//----------------------------------------------------------------------------------------------------
	protected enum State
	{
		NotExists,
		Wait,
		Action,
	}

	//----------------------------------------------------------------------------------------------------
	protected fcDataInfoMinimapEvent	_event_data;		// 미니맵 이벤트 정보

	/// <summary>
	/// Written only through ChangeState, so every transition runs the _ChangeState hook.
	/// </summary>
	private State				_state;

	private System.DateTime		_start_time;


	//----------------------------------------------------------------------------------------------------
	override protected void _SetData( fcDataInfoBase data )
	{
		// An "as" cast: data of another type gives null, and the lookup two lines down then throws
		// on _event_data.
		_event_data = data as fcDataInfoMinimapEvent;
				
		// Set to NotExists first, so the subclass clears any earlier display even when no time
		// info exists.
		ChangeState( fcUI_MiniMapIconEvent.State.NotExists );

		//현재 시간 정보가 있다면
		var time_info = fcSingleton<fcMinimapEventManager>.Instance.GetEventInfo( _event_data._object_index );
		if ( time_info != null )
		{
			_start_time = time_info._start_dateTime;
			ChangeState( fcUI_MiniMapIconEvent.State.Wait );
		}
	}


	//----------------------------------------------------------------------------------------------------
	public void Action()
	{
		// Forwards the current state so each subclass decides what a click means in Wait and in
		// Action.
		_Action( _state, _start_time );
	}


	//----------------------------------------------------------------------------------------------------
	virtual protected void _Action( fcUI_MiniMapIconEvent.State state, System.DateTime start_time )
	{
	}


	//----------------------------------------------------------------------------------------------------
	#region [MonoBehaviour Callback]
	override protected void _Update()
	{
		// 말풍선 대기
		if ( _state == fcUI_MiniMapIconEvent.State.Wait )
		{
			// 시간이 되면
			if ( ( _start_time - System.DateTime.Now ).TotalSeconds <= 0.0 )
			{
				// Uses local DateTime.Now. With a start of 12:00:05 and a current time of 12:00:06
				// the difference is -1 s, which is at most 0, so the icon enters Action.
				ChangeState( fcUI_MiniMapIconEvent.State.Action );
			}
		}

		// Runs after the possible transition, so the subclass sees Action in the same frame it
		// starts.
		_Update( _state );
	}


	//----------------------------------------------------------------------------------------------------
	virtual protected void _Update( State state )
	{
	}
	#endregion // MonoBehaviour Callback 


	//----------------------------------------------------------------------------------------------------
	protected void ChangeState( fcUI_MiniMapIconEvent.State state )
	{
		// No same-state check, so setting the current state again reruns the hook.
		_state = state;
		_ChangeState( _state );
	}


	//----------------------------------------------------------------------------------------------------
	virtual protected void _ChangeState( fcUI_MiniMapIconEvent.State state )
	{
	}


	//----------------------------------------------------------------------------------------------------
	protected void _SendReward()
	{
		//광고 팝업을 띄우는 경우
		if ( _event_data._advertising_pop_up  )
		{
			// The popup receives the event info and a callback, and the reward request is sent
			// only when the popup invokes that callback with its flag.
			fcUI_AdvertisementPopup.Info info = new fcUI_AdvertisementPopup.Info();
			info._event_info = fcSingleton<fcMinimapEventManager>.Instance.GetEventInfo( _event_data._object_index );
			info._complete_callback = ( bool is_advertisement ) =>
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_GetMinimapEventRewardReq( _event_data._object_index, is_advertisement );
			};

			fcSingleton<fcUIManager>.Instance.OpenUI( fcE_UI_Type.Popup_Mission_Minimap_Advertisement, info, fcE_Canvas_SortOrder.Popup );
		}
		// 바로 서버에 보상 요청
		else
		{
			// Without the popup, the request is sent at once with the advertisement flag false.
			fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_GetMinimapEventRewardReq( _event_data._object_index, false );
		}
	}


	//----------------------------------------------------------------------------------------------------
	protected string _GetRewardIconName()
	{
		var info = fcSingleton<fcMinimapEventManager>.Instance.GetEventInfo( _event_data._object_index );

		string sprite_name = string.Empty;

		if ( info != null )
		{
			// The single _reward_rarity value is passed as both a hero and an item rarity. The
			// result stays empty when the manager has no info.
			sprite_name = fcUIUtil.GetRewardTypeSpriteName( 
				(fcE_REWARD_TYPE)info._reward_type, 
				info._reward_key, 
				(HERO_RARITY_TYPE)info._reward_rarity, 
				(ITEM_RARITY_TYPE)info._reward_rarity
			);
		}

		return sprite_name;
	}
}

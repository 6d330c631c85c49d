/*
 * Speech-bubble minimap event icon. Awake starts it fully hidden: alpha 0, text and icons off, and
 * both buttons disabled but wired to _Click. A click in Wait shows the time left until the event
 * for 3 s, and _Update then hides the bubble again. In Action, clicks count toward the
 * appear-condition value; on reaching it the bubble shows with its buttons enabled and a reward is
 * requested. Button clicks after that request the reward again.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class fcUI_MiniMapIconSpeechBox : fcUI_MiniMapIconEvent
{
	//--------------------------------------------------------------------------------------------------------
	[SerializeField]
	private Text				_speech;

	[SerializeField]
	private CanvasGroup			_canvas_group;

	[SerializeField]
	private fcUIButton			_button;

	[SerializeField]
	private fcUIButton			_button2;

	[SerializeField]
	private Image			_icon;

	[SerializeField]
	private Image			_icon_time;

	/// <summary>
	/// Seconds left before the Wait bubble hides; each click in Wait sets it to 3.
	/// </summary>
	private float				_close_time;

	/// <summary>
	/// Reset to 0 on entering Wait; counts only clicks made in Action.
	/// </summary>
	private int					_click_count;

	//--------------------------------------------------------------------------------------------------------
	#region [MonoBehaviour Callback]

	override protected void _Awake()
	{
		_icon.enabled = false;
		_icon_time.enabled = false;
		_speech.enabled = false;
		_canvas_group.alpha = 0.0f;

		if ( _button != null )
		{
			// Both buttons share _Click, and they are enabled only once the click threshold is
			// met.
			_button.onClick.AddListener( _Click );
			_button.enabled = false;
		}

		if ( _button2 != null )
		{
			_button2.onClick.AddListener( _Click );
			_button2.enabled = false;
		}
	}
	#endregion // MonoBehaviour Callback 

	//--------------------------------------------------------------------------------------------------------
	private void _Click()
	{
		// Button presses before the threshold is met do nothing.
		if ( _click_count >= _event_data._appear_condition_value )
		{
			_SendReward();
		}
	}	

	//--------------------------------------------------------------------------------------------------------
	override protected void _Action( fcUI_MiniMapIconEvent.State state, System.DateTime start_time )
	{
		switch ( state )
		{
		case fcUI_MiniMapIconEvent.State.Wait:
			// Time still left before the event starts, formatted by the shared time-span helper.
			var sub_time = start_time - System.DateTime.Now;
			
			_speech.text = fcUIUtil.GetTimeSpanText( sub_time );

			_close_time = 3.0f;
			_canvas_group.alpha = 1.0f;

			break;
			
		case fcUI_MiniMapIconEvent.State.Action:
			_click_count++;
			
			// With a value of 3, the first two clicks only count; the third shows the bubble,
			// enables the buttons and requests the reward. Later clicks request it again because
			// the test is >=.
			if ( _event_data != null && _click_count >= _event_data._appear_condition_value )
			{
				_canvas_group.alpha = 1.0f;
				_button.enabled = true;
				_button2.enabled = true;

				_SendReward();
			}
			break;
		}
	}

	//--------------------------------------------------------------------------------------------------------
	override protected void _Update( fcUI_MiniMapIconEvent.State state )
	{
		// Only the Wait bubble fades out; once shown in Action the bubble stays up.
		if ( state == fcUI_MiniMapIconEvent.State.Wait &&
			_canvas_group.alpha > 0.0f  )
		{
			_close_time -= Time.deltaTime;

			if ( _close_time <= 0.0f )
			{
				_canvas_group.alpha = 0.0f;
			}
		}
	}


	//--------------------------------------------------------------------------------------------------------
	override protected void _ChangeState( fcUI_MiniMapIconEvent.State state )
	{
		switch ( state )
		{
		case fcUI_MiniMapIconEvent.State.NotExists:
			_canvas_group.alpha = 0.0f;
			break;
			
		case fcUI_MiniMapIconEvent.State.Wait:
			// Placeholder text shown until the first click in Wait writes the remaining time.
			_speech.text = "Wait!";
			_button.enabled = false;
			_button2.enabled = false;
			_click_count = 0;
			_icon.enabled = false;
			_icon_time.enabled = false;
			_speech.enabled = true;
			break;

		case fcUI_MiniMapIconEvent.State.Action:
			// Coming from Wait the count is 0, so with a positive threshold nothing shows yet and
			// the reveal happens in _Action instead; a threshold of 0 reveals it immediately.
			if ( _click_count >= _event_data._appear_condition_value )
			{
				_canvas_group.alpha = 1.0f;
				_button.enabled = true;
				_button2.enabled = true;

				string sprite_name = _GetRewardIconName();
				// An empty sprite name leaves the reward icon and the time icon hidden.
				if ( sprite_name.Length > 0 )
				{
					_icon.enabled = true;

					_icon.sprite = fcResourceManager.Load< Sprite >( sprite_name, fcE_Preload_Type.None ); 

					//시간 표시가 있는경우
					var data_list = fcSingleton<fcDataManager>.Instance.GetRewardGroupData( _event_data._reward_group_key_basic );
					// Only the first entry of the basic reward group is checked; a PlayerBuff
					// reward also turns on the time icon.
					if ( data_list != null && data_list.Count > 0 )
					{
						var reward = data_list[ 0 ];

						//버프 정보인경우
						if ( reward._rewardType == fcE_REWARD_TYPE.PlayerBuff )
						{
							_icon_time.enabled = true;
						}
					}
				}

				// The text is hidden so the reward icon replaces it in the bubble.
				_speech.enabled = false;
			}
			break;
		}
	}
}

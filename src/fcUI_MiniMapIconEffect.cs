/*
 * Minimap event icon whose visible part is an effect on another object. Each state change
 * broadcasts a sync notification with this event's object index, asking for the effect named by
 * the appear-condition type to be shown or hidden. While in the Action state, clicks are counted,
 * and once the count reaches the event's appear-condition value a reward is requested.
 */
using UnityEngine;
using System;

public class fcUI_MiniMapIconEffect : fcUI_MiniMapIconEvent 
{
	//----------------------------------------------------------------------------------------------------
	private int		_click_count;


	//----------------------------------------------------------------------------------------------------
	#region [MonoBehaviour Callback]
	override protected void _Awake()
	{
	}
	#endregion // MonoBehaviour Callback 


	//----------------------------------------------------------------------------------------------------
	override protected void _Action( fcUI_MiniMapIconEvent.State state, DateTime start_time )
	{
		if ( state != fcUI_MiniMapIconEvent.State.Action )
		{
			return;
		}

		// The count is reset only on entering Wait. Because the test is >=, every click after the
		// threshold calls _SendReward again.
		_click_count++;

		if ( _event_data != null && _click_count >= _event_data._appear_condition_value )
		{
			_SendReward();
		}
	}


	//----------------------------------------------------------------------------------------------------
	override protected void _ChangeState( fcUI_MiniMapIconEvent.State state )
	{
		switch ( state )
		{
		case fcUI_MiniMapIconEvent.State.NotExists:
			// Entering NotExists asks the receiver to hide the effect.
			_SendShowEffect( false, string.Empty );
			break;

		case fcUI_MiniMapIconEvent.State.Wait:
			_click_count = 0;
			_SendShowEffect( false, string.Empty );
			break;

		case fcUI_MiniMapIconEvent.State.Action:
			switch ( _event_data._appear_condtion_type )
			{
			// NotAppear shows no effect, but clicks still count toward the reward.
			case fcE_AppearCondition_Type.NotAppear:
				break;

			case fcE_AppearCondition_Type.EffectA:
			case fcE_AppearCondition_Type.EffectB:
			case fcE_AppearCondition_Type.EffectC:
			case fcE_AppearCondition_Type.EffectD:
				// ToString gives the enum member name, the same form
				// fcUI_MiniMapBackgroundObject.ShowEffect turns back into an enum with Enum.Parse.
				_SendShowEffect( true, _event_data._appear_condtion_type.ToString() );
				break;
			}
			break;
		}
	}


	//----------------------------------------------------------------------------------------------------
	private void _SendShowEffect( bool show, string type_name )

	{
		// The object index identifies which minimap object the receiver acts on; an empty type
		// name goes with every hide request.
		fcSyncSendInfoExtend.Notify( 
			new fcSyncSendInfo_Basic( fcE_SyncSpecific.Battle_Mission_Minimap_Effect ) 
			{ 
				_data_int1 = _event_data._object_index,
				_data_bool1 = show,
				_data_string = type_name
			} 
			);
	}
}

/*
 * Stores callbacks in three handler containers, keyed by packet type, by specific sync type and by
 * UI type. Each Bind wraps the callback in the matching handler class and adds it. Each UnBind
 * wraps the callback in a new handler of the same class and removes it; this works because
 * handlers compare equal by concrete type and delegate. Null callbacks and enum values that are
 * not defined are dropped without any error.
 */
using System;
using System.Collections.Generic;

// UI 혹은 상태 Sync 정보를 저장하는 컨테이너 입니다
// 바인딩과 실시간 동기화에 필요한 정보를 저장
public class fcSyncBinder : fcI_SyncBind, IDisposable
{
	fcE_SyncBindType										_bindType;
	fcSyncHandlerContainer<fcPacketType>	_notify_action_packet	= new fcSyncHandlerContainer<fcPacketType>();
	fcSyncHandlerContainer<fcE_SyncSpecific>	_notify_action_specific	= new fcSyncHandlerContainer<fcE_SyncSpecific>();
	fcSyncHandlerContainer<fcE_UI_Type>			        _notify_action_ui_type	= new fcSyncHandlerContainer<fcE_UI_Type>();

	public fcSyncBinder(fcE_SyncBindType bindtype)
	{
		_bindType	= bindtype;
	}

	public fcE_SyncBindType	p_bind_type	{ get { return _bindType; } }
	
	public fcSyncHandlerContainer<fcPacketType>	p_Notify_action_packet	{ get { return _notify_action_packet; } }
	public fcSyncHandlerContainer<fcE_SyncSpecific>	p_Notify_action_specific	{ get { return _notify_action_specific; } }
	public fcSyncHandlerContainer<fcE_UI_Type>	p_notify_action_ui_type { get { return _notify_action_ui_type; } }

	/// <summary>
	/// Clears the packet handler container and the specific handler container.
	/// </summary>
	public	void	Dispose()
	{
		_notify_action_packet.Dispose();
		_notify_action_specific.Dispose();
	}



	/// <summary>
	/// Returns false when the action is null or the value is not a defined member of its enum; for
	/// example, an int cast to the enum that matches no member fails Enum.IsDefined. The built
	/// message is not returned.
	/// </summary>
	private bool _Check<T>(T type, Delegate action)
	{
		string result_message = string.Empty;

		if (action == null)
		{
			result_message += "can not bind null action ";
		}

		if (Enum.IsDefined(typeof(T), type) == false)
		{
			result_message += "can not bind null packet object  "; 
		}

		if ( result_message != string.Empty)
		{
			return false;			
		}

		return true;
	}
	
	public void Bind(fcPacketType packet, Action action)
	{
		if (_Check(packet, action) == false)
			return;

		// Add does not remove duplicates, so binding the same callback twice makes it run twice
		// for each message.
		_notify_action_packet.Add(packet, new InnerHandler_NormalNotify(action));
	}
	public void Bind<T>(fcPacketType packet, Action<T> action) where T : fcGameMessage
	{
		if (_Check(packet, action) == false)
			return;

		_notify_action_packet.Add(packet, new InnerHandler_GameMessage<T>(action));
	}
	public void UnBind(fcPacketType packet, Action action)
	{
		if (_Check(packet, action) == false)
			return;

		// Removal matches a fresh wrapper through fcSyncHandlerBase.Equals, so UnBind must use the
		// same overload and the same type argument as Bind; List.Remove drops only the first
		// match.
		_notify_action_packet.Remove(packet, new InnerHandler_NormalNotify(action));
	}
	public void UnBind<T>(fcPacketType packet, Action<T> action) where T : fcGameMessage
	{
		if (_Check(packet, action) == false)
			return;

		_notify_action_packet.Remove(packet, new InnerHandler_GameMessage<T>(action));
	}
	public	void	Bind<T>(fcE_SyncSpecific uiType, Action<T> action) where T : fcSyncSendInfoBase
	{
		if (_Check(uiType, action) == false)
			return;

		_notify_action_specific.Add(uiType, new InnerHander_SyncSendInfo<T>(action));
	}
	public void	UnBind<T>(fcE_SyncSpecific uiType, Action<T> action) where T : fcSyncSendInfoBase
	{
		if (_Check(uiType, action) == false)
			return;

		_notify_action_specific.Remove( uiType, new InnerHander_SyncSendInfo<T>(action));
	}

	public	void	Bind<T>(fcE_UI_Type uiType, Action<T> action) where T : fcSyncUIInfoBase
	{
		if (_Check(uiType, action) == false)
			return;

		_notify_action_ui_type.Add(uiType, new InnerHandler_SyncSendUIInfo<T>(action));
	}
	public void UnBind<T>(fcE_UI_Type uiType, Action<T> action) where T : fcSyncUIInfoBase
	{
		if (_Check(uiType, action) == false)
			return;

		_notify_action_ui_type.Remove(uiType, new InnerHandler_SyncSendUIInfo<T>(action));
	}
}

/*
 * Wraps a callback that takes one sync payload type, so a handler list can call it with an untyped
 * message; null messages and messages of other types are skipped.
 */
using System;

public class InnerHander_SyncSendInfo<T> : fcSyncHandlerBase where T : fcSyncSendInfoBase
{
	protected readonly Action<T> _action;
	public InnerHander_SyncSendInfo(Action<T> action)
	{
		_action = action;
	}
	
	public override Delegate Action { get { return _action; } }
	public override void Invoke(object message)
	{
		if (message != null && message is T)
		{
			_action((T)message);
		}
	}

}

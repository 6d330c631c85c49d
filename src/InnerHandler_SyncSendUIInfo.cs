/*
 * Wraps a callback that takes one UI info type, so a handler list can call it with an untyped
 * message; null messages and messages of other types are skipped.
 */
using System;

public class InnerHandler_SyncSendUIInfo<T> : fcSyncHandlerBase where T : fcSyncUIInfoBase
{
	protected readonly Action<T> _action;
	public InnerHandler_SyncSendUIInfo(Action<T> action)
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

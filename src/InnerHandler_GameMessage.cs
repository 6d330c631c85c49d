/*
 * Adapts a callback that takes one game message type to the untyped Invoke call, and ignores null
 * messages and messages of other types.
 */
using System;

public class InnerHandler_GameMessage<T> : fcSyncHandlerBase where T : fcGameMessage
{
	protected readonly Action<T> _action;
	public InnerHandler_GameMessage(Action<T> action)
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

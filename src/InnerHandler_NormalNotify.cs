/*
 * Wraps a callback with no parameters; Invoke ignores the message it is given and always runs the
 * callback.
 */
using System;

public class InnerHandler_NormalNotify : fcSyncHandlerBase
{
	protected readonly System.Action _action;
	public InnerHandler_NormalNotify(System.Action action)
	{
		_action = action;
	}
	
	public override Delegate Action { get { return _action; } }
	public override void Invoke(object message)
	{
		_action.Invoke();
	}
}

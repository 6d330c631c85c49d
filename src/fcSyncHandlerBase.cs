/*
 * Makes two handlers equal when they have the same concrete type, including the generic argument,
 * and equal delegates, so a freshly built wrapper can find and remove the stored one.
 */
using System;

public abstract class fcSyncHandlerBase
{
	public abstract Delegate Action { get; }
	public abstract void Invoke(object message);

	public override bool Equals(object obj)
	{
		if (ReferenceEquals(this, obj)) return true;
		if (obj == null || GetType() != obj.GetType()) return false;

		fcSyncHandlerBase handler = (fcSyncHandlerBase)obj;

		return Action.Equals(handler.Action);
	}

	public override int GetHashCode()
	{
		return Action.GetHashCode();
	}
}

/*
 * Maps each key to a list of handlers and sends a message to every handler under that key.
 */
using System;
using System.Collections.Generic;

public class fcSyncHandlerContainer<T> : IDisposable
{
	Dictionary<T, List<fcSyncHandlerBase>>	_container	= new Dictionary<T, List<fcSyncHandlerBase>>();
	public	Dictionary<T, List<fcSyncHandlerBase>>	p_Container	{ get { return _container; } }


	public void Add(T type, fcSyncHandlerBase handler)
	{
		List<fcSyncHandlerBase> action_set;

		// The list for a key is created the first time that key is used; handlers keep the order
		// they were added in.
		if (_container.TryGetValue(type, out action_set) == false)
		{
			action_set	= new List<fcSyncHandlerBase>();
			_container.Add(type, action_set);
		}
		action_set.Add(handler);
	}
	public void Remove(T type, fcSyncHandlerBase handler)
	{
		List<fcSyncHandlerBase> action_set;

		if (_container.TryGetValue(type, out action_set) == true)
		{
			// Removing the last handler leaves an empty list stored under the key.
			action_set.Remove(handler);
		}
	}
	
	public void SendInvoke(T type, object message )
	{
		List<fcSyncHandlerBase>	action_set;
		if (_container.TryGetValue(type, out action_set) == true)
		{
			// Iterates over a copy, so handlers that bind or unbind while the message is sent do
			// not change the list being walked; a handler added during the send is first called on
			// the next message.
			new List<fcSyncHandlerBase>(action_set).ForEach(x => x.Invoke(message));
		}
	}

	public void Dispose()
	{
		_container.Clear();
	}
}

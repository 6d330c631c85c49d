/*
 * Bookkeeping for a messenger whose eventTable maps each event name to one combined delegate. The
 * checks used when adding, removing and broadcasting keep a single delegate type per event. They
 * throw ListenerException on a type mismatch, or when removing from an unknown or empty event.
 * OnListenerRemoved drops an event's entry once its delegate is null. Broadcasting with
 * REQUIRE_LISTENER throws BroadcastException for an event with no entry.
 */
using System;
using System.Collections.Generic;

public static class MessengerInternal
{
	public static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
	/// <summary>
	/// OnBroadcasting throws only for REQUIRE_LISTENER, so broadcasts in this mode never throw
	/// there.
	/// </summary>
	public static readonly MessengerMode DEFAULT_MODE = MessengerMode.DONT_REQUIRE_LISTENER;

	public static void OnListenerAdding(string eventType, Delegate listenerBeingAdded)
	{
		if (!eventTable.ContainsKey(eventType))
		{
			// A new event gets a null entry, so the first listener of any type passes the check
			// below.
			eventTable.Add(eventType, null);
		}

		Delegate d = eventTable[eventType];
		// For example, an event holding Action<int> rejects an Action<string>.
		if (d != null && d.GetType() != listenerBeingAdded.GetType())
		{
			throw new ListenerException(string.Format("Attempting to add listener with inconsistent signature for event type {0}. Current listeners have type {1} and listener being added has type {2}", eventType, d.GetType().Name, listenerBeingAdded.GetType().Name));
		}
	}

	public static void OnListenerRemoving(string eventType, Delegate listenerBeingRemoved)
	{
		Delegate d;
		if (!eventTable.TryGetValue(eventType, out d))
		{
			throw new ListenerException(string.Format("Attempting to remove listener for type {0} but Messenger doesn't know about this event type.", eventType));
		}

		if (d == null)
		{
			throw new ListenerException(string.Format("Attempting to remove listener with for event type {0} but current listener is null.", eventType));
		}

		if (d.GetType() != listenerBeingRemoved.GetType())
		{
			throw new ListenerException(string.Format("Attempting to remove listener with inconsistent signature for event type {0}. Current listeners have type {1} and listener being removed has type {2}", eventType, d.GetType().Name, listenerBeingRemoved.GetType().Name));
		}
	}

	public static void OnListenerRemoved(string eventType)
	{
		Delegate d;
		// The entry is removed only once its delegate is null, that is, after the last listener is
		// gone.
		if (eventTable.TryGetValue(eventType, out d) && d == null)
		{
			eventTable.Remove(eventType);
		}
	}

	public static void OnBroadcasting(string eventType, MessengerMode mode)
	{
		if (mode == MessengerMode.REQUIRE_LISTENER && !eventTable.ContainsKey(eventType))
		{
			throw new BroadcastException(string.Format("Broadcasting message {0} but no listener found.", eventType));
		}
	}

	public static BroadcastException CreateBroadcastSignatureException(string eventType)
	{
		return new BroadcastException(string.Format("Broadcasting message {0} but listeners have a different signature than the broadcaster.", eventType));
	}

	public class BroadcastException : Exception
	{
		public BroadcastException(string msg) : base(msg)
		{
		}
	}

	public class ListenerException : Exception
	{
		public ListenerException(string msg) : base(msg)
		{
		}
	}
}

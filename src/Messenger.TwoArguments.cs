/*
 * Two-argument variant of the event messenger: Callback<T, U> handlers are combined per event name
 * into one multicast delegate, stored in a dictionary shared with the other Messenger classes, and
 * Broadcast invokes that delegate with both arguments.
 */
using System ;
using System.Collections.Generic ;


public static class Messenger<T, U>
{
	public static void AddListener( string eventType, Callback<T, U> handler )
	{
		MessengerInternal.OnListenerAdding( eventType, handler ) ;

		eventTable[ eventType ] = (Callback<T, U>)eventTable[ eventType ] + handler ;
	}

	public static void RemoveListener( string eventType, Callback<T, U> handler )
	{
		MessengerInternal.OnListenerRemoving( eventType, handler ) ;

		eventTable[ eventType ] = (Callback<T, U>)eventTable[ eventType ] - handler ;

		MessengerInternal.OnListenerRemoved( eventType ) ;
	}

	public static void RemoveListenerAll()
	{
		eventTable.Clear() ;
	}

	public static void Broadcast( string eventType, T arg1, U arg2 )
	{
		Broadcast( eventType, arg1, arg2, MessengerInternal.DEFAULT_MODE ) ;
	}

	public static void Broadcast( string eventType, T arg1, U arg2, MessengerMode mode )
	{
		MessengerInternal.OnBroadcasting( eventType, mode ) ;

		Delegate callback ;

		if( eventTable.TryGetValue( eventType, out callback ) )
		{
			Callback<T, U> callBackCasted = callback as Callback<T, U> ;

			if( callBackCasted != null )
			{
				callBackCasted( arg1, arg2) ;
			}
			else
			{
				throw MessengerInternal.CreateBroadcastSignatureException( eventType ) ;
			}
		}
	}

	/// <summary>
	/// Holds the same Dictionary object as MessengerInternal.eventTable, so RemoveListenerAll here
	/// also clears listeners of every other arity.
	/// </summary>
	private static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable ;
}

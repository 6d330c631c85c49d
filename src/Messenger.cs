// -----------------------------------------------
//  QuickEvent Messenger
//
//  Allows for object to object communication without having to have a reference between the two 
//  objects.
// -----------------------------------------------

using System ;
using System.Collections.Generic ;


/// <summary>
/// Collection - no parameters
///     OnEvent()
/// </summary>
public static class Messenger
{
	/// <summary>
	/// Adding with + onto a null entry yields just the handler. The indexer read throws
	/// KeyNotFoundException if eventType has no entry at that point, and the cast throws
	/// InvalidCastException if the entry holds a delegate of another Callback type.
	/// </summary>
	public static void AddListener( string eventType, Callback handler )
	{
		MessengerInternal.OnListenerAdding( eventType, handler ) ;

		eventTable[ eventType ] = (Callback)eventTable[ eventType ] + handler ;
	}

	public static void RemoveListener( string eventType, Callback handler )
	{
		MessengerInternal.OnListenerRemoving( eventType, handler ) ;
		// Subtraction removes the last matching occurrence of handler; when none remains, the
		// stored value becomes null and the key itself stays in the table here.
		eventTable[ eventType ] = (Callback)eventTable[ eventType ] - handler ;
		MessengerInternal.OnListenerRemoved( eventType ) ;
	}

	public static void RemoveListenerAll()
	{
		eventTable.Clear() ;
	}

	public static void Broadcast( string eventType )
	{
		Broadcast( eventType, MessengerInternal.DEFAULT_MODE ) ;
	}

	/// <summary>
	/// mode goes only to OnBroadcasting, and the invocation below is the same for every mode; an
	/// event name with no entry is passed over without error.
	/// </summary>
	public static void Broadcast( string eventType, MessengerMode mode )
	{
		MessengerInternal.OnBroadcasting( eventType, mode ) ;
  
		Delegate callback ;
		if( eventTable.TryGetValue( eventType, out callback ) )
		{
			// as yields null both for a delegate of another signature and for a stored null, so
			// either case reaches the signature exception.
			Callback callBackCasted = callback as Callback ;
			if( callBackCasted != null )
			{
				// Handlers run in the order they were added; an exception from one stops the rest.
				callBackCasted() ;
			}
			else
			{
				throw MessengerInternal.CreateBroadcastSignatureException( eventType ) ;
			}
		}
	}

	/// <summary>
	/// Same dictionary object as in the generic Messenger classes, so every arity draws on one set
	/// of event names.
	/// </summary>
	private static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable ;
}

/// <summary>
/// One parameters
///     OnEvent( T )
/// </summary>
/// <typeparam name="T"></typeparam>
public static class Messenger<T>
{
	public static void AddListener( string eventType, Callback<T> handler )
	{
		MessengerInternal.OnListenerAdding( eventType, handler ) ;

		eventTable[ eventType ] = (Callback<T>)eventTable[ eventType ] + handler ;
	}

	public static void RemoveListener( string eventType, Callback<T> handler )
	{
		MessengerInternal.OnListenerRemoving( eventType, handler ) ;

		eventTable[ eventType ] = (Callback<T>)eventTable[ eventType ] - handler ;

		MessengerInternal.OnListenerRemoved( eventType ) ;
	}

	public static void RemoveListenerAll()
	{
		eventTable.Clear() ;
	}

	public static void Broadcast( string eventType, T arg1 )
	{
		Broadcast( eventType, arg1, MessengerInternal.DEFAULT_MODE ) ;
	}

	public static void Broadcast( string eventType, T arg1, MessengerMode mode )
	{
		MessengerInternal.OnBroadcasting( eventType, mode ) ;

		Delegate callback ;
		if( eventTable.TryGetValue( eventType, out callback ) )
		{
			Callback<T> callBackCasted = callback as Callback<T> ;
			if( callBackCasted != null )
			{
				callBackCasted( arg1 ) ;
			}
			else
			{
				throw MessengerInternal.CreateBroadcastSignatureException( eventType ) ;
			}
		}
	}

	private static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable ;
}

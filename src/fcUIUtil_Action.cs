/*
 * Declares int and object UnityEvent types, plus a component whose ChangePart invokes its int
 * event and passes the part number to every listener added through EventListener.
 */
using UnityEngine;

using UnityEngine.Events;


public class fcUI_EventChangeUIPart : UnityEvent< int >{};
public class fcUI_EventMessage : UnityEvent< object >{};


public class fcUI_Action_EventChangeUIPart : MonoBehaviour {

	fcUI_EventChangeUIPart _eventListener = new fcUI_EventChangeUIPart();

	public fcUI_EventChangeUIPart EventListener
	{
		get { return _eventListener; }
	}

	public void ChangePart( int part )
	{
		_eventListener.Invoke( part  );
	}
}

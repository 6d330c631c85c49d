/*
 * Input field that, on deselection and before the base handling runs, copies the touch keyboard's
 * done and active flags; with no keyboard, both flags keep their previous values.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;


public class fcUIInputField : InputField {
	
	bool	_isInputDone = false;
	bool	_isActive = false;

	public bool	isInputDone
	{
		get { return _isInputDone; }
	}
	public bool isActive
	{
		get { return _isActive; }
	}

    

	public override void OnDeselect(BaseEventData eventData)
	{ 
        
		if(m_Keyboard != null)
		{
            
			_isInputDone = m_Keyboard.done;
			_isActive = m_Keyboard.active;
		}
		base.OnDeselect(eventData);
        
	}
}

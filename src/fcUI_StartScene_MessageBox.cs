/*
 * Start-scene message box built directly on MonoBehaviour. It shows text with a button layout
 * chosen by fcE_MESSAGEBOX_TYPE and reports the result through Messenger, keyed by the callback's
 * ToString. It can close itself on a timer and animates trailing dots for WAIT. Clicks, including
 * the timed close, are ignored until _inputDelay seconds of Time.deltaTime have built up.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_StartScene_MessageBox : MonoBehaviour
{
	[SerializeField]
	private Text		_txtMessage;
		
	[SerializeField]
	private fcUIButton	_button_ok;		
	[SerializeField]
	private fcUIButton	_button_cancel;

	[SerializeField]
	private fcUIButton	_button_yes;
	[SerializeField]
	private fcUIButton	_button_no;

	/// <summary>
	/// When set, the text rect grows to fit the message height and never shrinks.
	/// </summary>
	[SerializeField]
	private bool _flaxibleTextSize;

	public float	_inputDelay			= 0.5f;
	private float	_inputDelayElapsedTime;

	/// <summary>
	/// Seconds until the box closes itself; zero or a negative value turns the timer off.
	/// </summary>
	private float	_closeTime;
	private float	_closeElapsedTime;

	fcE_MESSAGEBOX_TYPE	_messageBoxType		= fcE_MESSAGEBOX_TYPE.OK;

	Callback<fcE_MESSAGEBOX_CONFIRM_TYPE>	_handler;

	string	_message			= string.Empty;



	private bool _isInitializeButtonText;
	
	public bool	IsEnableInput		{ get { return ( _inputDelayElapsedTime >= _inputDelay ); } }

	void Awake()
	{
		// Yes shares the OK handler and No shares the Cancel handler, so each pair reports the
		// same result.
		_button_ok.onClick.AddListener( ClickAction_OK );
		_button_cancel.onClick.AddListener( ClickAction_Cancel );
		_button_yes.onClick.AddListener( ClickAction_OK );
		_button_no.onClick.AddListener( ClickAction_Cancel );
	}

	void OnDestroy()
	{
		// Removes any pending listener, so a destroyed box leaves no callback registered.
		if ( _handler != null )
		{
			Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.RemoveListener( _handler.ToString(), _handler );
		}
	}

	private	string	_waitTempMessage	= ".";

	void	Update()
	{
		// The elapsed time is capped at the delay, as in the confirm box; input is enabled once it
		// reaches _inputDelay.
		_inputDelayElapsedTime	= Mathf.Min( _inputDelay, _inputDelayElapsedTime + Time.deltaTime );

		//times up!
		if (_closeTime > 0.0f)
		{
			// For example, closeTime 3 at 60 fps closes after about 180 frames. If the input delay
			// has not passed yet, Close returns early, and because the elapsed time keeps growing
			// it is tried again each frame until it succeeds.
			_closeElapsedTime += Time.deltaTime;
			if (_closeTime <= _closeElapsedTime)
			{
				ClickAction_Close();
				return;
			}
		}


		if (_messageBoxType == fcE_MESSAGEBOX_TYPE.WAIT)
		{
			_waitTempMessage = ".";
			// Gives 0 to 4 extra dots, so 1 to 5 dots cycle with the clock second; at second 37 it
			// is 37 % 5 = 2, giving "...".
			int count = System.DateTime.Now.Second % 5;
			for (int i = 0; i < count;i ++)
			{
				_waitTempMessage += ".";
			}

			SetText(_message + _waitTempMessage);
		}
	}

	/// <summary>
	/// The default closeTime of -0.0f equals zero, so there is no timer. Showing again replaces the
	/// callback, and the earlier one is never called.
	/// </summary>
	public	void	ShowMessageBox( string message, fcE_MESSAGEBOX_TYPE messageType, Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> callBack = null, float closeTime = -0.0f)
	{
		_message							    = message;
		_messageBoxType					= messageType;
		if ( _handler != null )
		{
			Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.RemoveListener( _handler.ToString(), _handler );
		}
		_handler							    = callBack;
		_closeTime							= closeTime;
		// Resetting the elapsed time makes a new timer start from zero.
		_closeElapsedTime				= 0.0f;

		if ( _handler != null )
		{
			Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.AddListener( _handler.ToString(), _handler );
		}

		SetText(_message);

		_InitializedButtonText();

		_UpdateButton();

		gameObject.SetActive(true);

		// Moving the box to the last sibling draws it above the other UI under the same parent.
		transform.SetAsLastSibling();
	}

	private void SetText(string message)
	{
		_txtMessage.text = message;

		if (_flaxibleTextSize)
        {			
			RectTransform top = _txtMessage.GetComponent<RectTransform>();
			if (top == null)
            {
				return;
            }

			// The rect only grows; with a height of 100 and a preferred height of 140 it becomes
			// 140, and a shorter message later stays at 140.
			if (_txtMessage.preferredHeight > top.sizeDelta.y)
			{
				Vector2 delta = top.sizeDelta;
				delta.y = _txtMessage.preferredHeight;
				top.sizeDelta = delta;
			}
		}
	}

	/// <summary>
	/// Hides all four buttons, then shows the set for the type: OK gives OK, OKCANCEL gives Yes and
	/// No, CANCEL gives Cancel.
	/// </summary>
	private void _UpdateButton()
	{
		fcUIUtil.SetActive(_button_ok.gameObject, false);
		fcUIUtil.SetActive(_button_cancel.gameObject, false);
		fcUIUtil.SetActive(_button_yes.gameObject, false);
		fcUIUtil.SetActive(_button_no.gameObject, false);

		// NONE, WAIT and any other type not listed leave every button hidden.
		switch ( _messageBoxType )
		{
			case fcE_MESSAGEBOX_TYPE.NONE:
			break;
			case fcE_MESSAGEBOX_TYPE.OK:
				fcUIUtil.SetActive( _button_ok.gameObject, true);
				break;
			case fcE_MESSAGEBOX_TYPE.OKCANCEL:
			{
				fcUIUtil.SetActive(_button_yes.gameObject, true);
				fcUIUtil.SetActive(_button_no.gameObject, true);
			}
			break;

			case fcE_MESSAGEBOX_TYPE.CANCEL:
				fcUIUtil.SetActive(_button_cancel.gameObject, true);
				break;
		}
	}

	public void ClickAction_Cancel()
	{
		if ( IsEnableInput == false )
		{
			return;
		}

		if ( _handler != null )
		{
			Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.Broadcast( _handler.ToString(), fcE_MESSAGEBOX_CONFIRM_TYPE.CANCEL );
			Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.RemoveListener(_handler.ToString(), _handler);
			_handler = null;
		}

		gameObject.SetActive( false );
	}

	public void ClickAction_OK()
	{
		if ( IsEnableInput == false )
		{
			return;
		}

		if ( _handler != null )
		{
			Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.Broadcast( _handler.ToString(), fcE_MESSAGEBOX_CONFIRM_TYPE.OK );
			Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.RemoveListener(_handler.ToString(), _handler);
			_handler = null;
		}

		gameObject.SetActive( false );
	}

	/// <summary>
	/// Used by the timer and by outside callers; the result depends on the box type.
	/// </summary>
	public void ClickAction_Close()
	{
		if ( IsEnableInput == false )
		{
			return;
		}

		if ( _handler != null )
		{
			fcE_MESSAGEBOX_CONFIRM_TYPE type = fcE_MESSAGEBOX_CONFIRM_TYPE.OK;

			// CANCEL and OKCANCEL boxes report CANCEL; every other type reports OK, so a timed OK
			// box that closes reports OK.
			if ( _messageBoxType == fcE_MESSAGEBOX_TYPE.CANCEL || _messageBoxType == fcE_MESSAGEBOX_TYPE.OKCANCEL )
			{
				type	= fcE_MESSAGEBOX_CONFIRM_TYPE.CANCEL;
			}

			Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.Broadcast( _handler.ToString(), type );
			Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.RemoveListener(_handler.ToString(), _handler);
			_handler = null;
		}

		gameObject.SetActive( false );
	}


	/// <summary>
	/// Button labels are localized once, on the first show.
	/// </summary>
	void _InitializedButtonText()
	{
		if ( _isInitializeButtonText )
		{
			return;
		}

		fcUIUtil.SetGameTextToChild( _button_ok.gameObject, "Text", "GT_OK" );
		fcUIUtil.SetGameTextToChild(_button_yes.gameObject, "Text", "GT_Yes");
		fcUIUtil.SetGameTextToChild(_button_no.gameObject, "Text", "GT_No");
		fcUIUtil.SetGameTextToChild(_button_cancel.gameObject, "Text", "GT_Cancel");

		_isInitializeButtonText = true;
	}
}

/*
 * Confirmation popup: OK acts only after the user types the exact confirm string. The result
 * reaches the caller through Messenger, keyed by the callback's ToString. No button acts until the
 * input delay has built up in Update.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_MessageBox_Confirm : fcUI_PopupBase {
	[SerializeField]
	private Text _txtMessage;

	[SerializeField]
	private fcUIInputField _input_confirm;

	[SerializeField]
	private fcUIButton _button_ok;
	
	[SerializeField]
	private Text _txt_confirm;

	/// <summary>
	/// The input delay is measured in seconds of p_delta_time.
	/// </summary>
	public float	_inputDelay			= 0.5f;
	private float	_inputDelayElapsedTime;

	private bool _isInitializeText;

	Callback<fcE_MESSAGEBOX_CONFIRM_TYPE>	_handler;
	string	_message			= string.Empty;
	string _confirm = string.Empty;
	/// <summary>
	/// With the default delay of 0.5 and frames of 0.016 seconds, input is enabled after 32 frames.
	/// </summary>
	public bool	IsEnableInput		{ get { return ( _inputDelayElapsedTime >= _inputDelay ); } }

	public override fcE_UI_Type		p_ui_type		{ get { return fcE_UI_Type.Popup_Common_MessageBoxConfirm; } }

	protected override void OnAwake() {
		_button_ok.onClick.AddListener( ClickAction_OK );
	}

	void Update() {
		float delta_time = fcGlobalObject.p_GlobalObject.p_delta_time;
		// The elapsed time is capped at the delay; for example, 0.49 plus 0.02 gives 0.5.
		_inputDelayElapsedTime	= Mathf.Min( _inputDelay, _inputDelayElapsedTime + delta_time );
	}

	public	void	ShowMessageBox( string message, string confirm, Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> callBack = null ) {
		_message = message;		
		_confirm = confirm;
		
		// Removes the earlier callback's listener before replacing it, so an earlier caller does
		// not get this box's result.
		if ( _handler != null ) {
			Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.RemoveListener( _handler.ToString(), _handler );
		}

		_handler	= callBack;

		if ( _handler != null ) {
			// The key is the delegate's ToString, which gives its type name, the same for every
			// callback of this type.
			Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.AddListener( _handler.ToString(), _handler );
		}

		_txtMessage.text = _message;

		// Button text is built once; the hint text is rebuilt for each confirm string.
		_InitializedText();

		_OpenUI();
	}

	public void ClickAction_Cancel() {
		if ( IsEnableInput == false ) {
			return;
		}

		if ( _handler != null ) {
			Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.Broadcast( _handler.ToString(), fcE_MESSAGEBOX_CONFIRM_TYPE.CANCEL );
			Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.RemoveListener(_handler.ToString(), _handler);
			_handler = null;
		}
		gameObject.SetActive( false );
	}

	public void ClickAction_OK() {
		if ( IsEnableInput == false ) {
			return;
		}

		// The comparison is exact and case-sensitive; with confirm "DELETE", typing "delete"
		// leaves the box open and sends nothing.
		if (_input_confirm.text != _confirm)
        {
			return;
        }
		// The input is cleared only after a correct entry.
		_input_confirm.text = string.Empty;

		// Broadcasting and then removing the listener and clearing _handler makes each callback
		// fire at most once for each showing.
		if ( _handler != null ) {
			Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.Broadcast( _handler.ToString(), fcE_MESSAGEBOX_CONFIRM_TYPE.OK );
			Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.RemoveListener(_handler.ToString(), _handler);
			_handler = null;
		}
		gameObject.SetActive( false );
	}

	/// <summary>
	/// Closing reports CANCEL, the same as Cancel.
	/// </summary>
	public void ClickAction_Close() {
		if ( IsEnableInput == false ) {
			return;
		}

		if ( _handler != null ) {
			Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.Broadcast( _handler.ToString(), fcE_MESSAGEBOX_CONFIRM_TYPE.CANCEL );
			Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.RemoveListener(_handler.ToString(), _handler);
			_handler = null;
		}
		gameObject.SetActive( false );
	}


	void _InitializedText() {
		// Replaces the {confirm} placeholder in the localized hint with the current confirm
		// string.
		_txt_confirm.text = fcSingleton<fcGameText>.Instance.GetText("GT_Confirm_Info", true).Replace("{confirm}", _confirm);
		if ( _isInitializeText ) {
			return;
		}

		fcUIUtil.SetGameTextToChild( _button_ok.gameObject, "Text", "GT_OK" );
		_isInitializeText = true;
	}
}

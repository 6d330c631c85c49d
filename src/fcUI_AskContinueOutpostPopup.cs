/*
 * Asks whether to continue, start over or cancel, and passes the choice to a callback supplied by
 * the caller. _OpenUI takes an Info holding the description and the callback, and subscribes the
 * callback on Messenger with the callback's ToString() as the event name, dropping any earlier one
 * first. A button press broadcasts its MessageType on that event and closes the popup.
 * _CloseWindow unsubscribes and clears the handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_AskContinueOutpostPopup : fcUI_PopupBase
{
	public enum MessageType
	{
		Continue,	//이어하기
		Beginning,	//처음부터
		Cancel,		//취소
	}

	/// <summary>
	/// Open parameter: the description text and the callback that receives the chosen MessageType.
	/// </summary>
	public class Info
	{
		public string _txtDesc = string.Empty;
		public Callback<MessageType> _call_back = null;
	}

	#region Unity 오브젝트 정의
	[SerializeField] Text		_txtDesc				= null;
	[SerializeField] fcUIButton	_btnContinueStart		= null;
	[SerializeField] fcUIButton	_btnBeginningStart		= null;
	[SerializeField] fcUIButton	_btnCancel				= null;
	#endregion

	Callback<MessageType> _handler = null;

	#region Abstract, Virtual, Override
	public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_AskContinueOutpost; } }

	protected override void OnAwake()
	{
		if( _btnBeginningStart != null )
		{
			fcUIUtil.SetGameTextToChild( _btnBeginningStart.gameObject, "Text", "UI_AskContinueOutpost_BeginningStart" );
			_btnBeginningStart.onClick.AddListener( () => _OnHandle_Event( MessageType.Beginning ) );
		}

		if( _btnContinueStart != null )
		{
			fcUIUtil.SetGameTextToChild( _btnContinueStart.gameObject, "Text", "UI_AskContinueOutpost_ContinueStart" );
			_btnContinueStart.onClick.AddListener( () => _OnHandle_Event( MessageType.Continue ) );
		}

		if( _btnCancel != null )
		{
			fcUIUtil.SetGameTextToChild( _btnCancel.gameObject, "Text", "UI_SYSTEM_Cancel" );
			_btnCancel.onClick.AddListener( () => _OnHandle_Event( MessageType.Cancel ) );
		}
	}

	protected override void _OpenUI( object param = null )
	{
		base._OpenUI( param );

		Info info = param as Info;

		// The previous handler is unsubscribed, so only one callback is registered at a time.
		if( _handler != null )
			Messenger<MessageType>.RemoveListener( _handler.ToString(), _handler );

		_handler = info._call_back;

		if( _handler != null )
			Messenger<MessageType>.AddListener( _handler.ToString(), _handler );

		if( _txtDesc != null )
		{
			_txtDesc.text = info._txtDesc;
		}
	}

	void _OnHandle_Event(MessageType type)
	{
		if( _handler != null )
		{
			// The broadcast must come before _CloseWindow, because that method clears _handler.
			Messenger<MessageType>.Broadcast( _handler.ToString(), type );
		}

		_CloseWindow();
	}

	protected override void _CloseWindow()
	{
		// Unsubscribing on close keeps the callback from receiving later broadcasts on the same
		// event name.
		if( _handler != null )
			Messenger<MessageType>.RemoveListener( _handler.ToString(), _handler );

		_handler = null;

		base._CloseWindow();
	}
	#endregion
}

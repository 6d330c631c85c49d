/*
 * Shared message box popup. _OpenUI reads an Info: it copies the message and type, swaps the
 * Messenger registration to the new callback, resets the auto-close timer, then sets the button
 * labels and shows the buttons for the type. Each frame, Update advances the input delay,
 * auto-closes once the close time passes and animates the dots of a WAIT box. Every click handler
 * does nothing until the input delay has elapsed. Otherwise it hides the box and, if a callback is
 * set, answers it once through _Answer. OnDestroy removes a callback that was never answered.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class fcUI_MessageBox : fcUI_PopupBase
{
    /// <summary>
    /// Parameter object for _OpenUI; a _close_time of 0 or less means the box never closes by
    /// itself.
    /// </summary>
    public class Info
    {
        public string _message = string.Empty;
        public fcE_MESSAGEBOX_TYPE _message_type = fcE_MESSAGEBOX_TYPE.OK;
        public Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> _call_back = null;
        public float _close_time = 0f;
    }

    protected fcE_MESSAGEBOX_TYPE _messageBoxType = fcE_MESSAGEBOX_TYPE.OK;
    protected string _message = string.Empty;
    protected Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> _handler = null;
    protected float _closeTime = 0f;
    protected float _closeElapsedTime = 0f;

    protected Text _txtMessage = null;

    /// <summary>
    /// Seconds after which clicks and the auto-close are accepted.
    /// </summary>
    public float _inputDelay = 0.5f;   // 입력 막는 시간. 
    private float _inputDelayElapsedTime = 0f;

    private string _waitTempMessage = ".";

    private fcUIButton _button_ok = null;
    private fcUIButton _button_cancel = null;

    private fcUIButton _button_yes = null;
    private fcUIButton _button_no = null;


    private Text _text_ok = null;
    private Text _text_cancel = null;
    private Text _text_yes = null;
    private Text _text_no = null;
    
    public override fcE_UI_Type p_ui_type
    {
        get
        {
            return fcE_UI_Type.Popup_Common_MessageBox;
        }
    }
    public fcE_MESSAGEBOX_TYPE p_messageBoxType
    {
        get
        {
            return _messageBoxType;
        }
    }
    public bool IsEnableInput
    {
        get
        {
            // The elapsed time is capped at _inputDelay in Update, so this stays true once
            // reached.
            return _inputDelayElapsedTime >= this._inputDelay;
        }
    }


    protected override void OnAwake()
    {
        // The message text and the four buttons are found by child name. Each button's label is
        // its own child named Text.
        fcUIUtil.FindComponent<Text>(this.gameObject, "Text", ref this._txtMessage);
        fcUIUtil.FindComponent<fcUIButton>(this.gameObject, "Btn_OK", ref this._button_ok);
        fcUIUtil.FindComponent<fcUIButton>(this.gameObject, "Btn_Yes", ref this._button_yes);
        fcUIUtil.FindComponent<fcUIButton>(this.gameObject, "Btn_No", ref this._button_no);
        fcUIUtil.FindComponent<fcUIButton>(this.gameObject, "Btn_Cancel", ref this._button_cancel);

        fcUIUtil.FindComponent<Text>(_button_ok.gameObject, "Text", ref this._text_ok);
        fcUIUtil.FindComponent<Text>(_button_yes.gameObject, "Text", ref this._text_yes);
        fcUIUtil.FindComponent<Text>(_button_no.gameObject, "Text", ref this._text_no);
        fcUIUtil.FindComponent<Text>(_button_cancel.gameObject, "Text", ref this._text_cancel);

        this._button_ok.onClick.AddListener(ClickAction_OK);
        this._button_cancel.onClick.AddListener(ClickAction_Cancel);
        // Yes and No reuse the OK and Cancel actions, so an OKCANCEL box answers OK or CANCEL.
        this._button_yes.onClick.AddListener(ClickAction_OK);
        this._button_no.onClick.AddListener(ClickAction_Cancel);
    }

    protected override void _OnDestroy()
    {
        if (this._handler != null)
        {
            Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.RemoveListener(this._handler.ToString(), this._handler);
        }
    }

    protected virtual void Update()
    {
        float deltaTime = fcGlobalObject.p_GlobalObject.p_delta_time;
        // Capped at the delay: with a 0.5 delay and frames of 0.3 s, the value goes 0.3 then 0.5
        // and stays there.
        this._inputDelayElapsedTime = Mathf.Min(this._inputDelay, this._inputDelayElapsedTime + deltaTime);

        if (this._closeTime > 0.0f)
        {
            this._closeElapsedTime += deltaTime;
            if (this._closeTime <= this._closeElapsedTime)
            {
                // If input is still blocked, this returns without closing. Since the elapsed time
                // keeps growing, it is tried again on the next frame.
                ClickAction_Close();
                return;
            }
        }

        //Wait 액션표시.
        if (fcE_MESSAGEBOX_TYPE.WAIT == this._messageBoxType)
        {
            this._waitTempMessage = ".";
            // The second of the clock mod 5 adds 0 to 4 dots to the first one. At second 37 that
            // adds 2, giving "...".
            var typeInt = (DateTime.Now.Second % 5);
            for (var i = 0; i < typeInt; i++)
            {
                this._waitTempMessage += ".";
            }
            this._txtMessage.text = this._message + this._waitTempMessage;
        }
    }

    protected override void _OpenUI( object param = null )
    {
        base._OpenUI( param );

        fcUI_MessageBox.Info info = param as fcUI_MessageBox.Info;
        this._message = info._message;
        this._messageBoxType = info._message_type;

        // The previous callback is removed before the new one is added, so reopening the box
        // leaves no earlier listener registered.
        if( this._handler != null )
        {
            Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.RemoveListener( this._handler.ToString(), this._handler );
        }
        this._handler = info._call_back;
        if( this._handler != null )
        {
            Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.AddListener( this._handler.ToString(), this._handler );
        }

        this._closeTime = info._close_time;
        this._closeElapsedTime = 0f;

        if( this._txtMessage )
        {
            this._txtMessage.text = this._message;
        }

        this._InitializedButtonText();
        this._UpdateButton();
    }

    private void _UpdateButton()
    {
        // All four buttons are hidden first. NONE, and any type without a case such as WAIT, then
        // shows no button.
        fcUIUtil.SetActive(_button_ok, false);
        fcUIUtil.SetActive(_button_cancel, false);
        fcUIUtil.SetActive(_button_yes, false);
        fcUIUtil.SetActive(_button_no, false);

        switch( this._messageBoxType )
        {
            case fcE_MESSAGEBOX_TYPE.NONE:
                break;

            case fcE_MESSAGEBOX_TYPE.OK:
                fcUIUtil.SetActive(this._button_ok, true);
                break;

            case fcE_MESSAGEBOX_TYPE.OKCANCEL:
                fcUIUtil.SetActive(this._button_yes, true);
                fcUIUtil.SetActive(this._button_no, true);
                break;

            case fcE_MESSAGEBOX_TYPE.CANCEL:
                fcUIUtil.SetActive(this._button_cancel, true);
                break;
        }
    }

    public void ClickAction_Cancel()
    {
		if (!IsEnableInput) return;
        // The box is hidden before the callback runs, so a callback that opens it again is not
        // hidden afterwards.
        gameObject.SetActive(false);

        if (this._handler != null)
        {
            _Answer(fcE_MESSAGEBOX_CONFIRM_TYPE.CANCEL);
        }
    }

    public void ClickAction_OK()
    {
		if (!IsEnableInput) return;
        gameObject.SetActive(false);

        if (this._handler != null)
        {
            _Answer(fcE_MESSAGEBOX_CONFIRM_TYPE.OK);
        }
    }

    public void ClickAction_Close()
    {
		if (!IsEnableInput) return;
        if (this._handler != null)
        {
            fcE_MESSAGEBOX_CONFIRM_TYPE type = fcE_MESSAGEBOX_CONFIRM_TYPE.OK;

            // An auto-close answers CANCEL for boxes that offer a cancel choice and OK for the
            // rest.
            if ( this._messageBoxType == fcE_MESSAGEBOX_TYPE.CANCEL || this._messageBoxType == fcE_MESSAGEBOX_TYPE.OKCANCEL ) type = fcE_MESSAGEBOX_CONFIRM_TYPE.CANCEL;

            _Answer(type);
        }

        gameObject.SetActive( false );
    }

    /// <summary>
    /// Every handler is registered under the same name (its type's), so the answer goes to this
    /// opening's handler alone, which then leaves the messenger.
    /// </summary>
    private void _Answer(fcE_MESSAGEBOX_CONFIRM_TYPE type)
    {
        // The field is cleared before the callback runs, so a callback that reopens the box keeps
        // its new handler, and OnDestroy does not remove this one again.
        Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> handler = this._handler;
        this._handler = null;
        Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.RemoveListener(handler.ToString(), handler);
        handler(type);
    }

    private void _InitializedButtonText()
    {
        // Labels are reset from text keys on every open. A label missing in the prefab is skipped.
        if (this._text_ok)
        {
            fcUI_TextExtend.SetTextKey(this._text_ok, "GT_OK");
        }

        if (this._text_yes)
        {
            fcUI_TextExtend.SetTextKey(this._text_yes, "GT_Yes");
        }

        if (this._text_no)
        {
            fcUI_TextExtend.SetTextKey(this._text_no, "GT_No");
        }

        if (this._text_cancel)
        {
            fcUI_TextExtend.SetTextKey(this._text_cancel, "GT_Cancel");
        }
    }
}

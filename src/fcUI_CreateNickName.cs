/*
 * Nickname creation popup. OnAwake fills the title, placeholder, length hint and button label from
 * localized text and wires the confirm button. The input is cleared whenever the popup opens or
 * EnableShow runs. Confirming checks the name locally: empty, longer than 20 characters, or
 * rejected by fcUIUtil.CheckFontStr each shows an OK message box and stops. Otherwise the name and
 * the player's language go to the auth packet handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_CreateNickName : fcUI_PopupBase
{
    [SerializeField] fcUIButton _btnConfirm;
    [SerializeField] InputField _inputNickName;
    public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_CreateNickName; } }

    protected override void OnAwake()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "NameText", fcSingleton<fcGameText>.Instance.GetText( "UI_CREATE_NICKNAME_Title", true ) );

        if ( _inputNickName )
        {
            fcSingleton<fcUIManager>.Instance.SetUILabel( _inputNickName.gameObject, "Placeholder", fcSingleton<fcGameText>.Instance.GetText( "UI_CREATE_NICKNAME_InputTip", true ) );

            string text = fcSingleton<fcGameText>.Instance.GetText( "UI_CREATE_NICKNAME_LengthTip", true );
            // {Value} is replaced by the input field's characterLimit, so a limit of 12 puts "12"
            // in the hint; this is separate from the fixed 20-character check on confirm.
            text = text.Replace( "{Value}", _inputNickName.characterLimit.ToString() );
            
            fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "DescText", text );
        }

        if ( _btnConfirm )
        {
            fcSingleton<fcUIManager>.Instance.SetUILabel( _btnConfirm.gameObject, "Text", fcSingleton<fcGameText>.Instance.GetText( "UI_CREATE_NICKNAME_ConfirmBtn", true ) );
            // The listener is added once, in OnAwake.
            _btnConfirm.onClick.AddListener( ConfirmRequestCreateNickName );
        }
    }

    protected override void _OpenUI( object param = null )
    {
        base._OpenUI( param );

        if ( _inputNickName )
        {
            _inputNickName.text = string.Empty;
        }
    }

    void ConfirmRequestCreateNickName()
    {
        if ( _inputNickName == null ) return;

        // Length counts UTF-16 code units, so the 20 limit applies to those, not to visible
        // characters.
        if ( _inputNickName.text.Length == 0 )
        {
            fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox( fcSingleton<fcGameText>.Instance.GetText("SYSTEM_CreateNickNameError_Empty",true), fcE_MESSAGEBOX_TYPE.OK );
            return;
        }

        if ( _inputNickName.text.Length > 20 )
        {
            fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox( fcSingleton<fcGameText>.Instance.GetText("SYSTEM_CreateNickNameError_InvalidLength",true), fcE_MESSAGEBOX_TYPE.OK );
            return;
        }

        // A failed font check also clears the input, unlike the two length errors.
        if ( fcUIUtil.CheckFontStr( _inputNickName.textComponent ) == false )
        {
            fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox( fcSingleton<fcGameText>.Instance.GetText( "SYSTEM_CreateNickNameError_InvalidWord", true ), fcE_MESSAGEBOX_TYPE.OK );
            _inputNickName.text = string.Empty;
            return;
        }

        // Nothing here waits for or handles the reply to this request.
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Auth.Packet_CreateNickNameReq(_inputNickName.text, fcSingleton<fcPlayerInfo>.Instance._user_language);
    }

    public void EnableShow()
    {
        // Shows the object directly through fcUIUtil.SetActive and clears the input, as _OpenUI
        // also does.
        fcUIUtil.SetActive( gameObject, true );
        if ( _inputNickName )
            _inputNickName.text = string.Empty;
    }
}

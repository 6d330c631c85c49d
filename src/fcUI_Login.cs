/*
 * Shows a login panel with ID and password fields that are prefilled from game config keys and
 * saved back to them. The login handler stores the entered values and rejects an empty ID with a
 * message box. Otherwise it moves the login step to waiting for web auth, sends the auth request
 * with a retry callback and shows a wait box. The button stays disabled for three seconds after
 * each request, and closing the window drops the canvas group alpha to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_Login : fcUIBase
{
    private const string IP_CONFIG_NAME = "HH2_Dev_Test_IP";
    private const string ID_CONFIG_NAME = "HH2_Dev_Test_ID";
    private const string PW_CONFIG_NAME = "HH2_Dev_Test_PW";

    [SerializeField]
    private Button _btnLogin = null;
    [SerializeField]
    private InputField _inputId = null;
    [SerializeField]
    private InputField _inputPassword = null;

    private string _testId = string.Empty;
    private string _testPassword = string.Empty;

    [SerializeField]
    private CanvasGroup _canvas_group = null;

    public override fcE_UI_Type p_ui_type
    {
        get
        {
            return fcE_UI_Type.Panel_Login_UI;
        }
    }

    private void Start()
    {
        fcGameConfig.Get(ID_CONFIG_NAME, ref _testId);
        _inputId.text = _testId;

        fcGameConfig.Get(PW_CONFIG_NAME, ref _testPassword);
        _inputPassword.text = _testPassword;
        // Alpha is restored here because _CloseWindow sets it to 0.
        _canvas_group.alpha = 1;
    }

    public void RequestLoginButton()
    {
        // Values are saved before the empty-ID check, so even a rejected attempt overwrites the
        // stored ID and password.
        _testId = _inputId.text;
        fcGameConfig.Set(ID_CONFIG_NAME, _testId);

        _testPassword = _inputPassword.text;
        fcGameConfig.Set(PW_CONFIG_NAME, _testPassword);

        // True only for an empty ID; an empty password is still sent.
        if (0 >= _testId.Length)
        {
            _ShowMessageBox(fcGameText.Instance.GetText("SYSTEM_LoginStepError_InputID"));
            return;
        }

        fcGameManager.loginStep = fcGameManager.LoginStep.WaitWebAuth;
        fcNetManager.Instance._webHandler_Auth.WebPacket_ValrelioWebAuth(_testId, _testPassword, TryAgain_RequestLogin);
        _ShowMessageBox(fcGameText.Instance.GetText("SYSTEM_LoginStep_WebAuth"), fcE_MESSAGEBOX_TYPE.WAIT);

        if (null != _btnLogin)
        {
            _btnLogin.enabled = false;
        }
        // EnableLoginButton runs by name after 3 seconds, whether or not the auth reply has
        // arrived.
        Invoke("EnableLoginButton", 3.0f);
    }

    /// <summary>
    /// Failure callback of the auth request. After OK it sends the ShowLoginButton sub type to
    /// Panel_Login_UI with true, which fcUI_Login_Platform._BindFunction handles by showing its
    /// buttons.
    /// </summary>
    void TryAgain_RequestLogin()
    {
        fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("SYSTEM_AuthLoginFail_TryAgain"), fcE_MESSAGEBOX_TYPE.OK, (MessageCallback) =>
        {
            if (fcE_MESSAGEBOX_CONFIRM_TYPE.OK == MessageCallback)
            {
                fcUIManager.SendUIMessage(fcE_UI_Type.Panel_Login_UI, (int)fcUI_Login_Platform.fcE_Sub_Type.ShowLoginButton, true);
            }
        });
    }

    private void EnableLoginButton()
    {
        if (null != _btnLogin)
        {
            _btnLogin.enabled = true;
        }
    }

    private void _ShowMessageBox(string message, fcE_MESSAGEBOX_TYPE messageType = fcE_MESSAGEBOX_TYPE.OK)
    {
        fcUIManager.Instance.ShowSystemMessageBox(message, messageType);
    }

    protected override void _CloseWindow()
    {
        base._CloseWindow();

        _canvas_group.alpha = 0;
    }
}

/*
 * Shows a short herald text that fades in, stays until _showTime seconds after ShowMessage, then
 * fades out and deactivates its GameObject. Update drives this through the CanvasGroup alpha and
 * _showElapsedTime, and hides the object at once while the chat window is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_HeraldMessage : MonoBehaviour
{
    [SerializeField]
    private float _showTime = 3f;

    [SerializeField]
    private Text _txtMessage = null;

    //Fields
    private float       _showElapsedTime;
    private CanvasGroup _canvasGroup;

    private fcUI_ChatWindow _chat_window;


    #region UI_FLOW_METHODS
    private void Awake()
    {
        _canvasGroup = gameObject.GetComponent<CanvasGroup>();
        // A CanvasGroup added here is set not to block raycasts; an existing one keeps its own
        // settings.
        if (!_canvasGroup)
        {
            _canvasGroup = gameObject.AddComponent<CanvasGroup>();
            _canvasGroup.blocksRaycasts = false;
        }

        if(_txtMessage)
        {
            _txtMessage.text = string.Empty;
        }

        _canvasGroup.alpha = 0;
    }

    private void Update()
    {
        if (_chat_window != null && _chat_window.isActive)
        {
            gameObject.SetActive(false);
            return;
        }   

        if(_txtMessage && !string.IsNullOrEmpty(_txtMessage.text))
        {
            // Alpha moves by 1 per second both ways: with _showTime 3, full opacity comes at 1s,
            // the text clears at 3s and the object deactivates near 4s.
            _canvasGroup.alpha = Mathf.Clamp(_canvasGroup.alpha + Time.deltaTime, 0 ,1);
            _showElapsedTime = Mathf.Clamp(_showElapsedTime + Time.deltaTime, 0, _showTime);
            // Clamp returns exactly _showTime once it is exceeded, so this equality test does
            // fire.
            if (_showElapsedTime == _showTime)
            {
                _txtMessage.text = string.Empty;
            }
        }
        else
        {
            _canvasGroup.alpha = Mathf.Clamp(_canvasGroup.alpha - Time.deltaTime, 0, 1);
            if(_canvasGroup.alpha == 0)
            {
                gameObject.SetActive(false);
            }    
        }
    }
    #endregion UI_FLOW_METHODS

    #region PUBLIC_MEHTODS
    public void ShowMessage(string message)
    {
        if(_chat_window == null)
        {
            _chat_window = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_ChatWindow>(fcE_UI_Type.Popup_Common_Chatting);
        }

        // Messages that arrive while chat is open are dropped, not queued.
        if (_chat_window != null && _chat_window.isActive)
        {
            return;
        }    

        if(!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }
        _txtMessage.text = message;
        // A new message restarts the timer but leaves alpha as it is, so a herald that is already
        // showing stays visible.
        _showElapsedTime = 0;
    }
    #endregion PUBLIC_MEHTODS
}

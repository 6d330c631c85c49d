/*
 * Fades the object's CanvasGroup, adding one in Awake if missing. Start sets alpha to _startAlpha.
 * After _startDelay, each Update moves alpha at _animationSpeedPerSec per second: down toward 0
 * when _isFadeIn is set, up toward 1 otherwise. With _isExitAnimation the component disables
 * itself at the end value. StartAnimation rewinds the delay and alpha but does not re-enable the
 * component.
 */
using UnityEngine;

public class fcUI_FadeAction : MonoBehaviour
{
    #region variable

    [SerializeField]
    private bool _isStopAction;

    [SerializeField]
    private float _startDelay;
    private float _startDelayElapsedTime;

    [SerializeField]
    private bool _isExitAnimation = true;

    #region Action value
    [SerializeField]
    private bool _isFadeIn = true;
    [SerializeField]
    private float _animationSpeedPerSec = 1f;
    [SerializeField]
    private float _startAlpha = 1f;
    #endregion Action value

    #region UI component
    private CanvasGroup _canvasGroup;
    #endregion UI component

    #region Properties
    public bool isExitAnimation
    {
        set
        {
            _isExitAnimation = value;
        }
    }

    public bool isFadeIn
    {
        get { return _isFadeIn; }
        set { _isFadeIn = value; }
    }

    public float startDelay
    {
        get { return _startDelay; }
        set { _startDelay = value; }
    }

    public float animationSpeedPerSec
    {
        get { return _animationSpeedPerSec; }
        set { _animationSpeedPerSec = value; }
    }

    public float startAlpha
    {
        get { return _startAlpha;  }
        set { _startAlpha = value; }
    }

    #endregion Properties
    #endregion variable

    #region system
    void Awake()
    {
        _canvasGroup = gameObject.GetComponent<CanvasGroup>();
        if(_canvasGroup == null)
        {
            _canvasGroup = gameObject.AddComponent<CanvasGroup>();
        }
    }

    // Use this for initialization
    void Start()
    {
        if (_canvasGroup == null)
        {
            enabled = false;
            return;
        }
        _canvasGroup.alpha = _startAlpha;
    }

    // Update is called once per frame
    void Update () 
	{
        if (_isStopAction)
            return;

        if(_startDelay > 0)
        {
            _startDelayElapsedTime += Time.deltaTime;
            // Elapsed time keeps growing after the delay, so the delay applies once until
            // StartAnimation resets it.
            if (_startDelay > _startDelayElapsedTime)
                return;
        }

        if (_isFadeIn)
		{
			// With speed 1 and start alpha 1 this reaches 0 after one second.
			_canvasGroup.alpha = Mathf.Max(0, _canvasGroup.alpha - _animationSpeedPerSec * Time.deltaTime);
		}
		else
		{
            _canvasGroup.alpha = Mathf.Min(1, _canvasGroup.alpha + _animationSpeedPerSec * Time.deltaTime);
		}

        if(_isExitAnimation)
        {
            // Exact comparison works because Max and Min clamp alpha to exactly 0 or 1.
            if ((_isFadeIn && _canvasGroup.alpha == 0) ||
                (!_isFadeIn && _canvasGroup.alpha == 1f))
            {
                enabled = false;
            }
        }        
	}

    public void StartAnimation()
    {
        _startDelayElapsedTime = 0f;
        _canvasGroup.alpha = _startAlpha;
    }
	#endregion system
}

/*
 * Shows one dialogue line as either a left or a right speech bubble. SetData activates the chosen
 * side, fills its name, icon and text, then stretches that side's box downward for text longer
 * than two lines. cellSize reports the height of the current side and is used to stack and scroll
 * bubbles. The fade tween's start alpha is set by ResetFadeData, and disabling the bubble resets
 * it to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_HeroStorySpeechItem : fcMono
{
    private RectTransform _rtTransform          = null;

    [SerializeField]
    private GameObject _goBoxLeft               = null;
    private RectTransform _rtBoxLeft            = null;
    [SerializeField]
    private GameObject _goBoxRight              = null;
    private RectTransform _rtBoxRight           = null;

    [SerializeField]
    private Text _txtLeftSpeech                 = null;
    [SerializeField]
    private Image _imgLeftIcon                  = null;
    [SerializeField]
    private Text _txtLeftName                   = null;

    [SerializeField]
    private Text _txtRightSpeech                = null;
    [SerializeField]
    private Image _imgRightIcon                 = null;
    [SerializeField]
    private Text _txtRightName                  = null;

    [SerializeField]
    private fcTweenCanvasGroupFade _tweenFade    = null;

    private bool _isLeftText = false;

    /// <summary>
    /// Number of text lines the box holds without stretching.
    /// </summary>
    private const int baseHeightCount = 2;
    /// <summary>
    /// Pixels added to the box for each line beyond the base count.
    /// </summary>
    private float addHeightSize = 25f;

    public RectTransform rtTransform { get { if (_rtTransform == null) { _rtTransform = GetComponent<RectTransform>(); } return _rtTransform; } }
    /// <summary>
    /// Reads the height of whichever side is showing; Awake must have cached both box transforms
    /// first.
    /// </summary>
    public float cellSize { get { return _isLeftText ? _rtBoxLeft.rect.height : _rtBoxRight.rect.height; } }
    public bool isLeftText { get { return _isLeftText; } }

    private void Awake()
    {
        _rtBoxLeft = _goBoxLeft.GetComponent<RectTransform>();
        _rtBoxRight = _goBoxRight.GetComponent<RectTransform>();
    }

    private void OnDisable()
    {
        // A bubble that is disabled and later reused starts fully transparent.
        ResetFadeData(0f);
    }

    public void SetData(fcDataInfoHeroStoryMent storyMent, bool isLeft)
    {
        _isLeftText = isLeft;

        if (_goBoxLeft)
        {
            _goBoxLeft.SetActive(isLeft);
        }
        if (_goBoxRight)
        {
            _goBoxRight.SetActive(!isLeft);
        }

        if(_isLeftText)
        {
            if (_txtLeftName)
            {
                _txtLeftName.text = storyMent._speakerNameText;
            }
            if(_imgLeftIcon)
            {
                _imgLeftIcon.sprite = fcResourceManager.Load<Sprite>(storyMent._speakerCharIcon, fcE_Preload_Type.None, true);
            }
            if (_txtLeftSpeech)
            {
                _txtLeftSpeech.text = storyMent._sequenceMentText;
            }
        }
        else
        {
            if (_txtRightName)
            {
                _txtRightName.text = storyMent._speakerNameText;
            }
            if (_imgRightIcon)
            {
                _imgRightIcon.sprite = fcResourceManager.Load<Sprite>(storyMent._speakerCharIcon, fcE_Preload_Type.None, true);
            }
            if (_txtRightSpeech)
            {
                _txtRightSpeech.text = storyMent._sequenceMentText;
            }
        }

        this.SetCellHeight(_isLeftText ? _txtLeftSpeech: _txtRightSpeech);
    }

    private void SetCellHeight(Text txtSpeech )
    {
        // The line count is estimated as the ceiling of preferred width divided by box width. For
        // example, 620 over 200 gives 4 lines, which is 2 extra lines, so offsetMin.y becomes -50.
        float lineheight = Mathf.CeilToInt(txtSpeech.preferredWidth / txtSpeech.rectTransform.rect.width);
        lineheight = Mathf.Max(lineheight - baseHeightCount, 0);

        RectTransform targetRt    = _isLeftText ? _rtBoxLeft : _rtBoxRight;

        // Lowering the bottom edge makes the box taller, which is what cellSize then reports.
        targetRt.offsetMin = new Vector2(0f, -addHeightSize * lineheight);
    }
    public void PlayFadeAnimation()
    {
        if (_tweenFade)
        {
            // Alpha is reset to the start value before playing, so the fade always begins from it.
            _tweenFade._target.alpha = _tweenFade._startValue;
            _tweenFade.PlayAnimation();
        }
    }
    public void ResetFadeData(float alpha)
    {
        if (_tweenFade)
        {
            // The start value is stored so that a later PlayFadeAnimation fades from this alpha.
            _tweenFade._startValue = alpha;
            _tweenFade._target.alpha = _tweenFade._startValue;
        }
    }


    public float GetScrollPosY()
    {
        // The result is the part of the height above the pivot plus the distance from the top. For
        // example, pivot y 0.5, a cellSize of 100 and an anchored y of -300 give 350.
        float pivotY = 1f - rtTransform.pivot.y;
        float addTotalY = cellSize * pivotY;
        float parentPosY = Mathf.Abs(rtTransform.anchoredPosition.y);
        return addTotalY + parentPosY;
    }
}

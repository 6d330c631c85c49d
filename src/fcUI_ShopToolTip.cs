/*
 * Shows a shop tooltip whose background and description box are sized to fit the description text.
 * ShowTooltip starts a coroutine that lays the text out, waits one frame and lays it out again.
 * During that frame the tooltip is hidden with a CanvasGroup alpha of 0, but only when the
 * description differs from the last one shown. The layout step caps the width near the screen
 * width and shifts the text left when the fitted box is too wide. It then applies the sizes and
 * calls SetOverScreen and ReleaseAutoClose.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class fcUI_ShopToolTip : fcUI_ToolTipBase
{
    [SerializeField]
    protected Image _imgBackground;

    [SerializeField]
    protected Text _txtDescription;

    [SerializeField]
    protected Vector2 _descriptionMargin = Vector2.zero;

    /// <summary>
    /// Measured preferred size of the description. It keeps its last value, zero at first, whenever
    /// no description Text is assigned.
    /// </summary>
    protected Vector2 _descriptionSize = Vector2.zero;

    private CanvasGroup _canvasGroup;
    /// <summary>
    /// Hash of the last description laid out. A different hash is what triggers the hidden first
    /// pass.
    /// </summary>
    private int _strHash;

    private RectTransform _textDescRect;
    private Vector3 _textDescOriginPos = Vector3.zero;

    #region Override
    /// <summary>
    /// The reported preferred size is the background's sizeDelta, which the layout step sets, or 0
    /// when no background is assigned.
    /// </summary>
    public override float preferredWidth => _imgBackground == null ? 0f : _imgBackground.rectTransform.sizeDelta.x;

    public override float preferredHeight => _imgBackground == null ? 0f : _imgBackground.rectTransform.sizeDelta.y;
    #endregion
    private void Awake()
    {
        if (_txtDescription)
        {
            _textDescRect = _txtDescription.GetComponent<RectTransform>();
            // Remembered so the layout step can put the text back after a wide layout has shifted
            // it left.
            _textDescOriginPos = _textDescRect.anchoredPosition;
        }
    }

    public override void ShowTooltip(string name, string desc)
    {
        base.ShowTooltip(name, desc);
        StartCoroutine(_delaySetInfo(name, desc));
    }

    private IEnumerator _delaySetInfo(string name, string desc)
    {
        if (_canvasGroup == null)
        {
            _canvasGroup = gameObject.AddComponent<CanvasGroup>();
        }

        // A new description is laid out while invisible, so its first-frame sizes are never shown.
        // A repeated description skips this pass and stays visible.
        if (_strHash != desc.GetHashCode())
        {
            _strHash = desc.GetHashCode();
            _canvasGroup.alpha = 0f;
            _setTextInfo(name, desc);
        }
        // Next Frame
        yield return null;
        _canvasGroup.alpha = 1f;
        _setTextInfo(name, desc);
    }
    private void _setTextInfo(string name, string desc)
    {
        if (_txtDescription)
        {
            _txtDescription.text = desc;
            // The sizes are measured before the wrap modes below are set. The first pass therefore
            // uses whatever modes the Text already had, and the pass one frame later measures
            // under Wrap/Truncate.
            _descriptionSize.x = _txtDescription.preferredWidth;
            _descriptionSize.y = _txtDescription.preferredHeight;
            _txtDescription.horizontalOverflow = HorizontalWrapMode.Wrap;
            _txtDescription.verticalOverflow = VerticalWrapMode.Truncate;
        }

        var backgroundSize = _descriptionSize + _descriptionMargin;
        var textSize = _descriptionSize + _descriptionMargin;
        // Example: Screen.width 800 and a fitted width of 790, which is greater than 770. The text
        // gets 750, the background gets 770, and the text moves 10 left of its original position.
        if (textSize.x > Screen.width - 30)
        {
            textSize.x = Screen.width - 50;
            backgroundSize.x = Screen.width - 30;
            var pos = _textDescOriginPos;
            pos.x -= 10f;
            _textDescRect.anchoredPosition = pos;
        }
        else
        {
            _textDescRect.anchoredPosition = _textDescOriginPos;
        }

        if (_imgBackground)
        {
            _imgBackground.rectTransform.sizeDelta = backgroundSize;
        }
        if (_txtDescription)
        {
            _txtDescription.rectTransform.sizeDelta = textSize;
        }
        rectTransform.sizeDelta = backgroundSize;

        SetOverScreen(); //화면넘어가면 옆으로 이동..
        ReleaseAutoClose();
    }
}

/*
 * Moves a RectTransform's anchored position so it scales with a reference size. Awake records a
 * base position for portrait and one for landscape: either the current anchored position for both,
 * or the inspector-supplied pair. Awake also adds the instance to a static list, and OnDestroy
 * removes it. Start allows updates and applies the first one. Each later UpdatePosition call picks
 * the base for the current orientation and multiplies each enabled axis by one factor: the target
 * transform's scale, this transform's scale relative to its Awake scale, or the screen width or
 * height rate.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(RectTransform))]
public class fcUI_FlexibleReposition : MonoBehaviour
{
    //static 변수
    private static List<fcUI_FlexibleReposition> _lstUpdateObject = new List<fcUI_FlexibleReposition>();

    public RectTransform _targetTransform;
    public bool _isUsingTransfomScale = false;
    public bool _isEnableInputPosition = false;

    private RectTransform _rectTransform;

    private bool _isInitializeStart = false;

    public bool _isUpdatePositionX = true;
    public bool _isUpdatePositionY = true;
    public bool _isUpdatePositionZ = true;

    private Vector3 _anchorPositionHorizontal = Vector3.zero;
    private Vector3 _anchorPositionVertical = Vector3.zero;

    private Vector3 _updatePosition = Vector3.zero;

    public Vector3 _inputHorizontalPosition = Vector3.zero;
    public Vector3 _inputVerticalPosition = Vector3.zero;

    private Vector3 _originalLocalScale = Vector3.zero;


    public static List<fcUI_FlexibleReposition> lstUpdateObject
    {
        get { return _lstUpdateObject; }
    }

    void Awake()
    {
        _rectTransform = this.gameObject.GetComponent<RectTransform>();

        // This is the reference for the transform-scale mode. For example, a scale of 2 here and 3
        // later gives a factor of 1.5.
        _originalLocalScale = _rectTransform.localScale;

        // When input positions are enabled, the inspector values replace the current anchored
        // position. Otherwise both orientations share the same base.
        if (!_isEnableInputPosition)
        {
            _anchorPositionHorizontal = _rectTransform.anchoredPosition3D;
            _anchorPositionVertical = _rectTransform.anchoredPosition3D;
        }
        else
        {
            _anchorPositionHorizontal = _inputHorizontalPosition;
            _anchorPositionVertical = _inputVerticalPosition;
        }

        // 추가해주자
        _lstUpdateObject.Add(this);
    }

    void OnDestroy()
    {
        // 지워주자
        _lstUpdateObject.Remove(this);
    }

    void Start()
    {
        _isInitializeStart = true;
        UpdatePosition();
    }

    public void UpdatePosition()
    {
        // Calls made before Start are ignored. Start sets this flag and then applies the position
        // once.
        if (!_isInitializeStart)
            return;

        if (!this.enabled)
            return;

        // The base is re-read on every call, so factors never accumulate, and a disabled axis gets
        // the unscaled base. For example, a base x of 100 with a screen width rate of 1.5 gives
        // 150.
        _updatePosition.x = fcUIUtil.IsScreenOrientationVertical() ? _anchorPositionVertical.x : _anchorPositionHorizontal.x;
        if (_isUpdatePositionX)
        {
            // 타겟 Transform 이 준비되어있다면
            if (_targetTransform != null)
            {
                // A target transform takes priority over both the transform-scale mode and the
                // screen-rate mode.
                _updatePosition.x *= _targetTransform.localScale.x;
            }
            else
            {
                if (_isUsingTransfomScale)
                {
                    _updatePosition.x *= _rectTransform.localScale.x / _originalLocalScale.x;
                }
                else
                {
                    _updatePosition.x *= fcUIUtil.GetScreenWidthRate();
                }
            }
        }

        _updatePosition.y = fcUIUtil.IsScreenOrientationVertical() ? _anchorPositionVertical.y : _anchorPositionHorizontal.y;
        if (_isUpdatePositionY)
        {
            if (_targetTransform != null)
            {
                _updatePosition.y *= _targetTransform.localScale.y;
            }
            else
            {
                if (_isUsingTransfomScale)
                {
                    _updatePosition.y *= _rectTransform.localScale.y / _originalLocalScale.y;
                }
                else
                {
                    _updatePosition.y *= fcUIUtil.GetScreenHeightRate();
                }
            }
        }

        // Z has no screen-rate branch, so without a target and without the transform-scale mode it
        // keeps its base value.
        _updatePosition.z = fcUIUtil.IsScreenOrientationVertical() ? _anchorPositionVertical.z : _anchorPositionHorizontal.z;
        if (_isUpdatePositionZ)
        {
            if (_targetTransform != null)
            {
                _updatePosition.z *= _targetTransform.localScale.z;
            }
            else
            {
                if (_isUsingTransfomScale)
                {
                    _updatePosition.z *= _rectTransform.localScale.z / _originalLocalScale.z;
                }
            }
        }

        // Writes only on change, which avoids dirtying the RectTransform when nothing moved.
        if (_rectTransform.anchoredPosition3D != _updatePosition)
        {
            _rectTransform.anchoredPosition3D = _updatePosition;
        }
    }
}

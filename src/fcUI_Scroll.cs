using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Assertions;

using System;


/// <summary>
/// Scrolling moves the camera's RectTransform rather than the content, and the content only
/// supplies the size. A mostly horizontal drag with a _scrollParent is handed to that parent for
/// the whole gesture.
/// </summary>
public abstract class fcUI_Scroll : fcUIBase, IBeginDragHandler, IInitializePotentialDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{
    /// <summary>
    /// 스크롤 카메라
    /// </summary>
    [SerializeField] protected Camera _scrollCamera;
    /// <summary>
    /// 스크롤 RectTransform
    /// </summary>
    protected RectTransform _scrollTransform;
    /// <summary>
    /// 컨텐츠
    /// </summary>
    [SerializeField] protected RectTransform _content;
    /// <summary>
    /// 컨텐츠 스크롤뷰
    /// </summary>
    [SerializeField] protected RectTransform _viewRect;
    /// <summary>
    /// 컨텐츠 Bounds
    /// </summary>
    private Bounds _contentBounds;
    /// <summary>
    /// 뷰 Bounds
    /// </summary>
    private Bounds _viewBounds;
    /// <summary>
    /// 이전 컨텐츠 Bounds
    /// </summary>
    protected Bounds _prevContentBounds;
    /// <summary>
    /// 이전 뷰 Bounds
    /// </summary>
    protected Bounds _prevViewBounds;
    /// <summary>
    /// 드래깅 여부
    /// </summary>
    private bool _isDragging;
    /// <summary>
    /// 드래깅 잠금 여부
    /// </summary>
    protected bool _isLockDragging = false;
    /// <summary>
    /// 스크롤 부모
    /// </summary>
    protected fcUI_Scroll _scrollParent;
    /// <summary>
    /// 스크롤 부모 고정 여부
    /// </summary>
    protected bool _isFixedScrollParent = false;
    /// <summary>
    /// 가로스크롤 가능 여부
    /// </summary>
    [SerializeField] protected bool _isScrollHorizontal = true;
    /// <summary>
    /// 세로스크롤 가능 여부
    /// </summary>
    [SerializeField] protected bool _isScrollVertical = true;
    /// <summary>
    /// 관성 이동여부
    /// </summary>
    [SerializeField] protected bool _isInherita = true;
    /// <summary>
    /// 스프링강도
    /// </summary>
    [SerializeField] protected float _elasticity = 0.135f;
    /// <summary>
    /// 스크롤 민감도
    /// </summary>
    [SerializeField] protected float _scrollSensitivity = 1.5f;
    /// <summary>
    /// 감속비율
    /// </summary>
    [SerializeField] protected float _decelerationRate = 0.005f;
    /// <summary>
    /// 시작 드래그 지점 벡터
    /// </summary>
    protected Vector2 _pointerStartLocalCursor = Vector2.zero;
    /// <summary>
    /// 시작 컨텐츠 지점 벡터
    /// </summary>
    protected Vector2 _contentStartPosition = Vector2.zero;
    /// <summary>
    /// 방향제어
    /// </summary>
    protected Vector2 _velocity = Vector2.zero;
    /// <summary>
    /// 이전 포지션
    /// </summary>
    protected Vector2 _prevPosition = Vector2.zero;
    /// <summary>
    /// 클릭 리스너
    /// </summary>
    protected UnityEvent _onClickListener = new UnityEvent();
    /// <summary>
    /// 벡터 값 배열
    /// </summary>
    private readonly Vector3[] _corners = new Vector3[4];

    /// <summary>
    /// 스크롤 카메라
    /// </summary>
    public Camera scrollCamera
    {
        get { return _scrollCamera; }
    }
    /// <summary>
    /// 스크롤뷰 RectTransform
    /// </summary>
    public RectTransform scrollTransform
    {
        get
        {
            if (!_scrollTransform)
            {
                // The scroll camera's transform must be a RectTransform, otherwise this cast
                // throws.
                _scrollTransform = (RectTransform)_scrollCamera.transform;
            }

            return _scrollTransform;
        }
    }
    /// <summary>
    /// 컨텐츠
    /// </summary>
    public RectTransform content { get { return _content; } }
    /// <summary>
    /// 뷰 영역
    /// </summary>
    public RectTransform viewRect
    {
        get
        {
            if (_viewRect == null)
            {
                _viewRect = (RectTransform)transform;
            }
            return _viewRect;
        }
    }
    /// <summary>
    /// 가로스크롤 가능 여부
    /// </summary>
    public bool isScrollHorizontal { get { return _isScrollHorizontal; } }
    /// <summary>
    /// 세로스크롤 가능 여부
    /// </summary>
    public bool isScrollVertical { get { return _isScrollVertical; } }
    /// <summary>
    /// 관성 이동 여부
    /// </summary>
    public bool isInherita { get { return _isInherita; } }
    /// <summary>
    /// 스프링강도
    /// </summary>
    public float elasticity { get { return _elasticity; } set { _elasticity = value; } }
    /// <summary>
    /// 스크롤 민감도
    /// </summary>
    public float scrollSensitivity { get { return _scrollSensitivity; } set { _scrollSensitivity = value; } }
    /// <summary>
    /// 드래그 여부
    /// </summary>
    public bool isDragging { get { return _isDragging; } }
    /// <summary>
    /// 드래깅 잠금 여부
    /// </summary>
    public bool isLockDragging { set { _isLockDragging = value; } get { return _isLockDragging; } }
    /// <summary>
    /// 스크롤 부모
    /// </summary>
    public fcUI_Scroll scrollParent { set { _scrollParent = value; } get { return _scrollParent; } }
    /// <summary>
    /// 클릭 리스너
    /// </summary>
    public UnityEvent onClickListener { get { return _onClickListener; } }

    protected override void _OnDestroy()
    {
        base._OnDestroy();
        // Listeners are cleared so none outlive this object.
        _onClickListener.RemoveAllListeners();
    }
    /// <summary>
    /// LateUpdate
    /// </summary>
    protected virtual void LateUpdate()
    {
        if (!_scrollCamera || !_content)
        {
            return;
        }
        _UpdateBounds();
        // Unscaled time keeps inertia and spring-back running while Time.timeScale is 0.
        float deltaTime = Time.unscaledDeltaTime;
        // A nonzero offset means the content edge has left the view and must spring back.
        Vector2 offset = CalculateOffset(Vector2.zero);

        if (!_isDragging)
        {
            if (offset != Vector2.zero || _velocity != Vector2.zero)
            {
                Vector2 position = scrollTransform.anchoredPosition;

                for (int axis = 0; axis < 2; axis++)
                {
                    if (offset[axis] != 0)
                    {
                        float v = _velocity[axis];
                        // SmoothDamp pulls the axis back toward the edge over roughly _elasticity
                        // seconds.
                        position[axis] = Mathf.SmoothDamp(scrollTransform.anchoredPosition[axis], scrollTransform.anchoredPosition[axis] + offset[axis], ref v, _elasticity, Mathf.Infinity, deltaTime);
                        _velocity[axis] = v;
                    }
                    else if (_isInherita)
                    {
                        // With rate 0.005 at 60 fps, each frame multiplies velocity by about
                        // 0.915, so after one second 0.5% remains.
                        _velocity[axis] *= Mathf.Pow(_decelerationRate, deltaTime);
                        // Tiny speeds are snapped to zero so the motion ends.
                        if (Mathf.Abs(_velocity[axis]) < 1f)
                            _velocity[axis] = 0;
                        position[axis] = position[axis] + _velocity[axis] * deltaTime;
                    }
                    else
                    {
                        _velocity[axis] = 0;
                    }

                    if (_velocity != Vector2.zero)
                    {
                        SetScrollAnchoredPosition(position);
                    }
                }
            }
        }

        if (_isDragging && _isInherita)
        {
            // _prevPosition is last frame's position, so this is the drag speed per second. Lerp
            // with deltaTime*10 (about 0.17 at 60 fps) smooths it for inertia after release.
            Vector3 newVelocity = (scrollTransform.anchoredPosition - _prevPosition) / deltaTime;
            _velocity = Vector3.Lerp(_velocity, newVelocity, deltaTime * 10);
        }

        // Updated at the end so next frame's velocity and change checks compare against this
        // frame.
        if (_viewBounds != _prevViewBounds || _contentBounds != _prevContentBounds || scrollTransform.anchoredPosition != _prevPosition)
        {
            _UpdatePrevData();
        }
    }
    /// <summary>
    /// 드래그 시작시
    /// </summary>
    /// <param name="eventData"></param>
    public virtual void OnBeginDrag(PointerEventData eventData)
    {

    }
    /// <summary>
    /// 드래그 입력시
    /// </summary>
    /// <param name="eventData"></param>
    public virtual void OnInitializePotentialDrag(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
            return;
        // A new press stops any running inertia.
        _velocity = Vector2.zero;
    }
    /// <summary>
    /// 드래그 여부
    /// </summary>
    /// <param name="eventData"></param>
    public virtual void OnDrag(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
            return;

        if (!isActiveAndEnabled || content == null)
            return;

        if (_isLockDragging)
            return;

        if (!_isDragging)
        {
            // The drag starts only after 20 pixels from the press, so smaller moves still count as
            // clicks.
            if (Vector2.Distance(eventData.pressPosition, eventData.position) >= 20.0f)
            {
                if (Mathf.Abs(eventData.delta.x) > Math.Abs(eventData.delta.y) && _scrollParent)
                {
                    _isFixedScrollParent = true;
                }
                else
                {
                    _UpdateBounds();

                    _pointerStartLocalCursor = Vector2.zero;

                    _contentStartPosition = scrollTransform.anchoredPosition;

                    // When nested, the parent's camera is used for the screen-to-local conversion.
                    RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect
                        , eventData.position, scrollParent != null ? scrollParent.scrollCamera : scrollCamera, out _pointerStartLocalCursor);

                }

                _isDragging = true;
            }
        }
        else
        {
            if (_isFixedScrollParent)
            {
                _scrollParent.OnDrag(eventData);
                return;
            }

            Vector2 localCursor;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, scrollParent != null ? scrollParent.scrollCamera : scrollCamera, out localCursor))
                return;

            _UpdateBounds();

            // Content follows the pointer by moving the camera the opposite way.
            var pointerDelta = localCursor - _pointerStartLocalCursor;
            Vector2 position = _contentStartPosition - pointerDelta;

            // Offset to get content into place in the view.
            Vector2 offset = CalculateOffset(position - scrollTransform.anchoredPosition);
            // The position is first clamped flush to the edge, then RubberDelta adds back a
            // reduced overshoot.
            position += offset;
            if (offset.x != 0)
                position.x = position.x - RubberDelta(offset.x, _viewBounds.size.x);
            if (offset.y != 0)
                position.y = position.y - RubberDelta(offset.y, _viewBounds.size.y);

            SetScrollAnchoredPosition(position);
        }
    }
    /// <summary>
    /// 드래그 종료
    /// </summary>
    /// <param name="eventData"></param>
    public virtual void OnEndDrag(PointerEventData eventData)
    {
        // A forwarded drag also ends on the parent, then both flags reset for the next gesture.
        if (_isFixedScrollParent)
        {
            _scrollParent.OnEndDrag(eventData);
        }

        _isDragging = false;
        _isFixedScrollParent = false;
    }

    /// <summary>
    /// Returns how far past the edge to show, always under viewSize. E.g. 100 over in a 400 view
    /// gives (1 - 1/1.0625)*400 ≈ 23.5.
    /// </summary>
    private static float RubberDelta(float overStretching, float viewSize)
    {
        return (1 - (1 / ((Mathf.Abs(overStretching) * 0.25f / viewSize) + 1))) * viewSize * Mathf.Sign(overStretching);
    }

    /// <summary>
    /// 이전 데이터 갱신
    /// </summary>
    void _UpdatePrevData()
    {
        _prevPosition = scrollTransform.anchoredPosition;
        _prevViewBounds = _viewBounds;
        _prevContentBounds = _contentBounds;
    }

    /// <summary>
    /// 스크롤 이동 위치 설정
    /// </summary>
    /// <param name="position"></param>
    public virtual void SetScrollAnchoredPosition(Vector2 position)
    {
        // A locked axis keeps its current coordinate.
        if (!_isScrollHorizontal)
            position.x = scrollTransform.anchoredPosition.x;
        if (!_isScrollVertical)
            position.y = scrollTransform.anchoredPosition.y;

        // Bounds are recomputed only when the position actually changes.
        if (scrollTransform.anchoredPosition != position)
        {
            scrollTransform.anchoredPosition = position;
            _UpdateBounds();
        }
    }

    /// <summary>
    /// 스크롤 멈춤
    /// </summary>
    public virtual void StopMovement()
    {
        _velocity = Vector2.zero;
    }

    protected virtual void OnDisable()
    {
        _velocity = Vector2.zero;
    }

    /// <summary>
    /// 바운드 갱신
    /// </summary>
    protected void _UpdateBounds()
    {
        if (_content && scrollTransform)
        {
            // The camera rect is sized to the content, so its corners give the content extents.
            scrollTransform.sizeDelta = new Vector2(_content.rect.width, _content.rect.height);
        }

        _viewBounds = new Bounds(viewRect.rect.center, viewRect.rect.size);
        _contentBounds = GetBounds();

        if (scrollTransform == null)
        {
            return;
        }
        // 컨텐츠 크기
        Vector3 contentSize = _contentBounds.size;
        // 컨텐츠 위치
        Vector3 contentPos = _contentBounds.center;
        // 뷰 크기와 스크롤뷰 크기 차이를 뺌
        Vector3 excess = _viewBounds.size - contentSize;
        // Content smaller than the view is treated as view-sized and offset by pivot, so it cannot
        // scroll. E.g. view 400, content 300, pivot 0 moves the centre +50.
        if (excess.x > 0)
        {
            // 컨텐츠 위치에 pivot 값들 곱함 pivot이 0
            contentPos.x -= excess.x * (scrollTransform.pivot.x - 0.5f);
            contentSize.x = _viewBounds.size.x;
        }
        if (excess.y > 0)
        {
            // 컨텐츠 위치에 pivot 값들 곱함 pivot이 0
            contentPos.y -= excess.y * (scrollTransform.pivot.y - 0.5f);
            contentSize.y = _viewBounds.size.y;
        }
        _contentBounds.size = contentSize;
        _contentBounds.center = contentPos;


    }

    /// <summary>
    /// 객체 경계 갱신
    /// </summary>
    /// <returns></returns>
    private Bounds GetBounds()
    {
        //뷰가 없을 경우
        if (scrollTransform == null)
        {
            return new Bounds();
        }
        //설정값 입력
        var vMin = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        var vMax = new Vector3(float.MinValue, float.MinValue, float.MinValue);
        //행렬값
        var matrix = viewRect.worldToLocalMatrix;
        //스크롤 위치값 추출
        scrollTransform.GetWorldCorners(_corners);

        for (int j = 0; j < 4; j++)
        {
            //뷰의 각각의 모서리좌표
            Vector3 v = matrix.MultiplyPoint3x4(_corners[j]);
            //모서리좌표중 값이 가장 큰것과 가장 작은것을 뽑아냄
            vMin = Vector3.Min(v, vMin);
            vMax = Vector3.Max(v, vMax);
        }
        //경계 범위 뽑아냄
        var bounds = new Bounds(vMin, Vector3.zero);
        bounds.Encapsulate(vMax);
        return bounds;
    }

    /// <summary>
    /// 오프셋 계산
    /// </summary>
    /// <param name="delta"></param>
    /// <returns></returns>
    private Vector2 CalculateOffset(Vector2 delta)
    {
        Vector2 offset = Vector2.zero;
        //컨텐츠의 max,min값
        Vector2 min = _contentBounds.min;
        Vector2 max = _contentBounds.max;

        if (_isScrollHorizontal)
        {
            min.x += delta.x;
            max.x += delta.x;
            if (min.x > _viewBounds.min.x)
            {
                offset.x = _viewBounds.min.x - min.x;
            }
            else if (max.x < _viewBounds.max.x)
            {
                offset.x = _viewBounds.max.x - max.x;
            }
        }

        if (_isScrollVertical)
        {
            min.y += delta.y;
            max.y += delta.y;

            if (max.y < _viewBounds.max.y)
            {
                offset.y = _viewBounds.max.y - max.y;
            }
            else if (min.y > _viewBounds.min.y)
            {
                offset.y = _viewBounds.min.y - min.y;
            }
        }
        //max-min = 컨텐츠의 사이즈, _viewbounds.min = viewrect의 좌측하단 offset값
        return offset;
    }

    /// <summary>
    /// 포인터 클릭
    /// </summary>
    /// <param name="eventData"></param>
    public virtual void OnPointerClick(PointerEventData eventData)
    {
        // No click fires once a drag has passed the 20-pixel threshold.
        if (!_isDragging)
        {
            onClickListener.Invoke();
        }
    }

    /// <summary>
    /// 드래그 충족여부
    /// </summary>
    /// <param name="enable"></param>
    public void SetEnableDrag(bool enable)
    {
        // A disabled component gets no LateUpdate or event callbacks, and OnDisable also clears
        // the velocity.
        enabled = enable;
    }
}

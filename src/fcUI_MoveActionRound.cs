/*
 * Keeps a UI object at the screen point of a world position and moves it round an ellipse beside
 * it. Each frame the angle θ grows by _scrollSpeedDegree per second and the offset is (1 − cos
 * θ)·side on x and sin θ·up plus _addHeight on y, all scaled by fcUIUtil.ComputeScreenRate(1280,
 * 720). SetData picks the side and restarts at θ 0.
 */
using UnityEngine;

public class fcUI_MoveActionRound : MonoBehaviour
{
    /// <summary>
    /// 타켓오브젝트
    /// </summary>
    private Vector3 _targetPosition = Vector3.zero;

    /// <summary>
    /// y축 확장 값
    /// </summary>
    public float _scrollUp = 80.0f;

    /// <summary>
    /// x축 확장 값
    /// </summary>
    public float _scrollSide = 60.0f;

    /// <summary>
    /// 스크롤 속도
    /// </summary>
    public float _scrollSpeedDegree = 115.0f;

    /// <summary>
    /// 타겟오브젝트에 추가로 올릴 높이 픽셀단위
    /// </summary>
    public float _addHeight = 0.0f;

    /// <summary>
    /// 현재 스크롤 진행도
    /// </summary>
    private float _currentScroll = 0.0f;

    private float _updateScrollSide = 0.0f;

	// Update is called once per frame
	void Update () 
    {
        if(Camera.main == null)
        {
            return;
        }

        // Progress stops at 359°, just short of a full turn; at the default 115° per second that
        // takes about 3.1 s.
        _currentScroll = Mathf.Min(359.0f, _currentScroll + _scrollSpeedDegree * Time.deltaTime);

        float screenRate = fcUIUtil.ComputeScreenRate(1280.0f, 720.0f);

        Vector3 targetPos = Camera.main.WorldToScreenPoint(_targetPosition);

        targetPos.z = 0.0f;

        // Example: at 90° the object sits side units sideways and up units higher; at 180° it is
        // 2·side sideways and back at base height.
        targetPos.x += (1.0f - Mathf.Cos(Mathf.Deg2Rad * _currentScroll)) * (_updateScrollSide*screenRate);
        targetPos.y += Mathf.Sin(Mathf.Deg2Rad * _currentScroll) * (_scrollUp*screenRate) + _addHeight*screenRate;

        gameObject.transform.localPosition = targetPos;
	}

    public void SetData(Vector3 targetPosition)
    {
        _currentScroll = 0.0f;
        // Range(0, 100) returns 0 to 99, so 49 of the 100 values choose the positive side.
        _updateScrollSide = (UnityEngine.Random.Range(0, 100) > 50) ? _scrollSide : -_scrollSide;
        _targetPosition = targetPosition;

        if(Camera.main != null)
        {
            float screenRate = fcUIUtil.ComputeScreenRate(1280.0f, 720.0f);

            Vector3 targetPos = Camera.main.WorldToScreenPoint(_targetPosition);

            targetPos.y += _addHeight*screenRate;
            targetPos.z = 0.0f;

            // At angle 0 the arc offsets are zero, so this matches the first position Update will
            // compute.
            gameObject.transform.localPosition = targetPos;
        }
    }
}

/*
 * Keeps a UI object above the screen point of a world position, lifting it by _scrollHeight over
 * _scrollTime seconds on top of a fixed _addHeight, both scaled by
 * fcUIUtil.ComputeScreenRate(1280, 720); it then holds at the top.
 */
using UnityEngine;

public class fcUI_MoveActionStuck : MonoBehaviour 
{
    /// <summary>
    /// 타켓오브젝트
    /// </summary>
    private Vector3 _targetPosition;

    /// <summary>
    /// 타겟오브젝트에 추가로 올릴 높이 픽셀단위
    /// </summary>
    public float _addHeight = 60f;

    /// <summary>
    /// 스크롤 높이 픽셀단위
    /// </summary>
    public float _scrollHeight = 80f;

    /// <summary>
    /// 스크롤 시간
    /// </summary>
    public float _scrollTime = 1f;

    private float _currentScrollTime;

    /// <summary>
    /// A zero _scrollTime gives rate 0, so the object stays at _addHeight with no division by zero.
    /// </summary>
    private float _ScrollTimeRate { get { return (_scrollTime == 0.0f)?0.0f:(_currentScrollTime / _scrollTime); } }

	// Update is called once per frame
	void Update () 
    {
        _currentScrollTime = Mathf.Min(_scrollTime, _currentScrollTime + Time.deltaTime);

        _UpdatePosition();
	}

    public void SetData(Vector3 targetPosition)
    {
        _targetPosition = targetPosition;
        _currentScrollTime = 0.0f;

        _UpdatePosition();
    }

    private void _UpdatePosition()
    {
        if(Camera.main == null)
        {
            return;
        }

        float screenRate = fcUIUtil.ComputeScreenRate(1280.0f, 720.0f);

        Vector3 targetPos = Camera.main.WorldToScreenPoint(_targetPosition);

        // Example with the defaults at 0.5 s: 0.5·80 + 60 = 100 units up before screen scaling.
        targetPos.y += (_ScrollTimeRate * _scrollHeight) * screenRate + _addHeight*screenRate;
        targetPos.z = 0.0f;

        gameObject.transform.localPosition = targetPos;
    }
}

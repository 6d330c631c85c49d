/*
 * Base class for behaviours that fire when the main camera enters or leaves an area around the
 * object, tested on the XZ plane. Start stores the position with y dropped and starts one polling
 * coroutine chosen by _trigger_type, which checks every _wait_time seconds. Subclasses supply
 * Execution and can extend Start_Trigger, which runs after the coroutine has started.
 * _inside_object records whether the camera was inside on the previous poll, so a crossing is only
 * acted on once.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 카메라가 영역에 들어오거나 나갈 때 실행되는 트리거
/// </summary>
public abstract class fcTrigger : MonoBehaviour
{
    public enum TYPE_TRIGGER
    {
        Enter = 0,
        Exit = 1,
    }

    public TYPE_TRIGGER _trigger_type;
    /// <summary>
    /// Horizontal radius; _vec_rect holds the local half-extents on x and z used when _check_rect
    /// is set.
    /// </summary>
    public float _radius = 1f;
    public bool _check_rect;
    public Vector2 _vec_rect = Vector2.one;
    /// <summary>
    /// Seconds between polls. _execution_once stops polling after the first fire; _execution_loop,
    /// in Enter mode only, fires again on every poll while the camera stays inside.
    /// </summary>
    public float _wait_time = 0.2f;
    public bool _execution_once;
    public bool _execution_loop;

    private bool _enable_trigger;
    protected Vector3 _trigger_pos;
    protected GameObject _inside_object;

    protected abstract void Execution();

    protected virtual void Start_Trigger()
    {
    }

    public void Start()
    {
        _trigger_pos = transform.position;
        // The centre is captured once here, so moving the object later does not move the circle;
        // the rectangle test still uses the live transform.
        _trigger_pos.y = 0f;

        if (_trigger_type == TYPE_TRIGGER.Enter)
            StartCoroutine(Update_TriggerEnter());
        else
            StartCoroutine(Update_TriggerExit());

        Start_Trigger();
    }

    /// <summary>
    /// 반경, 사각형 영역 안에 있는지 검사
    /// </summary>
    private bool CheckInSide(Vector3 point)
    {
        point.y = 0f;
        // The circle test comes first, so the rectangle can only narrow the area: with _vec_rect
        // (2, 0.5), a point inside the radius at local z 0.8 is rejected.
        if (Vector3.Distance(point, _trigger_pos) > _radius)
            return false;

        if (_check_rect)
        {
            Vector3 local_point = transform.InverseTransformPoint(point);
            // _vec_rect.y bounds the local z axis, not y.
            if (local_point.x > _vec_rect.x || local_point.x < -_vec_rect.x || local_point.z > _vec_rect.y || local_point.z < -_vec_rect.y)
                return false;
        }
        return true;
    }

    IEnumerator Update_TriggerEnter()
    {
        _enable_trigger = true;
        _inside_object = null;

        while (_enable_trigger)
        {
            if (Camera.main)
            {
                bool in_radius = CheckInSide(Camera.main.transform.position);
                if (in_radius)
                {
                    if (_inside_object == null)
                    {
                        // Execution still runs this time; the loop ends after the following wait.
                        if (_execution_once)
                            _enable_trigger = false;

                        _inside_object = Camera.main.gameObject;
                        Execution();
                    }
                    else if (_execution_loop)
                        Execution();
                }
                else
                    _inside_object = null;
            }
            // Without a main camera the coroutine just waits and polls again.
            yield return new WaitForSeconds(_wait_time);
        }
    }

    IEnumerator Update_TriggerExit()
    {
        _enable_trigger = true;
        _inside_object = null;

        while (_enable_trigger)
        {
            if (Camera.main)
            {
                bool in_radius = CheckInSide(Camera.main.transform.position);
                if (in_radius)
                    _inside_object = Camera.main.gameObject;
                else
                {
                    // Fires only on an inside-to-outside change; a camera that starts outside
                    // never fires until it has been inside.
                    if (_inside_object != null)
                    {
                        Execution();
                        if (_execution_once)
                            _enable_trigger = false;
                    }
                    _inside_object = null;
                }
            }
            yield return new WaitForSeconds(_wait_time);
        }
    }
}

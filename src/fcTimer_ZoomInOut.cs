/*
 * Zooms Camera.main's field of view toward a narrower angle along an animation curve, with an
 * option to come back to the starting angle within the same duration. OnUpdate only stores the
 * timer factor and, for a round trip, swaps the endpoints once. LateUpdate applies the
 * curve-weighted lerp every frame.
 */
using UnityEngine;

public class fcTimer_ZoomInOut : fcTimer
{
    private float _start_fov;
    private float _taget_fov;
    private AnimationCurve _animation_curve;
    private bool _isReverse;
    private bool _isReturnOrigin;
    private float _factor;
    private float _org_fov = -1;

    public static fcTimer_ZoomInOut Begin( GameObject go, float fov, float duration, AnimationCurve curve, bool isReturnOrigin )
    {
        if ( go == null ) return null;

        fcTimer_ZoomInOut component = fcTimer.Begin<fcTimer_ZoomInOut>( go, duration );

        component._start_fov = Camera.main.fieldOfView;
        component._org_fov = Camera.main.fieldOfView;
        // The target is the current FOV minus fov, floored at 5 degrees: from 60, a fov of 20
        // gives 40 and a fov of 70 gives 5.
        component._taget_fov = Mathf.Max( component._start_fov - fov, 5 );

        component._animation_curve = curve;
        component._isReturnOrigin = isReturnOrigin;
        // _isReverse arms the single endpoint swap used in round-trip mode.
        component._isReverse = isReturnOrigin;

        return component;
    }

    protected override void OnUpdate(float factor, bool is_finished)
    {
        _factor = factor;
        if ( _isReturnOrigin )
        {
            // In round-trip mode the curve is sampled at half the timer factor, so factor 0.8
            // samples at 0.4. After the swap at factor 0.5, the lerp runs from the zoom target
            // back to the original FOV.
            _factor = _factor / 2;
            if ( factor >= 0.5f && _isReverse )
            {
                _start_fov = _taget_fov;
                _taget_fov = _org_fov;
                _isReverse = false;
            }

            if ( is_finished )
            {
                Camera.main.fieldOfView = _org_fov;
            }
        }
    }

    void LateUpdate()
    {
        // Runs every frame while the component is enabled, using whatever _factor and endpoints
        // OnUpdate last left.
        Camera.main.fieldOfView = Mathf.Lerp( _start_fov, _taget_fov, _animation_curve.Evaluate( _factor ) );
    }

    void OnGUI()
    {
        // Shows the factor and the three FOV values in fixed screen rectangles.
        GUI.TextField( new Rect( 550, 80, 300, 20), _factor.ToString() );
        GUI.TextField( new Rect( 550, 100, 300, 20), _start_fov.ToString() );
        GUI.TextField( new Rect( 550, 120, 300, 20), _taget_fov.ToString() );
        GUI.TextField( new Rect( 550, 140, 300, 20), _org_fov.ToString() );
    }
}

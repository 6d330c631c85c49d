/*
 * When triggered, blends RenderSettings fog colour, density, start and end from their current
 * values to this component's values. A static field remembers which trigger is blending, so a
 * newer trigger stops the older one's loop.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 트리거 실행 시 포그 값을 보간하여 변경
/// </summary>
public class fcTrigger_Fog : fcTrigger
{
    public Color _fog_color = Color.white;
    public float _fog_density = 0.01f;
    public float _fog_start;
    public float _fog_end = 300f;
    /// <summary>
    /// Blend length in seconds: progress grows by deltaTime / _time_scale, so a value of 2 takes
    /// about two seconds.
    /// </summary>
    public float _time_scale = 1f;

    private bool _update;

    /// 현재 포그를 변경 중인 트리거
    private static fcTrigger_Fog _update_fog = null;

    protected override void Start_Trigger()
    {
    }

    protected override void Execution()
    {
        // Clearing the previous trigger's flag makes its loop exit on its next step, leaving the
        // fog where it was for the new blend to start from.
        if (_update_fog != null)
            _update_fog._update = false;

        StartCoroutine(Update_Fog());
        _update_fog = this;
    }

    IEnumerator Update_Fog()
    {
        // Start values are read when the coroutine begins, so the blend continues from any partly
        // finished earlier fade.
        Color start_color = RenderSettings.fogColor;
        float start_density = RenderSettings.fogDensity;
        float start_start = RenderSettings.fogStartDistance;
        float start_end = RenderSettings.fogEndDistance;

        float d_time = 0f;
        float s_time = 1f / _time_scale;
        _update = true;

        while (d_time < 1f && _update)
        {
            d_time += Time.deltaTime * s_time;
            d_time = Mathf.Clamp01(d_time);

            RenderSettings.fogColor = Color.Lerp(start_color, _fog_color, d_time);
            RenderSettings.fogDensity = Mathf.Lerp(start_density, _fog_density, d_time);
            RenderSettings.fogStartDistance = Mathf.Lerp(start_start, _fog_start, d_time);
            RenderSettings.fogEndDistance = Mathf.Lerp(start_end, _fog_end, d_time);
            // Progress is measured with Time.deltaTime, not with the wait length.
            yield return new WaitForSeconds(0.01f);
        }
        _update = false;
    }
}

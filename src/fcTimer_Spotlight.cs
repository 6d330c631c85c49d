/*
 * Darkens the scene around one character and an optional target, then lets the light return. Begin
 * and End each start an fcTimer_Spotlight on the fcIBL singleton's object. Begin moves the chosen
 * renderers and particle systems onto cutscene layers. In the darkening phase OnUpdate lowers the
 * IBL exposure, raises the battle camera's vignette and holds the characters' material exposure at
 * 1. End sets _return_light, so OnUpdate runs the reverse blend. Each phase starts from the IBL
 * exposure and vignette power captured when Begin or End was called.
 */
using UnityEngine;

/// <summary>
/// IBL CHANGE
/// </summary>
public class fcTimer_Spotlight : fcTimer
{
    public GameObject _character;
    public GameObject _taget;

    /// <summary>
    /// Filled by Begin from the character and target with inactive children included; both the
    /// layer swap and the exposure writes walk these arrays.
    /// </summary>
    protected SkinnedMeshRenderer[] _lst_skinned_renderers;
    protected SkinnedMeshRenderer[] _lst_taget_renderers;
    protected ParticleSystem[] _lst_effect;
    protected ParticleSystem[] _lst_taget_effect;

    /// <summary>
    /// False after Begin (darkening), true after End (restoring); OnUpdate picks its branch from
    /// it.
    /// </summary>
    public bool _return_light;

    /// <summary>
    /// IBL exposure read when Begin or End runs; it is the start point of that phase's lerp.
    /// </summary>
    private float _cam_exposure;
    private fcVignette _vignette;
    /// <summary>
    /// Vignette power read at Begin or End, the start point of its lerp.
    /// </summary>
    private float _vignette_power;

    public static fcTimer_Spotlight Begin(GameObject character, GameObject taget, float duration)
    {
        // Returns null without an IBL instance or a character, so callers must check the result.
        if (fcIBL.Instance == null || character == null)
            return null;

        fcTimer_Spotlight component = fcTimer.Begin<fcTimer_Spotlight>(fcIBL.Instance.gameObject, duration);

        /// 이전 대상은 기본 레이어로 복구
        component.SetCharacterLayer(fcLayer.p_character, fcLayer.p_transparent_fx);
        // On a component that already holds renderers from an earlier Begin, those get back the
        // default layers (the line above) and exposure 0 before the new targets replace them; on a
        // fresh component the arrays are null and both steps do nothing.
        if(component._lst_skinned_renderers != null)
            component.UpdateCharacterExposure(0f);

        /// 새 대상 설정
        component._character = character;
        component._taget = taget;
        component._lst_skinned_renderers = character.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        component._lst_effect = character.GetComponentsInChildren<ParticleSystem>(true);

        // With no target the target arrays are cleared, so renderers from an earlier spotlight are
        // not driven any more.
        if(taget != null)
        {
            component._lst_taget_renderers = taget.GetComponentsInChildren<SkinnedMeshRenderer>(true);
            component._lst_taget_effect = taget.GetComponentsInChildren<ParticleSystem>(true);
        }
        else
        {
            component._lst_taget_renderers = null;
            component._lst_taget_effect = null;
        }

        // Exposure 1 is applied at once, before the first OnUpdate.
        component.UpdateCharacterExposure(1f);

        component._return_light = false;

        component._cam_exposure = fcIBL.Instance._exposure;

        /// 비네팅을 위한 설정
        component.SetCharacterLayer(fcLayer.p_character_cutscene, fcLayer.p_transparent_fx_cutscene);

        // The vignette is only set up when the battle manager and its camera exist; on a fresh
        // component _vignette then stays null and OnUpdate skips the vignette steps.
        if (fcSingleton<fcBattleManager>.Instance != null && fcSingleton<fcBattleManager>.Instance.battleCamera != null)
        {
            component._vignette = fcSingleton<fcBattleManager>.Instance.battleCamera.GetComponent<fcVignette>();
            // A camera without the effect gets one added.
            if (component._vignette == null)
                component._vignette = fcSingleton<fcBattleManager>.Instance.battleCamera.gameObject.AddComponent<fcVignette>();

            // Starting from the current power lets the blend continue from wherever an earlier
            // fade stopped.
            component._vignette_power = component._vignette._vignette_power;
            component._vignette.enabled = true;
        }

        return component;
    }

    public static fcTimer_Spotlight End(float duration)
    {
        if (fcIBL.Instance == null)
            return null;

        // End leaves the renderer arrays as Begin set them, so the restoring phase fades the same
        // materials.
        fcTimer_Spotlight component = fcTimer.Begin<fcTimer_Spotlight>(fcIBL.Instance.gameObject, duration);

        component._return_light = true;
        component._cam_exposure = fcIBL.Instance._exposure;

        if (fcSingleton<fcBattleManager>.Instance != null && fcSingleton<fcBattleManager>.Instance.battleCamera != null)
        {
            component._vignette = fcSingleton<fcBattleManager>.Instance.battleCamera.GetComponent<fcVignette>();
            if (component._vignette == null)
                component._vignette = fcSingleton<fcBattleManager>.Instance.battleCamera.gameObject.AddComponent<fcVignette>();

            // End does not enable the vignette; it only lerps the power it finds and turns the
            // effect off when finished.
            component._vignette_power = component._vignette._vignette_power;
        }
        return component;
    }

    protected override void OnUpdate(float factor, bool is_finished)
    {
        if (!_return_light)
        {
            /// Vignette Update (전체 테두리 어둡게)
            /// IBL Exposure 값을 줄임
            /// 캐릭터 Exposure 유지
            if (_vignette)
                _vignette._vignette_power = Mathf.Lerp(_vignette_power, 1f, factor);

            // Because t is doubled and Mathf.Lerp clamps t to 0..1, the IBL exposure reaches 0.01
            // at the halfway point: factor 0.25 gives the midpoint between the start value and
            // 0.01, and any factor from 0.5 on gives 0.01.
            fcIBL.Instance._exposure = Mathf.Lerp(_cam_exposure, 0.01f, factor * 2);
            fcIBL.Instance.Apply_Exposure();
            // Written every update so the characters stay lit while the scene darkens.
            UpdateCharacterExposure(1f);
        }
        else
        {
            /// Vignette Update (테두리 어둡기 해제)
            /// IBL Exposure 복구
            /// 캐릭터 Exposure 해제
            /// (완료한 상태) 후 Vignette 종료
            if (_vignette)
            {
                // The power falls from its captured value to 0 over the whole duration.
                _vignette._vignette_power = Mathf.Lerp(_vignette_power, 0f, factor);

                if (is_finished)
                    _vignette.enabled = false;
            }

            // The target is a fixed 1, not the exposure that was in place before Begin.
            fcIBL.Instance._exposure = Mathf.Lerp(_cam_exposure, 1, factor);
            fcIBL.Instance.Apply_Exposure();

            // Character exposure falls from 1 to 0 in the first half: factor 0.25 gives 0.5, and
            // any factor from 0.5 on gives 0.
            float val = Mathf.Lerp(1f, 0f, factor * 2f);
            UpdateCharacterExposure(val);
        }
    }

    /// <summary>
    /// Writes one exposure value to every character and target renderer. Accessing
    /// renderer.material gives each renderer its own material instance, so shared materials are not
    /// changed. Renderers that are destroyed, or whose shader lacks the exposure property, are
    /// skipped.
    /// </summary>
    private void UpdateCharacterExposure(float value)
    {
        SkinnedMeshRenderer renderer;
        if(_lst_skinned_renderers != null)
        {
            for (int i = 0; i < _lst_skinned_renderers.Length; ++i)
            {
                renderer = _lst_skinned_renderers[i];
                if (renderer && renderer.material && renderer.material.HasProperty(fcShaderSerializable._id_exposure))
                    renderer.material.SetFloat(fcShaderSerializable._id_exposure, value);
            }
        }

        if (_lst_taget_renderers != null)
        {
            for (int i = 0; i < _lst_taget_renderers.Length; ++i)
            {
                renderer = _lst_taget_renderers[i];
                if (renderer && renderer.material && renderer.material.HasProperty(fcShaderSerializable._id_exposure))
                    renderer.material.SetFloat(fcShaderSerializable._id_exposure, value);
            }
        }
    }

    /// <summary>
    /// Skinned renderers from both lists get layer_character and particle systems get layer_effect;
    /// only the GameObjects holding those components change, not their parents.
    /// </summary>
    private void SetCharacterLayer(int layer_character, int layer_effect)
    {
        if (_lst_skinned_renderers != null)
        {
            for (int i = 0; i < _lst_skinned_renderers.Length; ++i)
            {
                if (_lst_skinned_renderers[i])
                    _lst_skinned_renderers[i].gameObject.layer = layer_character;
            }
        }

        if (_lst_taget_renderers != null)
        {
            for (int i = 0; i < _lst_taget_renderers.Length; ++i)
            {
                if (_lst_taget_renderers[i])
                    _lst_taget_renderers[i].gameObject.layer = layer_character;
            }
        }

        if (_lst_effect != null)
        {
            for (int i = 0; i < _lst_effect.Length; ++i)
            {
                if (_lst_effect[i])
                    _lst_effect[i].gameObject.layer = layer_effect;
            }
        }

        if (_lst_taget_effect != null)
        {
            for (int i = 0; i < _lst_taget_effect.Length; ++i)
            {
                if (_lst_taget_effect[i])
                    _lst_taget_effect[i].gameObject.layer = layer_effect;
            }
        }
    }
}

/*
 * Image effect that darkens the screen edges. OnEnable builds a material from the vignette shader,
 * OnDisable destroys it, and OnRenderImage passes _vignette_power to the material and blits
 * through it every frame.
 */
using UnityEngine;

/// <summary>
/// 화면 테두리를 어둡게 하는 이미지 이펙트
/// </summary>
public class fcVignette : MonoBehaviour
{
    public float _vignette_power;

    private Material _vignette_material;

    void OnEnable()
    {
        // Without image effect support the component turns itself off.
        if (!SystemInfo.supportsImageEffects)
            enabled = false;
        else if (_vignette_material == null)
            _vignette_material = new Material(fcShaderSerializable._vignette_shader);
    }

    void OnDisable()
    {
        // Because the material is destroyed here, re-enabling builds a new one; _vignette_power
        // keeps its value.
        if (_vignette_material)
            DestroyImmediate(_vignette_material);
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (_vignette_material != null)
        {
            _vignette_material.SetFloat(fcShaderSerializable._id_vignettePower, _vignette_power);
            Graphics.Blit(source, destination, _vignette_material);
        }
    }
}

/*
 * Provides shared lookup values for the game's shaders. Material property names are turned into
 * integer IDs with Shader.PropertyToID, and shader references are fetched with Shader.Find. Every
 * member is static readonly and is set once by the type's static initialization, so callers can
 * pass the IDs to Material setters instead of repeating string lookups. Shader.Find returns null
 * for a shader that is missing from the build, so any Shader field here may be null at runtime.
 * Instances carry no fields of their own, even though the class is marked serializable.
 */
using UnityEngine;

[System.Serializable]
public class fcShaderSerializable
{
	// 포스트프로세스 효과에서 사용

	public static readonly string _tex_main = "_MainTex";
	public static readonly string _tex_alpha = "_AlphaTex";
	
	/// <summary>
	/// Static field initializers run in textual order, so _tex_main must stay declared above this
	/// line; moving it below would make PropertyToID receive a null name.
	/// </summary>
	public static readonly int _id_tex_main = Shader.PropertyToID(_tex_main);
	/// <summary>
	/// Depends on _tex_alpha being initialized first, for the same ordering reason as the main
	/// texture ID.
	/// </summary>
	public static readonly int _id_tex_alpha = Shader.PropertyToID(_tex_alpha);

	// 공통 사용
	public static readonly int _id_color = Shader.PropertyToID("_Color");
	public static readonly int _id_sp_color = Shader.PropertyToID("_SpecColor");

	// line
	public static readonly int _id_tint_color = Shader.PropertyToID("_TintColor");

	// rim
	public static readonly int _id_fresnel_color = Shader.PropertyToID("_FresnelColor");

	// dead
	public static readonly Shader _dead_shader = Shader.Find("FC_Character/FX/FX_CharacterDead");
	public static readonly int _id_dead_color = Shader.PropertyToID( "_DeadColor" );

	// hide
	public static readonly Shader _hide_shader = Shader.Find("FC_Character/FX/FX_CharacterHide");
	public static readonly int _id_hide_color = Shader.PropertyToID( "_HideColor" );

	// 아웃라인
	public static readonly int _id_exposure = Shader.PropertyToID( "_ExposureColor" );
	public static readonly int _id_line_scale = Shader.PropertyToID("_line_scale");
    /// <summary>
    /// Shader.Find runs during static initialization here, so the result reflects the shaders
    /// available the first time the class is touched.
    /// </summary>
    public static readonly Shader _outline_shader = Shader.Find("FC_Character/FX/FX_CharacterOutline");
    public static readonly Shader _silhouette_shader = Shader.Find("FC_Character/FX/FX_CharacterSilhouette");
    public static readonly Shader _rim_shader = Shader.Find("FC_Character/FX/FX_CharacterRim");
	
	// 그림자 or Decal
	public static readonly Shader _shadow_texture_shader = Shader.Find("FC_FX/Shadow_Texture");
	// IBL_Character_PS_ADD, IBL_Character_PS_DIFF
	public static readonly int _id_shadow_alpha = Shader.PropertyToID("_ShadowAlpha");

	// Cutout and Dissolve
	// with Detail
	public static readonly Shader _dissolve_character_shader = Shader.Find("FC_Character/FX/FX_Character_DISSOLVE");
	// with Alpha
	public static readonly Shader _dissolve_alpha_character_shader = Shader.Find("FC_Character/FX/FX_Character_DISSOLVE_Alpha");
	public static readonly int _id_dissolve_texture = Shader.PropertyToID("_DissolveTex");
	/// <summary>
	/// Property names are matched exactly, including case and spelling, so these dissolve IDs only
	/// bind to shader properties named exactly as written.
	/// </summary>
	public static readonly int _id_dissolve_color = Shader.PropertyToID("_DissolvColor");
	public static readonly int _id_dissolve_thin = Shader.PropertyToID("_DissolvThin");
	public static readonly int _id_dissolve_thin_color = Shader.PropertyToID("_DissolvThinColor");

	// Alpha (for alpha material full parameter)
	public static readonly Shader _alpha_shader = Shader.Find("FC_Character/Specular/Alpha/IBL_Character_SP_Alpha");

	// Fast Bloom (뷰포트 블룸)
	public static readonly Shader _fastbloom_shader = Shader.Find("FC_FX/FastBloom");
	/// <summary>
	/// Both bloom IDs are grouped with the fast bloom shader above, but they are only integers and
	/// work with any material exposing these property names.
	/// </summary>
	public static readonly int _id_parameter = Shader.PropertyToID("_Parameter");
	public static readonly int _id_bloom = Shader.PropertyToID("_Bloom");


	// Vignette (뷰포트 비네트)
	public static readonly Shader _vignette_shader = Shader.Find("FC_FX/Vignette");
	public static readonly int _id_vignettePower = Shader.PropertyToID("_VignettePower");

	// Specular Bone
	public static readonly int _id_SpecCubeIBL  = Shader.PropertyToID("_SpecCubeIBL");

	// Rim (ps3 공통)
	public static readonly int _id_RimLight = Shader.PropertyToID("_RimLight");
	public static readonly int _id_RimColor = Shader.PropertyToID("_RimColor");

	// Distortion
	public static readonly int _id_distortion_texture = Shader.PropertyToID("_distortion_texture");

	// IBL (ps3 공통)
	public static readonly int _id_ExposureIBL = Shader.PropertyToID("_ExposureIBL");
	public static readonly int _id_BlendLUT = Shader.PropertyToID("_BlendLUT");

	// Rim(ps3 전용)
	public static readonly int _id_rim_texture = Shader.PropertyToID("_RimTex");

	// LightMap (ps3 공통)
	public static readonly int _id_ExposureLM = Shader.PropertyToID("_ExposureLM");

	// Illuminated
	public static readonly int _id_illuminated_color = Shader.PropertyToID("_IlluminatedColor");
	/// <summary>
	/// The color and its intensity are separate properties, so setting one leaves the other
	/// unchanged.
	/// </summary>
	public static readonly int _id_illuminated_int = Shader.PropertyToID("_IlluminatedColorInt");


    // Grayscale (뷰포트 그레이스케일)
    public static readonly Shader _grayscale_shader = Shader.Find("FC_FX/Grayscale");

    // Motion Blur 
    public static readonly Shader _motionblur_shader = Shader.Find("Hidden/MotionBlur");

    // UI용 그레이스케일
    public static readonly Shader _valrelio_ui_grayscale_shader = Shader.Find("Valrelio/Valrelio_UI_Grayscale");


}

/*
 * Publishes image-based lighting and color-grading settings as global shader state: a specular
 * cubemap, distortion and rim textures, LUT keywords, rim light values and an exposure vector.
 * Apply runs from Start and OnEnable; it makes the enabled instance the static Instance and pushes
 * every value. Enabling another instance deactivates the previous one's object. Start also adjusts
 * fog, tagged background effects and lens flares by quality level. It may also start
 * UpdateExposure, which adds a curve value to the exposure at random intervals and exposes that
 * value through SyncExposure.
 */
using System;
using System.Collections;
using UnityEngine;

[ExecuteInEditMode]
public class fcIBL : MonoBehaviour {
	private	static fcIBL	_instance;
	public	float			_intensity_spec = 1.0f;
	public	float			_exposure = 1.0f;
	public  float			_intensity_light_map = 1.0f;
	public	Texture2D		_distortion_texture;
	public	Texture2D		_lut_base;
	public	Texture2D		_lut_blend;
	public	Cubemap			_specular_cube;
	public	float			_blend_lut_value;
	public	bool			_active_exposure;
	public	Vector2			_delay_exposure;
	public	AnimationCurve	_curve_exposure;
	public	bool			_use_bloom;
	public LightProbes _light_probes;

	/// <summary>
	/// Exposure values are raised to _to_SRGB (about 1/2.2), and the specular one is then
	/// multiplied by _hdr_scale.
	/// </summary>
	private	float			_hdr_scale = 6.0f;
	private	float			_to_SRGB = 0.45454544f;
	public	float			_threshhold = 1.0f;
	public	float			_intensity = 0.75f;
	public	float			_blur_size = 1.0f;
	private float			_add_exposures;
 	private Vector4			_exposures  = Vector4.one;

	//RimLight
	public Vector3 _rim_light = Vector3.one;
	public float _intensity_rim_light = 1.0f;
	public Color _rim_color = Color.black;
	public Texture2D _rim_texture;


	public static fcIBL Instance {
		get {return _instance;}
	}

	public float SyncExposure {
		get {return _add_exposures;}
	}
	private Cubemap _black_cube;
	/// <summary>
	/// Built once on first use: a 4x4 mip-mapped cubemap with all six faces black, used when no
	/// specular cubemap is assigned.
	/// </summary>
	private Cubemap p_black_cube {
		get {
			if(_black_cube == null){
				_black_cube = new Cubemap(4, TextureFormat.ARGB32, true);
				for(int i = 0;i<6;i++){
					for(int j = 0; j<4; j++){
						for(int k = 0; k<4; k++){
							_black_cube.SetPixel((CubemapFace)i, j , k , Color.black);
						}
					}
				}
				_black_cube.Apply(true);
			}
			return _black_cube;
		}
	}

	/// <summary>
	/// Updates only w and republishes the vector, keeping x, y and z from the last Apply.
	/// </summary>
	public void Apply_Exposure() {
		_exposures.w = Mathf.Pow (_exposure, _to_SRGB);
		Shader.SetGlobalVector (fcShaderSerializable._id_ExposureIBL,_exposures);
	}

	public void Apply() {
		// A disabled or inactive instance neither becomes Instance nor changes any shader state.
		if (this.enabled && this.gameObject.activeInHierarchy) {
			_instance = this;

			//Spec
			if((bool)_specular_cube) {
				Shader.SetGlobalTexture(fcShaderSerializable._id_SpecCubeIBL, _specular_cube);
			}
			else {
				Shader.SetGlobalTexture(fcShaderSerializable._id_SpecCubeIBL, p_black_cube);
			}
			
			//Distortion
			if((bool)_distortion_texture) {
				Shader.SetGlobalTexture(fcShaderSerializable._id_distortion_texture, _distortion_texture);
			}



			SetBaseTextureLUT (_lut_base);

			_exposures.x = 0.0f;
			// Example: _intensity_spec 1 gives y = 1 * 6 = 6, and _exposure 2 gives w of about
			// 1.37.
			_exposures.y = Mathf.Pow(_intensity_spec, _to_SRGB) * _hdr_scale;
			_exposures.z = _intensity_light_map;
			_exposures.w = Mathf.Pow(_exposure, _to_SRGB);

			//RimLight
			if((bool)_rim_texture) {
				Shader.SetGlobalTexture(fcShaderSerializable._id_rim_texture, _rim_texture);
			}
			Vector4 temp = Vector3.Normalize (_rim_light);
			temp.w = _intensity_rim_light;
			Shader.SetGlobalVector (fcShaderSerializable._id_RimLight, temp);
			Shader.SetGlobalVector (fcShaderSerializable._id_RimColor, _rim_color);
			
			
			Shader.SetGlobalVector (fcShaderSerializable._id_ExposureIBL, _exposures);


			Shader.SetGlobalFloat (fcShaderSerializable._id_BlendLUT, _blend_lut_value);
		

			// A null probe set leaves the scene's current probes in place.
			if (_light_probes != null) {
				LightmapSettings.lightProbes = _light_probes;
			}
		}
	}

	/// <summary>
	/// The three LUT keywords are kept exclusive: each branch enables one and disables the other
	/// two. A null texture selects DISABLE_LUT_TEXTURE and leaves _LUT_Tex unchanged.
	/// </summary>
	public void SetBaseTextureLUT(Texture2D base_tex) {
		if (base_tex == null) {
			Shader.EnableKeyword("");
			Shader.EnableKeyword("DISABLE_LUT_TEXTURE");
			Shader.DisableKeyword("ENABLE_LUT_TEXTURE");
			Shader.DisableKeyword("BLAND_LUT_TEXTURE");
		}else{
			Shader.SetGlobalTexture ("_LUT_Tex", base_tex);
			Shader.EnableKeyword("");
			Shader.EnableKeyword("ENABLE_LUT_TEXTURE");
			Shader.DisableKeyword ("BLAND_LUT_TEXTURE");
			Shader.DisableKeyword("DISABLE_LUT_TEXTURE");
		}
	}

	public void SetBlendTextureLUT(Texture2D blend_tex) {
		// Below shader LOD 300, or with a null texture, the keywords and textures are left as they
		// were.
		if (Shader.globalMaximumLOD >= 300){
			if (blend_tex != null) {
				Shader.SetGlobalTexture("_LUT_Blend_Tex", blend_tex);
				Shader.EnableKeyword("");
				Shader.EnableKeyword ("BLAND_LUT_TEXTURE");
				Shader.DisableKeyword("ENABLE_LUT_TEXTURE");
				Shader.DisableKeyword("DISABLE_LUT_TEXTURE");
			}
		}
	}

	public void SetBlendValueLUT(float value) {
		_blend_lut_value = value;
		Shader.SetGlobalFloat (fcShaderSerializable._id_BlendLUT, _blend_lut_value);
	}

	private void Start(){
		Apply ();
		if(_active_exposure){
			// Started by name so that StopUpdateExposure can stop it with the same string.
			this.StartCoroutine("UpdateExposure");
		}

		// Level 2 and above turns fog on, and level 1 and below hides objects with the background
		// FX tag. Level 0 also disables every LensFlare and turns fog off.
		int qualityLevel = QualitySettings.GetQualityLevel ();
		if (qualityLevel >= 2) {
			RenderSettings.fog = true;
		}

		if (qualityLevel <= 1) {
			GameObject[] tempArrFX = GameObject.FindGameObjectsWithTag(fcLayer.p_tag_fx_background);
			for(int i=0; i<tempArrFX.Length; i++){
				tempArrFX[i].SetActive(false);
			}
		}

		if (qualityLevel <= 0) {
			LensFlare[] lst = FindObjectsOfType<LensFlare>();
			for(int i=0; i<lst.Length; i++){
				lst[i].enabled = false;
			}
			RenderSettings.fog = false;
		}
	}

	private IEnumerator UpdateExposure(){
		if(_curve_exposure == null){
			yield break;
		}

		float			play_time 	= 0.0f;
		// A local copy taken once, so x, y and z keep the values they had when the coroutine
		// began; only w follows _exposures.
		Vector4			exposures	= _exposures;
		float			last_time	= 0.0f;
		// With no keys last_time stays 0, so each cycle ends after its first step.
		if (_curve_exposure.keys.Length > 0) {
			last_time = _curve_exposure.keys [_curve_exposure.keys.Length - 1].time;
		}

		// The first wait uses the upper delay bound; later waits are random between x and y.
		yield return new WaitForSeconds(_delay_exposure.y);
		while(true){
			play_time	   += Time.deltaTime;
			_add_exposures	= _curve_exposure.Evaluate(play_time);
			exposures.w    = _exposures.w + _add_exposures;
			
			Shader.SetGlobalVector (fcShaderSerializable._id_ExposureIBL, exposures);
			
			// At the end of the curve the offset resets to 0 and the unmodified vector is
			// published before the pause.
			if (play_time > last_time){
				play_time = 0.0f;
				_add_exposures = 0.0f;
				Shader.SetGlobalVector (fcShaderSerializable._id_ExposureIBL, _exposures);
				yield return new WaitForSeconds(UnityEngine.Random.Range (_delay_exposure.x, _delay_exposure.y));
			}else{
				yield return new WaitForSeconds(0.0f);
			}
		}
	}

	public void OnDestroy() {
		_black_cube = null;
		_specular_cube = null;
	}

	private void OnEnable() {
		// Keeps a single instance active: enabling a second object deactivates the previous
		// Instance's object before this one applies.
		if(Instance != null && (this.gameObject != Instance.gameObject)) {
			Instance.gameObject.SetActive(false);
		}
		Apply ();
	}

	public void StopUpdateExposure(){
		StopCoroutine ("UpdateExposure");
	}

	/// <summary>
	/// Adds fcFastBloom to the camera if it is absent. The bloom is enabled only when
	/// enable_process is true, Instance has _use_bloom set and the user graphic quality level is at
	/// least 2. Expects Instance to be set.
	/// </summary>
	public static void SetPostImageProcess(GameObject cam, CameraClearFlags camflag = CameraClearFlags.SolidColor, bool enable_process = true){
		if (cam != null && SystemInfo.supportsImageEffects) {
			fcFastBloom fastBlur = cam.GetComponent<fcFastBloom>();
			if(fastBlur == null){
				fastBlur = cam.AddComponent<fcFastBloom>();
			}
			fastBlur.SetCameraClearFlags(camflag);
			fastBlur.enabled = enable_process && fcIBL.Instance._use_bloom && !(fcSingleton<fcUserConfig>.Instance._graphicQualityLevel < 2); 
		}
	}
}

/*
 * Time-driven visual effects for characters, objects and the camera, each built as an fcTimer
 * subclass. Every static Begin gets an instance from fcTimer.Begin<T> on the target GameObject,
 * stores the state it needs, and usually swaps shaders or records starting colors on the
 * renderers. OnUpdate then receives a progress factor and an is_finished flag and writes colors,
 * alphas or offsets from them. Original shaders and colors are kept in arrays whose indexes match
 * the renderer array, so that Finished can put each one back on the renderer it came from.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 캐릭터가 죽을 때 붕괴 되는 Timer.
/// </summary>
public class fcTimer_CharacterDead : fcTimer
{
	protected SkinnedMeshRenderer[] _lst_skinned_renderers = null;
	/// <summary>
	/// Shader each renderer had before the dead shader was applied, indexed like
	/// _lst_skinned_renderers, and put back in Finished.
	/// </summary>
	protected Shader[] _lst_org_shaders = null;
	protected fcShadow _shadow = null;
	protected CapsuleCollider _collider = null;
	protected HERO_CREATE_TYPE _createType;

	public bool _is_finish = false;

	public static fcTimer_CharacterDead Begin(GameObject go, float duration, HERO_CREATE_TYPE createType)
	{
		if(go == null) return null;

		// The instance comes from fcTimer.Begin<T>; everything below only fills in its fields for
		// this run.
		fcTimer_CharacterDead instance = fcTimer.Begin<fcTimer_CharacterDead>(go, duration);
		instance._createType = createType;
		instance._lst_skinned_renderers = go.GetComponentsInChildren<SkinnedMeshRenderer>();
		instance._shadow = go.GetComponentInChildren<fcShadow>();
		instance._collider = go.GetComponent<CapsuleCollider>();
		// The collider is switched off for the whole effect, and Finished switches it back on.
		if(instance._collider)
			instance._collider.enabled = false;

		// Originals are recorded only when this instance has none yet, so a second Begin on an
		// instance that already holds them cannot record the dead shader as the original.
		if(instance._lst_org_shaders == null)
		{
			instance._lst_org_shaders = new Shader[instance._lst_skinned_renderers.Length];
			for(int i=0; i<instance._lst_skinned_renderers.Length; i++)
				instance._lst_org_shaders[i] = instance._lst_skinned_renderers[i].material.shader;
		}

		// The shader swap follows the caching loop, because otherwise the cache would capture the
		// dead shader.
		for(int i=0; i<instance._lst_skinned_renderers.Length; i++)
			instance._lst_skinned_renderers[i].material.shader = fcShaderSerializable._dead_shader;

		return instance;
	}

	protected override void OnUpdate(float factor, bool is_finished) 
	{
		if(is_finished)
		{
			Finished();
		}
		else
		{
			// Alpha stays at 1 for the first half of the run and then falls linearly to 0. For
			// example, factor 0.5 gives 1, factor 0.75 gives 0.5 and factor 1 gives 0.
			float alpha = Mathf.Clamp01(2.0f - factor * 2.0f);
			for(int i=0; i<_lst_skinned_renderers.Length; i++)
			{
				if(_lst_skinned_renderers[i] != null && _lst_skinned_renderers[i].material != null)
				{
					Material m = _lst_skinned_renderers[i].material;
					// The main color is read but only the dead-color property is written, so every
					// frame scales the same unchanged base alpha instead of compounding it.
					Color c = m.GetColor(fcShaderSerializable._id_color);
					c.a *= alpha;
					m.SetColor(fcShaderSerializable._id_dead_color, c);
				}
			}
			if(_shadow)
				_shadow.SetAlpha(alpha);
		}
	}

	/// <summary>
	/// Puts the original shaders back, resets the dead color to white and restores the shadow and
	/// collider. It then deactivates the object and removes this component, so the object is hidden
	/// rather than left visible with restored shaders.
	/// </summary>
	public void Finished()
	{
		_is_finish = true;

		for(int i=0; i<_lst_skinned_renderers.Length; i++)
		{
			if(_lst_skinned_renderers[i] != null && _lst_skinned_renderers[i].material != null)
			{
				_lst_skinned_renderers[i].material.shader = _lst_org_shaders[i];
				_lst_skinned_renderers[i].material.SetColor(fcShaderSerializable._id_dead_color, Color.white);
			}
		}
		if(_shadow)
			_shadow.SetAlpha(1);
		if(_collider)
			_collider.enabled = true;

		gameObject.SetActive(false);

		GameObject.Destroy(this);
	}
}

/// <summary>
/// 캐릭터의 프리넬 색상을 변경하는 타이머. (Character Material 이 있어야 함)
/// </summary>
public class fcTimer_CharacterFresnelColor : fcTimer
{
	protected SkinnedMeshRenderer[] _lst_skinned_renderers = null;
	private Color[] _start_color = null;
	private Color _taget_color;

	public static fcTimer_CharacterFresnelColor Begin(GameObject go, Color taget, float duration)
	{
		if(go == null) return null ;

		fcTimer_CharacterFresnelColor instance = fcTimer.Begin<fcTimer_CharacterFresnelColor>(go, duration);
		instance._lst_skinned_renderers = go.GetComponentsInChildren<SkinnedMeshRenderer>();
		// Starting colors are captured once per Begin, one per renderer, and the interpolation
		// always begins from them.
		instance._start_color = new Color[instance._lst_skinned_renderers.Length] ;	
		for (int i = 0 ; i < instance._lst_skinned_renderers.Length ; ++i) 
		{
			instance._start_color[i] = instance._lst_skinned_renderers[i].material.GetColor(fcShaderSerializable._id_fresnel_color);
		}
		instance._taget_color = taget ;
		return instance ;
	}

	protected override void OnUpdate (float factor, bool is_finished)
	{
		for (int i = 0 ; i < _lst_skinned_renderers.Length ; ++i) 
		{
			// Factor 0 gives the captured start color and factor 1 gives the target. This class
			// has no finish step, so the last color written stays on the material.
			_lst_skinned_renderers[i].material.SetColor(fcShaderSerializable._id_fresnel_color, Color.Lerp(_start_color[i], _taget_color, factor));
		}
	}
}

/// <summary>
/// 캐릭터가 Hide 될 때 사용하는 Timer.
/// </summary>
public class fcTimer_CharacterHide : fcTimer
{
	protected SkinnedMeshRenderer[] _lst_skinned_renderers = null;
	protected Shader[] _lst_org_shaders = null;
	/// <summary>
	/// True while the renderers carry their original shaders; it stops repeated Begin calls from
	/// swapping the hide shader in again.
	/// </summary>
	private bool _is_org_shader = true;
	private float _alpha = 1.0f;

	public static fcTimer_CharacterHide Begin(GameObject go)
	{
		if(go == null) return null;

		// The duration is always 1 second. OnUpdate can still end the effect early once the alpha
		// climbs back to 1.
		fcTimer_CharacterHide instance = fcTimer.Begin<fcTimer_CharacterHide>(go, 1.0f);
		if(instance._lst_skinned_renderers == null)
			instance._lst_skinned_renderers = go.GetComponentsInChildren<SkinnedMeshRenderer>();

		if(instance._lst_org_shaders == null)
		{
			instance._lst_org_shaders = new Shader[instance._lst_skinned_renderers.Length];
			for(int i=0; i<instance._lst_skinned_renderers.Length; i++)
				instance._lst_org_shaders[i] = instance._lst_skinned_renderers[i].material.shader;
		}

		if(instance._is_org_shader)
		{
			for(int i=0; i<instance._lst_skinned_renderers.Length; i++)
				instance._lst_skinned_renderers[i].material.shader = fcShaderSerializable._hide_shader;
			instance._is_org_shader = false;
		}

		return instance;
	}

	protected override void OnUpdate(float factor, bool is_finished) 
	{
		// Without renderers there is nothing to drive, so the component switches itself off.
		if(_lst_skinned_renderers == null)
		{
			enabled = false;
			return ;
		}

		if(is_finished)
		{
			Finished();
		}
		else
		{
			// Alpha falls during the first half and rises during the second, at 16 per second.
			// With a deltaTime of 0.02 each frame moves it by 0.32, so it reaches 0 from 1 in four
			// frames; on the way back it reaches 1 in the same number of frames and finishes
			// early.
			if(factor < 0.5f){
				_alpha = Mathf.Clamp01(_alpha - Time.deltaTime * 16);
			}
			else{
				_alpha = Mathf.Clamp01(_alpha + Time.deltaTime * 16);
				if(_alpha >= 1.0f){
					Finished();
					enabled = false;
					return;
				}
			}

			for(int i=0; i<_lst_skinned_renderers.Length; i++)
			{
				if(_lst_skinned_renderers[i] != null && _lst_skinned_renderers[i].material != null)
				{
					Material m = _lst_skinned_renderers[i].material;
					Color c = m.GetColor(fcShaderSerializable._id_color);
					// As in the dead effect, the main color is only read and the scaled copy is
					// written to the hide-color property.
					c.a *= _alpha;
					m.SetColor(fcShaderSerializable._id_hide_color, c);
				}
			}
		}
	}

	public void Finished()
	{
		for(int i=0; i<_lst_skinned_renderers.Length; i++)
		{
			if(_lst_skinned_renderers[i] == null)
				continue;

			_lst_skinned_renderers[i].material.shader = _lst_org_shaders[i];
			// Exposure is set to 0 on every restored material, and _is_org_shader is cleared so
			// the next Begin swaps the hide shader in again.
			_lst_skinned_renderers[i].material.SetFloat(fcShaderSerializable._id_exposure, 0 );
		}
		_is_org_shader = true;
	}
}

/// <summary>
/// 캐릭터의 색상을 변경시키는 타이머.
/// </summary>
public class fcTimer_CharacterIlluminated : fcTimer
{
	protected SkinnedMeshRenderer[] _lst_skinned_renderers = null;
	private Color[] _color = null;
	private float[] _color_int = null;
	private Color[] _org_color = null;
	private float[] _org_color_int = null;
	private bool _b_return_org = false;

	private Color _taget_color;
	private float _taget_int;

	/// <summary>
	/// Forward run: moves each renderer's illuminated color and intensity from their current values
	/// toward the given target.
	/// </summary>
	public static fcTimer_CharacterIlluminated Begin(GameObject go, Color color, float color_int, float duration)
	{
		if(go == null) return null;

		fcTimer_CharacterIlluminated instance = fcTimer.Begin<fcTimer_CharacterIlluminated>(go, duration);
		// Finished only acts when the previous run was a return run, so calling it here applies
		// any pending restore before new values are captured.
		instance.Finished();
		instance._lst_skinned_renderers = go.GetComponentsInChildren<SkinnedMeshRenderer>();
		instance._taget_color = color;
		instance._taget_int = color_int;
		instance._b_return_org = false;

		instance._color = new Color[instance._lst_skinned_renderers.Length];
		instance._color_int = new float[instance._lst_skinned_renderers.Length];
		for(int i=0; i<instance._lst_skinned_renderers.Length; ++i)
		{
			// Renderers whose material lacks the illuminated color property are replaced with
			// null, so every later loop skips them. Their slots get black and an intensity of 1 so
			// the arrays stay aligned.
			if(instance._lst_skinned_renderers[i] == null || instance._lst_skinned_renderers[i].material == null ||
				false == instance._lst_skinned_renderers[i].material.HasProperty(fcShaderSerializable._id_illuminated_color))
			{
				instance._lst_skinned_renderers[i] = null;
				instance._color[i] = Color.black ;
				instance._color_int[i] = 1;
				continue;
			}

			instance._color[i] = instance._lst_skinned_renderers[i].material.GetColor(fcShaderSerializable._id_illuminated_color);
			instance._color_int[i] = instance._lst_skinned_renderers[i].material.GetFloat(fcShaderSerializable._id_illuminated_int);
		}

		// Originals are taken only when both arrays are empty, which is true on first use or after
		// a return-run Finished has cleared them. A second forward Begin therefore keeps the first
		// originals.
		if(instance._org_color == null && instance._org_color_int == null)
		{
			instance._org_color = new Color[instance._lst_skinned_renderers.Length];
			instance._org_color_int = new float[instance._lst_skinned_renderers.Length];
			for(int i=0; i<instance._lst_skinned_renderers.Length; ++i)
			{
				instance._org_color[i] = instance._color[i];
				instance._org_color_int[i] = instance._color_int[i];
			}
		}

		return instance;
	}

	/// <summary>
	/// Return run: interpolates from the values captured at the last forward Begin back to the
	/// originals. It returns null if this instance holds no forward-run state.
	/// </summary>
	public static fcTimer_CharacterIlluminated Begin(GameObject go, float duration)
	{
		fcTimer_CharacterIlluminated instance = fcTimer.Begin<fcTimer_CharacterIlluminated>(go, duration);
		if(instance._lst_skinned_renderers == null || instance._color == null || instance._color_int == null)
			return null;

		instance._b_return_org = true;

		return instance;
	}

	protected override void OnUpdate(float factor, bool is_finished)
	{
		if(_lst_skinned_renderers == null) return;

		// _b_return_org selects the direction: back to the originals, or toward the target. Only
		// the return direction has a finish step.
		if(_b_return_org)
		{
			if(is_finished)
			{
				Finished();
			}
			else
			{
				for(int i=0; i<_lst_skinned_renderers.Length; ++i)
				{
					if(_lst_skinned_renderers[i] == null)
						continue;

					_lst_skinned_renderers[i].material.SetColor(fcShaderSerializable._id_illuminated_color, Color.Lerp(_color[i], _org_color[i], factor));
					_lst_skinned_renderers[i].material.SetFloat(fcShaderSerializable._id_illuminated_int, Mathf.Lerp(_color_int[i], _org_color_int[i], factor));
				}
			}
		}
		else
		{
			for(int i=0; i<_lst_skinned_renderers.Length; ++i)
			{
				if(_lst_skinned_renderers[i] == null)
					continue;

				_lst_skinned_renderers[i].material.SetColor(fcShaderSerializable._id_illuminated_color, Color.Lerp(_color[i], _taget_color, factor));
				_lst_skinned_renderers[i].material.SetFloat(fcShaderSerializable._id_illuminated_int, Mathf.Lerp(_color_int[i], _taget_int, factor));
			}
		}
	}

	private void Finished()
	{
		if(_b_return_org && _lst_skinned_renderers != null)
		{
			for(int i=0; i<_lst_skinned_renderers.Length; ++i)
			{
				if(_lst_skinned_renderers[i] == null)
					continue;
				
				_lst_skinned_renderers[i].material.SetColor(fcShaderSerializable._id_illuminated_color, _org_color[i]);
				_lst_skinned_renderers[i].material.SetFloat(fcShaderSerializable._id_illuminated_int, _org_color_int[i]);
			}
			// Clearing these makes OnUpdate return at once, and makes the return overload of Begin
			// give null until a new forward Begin.
			_lst_skinned_renderers = null;
			_org_color = null;
			_org_color_int = null;
		}
	}
}

/// <summary>
/// 캐릭터를 Dissolve 시키는 Timer.
/// </summary>
public class fcTimer_Dissolve : fcTimer
{
	protected Color _dissolve_color;
	protected SkinnedMeshRenderer[] _lst_skinned_renderers = null;
	protected fcShadow _shadow;
	protected Shader[] _lst_org_shaders;

	/// <summary>
	/// When true, dissolve alpha rises with factor and Finished puts back the original shaders;
	/// when false, alpha falls and the dissolve shader stays on.
	/// </summary>
	protected bool _last_return;
	protected bool _is_alpha;

	public static fcTimer_Dissolve Begin(GameObject go, float duration, bool is_return, bool is_alpha, Texture2D dissolve_texture, Color dissolve_color, float dissolve_thin, Color dissolve_thin_color)
	{
		if(go == null) return null ;

		fcTimer_Dissolve instance = fcTimer.Begin<fcTimer_Dissolve>(go, duration);
		instance._lst_skinned_renderers = go.GetComponentsInChildren<SkinnedMeshRenderer>();
		instance._dissolve_color = dissolve_color;
		instance._last_return = is_return;
		instance._is_alpha = is_alpha;

		if(instance._lst_org_shaders == null)
		{
			instance._lst_org_shaders = new Shader[instance._lst_skinned_renderers.Length];
			for(int i=0; i<instance._lst_skinned_renderers.Length; i++)
				instance._lst_org_shaders[i] = instance._lst_skinned_renderers[i].material.shader;
		}

		// The alpha variant uses its own shader and takes the shadow so it can be faded too. The
		// other variant also sets the thin-edge color.
		if(is_alpha)
		{
			foreach (SkinnedMeshRenderer _renderer in instance._lst_skinned_renderers){
				_renderer.material.shader = fcShaderSerializable._dissolve_alpha_character_shader;
				_renderer.material.SetTexture(fcShaderSerializable._id_dissolve_texture, dissolve_texture);			
				_renderer.material.SetFloat(fcShaderSerializable._id_dissolve_thin, dissolve_thin);
			}
			instance._shadow = go.GetComponentInChildren<fcShadow>();
		}
		else
		{
			foreach (SkinnedMeshRenderer _renderer in instance._lst_skinned_renderers){
				_renderer.material.shader = fcShaderSerializable._dissolve_character_shader;
				_renderer.material.SetTexture(fcShaderSerializable._id_dissolve_texture, dissolve_texture);			
				_renderer.material.SetFloat(fcShaderSerializable._id_dissolve_thin, dissolve_thin);
				_renderer.material.SetColor(fcShaderSerializable._id_dissolve_thin_color, dissolve_thin_color);
			}
		}
		return instance ;
	}

	protected override void OnUpdate (float factor, bool is_finished)
	{
		if(is_finished)
		{
			Finished();
			return;
		}

		// For example, at factor 0.3 alpha is 0.3 when returning and 0.7 otherwise.
		if(_last_return)
			_dissolve_color.a = factor;
		else
			_dissolve_color.a = 1.0f - factor;

		if(_lst_skinned_renderers != null)
		{
			for(int i=0; i<_lst_skinned_renderers.Length; i++)
			{
				if(_lst_skinned_renderers[i] == null)
					continue;

				_lst_skinned_renderers[i].material.SetColor(fcShaderSerializable._id_dissolve_color, _dissolve_color);
			}
		}
		if(_is_alpha && _shadow){
			_shadow.SetAlpha(_dissolve_color.a);
		}
	}

	/// <summary>
	/// Shaders are restored and the cache dropped only on a returning run. The shadow gets the
	/// final alpha and its reference is released, and the component switches itself off.
	/// </summary>
	public void Finished()
	{
		if( _last_return && _lst_org_shaders != null)
		{
			for(int i=0; i<_lst_skinned_renderers.Length; i++)
			{
				if(_lst_skinned_renderers[i] == null)
					continue;

				_lst_skinned_renderers[i].material.shader = _lst_org_shaders[i];
				_lst_skinned_renderers[i].material.SetFloat(fcShaderSerializable._id_exposure, 0 );
			}
			_lst_org_shaders = null;
		}
		if(_shadow){
			_shadow.SetAlpha(_dissolve_color.a);
			_shadow = null;
		}

		enabled = false;
	}
}

public class fcTimer_ForceField : fcTimer
{
	/// <summary>
	/// The forcefield material is recognized on renderers by this name, through a Contains check on
	/// material names.
	/// </summary>
	static string _forcefield_name = "ForceField_Material";

	private GameObject 	_go_taget;
	private Material 	_forcefield_material;
	private Color 		_color;
	private bool 		_is_begin;

	public static fcTimer_ForceField Begin(GameObject go, Material mat_forcefield, float duration)
	{
		if(go == null || mat_forcefield == null)
			return null;

		fcTimer_ForceField instance = fcTimer.Begin<fcTimer_ForceField>(go, duration);
		instance._is_begin = true;
		instance._go_taget = go;
		// The given material is copied so the asset passed in is not changed. The copy is renamed
		// so that later searches can find it.
		instance._forcefield_material = new Material(mat_forcefield);
		instance._forcefield_material.name = _forcefield_name;

		instance._color = instance._forcefield_material.color;
		// The material starts fully transparent, and OnUpdate fades it in.
		instance._color.a = 0;
		instance._forcefield_material.color = instance._color;

		SkinnedMeshRenderer[] renderers = go.GetComponentsInChildren<SkinnedMeshRenderer> ();
		foreach (SkinnedMeshRenderer _renderer in renderers) {
			List<Material> _lst_materials = new List<Material> (_renderer.materials);
			// If a renderer already has a forcefield material, that material is adopted and Begin
			// returns at once, leaving any later renderers as they are. Otherwise the copy is
			// added after the renderer's current materials.
			foreach(Material _mat in _renderer.materials){
				if(_mat.name.Contains(_forcefield_name)){
					instance._forcefield_material = _mat;
					return instance;
				}
			}
			_lst_materials.Add(instance._forcefield_material);
			_renderer.materials = _lst_materials.ToArray();
		}

		return instance ;
	}

	/// <summary>
	/// Starts a fade-out run. It does not set _forcefield_material itself, and OnUpdate does
	/// nothing while that field is null.
	/// </summary>
	public static fcTimer_ForceField End(GameObject go, float duration)
	{
		if(go == null)
			return null;

		fcTimer_ForceField instance = fcTimer.Begin<fcTimer_ForceField>(go, duration);
		instance._is_begin = false;
		instance._go_taget = go;

		return instance;
	}
	
	protected override void OnUpdate (float factor, bool is_finished)
	{
		if(_go_taget == null || _forcefield_material == null)
			return;

		if (_is_begin) {
			// Fade-in alpha follows factor and is forced to exactly 1 on the finishing frame.
			_color.a = is_finished ? 1.0f : factor;
		} else {
			if(is_finished){
				// On finishing a fade-out, every material whose name contains the forcefield name
				// is removed from each renderer. The method returns before writing the color.
				SkinnedMeshRenderer[] renderers = _go_taget.GetComponentsInChildren<SkinnedMeshRenderer> ();
				foreach (SkinnedMeshRenderer _renderer in renderers) {
					List<Material> _lst_materials = new List<Material>();
					foreach(Material _mat in _renderer.materials){
						if(_mat.name.Contains(_forcefield_name) == false)
							_lst_materials.Add(_mat);
					}
					_renderer.materials = _lst_materials.ToArray();
				}
				return;
			}
			_color.a = 1.0f - factor;
		}

		_forcefield_material.color = _color;
	}
}

/// <summary>
/// 캐릭터의 Color를 변경시키는 Timer.
/// </summary>
public class fcTimer_HitColor : fcTimer
{
	protected Color _color;
	protected SkinnedMeshRenderer[] _lst_skinned_renderers = null;

	public static fcTimer_HitColor Begin(GameObject go, float duration)
	{
		if(go == null) return null ;

		fcTimer_HitColor instance = fcTimer.Begin<fcTimer_HitColor>(go, duration);
		instance._lst_skinned_renderers = go.GetComponentsInChildren<SkinnedMeshRenderer>();

		return instance ;
	}

	protected override void OnUpdate (float factor, bool is_finished)
	{
		// Tint goes from white to red over the run and is set to black on the finishing frame.
		_color = (is_finished)? Color.black : Color.Lerp(Color.white, Color.red, factor);

		if(_lst_skinned_renderers != null)
		{
			for(int i=0; i<_lst_skinned_renderers.Length; i++)
				if(_lst_skinned_renderers[i])
					_lst_skinned_renderers[i].material.SetColor(fcShaderSerializable._id_tint_color, _color );
		}
	}
}

/// <summary>
/// Object의 알파 색상을 변경시키는 Timer.
/// </summary>
public class fcTimer_ObjectAlpha : fcTimer
{
	public bool p_is_show { get { return _is_show ; } }
	protected Renderer _renderer ;
	protected bool _is_show ;
	protected Shader[] _lst_old_shader;

	/// <summary>
	/// 하나만 지원. Instance 를 리턴 하지만 인스턴스를 가지고 있지 않아도 된다.
	/// </summary>
	public static fcTimer_ObjectAlpha Begin(GameObject go, float duration, bool show, bool use_character = false)
	{
		if(go == null) return null ;

		// Only a Renderer on the GameObject itself is used; children are not searched.
		Renderer renderer = go.GetComponent<Renderer> ();
		if(renderer == null) return null ;

		fcTimer_ObjectAlpha instance = fcTimer.Begin<fcTimer_ObjectAlpha>(go, duration);

		// Original shaders are recorded only when this instance has none, in the same order as
		// renderer.materials.
		if(instance._lst_old_shader == null)
		{
			instance._lst_old_shader = new Shader[renderer.materials.Length];
			for(int i=0; i<renderer.materials.Length; i++)
				instance._lst_old_shader[i] = renderer.materials[i].shader;
		}

		if(use_character){
			for(int i=0; i<renderer.materials.Length; i++)
				renderer.materials[i].shader = fcShaderSerializable._alpha_shader;
		}
		else{
			for(int i=0; i<renderer.materials.Length; i++){
				// Each material switches to a shader whose name is its own name plus "_ALPHA". If
				// no such shader exists, the material keeps its shader.
				Shader alpha_shader = Shader.Find ( renderer.materials[i].shader.name + "_ALPHA");
				if(alpha_shader != null)
					renderer.materials[i].shader = alpha_shader;
			}
		}

		instance._is_show = show ;
		instance._renderer = renderer ;
		// The renderer is switched on for both directions, so a fade-out starts from a visible
		// object.
		renderer.enabled = true ;

		return instance ;
	}

	protected override void OnUpdate (float factor, bool is_finished)
	{
		if (_is_show) {
			foreach (Material mat in _renderer.materials) {		
				// Only materials that have the color property get their alpha changed.
				if(mat.HasProperty(fcShaderSerializable._id_color)) {
					Color c = mat.color;
					c.a = factor;
					mat.color = c;
				}
			}
			if(is_finished){
				// After a fade-in the original shaders are put back. The loop stops at the shorter
				// of the two arrays in case the material count has changed.
				for(int i=0; i<_renderer.materials.Length && i<_lst_old_shader.Length ; i++){
					_renderer.materials[i].shader = _lst_old_shader[i];
				}
			}
		} else {
			foreach (Material mat in _renderer.materials) {
				if(mat.HasProperty(fcShaderSerializable._id_color)) {
					Color c = mat.color;
					c.a = 1.0f - factor;
					mat.color = c;
				}
			}
			if(is_finished){
				// After a fade-out the renderer is switched off and the alpha shaders are left in
				// place.
				_renderer.enabled = false;
			}
		}
	}
}

/// <summary>
/// 화면을 흔들리게 만드는 Timer.
/// </summary>
public class fcTimer_ShakeCamera : fcTimer
{
	private Camera _camera;

	private float _factor = 0.0f;
	private float _power = 0.0f;
	private float _phase = 0.0f;
	private float _freq = 0.0f;
	private bool _isHorizontal = false;

	private Vector3 _offset = Vector3.zero;

	public static fcTimer_ShakeCamera Begin(float duration, float power, float phase, float freq, bool horizontal)
	{
		return Begin(Camera.main, duration, power, phase, freq, horizontal);
	}

	public static fcTimer_ShakeCamera Begin(Camera taget_camera, float duration, float power, float phase, float freq, bool horizontal)
	{
		if (taget_camera == null)
			return null;

		if (taget_camera.gameObject.activeSelf == false)
			return null;

		// A shake with zero phase and zero frequency would have no motion, so no timer is started.
		if(taget_camera != null && phase == 0.0f && freq == 0.0f)
			return null;

		fcTimer_ShakeCamera instance = fcTimer.Begin<fcTimer_ShakeCamera>(taget_camera.gameObject, duration, true);
		instance._camera = taget_camera;

		instance._factor = 0;
		instance._power = power;
		// Phase is given in half turns and becomes radians. Frequency is doubled before use in the
		// sine.
		instance._phase = phase * Mathf.PI;
		instance._freq = freq * 2.0f;
		instance._isHorizontal = horizontal;
		instance._offset = Vector3.zero;

		return instance;
	}

	/// <summary>
	/// Progress is stored for LateUpdate's decay. When the run finishes, the last offset is removed
	/// and the component destroys itself.
	/// </summary>
	protected override void OnUpdate (float factor, bool is_finished)
	{
		_factor = factor;

		if (is_finished) {
			_camera.transform.position -= _offset;
			GameObject.Destroy (this);
		}
	}

	void LateUpdate()
	{
		// The previous frame's offset is taken away first, so the shake never piles up and other
		// movement of the camera is kept.
		_camera.transform.position -= _offset;

		Vector3 dir;
		if (_isHorizontal)
			dir = _camera.transform.right;
		else
			dir = _camera.transform.up;

		// Shake along the camera's right or up axis, shrinking linearly to nothing as factor
		// reaches 1. For example, with power 0.5, freq 1 (stored as 2), phase 0, run time 0.125
		// and factor 0.5, the sine is 1 and the offset is 0.25.
		_offset = dir * _power * Mathf.Sin(2.0f * Mathf.PI * (_run_time * _freq) + _phase) * (1.0f - _factor);

		_camera.transform.position += _offset;
	}
}

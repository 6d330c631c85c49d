/*
 * Guide decal parented to a character that grows from nothing to its set scale. It then fades its
 * material alpha and destroys itself when its life ends, when either character dies, or when the
 * battle camera enters a result mode. SetGuide must be called first, since Update does nothing
 * while _render is null.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class fcGuideLine : MonoBehaviour 
{
	public	float 			_life_time;
	public	Vector3			_scale;

	private	Renderer		_render;
	private float			_dtime;

	private	fcCharacter 	_attacker;			// [ defalut ] : Null
	private fcCharacter		_taget;				// [ defalut ] : Null

	public void SetGuide(fcCharacter attacker, fcCharacter taget, Color color, Vector3 scale, float life_time)
	{
		_render = gameObject.GetComponent<Renderer> ();

		if (_render) 
		{
			_render.material.color = color;
		} 
		else 
		{
			Destroy (gameObject);
		}

		_life_time 	= life_time;
		_dtime 		= life_time;

		_scale 		 = scale;
		_attacker 	 = attacker;
		_taget 		 = taget;
	}

	void Update () 
	{
		if(_render == null)
			return;

		if(fcBattleManager.Instance != null)
		{
			if (fcBattleManager.Instance.battleCamera.p_camera_mode == fcBattleCamera.CameraMode.Result ||
				fcBattleManager.Instance.battleCamera.p_camera_mode == fcBattleCamera.CameraMode.Result_CharacterFocus)
			{
				_life_time = 0f;
			}
		}		

		//카메라를 바라보도록 하기 부모와 동일하게 회전을 시킴
		transform.forward = transform.parent.forward;

		if ( _life_time > 0.0f && _attacker.isLive && _taget.isLive)
		{
			// Lerp clamps _dtime to 0..1, so the scale stays zero until _dtime drops below 1 and
			// reaches _scale at 0; with a life of 2 s, that growth runs from 0.5 s to 1 s.
			transform.localScale = Vector3.Lerp(_scale, Vector3.zero, _dtime); 
	
			_life_time -= Time.deltaTime;
			_dtime -= Time.deltaTime*2.0f;
		}
		else
		{
			Color temp_color = _render.material.color;
			// Alpha drops by 3 per second, so a fully opaque line disappears in about a third of a
			// second.
			temp_color.a -= Time.deltaTime*3.0f;

			_render.material.color = temp_color;

			if(temp_color.a <= 0.0f)
				Destroy(gameObject);
		}
	}	
}

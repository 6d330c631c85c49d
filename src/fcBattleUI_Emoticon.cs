/*
 * Shows one emoticon child above a character's top effect marker and follows it in screen space
 * each frame. InitEmoticon must run first: it finds the marker and one "Emoticon_<name>" child per
 * EmoticonType value except None, then hides the object. SetEmoticon switches which child is
 * active. While a cutscene shot camera exists, placement uses that camera plus the offset and
 * scale set by Set_CutsceneEmoticon; otherwise the main camera's screen point is written to
 * localPosition.
 */
using UnityEngine;

public class fcBattleUI_Emoticon : MonoBehaviour
{
	private GameObject[]	_go_emotions;
	private Transform		_ts_bg;

	private fcEffectMarker _head_maker = null;

	private EmoticonType	_emoticon_type = EmoticonType.None;

	public Vector2 _cutscene_add_pos = Vector2.zero;
	public Vector3 _cutscene_scale = Vector3.one;

	void Update()
	{
		// Nothing moves until an emoticon is set and both the main camera and the marker exist.
		if (_emoticon_type == EmoticonType.None
			|| Camera.main == null
			|| _head_maker == null)
			return;

		Vector3 ___head_point = Vector3.zero;

		if (CinemaDirector.CinemaShot._last_shot_camera)
		{
			___head_point = CinemaDirector.CinemaShot._last_shot_camera.WorldToScreenPoint(_head_maker.transform.position);
			___head_point.z = 0f;

			// The cutscene offset is multiplied by the screen rate, so it scales with resolution.
			___head_point.x += fcUIUtil.GetScreenWidthRate() * _cutscene_add_pos.x;
			___head_point.y += fcUIUtil.GetScreenHeightRate() * _cutscene_add_pos.y;

			transform.position = ___head_point;
			transform.localScale = _cutscene_scale;
		}
		else
		{
			___head_point = Camera.main.WorldToScreenPoint(_head_maker.transform.position);
			___head_point.z = 0f;

			transform.localPosition = ___head_point;
		}		
	}

	// Use this for initialization
	public void InitEmoticon(GameObject character)
	{
		_head_maker = fcEffectMarker.GetEffectMarker(character, fcEffectMarker.eMarkingPosition.Top);
		
		string[] arrays = System.Enum.GetNames( typeof(EmoticonType) );
		
		// None is the last value, so it gets no slot; 5 names give 4 slots. SetEmoticon indexes
		// this array by (int)type, which relies on values running 0 to n-1 in name order.
		_go_emotions = new GameObject[arrays.Length - 1];
		
		for( int i = 0; i < arrays.Length - 1; i ++ )
		{
			Transform ___ts = this.gameObject.transform.Find("Emoticon_" + arrays[i]);
			
			// A missing child leaves its slot null.
			if( ___ts != null )
			{
				_go_emotions[i] = ___ts.gameObject;
				_go_emotions[i].SetActive( false );
			}
		}
		
		_ts_bg = this.gameObject.transform.Find( "BG" );
		
		// Stays hidden until SetEmoticon is called with a type other than None.
		this.gameObject.SetActive( false );
		
		return;
	}
	
	public void SetEmoticon(EmoticonType type)
	{
		_emoticon_type = type;
		
		// Every child is hidden first, so at most one emoticon shows.
		for( int i = 0; i < _go_emotions.Length; i ++ )
		{
			_go_emotions[i].SetActive( false );
		}

		if (_emoticon_type != EmoticonType.None)
		{
			_go_emotions[(int)_emoticon_type].SetActive(true);
			this.gameObject.SetActive(true);
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}

	public void Set_CutsceneEmoticon(EmoticonType type, Vector2 pos, Vector3 scale, bool flip)
	{
		_cutscene_add_pos = pos;
		_cutscene_scale = scale;

		if (_ts_bg != null)
		{
			Vector3 app_scale = _ts_bg.localScale;
			// A flip mirrors the background by giving it a negative x scale. Taking Abs first
			// means repeated calls with the same flag give the same result.
			app_scale.x = flip ? (Mathf.Abs(app_scale.x) * -1f) : Mathf.Abs(app_scale.x);

			_ts_bg.localScale = app_scale;
		}

		this.SetEmoticon(type);
	}

	public enum EmoticonType
	{
		RoadBlock = 0,
		SaySomething,
		Happy,
		Sad,
		
		None,
	}
}

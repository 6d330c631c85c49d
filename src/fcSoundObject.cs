/*
 * Plays one audio clip once, _start_time seconds after Start, passing this object and _volume to
 * fcSoundManager's 3D call, or only the clip to its plain call.
 */
using UnityEngine;

public class fcSoundObject : MonoBehaviour
{
	public AudioClip _clip;
	public float _start_time;
	public float _volume = 1;
	public bool _is3DSound = true;

	void Start () 
	{
		Invoke ("PlaySound", _start_time);
	}

	void PlaySound()
	{
		if ( _is3DSound == true )
			fcSoundManager.Instance.PlaySound3D( gameObject, _clip, _volume );
		else
			fcSoundManager.Instance.PlaySound( _clip );
	}
}

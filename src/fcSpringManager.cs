/*
 * Gathers the spring bones, colliders and renderers under this object at start and steps every
 * bone against all colliders in LateUpdate. This happens only on frames where at least one
 * renderer was visible during Update.
 */
using UnityEngine;

public class fcSpringManager : MonoBehaviour {
	
	private fcSpringBone[] _spring_bones;
	private fcSpringCollider[] _bone_colliders;
	
	private bool _is_visible = false;
	private Renderer[] _lst_renderer;
	
	// Use this for initialization
	void Start ()
	{
		_spring_bones = gameObject.GetComponentsInChildren<fcSpringBone>();
		_bone_colliders = gameObject.GetComponentsInChildren<fcSpringCollider>();
		
		_lst_renderer = gameObject.GetComponentsInChildren<Renderer>();
	}
	
	public void Update()
	{
		// Visible when any renderer reports isVisible; otherwise springs stay frozen.
		_is_visible = false;
		for( int i = 0; i < _lst_renderer.Length; ++i )
		{
			if( _lst_renderer[i].isVisible )
			{
				_is_visible = true;
				break;
			}
		}
	}
	
	public fcSpringBone[] GetSpringBones()
	{
		return _spring_bones;
	}
	
	/// <summary>
	/// Runs after animation in LateUpdate, so springs act on the animated pose.
	/// </summary>
	void LateUpdate ()
	{
		if( _is_visible == true && _spring_bones != null )
		{
			for (int i=0 ; i<_spring_bones.Length ; i++)
			{
				_spring_bones[i].UpdateSpring(_bone_colliders);
			}
		}
	}
}

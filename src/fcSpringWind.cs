/*
 * Holds one global wind force that all spring bones read through a static getter, recomputed each
 * frame as the wind direction scaled by Perlin noise over time.
 */
using UnityEngine;

public class fcSpringWind : MonoBehaviour {
	
	/// <summary>
	/// Static so bones read it without a reference; with more than one wind object, the one whose
	/// Update ran last sets it.
	/// </summary>
	private static Vector3 _wind_force	= Vector3.zero;
	
	private static fcSpringWind _instance = null;
	public static fcSpringWind Instance { get { return _instance; } }
	
	public Vector3 _wind_direction	= Vector3.zero;
	
	
	public static Vector3 GetWindForce()
	{
		return _wind_force;
	}
	
	// Use this for initialization
	void Start ()
	{
		_instance	= this;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Noise sampled along time gives a gust strength that changes smoothly.
		_wind_force = _wind_direction * Mathf.PerlinNoise(Time.time, 0.0f);
	}
}

/*
 * Scales a particle system's start speed and size by a screen rate measured against 1280x720 and
 * by scaleRate, and scales its start alpha by alphaRate. _InitializeParticleSystem caches the
 * system and reads the base speed, size and color only once. While the system plays, Update
 * reapplies the multipliers whenever the screen rate or scaleRate has changed. It also resizes
 * live particles by the ratio of the new factors to the last applied ones.
 */
using UnityEngine;

public class fcUI_ParticleSystemControl : MonoBehaviour 
{
	ParticleSystem _particleSystem;
	
	bool _isInitializedParameter = false;
	bool _isNeedUpdate = true;
	
	float _startSpeed = 1f;
	float _startSize = 1f;
	
	Color _startColor = Color.white;
	
	[SerializeField] float _scaleRate = 1f;
	[SerializeField] float _alphaRate = 1f;
	
	public float scaleRate
	{
		get {return _scaleRate;}
		set
		{
			if(_scaleRate != value)
			{
				_isNeedUpdate = true;
			}
			
			_scaleRate = value;
		}
	}
	
	public float alphaRate
	{
		get {return _alphaRate;}
		set
		{
			// The value is clamped to 0..1 and applied immediately only if the system is already
			// cached. For example, a base alpha of 0.8 with a rate of 0.5 gives 0.4.
			_alphaRate = Mathf.Clamp(value, 0f, 1f);
			
			if(_particleSystem != null)
			{
				Color tempStartColor = new Color(_startColor.r, _startColor.g,
					_startColor.b, _startColor.a * _alphaRate);				
				ParticleSystem.MainModule mainModule = _particleSystem.main;
				mainModule.startColor = tempStartColor;
			}
		}
	}
	
	float _lastScreenRate = 1f;
	float _lastScaleRate = 1f;
	
	void Awake()
	{
		_InitializeParticleSystem();
	}
	
	void Update () 
	{
		if(!_InitializeParticleSystem())
			return;
		
		if(!_particleSystem.isPlaying)
			return;
		
		float nowRate = fcUIUtil.ComputeScreenRate(1280f, 720f);
		if(_lastScreenRate != nowRate || _isNeedUpdate)
		{
			_isNeedUpdate = false;
			
			// Both ratios are relative to the last applied values. A screen rate going from 1 to
			// 1.5 makes existing particles 1.5 times larger, while new particles use the absolute
			// multiplier.
			float subRate = nowRate / _lastScreenRate;
			_lastScreenRate = nowRate;
			float subScaleRate = _scaleRate / _lastScaleRate;
			_lastScaleRate = _scaleRate;
			
			ParticleSystem.MainModule mainModule = _particleSystem.main;
			mainModule.startSpeedMultiplier = _startSpeed * _scaleRate * _lastScreenRate;
			mainModule.startSizeMultiplier = _startSize * _scaleRate * _lastScreenRate;		
	
			if( _particleSystem.particleCount > 0 )
			{
				ParticleSystem.Particle[] _particles = new ParticleSystem.Particle[_particleSystem.particleCount];	
				int length = _particleSystem.GetParticles(_particles);				
				for(int i = 0;i < length;i++)
				{
					_particles[i].startSize *= subRate * subScaleRate;	
				}
				
				_particleSystem.SetParticles(_particles, length);
				
				// Clears the cache, so the next Update fetches the component again. The base
				// values are not re-read, because the parameter flag stays set.
				_particleSystem = null;
			}	
		}	
	}
	
	bool _InitializeParticleSystem()
	{
		if(_particleSystem != null)
			return true;
		
		_particleSystem = gameObject.GetComponent<ParticleSystem>();
		if(_particleSystem == null)
			return false;
		
		if(!_isInitializedParameter)
		{
			_isInitializedParameter = true;
			
			_startSpeed = _particleSystem.main.startSpeedMultiplier;
			_startSize = _particleSystem.main.startSizeMultiplier;
			_startColor = _particleSystem.main.startColor.color;
			// Applies a serialized alpha below 1 once the system is available.
			if(_alphaRate < 1f)
				alphaRate = _alphaRate;
		}
		
		return true;
	}
}

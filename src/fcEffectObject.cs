/*
 * Wraps a spawned effect's particle systems. It collects them once, records each system's first
 * start size, and scales that size by an effect scale and a screen rate. Each frame, Update asks
 * fcEffectManager to destroy the effect once its particles are gone. It can also rescale for
 * screen changes, follow a marker target, and turn looping systems into one-shot ones after a
 * timed interval. Alpha and scale rates reach only systems that carry fcUI_ParticleSystemControl,
 * which SetUIParticleSystemControl adds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//-------------------------------------------------------------------------------------------------
[System.Serializable]
public class fcEffectObject : fcMono
{
	/// <summary>
	/// Set by SetDestroyLoop. While true, Update counts _updateLifeTime up to _lifeTime and then
	/// ends the looping systems once.
	/// </summary>
	bool					_isDestoryLoop;
	/// <summary>
	/// Elapsed seconds shared by two timers in Update: the no-particle lifetime and the
	/// destroy-loop countdown. SetDestroyLoop resets it to zero.
	/// </summary>
	float					_updateLifeTime;
	/// <summary>
	/// Limit for those timers. It stays 0 until SetDestroyLoop sets it, so an effect with no
	/// particle system reaches the limit on its first Update.
	/// </summary>
	float					_lifeTime;

	ParticleSystem[]		_arrayParticleSystem;
	GameObject				_effectObject;

	TrailRenderer			_trailRenderer;

	/// <summary>
	/// Multiplied into each start size by _Init and UpdateParticleScreenRateSize. Setting it
	/// through the property rescales nothing by itself.
	/// </summary>
	float					_scale = 1.0f;
	bool					_isLoopEffect = false;
	bool					_isEnableUpdateScreenRateSize = false;

	bool					_isMarkingPosition = false;

	GameObject				_markingTarget = null;

	public ParticleSystem[] arrayParticleSystem
	{ get { return _arrayParticleSystem; } }
	
	public GameObject p_effectObject
	{ get { return _effectObject; } }

	public float scale
	{
		get { return _scale; }
		set { _scale = value; }
	}
	public bool p_isLoopEffect
	{ get { return _isLoopEffect; } }

	/// <summary>
	/// Start size multiplier of each system, keyed by instance ID and read the first time _Init
	/// sees it. Later rescaling starts from this value instead of compounding.
	/// </summary>
	Dictionary<int, float> _particleStartSizes = new Dictionary<int, float>();
	/// <summary>
	/// Screen rate last applied to the start sizes. Starting at 1.0 means the first _Init applies
	/// only _scale.
	/// </summary>
	float _lastComputeScreenRate = 1.0f;

	fcEffectMarker.eMarkingPosition _markingPosition = fcEffectMarker.eMarkingPosition.Root;

	/// <summary>
	/// When true, Update skips both self-destroy checks, so the caller decides when the effect goes
	/// away.
	/// </summary>
	bool _isNonLifeCycleEffect = false;
	public bool isNonLifeCycleEffect
	{
		get { return _isNonLifeCycleEffect; }
		set { _isNonLifeCycleEffect = value; }
	}
	//-------------------------------------------------------------------------------------------------
	void Awake()
	{
		_Init();
	}

	/// <summary>
	/// If Awake has already run _Init with _scale 1, this second pass multiplies by the new scale
	/// once, and the stored size is kept because its key already exists. Example: start size 2 with
	/// scale 1.5 becomes 3 while the dictionary still holds 2.
	/// </summary>
	public void Create(GameObject go_effect, float scale)
	{
		_effectObject = go_effect;
		_scale = scale;

		_Init();
	}

	void _Init()
	{
		ParticleSystem[] arrayPS = gameObject.GetComponentsInChildren<ParticleSystem>();
		// With no particle system, the array stays null, which Update treats as the timed-lifetime
		// case.
		if (arrayPS.Length == 0) return;


		_arrayParticleSystem = arrayPS; 

		foreach (ParticleSystem ps in _arrayParticleSystem)
		{
			// One looping system is enough to mark the whole effect as looping.
			if (ps.main.loop == true)
			{
				_isLoopEffect = true;
			}

			if (_particleStartSizes.ContainsKey(ps.GetInstanceID()) == false)
			{
				_particleStartSizes.Add(ps.GetInstanceID(), ps.main.startSizeMultiplier);
			}

			ParticleSystem.MainModule main = ps.main;
			// This multiplies rather than assigns, so each _Init call scales the current size
			// again. UpdateParticleScreenRateSize instead assigns from the stored first size.
			main.startSizeMultiplier *= _scale * _lastComputeScreenRate;
		}

		if (_trailRenderer == null)
			_trailRenderer = GetComponent<TrailRenderer>();

	}

	void OnEnable()
	{
		if (_trailRenderer)
		{
			// Clearing on each enable drops trail points left from before the object was disabled.
			_trailRenderer.Clear();
		}
	}

	//-------------------------------------------------------------------------------------------------
	void Update()
	{
		if (!_isNonLifeCycleEffect)
		{
			// Only the first system is checked; it stands for the whole effect.
			if (_arrayParticleSystem == null || _arrayParticleSystem[0] == null) // 파티클이 사라지면 끝
			{
				_updateLifeTime += Time.deltaTime;
				if (_lifeTime <= _updateLifeTime)
				{
					fcSingleton<fcEffectManager>.Instance.DestroyEffect(this); //이펙트 삭제 요청.
				}
				return;
			}

			// IsAlive with its default argument also counts child systems, so this waits until the
			// first system and its children have no particles left.
			if (_arrayParticleSystem[0].IsAlive() == false)
			{
				fcSingleton<fcEffectManager>.Instance.DestroyEffect(this); //이펙트 삭제 요청.
				return;
			}
		}

		if (_isEnableUpdateScreenRateSize == true)
		{
			UpdateParticleScreenRateSize();
		}

		if (_isMarkingPosition == true)
		{
			gameObject.transform.position = fcEffectMarker.GetMakerPosition(_markingTarget, _markingPosition);
		}

		if (_isDestoryLoop == true)
		{
			_updateLifeTime += Time.deltaTime;
			// When the countdown ends, looping systems become one-shot so their live particles can
			// finish. Those with a start lifetime over 5 are destroyed outright, mesh renderers
			// are hidden, and the flag clears so this runs only once.
			if (_lifeTime <= _updateLifeTime)
			{//loop 파티클 시스템 처리 일부러 loop 시스템들만 구분해서 처리함.			 
				for (int i = 0; i < _arrayParticleSystem.Length; i++)
				{
					ParticleSystem ps = _arrayParticleSystem[i];
					if (ps.main.loop == true)
					{
						var main = ps.main;
						main.loop = false;

						//StartLifetime의 값이 주어진 것 보다 크면 파괴.
						if (ps.main.startLifetimeMultiplier > 5.0f)
						{
							Destroy(ps.gameObject);
						}
					}
				}

				MeshRenderer[] meshRenderers = gameObject.GetComponentsInChildren<MeshRenderer>();
				for (int i = 0; i < meshRenderers.Length; i++)
				{
					meshRenderers[i].enabled = false;
				}
				_isDestoryLoop = false;
			}
		}

	}

	// 해상도-리프래시레이트가 변경된 경우에도 파티클이 유지되도록
	// 스크린 해상도 변경에 다이나믹하게 사이즈를 갱신하는 메소드
	public void UpdateParticleScreenRateSize()
	{
		// Compares against a 1280x720 reference and does nothing until the rate changes. Example:
		// the rate moves from 1.0 to 1.5, so ratio is 1.5; a stored size of 2 with scale 1 becomes
		// 3, and each live particle's start size is multiplied by 1.5.
		if (_lastComputeScreenRate != fcUIUtil.ComputeScreenRate(1280.0f, 720.0f))
		{
			float ratio = fcUIUtil.ComputeScreenRate(1280.0f, 720.0f) / _lastComputeScreenRate;

			_lastComputeScreenRate = fcUIUtil.ComputeScreenRate(1280.0f, 720.0f);

			if (_arrayParticleSystem != null)
			{
				for (int i = 0; i < _arrayParticleSystem.Length; i++)
				{
					ParticleSystem ps = _arrayParticleSystem[i];

					float defaultSize = 0.0f;
					// Systems that _Init did not record are skipped.
					if (_particleStartSizes.TryGetValue(ps.GetInstanceID(), out defaultSize))
					{
						ParticleSystem.MainModule main = ps.main;
						main.startSizeMultiplier = defaultSize * _scale * _lastComputeScreenRate;

						if (ps.particleCount > 0)
						{
							// Live particles keep the size they spawned with, so they are rescaled
							// by the ratio and written back.
							ParticleSystem.Particle[] arrayParticle = new ParticleSystem.Particle[ps.particleCount];
							int getCount = ps.GetParticles(arrayParticle);
							for (int j = 0; j < getCount; j++)
							{
								arrayParticle[j].startSize *= ratio;
							}

							ps.SetParticles(arrayParticle, getCount);
						}

					}
				}
			}
		}
	}

	public void SetParticleSystem(ParticleSystem[] arrayPS)
	{
		_arrayParticleSystem = arrayPS;
	}
	public void Stop()
	{
		if (_arrayParticleSystem == null) return;

		foreach (ParticleSystem ps in _arrayParticleSystem)
		{
			ps.Stop();
		}

	}
	public void Play(bool isReplay = false)
	{
		if (_arrayParticleSystem == null) return;

		// With isReplay, the systems are stopped first so that Play restarts them from the
		// beginning.
		if (isReplay == true)
		{
			Stop();
		}

		foreach (ParticleSystem ps in _arrayParticleSystem)
		{
			ps.Play();
		}
	}

	//-------------------------------------------------------------------------------------------------
	public void SetDestroyLoop(float fLifeTime = 0f)
	{
		// Starts the countdown that Update checks. The default 0 ends it on the next frame.
		_isDestoryLoop = true;
		_updateLifeTime = 0.0f;		
		_lifeTime = fLifeTime;
	}

	//-------------------------------------------------------------------------------------------------
	public void SetEnableUpdateScreenRateSize(bool isEnable)
	{
		_isEnableUpdateScreenRateSize = isEnable;

	}

	public void SetMakerPosition(ref GameObject target, fcEffectMarker.eMarkingPosition markingPosition)
	{
		// Turns on per-frame following: Update moves the effect to fcEffectMarker.GetMakerPosition
		// for this target and position.
		_isMarkingPosition = true;
		_markingPosition = markingPosition;
		_markingTarget = target;
	}
	public void SetMarkerTarget(ref GameObject target)
	{
		// Changes only the target. Following stays off unless SetMakerPosition has turned it on.
		_markingTarget = target;
	}

	public void SetUIParticleSystemControl()
	{
		if (_arrayParticleSystem == null) return;

		foreach (ParticleSystem ps in _arrayParticleSystem)
		{
			ps.gameObject.AddComponent<fcUI_ParticleSystemControl>();
		}
	}
	//-------------------------------------------------------------------------------------------------
	public void SetParticleAlphaFade(float targetAlpha, float speed)
	{
		// Each call starts its own coroutine, and every running one steps the shared _alphaRate.
		StartCoroutine(this._PlayParticleFadeOut(targetAlpha, speed));
	}
	float _alphaRate = 1.0f;
	public float alphaRate
	{
		get { return _alphaRate; }
	}

	float _scaleRate = 1.0f;
	public float scaleRate
	{
		get { return _scaleRate; }
	}

	IEnumerator _PlayParticleFadeOut(float targetAlpha, float speed)
	{
		// Clamping keeps the target reachable, because _alphaRate moves by Time.deltaTime * speed
		// and is capped at the target. Example: from 1.0 at speed 2 with 0.016 s frames, it drops
		// 0.032 per frame and reaches 0 after 32 frames.
		targetAlpha = Mathf.Clamp(targetAlpha, 0.0f, 1.0f);

		while (_alphaRate != targetAlpha)
		{
			if (_alphaRate > targetAlpha)
			{
				_alphaRate = Mathf.Max(targetAlpha, _alphaRate - Time.deltaTime * speed);
			}
			else
			{
				_alphaRate = Mathf.Min(targetAlpha, _alphaRate + Time.deltaTime * speed);
			}

			SetParticleAlphaRate(_alphaRate);

			yield return null;
		}
		// Pushes the final value once more after the loop. This also covers a target that already
		// equals _alphaRate.
		SetParticleAlphaRate(_alphaRate);
	}

	public void SetParticleAlphaRate(float rate)
	{
		_alphaRate = rate;

		if (_arrayParticleSystem != null)
		{
			foreach (ParticleSystem ps in _arrayParticleSystem)
			{
				fcUI_ParticleSystemControl uips = ps.GetComponent<fcUI_ParticleSystemControl>();

				if (uips)
				{
					uips.alphaRate = _alphaRate;
				}
			}
		}
	}

	public void SetParticleScaleRate(float rate)
	{
		_scaleRate = rate;

		if (_arrayParticleSystem != null)
		{
			foreach (ParticleSystem ps in _arrayParticleSystem)
			{
				fcUI_ParticleSystemControl uips = ps.GetComponent<fcUI_ParticleSystemControl>();

				if (uips)
				{
					uips.scaleRate = _scaleRate;
				}
			}
		}
	}

	public void SetParticleRestart()
	{
		if (_arrayParticleSystem == null) return;

		foreach (ParticleSystem ps in _arrayParticleSystem)
		{
			ps.Simulate(0.0f, true, true); //파티클을 강제로 처음으로 되돌림. 하지만 시작하자마자 주륵임
			ps.Play(true); //파티클을 다시 시작.
		}
	}
	//-------------------------------------------------------------------------------------------------
	public void SetActiveOff()
	{
		gameObject.SetActive(false);
	}
	//-------------------------------------------------------------------------------------------------
	//-------------------------------------------------------------------------------------------------
	public void SetUIParticleSystem()
	{
		//해당 오브젝트 외에 파티클이 존재하는 모든 GameObject 에 fcUIParticleSystem 스크립트 부착
		ParticleSystem[] arrayPS = gameObject.GetComponentsInChildren<ParticleSystem>(true);

		for (int i = 0; i < arrayPS.Length; i++)
		{
			// The root object is skipped. Only descendants with a ParticleSystem, inactive ones
			// included, get fcUIParticleSystem.
			if (arrayPS[i].gameObject == gameObject) continue;

			arrayPS[i].gameObject.AddComponent<fcUIParticleSystem>();
		}
	}
	//-------------------------------------------------------------------------------------------------
	public void SetCanvasWithOrder(int sortOrder)
	{
		SetUIParticleSystem();
	}
	//-------------------------------------------------------------------------------------------------
	IEnumerator SetCanvas(int sortOrder)
	{
		Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>(true);
		int currentOrder = 0;
		bool keepOrder = false;
		// If the first renderer already sorts at or above sortOrder, its order is kept for all
		// renderers; otherwise sortOrder is used. Example: a first renderer at 10 with sortOrder 5
		// gives 10 everywhere.
		if (0 < renderers.Length)
		{
			if (renderers[0].sortingOrder >= sortOrder)
			{
				currentOrder = renderers[0].sortingOrder;
				keepOrder = true;
			}
		}

		var Cv = gameObject.AddComponent<Canvas>();
		// Waits one frame after adding the Canvas and stops if the object or canvas was destroyed
		// meanwhile.
		yield return null;

		if (Cv == null || gameObject == null)
			yield break;

		Cv.overrideSorting = true;
		Cv.sortingOrder = (keepOrder == true ? currentOrder : sortOrder);

		renderers = gameObject.GetComponentsInChildren<Renderer>(true);
		for (int i = 0; i < renderers.Length; i++)
			renderers[i].sortingOrder = (keepOrder == true ? currentOrder : sortOrder);
	}
}
//-------------------------------------------------------------------------------------------------

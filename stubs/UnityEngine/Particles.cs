// Stand-in for the Unity engine's ParticleSystem: the modules keep the values given; no particles are simulated.
using System;

namespace UnityEngine
{
	public enum ParticleSystemCurveMode { Constant = 0, Curve = 1, TwoCurves = 2, TwoConstants = 3 }
	public enum ParticleSystemGradientMode { Color = 0, Gradient = 1, TwoColors = 2, TwoGradients = 3, RandomColor = 4 }
	public struct MinMaxCurve
	{
		public ParticleSystemCurveMode mode { get; set; }
		public float constant { get { return constantMax; } set { constantMax = value; } }
		public float constantMin { get; set; }
		public float constantMax { get; set; }
		public float curveMultiplier { get; set; }
		public AnimationCurve curve { get; set; }

		public MinMaxCurve(float constant) : this() { mode = ParticleSystemCurveMode.Constant; constantMax = constant; constantMin = constant; curveMultiplier = 1f; }
		public MinMaxCurve(float min, float max) : this() { mode = ParticleSystemCurveMode.TwoConstants; constantMin = min; constantMax = max; curveMultiplier = 1f; }
		/// <summary>
		/// In TwoConstants or TwoCurves mode this stub always returns constantMax. It never blends
		/// between the two values or evaluates a second curve.
		/// </summary>
		public float Evaluate(float time) { return mode == ParticleSystemCurveMode.Curve && curve != null ? curve.Evaluate(time) * curveMultiplier : constantMax; }
		public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
	}

	public struct MinMaxGradient
	{
		public ParticleSystemGradientMode mode { get; set; }
		public Color color { get { return colorMax; } set { colorMax = value; } }
		public Color colorMin { get; set; }
		public Color colorMax { get; set; }
		public Gradient gradient { get; set; }

		public MinMaxGradient(Color color) : this() { mode = ParticleSystemGradientMode.Color; colorMin = color; colorMax = color; }
		public MinMaxGradient(Color min, Color max) : this() { mode = ParticleSystemGradientMode.TwoColors; colorMin = min; colorMax = max; }
		public Color Evaluate(float time) { return mode == ParticleSystemGradientMode.Gradient && gradient != null ? gradient.Evaluate(time) : colorMax; }
		public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
	}

	public sealed class ParticleSystemRenderer : Renderer
	{
		public Mesh mesh { get; set; }
		public float lengthScale { get; set; } = 2f;
		public float velocityScale { get; set; }
		public float maxParticleSize { get; set; } = 0.5f;
	}

	public sealed class ParticleSystem : Component
	{
		internal class Values
		{
			public float duration = 5f, simulationSpeed = 1f;
			public bool loop = true, playOnAwake = true, prewarm;
			public MinMaxCurve startDelay = 0f, startLifetime = 5f, startSpeed = 5f, startSize = 1f, startRotation = 0f, gravityModifier = 0f;
			public MinMaxGradient startColor = Color.white;
			public int maxParticles = 1000;
			public bool emissionEnabled = true;
			public MinMaxCurve rateOverTime = 10f, rateOverDistance = 0f;
		}

		readonly Values _v = new Values();
		Particle[] _particles = new Particle[0];
		bool _playing, _paused, _emitting;
		float _startedAt;

		public struct Particle
		{
			public Vector3 position { get; set; }
			public Vector3 velocity { get; set; }
			public float remainingLifetime { get; set; }
			public float startLifetime { get; set; }
			public float startSize { get; set; }
			public Vector3 startSize3D { get; set; }
			public Color32 startColor { get; set; }
			public float rotation { get; set; }
			public uint randomSeed { get; set; }
		}

		public struct MainModule
		{
			readonly Values _v;
			internal MainModule(Values v) { _v = v; }
			public float duration { get { return _v.duration; } set { _v.duration = value; } }
			public bool loop { get { return _v.loop; } set { _v.loop = value; } }
			public bool prewarm { get { return _v.prewarm; } set { _v.prewarm = value; } }
			public bool playOnAwake { get { return _v.playOnAwake; } set { _v.playOnAwake = value; } }
			public float simulationSpeed { get { return _v.simulationSpeed; } set { _v.simulationSpeed = value; } }
			public MinMaxCurve startDelay { get { return _v.startDelay; } set { _v.startDelay = value; } }
			/// <summary>
			/// The Multiplier properties in this stub always read and write the constant
			/// (constantMax). They never touch curveMultiplier or constantMin. So in Curve mode
			/// they have no effect on Evaluate, while in Unity they set the curve multiplier in
			/// that mode.
			/// </summary>
			public float startDelayMultiplier { get { return _v.startDelay.constant; } set { MinMaxCurve c = _v.startDelay; c.constant = value; _v.startDelay = c; } }
			public MinMaxCurve startLifetime { get { return _v.startLifetime; } set { _v.startLifetime = value; } }
			public float startLifetimeMultiplier { get { return _v.startLifetime.constant; } set { MinMaxCurve c = _v.startLifetime; c.constant = value; _v.startLifetime = c; } }
			public MinMaxCurve startSpeed { get { return _v.startSpeed; } set { _v.startSpeed = value; } }
			public float startSpeedMultiplier { get { return _v.startSpeed.constant; } set { MinMaxCurve c = _v.startSpeed; c.constant = value; _v.startSpeed = c; } }
			public MinMaxCurve startSize { get { return _v.startSize; } set { _v.startSize = value; } }
			public float startSizeMultiplier { get { return _v.startSize.constant; } set { MinMaxCurve c = _v.startSize; c.constant = value; _v.startSize = c; } }
			public MinMaxCurve startRotation { get { return _v.startRotation; } set { _v.startRotation = value; } }
			public MinMaxCurve gravityModifier { get { return _v.gravityModifier; } set { _v.gravityModifier = value; } }
			public MinMaxGradient startColor { get { return _v.startColor; } set { _v.startColor = value; } }
			public int maxParticles { get { return _v.maxParticles; } set { _v.maxParticles = value; } }
		}

		public MainModule main { get { return new MainModule(_v); } }

		public float duration { get { return _v.duration; } }
		public bool loop { get { return _v.loop; } set { _v.loop = value; } }
		public float playbackSpeed { get { return _v.simulationSpeed; } set { _v.simulationSpeed = value; } }
		public float startDelay { get { return _v.startDelay.constant; } set { _v.startDelay = value; } }
		public float startLifetime { get { return _v.startLifetime.constant; } set { _v.startLifetime = value; } }
		public float startSpeed { get { return _v.startSpeed.constant; } set { _v.startSpeed = value; } }
		public float startSize { get { return _v.startSize.constant; } set { _v.startSize = value; } }
		public Color startColor { get { return _v.startColor.color; } set { _v.startColor = value; } }
		public bool playOnAwake { get { return _v.playOnAwake; } set { _v.playOnAwake = value; } }
		public bool enableEmission { get { return _v.emissionEnabled; } set { _v.emissionEnabled = value; } }
		public float emissionRate { get { return _v.rateOverTime.constant; } set { _v.rateOverTime = value; } }
		public int maxParticles { get { return _v.maxParticles; } set { _v.maxParticles = value; } }
		public float time { get; set; }
		public uint randomSeed { get; set; }
		public bool useAutoRandomSeed { get; set; } = true;

		public int particleCount { get { return _particles.Length; } }
		/// <summary>
		/// A non-looping system counts as playing for duration plus start delay plus start lifetime
		/// of Time.time since Play, with simulationSpeed ignored. For example, with the defaults of
		/// 5, 0 and 5 it stops at 10 seconds. Unity ends it when emission has finished and no
		/// particles are left.
		/// </summary>
		public bool isPlaying { get { return _playing && !_paused && (_v.loop || Time.time - _startedAt < _v.duration + _v.startDelay.constant + _v.startLifetime.constant); } }
		public bool isEmitting { get { return _emitting && isPlaying; } }
		public bool isStopped { get { return !isPlaying && !_paused; } }
		public bool isPaused { get { return _paused; } }

		ParticleSystem[] Systems(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
			{
				if (!ps._playing || !ps.isPlaying) ps._startedAt = Time.time;
				ps._playing = ps._emitting = true;
				ps._paused = false;
			}
		}
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (ParticleSystem ps in Systems(withChildren)) ps._playing = ps._emitting = ps._paused = false; }
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { foreach (ParticleSystem ps in Systems(withChildren)) if (ps._playing) ps._paused = true; }
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) { foreach (ParticleSystem ps in Systems(withChildren)) ps._particles = new Particle[0]; }
		public void Simulate(float t) { Simulate(t, true, true); }
		public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }
		public void Simulate(float t, bool withChildren, bool restart) { Simulate(t, withChildren, restart, true); }
		/// <summary>
		/// Simulate only moves time forward and leaves the system paused. No particles are
		/// produced, and fixedTimeStep is ignored.
		/// </summary>
		public void Simulate(float t, bool withChildren, bool restart, bool fixedTimeStep)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
			{
				if (restart) { ps._particles = new Particle[0]; ps.time = 0f; }
				ps.time += t;
				ps._playing = false;
				ps._paused = true;
			}
		}
		public bool IsAlive() { return IsAlive(true); }
		public bool IsAlive(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren)) if (ps.isPlaying || ps._particles.Length > 0) return true;
			return false;
		}
		public void Emit(int count)
		{
			// Emitted particles take only the constant start values at the transform's position,
			// with zero velocity and no randomness. With no update they never age, so
			// particleCount drops only through Clear, SetParticles or a restarting Simulate.
			int n = Math.Min(_v.maxParticles, _particles.Length + Math.Max(0, count));
			int old = _particles.Length;
			Array.Resize(ref _particles, n);
			for (int i = old; i < n; i++)
			{
				Particle p = new Particle();
				p.position = transform.position;
				p.startLifetime = p.remainingLifetime = _v.startLifetime.constant;
				p.startSize = _v.startSize.constant;
				p.startColor = _v.startColor.color;
				_particles[i] = p;
			}
		}
		public int GetParticles(Particle[] particles)
		{
			int n = Math.Min(particles.Length, _particles.Length);
			Array.Copy(_particles, particles, n);
			return n;
		}
		public void SetParticles(Particle[] particles, int size)
		{
			_particles = new Particle[Math.Max(0, Math.Min(size, particles.Length))];
			Array.Copy(particles, _particles, _particles.Length);
		}
		public void SetParticles(Particle[] particles) { SetParticles(particles, particles.Length); }
	}
}

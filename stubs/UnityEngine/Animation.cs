// Stand-in for the Unity engine's animation (Animator, AnimatorStateInfo, clips, legacy Animation): states and parameters are what the code set; nothing is played, only state time runs.
// A ".controller" asset is text, one entry a line: "state <Name> <Clip> <seconds> [loop]" (the first state is the layer's default) and
// "behaviour <TypeName>" (a StateMachineBehaviour on the base layer's state machine, called for every state).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine
{
	public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }
	public sealed class AnimationClip : Object
	{
		public AnimationClip() { name = ""; }

		public float length { get; set; }
		public float frameRate { get; set; } = 60f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; }
		public bool isLooping { get { return wrapMode == WrapMode.Loop; } }
		public Bounds localBounds { get; set; }
		/// <summary>
		/// SampleAnimation has an empty body in this stub, so the GameObject is never posed; Unity
		/// samples the clip onto the object at the given time.
		/// </summary>
		public void SampleAnimation(GameObject go, float time) { }
	}

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips { get; internal set; } = new AnimationClip[0];
		internal readonly List<(string name, AnimationClip clip)> _states = new List<(string, AnimationClip)>();
		internal readonly List<Type> _behaviourTypes = new List<Type>();

		internal static RuntimeAnimatorController Read(string name, string text)
		{
			RuntimeAnimatorController c = new RuntimeAnimatorController { name = name };
			List<AnimationClip> clips = new List<AnimationClip>();
			foreach (string line in text.Split('\n'))
			{
				string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (w.Length == 0 || w[0].StartsWith("#")) continue;
				if (w[0] == "state" && w.Length >= 4)
				{
					AnimationClip clip = clips.Find(k => k.name == w[2]);
					if (clip == null)
					{
						clip = new AnimationClip { name = w[2], length = float.Parse(w[3], CultureInfo.InvariantCulture), wrapMode = Array.IndexOf(w, "loop") > 3 ? WrapMode.Loop : WrapMode.Once };
						clips.Add(clip);
					}
					c._states.Add((w[1], clip));
				}
				else if (w[0] == "behaviour" && w.Length == 2 && ViewReader.FindType(w[1]) is Type t && typeof(StateMachineBehaviour).IsAssignableFrom(t)) c._behaviourTypes.Add(t);
				else Application.Log("Controller " + name + ": can't read " + line.Trim(), "", LogType.Warning);
			}
			c.animationClips = clips.ToArray();
			return c;
		}
	}

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public struct AnimatorStateInfo
	{
		internal int _fullPath;
		internal int _shortName;
		internal int _tag;
		internal float _normalizedTime;
		internal float _length;
		internal float _speed;
		internal bool _loop;

		public int fullPathHash { get { return _fullPath; } }
		public int nameHash { get { return _fullPath; } }
		public int shortNameHash { get { return _shortName; } }
		public int tagHash { get { return _tag; } }
		public float normalizedTime { get { return _normalizedTime; } }
		public float length { get { return _length; } }
		public float speed { get { return _speed; } }
		/// <summary>
		/// This is always 1 in this stub, while Unity returns the value of the state's speed
		/// multiplier parameter.
		/// </summary>
		public float speedMultiplier { get { return 1f; } }
		public bool loop { get { return _loop; } }
		public bool IsName(string name) { int h = Animator.StringToHash(name); return h == _fullPath || h == _shortName; }
		public bool IsTag(string tag) { return Animator.StringToHash(tag) == _tag; }
	}

	public struct AnimatorClipInfo
	{
		internal AnimationClip _clip;
		internal float _weight;
		public AnimationClip clip { get { return _clip; } }
		public float weight { get { return _weight; } }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<int, object> _params = new Dictionary<int, object>();
		readonly Dictionary<int, float> _layerWeights = new Dictionary<int, float>();
		readonly Dictionary<int, (string name, float time, float at)> _states = new Dictionary<int, (string, float, float)>();
		[NonSerialized] List<StateMachineBehaviour> _behaviours;
		RuntimeAnimatorController _controller;
		float _speed = 1f;

		public RuntimeAnimatorController runtimeAnimatorController { get { return _controller; } set { _controller = value; _behaviours = null; _states.Clear(); } }
		public float speed
		{
			get { return _speed; }
			set
			{
				foreach (int layer in new List<int>(_states.Keys)) _states[layer] = (_states[layer].name, TimeOf(_states[layer]), Time.time);
				_speed = value;
			}
		}
		public bool applyRootMotion { get; set; }
		public AnimatorCullingMode cullingMode { get; set; }
		public bool keepAnimatorControllerStateOnDisable { get; set; }
		public bool fireEvents { get; set; } = true;
		public bool logWarnings { get; set; } = true;
		public float playbackTime { get; set; }
		public bool isInitialized { get { return _controller != null; } }
		public bool hasBoundPlayables { get { return _controller != null; } }
		/// <summary>
		/// The layer count is fixed at 1 in this stub, while Unity returns the number of layers in
		/// the assigned controller.
		/// </summary>
		public int layerCount { get { return 1; } }

		static readonly uint[] s_crc = BuildCrc();
		static uint[] BuildCrc()
		{
			uint[] t = new uint[256];
			for (uint i = 0; i < 256; i++)
			{
				uint c = i;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
				t[i] = c;
			}
			return t;
		}
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in Encoding.UTF8.GetBytes(name ?? "")) crc = s_crc[(crc ^ b) & 0xFF] ^ (crc >> 8);
			return (int)(crc ^ 0xFFFFFFFF);
		}

		AnimationClip ClipOf(string stateName)
		{
			if (_controller == null || stateName == null) return null;
			string shortName = stateName.Substring(stateName.LastIndexOf('.') + 1);
			foreach ((string name, AnimationClip clip) s in _controller._states)
				if (s.name == shortName) return s.clip;
			foreach (AnimationClip c in _controller.animationClips)
				if (c != null && c.name == shortName) return c;
			return null;
		}

		float TimeOf((string name, float time, float at) s)
		{
			AnimationClip c = ClipOf(s.name);
			return c != null && c.length > 0f ? s.time + (Time.time - s.at) * _speed / c.length : s.time;
		}

		bool Current(int layer, out (string name, float time, float at) s)
		{
			if (!_states.TryGetValue(layer, out s) && layer == 0 && _controller != null && _controller._states.Count > 0)
			{
				s = _states[0] = (_controller._states[0].name, 0f, Time.time);
				foreach (StateMachineBehaviour b in Behaviours().ToArray()) b.OnStateEnter(this, Info(0, s), 0);
			}
			return s.name != null;
		}

		AnimatorStateInfo Info(int layer, (string name, float time, float at) s)
		{
			AnimatorStateInfo i = new AnimatorStateInfo();
			if (s.name == null) return i;
			bool full = s.name.IndexOf('.') >= 0;
			i._fullPath = StringToHash(full ? s.name : "Base Layer." + s.name);
			i._shortName = StringToHash(s.name.Substring(s.name.LastIndexOf('.') + 1));
			i._normalizedTime = TimeOf(s);
			AnimationClip c = ClipOf(s.name);
			i._length = c != null ? c.length : 0f;
			i._loop = c != null && c.isLooping;
			i._speed = 1f;
			return i;
		}

		List<StateMachineBehaviour> Behaviours()
		{
			if (_behaviours == null)
			{
				_behaviours = new List<StateMachineBehaviour>();
				if (_controller != null)
					foreach (Type t in _controller._behaviourTypes)
						_behaviours.Add((StateMachineBehaviour)ScriptableObject.CreateInstance(t));
			}
			return _behaviours;
		}

		void Enter(string stateName, int layer, float normalizedTime, bool transition)
		{
			if (layer < 0) layer = 0;
			(string name, float time, float at) old = default;
			bool had = Current(layer, out old);
			if (float.IsNegativeInfinity(normalizedTime) || float.IsNaN(normalizedTime)) normalizedTime = had && old.name == stateName ? TimeOf(old) : 0f;
			_states[layer] = (stateName, normalizedTime, Time.time);
			if (had && old.name == stateName && !transition) return;
			foreach (StateMachineBehaviour b in Behaviours().ToArray()) b.OnStateEnter(this, Info(layer, _states[layer]), layer);
			if (had)
				foreach (StateMachineBehaviour b in Behaviours().ToArray()) b.OnStateExit(this, Info(layer, old), layer);
		}

		public void Play(string stateName) { Enter(stateName, 0, float.NegativeInfinity, false); }
		public void Play(string stateName, int layer) { Enter(stateName, layer, float.NegativeInfinity, false); }
		public void Play(string stateName, int layer, float normalizedTime) { Enter(stateName, layer, normalizedTime, false); }
		public void Play(int stateNameHash) { Play(stateNameHash, 0, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }
		/// <summary>
		/// In this stub, a hash that matches no state or clip enters a state named "#" plus the
		/// hash. Unity warns that the state could not be found and keeps the current state.
		/// </summary>
		public void Play(int stateNameHash, int layer, float normalizedTime) { Enter(NameOf(stateNameHash), layer, normalizedTime, false); }
		public void PlayInFixedTime(string stateName, int layer = 0, float fixedTime = float.NegativeInfinity) { Enter(stateName, layer, fixedTime, false); }
		/// <summary>
		/// The CrossFade overloads switch to the new state at once and ignore the transition
		/// duration, while Unity blends over that time.
		/// </summary>
		public void CrossFade(string stateName, float normalizedTransitionDuration) { Enter(stateName, 0, float.NegativeInfinity, true); }
		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) { Enter(stateName, layer, float.NegativeInfinity, true); }
		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset) { Enter(stateName, layer, normalizedTimeOffset, true); }
		public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) { Enter(NameOf(stateHashName), layer, normalizedTimeOffset, true); }
		public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f) { Enter(stateName, layer, fixedTimeOffset, true); }

		string NameOf(int hash)
		{
			if (_controller != null)
			{
				foreach ((string name, AnimationClip clip) s in _controller._states)
					if (StringToHash(s.name) == hash || StringToHash("Base Layer." + s.name) == hash) return s.name;
				foreach (AnimationClip c in _controller.animationClips)
					if (c != null && (StringToHash(c.name) == hash || StringToHash("Base Layer." + c.name) == hash)) return c.name;
			}
			return "#" + hash;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			(string name, float time, float at) s;
			return Current(layerIndex, out s) ? Info(layerIndex, s) : new AnimatorStateInfo();
		}
		/// <summary>
		/// The next-state info is always empty in this stub, because no transition is ever in
		/// progress; Unity fills it during a transition.
		/// </summary>
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
		{
			(string name, float time, float at) s;
			AnimationClip c = Current(layerIndex, out s) ? ClipOf(s.name) : null;
			if (c == null) return new AnimatorClipInfo[0];
			AnimatorClipInfo i = new AnimatorClipInfo();
			i._clip = c;
			i._weight = 1f;
			return new[] { i };
		}
		public AnimatorClipInfo[] GetNextAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }
		/// <summary>
		/// This always returns false in this stub, while Unity returns true while a cross-fade or
		/// transition runs.
		/// </summary>
		public bool IsInTransition(int layerIndex) { return false; }
		public bool HasState(int layerIndex, int stateID) { return NameOf(stateID)[0] != '#'; }

		public T GetBehaviour<T>() where T : StateMachineBehaviour
		{
			foreach (StateMachineBehaviour b in Behaviours()) if (b is T t) return t;
			return null;
		}
		public T[] GetBehaviours<T>() where T : StateMachineBehaviour
		{
			List<T> r = new List<T>();
			foreach (StateMachineBehaviour b in Behaviours()) if (b is T t) r.Add(t);
			return r.ToArray();
		}

		T Param<T>(int id) { object v; return _params.TryGetValue(id, out v) && v is T t ? t : default(T); }
		/// <summary>
		/// A trigger stays true here until ResetTrigger is called, because this stub has no
		/// transitions to consume it; in Unity a transition that uses a trigger resets it.
		/// </summary>
		public void SetTrigger(string name) { _params[StringToHash(name)] = true; }
		public void SetTrigger(int id) { _params[id] = true; }
		public void ResetTrigger(string name) { _params[StringToHash(name)] = false; }
		public void ResetTrigger(int id) { _params[id] = false; }
		public void SetBool(string name, bool value) { _params[StringToHash(name)] = value; }
		public void SetBool(int id, bool value) { _params[id] = value; }
		public bool GetBool(string name) { return Param<bool>(StringToHash(name)); }
		public bool GetBool(int id) { return Param<bool>(id); }
		public void SetFloat(string name, float value) { _params[StringToHash(name)] = value; }
		public void SetFloat(int id, float value) { _params[id] = value; }
		/// <summary>
		/// The damped overload ignores dampTime and deltaTime and sets the value at once in this
		/// stub, while Unity moves the value toward the target over the damping time.
		/// </summary>
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
		public float GetFloat(string name) { return Param<float>(StringToHash(name)); }
		public float GetFloat(int id) { return Param<float>(id); }
		public void SetInteger(string name, int value) { _params[StringToHash(name)] = value; }
		public void SetInteger(int id, int value) { _params[id] = value; }
		public int GetInteger(string name) { return Param<int>(StringToHash(name)); }
		public int GetInteger(int id) { return Param<int>(id); }
		public float GetLayerWeight(int layerIndex) { float w; return _layerWeights.TryGetValue(layerIndex, out w) ? w : (layerIndex == 0 ? 1f : 0f); }
		public void SetLayerWeight(int layerIndex, float weight) { _layerWeights[layerIndex] = weight; }
		/// <summary>
		/// Only "Base Layer" is known in this stub, so any other name gives -1, while Unity looks
		/// the name up among the controller's layers.
		/// </summary>
		public int GetLayerIndex(string layerName) { return layerName == "Base Layer" ? 0 : -1; }
		public string GetLayerName(int layerIndex) { return layerIndex == 0 ? "Base Layer" : ""; }

		/// <summary>
		/// Update has an empty body in this stub: state time follows Time.time and not the delta
		/// passed in, while Unity steps the animator by the given delta.
		/// </summary>
		public void Update(float deltaTime) { }
		public void Rebind() { _states.Clear(); _params.Clear(); }
		public void StartPlayback() { }
		public void StopPlayback() { }
		public void StartRecording(int frameCount) { }
		public void StopRecording() { }
	}

	public sealed class AnimationState
	{
		internal AnimationState(AnimationClip clip, string name) { this.clip = clip; this.name = name; wrapMode = clip != null ? clip.wrapMode : WrapMode.Default; }

		public AnimationClip clip { get; private set; }
		public string name { get; set; }
		public bool enabled { get; set; }
		public float weight { get; set; }
		public WrapMode wrapMode { get; set; }
		public float time { get; set; }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
		public float speed { get; set; } = 1f;
		public float normalizedSpeed { get { return length > 0f ? speed / length : 0f; } set { speed = value * length; } }
		public float length { get { return clip != null ? clip.length : 0f; } }
		public int layer { get; set; }
		internal float _startedAt;
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> _states = new List<AnimationState>();
		AnimationClip _clip;

		public AnimationClip clip { get { return _clip; } set { _clip = value; if (value != null && this[value.name] == null) AddClip(value, value.name); } }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public bool animatePhysics { get; set; }
		public bool isPlaying { get { return _states.Exists(IsPlayingState); } }

		bool IsPlayingState(AnimationState s) { return s.enabled && (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong || s.wrapMode == WrapMode.ClampForever || Time.time - s._startedAt < s.length); }

		public AnimationState this[string name] { get { return _states.Find(s => s.name == name); } }

		public void AddClip(AnimationClip clip, string newName)
		{
			_states.RemoveAll(s => s.name == newName);
			_states.Add(new AnimationState(clip, newName));
		}
		public void RemoveClip(string clipName) { _states.RemoveAll(s => s.name == clipName); }
		public void RemoveClip(AnimationClip clip) { _states.RemoveAll(s => s.clip == clip); }
		public int GetClipCount() { return _states.Count; }
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s != null ? s.clip : null; }

		public bool Play() { return _clip != null && Play(_clip.name); }
		public bool Play(string animation)
		{
			AnimationState st = this[animation];
			if (st == null) return false;
			foreach (AnimationState s in _states) s.enabled = false;
			st.enabled = true;
			st.weight = 1f;
			st._startedAt = Time.time;
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		/// <summary>
		/// The fade length is ignored in this stub and the clip starts at once, while Unity fades
		/// the other states out over that time.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		/// <summary>
		/// In this stub the clip starts at once and the existing state is returned. Unity waits for
		/// the current clip to end and returns a new copy of the state.
		/// </summary>
		public AnimationState PlayQueued(string animation) { Play(animation); return this[animation]; }
		public AnimationState CrossFadeQueued(string animation) { return PlayQueued(animation); }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && IsPlayingState(s); }
		public void Stop() { foreach (AnimationState s in _states) s.enabled = false; }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) s.enabled = false; }
		/// <summary>
		/// The Rewind, Sample and Blend methods have empty bodies in this stub. In Unity, Rewind
		/// sets state times to zero, Sample applies the current pose, and Blend changes a state's
		/// weight.
		/// </summary>
		public void Rewind() { }
		public void Rewind(string name) { }
		public void Sample() { }
		public void Blend(string animation) { }

		public IEnumerator GetEnumerator() { return _states.ToArray().GetEnumerator(); }
	}
}

// Stand-in for the Unity engine's audio (AudioSource, AudioClip, AudioListener, AudioMixer): keeps the values given and plays nothing.
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }
	public sealed class AudioClip : Object
	{
		AudioClip() { }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip c = new AudioClip();
			c.name = name;
			c.samples = lengthSamples;
			c.channels = channels;
			c.frequency = frequency;
			return c;
		}

		public int samples { get; private set; }
		public int channels { get; private set; } = 1;
		public int frequency { get; private set; } = 44100;
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
		public bool LoadAudioData() { return true; }
		public bool UnloadAudioData() { return true; }
	}

	public sealed class AudioSource : Behaviour
	{
		float _endsAt = -1f;
		bool _paused;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public int priority { get; set; } = 128;
		public float spatialBlend { get; set; }
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public float dopplerLevel { get; set; } = 1f;
		public float panStereo { get; set; }
		public AudioRolloffMode rolloffMode { get; set; }
		public bool ignoreListenerPause { get; set; }
		public bool ignoreListenerVolume { get; set; }
		public bool bypassEffects { get; set; }
		public AudioMixerGroup outputAudioMixerGroup { get; set; }

		public bool isPlaying
		{
			get
			{
				// A null or zero-length clip counts as playing until Stop is called, whereas Unity
				// plays nothing without a clip. A looping clip counts as playing until Stop. Any
				// other clip ends once unscaledTime passes its length divided by |pitch|.
				if (_endsAt < 0f || _paused) return false;
				if (loop || clip == null || clip.length <= 0f) return true;
				if (Time.unscaledTime >= _endsAt) _endsAt = -1f;
				return _endsAt >= 0f;
			}
		}
		/// <summary>
		/// Only stored and never advanced during playback, unlike Unity's playback position.
		/// </summary>
		public float time { get; set; }

		public void Play() { Play(0UL); }
		public void Play(ulong delay)
		{
			_paused = false;
			// The delay argument is ignored, whereas Unity delays the start by that many samples.
			float len = clip != null ? clip.length / Math.Max(0.01f, Math.Abs(pitch)) : 0f;
			_endsAt = Time.unscaledTime + len;
		}
		public void PlayDelayed(float delay) { Play(); _endsAt += delay; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public void Stop() { _endsAt = -1f; _paused = false; }
		public void Pause() { if (_endsAt >= 0f) _paused = true; }
		public void UnPause() { _paused = false; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object
	{
		internal AudioMixerGroup(AudioMixer mixer, string name) { audioMixer = mixer; this.name = name; }
		public AudioMixer audioMixer { get; private set; }
	}

	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> _params = new Dictionary<string, float>();
		readonly List<AudioMixerGroup> _groups = new List<AudioMixerGroup>();

		public AudioMixer() { name = "AudioMixer"; _groups.Add(new AudioMixerGroup(this, "Master")); }

		public AudioMixerGroup outputAudioMixerGroup { get; set; }
		public AudioMixerGroup AddGroup(string name) { AudioMixerGroup g = new AudioMixerGroup(this, name); _groups.Add(g); return g; }
		public AudioMixerGroup[] FindMatchingGroups(string subPath)
		{
			if (string.IsNullOrEmpty(subPath)) return _groups.ToArray();
			return _groups.FindAll(g => g.name.IndexOf(subPath, StringComparison.OrdinalIgnoreCase) >= 0).ToArray();
		}
		public bool SetFloat(string name, float value) { _params[name] = value; return true; }
		public bool GetFloat(string name, out float value) { return _params.TryGetValue(name, out value); }
		public bool ClearFloat(string name) { return _params.Remove(name); }
	}
}

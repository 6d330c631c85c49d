// Stand-in for the Cinema Director cutscene library (CinemaDirector): a Cutscene that runs the timeline items under it on the engine's frames, the item bases and the attribute.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CinemaDirector
{
	public enum CutsceneItemGenre { None, GlobalItem, ActorItem, TransitionItem, EntityItem, CurveClipItem, MultiActorCurveClipItem, CameraShotItem, AudioClipItem }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class CutsceneItemAttribute : Attribute
	{
		public string Category { get; private set; }
		public string Label { get; private set; }
		public CutsceneItemGenre[] Genres { get; private set; }

		public CutsceneItemAttribute(string category, string label, params CutsceneItemGenre[] genres)
		{
			Category = category;
			Label = label;
			Genres = genres;
		}
	}

	public abstract class TimelineItem : MonoBehaviour
	{
		[SerializeField]
		protected float firetime;

		public float Firetime { get { return firetime; } set { firetime = value; } }

		public virtual void Initialize() { }
		public virtual void Stop() { }
	}

	public abstract class TimelineAction : TimelineItem
	{
		[SerializeField]
		protected float duration;

		public float Duration { get { return duration; } set { duration = value; } }
		public float EndTime { get { return firetime + duration; } }

		public abstract void Trigger();
		public virtual void UpdateTime(float time, float deltaTime) { }
		public abstract void End();
		public virtual void ReverseTrigger() { }
		public virtual void ReverseEnd() { }
		public virtual void SetTime(float time, float deltaTime) { }
	}

	public abstract class CinemaGlobalAction : TimelineAction
	{
	}

	public class CinemaShot : TimelineAction
	{
		public static Camera _last_shot_camera;
		public Camera shotCamera;

		/// <summary>
		/// This stub only records the camera, whereas the library's CinemaShot activates the shot
		/// camera on Trigger and deactivates it on End; here no camera is switched.
		/// </summary>
		public override void Trigger() { _last_shot_camera = shotCamera; }
		public override void End() { }
	}

	public abstract class CinemaGlobalEvent : TimelineItem
	{
		public abstract void Trigger();
		public virtual void Reverse() { }
	}

	public class Cutscene : MonoBehaviour
	{
		public enum CutsceneState { Inactive, Playing, PreviewPlaying, Scrubbing, Paused }

		[SerializeField]
		float duration = 30f;
		[SerializeField]
		bool isLooping;
		[SerializeField]
		bool isSkippable = true;

		public float playbackSpeed = 1f;

		float _runningTime;
		CutsceneState _state = CutsceneState.Inactive;
		TimelineItem[] _items = new TimelineItem[0];
		readonly HashSet<TimelineItem> _started = new HashSet<TimelineItem>();
		readonly HashSet<TimelineItem> _ended = new HashSet<TimelineItem>();

		public float Duration { get { return duration; } set { duration = value; } }
		public float RunningTime { get { return _runningTime; } set { SetRunningTime(value); } }
		public CutsceneState State { get { return _state; } }
		public bool IsLooping { get { return isLooping; } set { isLooping = value; } }
		public bool IsSkippable { get { return isSkippable; } set { isSkippable = value; } }

		public void Play()
		{
			if (_state == CutsceneState.Inactive)
			{
				_items = GetComponentsInChildren<TimelineItem>(true);
				Array.Sort(_items, (a, b) => a.Firetime.CompareTo(b.Firetime));
				foreach (TimelineItem item in _items) item.Initialize();
				_runningTime = 0f;
				_started.Clear();
				_ended.Clear();
				_state = CutsceneState.Playing;
				Advance(0f, 0f, false);
			}
			else if (_state == CutsceneState.Paused)
			{
				_state = CutsceneState.Playing;
			}
		}

		public void Pause() { if (_state == CutsceneState.Playing) _state = CutsceneState.Paused; }

		public void Skip()
		{
			if (!isSkippable || _state == CutsceneState.Inactive) return;
			SetRunningTime(duration);
			Stop();
		}

		public void Stop()
		{
			foreach (TimelineItem item in _items)
				if (item != null && _started.Contains(item)) item.Stop();
			_started.Clear();
			_ended.Clear();
			_runningTime = 0f;
			_state = CutsceneState.Inactive;
		}

		public void SetRunningTime(float time)
		{
			if (_state == CutsceneState.Inactive) return;
			Advance(Mathf.Clamp(time, 0f, duration), 0f, true);
		}

		void Update()
		{
			if (_state != CutsceneState.Playing) return;
			float dt = Time.deltaTime * playbackSpeed;
			Advance(Mathf.Min(_runningTime + dt, duration), dt, false);
			if (_state == CutsceneState.Playing && _runningTime >= duration)
			{
				Stop();
				if (isLooping) Play();
			}
		}


		void Advance(float time, float dt, bool scrub)
		{
			_runningTime = time;
			foreach (TimelineItem item in _items)
			{
				if (item == null) continue;
				bool started = _started.Contains(item);
				if (item is CinemaGlobalEvent ev)
				{
					if (!started && time >= ev.Firetime) { _started.Add(ev); ev.Trigger(); }
					else if (started && time < ev.Firetime) { _started.Remove(ev); ev.Reverse(); }
					continue;
				}
				TimelineAction action = item as TimelineAction;
				if (action == null) continue;
				bool ended = _ended.Contains(action);
				if (started && time < action.Firetime)
				{
					if (ended) { _ended.Remove(action); action.ReverseEnd(); }
					_started.Remove(action);
					action.ReverseTrigger();
					continue;
				}
				if (ended && time < action.EndTime)
				{
					_ended.Remove(action);
					action.ReverseEnd();
					ended = false;
				}
				if (!started && time >= action.Firetime)
				{
					_started.Add(action);
					action.Trigger();
					started = true;
				}
				if (started && !ended)
				{
					if (time >= action.EndTime && time > action.Firetime)
					{
						_ended.Add(action);
						action.End();
					}
					else if (scrub) action.SetTime(time - action.Firetime, dt);
					else action.UpdateTime(time - action.Firetime, dt);
				}
			}
		}
	}
}

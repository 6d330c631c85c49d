/*
 * Defines timeline items for the CinemaDirector cutscene sequencer: a one-shot audio event, title,
 * chat and nickname UI actions that forward to the fcCutsceneManager singleton, and a fog
 * transition event. Each UI action opens its element in Trigger and closes it in End. Reverse
 * playback swaps the two, so ReverseTrigger closes and ReverseEnd reopens. The audio event records
 * its source in a static property shared by all instances. The fog event blends global
 * RenderSettings from their current values toward its targets over time.
 */
using UnityEngine;
using System.Collections;
using CinemaDirector;

namespace CinemaDirector
{
	[CutsceneItem( "Audio Source", "Play Clip At Talk", CutsceneItemGenre.GlobalItem )]
	public class PlayClipAtTalkEvent : CinemaGlobalEvent
	{
		public string    _audio_name;
		private AudioSource _audio_source;

//------------------------------------------------------------------------//
//	Property
//------------------------------------------------------------------------//
		public AudioClip    p_clip					{ get; set; }
		public static AudioSource p_last_source		{ get; private set; }

//------------------------------------------------------------------------//
//	Function
		public override void Stop()
		{
			if( _audio_source != null )
			{
				_audio_source.Stop();
			}
		}
		
		public override void Trigger()
		{
			// 오디오가 없을경우 로드해준다.	 
			if( p_clip == null )
			{
				// The clip is loaded lazily on the first trigger by appending ".ogg" to
				// _audio_name, then cached in p_clip. If the load returns null, the guard below
				// skips playback and the load is retried on the next trigger.
				p_clip = fcResourceManager.Load<AudioClip>( _audio_name + ".ogg", fcE_Preload_Type.None, true );
			}
			
			// The source is looked up on every trigger, so Stop acts on the source found by the
			// latest Trigger. Before any trigger, Stop does nothing.
			_audio_source = gameObject.GetComponent<AudioSource>();
			
			if( _audio_source != null && p_clip != null )
			{
				// Volume is zero when effects are muted, otherwise the sound manager's effect
				// volume. PlayOneShot lets repeated triggers overlap on the same source.
				_audio_source.PlayOneShot( 
					p_clip, fcSingleton<fcSoundManager>.Instance.isEFfectMute ? 0.0f : fcSingleton<fcSoundManager>.Instance.effectVolume );
				// Because this property is static, it holds the source from whichever instance
				// played most recently.
				p_last_source = _audio_source;
			}
		}
	}


	[CutsceneItem( "ChatBox", "BgTitle", CutsceneItemGenre.GlobalItem )]
	public class BgTitle : CinemaGlobalAction
	{
		public string titleKey = string.Empty;
		public string nameKey = string.Empty;


		private void Awake()
		{
		}

		public override void Trigger()
		{
			fcSingleton<fcCutsceneManager>.Instance.ShowBgTitle( titleKey, nameKey );
		}

		/// <summary>
		/// Playing backwards past the start hides the title, mirroring End.
		/// </summary>
		public override void ReverseTrigger()
		{
			End();
		}

		public override void UpdateTime( float time, float deltaTime )
		{
		}

		public override void SetTime( float time , float deltaTime  )
		{
		}

		public override void End()
		{
			fcSingleton<fcCutsceneManager>.Instance.CloseBgTitle();
		}

		/// <summary>
		/// Scrubbing backwards into the action from after its end shows the title again.
		/// </summary>
		public override void ReverseEnd()
		{
			Trigger();
		}

		public override void Stop()
		{
		}
	}
	
	[CutsceneItem( "ChatBox", "BossTitle", CutsceneItemGenre.GlobalItem )]
	public class BossTitle : CinemaGlobalAction
	{
		public string titleKey = string.Empty;
		public string nameKey = string.Empty;


		private void Awake()
		{
		}

		public override void Trigger()
		{
			fcSingleton<fcCutsceneManager>.Instance.ShowBossTitle( titleKey, nameKey );
		}

		public override void ReverseTrigger()
		{
			End();
		}

		public override void UpdateTime( float time, float deltaTime )
		{
		}

		public override void SetTime( float time , float deltaTime  )
		{
		}

		public override void End()
		{
			fcSingleton<fcCutsceneManager>.Instance.CloseBossTitle();
		}

		public override void ReverseEnd()
		{
			Trigger();
		}

		/// <summary>
		/// Unlike BgTitle, stopping the cutscene here also closes the title.
		/// </summary>
		public override void Stop()
		{
			fcSingleton<fcCutsceneManager>.Instance.CloseBossTitle();
		}
	}

	[CutsceneItem( "ChatBox", "ChatBox", CutsceneItemGenre.GlobalItem )]
	public class ChatBox : CinemaGlobalAction
	{
		public fcCutsceneManager.ChatBoxParam param = new fcCutsceneManager.ChatBoxParam();

		private void Awake()
		{
		}

		public override void Trigger()
		{
			// The action's EndTime is passed along with the parameters.
			fcSingleton<fcCutsceneManager>.Instance.ShowChatBox( param, EndTime );
		}

		public override void ReverseTrigger()
		{
			End();
		}

		public override void UpdateTime( float time, float deltaTime )
		{
		}

		public override void SetTime( float time , float deltaTime  )
		{
		}

		public override void End()
		{
			// Closing uses the same param instance that was used to show the box.
			fcSingleton<fcCutsceneManager>.Instance.CloseChatBox( param );
		}

		public override void ReverseEnd()
		{
			Trigger();
		}

		public override void Stop()
		{
		}
	}


	[CutsceneItem( "ChatBox", "NickNameBox", CutsceneItemGenre.GlobalItem )]
	public class NickNameBox : CinemaGlobalAction
	{
		private void Awake()
		{
		}

		public override void Trigger()
		{
			fcSingleton<fcCutsceneManager>.Instance.ShowNickNameBox();
		}

		public override void ReverseTrigger()
		{
			End();
		}

		public override void UpdateTime( float time, float deltaTime )
		{
		}

		public override void SetTime( float time , float deltaTime )
		{
		}

		public override void End()
		{
			fcSingleton<fcCutsceneManager>.Instance.CloseNickNameBox();
		}

		public override void ReverseEnd()
		{
			Trigger();
		}

		public override void Stop()
		{
		}
	}


	[CutsceneItem("Cutscene", "Set Fog", CutsceneItemGenre.GlobalItem)]
	public class fcFogEvent : CinemaGlobalEvent
	{
		public float _fog_start = 0f;
		public Color _fog_color = Color.white;
		public float _fog_density = 0.01f;
		public float _fog_end = 300f;
		
		/// <summary>
		/// This is the transition length in seconds, and s_time is its reciprocal. For example, 2
		/// gives 0.5, so the fog reaches its targets after about 2 seconds of frame time.
		/// </summary>
		public float _time_scale = 1f;

		public override void Trigger()
		{
			StartCoroutine(Update_Fog());
		}

		IEnumerator Update_Fog()
		{
			// Start values are captured once, so the blend begins from whatever fog is active when
			// the event triggers.
			Color start_color = RenderSettings.fogColor;
			float start_density = RenderSettings.fogDensity;
			float start_start = RenderSettings.fogStartDistance;
			float start_end = RenderSettings.fogEndDistance;
			float d_time = 0f;
			float s_time = 1f / _time_scale;

			while (d_time < 1f)
			{
				// Progress advances by frame time scaled by s_time and is clamped. The final step
				// therefore lands exactly on the targets and ends the loop.
				d_time += Time.deltaTime * s_time;
				d_time = Mathf.Clamp01(d_time);

				RenderSettings.fogColor = Color.Lerp(start_color, _fog_color, d_time);
				RenderSettings.fogDensity = Mathf.Lerp(start_density, _fog_density, d_time);
				RenderSettings.fogStartDistance = Mathf.Lerp(start_start, _fog_start, d_time);
				RenderSettings.fogEndDistance = Mathf.Lerp(start_end, _fog_end, d_time);
				
				// Each step waits at least 0.01 s, but progress follows Time.deltaTime rather than
				// this wait length.
				yield return new WaitForSeconds(0.01f);
			}
		}
	}
}

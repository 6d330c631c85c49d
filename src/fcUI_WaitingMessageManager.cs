/*
 * Waiting indicator that keeps one deadline for each packet type. Show records a deadline and
 * starts a coroutine that runs while any deadline is left. The coroutine sets the indicator
 * visible after 2 seconds of accumulated time and drops deadlines that have passed. When no
 * deadline is left, it hides the object and resets. Close removes a deadline early, and the
 * coroutine notices on its next frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class fcUI_WaitingMessageManager : MonoBehaviour {

	/// <summary>
	/// Default wait in seconds before a deadline expires.
	/// </summary>
	public const float _default_time = 10f;

	float _alphaElapsedTime;

	CanvasGroup _waitingMessageCanvasGroup;
	Text	_wait_message; 

	/// <summary>
	/// Set in Awake, so it is null until an instance has awakened, and the last one to awaken
	/// replaces it.
	/// </summary>
	private static fcUI_WaitingMessageManager _instance = null;
	public static fcUI_WaitingMessageManager instance
	{
		get{ return _instance; }
	}

	public bool p_isWaiting
	{
		get
		{
			// Waiting counts only when the object is active and the indicator has become visible,
			// that is, after the 2 second delay.
			if (gameObject.activeSelf == false)
				return false;

			if (_waitingMessageCanvasGroup.alpha == 0f)
				return false;

			return true;
		}
	}

	void Awake()
	{
		_instance = this;
		_waitingMessageCanvasGroup = gameObject.GetComponent<CanvasGroup>();

		// Comparing to false uses Unity's object-to-bool conversion, which is false for a missing
		// or destroyed component.
		if (_waitingMessageCanvasGroup == false)
		{
			_waitingMessageCanvasGroup = gameObject.AddComponent<CanvasGroup>();
		}
		_waitingMessageCanvasGroup.alpha = 0.0f;

		fcUIUtil.FindComponent<Text>(gameObject, "Text", ref _wait_message, false);
	}

	/// <summary>
	/// Each value is the time an entry expires; there is at most one entry for each packet type.
	/// </summary>
	Dictionary<fcPacketType, DateTime> _indicator_list = new Dictionary<fcPacketType, DateTime>();

	IEnumerator _UpdateRenderWaitingMessage()
	{
		while(true)
		{
            float delta_time = fcGlobalObject.p_GlobalObject.p_delta_time;

			// With frames of 0.016 seconds it takes 125 frames to reach 2 seconds, so waits
			// shorter than that never show the indicator.
			_alphaElapsedTime = Mathf.Min( 2f, _alphaElapsedTime + delta_time );

			if ( _alphaElapsedTime >= 2f )
				_waitingMessageCanvasGroup.alpha = 1.0f;

			
			if ( _indicator_list.Count > 0 )
			{
				// Keys are collected first because removing from a Dictionary while enumerating it
				// throws.
				List<fcPacketType> rm_key = new List<fcPacketType>();
				foreach( KeyValuePair<fcPacketType, DateTime> li in _indicator_list)
				{
					// An entry expires once its deadline is at or before now.
					if ( (li.Value - DateTime.Now).TotalSeconds <= 0d)
					{
						rm_key.Add(li.Key);
					}
				}

				for ( int i = 0; i < rm_key.Count; ++i)
				{
					_indicator_list.Remove(rm_key[i]);
				}
			}

			// Resetting on exit makes the next Show wait the full 2 seconds again before the
			// indicator appears.
			if ( _indicator_list.Count == 0 )
			{
				gameObject.SetActive(false);
				_alphaElapsedTime = 0f;
				_waitingMessageCanvasGroup.alpha = 0f;
				yield break;
			}

			yield return null;
			
		}
	}


	public void Show ( float update_time = _default_time)
	{
		Show( fcPacketType.Packet_None, update_time);
	}

	public void Show ( fcPacketType packet_type , float update_time = _default_time)
	{
		if (_wait_message != null)
		{
			_wait_message.text = fcSingleton<fcGameText>.Instance.GetText( "UI_WaitingMessage", true );
		}

		// Showing the same packet again replaces its deadline; Show(X, 10) followed by Show(X, 3)
		// expires 3 seconds from the second call.
		if ( _indicator_list.ContainsKey(packet_type))
		{
			_indicator_list.Remove( packet_type );
		}

		_indicator_list.Add(packet_type, DateTime.Now.AddSeconds(update_time));


        // The coroutine is started only when the object is inactive, which keeps to one loop at a
        // time.
        if ( !gameObject.activeInHierarchy )
        {
		    gameObject.SetActive(true);

		    StartCoroutine ( _UpdateRenderWaitingMessage() );
        }
    }

	/// <summary>
	/// Removes only the Packet_None entry made by the parameterless Show; deadlines for other
	/// packets stay.
	/// </summary>
	public void Close()
	{
		if ( _indicator_list.ContainsKey( fcPacketType.Packet_None))
		{
			_indicator_list.Remove(fcPacketType.Packet_None);
		}
	}

	public void Close(fcPacketType packet_type)
	{
		if ( _indicator_list.ContainsKey( packet_type))
		{
			_indicator_list.Remove(packet_type);
		}
	}
}

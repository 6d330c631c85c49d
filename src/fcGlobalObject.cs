/*
 * A single persistent object that drives the game's managers every frame and responds to
 * application lifecycle events. Awake keeps the first instance, destroys later duplicates, and
 * makes sure a child UI camera and a child object with an AudioListener exist. Update records the
 * unscaled delta time, then ticks the network, message, game, stage, battle, purchase and sound
 * managers and the scene UI in that fixed order.
 */
using UnityEngine;

public class fcGlobalObject : MonoBehaviour
{
	public const string SOUND_OBEJCT_TAG = "SoundObject";
	const string UI_CAMERA_NAME = "UI_Camera";

	static fcGlobalObject _global_object;

	float _delta_time;
	GameObject _camera_chase_soundObject;

	public bool isOutApplication;

	public static fcGlobalObject p_GlobalObject
	{
		get { return _global_object; }
	}

	public float p_delta_time
	{
		get { return _delta_time; }
	}

	public GameObject p_Camera_chase_soundObject
	{
		get { return _camera_chase_soundObject; }
	}

	void Awake()
	{
		// A later copy, for example one from reloading the scene that contains it, destroys its
		// own object so the first instance stays the only one.
		if (_global_object != null && _global_object != this)
		{
			Destroy(gameObject);
			return;
		}

		_global_object = this;
		DontDestroyOnLoad(gameObject);

		if (GetComponentInChildren<Camera>(true) == null)
		{
			GameObject ui_camera = new GameObject(UI_CAMERA_NAME);
			ui_camera.transform.SetParent(transform, false);
			Camera cam = ui_camera.AddComponent<Camera>();
			cam.clearFlags = CameraClearFlags.Depth;
			// The created camera renders only the UI layer and clears depth only, so it draws over
			// what other cameras have already drawn.
			cam.cullingMask = 1 << fcLayer.p_ui;
		}

		Transform sound = transform.Find(SOUND_OBEJCT_TAG);
		// Reuses an existing child whose name equals the tag constant, or creates one, then keeps
		// it parented here.
		_camera_chase_soundObject = sound != null ? sound.gameObject : new GameObject(SOUND_OBEJCT_TAG);
		_camera_chase_soundObject.transform.SetParent(transform, false);
		if (_camera_chase_soundObject.GetComponent<AudioListener>() == null)
			_camera_chase_soundObject.AddComponent<AudioListener>();
	}

	void OnDestroy()
	{
		if (_global_object == this)
			_global_object = null;
	}

	void Update()
	{
		_delta_time = Time.unscaledDeltaTime;

		fcSingleton<fcNetManager>.Instance.Update();
		fcSingleton<fcGameMessageManager>.Instance.Update();
		fcSingleton<fcGameManager>.Instance.Update();
		fcSingleton<fcStageManager>.Instance.Update();
		fcSingleton<fcBattleManager>.Instance.Update();
		fcSingleton<fcPurchaseManager>.Instance.Update();
		fcSingleton<fcSoundManager>.Instance.Update();
		fcSingleton<fcUIManager>.Instance.UpdateSceneUI();
	}

	void OnApplicationPause(bool pause)
	{
		isOutApplication = pause;
		// When pausing, settings are written to disk and an alarm is set; on resume the alarms are
		// cleared.
		if (pause)
		{
			fcGameConfig.Save();
			fcSingleton<fcGameManager>.Instance.SetAlarm();
		}
		else
		{
			fcGCM.ClearAlarm();
		}
	}

	void OnApplicationFocus(bool focus)
	{
		isOutApplication = !focus;
	}

	void OnApplicationQuit()
	{
		fcSingleton<fcGameManager>.Instance.GameEnd();
	}
}

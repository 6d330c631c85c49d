/*
 * Login scene UI. Preload queues the login panels, the server item, the app-version prefab and,
 * only when the start background is not already in the scene, the background and its sound.
 * LoadSceneUI builds the background with one region logo, plays its clip as BGM, loads the login
 * panels and adds the version label if it is missing. Start clears player info and opens the login
 * panel. End destroys the Background canvas.
 */
using UnityEngine;

public class fcUISceneLogin : fcUIScene
{
	public override fcE_GAME_SCENE_TYPE p_scene_type
	{
		get
		{
			return fcE_GAME_SCENE_TYPE.LoginScene;
		}
	}

	public override void Preload()
	{
		fcResourceManager.AddPreloadPrefab( fcE_Preload_Type.None, fcE_UI_Type.Panel_Login_UI );
		fcResourceManager.AddPreloadPrefab( fcE_Preload_Type.None, fcE_UI_Type.Panel_Login_Server );
		fcResourceManager.AddPreloadPrefab( fcE_Preload_Type.None, fcE_UI_Type.Popup_Login_ServerList );


		// The background and its sound are queued only when no object with the start background
		// name is in the scene, so one already present is not loaded a second time.
		GameObject obj = GameObject.Find( AssetName.Prefab.START_BACKGROUND );
		if( obj == null )
		{
			fcResourceManager.AddPreloadPrefab( fcE_Preload_Type.None, AssetName.Prefab.START_BACKGROUND );
			fcResourceManager.AddPreloadPrefab( fcE_Preload_Type.None, AssetName.Prefab.START_BACKGROUND_SOUND );
		}

		fcResourceManager.AddPreloadPrefab( fcE_Preload_Type.None, "UI_ServerItem");

		//APP 버전 정보.
		fcResourceManager.AddPreloadPrefab( fcE_Preload_Type.None, "UIL_AppVersion");
	}

	public override void LoadSceneUI()
	{
		GameObject obj = GameObject.Find( AssetName.Prefab.START_BACKGROUND );
		if( obj == null )
		{
			//background image
			GameObject bg_obj = fcSingleton<fcUIManager>.Instance.LoadUI( AssetName.Prefab.START_BACKGROUND, fcE_Canvas_SortOrder.Background );
			// All three logos are hidden first and then at most one is shown: the CHN logo for
			// east Asia, the default logo otherwise. The kakao logo is never turned back on here.
			if( bg_obj != null )
			{
				bool is_east_asia = fcSingleton<fcPlayerInfo>.Instance.p_is_east_asia;
				GameObject logo_obj = fcUIUtil.FindChild( bg_obj, "Titleillust_Logo" );
				if (logo_obj)
				{
					logo_obj.SetActive( false );
				}
				GameObject logo_forkakao_obj = fcUIUtil.FindChild(bg_obj, "Titleillust_Logo_forkakao");
				if (logo_forkakao_obj)
				{
					logo_forkakao_obj.SetActive(false);
				}

				GameObject chn_logo_obj = fcUIUtil.FindChild(bg_obj, "Titleillust_Logo_CHN");
				if (chn_logo_obj)
				{
					chn_logo_obj.SetActive(false);
				}
				if (is_east_asia)
				{
					if (chn_logo_obj)
					{
						chn_logo_obj.SetActive(true);

					}
				}
				else
				{
					if (logo_obj)
					{
						logo_obj.SetActive(true);
						
					}
				}
			}
			
			// Only the AudioSource clip is used; it goes to the sound manager on the BGM mixer
			// group and is not looped.
			GameObject soundObj = fcResourceManager.LoadPrefabAndInstantiate( AssetName.Prefab.START_BACKGROUND_SOUND );
			if( soundObj != null )
			{
				AudioSource audioSource = soundObj.GetComponent<AudioSource>();
				if( audioSource != null )
				{
					fcSingleton<fcSoundManager>.Instance.PlaySound(audioSource.clip, false, 1f, false, fcE_SOUND_MIXER_GROUP.BGM );
				}
			}
		}

		//Login UI
		fcSingleton<fcUIManager>.Instance.LoadUI( fcE_UI_Type.Panel_Login_UI, fcE_Canvas_SortOrder.BaseUI, false, false );
		// The server list goes on the Popup order so it sits above the two BaseUI login panels.
		fcSingleton<fcUIManager>.Instance.LoadUI( fcE_UI_Type.Panel_Login_Server, fcE_Canvas_SortOrder.BaseUI, false, false );
		fcSingleton<fcUIManager>.Instance.LoadUI( fcE_UI_Type.Popup_Login_ServerList, fcE_Canvas_SortOrder.Popup, false, false );



		//APP 버전 정보.
		GameObject appvero_obj = GameObject.Find( AssetName.Prefab.UI_APP_VERSION );
		// Found by name, so the version label is added only once even when this scene loads again.
		if( appvero_obj == null )
		{
			fcSingleton<fcUIManager>.Instance.LoadUI(AssetName.Prefab.UI_APP_VERSION, fcE_Canvas_SortOrder.Background);
		}
	}

	public override void Start()
	{
		// Player info is cleared before the login panel opens, so no earlier session data shows
		// through.
		fcSingleton<fcPlayerInfo>.Instance.Clear();

		// The panel was loaded on BaseUI but is opened here with the Popup sort order.
		fcSingleton<fcUIManager>.Instance.OpenUI( fcE_UI_Type.Panel_Login_UI, null, fcE_Canvas_SortOrder.Popup);
	}
	public override void Update()
	{
	}
	public override void End()
	{
		// The background and app-version UI were loaded on the Background sort order, and this
		// canvas object is destroyed when the scene ends.
		Canvas canvas = fcSingleton<fcUIManager>.Instance.GetCanvas( fcE_Canvas_SortOrder.Background );
		if( canvas != null )
		{
			GameObject.Destroy( canvas.gameObject );
		}
	}
}

/*
 * Update moves through its steps one per frame, writes the progress value shared with
 * fcUI_LoadingSceneManager, and does nothing more once it reaches End.
 */
using UnityEngine;

/// <summary>
/// Root of the login and main scenes: preloads the scene's UI behind the loading screen, then
/// builds and starts it and closes the loading screen.
/// </summary>
public class fcSceneObject : fcMono {

	enum Step
	{
		Start,
		PrefareLoad,
		LoadingEnd,
		End
	}

	public fcE_GAME_SCENE_TYPE	_scene_type		= fcE_GAME_SCENE_TYPE.LoginScene;

	Step	_step;
	float	_change_scene_progress	= 0.2f;
	float	_loading_end_time		= 1.0f;

	protected void Awake ()
	{
		// The fraction of the bar that the scene change has already filled; preload progress fills
		// the rest.
		_change_scene_progress	= fcUI_LoadingSceneManager.instance.p_Change_Scene_Progress;
	}

	protected void Update () {
		// All steps wait until the loading manager has left SceneLoading, so they begin only after
		// the scene itself has loaded.
		if (fcUI_LoadingSceneManager.instance.p_state == fcUI_LoadingSceneManager.State.SceneLoading)
			return;

		switch(_step)
		{
		case Step.Start:
			_step	= Step.PrefareLoad;
			fcSingleton<fcUIManager>.Instance.ChangeUIScene(_scene_type);
			fcSingleton<fcUIManager>.Instance.PreloadSceneUI();
			fcResourceManager.StartPreload();
			break;

		case Step.PrefareLoad:
			// Scales preload progress into the rest of the bar: with 0.2 and preload at 0.5 this
			// is 0.2 + 0.5 × 0.8 = 0.6, then multiplied by _show_progress.
			fcUI_LoadingSceneManager.instance.CurrentProgress = (_change_scene_progress + fcResourceManager._progress * (1.0f - _change_scene_progress)) * fcUI_LoadingSceneManager._show_progress;
			if(fcResourceManager.IsPreloadComplete() == true)
			{
				_step				= Step.LoadingEnd;
				_loading_end_time	= 1.0f;
			}
			break;

		case Step.LoadingEnd:
			_loading_end_time -= Time.deltaTime;
			// Lerp runs from 1 toward the current value while t falls from 1 to 0, so the bar
			// eases upward and is exactly 1 once _loading_end_time reaches 0 or less, because Lerp
			// clamps t.
			fcUI_LoadingSceneManager.instance.CurrentProgress	= Mathf.Lerp(1.0f, fcUI_LoadingSceneManager.instance.CurrentProgress, _loading_end_time);
			if(fcUI_LoadingSceneManager.instance.CurrentProgress >= 1.0f)
			{
				_step	= Step.End;
				// The UI is loaded before it is started, and the loading screen closes only after
				// both.
				fcSingleton<fcUIManager>.Instance.LoadSceneUI();
				fcSingleton<fcUIManager>.Instance.StartSceneUI();
				fcUI_LoadingSceneManager.instance.CloseLoadingScene(1.0f);
			}
			break;
		}
	}
}

/*
 * Update drives a step machine that stays in Wait until the Battle_Scene_StartPrefareLoad
 * notification, bound in Inner_Bind, starts the first preload. Each step polls fcResourceManager
 * or the loading manager and advances once that work is done. The loading bar is split into bands:
 * preloads add up to 0.4 after _change_scene_progress, stage loading adds the next 0.4, and
 * LoadingEnd eases it to 1 before the scene UI starts.
 */
using UnityEngine;

/// <summary>
/// Root of the battle scene: on StartBattleAck's Battle_Scene_StartPrefareLoad it preloads the
/// battle UI and assets, loads the stage scene, builds the battle UI, releases the battle packets
/// held during loading and closes the loading screen.
/// </summary>
public class fcBattleSceneObject : fcMonoSync {

	enum Step
	{
		Wait,
		PrefareLoad,
		Loading,
		LoadingWait,
		LoadingEnd,
		End
	}

	Step	_step;
	float	_change_scene_progress	= 0.2f;
	float	_loading_end_time		= 1.0f;

	protected override void _OnAwake()
	{
		// The bar's starting offset comes from the loading manager and replaces the 0.2 default.
		_change_scene_progress	= fcUI_LoadingSceneManager.instance.p_Change_Scene_Progress;
	}

	protected override void Inner_Bind()
	{
		Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_Scene_StartPrefareLoad, _OnStartPrefareLoad);
	}

	protected override void Inner_UnBind()
	{
		UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_Scene_StartPrefareLoad, _OnStartPrefareLoad);
	}

	void _OnStartPrefareLoad(fcSyncSendInfo_Basic info)
	{
		// Update takes over from PrefareLoad on the next frame.
		_step	= Step.PrefareLoad;
		fcSingleton<fcUIManager>.Instance.ChangeUIScene(fcE_GAME_SCENE_TYPE.BattleScene);
		fcSingleton<fcUIManager>.Instance.PreloadSceneUI();
		fcSingleton<fcGameManager>.Instance.CollectPreloadAsset();
		fcResourceManager.StartPreload();
	}

	protected void Update () {
		switch(_step)
		{
		case Step.PrefareLoad:
			// Example: offset 0.2 and a preload half done give 0.2 + 0.5 * 0.4 = 0.4, multiplied
			// by _show_progress.
			fcUI_LoadingSceneManager.instance.CurrentProgress = (_change_scene_progress + fcResourceManager._progress * 0.4f) * fcUI_LoadingSceneManager._show_progress;
			if(fcResourceManager.IsPreloadComplete() == false)
				break;

			_step	= Step.Loading;
			// The second preload pass starts only after the first completes, using the assets the
			// battle manager collects now.
			fcSingleton<fcBattleManager>.Instance.CollectPreloadAssetSecond();
			fcResourceManager.StartPreload();
			break;

		case Step.Loading:
			if(fcResourceManager.IsPreloadComplete() == false)
				break;

			_step	= Step.LoadingWait;
			// This step then waits while the loading manager reports an additive scene loading.
			fcSingleton<fcGameManager>.Instance.StartStage();
			break;

		case Step.LoadingWait:
			// Continues from offset + 0.4. For example, 0.2 + 0.4 + 0.5 * 0.4 = 0.8 at half stage
			// progress.
			fcUI_LoadingSceneManager.instance.CurrentProgress = (_change_scene_progress + 0.4f + fcUI_LoadingSceneManager.instance.p_Battle_stageLoadProgress * 0.4f) * fcUI_LoadingSceneManager._show_progress;
			if(fcUI_LoadingSceneManager.instance.p_state == fcUI_LoadingSceneManager.State.AdditiveSceneLoading)
				break;

			_step				= Step.LoadingEnd;
			_loading_end_time	= 1.0f;
			break;

		case Step.LoadingEnd:
			_loading_end_time -= Time.deltaTime;
			// Each frame pulls the bar toward 1 by the remaining time, for example Lerp(1, 0.8,
			// 0.98) = 0.804. Lerp clamps its t, so the bar reaches exactly 1 once
			// _loading_end_time drops to 0 or below, about one second after this step starts.
			fcUI_LoadingSceneManager.instance.CurrentProgress	= Mathf.Lerp(1.0f, fcUI_LoadingSceneManager.instance.CurrentProgress, _loading_end_time);
			if(fcUI_LoadingSceneManager.instance.CurrentProgress >= 1.0f)
			{
				// The step moves to End first, so this block runs once and later frames do
				// nothing.
				_step	= Step.End;
				fcSingleton<fcUIManager>.Instance.LoadSceneUI();
				fcSingleton<fcUIManager>.Instance.StartSceneUI();
				fcSingleton<fcStageManager>.Instance.InitializeBattleCameraObject();
				fcSingleton<fcGameMessageManager>.Instance.p_is_battle_loading = false;
				fcSingleton<fcGameMessageManager>.Instance.AddLoadingMessage();
				fcUI_LoadingSceneManager.instance.CloseLoadingScene(1.0f);
			}
			break;
		}
	}
}

/*
 * Runs the story-replay scene as a step machine advanced each frame. Start queues the start and
 * end cutscenes of every stage in the player's replay list. Update then preloads those prefabs,
 * preloads the cutscenes, starts the stage and waits for additive scene loading while filling the
 * loading bar. After the bar is full it plays the queued cutscenes one after another and switches
 * to the main scene once the queue is empty. The steps must run in order, since each later step
 * starts only after the earlier preload has completed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using SimpleJSON;

public class fcStorySceneObject : fcMono {

	/// <summary>
	/// Shares of the loading bar for each loading phase. With the default scene-change share of 0.2
	/// they add up to 1.0 before the 0.75 scale in Update.
	/// </summary>
	const float _prefareLoad_progress			= 0.1f;
	const float _prefareLoad_Loading_progress	= 0.3f;
    const float _stageLoad_progress				= 0.4f;

	/// <summary>
	/// Replaced in Awake by the loading scene manager's value.
	/// </summary>
	float		_change_scene_progress			= 0.2f;

	float		_loading_end_time			= 1.0f;

    enum Step
    {
		Start,
		PrefareLoad,
        Loading,
		LoadingWait,
		LoadingEnd,
        DoingStory,
        End
    }
    /// <summary>
    /// Pairs a stage key with one cutscene name so both of a stage's cutscenes can wait in one
    /// queue.
    /// </summary>
    class ReplayCutSceneName
    {
        int _stageKey = 0;
        string _cutSceneName = string.Empty;

        public ReplayCutSceneName(int key, string Name)
        {
			_stageKey		= key;
            _cutSceneName	= Name;
        }

        public int stagekey { get { return _stageKey; } }
        public string cutSceneName { get { return _cutSceneName; } }
    }
    Step _step;

    Queue<ReplayCutSceneName> _queReplayCutScene = new Queue<ReplayCutSceneName>();

	protected void Awake ()
	{
		_change_scene_progress	= fcUI_LoadingSceneManager.instance.p_Change_Scene_Progress;
	}
	
	// Use this for initialization
	protected void Start () {
        for (int i = 0; i < fcSingleton<fcPlayerInfo>.Instance.lstReplayMainStory.Count; ++i)
        {
            fcDataInfoStage Data = fcSingleton<fcPlayerInfo>.Instance.lstReplayMainStory[i];
            if(Data != null)
            {
                // Each stage adds its start cutscene and then its end cutscene, so playback
                // follows list order with start before end.
                if(Data._startCutscene != string.Empty)
                {
                    _queReplayCutScene.Enqueue(new ReplayCutSceneName(Data._key, Data._startCutscene));
                }
				if(Data._endCutscene != string.Empty)
                {
                    _queReplayCutScene.Enqueue(new ReplayCutSceneName(Data._key, Data._endCutscene));
                }
            }
        }

        _step	= Step.Start;
    }
	
	private void _PlayCutScene(string cutscene_name)
	{
		// Empty names are skipped. The prefab name is the file name without its extension plus
		// ".prefab", and it plays only if that resource exists.
		if(cutscene_name.Length > 0)
		{
			string	prefab_name		= Path.GetFileNameWithoutExtension(cutscene_name) + ".prefab";
			
			if(fcResourceManager.IsExistResource(prefab_name) == true)
			{
				fcSingleton<fcCutsceneManager>.Instance.LoadCutsceneAndPlay(prefab_name, fcSingleton<fcStageManager>.Instance.sector);
			}
		}
	}

	// Update is called once per frame
	protected void Update () {
        // The whole step machine pauses while a scene is loading.
        if (fcUI_LoadingSceneManager.instance.p_state == fcUI_LoadingSceneManager.State.SceneLoading)
            return;

        switch(_step)
        {
		case Step.Start:
			_step	= Step.PrefareLoad;
            fcSingleton<fcUIManager>.Instance.ChangeUIScene(fcE_GAME_SCENE_TYPE.StoryScene);
            fcSingleton<fcUIManager>.Instance.PreloadSceneUI();
            
            foreach (var asset in _queReplayCutScene)
                fcResourceManager.AddPreloadPrefab(fcE_Preload_Type.None, asset.cutSceneName);
			fcResourceManager.StartPreload();
            break;

		case Step.PrefareLoad:
			// With a scene-change share of 0.2 and resource progress 0.5 this gives (0.2 + 0.05) ×
			// 0.75 = 0.1875.
			fcUI_LoadingSceneManager.instance.CurrentProgress = ((_change_scene_progress + fcResourceManager._progress * _prefareLoad_progress) * 0.75f);
			if(fcResourceManager.IsPreloadComplete() == true)
			{
				_step	= Step.Loading;
				
				foreach (var asset in _queReplayCutScene) 
                    fcSingleton<fcCutsceneManager>.Instance.PreloadCutscene(asset.cutSceneName);
				
				fcResourceManager.StartPreload();
			}
			break;

		case Step.Loading:
			// With the default values this runs from (0.2 + 0.1) × 0.75 = 0.225 up to 0.45 as the
			// second preload finishes.
			fcUI_LoadingSceneManager.instance.CurrentProgress = ((_change_scene_progress + _prefareLoad_progress + (fcResourceManager._progress * _prefareLoad_Loading_progress)) * 0.75f);
			if(fcResourceManager.IsPreloadComplete() == true)
			{
				_step	= Step.LoadingWait;
				fcSingleton<fcGameManager>.Instance.StartStage(fcE_GAME_SCENE_TYPE.StoryScene);
				fcSingleton<fcStageManager>.Instance.StopStageSound();
			}
			break;
			
		case Step.LoadingWait:
			// Once stage loading is complete the bar reads (0.2 + 0.1 + 0.3 + 0.4) × 0.75 = 0.75.
			fcUI_LoadingSceneManager.instance.CurrentProgress = ((_change_scene_progress + _prefareLoad_progress + _prefareLoad_Loading_progress + (fcUI_LoadingSceneManager.instance.p_Battle_stageLoadProgress * _stageLoad_progress)) * 0.75f);
			// Returns rather than breaking, so the step stays here until additive loading ends.
			if(fcUI_LoadingSceneManager.instance.p_state == fcUI_LoadingSceneManager.State.AdditiveSceneLoading)
				return;
			
			_step				= Step.LoadingEnd;
			// Reset so the final fill always takes about one second.
			_loading_end_time	= 1.0f;
			break;
			
		case Step.LoadingEnd:
			_loading_end_time -= Time.deltaTime;
			// Each frame sets the bar to 1 − (1 − bar) × t as t falls from 1. Starting from 0.75,
			// a frame at t = 0.5 gives 0.875. It reaches exactly 1 once t drops to 0 or below,
			// because Lerp clamps.
			fcUI_LoadingSceneManager.instance.CurrentProgress	= Mathf.Lerp(1.0f, fcUI_LoadingSceneManager.instance.CurrentProgress, _loading_end_time);
			
			if(fcUI_LoadingSceneManager.instance.CurrentProgress >= 1.0f)
			{
                fcSingleton<fcUIManager>.Instance.LoadSceneUI();
				fcSingleton<fcUIManager>.Instance.StartSceneUI();
				_step	= Step.DoingStory;
				fcSingleton<fcStageManager>.Instance.InitializeBattleCameraObject();
				fcUI_LoadingSceneManager.instance.CloseLoadingScene(1.0f);
            }
			break;
        case Step.DoingStory:
            {
                // While a cutscene plays, this object ticks the cutscene manager itself and skips
                // the rest of the frame.
                if (fcSingleton<fcCutsceneManager>.Instance.isPlaying == true)
                {
                    fcSingleton<fcCutsceneManager>.Instance.Update();
                    return;
                }
                else if (fcSingleton<fcCutsceneManager>.Instance.isStop == true)
                {
                    // The next queued cutscene starts only after the current one reports stopped.
                    // When the queue is empty, story data is cleared and the game returns to the
                    // main scene.
                    if(_queReplayCutScene.Count > 0)
                        _PlayCutScene(_queReplayCutScene.Dequeue().cutSceneName);
                    else
                    {
                        _step	= Step.End;
                        fcSingleton<fcGameManager>.Instance.ClearStoryData();
                        fcSingleton<fcGameManager>.Instance.ChangeScene(fcE_GAME_SCENE_TYPE.MainScene);
                    }
                }
            }
            break;
            
        case Step.End:
			break;
        }
        

    }
}

/*
 * Keeps at most one CinemaDirector cutscene, created from a prefab, and drives its chat box, title
 * and nickname UI through the UI manager's cutscene UI. LoadCutsceneAndPlay clears any earlier
 * cutscene before it creates a new one. Update must run every frame so that a cutscene that has
 * gone inactive is stopped, destroyed and has its UI closed. The current chat box parameter and
 * its end time are shared by ShowChatBox, CloseChatBox and SkipToChatBoxEndTime, so a skip jumps
 * the timeline to where the current line ends.
 */
using System;
using UnityEngine;
using CinemaDirector;

public class fcCutsceneManager : fcSingleton<fcCutsceneManager>
{
	[Serializable]
	public class ChatBoxParam
	{
		public string characterName = string.Empty;
		public string chat = string.Empty;
		public bool skip_only = false;
	}

	Cutscene _cutscene;
	ChatBoxParam _chatBoxParam;
	float _chatBoxEndTime;
	bool _isNickNameBox;

	public ChatBoxParam chatBoxParam
	{
		get { return _chatBoxParam; }
	}

	/// <summary>
	/// isPlaying and isStop are always opposites, and both depend only on whether an instance is
	/// held, not on the cutscene's own state.
	/// </summary>
	public bool isPlaying
	{
		get { return _cutscene != null; }
	}

	public bool isStop
	{
		get { return _cutscene == null; }
	}

	public void PreloadCutscene(string cutscene_name)
	{
		fcResourceManager.AddPreloadPrefab(fcE_Preload_Type.None, cutscene_name);
	}

	public void LoadCutsceneAndPlay(string prefab_name, fcStageSector sector)
	{
		// Clearing first tears down the previous instance and its UI even when the new prefab then
		// fails to load.
		Clear();

		GameObject prefab = fcResourceManager.LoadPrefab(prefab_name);
		if (prefab == null)
			return;

		GameObject instance = UnityEngine.Object.Instantiate(prefab);
		instance.name = prefab.name;
		if (sector != null)
			instance.transform.position = sector._position;

		_cutscene = instance.GetComponentInChildren<Cutscene>(true);
		// A prefab with no Cutscene component, even on inactive children, is destroyed at once so
		// no orphan instance stays in the scene.
		if (_cutscene == null)
		{
			UnityEngine.Object.Destroy(instance);
			return;
		}

		_cutscene.Play();
	}

	public void Update()
	{
		if (_cutscene == null)
			return;

		if (_cutscene.State == Cutscene.CutsceneState.Inactive)
			Clear();
	}

	public void SkipCutscene()
	{
		if (_cutscene == null)
			return;

		_cutscene.Skip();
		// Skip can leave the cutscene inactive immediately; clearing here avoids waiting for the
		// next Update to do it.
		if (_cutscene.State == Cutscene.CutsceneState.Inactive)
			Clear();
	}

	public void SkipToChatBoxEndTime()
	{
		if (_cutscene == null || _chatBoxParam == null)
			return;

		// Jumps the timeline to the end time that ShowChatBox stored, then closes the current box
		// directly.
		_cutscene.SetRunningTime(_chatBoxEndTime);
		CloseChatBox(_chatBoxParam);
	}

	public void Clear()
	{
		_CloseAllUI();

		if (_cutscene != null)
		{
			_cutscene.Stop();
			// Destroys the root of the hierarchy, which is the whole instantiated prefab, not only
			// the object that holds the Cutscene.
			UnityEngine.Object.Destroy(_cutscene.transform.root.gameObject);
			_cutscene = null;
		}
	}

	void _CloseAllUI()
	{
		if (_chatBoxParam != null)
			CloseChatBox(_chatBoxParam);
		CloseBgTitle();
		CloseBossTitle();
		CloseNickNameBox();
	}

	#region UI
	public void ShowChatBox(ChatBoxParam param, float end_time)
	{
		_chatBoxParam = param;
		_chatBoxEndTime = end_time;
		if (fcUIManager.Instance.cutsceneUiManager != null)
			fcUIManager.Instance.cutsceneUiManager.ShowChatBox();
	}

	public void CloseChatBox(ChatBoxParam param)
	{
		// Only the parameter that opened the box can close it, so a late close for an earlier line
		// does nothing once a newer box has replaced it.
		if (_chatBoxParam != param)
			return;

		_chatBoxParam = null;
		if (fcUIManager.Instance.cutsceneUiManager != null)
			fcUIManager.Instance.cutsceneUiManager.CloseChatBox();
	}

	public void ShowBgTitle(string title_key, string name_key)
	{
		if (fcUIManager.Instance.cutsceneUiManager != null)
			fcUIManager.Instance.cutsceneUiManager.ShowBgTitle(title_key, name_key);
	}

	public void CloseBgTitle()
	{
		if (fcUIManager.Instance.cutsceneUiManager != null)
			fcUIManager.Instance.cutsceneUiManager.CloseBgTitle();
	}

	public void ShowBossTitle(string title_key, string name_key)
	{
		if (fcUIManager.Instance.cutsceneUiManager != null)
			fcUIManager.Instance.cutsceneUiManager.ShowBossTitle(title_key, name_key);
	}

	public void CloseBossTitle()
	{
		if (fcUIManager.Instance.cutsceneUiManager != null)
			fcUIManager.Instance.cutsceneUiManager.CloseBossTitle();
	}

	public void ShowNickNameBox()
	{
		_isNickNameBox = true;
		if (_cutscene != null)
			_cutscene.Pause();
		fcUIManager.Instance.ShowNickNameWindow();
	}

	public void CloseNickNameBox()
	{
		// The flag stops an unmatched close, such as the one from Clear, from resuming a cutscene
		// that this class never paused.
		if (!_isNickNameBox)
			return;

		_isNickNameBox = false;
		fcUIManager.Instance.CloseNickNameWindow();
		if (_cutscene != null)
			_cutscene.Play();
	}
	#endregion
}

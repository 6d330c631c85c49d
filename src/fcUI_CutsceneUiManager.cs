/*
 * Registers itself with the UI manager in Awake. It creates the cutscene chat box, boss title and
 * background title from prefabs under the "UI_ScenarioCanvas" object the first time each one is
 * shown, reuses the same instance on later calls, and only deactivates it on Close. Every instance
 * is parented to the canvas that Start finds, so Show calls depend on Start having run. Emoticons
 * are different: each call creates a new one for the given character.
 */
using UnityEngine;

public class fcUI_CutsceneUiManager : MonoBehaviour
{
	GameObject _goUI_Canvas;
	GameObject _goChatBox;

	fcUI_CutsceneChatBox _chatBox;
	fcUI_CutsceneBgTitle _bgTitle;
	fcUI_CutsceneBossTitle _bossTitle;

	void Awake()
	{
		fcSingleton<fcUIManager>.Instance.cutsceneUiManager = this;
	}

	void Start()
	{
		_goUI_Canvas = GameObject.Find("UI_ScenarioCanvas");
		// Moves the canvas to the world origin.
		_goUI_Canvas.transform.position = Vector3.zero;
	}

	// Cutscene Chat UI
	public void ShowChatBox()
	{
		if ( null == _goChatBox )
		{
			GameObject go = fcResourceManager.LoadPrefab("UI_CutsceneChatbox");
			fcUIUtil.CreateUIInstanceObject(out _goChatBox, go, _goUI_Canvas);
			_chatBox = _goChatBox.GetComponent<fcUI_CutsceneChatBox>();
		}

		// SetData is called explicitly because SetActive(true) on an object that is already active
		// does not fire OnEnable again, so the text would not otherwise refresh.
		_goChatBox.SetActive(true);
		_chatBox.SetData();
	}

	public void CloseChatBox()
	{
		// A Close before any Show does nothing.
		if ( null != _goChatBox )
		{
			_goChatBox.SetActive(false);
		}
	}

	public void ShowBossTitle(string titleKey, string nameKey)
	{
		if ( null == _bossTitle )
		{
			GameObject go = fcResourceManager.LoadPrefab("UI_CutsceneBoss");
			GameObject goTempBoss = null;
			fcUIUtil.CreateUIInstanceObject(out goTempBoss, go, _goUI_Canvas);
			_bossTitle = goTempBoss.GetComponent<fcUI_CutsceneBossTitle>();
		}

		_bossTitle.SetShow( titleKey, nameKey );
	}

	public void CloseBossTitle()
	{
		if ( null != _bossTitle )
		{
			_bossTitle.gameObject.SetActive(false);
		}
	}

	public void ShowBgTitle(string titleKey, string nameKey)
	{
		if ( null == _bgTitle )
		{
			GameObject go = fcResourceManager.LoadPrefab("UI_CutsceneBGTitle");
			GameObject goTemp = null;
			fcUIUtil.CreateUIInstanceObject(out goTemp, go, _goUI_Canvas);
			_bgTitle = goTemp.GetComponent<fcUI_CutsceneBgTitle>();
		}

		_bgTitle.SetShow( titleKey, nameKey );
	}

	public void CloseBgTitle()
	{
		if ( null != _bgTitle )
		{
			_bgTitle.gameObject.SetActive(false);
		}
	}

	// ICON 관련
	public fcBattleUI_Emoticon Create_Cutscene_Emoticon(GameObject character)
	{
		GameObject emoticon;
		GameObject go = fcResourceManager.LoadPrefab("UIB_Emoticon");
		fcUIUtil.CreateUIInstanceObject(out emoticon, go, _goUI_Canvas );
		// Returns null if creation failed or the prefab has no emoticon component; in the second
		// case the created object is still left under the canvas.
		if ( emoticon == null )
		{
			return null;
		}

		fcBattleUI_Emoticon cutscene_Emoticon = emoticon.GetComponent<fcBattleUI_Emoticon>();
		if ( cutscene_Emoticon != null )
		{
			cutscene_Emoticon.InitEmoticon( character );
			return cutscene_Emoticon;
		}

		return null;
	}
}

/*
 * Shows cutscene dialogue: a speaker name and a speech line, read as game-text keys from the
 * cutscene manager's current chat box parameters, with "{username}" replaced by the player's name.
 * SetData runs on every enable and is also called by the cutscene UI manager, so the box refreshes
 * each time it is shown. Clicking the message box jumps to the end time of the current chat line,
 * and the skip button skips the whole cutscene. The exit button is wired and shown only in the
 * story scene; it clears story data and changes to the main scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class fcUI_CutsceneChatBox : fcMono
{
	fcUIButton _cutsceneSkipButton;
	fcUIButton _cutsceneExitButton;
	GameObject _message_box;
	Text _nameText;
	Text _chatText;
	fcUIButton _chatSkipButton;

	void Awake()
	{
		_cutsceneSkipButton = fcUIUtil.FindComponent<fcUIButton>( gameObject, "Btn_Skip");
		// The skip button is looked up by name and is only wired if it is found.
		if ( _cutsceneSkipButton != null )
		{
			fcUIUtil.SetGameTextToChild( _cutsceneSkipButton, "Text", "UI_CutSceneSkip" );
			_cutsceneSkipButton.onClick.AddListener( _OnClick_CutsceneSkip );
		}	
		_message_box = fcUIUtil.FindChild( gameObject, "MessageBox" );
		_chatSkipButton = _message_box.GetComponent<fcUIButton>();
		_chatSkipButton.onClick.AddListener( _OnClick_ChatSkip );
		_nameText = fcUIUtil.FindComponent<Text>( _message_box, "CharacterName" );
		_chatText = fcUIUtil.FindComponent<Text>( _message_box, "SpeechText" );

		_cutsceneExitButton = fcUIUtil.FindComponent<fcUIButton>(gameObject, "Btn_Exit");
		// The exit listener is added only when the scene is the story scene at Awake time; SetData
		// later shows or hides the button using the same test.
		if ( _cutsceneExitButton && fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.StoryScene )
		{
			fcUIUtil.SetGameTextToChild( _cutsceneExitButton, "Text", "UI_MainStoryExit" );
			_cutsceneExitButton.onClick.AddListener( _OnClick_CutsceneExit );
		}
	}

	void OnEnable()
	{
		SetData();
	}

	public void SetData()
	{
		fcCutsceneManager.ChatBoxParam chatBoxParam = fcSingleton<fcCutsceneManager>.Instance.chatBoxParam;
		// With no parameters the texts are left untouched; only the exit button's visibility is
		// updated below.
		if ( chatBoxParam != null )
		{
			_cutsceneSkipButton.SetActive(true);

			// skip_only hides the whole message box and leaves only the skip button.
			if ( !chatBoxParam.skip_only )
			{
				_message_box.SetActive(true);

				string name_text = (string.IsNullOrEmpty(chatBoxParam.characterName)) ? string.Empty : fcSingleton<fcGameText>.Instance.GetText(chatBoxParam.characterName);
				// The "{username}" replacement runs only on text that is not empty, after the key
				// has been looked up.
				if ( name_text.Length > 0 ) {
					name_text = name_text.Replace( "{username}", fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.name );
				}
				_nameText.text = name_text;

				string chat_text = (string.IsNullOrEmpty(chatBoxParam.chat)) ? string.Empty : fcSingleton<fcGameText>.Instance.GetText(chatBoxParam.chat);
				if ( chat_text.Length > 0 ) {
					chat_text = chat_text.Replace( "{username}", fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.name );
				}
				_chatText.text = chat_text;
			}
			else
			{
				_message_box.SetActive(false);
			}
		}

		fcUIUtil.SetActive( _cutsceneExitButton , fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.StoryScene );
	}

	void _OnClick_CutsceneSkip()
	{
		_cutsceneSkipButton.SetActive(false);
		fcSingleton<fcCutsceneManager>.Instance.SkipCutscene();
	}

	void _OnClick_CutsceneExit()
	{
		fcSingleton<fcGameManager>.Instance.ClearStoryData();

		fcSingleton<fcGameManager>.Instance.ChangeScene( fcE_GAME_SCENE_TYPE.MainScene );
	}

	void _OnClick_ChatSkip()
	{
		fcSingleton<fcCutsceneManager>.Instance.SkipToChatBoxEndTime();
	}
}

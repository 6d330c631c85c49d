/*
 * Shows a boss title card whose title and name are looked up as game-text keys, with a skip button
 * that forwards to the cutscene manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_CutsceneBossTitle : MonoBehaviour
{
	Text _titleText;
	Text _nameText;

	void Awake()
	{
		fcUIButton btn_skip = fcUIUtil.FindComponent<fcUIButton>(gameObject, "Btn_Skip");
		btn_skip.onClick.AddListener( _OnClick_CutsceneSkip );

		GameObject goNameBox = fcUIUtil.FindChild( gameObject, "CharacterNameBox" );
		_titleText = fcUIUtil.FindComponent<Text>( goNameBox, "CharacterTitle" );
		_nameText = fcUIUtil.FindComponent<Text>( goNameBox, "CharacterName" );
	}

	public void SetShow( string titleKey, string nameKey )
	{
		// Activating the object first means Awake has run on the first show, so both Text
		// references exist before they are written.
		gameObject.SetActive( true );
		
		// A null or empty key blanks its line instead of being looked up, so the title and the
		// name can each be left empty.
		_titleText.text = ( string.IsNullOrEmpty(titleKey) ) ? string.Empty : fcSingleton<fcGameText>.Instance.GetText( titleKey );
		_nameText.text = ( string.IsNullOrEmpty(nameKey) ) ? string.Empty : fcSingleton<fcGameText>.Instance.GetText( nameKey );
	}

	void _OnClick_CutsceneSkip()
	{
		fcSingleton<fcCutsceneManager>.Instance.SkipCutscene();
	}
}

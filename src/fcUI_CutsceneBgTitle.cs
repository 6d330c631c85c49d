/*
 * Shows a stage title card with a stage number and a name, plus a skip button that hides itself
 * and asks the cutscene manager to skip. Awake looks up the parts by child name, and SetShow
 * activates the object before writing to them.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_CutsceneBgTitle : MonoBehaviour
{
	Text _titleText;
	Text _nameText;

	fcUIButton _btn_skip;

	void Awake()
	{
		_btn_skip = fcUIUtil.FindComponent<fcUIButton>(gameObject, "SkipBtn");
		_btn_skip.onClick.AddListener( _OnClick_CutsceneSkip );

		_titleText = fcUIUtil.FindComponent<Text>( gameObject, "StageNumber" );
		_nameText = fcUIUtil.FindComponent<Text>( gameObject, "StageName" );
	}

	public void SetShow( string titleKey, string nameKey )
	{
		gameObject.SetActive( true );

		// With no title key, the text comes from the selected stage and nameKey is ignored; a
		// _continentGroupKey of 0 shows "Stage 1". If no stage is selected, both texts keep their
		// old values.
		if ( string.IsNullOrEmpty(titleKey) )
		{
			fcDataInfoStage stageData = fcSingleton<fcBattleManager>.Instance.selectStageData;
			if ( stageData != null )
			{
				_titleText.text = "Stage " + (stageData._continentGroupKey+1).ToString();
				_nameText.text = stageData._stageName;
			}
		}
		else
		{
			_titleText.text = fcSingleton<fcGameText>.Instance.GetText( titleKey );
			_nameText.text = fcSingleton<fcGameText>.Instance.GetText( nameKey );
		}	
	}

	void _OnClick_CutsceneSkip()
	{
		_btn_skip.SetActive(false);
		fcSingleton<fcCutsceneManager>.Instance.SkipCutscene();
	}
}

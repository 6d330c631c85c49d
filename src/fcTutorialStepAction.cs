/*
 * Defines a tutorial step that owns click-button targets, a speech box and a guide, all loaded
 * from the same JSON node. Execute starts them in that order, and End tears them down in the same
 * order.
 */
using System;
using System.Collections.Generic;

public class fcTutorialStepAction : fcTutorialStepBase
{
	private string _name = fcE_TutorialStep_Type.Action.ToString();

	private List<fcTutorialClickButton> _click_button = new List<fcTutorialClickButton>();
	private fcTutorialSpeechBox _speech_box = new fcTutorialSpeechBox();
	private fcTutorialGuide _guide = new fcTutorialGuide();
	
	public override fcE_TutorialStep_Type p_step_type { get { return fcE_TutorialStep_Type.Action; } }
	public override string p_name { get { return _name; } }

	public override bool Load(SimpleJSON.JSONNode jsonNode)
	{
		string name = (string)jsonNode["Name"];
		// An empty Name keeps the step type name as the default.
		if (name.Length > 0) _name = name;

		SimpleJSON.JSONNode clickButtonJNode = jsonNode["ClickButton"];
		// Each element of the ClickButton array becomes its own click-button target, so one step
		// can highlight several buttons.
		for (int i = 0; i < clickButtonJNode.Count; i++)
		{
			fcTutorialClickButton clickButton = new fcTutorialClickButton();
			clickButton.Load(clickButtonJNode[i]);
			_click_button.Add(clickButton);
		}

		_speech_box.Load(jsonNode);
		_guide.Load(jsonNode);

		return true;
	}

	public override void Execute()
	{
		for (int i = 0; i < _click_button.Count; i++)
		{
			_click_button[i].Execute();
		}

		_speech_box.Execute();
		_guide.Execute();
	}

	public override void End()
	{
		for (int i = 0; i < _click_button.Count; i++)
		{
			_click_button[i].End();
		}

		_speech_box.End();
		_guide.End();
	}
}

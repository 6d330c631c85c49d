/*
 * A tutorial step that runs its own nested list of steps, loaded from the same JSON node, with a
 * given popup as the goal. Execute skips the whole sublist if that popup already has focus;
 * otherwise it starts the first child. NextStep then moves _current_step through the children,
 * asking a nested MovePopup child to advance first, and returns false once the list is used up.
 */
using System;
using SimpleJSON;

public class fcTutorialStepMovePopup : fcTutorialStepBase
{
	public fcE_UI_Type _check_popup_type;

	public int _current_step;

	private string _name = fcE_TutorialStep_Type.MovePopup.ToString();

	public fcTutorialStepContainer _step_container = new fcTutorialStepContainer();

	public override fcE_TutorialStep_Type p_step_type
	{
		get
		{
			return fcE_TutorialStep_Type.MovePopup;
		}
	}

	public override string p_name
	{
		get
		{
			return this._name;
		}
	}

	public override bool Load(JSONNode jsonNode)
	{
		string text = jsonNode["Name"];
		if (text.Length > 0)
		{
			this._name = text;
		}
		string valueString = jsonNode["CheckPopupType"];
		try
		{
			this._check_popup_type = (fcE_UI_Type)(Enum.Parse(typeof(fcE_UI_Type), valueString));
		}
		catch
		{
			this._check_popup_type = fcE_UI_Type.None;
		}
		// The nested container reads TutorialStepInfo from this same node, so the children are
		// declared inside the MovePopup entry itself.
		return this._step_container.Load(jsonNode);
	}

	public override void Execute()
	{
		this._current_step = 0;
		if (fcSingleton<fcUIManager>.Instance.p_currentFocusPopup != null && fcSingleton<fcUIManager>.Instance.p_currentFocusPopup.p_ui_type == this._check_popup_type)
		{
			this._current_step = this._step_container._tutorial_steps.Count;
			fcSingleton<fcTutorialManager>.Instance.NextStep();
		}
		else
		{
			this._step_container._tutorial_steps[this._current_step].Execute();
		}
	}

	public override void End()
	{
		this._step_container.Destory();
	}

	public bool NextStep()
	{
		if (this._current_step >= this._step_container._tutorial_steps.Count)
		{
			return false;
		}
		fcTutorialStepBase currentStep = this._step_container._tutorial_steps[this._current_step];
		if (currentStep.p_step_type == fcE_TutorialStep_Type.MovePopup)
		{
			fcTutorialStepMovePopup popupStep = currentStep as fcTutorialStepMovePopup;
			if (popupStep.NextStep())
			{
				return true;
			}
		}
		this._step_container._tutorial_steps[this._current_step].End();
		this._current_step++;
		// With 3 children, ending child 2 moves _current_step to 3 and returns false, so a parent
		// MovePopup then ends this step and moves on.
		if (this._current_step >= this._step_container._tutorial_steps.Count)
		{
			return false;
		}
		this._step_container._tutorial_steps[this._current_step].Execute();
		return true;
	}
}

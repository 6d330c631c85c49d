/*
 * Turns a JSON description into an ordered list of tutorial steps, one for each entry of the
 * TutorialStepInfo array, and ends them again on teardown. Load maps each StepType string to a
 * concrete step through _AddTutorialStep, which appends that step to the list, and then hands the
 * step its own node to read. MovePopup steps hold a container of their own, so the steps form a
 * tree that RemoveStep searches depth-first.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;

public class fcTutorialStepContainer
{
	/// <summary>
	/// Steps are kept in JSON order; the children of a MovePopup step live in that step's nested
	/// container, not in this list.
	/// </summary>
	public List<fcTutorialStepBase> _tutorial_steps = new List<fcTutorialStepBase>();

	public bool Load(JSONNode tutorial_info_node)
	{
		JSONNode jsonnode = tutorial_info_node["TutorialStepInfo"];
		if (null != jsonnode)
		{
			for (int i = 0; i < jsonnode.Count; i++)
			{
				JSONNode jsonNode = jsonnode[i];
				string valueString = jsonNode["StepType"];
				fcTutorialStepBase step = null;
				// Enum.Parse throws on a missing or unknown StepType string, so one bad entry
				// stops the whole load.
				fcE_TutorialStep_Type type = (fcE_TutorialStep_Type)(Enum.Parse(typeof(fcE_TutorialStep_Type), valueString));
				step = this._AddTutorialStep(type);
				step.Load(jsonnode[i]);
			}
		}
		return true;
	}

	private fcTutorialStepBase _AddTutorialStep(fcE_TutorialStep_Type step_type)
	{
		fcTutorialStepBase step = null;
		switch (step_type)
		{
		case fcE_TutorialStep_Type.MoveUI:
			step = new fcTutorialStepMoveUI();
			break;
		case fcE_TutorialStep_Type.MovePopup:
			step = new fcTutorialStepMovePopup();
			break;
		case fcE_TutorialStep_Type.Action:
			step = new fcTutorialStepAction();
			break;
		case fcE_TutorialStep_Type.Complete:
			step = new fcTutorialStepComplete();
			break;
		case fcE_TutorialStep_Type.Wait:
			step = new fcTutorialStepWait();
			break;
		}
		if (step != null)
		{
			this._tutorial_steps.Add(step);
		}
		return step;
	}

	public void Destory()
	{
		for (int i = 0; i < this._tutorial_steps.Count; i++)
		{
			this._tutorial_steps[i].End();
		}
	}

	public bool RemoveStep(fcTutorialStepBase remove_step)
	{
		if (this._tutorial_steps.Contains(remove_step))
		{
			this._tutorial_steps.Remove(remove_step);
			return true;
		}
		for (int i = 0; i < this._tutorial_steps.Count; i++)
		{
			if (this._tutorial_steps[i].p_step_type == fcE_TutorialStep_Type.MovePopup)
			{
				fcTutorialStepMovePopup popupStep = this._tutorial_steps[i] as fcTutorialStepMovePopup;
				if (popupStep._step_container.RemoveStep(remove_step))
				{
					return true;
				}
			}
		}
		return false;
	}
}

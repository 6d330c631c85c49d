/*
 * A tutorial step that holds for WaitTime seconds behind a background button and then advances the
 * tutorial. Execute starts a coroutine on the global object that calls the manager's NextStep
 * after the wait. End stops that coroutine and removes the button, so ending the step early
 * cancels the advance.
 */
using System.Collections;
using SimpleJSON;
using UnityEngine;

public class fcTutorialStepWait : fcTutorialStepBase
{
	private fcTutorialClickButton _background_button;

	private float _wait_time;

	private Coroutine _coroutine;

	private string _name = fcE_TutorialStep_Type.Wait.ToString();

	public override fcE_TutorialStep_Type p_step_type
	{
		get
		{
			return fcE_TutorialStep_Type.Wait;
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
		this._wait_time = jsonNode["WaitTime"].AsFloat;
		return true;
	}

	public override void Execute()
	{
		this._background_button = new fcTutorialClickButton();
		this._background_button._button_type = fcE_TutorialButton_Type.Background;
		this._background_button._func_type = fcE_TutorialFunc_Type.None;
		this._background_button.Execute();
		this._coroutine = fcGlobalObject.p_GlobalObject.StartCoroutine(this._NextStep());
	}

	private IEnumerator _NextStep()
	{
		// WaitForSeconds uses scaled time, so the wait stretches or pauses with Time.timeScale.
		yield return new WaitForSeconds(this._wait_time);
		fcSingleton<fcTutorialManager>.Instance.NextStep();
	}

	public override void End()
	{
		if (this._coroutine != null)
		{
			fcGlobalObject.p_GlobalObject.StopCoroutine(this._coroutine);
			this._coroutine = null;
		}
		if (this._background_button != null)
		{
			this._background_button.End();
		}
		this._background_button = null;
	}
}

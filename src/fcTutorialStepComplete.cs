/// <summary>
/// Defines a step with no UI that reports completion and advances at once, so the tutorial moves on
/// without player input.
/// </summary>
public class fcTutorialStepComplete : fcTutorialStepBase
{
	private string _name = fcE_TutorialStep_Type.Complete.ToString();

	public override fcE_TutorialStep_Type p_step_type { get { return fcE_TutorialStep_Type.Complete; } }
	public override string p_name { get { return _name; } }

	public override bool Load(SimpleJSON.JSONNode jsonNode)
	{
		string name = (string)jsonNode["Name"];
		if (name.Length > 0) _name = name;

		return true;
	}

	public override void Execute()
	{
		// The request goes out before NextStep, which ends the tutorial when this is the last
		// step.
		fcSingleton<fcTutorialManager>.Instance.SendCompleteTutorial();
		fcSingleton<fcTutorialManager>.Instance.NextStep();
	}

	public override void End()
	{
	}
}

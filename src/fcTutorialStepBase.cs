/// <summary>
/// Defines the step contract: load from JSON, start with Execute, and tear down with End, which the
/// manager's NextStep calls before running the following step.
/// </summary>
public abstract class fcTutorialStepBase 
{
	public abstract fcE_TutorialStep_Type p_step_type { get; }
	public abstract string p_name { get; }

	public abstract bool Load(SimpleJSON.JSONNode jsonNode);
	public abstract void Execute();
	public abstract void End();
}

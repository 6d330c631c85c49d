/// <summary>
/// Contract for sub-panels: entering, leaving and finishing a slide.
/// </summary>
public interface fcUI_ISubPanel
{
	void Enter();
	void Leave();
	void SlideCompletion();
}

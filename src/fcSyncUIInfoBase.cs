/// <summary>
/// Base of UI sync messages; p_type chooses the UI type the message is sent to, and Notify refuses
/// None.
/// </summary>
public abstract class fcSyncUIInfoBase
{
	public abstract fcE_UI_Type p_type { get; }
}

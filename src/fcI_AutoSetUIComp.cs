/// <summary>
/// Declares no members; implementing it only tags a type with this interface.
/// </summary>
public interface fcI_AutoSetUIComp
{
}

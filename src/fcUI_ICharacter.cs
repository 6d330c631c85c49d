/// <summary>
/// Gives access to the fcCharacter behind a UI element.
/// </summary>
public interface fcUI_ICharacter
{
	fcCharacter p_character { get; }
}

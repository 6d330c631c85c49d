/// <summary>
/// Herald message subjects (hero, item or equipment) placed between None, which is zero, and Max.
/// </summary>
public enum HERALD_MESSAGE_TYPE
{
	None = 0,

	Hero,
	Item,
	Equipment,

	Max,
}

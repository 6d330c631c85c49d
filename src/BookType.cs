/// <summary>
/// Story book kinds, where Count equals two, the number of kinds before it.
/// </summary>
public enum BookType
{
	LongStories,
	ShortStories,

	Count,
}

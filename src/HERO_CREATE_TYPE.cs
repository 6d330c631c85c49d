/// <summary>
/// This enum is byte-backed, and by order Summon is 1 and Illusion is 2.
/// </summary>
public enum HERO_CREATE_TYPE : byte
{
    Create = 0,
    Summon,     //소환
	Illusion,   //소환상
}

/// <summary>
/// Int content kinds: four modes and Training, then difficulty groups 1 to 3, each with 2, 3, 4 and
/// All variants, with Count ending the list.
/// </summary>
public enum CONTENT_TYPE : int
{
    Outpost,
    Arena,
    WorldBoss,
    Buddy,
    Training,
    Difficulty_1_2,
    Difficulty_1_3,
    Difficulty_1_4,
    Difficulty_1_All,
    Difficulty_2_2,
    Difficulty_2_3,
    Difficulty_2_4,
    Difficulty_2_All,
    Difficulty_3_2,
    Difficulty_3_3,
    Difficulty_3_4,
    Difficulty_3_All,
    Count,
}

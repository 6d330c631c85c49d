/// <summary>
/// Stage difficulty as the Difficulty column of the stage data; 0 is the tutorial.
/// </summary>
public enum StageDifficulty
{
    Tutorial = 0,
    Normal = 1,
    Hard = 2,
    VeryHard = 3,
    Nightmare = 4,
}

/// <summary>
/// Pairs a monster key with a training grade ranked B=0 up to SS=3, and pairs a set index with a
/// time in seconds.
/// </summary>
public class fcTraining_Grade
{
    public enum TrainingGrade
    {
        B = 0,
        A = 1,
        S = 2,
        SS = 3
    }
    public fcTraining_Grade.TrainingGrade _grade;
    public int _monsterKey;
}


public class fcTraining_Timer
{
    public int _setIndex;
    public int _timeSecond;
}

/// <summary>
/// Arena play reward values: goal, win and loss amounts plus a reward group key.
/// </summary>
public class fcArenaPlayReward
{
    public int _completeGoalValue;
    public int _winValue;
    public int _loseValue;
    public int _rewardGroupKey;
}

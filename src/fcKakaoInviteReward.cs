/// <summary>
/// Read-only invite reward step: step, count and groupkey become _stepindex, _needCount and
/// _rewardGroupKey, fixed after construction.
/// </summary>
public class fcKaKaoInviteReward
{
    public fcKaKaoInviteReward ( int step, int count, int groupkey )
    {
        _stepindex = step;
        _needCount = count;
        _rewardGroupKey = groupkey;
    }
    public readonly int _stepindex;
    public readonly int _needCount;
    public readonly int _rewardGroupKey;
}

/// <summary>
/// Read-only recommendation reward step. The constructor maps step, count and groupkey to the three
/// readonly fields, which cannot change afterwards.
/// </summary>
public class fcInviteRecommendReward
{
    public fcInviteRecommendReward ( int step, int count, int groupkey )
    {
        _recommendIndex = step;
        _recommendCount = count;
        _recommend_rewardGroupKey = groupkey;
    }
    public readonly int _recommendIndex;
    public readonly int _recommendCount;
    public readonly int _recommend_rewardGroupKey;
}

/*
 * Growth package step: a level value and the reward group key for that step.
 */
using UnityEngine;

public class fcShopGrowthPackageInfo
{
    public int _step;
    public int _level;
    public int _rewardGroupKey;
}

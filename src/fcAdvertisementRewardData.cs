/*
 * Advertisement reward adjustment: a multiplier, an additive amount, and a reward type that
 * defaults to Count.
 */
using UnityEngine;

public class fcAdvertisementRewardData
{
    public float _multi;
    public float _plus;
    public fcE_REWARD_TYPE _reward_type = fcE_REWARD_TYPE.Count;
}

/*
 * First payment data: the reward item key and a real price, both plain integers.
 */
using UnityEngine;

public class fcFirstPaymentInfo
{
    public int _rewardItemKey;
    public int _realprice;
}

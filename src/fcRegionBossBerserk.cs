/*
 * Region boss berserk step: its start time and the attack added at that step.
 */
using UnityEngine;

public class fcRegionBossBerserk
{
    public int _step;
    public int _berserkStartTime;
    public int _addAttack;
}

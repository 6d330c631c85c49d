/// <summary>
/// Byte-sized battle outcome codes, starting at zero with Succeed and ending with None.
/// </summary>
public enum BattleResult : byte
{
    Succeed,
    Failed,
    Draw,
    TimeOver,   //Attacker Draw
    FinishContent,
    None,
}

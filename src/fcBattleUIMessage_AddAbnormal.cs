//message
public class fcBattleUIMessage_AddAbnormal
{
    public fcDataInfoAbnormal _abnormalData;
    /// <summary>
    /// Matched against the receiving hero's battle id in _OnNotify_AddAbnormal, so only that hero's
    /// slot shows the icon.
    /// </summary>
    public ulong _targetUID;
    /// <summary>
    /// Identifies one status instance; a second message with the same UID refreshes the existing
    /// icon instead of adding another.
    /// </summary>
    public ulong _abnormalUID;
    public fcCharacter _attacker;
    public fcCharacter _target;
    public float _apply_time;
    /// <summary>
    /// Bundled into a sync notification's data object.
    /// </summary>
    public fcBattleUIMessage_AddAbnormal(fcDataInfoAbnormal abnormalData, ulong targetUID, ulong abnormalUID, fcCharacter attacker, fcCharacter target, float apply_time)
    {
        _abnormalData = abnormalData;
        _targetUID = targetUID;
        _abnormalUID = abnormalUID;
        _attacker = attacker;
        _target = target;
        _apply_time = apply_time;
    }
}

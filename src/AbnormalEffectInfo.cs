/// <summary>
/// Pairs an fcEffectObject with an fcEffectMarker marking position value.
/// </summary>
public struct AbnormalEffectInfo
{
    public fcEffectMarker.eMarkingPosition markingPosition;
    public fcEffectObject effect;
}

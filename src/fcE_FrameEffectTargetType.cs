/// <summary>
/// Three frame effect target values: None 0, Center 1 and Bottom 2.
/// </summary>
public enum fcE_FrameEffectTargetType {
    None,
    Center,
    Bottom,
}

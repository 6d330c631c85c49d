/// <summary>
/// None is zero, the default for an unset lerp direction.
/// </summary>
public enum fcE_LerpDirection_Type
{
    None,
    Target,// 타겟을 바라본다
    Forward,// 전방을 바라본다
}

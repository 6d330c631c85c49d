/// <summary>
/// Effects left out of a UI effect; _NONE_ leaves none out.
/// </summary>
public enum fcE_EFFECT_EXCEPT_TYPE
{
    _NONE_ = 0,
}

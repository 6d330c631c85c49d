/// <summary>
/// Four animation phases: Normal 0, Start 1, Loop 2 and End 3.
/// </summary>
public enum fcE_Mix_Anim_Type {
    Normal,
    Start,
    Loop,
    End,
}

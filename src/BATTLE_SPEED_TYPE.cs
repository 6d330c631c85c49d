/// <summary>
/// Byte codes 0 to 4 for battle speed multipliers 1x, 1.5x, 2x, 3x and 4x.
/// </summary>
public enum BATTLE_SPEED_TYPE : byte
{
    BS_1_0X = 0,
    BS_1_5X = 1,
    BS_2_0X = 2,
    BS_3_0X = 3,
    BS_4_0X = 4,
}

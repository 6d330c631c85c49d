/// <summary>
/// Byte talent stat kinds, numbered separately from the hero stat enum; HTST_Count equals twelve.
/// </summary>
public enum HERO_TALENT_STAT_TYPE : byte
{
    HTST_Attack,
    HTST_MagicAttack,
    HTST_Defense,
    HTST_ResMagic,
    HTST_MaxHp,

    HTST_Critical,
    HTST_Dodge,
    HTST_Block,
    HTST_CoolDownSpeed,

    HTST_ResCC,
    HTST_ResDebuff,
    HTST_Recovery,

    HTST_Count,
}

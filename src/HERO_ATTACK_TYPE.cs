/// <summary>
/// Hero attack kind: None as zero, then Attack or MagicAttack.
/// </summary>
public enum HERO_ATTACK_TYPE
{
    None = 0,
	Attack,
    MagicAttack,
}

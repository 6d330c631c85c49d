/// <summary>
/// Equipment stat kinds indexed from zero at Attack; NoGain is -1, outside that range, and Count is
/// eighteen.
/// </summary>
public enum EquipmentStatType
{	
	NoGain = -1,
 
    Attack,
    MagicAttack,
    Defense,
    ResMagic,
    Hp,
    AttackSpeed,
    MoveSpeed,
    CriticalRate,
    DodgeRate,
    BlockRate,
    CoolDownSpeed,
    ResCCRate,
    ResDebuffRate,
    ResPoison,
    ResFire,
    ResIce,
    ResLightning,
    RecoveryRate,

    Count,
}

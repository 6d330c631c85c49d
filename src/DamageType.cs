/// <summary>
/// None is 0, and Max is 9, one past ResistanceDebuff.
/// </summary>
public enum DamageType
{
    None = 0,
    Critical,           // 치명타
    Dodge,              // 회피
    Block,              // 방어
    CriticalDodge,      // 깅급회피
    CriticalBlock,      // 극대방어
    SkillCancel,        // 스킬캔슬
	ResistanceCC,
	ResistanceDebuff,

	Max,
}

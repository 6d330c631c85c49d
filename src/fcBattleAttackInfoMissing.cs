/// <summary>
/// Record of a missed bullet attack, kept by hash key until its skill is processed.
/// </summary>
public class fcBattleAttackInfoMissing
{
	public static readonly float			MISSING_PROCESS_TIME = 1.5f;						

	public fcDataInfoSkill					_missingSkill;
	public fcBulletInfo						_bulletinfo;
	public int								_hashKey;
	public float							_checkTime;
	public float							_attackFrameTime;
	public bool								_isCalCulated;

	/// <summary>
	/// fcBattleAttackInfoMissing.
	/// </summary>
	/// <param name='skilldata'>
	/// Skilldata.
	/// </param>
	/// <param name='hashKey'>
	/// Hash key.
	/// </param>
	/// <param name='attackFrameTime'>
	/// Attack frame end time.
	/// </param>
    public fcBattleAttackInfoMissing( fcDataInfoSkill skilldata, int hashKey, float attackFrameTime, fcBulletInfo bulletinfo)
	{
		_missingSkill = skilldata;
		_bulletinfo = bulletinfo;
		_hashKey = hashKey;
		_attackFrameTime =  attackFrameTime;
		_isCalCulated = false;
	}
}

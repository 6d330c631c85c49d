/// <summary>
/// StartBattleAck result codes; 0 is success. The order follows the SYSTEM_BATTLESTART_ERR1..4
/// texts the handler shows for them.
/// </summary>
public enum START_BATTLE_ACK_TYPE : byte
{
	SUCCESS = 0,
	INVALID_STAGE,
	INVALID_ARENA_START,
	INVALID_GUILDBATTLE_BOSS_ORDER,
	INVALID_GUILD_BATTLE_START,
	INVALID_USE_PRESET,
}

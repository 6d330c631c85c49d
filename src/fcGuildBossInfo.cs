/*
 * Holds the client view of the guild's notorious boss. Update takes a server NotoriousBossInfo and
 * resolves its boss, stage and monster table rows through fcDataManager. It then copies name,
 * level, HP, the stamina cap and a computed gold reward into fields, which the read-only
 * properties expose. Until Update gets past every lookup, the fields keep their defaults: level 1,
 * HP 1 of 100 and three tickets. The ticket count is not kept between reads; each get asks
 * fcPlayerInfo for the current NotoriousBoss stamina.
 */
using UnityEngine;

public class fcGuildBossInfo {
	long _reward_value;
	fcE_GuildBoss_RewardType _reward_type;
	int _current_tiket_count;
	fcDataInfoNotoriousBossData _boss_data;
	fcDataInfoStage _boss_stage_data;
	fcDataInfoMonster _bossMonster_data;
	bool _changeBoss_in_battleRoom;
	string _name = string.Empty;
	int _level = 1;
	long _current_hp = 1L;
	long _max_hp = 100L;
	int _max_tiket_count = 3;
	fcStageInfo _boss_stageinfo = new fcStageInfo();

	/// <summary>
	/// A zero data key leaves every field untouched. Each table lookup is stored before its null
	/// check, so a failed lookup returns with the earlier lookups already replaced, while name,
	/// level, HP and reward keep their previous values.
	/// </summary>
	public void Update( NotoriousBossInfo bossinfo ) {
		if ( bossinfo._data_key == 0 ) {
			return;
		}

		_boss_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoNotoriousBossData>( bossinfo._data_key, fcE_DATAINFO_TYPE.NotoriousBossData );
		if ( _boss_data == null ) {
			return;
		}

		_boss_stage_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>( _boss_data._stage_key, fcE_DATAINFO_TYPE.Stage );
		if ( _boss_stage_data == null ) {
			return;
		}

		_bossMonster_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMonster>( _boss_data._monster_key, fcE_DATAINFO_TYPE.Monster );
		if ( _bossMonster_data == null ) {
			return;
		}

		_name = _bossMonster_data._name;
		_level = bossinfo._level;
		_current_hp = bossinfo._hp;
		_max_hp = bossinfo._max_hp;
		_max_tiket_count = fcSingleton<fcDataManager>.Instance.GetMaxStamina( fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level, STAMINA_TYPE.NotoriousBoss );

		// Once all three lookups succeed, the reward type is set to Gold on every call.
		_reward_type = fcE_GuildBoss_RewardType.Gold;
		var guild = fcSingleton<fcGuildManager>.Instance.p_Player_guild;
		float memberValue = guild != null ? guild.p_Member_count_CalValue : 0f;
		float rewardGold = _boss_data._reward_gold;
		float level = _level;
		// The reward is table gold times boss level times the guild member factor times a global
		// constant. For example, 100 gold, level 5, factor 1.2 and constant 0.5 give 300. With no
		// player guild the factor is 0, so the reward is 0. The cast to long drops the fraction.
		float reward = rewardGold * level * memberValue * fcSingleton<fcDataManager>.Instance._other_data.p_Guild_notoriousBossReward_constant;
		_reward_value = (long)reward;
	}

	public bool p_ChangeBoss_in_battleRoom {
		get { return _changeBoss_in_battleRoom; }
		set { _changeBoss_in_battleRoom = value; }
	}

	public string p_Name { get { return _name; } }

	public int p_Level { get { return _level; } }

	public long p_Current_hp { get { return _current_hp; } }

	public long p_Max_hp { get { return _max_hp; } }

	public float p_hp_Rate { get { return (float)_current_hp / (float)_max_hp; } }

	public long p_Reward_value { get { return _reward_value; } }

	public fcE_GuildBoss_RewardType p_Reward_type { get { return _reward_type; } }

	/// <summary>
	/// Each read overwrites _current_tiket_count from the player's stamina. It falls back to 0 when
	/// no NotoriousBoss stamina entry exists.
	/// </summary>
	public int p_Current_tiket_count {
		get {
			StaminaInfo info = null;
			if ( fcSingleton<fcPlayerInfo>.Instance.GetStaminaInfo( STAMINA_TYPE.NotoriousBoss, out info ) ) {
				_current_tiket_count = (int)info._stamina;
			}
			else {
				_current_tiket_count = 0;
			}
			return _current_tiket_count;
		}
	}

	public fcDataInfoStage p_Boss_stage_data { get { return _boss_stage_data; } }

	public Sprite p_BossImage {
		get {
			if ( _boss_data == null ) {
				return null;
			}
			return fcResourceManager.Load<Sprite>( _boss_data._boss_image, fcE_Preload_Type.None, true );
		}
	}

	public Sprite p_BossImage_Enter {
		get {
			if ( _boss_data == null ) {
				return null;
			}
			return fcResourceManager.Load<Sprite>( _boss_data._boss_image_enter, fcE_Preload_Type.None, true );
		}
	}

	/// <summary>
	/// Formats as current/max, for example "2/3". The current part reads stamina again through
	/// p_Current_tiket_count.
	/// </summary>
	public string p_TiketString { get { return string.Format( "{0}/{1}", p_Current_tiket_count, _max_tiket_count ); } }
}

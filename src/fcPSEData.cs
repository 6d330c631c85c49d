/*
 * Plain data records exchanged with the server through fcByteStream. Each class writes its wire
 * fields in Serialize and reads them back in Deserialize in the same fixed order, so both methods
 * and the other side must agree field by field. Copy and Clone duplicate an existing record field
 * by field, and char buffers are copied into arrays the target already holds. Some fields exist
 * only on the client: they are filled locally or derived right after Deserialize, such as DateTime
 * values computed from second counts or strings converted from char buffers. EquipmentInfo goes
 * further and recomputes its stat values from data tables once it has been read.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Arena opponent row. _index is never written or read on the wire; it is set locally, and Copy and
/// Clone carry it over.
/// </summary>
public class ArenaEnemyRankInfo : fcSerializedObject, ICloneable
{
    public ulong _enemy_player_no = 0;
    /// <summary>
    /// Fixed 21-char buffer; Copy and Clone rely on source and target buffers having the same
    /// length, because Array.Copy uses the source length.
    /// </summary>
    public char[] _nick_name = new char[21];
    public char[] _guild_name = new char[25];
    public uint _ranking = 0;
    public byte _is_win = 0;
    public byte _is_playing_battle = 0;
    public byte _index = 0;

    public ArenaEnemyRankInfo()
    {
    }

    #region 상속 함수

    /// <summary>
    /// Writes player number, nick, guild, ranking and the two flags in that order; _index is
    /// deliberately not sent.
    /// </summary>
    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _enemy_player_no);
        Serialize(ref stream, _nick_name);
        Serialize(ref stream, _guild_name);
        Serialize(ref stream, _ranking);
        Serialize(ref stream, _is_win);
        Serialize(ref stream, _is_playing_battle);
    }
    /// <summary>
    /// Reads in exactly the Serialize order; swapping any two lines would misalign every later
    /// field in the stream.
    /// </summary>
    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _enemy_player_no);
        Deserialize(ref stream, ref _nick_name);
        Deserialize(ref stream, ref _guild_name);
        Deserialize(ref stream, ref _ranking);
        Deserialize(ref stream, ref _is_win);
        Deserialize(ref stream, ref _is_playing_battle);
    }

    /// <summary>
    /// Overwrites this instance in place, copying names into the existing buffers so references to
    /// those arrays stay valid.
    /// </summary>
    public void Copy(ArenaEnemyRankInfo original)
    {
        _enemy_player_no = original._enemy_player_no;
        Array.Copy(original._nick_name, _nick_name, original._nick_name.Length);
        Array.Copy(original._guild_name, _guild_name, original._guild_name.Length);
        _ranking = original._ranking;
        _is_win = original._is_win;
        _is_playing_battle = original._is_playing_battle;
        _index = original._index;
    }

    /// <summary>
    /// Builds a new instance whose name buffers are its own arrays, so later edits to the clone do
    /// not touch this record.
    /// </summary>
    public object Clone()
    {
        ArenaEnemyRankInfo newInstance = new ArenaEnemyRankInfo();
        
        newInstance._enemy_player_no = _enemy_player_no;
        Array.Copy(_nick_name, newInstance._nick_name, _nick_name.Length);
        Array.Copy(_guild_name, newInstance._guild_name, _guild_name.Length);
        newInstance._ranking = _ranking;
        newInstance._is_win = _is_win;
        newInstance._is_playing_battle = _is_playing_battle;
        newInstance._index = _index;

        return newInstance;
    }

    #endregion
}

/// <summary>
/// Reward entry of a battle result: a reward key plus a one-byte hero state, with a copy
/// constructor that delegates to Copy.
/// </summary>
public class BattleReward : fcSerializedObject
{
    public int _reward_key = 0;
    public byte _reward_hero_state = 0;

    public BattleReward()
    {
    }

    public BattleReward(BattleReward original)
    {
        Copy(original);
    }

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _reward_key);
        Serialize(ref stream, _reward_hero_state);
    }
    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _reward_key);
        Deserialize(ref stream, ref _reward_hero_state);
    }

    public void Copy(BattleReward original)
    {
        _reward_key = original._reward_key;
        _reward_hero_state = original._reward_hero_state;
    }
}

/// <summary>
/// Opponent deck of exactly ten HeroInfo slots preceded by the opponent's rank.
/// </summary>
public class ArenaEnemyDeck : fcSerializedObject, ICloneable
{
    // 순위
    public uint _enemy_rank = 0;

    // 상세 정보
    public ulong _enemy_player_no = 0;
    /// <summary>
    /// Always ten slots; the loops in every method below are hard-coded to 10 and assume this
    /// length.
    /// </summary>
    public HeroInfo[] _enemy_info = new HeroInfo[10];

    /// <summary>
    /// Fills every slot up front so Copy and Clone can call HeroInfo.Copy on each slot without null
    /// checks.
    /// </summary>
    public ArenaEnemyDeck()
    {
        for (int i = 0; i < 10; ++i)
        {
            _enemy_info[i] = new HeroInfo();
        }
    }

    #region 상속 함수

    /// <summary>
    /// Wire layout is the rank followed by ten HeroInfo blocks; _enemy_player_no is not part of it.
    /// </summary>
    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _enemy_rank);

        for (int i = 0; i < 10; ++i)
        {
            _enemy_info[i].Serialize(ref stream);
        }
    }

    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _enemy_rank);

        for (int i = 0; i < 10; ++i)
        {
            // Each slot gets a fresh HeroInfo before reading, so any outside reference to a
            // previous slot object keeps the old data.
            _enemy_info[i] = new HeroInfo();
            _enemy_info[i].Deserialize(ref stream);
        }
    }

    /// <summary>
    /// Relies on the constructor having allocated all ten slots, then copies each hero into them.
    /// </summary>
    public object Clone()
    {
        ArenaEnemyDeck newInstance = new ArenaEnemyDeck();

        newInstance._enemy_rank = _enemy_rank;

        for (int i = 0; i < 10; ++i)
        {
            newInstance._enemy_info[i].Copy(_enemy_info[i]);
        }

        return newInstance;
    }

    /// <summary>
    /// Copies hero data into this deck's existing slot objects instead of sharing the original's
    /// instances.
    /// </summary>
    public void Copy(ArenaEnemyDeck original)
    {
        _enemy_rank = original._enemy_rank;

        for (int i = 0; i < 10; ++i)
        {
            _enemy_info[i].Copy(original._enemy_info[i]);
        }
    }

    #endregion
}

/// <summary>
/// Key, level and experience record; wire order is key, level, exp.
/// </summary>
public class CompanyInfo : fcSerializedObject
{
    public int _key = 0;
    public byte _level = 0;
    public int _exp = 0;

    public CompanyInfo()
    {
    }

    public CompanyInfo(CompanyInfo original)
    {
        Copy(original);
    }
    #region 상속 함수

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _key);
        Serialize(ref stream, _level);
        Serialize(ref stream, _exp);
    }
    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _key);
        Deserialize(ref stream, ref _level);
        Deserialize(ref stream, ref _exp);
    }
    public void Copy(CompanyInfo original)
    {
        _key = original._key;
        _level = original._level;
        _exp = original._exp;
    }

    #endregion
}

/// <summary>
/// Production entry with key, count and a remaining time value stored as a long.
/// </summary>
public class CompanyProductInfo : fcSerializedObject
{
    public int _key = 0;
    public int _count = 0;
    public long _remain_time = 0;  

    public CompanyProductInfo()
    {
    }

    public CompanyProductInfo(CompanyProductInfo original)
    {
        Copy(original);
    }
    #region 상속 함수

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _key);
        Serialize(ref stream, _count);
        Serialize(ref stream, _remain_time);
    }
    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _key);
        Deserialize(ref stream, ref _count);
        Deserialize(ref stream, ref _remain_time);
    }
    public void Copy(CompanyProductInfo original)
    {
        _key = original._key;
        _count = original._count;
        _remain_time = original._remain_time;
    }

    #endregion
}

/// <summary>
/// Material item reference: a type byte, a serial number and a value, sent in that order.
/// </summary>
public class SourceItemInfo : fcSerializedObject
{
    public byte _type = 0;
    public ulong _serial_no = 0;
    public uint _value = 0;

    public SourceItemInfo()
    {
    }

    public SourceItemInfo(SourceItemInfo original)
    {
        Copy(original);
    }

    #region 상속 함수

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _type);
        Serialize(ref stream, _serial_no);
        Serialize(ref stream, _value);
    }
    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _type);
        Deserialize(ref stream, ref _serial_no);
        Deserialize(ref stream, ref _value);
    }
    public void Copy(SourceItemInfo original)
    {
        _type = original._type;
        _serial_no = original._serial_no;
        _value = original._value;
    }

    #endregion
}

/// <summary>
/// Match entry for hero defense matchmaking; the nick buffer comes last on the wire, after the
/// numeric fields.
/// </summary>
public class HeroDefenseMatchInfo : fcSerializedObject
{
    public int _elo = 0;
    public long _waiting_time_sec = 0;
    public long _player_no = 0;
    public uint _gameplay_session_id = 0;
    public byte _gameplay_no = 0;
    public char[] _nick_name = new char[21];

    public HeroDefenseMatchInfo()
    {
    }

    public HeroDefenseMatchInfo(HeroDefenseMatchInfo original)
    {
        Copy(original);
    }

    #region 상속 함수

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _elo);
        Serialize(ref stream, _waiting_time_sec);
        Serialize(ref stream, _player_no);
        Serialize(ref stream, _gameplay_session_id);
        Serialize(ref stream, _gameplay_no);
        Serialize(ref stream, _nick_name);
    }
    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _elo);
        Deserialize(ref stream, ref _waiting_time_sec);
        Deserialize(ref stream, ref _player_no);
        Deserialize(ref stream, ref _gameplay_session_id);
        Deserialize(ref stream, ref _gameplay_no);
        Deserialize(ref stream, ref _nick_name);
    }
    public void Copy(HeroDefenseMatchInfo original)
    {
        _elo = original._elo;
        _waiting_time_sec = original._waiting_time_sec;
        _player_no = original._player_no;
        _gameplay_session_id = original._gameplay_session_id;
        _gameplay_no = original._gameplay_no;
        // Copies into the existing 21-char buffer rather than replacing it.
        Array.Copy(original._nick_name, _nick_name, original._nick_name.Length);
    }

    #endregion
}

/// <summary>
/// Stage progress entry identified by continent, difficulty, region and stage, plus a clear flag.
/// </summary>
public class StageRecordInfo : fcSerializedObject
{
    public byte _continent = 0;
    public byte _difficulty = 0;
    public byte _region = 0;
    public byte _stage = 0;
    public bool _is_clear = false;

    public StageRecordInfo()
    {
    }

    public StageRecordInfo(StageRecordInfo original)
    {
        Copy(original);
    }

    #region 상속 함수

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _continent);
        Serialize(ref stream, _difficulty);
        Serialize(ref stream, _region);
        Serialize(ref stream, _stage);
        Serialize(ref stream, _is_clear);
    }
    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _continent);
        Deserialize(ref stream, ref _difficulty);
        Deserialize(ref stream, ref _region);
        Deserialize(ref stream, ref _stage);
        Deserialize(ref stream, ref _is_clear);
    }
    public void Copy(StageRecordInfo original)
    {
        _continent = original._continent;
        _difficulty = original._difficulty;
        _region = original._region;
        _stage = original._stage;
        _is_clear = original._is_clear;
    }

    #endregion
}

/// <summary>
/// World boss state. The raw times come from the server, and _worldBoss_start_time is derived
/// locally and never sent.
/// </summary>
public class WorldBossInfo : fcSerializedObject
{
    public int _boss_no = 0;
    public ushort _boss_key = 0;
    public byte _state = 0;
    public long _start_time = 0;
    public long _finish_time = 0;
    public long _rank_update_time_sec = 0;

    // 클라이언트 전용
    public DateTime _worldBoss_start_time = DateTime.Now;

    public WorldBossInfo()
    {
    }

    public WorldBossInfo(WorldBossInfo original)
    {
        Copy(original);
    }

    #region 상속 함수

    /// <summary>
    /// Only the six server fields are written; the derived DateTime stays on the client.
    /// </summary>
    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _boss_no);
        Serialize(ref stream, _boss_key);
        Serialize(ref stream, _state);
        Serialize(ref stream, _start_time);
        Serialize(ref stream, _finish_time);
        Serialize(ref stream, _rank_update_time_sec);
    }
    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _boss_no);
        Deserialize(ref stream, ref _boss_key);
        Deserialize(ref stream, ref _state);
        Deserialize(ref stream, ref _start_time);
        Deserialize(ref stream, ref _finish_time);
        Deserialize(ref stream, ref _rank_update_time_sec);

        // Treats _start_time as a second offset from the moment of receipt; for example, 3600 read
        // at 10:00 local gives 11:00. The result is frozen at deserialization time.
        _worldBoss_start_time = DateTime.Now.AddSeconds(_start_time);
    }
    /// <summary>
    /// Carries the already derived DateTime instead of recomputing it, so a copy keeps the original
    /// receipt-time reference.
    /// </summary>
    public void Copy(WorldBossInfo original)
    {
        _boss_no = original._boss_no;
        _boss_key = original._boss_key;
        _state = original._state;
        _start_time = original._start_time;
        _finish_time = original._finish_time;
        _rank_update_time_sec = original._rank_update_time_sec;
        _worldBoss_start_time = original._worldBoss_start_time;
    }

    #endregion
}

/// <summary>
/// World boss ranking row with rank, score and fixed-size name buffers, plus cached string versions
/// for display.
/// </summary>
public class WorldBossRankInfo : fcSerializedObject
{
    public int _rank = 0;
    public int _score = 0;
    public char[] _nick_name = new char[21];
    public char[] _guild_name = new char[25];

    // 클라이언트 전용
    public string _nick_name_convert = string.Empty;
    /// <summary>
    /// Filled from the char buffers by fcNetManager.ConvertString after Deserialize and after Copy;
    /// it is not sent.
    /// </summary>
    public string _guild_name_convert = string.Empty;

    public WorldBossRankInfo()
    {
    }

    public WorldBossRankInfo(WorldBossRankInfo original)
    {
        Copy(original);
    }

    #region 상속 함수

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _rank);
        Serialize(ref stream, _score);
        Serialize(ref stream, _nick_name);
        Serialize(ref stream, _guild_name);
    }
    /// <summary>
    /// Reads the four wire fields, then refreshes both cached strings so they always match the
    /// buffers just read.
    /// </summary>
    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _rank);
        Deserialize(ref stream, ref _score);
        Deserialize(ref stream, ref _nick_name);
        Deserialize(ref stream, ref _guild_name);

        _nick_name_convert = fcNetManager.ConvertString(_nick_name);
        _guild_name_convert = fcNetManager.ConvertString(_guild_name);
    }

    /// <summary>
    /// Unlike most Copy methods here, this one replaces the name arrays with clones of the
    /// original's, then rebuilds the cached strings from them.
    /// </summary>
    public void Copy(WorldBossRankInfo original)
    {
        _rank = original._rank;
        _score = original._score;
        _nick_name = (char[])original._nick_name.Clone();
        _guild_name = (char[])original._guild_name.Clone();
        _nick_name_convert = fcNetManager.ConvertString(_nick_name);
        _guild_name_convert = fcNetManager.ConvertString(_guild_name);
    }

    #endregion
}

/// <summary>
/// Per-hero battle statistics: battle id and three float totals for attack damage, defense damage
/// and healing.
/// </summary>
public class HeroBattleLog : fcSerializedObject
{
    public ushort _battle_id = 0;
    public float _attack_damage = 0;
    public float _defense_damage = 0;
    public float _heal = 0;

    public HeroBattleLog()
    {
    }

    public HeroBattleLog(HeroBattleLog original)
    {
        Copy(original);
    }

    #region 상속 함수

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _battle_id);
        Serialize(ref stream, _attack_damage);
        Serialize(ref stream, _defense_damage);
        Serialize(ref stream, _heal);
    }
    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _battle_id);
        Deserialize(ref stream, ref _attack_damage);
        Deserialize(ref stream, ref _defense_damage);
        Deserialize(ref stream, ref _heal);
    }
    public void Copy(HeroBattleLog original)
    {
        _battle_id = original._battle_id;
        _attack_damage = original._attack_damage;
        _defense_damage = original._defense_damage;
        _heal = original._heal;
    }

    #endregion
}

/// <summary>
/// One equipment stat: a type byte that is cast to EquipmentStatType, and a float value.
/// </summary>
public class EquipmentStatInfo : fcSerializedObject
{
  public byte type = 0;
  public float value = 0;

  public EquipmentStatInfo() 
  {
  }

  #region 상속 함수

    public void Serialize(ref fcByteStream stream) 
    {
        Serialize(ref stream, type);
        Serialize(ref stream, value);
    }
    public void Deserialize(ref fcByteStream stream) 
    {
        Deserialize(ref stream, ref type);
        Deserialize(ref stream, ref value);
    }
    public void Copy(EquipmentStatInfo original) 
    {
        type = original.type;
        value = original.value;
    }

    #endregion

  /// <summary>
  /// Formats the value for display according to the stat type; a zero value returns "0" before any
  /// type check.
  /// </summary>
  public string GetValueString() 
  {
    if(value == 0)
    {
      return "0";
    }

    switch((EquipmentStatType)type) 
    {
    case EquipmentStatType.Attack:
    case EquipmentStatType.MagicAttack:
    case EquipmentStatType.Defense:
    case EquipmentStatType.ResMagic:
    case EquipmentStatType.Hp:
      // Flat stats are shown as whole numbers; for example, 152.6 displays as "153".
      return value.ToString("0");

    case EquipmentStatType.AttackSpeed:
      // Attack speed goes through fcUIUtil.RoundValue with 3, then is scaled by 1000 for display;
      // if rounding yields 0.123, the text is "123".
      return (fcUIUtil.RoundValue(value, 3) * 1000).ToString();

    default:
      // Every other type shows two decimals; for example, 1.5 becomes "1.50".
      return value.ToString("0.00");
    }
  }
}

/// <summary>
/// Equipment item. It holds the raw stat slots read from the server, a filtered list of the slots
/// in use, and a snapshot of the main slots taken before level and grade bonuses are added.
/// </summary>
public class EquipmentInfo : fcSerializedObject
{
    public ulong serial_no = 0;
    public int key = 0;
    public ulong hero_no = 0;
    public byte grade = 0;
    public byte level = 0;

    // 사용 가능한 총 강화 옵션
    public int statCount = 0;

    // 서버에서 받아오는 정보
    public EquipmentStatInfo[] _stat_info = new EquipmentStatInfo[4];
    /// <summary>
    /// Three additional stat slots; they go on the wire after the four main slots and get no level
    /// or grade bonus.
    /// </summary>
    public EquipmentStatInfo[] _addstat_info = new EquipmentStatInfo[3];

    // 실제 사용하는 리스트
    public List<EquipmentStatInfo> stat_info = new List<EquipmentStatInfo>();
    /// <summary>
    /// Copy of the four main slots as read, taken before bonuses are applied, so the unadjusted
    /// values remain available.
    /// </summary>
    public EquipmentStatInfo[] _stat_info_origin = new EquipmentStatInfo[4];

    /// <summary>
    /// Allocates every stat slot so Deserialize and Copy can fill them in place; stat_info starts
    /// empty.
    /// </summary>
    public EquipmentInfo()
    {
        for (int i = 0; i < 4; ++i)
        {
            _stat_info[i] = new EquipmentStatInfo();
        }
        for (int i = 0; i < 3; ++i)
        {
            _addstat_info[i] = new EquipmentStatInfo();
        }
        for (int i = 0; i < 4; ++i)
        {
            _stat_info_origin[i] = new EquipmentStatInfo();
        }

        statCount = 0;
    }

    #region 상속 함수

    /// <summary>
    /// Writes the header fields, then all four main slots, then all three additional slots, each
    /// through EquipmentStatInfo.Serialize.
    /// </summary>
    public void Serialize(ref fcByteStream stream) 
    {
        Serialize(ref stream, serial_no);
        Serialize(ref stream, key);
        Serialize(ref stream, hero_no);
        Serialize(ref stream, grade);
        Serialize(ref stream, level);

        foreach(EquipmentStatInfo stat in _stat_info) 
        {
            stat.Serialize(ref stream);
        }
        foreach(EquipmentStatInfo stat in _addstat_info)
        {
            stat.Serialize(ref stream);
        }
    }
    /// <summary>
    /// Reads the item, rebuilds stat_info and statCount, snapshots the main slots, and then adds
    /// level and grade bonuses from the data tables to the main slots.
    /// </summary>
    public void Deserialize(ref fcByteStream stream) 
    {
        Deserialize(ref stream, ref serial_no);
        Deserialize(ref stream, ref key);
        Deserialize(ref stream, ref hero_no);
        Deserialize(ref stream, ref grade);
        Deserialize(ref stream, ref level);
        // Clearing first keeps repeated Deserialize calls on the same object from adding duplicate
        // entries.
        stat_info.Clear();
        statCount = 0;

        foreach (EquipmentStatInfo stat in _stat_info)
        {
            stat.Deserialize(ref stream);

            // Slots of type 18 or with a zero value are treated as empty and are neither counted
            // nor listed.
            if (stat.type == -1 || stat.type == 18 || stat.value == 0)
            {
                continue;
            }

            ++statCount;
            // The list holds the same objects as _stat_info, so bonus changes made below to those
            // slots are visible through stat_info too.
            stat_info.Add(stat);
        }
        foreach (EquipmentStatInfo stat in _addstat_info)
        {
            stat.Deserialize(ref stream);

            if (stat.type == -1 || stat.type == 18 || stat.value == 0)
            {
                continue;
            }

            ++statCount;
            stat_info.Add(stat);
        }

        // The snapshot is taken here, after reading and before any bonus, so _stat_info_origin
        // holds the server values.
        for (int i = 0; i < 4; ++i)
        {
            _stat_info_origin[i].Copy(_stat_info[i]);
        }

        // Key 0 means there is no item definition to look up, so the item keeps its raw stats.
        if (key == 0)
        {
            return;
        }

        fcDataInfoEquipment equipment_info = fcDataManager.Instance.GetDataInfo<fcDataInfoEquipment>(key, fcE_DATAINFO_TYPE.Equipment);
        
        // ★레벨 증가에 따른 스탯 추가 시 자연수로 반올림해서 스탯계산에 반영
        if (level > 0)
        {
            // Level-up data is looked up by equipment type, rarity, grade and level - 1; for
            // example, an item at level 3 uses row 2.
            fcDataInfoEquipmentLevelUp temp_levelup_info = fcSingleton<fcDataManager>.Instance.GetEquipmentLevelData(equipment_info._equipmentType, equipment_info._itemRarity, grade, (byte)(level - 1));

            if (temp_levelup_info != null)
            {
                // The level bonus targets only main slot 0, using that slot's stat type.
                EquipmentStatType stat_type = (EquipmentStatType)this._stat_info[0].type;

                //★서브옵션
                List<fcDataInfoEquipmentStat> temp_stat_data_list = null;
                if (fcSingleton<fcDataManager>.Instance.GetEquipmentStatGroupData(equipment_info._statGroupKey, ref temp_stat_data_list))
                {
                    foreach (var stat in temp_stat_data_list)
                    {
                        // A bonus applies only if the item's stat group has a group-1 entry
                        // matching slot 0's type. Then break stops after the first match, so the
                        // bonus is added once at most.
                        if (stat == null || stat._groupNum != 1 ||
                            stat._equipmentStatType != stat_type)
                        {
                            continue;
                        }

                        this._stat_info[0].value += temp_levelup_info.GetAddStatValue(stat_type);
                        break;
                    }
                }
            }
        }

        // ★강화 레벨 증가에 따른 스탯 추가 시 소숫점 2번째 자리까지 계산에 반영(int형으로 변경)
        // Equipment Grade up(Rank up)
        if (grade > 1)
        {
            // Enhance data is looked up with grade - 1, so grade 1 gets no enhance bonus; grade 3,
            // for example, uses row 2.
            fcDataInfoEquipmentEnhance temp_enhance_info = fcSingleton<fcDataManager>.Instance.GetEquipmentEnhanceData(equipment_info._equipmentType, equipment_info._itemRarity, (byte)(grade - 1));
            if (temp_enhance_info != null)
            {
                // Multiplier applied to the enhance bonus of sub slots only.
                float ratio = fcSingleton<fcDataManager>.Instance._other_data._equipment_Enhance_SubStatMulti;

                for (int i = 0; i < this._stat_info.Length; ++i)
                {
                    // Empty slots get no enhance bonus. Slot 0 may already be non-zero here
                    // because the level bonus was applied first.
                    if (this._stat_info[i].value == 0)
                    {
                        continue;
                    }

                    float add_stat_value = temp_enhance_info.GetAddStatValue((EquipmentStatType)(this._stat_info[i].type));

                    //★주옵션
                    if (i == 0)
                    {
                        // The main slot gets the full bonus; for example, base 100 with a bonus of
                        // 10 becomes 110.
                        this._stat_info[i].value += add_stat_value;
                        continue;
                    }

                    //★서브옵션
                    this._stat_info[i].value += add_stat_value * ratio;
                }
            }
        }
    }
    /// <summary>
    /// Copies values that already include bonuses, and copies the original's snapshot too, so
    /// nothing is recomputed and no bonus is added twice.
    /// </summary>
    public void Copy(EquipmentInfo original) 
    {
        serial_no = original.serial_no;
        key = original.key;
        hero_no = original.hero_no;
        grade = original.grade;
        level = original.level;

        // Rebuilds the list with this instance's own slot objects, using the same empty-slot rule
        // as Deserialize.
        stat_info.Clear();
        statCount = 0;
        for (int i = 0; i < 4; ++i)
        {
            _stat_info[i].Copy(original._stat_info[i]);

            if (_stat_info[i].type == -1 || _stat_info[i].type == 18 || _stat_info[i].value == 0)
            {
                continue;
            }

            ++statCount;
            stat_info.Add(_stat_info[i]);
        }

        for (int i = 0; i < 3; ++i)
        {
            _addstat_info[i].Copy(original._addstat_info[i]);

            if (_addstat_info[i].type == -1 || _addstat_info[i].type == 18 || _addstat_info[i].value == 0)
            {
                continue;
            }

            ++statCount;
            stat_info.Add(_addstat_info[i]);
        }

        for (int i = 0; i < 4; ++i)
        {
            _stat_info_origin[i].Copy(original._stat_info_origin[i]);
        }
    }

    #endregion

    /// <summary>
    /// Sums every main and additional slot whose type matches, using the bonus-adjusted values. For
    /// example, Attack 120 in a main slot plus Attack 15 in an additional slot returns 135; no
    /// match returns 0.
    /// </summary>
    public float GetStatValue(EquipmentStatType equipment_stat_type)
    {
        float val = 0.0f;
        for (int i = 0; i < 4; ++i)
        {
            if (((int)equipment_stat_type == this._stat_info[i].type) &&
                (this._stat_info[i].value != 0))
            {
                val += this._stat_info[i].value;
            }
        }

        for (int j = 0; j < 3; ++j)
        {
            if (((int)equipment_stat_type == this._addstat_info[j].type) &&
                (this._addstat_info[j].value != 0))
            {
                val += this._addstat_info[j].value;
            }
        }

        return val;
    }
}

/// <summary>
/// Pairs a material serial number with a value for an enhance request; the two-argument constructor
/// builds one directly and no Copy is defined.
/// </summary>
public class EquipmentEnhanceSourceInfo : fcSerializedObject
{
    public ulong serial_no = 0;
    public uint value = 0;

    public EquipmentEnhanceSourceInfo()
    {
    }

    public EquipmentEnhanceSourceInfo(ulong serialNo, uint tempValue)
    {
        this.serial_no = serialNo;
        this.value = tempValue;
    }

    #region 상속 함수

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, serial_no);
        Serialize(ref stream, value);
    }

    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref serial_no);
        Deserialize(ref stream, ref value);
    }

    #endregion
}

/// <summary>
/// Same layout as the enhance source record (serial number, then value), used for level-up
/// material.
/// </summary>
public class EquipmentLevelUpSourceInfo : fcSerializedObject
{
    public ulong serial_no = 0;
    public uint value = 0;

    public EquipmentLevelUpSourceInfo()
    {
    }

    public EquipmentLevelUpSourceInfo(ulong serialNo, uint tempValue)
    {
        this.serial_no = serialNo;
        this.value = tempValue;
    }

    #region 상속 함수

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, serial_no);
        Serialize(ref stream, value);
    }

    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref serial_no);
        Deserialize(ref stream, ref value);
    }

    #endregion
}

/// <summary>
/// Outpost result. is_continued is a client-only flag that is never sent.
/// </summary>
public class OutpostInfo : fcSerializedObject
{
    public byte clear_step = 0;
    public int point = 0;
    public int rank = 0;
    public long clear_time_sec = 0;
    public byte wday = 0;

    public bool is_continued = false;

    public OutpostInfo()
    {
    }

    public OutpostInfo(OutpostInfo original)
    {
        Copy(original);
    }

    #region 상속 함수

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, clear_step);
        Serialize(ref stream, point);
        Serialize(ref stream, rank);
        Serialize(ref stream, clear_time_sec);
        Serialize(ref stream, wday);
        // Sending also resets the local is_continued flag.
        is_continued = false;
    }
    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref clear_step);
        Deserialize(ref stream, ref point);
        Deserialize(ref stream, ref rank);
        Deserialize(ref stream, ref clear_time_sec);
        Deserialize(ref stream, ref wday);
        // A freshly read record always starts with is_continued false.
        is_continued = false;
    }
    public void Copy(OutpostInfo original)
    {
        clear_step = original.clear_step;
        point = original.point;
        rank = original.rank;
        clear_time_sec = original.clear_time_sec;
        wday = original.wday;
        // Unlike Serialize and Deserialize, Copy carries the local flag over.
        is_continued = original.is_continued;
    }

    #endregion

    /// <summary>
    /// Merges another result by keeping the higher step, point and clear time; rank and wday are
    /// left untouched. For example, step 3, point 500 merged with step 2, point 800 gives step 3,
    /// point 800.
    /// </summary>
    public void UpperCopyResultInfo(OutpostInfo original)
    {
        clear_step = Math.Max(clear_step, original.clear_step);
        point = Math.Max(point, original.point);
        clear_time_sec = Math.Max(clear_time_sec, original.clear_time_sec);
    }
}

/// <summary>
/// Deck slot selection: a stage type byte and a slot index, sent in that order.
/// </summary>
public class PlayerDeckSlotInfo : fcSerializedObject
{
    public byte _stage_type = 0;
    public byte _slot_index = 0;

    public PlayerDeckSlotInfo()
    {
    }

    public PlayerDeckSlotInfo(PlayerDeckSlotInfo original)
    {
        Copy(original);
    }

    #region 상속 함수

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _stage_type);
        Serialize(ref stream, _slot_index);
    }
    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _stage_type);
        Deserialize(ref stream, ref _slot_index);
    }
    public void Copy(PlayerDeckSlotInfo original)
    {
        _slot_index = original._slot_index;
        _stage_type = original._stage_type;
    }

    #endregion
}

/// <summary>
/// Quest progress with key, progress value and two status flags.
/// </summary>
public class ActiveQuestInfo : fcSerializedObject
{
    public int _key = 0;
    public int _value = 0;
    public bool _is_completed = false;
    public bool _is_rewarded = false;

    public ActiveQuestInfo()
    {
    }

    public ActiveQuestInfo(ActiveQuestInfo original)
    {
        Copy(original);
    }

    #region 상속 함수

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _key);
        Serialize(ref stream, _value);
        Serialize(ref stream, _is_completed);
        Serialize(ref stream, _is_rewarded);
    }
    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _key);
        Deserialize(ref stream, ref _value);
        Deserialize(ref stream, ref _is_completed);
        Deserialize(ref stream, ref _is_rewarded);
    }
    public void Copy(ActiveQuestInfo original)
    {
        _key = original._key;
        _value = original._value;
        _is_completed = original._is_completed;
        _is_rewarded = original._is_rewarded;
    }

    #endregion

	/// <summary>
	/// True only when the quest is both completed and rewarded; completed but unrewarded returns
	/// false.
	/// </summary>
	public bool IsCleard()
    {
        return _is_completed && _is_rewarded;
    }
}

/// <summary>
/// Mailbox present. The wire fields end with _expire_time, and _expireDateTime is derived locally
/// from it.
/// </summary>
public class PresentInfo : fcSerializedObject
{
    public ulong _present_no = 0;
    public char[] _send_player_name = new char[21];
    public uint _message_key = 0;
    /// <summary>
    /// Fixed 65-char message buffer; Copy fills it in place.
    /// </summary>
    public char[] _message = new char[65];
    public byte _present_call_type = 0;
    public byte _present_type = 0;
    public uint _present_key = 0;
    public byte _present_rarity = 0;
    public uint _present_value = 0;
    public uint _present_etc = 0;
    public ushort _reason = 0;
    public long _expire_time = 0;

    public DateTime _expireDateTime = DateTime.Now;

    public PresentInfo()
    {
    }

    public PresentInfo(PresentInfo original)
    {
        Copy(original);
    }

    #region 상속 함수

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _present_no);
        Serialize(ref stream, _send_player_name);
        Serialize(ref stream, _message_key);
        Serialize(ref stream, _message);
        Serialize(ref stream, _present_call_type);
        Serialize(ref stream, _present_type);
        Serialize(ref stream, _present_key);
        Serialize(ref stream, _present_rarity);
        Serialize(ref stream, _present_value);
        Serialize(ref stream, _present_etc);
        Serialize(ref stream, _reason);
        Serialize(ref stream, _expire_time);
    }
    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _present_no);
        Deserialize(ref stream, ref _send_player_name);
        Deserialize(ref stream, ref _message_key);
        Deserialize(ref stream, ref _message);
        Deserialize(ref stream, ref _present_call_type);
        Deserialize(ref stream, ref _present_type);
        Deserialize(ref stream, ref _present_key);
        Deserialize(ref stream, ref _present_rarity);
        Deserialize(ref stream, ref _present_value);
        Deserialize(ref stream, ref _present_etc);
        Deserialize(ref stream, ref _reason);
        Deserialize(ref stream, ref _expire_time);

        // The expiry is taken as seconds from the moment of receipt; for example, 86400 means one
        // day after this call. The value is not refreshed later.
        _expireDateTime = DateTime.Now.AddSeconds(_expire_time);
    }
    public void Copy(PresentInfo original)
    {
        _present_no = original._present_no;
        Array.Copy(original._send_player_name, _send_player_name, original._send_player_name.Length);
        _message_key = original._message_key;
        Array.Copy(original._message, _message, original._message.Length);
        _present_call_type = original._present_call_type;
        _present_type = original._present_type;
        _present_key = original._present_key;
        _present_rarity = original._present_rarity;
        _present_value = original._present_value;
        _present_etc = original._present_etc;
        _reason = original._reason;
        _expire_time = original._expire_time;
        // Copies the derived expiry as is, so a copy keeps the same absolute time rather than
        // recomputing it from now.
        _expireDateTime = original._expireDateTime;
    }

    #endregion
}

/// <summary>
/// Friend entry. _do_request is a local flag that is neither sent nor copied.
/// </summary>
public class BuddyInfo : fcSerializedObject
{
    public ulong _player_no = 0;
    public char[] _nick_name = new char[21];
    public char[] _guild_name = new char[25];
    public byte _level = 0;
    public byte _can_send_present = 0;
    public byte _is_login = 0;
    public long _recent_login_time = 0;
    public bool _do_request = false;

    public BuddyInfo()
    {
    }

    public BuddyInfo(BuddyInfo original)
    {
        Copy(original);
    }

    #region 상속 함수

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _player_no);
        Serialize(ref stream, _nick_name);
        Serialize(ref stream, _guild_name);
        Serialize(ref stream, _level);
        Serialize(ref stream, _can_send_present);
        Serialize(ref stream, _is_login);
        // _recent_login_time is the last field on the wire; _do_request is not sent.
        Serialize(ref stream, _recent_login_time);
    }
    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _player_no);
        Deserialize(ref stream, ref _nick_name);
        Deserialize(ref stream, ref _guild_name);
        Deserialize(ref stream, ref _level);
        Deserialize(ref stream, ref _can_send_present);
        Deserialize(ref stream, ref _is_login);
        Deserialize(ref stream, ref _recent_login_time);
    }
    /// <summary>
    /// Leaves this instance's _do_request unchanged.
    /// </summary>
    public void Copy(BuddyInfo original)
    {
        _player_no = original._player_no;
        Array.Copy(original._nick_name, _nick_name, original._nick_name.Length);
        Array.Copy(original._guild_name, _guild_name, original._guild_name.Length);
        _level = original._level;
        _can_send_present = original._can_send_present;
        _is_login = original._is_login;
        _recent_login_time = original._recent_login_time;
    }

    #endregion
}

/// <summary>
/// Region reward progress. _continent defaults to 1, but any value read from the stream replaces
/// it.
/// </summary>
public class RegionRewardInfo : fcSerializedObject
{
    public byte _region = 0;
    public int _point = 0;
    public byte _complete_cnt = 0;
    public byte _continent = 1;

    public RegionRewardInfo()
    {
    }

    public RegionRewardInfo(RegionRewardInfo original)
    {
        Copy(original);
    }

    #region 상속 함수

    /// <summary>
    /// Wire order starts with _continent, even though it is declared last, followed by region,
    /// point and count.
    /// </summary>
    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _continent);
        Serialize(ref stream, _region);
        Serialize(ref stream, _point);
        Serialize(ref stream, _complete_cnt);
    }
    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _continent);
        Deserialize(ref stream, ref _region);
        Deserialize(ref stream, ref _point);
        Deserialize(ref stream, ref _complete_cnt);
    }
    public void Copy(RegionRewardInfo original)
    {
        _continent = original._continent;
        _region = original._region;
        _point = original._point;
        _complete_cnt = original._complete_cnt;
    }

    #endregion
}

/// <summary>
/// Repeat battle state: type, remaining count and stage key.
/// </summary>
public class RepeatBattleInfo : fcSerializedObject
{
    public byte _repeat_battle_type = 0;
    public ushort _remain_cnt = 0;
    public ushort _stage_key = 0;

    public RepeatBattleInfo()
    {
    }

    public RepeatBattleInfo(RepeatBattleInfo original)
    {
        Copy(original);
    }

    #region 상속 함수

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _repeat_battle_type);
        Serialize(ref stream, _remain_cnt);
        Serialize(ref stream, _stage_key);
    }
    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _repeat_battle_type);
        Deserialize(ref stream, ref _remain_cnt);
        Deserialize(ref stream, ref _stage_key);
    }
    public void Copy(RepeatBattleInfo original)
    {
        _repeat_battle_type = original._repeat_battle_type;
        _remain_cnt = original._remain_cnt;
        _stage_key = original._stage_key;
    }

    #endregion
}

/// <summary>
/// Free shop product with cooldown and reset offsets in seconds, plus local DateTime values derived
/// from them.
/// </summary>
public class ShopFreeProductInfo : fcSerializedObject
{
    public int _product_key = 0;
    public byte _remain_cnt = 0;
    public long _cool_time = 0;
    public long _reset_time = 0;

    public DateTime _cool_dateTime = DateTime.Now;
    public DateTime _reset_dateTime = DateTime.Now;

    public ShopFreeProductInfo()
    {
    }

    #region 상속 함수

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _product_key);
        Serialize(ref stream, _remain_cnt);
        Serialize(ref stream, _cool_time);
        Serialize(ref stream, _reset_time);
    }
    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _product_key);
        Deserialize(ref stream, ref _remain_cnt);
        Deserialize(ref stream, ref _cool_time);
        Deserialize(ref stream, ref _reset_time);

        // Both offsets are added to the current time at receipt; for example, a cooldown of 300
        // means usable five minutes after this read.
        _cool_dateTime = DateTime.Now.AddSeconds(_cool_time);
        _reset_dateTime = DateTime.Now.AddSeconds(_reset_time);
    }
    public void Copy(ShopFreeProductInfo original)
    {
        _product_key = original._product_key;
        _remain_cnt = original._remain_cnt;
        _cool_time = original._cool_time;
        _reset_time = original._reset_time;
        _cool_dateTime = original._cool_dateTime;
        _reset_dateTime = original._reset_dateTime;
    }

    #endregion
}

/// <summary>
/// Fixed hero shop entry with a sequence number and a reset offset.
/// </summary>
public class ShopFixedHeroProductMainInfo : fcSerializedObject
{
    public ulong _seq_no = 0;
    public long _reset_time = 0;

    public DateTime _reset_dateTime = DateTime.Now;

    public ShopFixedHeroProductMainInfo()
    {
    }

    /// <summary>
    /// Sets only the wire fields; _reset_dateTime keeps its construction-time default because it is
    /// derived only in Deserialize.
    /// </summary>
    public ShopFixedHeroProductMainInfo(ulong seq_no, long reset_time)
    {
        this._seq_no = seq_no;
        this._reset_time = reset_time;
    }

    #region 상속 함수
    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _seq_no);
        Serialize(ref stream, _reset_time);
    }

    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _seq_no);
        Deserialize(ref stream, ref _reset_time);

        // Derives the local reset time as now plus _reset_time seconds.
        _reset_dateTime = DateTime.Now.AddSeconds(_reset_time);
    }

    public void Copy(ShopFixedHeroProductMainInfo original)
    {
        _seq_no = original._seq_no;
        _reset_time = original._reset_time;
        _reset_dateTime = original._reset_dateTime;
    }
    #endregion
}

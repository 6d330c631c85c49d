/*
 * Holds the state of one battle participant, hero or monster, filled from a BattleRoomHeroInfo
 * packet by Set. Set looks up the static data record through the data manager, copies ids, level,
 * costumes and link hash, and ends by installing the stat array through SetStatAll, so p_Max_hp
 * and SetHp depend on Set having run. For world bosses, HP is recomputed from the battle manager's
 * berserk step and total boss score rather than taken from the packet. Copy makes a shallow clone
 * for callers that need a snapshot.
 */
using UnityEngine;
using System;

public class fcCharacterInfo
{
    private bool _is_monster = false;
    private bool _isWorldBoss = false;
    private bool _is_elite = false;     // 광산몹
    private UInt16 _battle_id;
    private UInt32 _team_id;
    private fcDataInfoCharacterBase _data_character;
    private float _hp = 1f;
    private ulong _hero_no;
    private int _level = 1;
    private string _name = string.Empty;

    private float _shield = 0f;
    private uint _hash = 0;

    private float[]  _stat  = new float[(int)HERO_STAT_TYPE.Count];
    private int[]   _lst_costume = new int[fcE_CONST.MAX_COSTUME_SIZE];   
    private byte    _costumeCheck = 0;
       	
    private HERO_CREATE_TYPE _character_create_type = new HERO_CREATE_TYPE();   
    
    public bool                         p_Is_monster { get { return _is_monster; } }
    public bool                         p_IsWorldBoss { get { return _isWorldBoss; } }
    public bool                         p_Is_elite { get { return _is_elite; } }
    public UInt16                        p_Battle_id { get { return _battle_id; } }
    public UInt32                        p_Team_id { get { return _team_id; } }
    public fcDataInfoCharacterBase       p_Data_character { get { return _data_character; } }
    public float                        p_Hp { get { return _hp; } }
    public float                        p_Max_hp { get { return _stat[(int)HERO_STAT_TYPE.MaxHp]; } }
    public int                          p_Level { get { return _level; } }
    public string                       p_Name { get { return _name; } }
    public float[]                      p_Stat { get { return _stat; } }
    public ulong                        p_Hero_no { get { return _hero_no; } }
    public float                        p_Shield { get { return _shield; } }
    public uint							p_Hash { get { return _hash; } }
    public int[]						p_Lst_costume { get { return _lst_costume; } }
    public byte							p_costumeCheck { get { return _costumeCheck; } }
    public HERO_CREATE_TYPE             p_Character_create_type { get { return _character_create_type; } }

    public fcCharacterInfo()    //   현재는 flag조정할 일이 없다 다만, Copy가 필요하니 
    {
    }

    /// <summary>
    /// MemberwiseClone copies fields shallowly, so the clone shares the _stat and _lst_costume
    /// arrays with the original. In-place edits show in both, while SetStatAll on one instance only
    /// rebinds that instance's array.
    /// </summary>
    public fcCharacterInfo Copy()
    {
        return (fcCharacterInfo)MemberwiseClone();
    }

    public void    Set(BattleRoomHeroInfo info)
    {        
        _battle_id = info.battle_id;

        _is_monster = fcBattleManager.IsMonster(info.team_id);
        if(_is_monster)
        {
            fcDataInfoMonster monster = fcDataManager.Instance.GetDataInfo<fcDataInfoMonster>(info.hero_key, fcE_DATAINFO_TYPE.Monster);
            // If the key has no monster record (or, below, no hero record), Set returns with
            // _battle_id and _is_monster already updated and every other field keeping its prior
            // value.
            if(monster == null)
                return;

            _data_character = monster;
            _isWorldBoss = (monster._monsterType == MonsterType.WorldBoss);
            _is_elite = (monster._monsterType == MonsterType.Elite);
        }
        else
        {
            _data_character = fcDataManager.Instance.GetDataInfo<fcDataInfoHero>(info.hero_key, fcE_DATAINFO_TYPE.Hero);
			if(_data_character == null)
				return;
            _isWorldBoss = false;
            _is_elite = false;
        }

		_team_id    = info.team_id;
        _hp         = info.hp;
		if(_isWorldBoss)
		{
            fcDataInfoMonster monster = _data_character as fcDataInfoMonster;
            // The first part's MaxHp is the base, each further berserk step adds a growing
            // increment, and partTotalMax sums all parts up to the current step. Example: base
            // 100, stepUp times multiconstant 10, step 3: i=1 gives part 110 and total 210; i=2
            // gives part 130 and total 340.
            float firstPartMaxIndex = monster.GetStatValue(HERO_STAT_TYPE.MaxHp, 1);            

            float partStepUpIndex = firstPartMaxIndex;
            float partTotalMax = firstPartMaxIndex;

            float berserk_stepUp_HP = fcDataManager.Instance._other_data.p_World_boss_berserk_stepUp_HP;
            float worldBoss_StatMulticonstant = fcDataManager.Instance._other_data._worldBoss_StatMulticonstant;
            for(int i = 1;i < fcBattleManager.Instance.p_WorldBoss_berserk_step;++i)
            {
                float multi = i * berserk_stepUp_HP * worldBoss_StatMulticonstant;

                partStepUpIndex += multi;
                partTotalMax += partStepUpIndex;
            }

            float val = 0f;
            // Only score beyond the summed part total lowers HP. With total 340 and MaxHp stat
            // 500, a score of 400 gives 500 - 60 = 440, and a score under 340 leaves 500. At step
            // 0 the whole score is subtracted.
            if(fcBattleManager.Instance.p_WorldBoss_berserk_step > 0)
            {
                val = info.hero_stat[(int)HERO_STAT_TYPE.MaxHp] - Mathf.Max(0, fcBattleManager.Instance.worldBossScore_Total - partTotalMax);
            }
            else
            {
                val = info.hero_stat[(int)HERO_STAT_TYPE.MaxHp] - fcBattleManager.Instance.worldBossScore_Total;
            }

            _hp = val;
		}

        _hero_no = info.hero_no;
        _level = info.level;
        _name = _data_character._name;

        // CopyTo throws if costume_key_list holds more entries than fcE_CONST.MAX_COSTUME_SIZE.
        info.costume_key_list.CopyTo(_lst_costume,0);       
               
		_hash = info.link_hero_name_hash_key;
		_costumeCheck = info.costume_view_option;
		_character_create_type = (HERO_CREATE_TYPE)info.hero_create_type;

        //  최종 통계 수치를 세팅한다.
        SetStatAll(info.hero_stat);
    }

    /// <summary>
    /// Caps hp at the current MaxHp stat, so Set or SetStatAll must run first. There is no lower
    /// bound, so negative values are stored as given.
    /// </summary>
    public void SetHp(float hp)
    {
        _hp = Math.Min(_stat[(int)HERO_STAT_TYPE.MaxHp], hp);
    }
    
    /// <summary>
    /// An array of the wrong length is ignored and the old stats are kept. A correct one is stored
    /// by reference, not copied, so later changes to the caller's array change these stats too.
    /// </summary>
    public void SetStatAll(float[] newStat)
    {
        if(newStat.Length != (int)HERO_STAT_TYPE.Count)
            return;
        
        _stat = newStat;
    }

    public void SetShield(float shield)
    {
        _shield = shield;
        if(_shield < 0f)
        {
            _shield = 0f;
        }
    }

}

/*
 * Defines fixed-layout game records that are written to and read back from an fcByteStream through
 * the Serialize and Deserialize helpers of fcSerializedObject. Each type also has a Copy method
 * that takes field values from another instance of the same type. Records that contain other
 * records (shop list, jackpot hero, region quest) pass the stream to their children in fixed-count
 * loops over pre-allocated arrays, so those counts are part of the layout. Several Deserialize
 * methods turn a received number of seconds into a local DateTime based on DateTime.Now, and none
 * of those DateTime fields is written to the stream. Some Copy methods fill nested objects or copy
 * array contents, while others assign array references, so which object owns a buffer differs by
 * field.
 */
using UnityEngine;
using System;

//상점 고정 히어로 상품정보
public class ShopFixedHeroProductListInfo : fcSerializedObject
{
    /// <summary>
    /// Written after all ten entries and does not limit how many entries are serialized; the loops
    /// below always move all ten slots whatever this holds.
    /// </summary>
    public byte     _shop_fixed_hero_product_info_cnt = 0;
    public bool     _send_complete = false;
    /// <summary>
    /// Ten slots, each filled by the constructor, so Serialize, Deserialize and Copy can index
    /// every slot without null checks; changing the size changes the stream layout.
    /// </summary>
    public ShopFixedHeroProductInfo[]  _shop_fixed_hero_product_info = new ShopFixedHeroProductInfo[10];

    public ShopFixedHeroProductListInfo()
    {
        for(int i = 0; i < 10; i++)
        {
            _shop_fixed_hero_product_info[i] = new ShopFixedHeroProductInfo();
        }
    }

    public void Serialize(ref fcByteStream stream)
    {
        // The entries come first, then the count, then the flag; Deserialize reads in exactly this
        // sequence, so the two methods must be changed together.
        for (int i = 0; i < 10; i++)
            _shop_fixed_hero_product_info[i].Serialize(ref stream);

        Serialize(ref stream, _shop_fixed_hero_product_info_cnt);
        Serialize(ref stream, _send_complete);
    }

    public void Deserialize(ref fcByteStream stream)
    {
       for (int i = 0; i < 10; i++)
            _shop_fixed_hero_product_info[i].Deserialize(ref stream);

       Deserialize(ref stream, ref _shop_fixed_hero_product_info_cnt);
       Deserialize(ref stream, ref _send_complete);
    }

    public void Copy(ShopFixedHeroProductListInfo original)
    {
       // Fills this list's own entries through their Copy rather than taking the original's array,
       // so the two lists stay independent; the original must also hold ten non-null entries.
       for (int i = 0; i < 10; i++)
            _shop_fixed_hero_product_info[i].Copy(original._shop_fixed_hero_product_info[i]);

        _shop_fixed_hero_product_info_cnt = original._shop_fixed_hero_product_info_cnt;
        _send_complete = original._send_complete;
    }
}

//상점 고정 히어로 상품 정보
public class ShopFixedHeroProductInfo : fcSerializedObject
{
    public UInt64 _seq_no           = 0;
    public int _product_key         = 0;
    public UInt16 _hero_key         = 0;
    public UInt16 _remain_cnt       = 0;

    public ShopFixedHeroProductInfo(){}

    public ShopFixedHeroProductInfo(UInt64 seq_no, int product_key, UInt16 hero_key, UInt16 remain_cnt)
    {
        _seq_no      = seq_no;
        _product_key = product_key;
        _hero_key    = hero_key;
        _remain_cnt  = remain_cnt;
    }

    public void Serialize(ref fcByteStream stream)
    {
        // Fields are written in declaration order, and Deserialize reads them back in the same
        // order.
        Serialize(ref stream, _seq_no);
        Serialize(ref stream, _product_key);
        Serialize(ref stream, _hero_key);
        Serialize(ref stream, _remain_cnt);
    }

    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _seq_no);
        Deserialize(ref stream, ref _product_key);
        Deserialize(ref stream, ref _hero_key);
        Deserialize(ref stream, ref _remain_cnt);
    }

    public void Copy(ShopFixedHeroProductInfo original)
    {
        _seq_no      = original._seq_no;
        _product_key = original._product_key;
        _hero_key    = original._hero_key;
        _remain_cnt  = original._remain_cnt;
    }
}

//히어로 스토리 정보
public class HeroStoryInfo : fcSerializedObject
{
    /// <summary>
    /// Set only by the four-argument constructor; Serialize, Deserialize and Copy never touch it,
    /// so it is not carried through a stream round trip or a Copy.
    /// </summary>
    public int _key = 0;
    public int _hero_story_group_key  = 0;
    public byte _page_step   = 0;
    public int _reward_group_key = 0;

    public HeroStoryInfo() { }

    /// <summary>
    /// The book_key argument is stored as the story group key; _key and _reward_group_key stay 0.
    /// </summary>
    public HeroStoryInfo(int book_key, byte page_step)
    {
        _hero_story_group_key = book_key;
        _page_step = page_step;
    }

    public HeroStoryInfo(int key, int groupKey, byte page_step, int rewardGroupKey)
    {
        _key = key;
        _hero_story_group_key = groupKey;
        _page_step = page_step;
        _reward_group_key = rewardGroupKey;
    }


    /// <summary>
    /// Only the group key, page step and reward group key go onto the stream, in this order.
    /// </summary>
    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _hero_story_group_key);
        Serialize(ref stream, _page_step);
        Serialize(ref stream, _reward_group_key);
    }

    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _hero_story_group_key);
        Deserialize(ref stream, ref _page_step);
        Deserialize(ref stream, ref _reward_group_key);
    }

    public void Copy(HeroStoryInfo original)
    {
        _hero_story_group_key = original._hero_story_group_key;
        _page_step = original._page_step;
        _reward_group_key = original._reward_group_key;
    }
}

//16. 대륙 보스 오픈 정보
public class RegionBossInfo : fcSerializedObject
{
    public Int64  _region_boss_no;
    /// <summary>
    /// Starts at 1 until Deserialize or Copy overwrites it.
    /// </summary>
    public Int16  _region_boss_level = 1;
    public Int32  _region_boss_data_key;
    public Int64  _life_time_sec;
    public char[] _buddy_name = new char[21];
    public Int32  _total_damage;
    public byte   _play_cnt;
    /// <summary>
    /// Local-clock deadline derived from _life_time_sec; it is not serialized and is rebuilt by
    /// both Deserialize and Copy.
    /// </summary>
    public System.DateTime _end_time;
    public bool _is_able_receive_reward;

    public RegionBossInfo(){ }

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _region_boss_no);
        Serialize(ref stream, _region_boss_level);
        Serialize(ref stream, _region_boss_data_key);
        Serialize(ref stream, _life_time_sec);
        Serialize(ref stream, _buddy_name);
        Serialize(ref stream, _total_damage);
        Serialize(ref stream, _play_cnt);
        // _end_time is left off the stream; the reader reconstructs it from _life_time_sec.
        Serialize(ref stream, _is_able_receive_reward);
    }

    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _region_boss_no);
        Deserialize(ref stream, ref _region_boss_level);
        Deserialize(ref stream, ref _region_boss_data_key);
        Deserialize(ref stream, ref _life_time_sec);
        Deserialize(ref stream, ref _buddy_name);
        Deserialize(ref stream, ref _total_damage);
        Deserialize(ref stream, ref _play_cnt);
        Deserialize(ref stream, ref _is_able_receive_reward);
        // Remaining seconds become an absolute local time: with _life_time_sec = 600 read at
        // 12:00:00, _end_time is 12:10:00.
        _end_time = System.DateTime.Now.AddSeconds(_life_time_sec);
    }

    public void Copy(RegionBossInfo original)
    {
        _region_boss_no         = original._region_boss_no;
        _region_boss_level      = original._region_boss_level;
        _region_boss_data_key   = original._region_boss_data_key;
        _life_time_sec          = original._life_time_sec;
        // Copies the characters into this object's own buffer, so the two objects do not share a
        // name array; Array.Copy throws if the original buffer is longer than this one.
        Array.Copy(original._buddy_name, _buddy_name, original._buddy_name.Length);
        _total_damage           = original._total_damage;
        _play_cnt               = original._play_cnt;
        _is_able_receive_reward = original._is_able_receive_reward;
        // Recomputed from the current time instead of copied: if the original was read at 12:00:00
        // with 600 seconds and copied at 12:05:00, the copy ends at 12:15:00 while the original
        // ends at 12:10:00.
        _end_time               = System.DateTime.Now.AddSeconds(_life_time_sec);
    }
}

//대륙 보스 상세정보
public class RegionBossDetailInfo : fcSerializedObject
{
    public Int64 _region_boss_no;
    public Int32 _boss_hp;
    public Int64 _reward_time_sec;
    /// <summary>
    /// Local deadline built from _reward_time_sec when reading; not part of the stream.
    /// </summary>
    public System.DateTime _reward_end_time;

    public RegionBossDetailInfo() { }

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _region_boss_no );
        Serialize(ref stream, _boss_hp );
        Serialize(ref stream, _reward_time_sec );
    }

    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _region_boss_no );
        Deserialize(ref stream, ref _boss_hp );
        Deserialize(ref stream, ref _reward_time_sec);

        // Same conversion as RegionBossInfo: the received seconds are added to DateTime.Now at the
        // moment of reading.
        _reward_end_time = System.DateTime.Now.AddSeconds(_reward_time_sec);
    }

    public void Copy(RegionBossDetailInfo original)
    {
        _region_boss_no     = original._region_boss_no;
        _boss_hp            = original._boss_hp;
        _reward_time_sec    = original._reward_time_sec;
        // Recomputed from now rather than taken from the original's _reward_end_time, so the two
        // can differ by the time elapsed between the read and the copy.
        _reward_end_time    = System.DateTime.Now.AddSeconds(_reward_time_sec);
    }
}

//대륙 보스 랭킹 
public class RegionBossRank : fcSerializedObject
{
    public Int32 _player_total_damage;
    public char[] _player_name = new Char[21];

    public RegionBossRank(){ }

    public void Serialize(ref fcByteStream stream)
    {
        // The name is written before the damage value even though it is declared after it;
        // Deserialize uses the same order.
        Serialize(ref stream, _player_name);
        Serialize(ref stream, _player_total_damage );
    }

    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _player_name);
        Deserialize(ref stream, ref _player_total_damage);
    }

    public void Copy(RegionBossRank original)
    {
        // Assigns the original's array reference, so both objects share one name buffer
        // afterwards; RegionBossInfo.Copy instead copies the characters with Array.Copy.
        _player_name         = original._player_name;
        _player_total_damage = original._player_total_damage;
    }

};

//스테미나 정보
public class StaminaInfo : fcSerializedObject
{
    public byte   _stamina_type;
    public UInt32   _stamina;
    /// <summary>
    /// Seconds until the next recovery as received; Deserialize replaces zero or negative values
    /// with 3.
    /// </summary>
    public Int64 _recovery_time;
    /// <summary>
    /// Initialised to construction time so it holds a real moment before the first Deserialize sets
    /// it.
    /// </summary>
    public DateTime _recovery_dateTime;
    /// <summary>
    /// Not serialized; Deserialize clears it, and Copy carries over the original's value.
    /// </summary>
    public bool isLoading;

    public StaminaInfo()
    {
        _recovery_dateTime = DateTime.Now;
    }

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _stamina_type);
        Serialize(ref stream, _stamina );
        Serialize(ref stream, _recovery_time );
    }

    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _stamina_type);
        Deserialize(ref stream, ref _stamina );
        Deserialize(ref stream, ref _recovery_time );

        // A value of 0 or less would put the recovery moment at or before now; it is replaced with
        // 3, so a received 0 yields DateTime.Now plus 3 seconds.
        if (_recovery_time <= 0)
        {
            _recovery_time = 3;
        }

        _recovery_dateTime = DateTime.Now.AddSeconds(_recovery_time);
        // Finishing a read always leaves the flag false, whatever it held before.
        isLoading = false;
    }

    public void Copy(StaminaInfo original)
    {
        _stamina_type      = original._stamina_type;
        _stamina           = original._stamina;
        _recovery_time     = original._recovery_time;
        // The absolute recovery time is copied as is, so unlike RegionBossInfo the copy keeps the
        // original's deadline.
        _recovery_dateTime = original._recovery_dateTime;
        isLoading          = original.isLoading;
    }
}

//대박히어로 카드 선물 정보
public class JackpotPresentInfo : fcSerializedObject
{
    /// <summary>
    /// Held as a byte rather than a bool and written before the card count.
    /// </summary>
    public byte   _is_present;
    public UInt16 _card_count;

    public JackpotPresentInfo(){ }

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _is_present);
        Serialize(ref stream, _card_count);
    }

    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _is_present);
        Deserialize(ref stream, ref _card_count);

    }

    public void Copy(JackpotPresentInfo original)
    {
        _is_present         = original._is_present;
        _card_count         = original._card_count;
    }


}

//대박히어로 정보
public class JackpotHeroInfo : fcSerializedObject
{
    /// <summary>
    /// Each array has four slots; the constructor creates the JackpotPresentInfo and HeroInfo
    /// objects, while the numeric arrays start at zero from default initialisation.
    /// </summary>
    public UInt16[] _card_cnt           = new UInt16[4];
    public JackpotPresentInfo[] _jackpot_present_info = new JackpotPresentInfo[4];
    public HeroInfo[] _hero_info        = new HeroInfo[4];
    public UInt32[] _herald_message_no  = new  UInt32[4];
    public UInt16 _first_jackpot_card_cnt;
    public UInt16 _second_jackpot_card_cnt;

    public JackpotHeroInfo()
    {
        for (int i = 0; i < 4; i++)
        {
            _jackpot_present_info[i] = new JackpotPresentInfo();
            _hero_info[i]            = new HeroInfo();
            _card_cnt[i]             = 0;
        }
    }

    public void Serialize(ref fcByteStream stream)
    {
        // Layout: four present records, four hero records, the card-count array, the
        // message-number array, then the two counts; Deserialize reads the same sequence, so slot
        // count and order are part of the format.
        for (int i = 0; i < 4; i++)
            _jackpot_present_info[i].Serialize(ref stream);

        for (int i = 0; i < 4; i++)
            _hero_info[i].Serialize(ref stream);

        Serialize(ref stream, _card_cnt); 
        Serialize(ref stream, _herald_message_no);
        Serialize(ref stream, _first_jackpot_card_cnt);
        Serialize(ref stream, _second_jackpot_card_cnt);
    }

    public void Deserialize(ref fcByteStream stream)
    {
       for (int i = 0; i < 4; i++)
            _jackpot_present_info[i].Deserialize(ref stream);

        for (int i = 0; i < 4; i++)
            _hero_info[i].Deserialize(ref stream);

        Deserialize(ref stream, ref _card_cnt); 
        Deserialize(ref stream, ref _herald_message_no);
        Deserialize(ref stream, ref _first_jackpot_card_cnt);
        Deserialize(ref stream, ref _second_jackpot_card_cnt);

    }

    public void Copy(JackpotHeroInfo original)
    {
        // Nested records are copied into the objects this instance already owns, so those stay
        // separate from the original's.
        for (int i = 0; i < 4; i++)
            _jackpot_present_info[i].Copy(original._jackpot_present_info[i]);
 
        for (int i = 0; i < 4; i++)
            _hero_info[i].Copy(original._hero_info[i]);

        // The two numeric arrays are assigned by reference, so after Copy both objects share
        // _card_cnt and _herald_message_no.
        _card_cnt           = original._card_cnt;
        _herald_message_no  = original._herald_message_no;
        _first_jackpot_card_cnt = original._first_jackpot_card_cnt;
        _second_jackpot_card_cnt = original._second_jackpot_card_cnt;
    }
}

// 20. 활성된 대륙 퀘스트
public class ActiveRegionQuestInfo : fcSerializedObject
{
     public Int32 _quest_key;
     public Int32 _value;
     public bool  _is_completed;
     public bool  _is_rewarded;

    public ActiveRegionQuestInfo() { }

    /// <summary>
    /// Copy constructor that delegates to Copy, so a field added to Copy is carried by both.
    /// </summary>
    public ActiveRegionQuestInfo(ActiveRegionQuestInfo original)
    {
        Copy(original);
    }

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _quest_key);
        Serialize(ref stream, _value);
        Serialize(ref stream, _is_completed);
        Serialize(ref stream, _is_rewarded);
    }

    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _quest_key);
        Deserialize(ref stream, ref _value);
        Deserialize(ref stream, ref _is_completed);
        Deserialize(ref stream, ref _is_rewarded);
    }

    public void Copy(ActiveRegionQuestInfo original)
    {
        _quest_key    = original._quest_key;
        _value        = original._value;
        _is_completed = original._is_completed;
        _is_rewarded  = original._is_rewarded;
    }

    /// <summary>
    /// True only when the quest is both completed and rewarded; a completed but unrewarded quest
    /// returns false.
    /// </summary>
    public bool IsCleard()
    {
		return (_is_completed && _is_rewarded);
    }
}

//대륙 퀘스트 정보
public class RegionQuestInfo : fcSerializedObject
{
    public UInt64 _region_quest_no;
    public byte   _continent;
    public byte   _region;
    /// <summary>
    /// Received as a number of seconds and turned into _date_reset_time by Deserialize.
    /// </summary>
    public Int64   _reset_time;             // 리셋 남은 시간
    /// <summary>
    /// Not serialized; only the constructor sets it, and Deserialize and Copy leave it unchanged.
    /// </summary>
    public bool _isLoading;
    public DateTime _date_reset_time;

    /// <summary>
    /// Exactly three quest slots, all filled by the constructor so the loops below never meet null.
    /// </summary>
    public ActiveRegionQuestInfo[] _active_region_quest_info = new ActiveRegionQuestInfo[3];


    public RegionQuestInfo()
    {
        for (int i = 0; i < 3; i++)
        {
            _active_region_quest_info[i] = new ActiveRegionQuestInfo();
        }

        _isLoading = false;
    }

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _region_quest_no);
        Serialize(ref stream, _continent);
        Serialize(ref stream, _region);
        Serialize(ref stream, _reset_time);

        // The three quests follow the header fields on the stream; Deserialize mirrors this order.
        for (int i = 0; i < 3; i++)
            _active_region_quest_info[i].Serialize(ref stream);
    }

    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _region_quest_no);
        Deserialize(ref stream, ref _continent);
        Deserialize(ref stream, ref _region);
        Deserialize(ref stream, ref _reset_time);

        for (int i = 0; i < 3; i++)
            _active_region_quest_info[i].Deserialize(ref stream);

        // Computed after every field, nested quests included, has been read: _reset_time = 3600
        // gives one hour after DateTime.Now.
        _date_reset_time = System.DateTime.Now.AddSeconds(_reset_time);

    }

    public void Copy(RegionQuestInfo original)
    {
        _region_quest_no = original._region_quest_no;
        _continent       = original._continent;
        _region          = original._region;
        _reset_time      = original._reset_time;
        // Copied as an absolute time rather than recomputed, so the copy resets at the same moment
        // as the original.
        _date_reset_time = original._date_reset_time;

        for (int i = 0; i < 3; i++)
            _active_region_quest_info[i].Copy(original._active_region_quest_info[i]);
    }
}

//플레이어 버프 정보
public class PlayerBuffInfo : fcSerializedObject
{
    public Int32  _key;
    public bool   _is_enhance;
    public Int64  _remain_time;

    /// <summary>
    /// Buff definition looked up by Deserialize from _key; never written to the stream.
    /// </summary>
    public fcDataInfoPlayerBuff _buffData;

    public DateTime _remain_dateTime;

    public PlayerBuffInfo(){ _remain_dateTime = DateTime.Now; }

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _key);
        Serialize(ref stream, _is_enhance);
        Serialize(ref stream, _remain_time);
    }

    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _key);
        Deserialize(ref stream, ref _is_enhance );
        Deserialize(ref stream, ref _remain_time);

        // Remaining buff seconds become a local expiry time at the moment of reading.
        _remain_dateTime = DateTime.Now.AddSeconds(_remain_time);

        // Key 0 skips the lookup, leaving any previously assigned _buffData in place rather than
        // clearing it.
        if (_key != 0)
        {
            // Resolves the definition through the fcDataManager singleton by key and the
            // PlayerBuff data type.
            _buffData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlayerBuff>(_key, fcE_DATAINFO_TYPE.PlayerBuff);
        }
    }

    public void Copy(PlayerBuffInfo original)
    {
        _key             = original._key;
        _is_enhance      = original._is_enhance;
        _remain_time     = original._remain_time;
        _remain_dateTime = original._remain_dateTime;
        // The copy refers to the same buff data object as the original; no new lookup is made.
        _buffData        = original._buffData;
    }
}

//플레이어 덱 정보
public class PlayerDeckInfo : fcSerializedObject
{
    public Int32 _hero_key;
    public Int32 _hero_level;
    public Int32 _hero_grade;
    /// <summary>
    /// Eight costume keys and ten skill levels are passed to the stream helpers as whole arrays.
    /// </summary>
    public Int32[] _costume_key = new Int32[8];
    public byte _costume_view_option;
    public byte[] _skill_level = new byte[10];

    public PlayerDeckInfo(){ }

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _hero_key); 
        Serialize(ref stream, _hero_level);
        Serialize(ref stream, _hero_grade);
        Serialize(ref stream, _costume_key);
        Serialize(ref stream, _costume_view_option);
        Serialize(ref stream, _skill_level);
    }

    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _hero_key);  
        Deserialize(ref stream, ref _hero_level);
        Deserialize(ref stream, ref _hero_grade);
        Deserialize(ref stream, ref _costume_key);
        Deserialize(ref stream, ref _costume_view_option);
        Deserialize(ref stream, ref _skill_level);
    }

    public void Copy(PlayerDeckInfo original)
    {
        _hero_key            = original._hero_key;
        _hero_level          = original._hero_level;
        _hero_grade          = original._hero_grade;
        // Arrays are assigned by reference, so both decks share their costume and skill arrays
        // after Copy.
        _costume_key         = original._costume_key;
        _costume_view_option = original._costume_view_option;
        _skill_level         = original._skill_level;
    }

}

//미니맵 이벤트 정보
public class MinimapEventInfo : fcSerializedObject
{
    public int _index;
    public int _key;
    public int _reward_type;
    public int _reward_key;
    public byte _reward_rarity;
    public int _reward_value;
    public int _reward_etc;
    /// <summary>
    /// Offset in seconds that Deserialize adds to the current time to produce _start_dateTime.
    /// </summary>
    public long _start_time;

    public DateTime _start_dateTime;

    public MinimapEventInfo(){ _start_dateTime = DateTime.Now; }

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _index);
        Serialize(ref stream, _key);
        Serialize(ref stream, _reward_type);
        Serialize(ref stream, _reward_key);
        Serialize(ref stream, _reward_rarity);
        Serialize(ref stream, _reward_value);
        Serialize(ref stream, _reward_etc);
        Serialize(ref stream, _start_time);
    }

    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _index);
        Deserialize(ref stream, ref _key);
        Deserialize(ref stream, ref _reward_type);
        Deserialize(ref stream, ref _reward_key);
        Deserialize(ref stream, ref _reward_rarity);
        Deserialize(ref stream, ref _reward_value);
        Deserialize(ref stream, ref _reward_etc);
        Deserialize(ref stream, ref _start_time);

        // The offset is converted to double before adding: _start_time = 90 gives 1.5 minutes
        // after DateTime.Now, and a negative value gives a moment in the past.
        _start_dateTime = DateTime.Now.AddSeconds((double)_start_time);
    }

    public void Copy(MinimapEventInfo original)
    {
        _index          = original._index;
        _key            = original._key;
        _reward_type    = original._reward_type;
        _reward_key     = original._reward_key;
        _reward_rarity  = original._reward_rarity;
        _reward_value   = original._reward_value;
        _reward_etc     = original._reward_etc;
        _start_time     = original._start_time;
        // Copies the start time already computed instead of recalculating it from _start_time.
        _start_dateTime = original._start_dateTime;
    }
}

// 히어로 분해
public class HeroBreakInfo : fcSerializedObject
{
    public UInt64 _hero_no;
    public UInt16 _card_count;

    public HeroBreakInfo()
    {
    }

    /// <summary>
    /// The int count is narrowed to UInt16; in the default unchecked context 70000 becomes 4464 and
    /// -1 becomes 65535.
    /// </summary>
    public HeroBreakInfo(UInt64 hero_no, int cardCount)
    {
        _hero_no = hero_no;
        _card_count = (UInt16)cardCount;
    }

    /// <summary>
    /// Copy constructor that delegates to Copy.
    /// </summary>
    public HeroBreakInfo(HeroBreakInfo original)
    {
        Copy(original);
    }

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _hero_no);
        Serialize(ref stream, _card_count);
    }

    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _hero_no);
        Deserialize(ref stream, ref _card_count);
    }

    public void Copy(HeroBreakInfo original)
    {
        _hero_no = original._hero_no;
        _card_count = original._card_count;
    }
}

//장착된 장비정보 
public class AttachEquipmentInfo : fcSerializedObject
{
    public UInt64 _attach_equipment_no;
    public UInt64 _attach_hero_no;

    /// <summary>
    /// Both numbers start at 0, the same state that Clear restores.
    /// </summary>
    public AttachEquipmentInfo()
    {
         _attach_equipment_no = 0;
         _attach_hero_no      = 0;
    }

    public AttachEquipmentInfo(UInt64 attach_equipment_no, UInt64 attach_hero_no)
    {
        _attach_equipment_no = attach_equipment_no;
        _attach_hero_no      = attach_hero_no;
    }

    public AttachEquipmentInfo(AttachEquipmentInfo original)
    {
        Copy(original);
    }

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _attach_equipment_no);
        Serialize(ref stream, _attach_hero_no);
    }

    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _attach_equipment_no);
        Deserialize(ref stream, ref _attach_hero_no);
    }

    public void Copy(AttachEquipmentInfo original)
    {
        _attach_equipment_no = original._attach_equipment_no;
        _attach_hero_no      = original._attach_hero_no;
    }

    /// <summary>
    /// Resets both numbers to 0, matching the parameterless constructor.
    /// </summary>
    public void Clear()
    {
        _attach_equipment_no = 0;
        _attach_hero_no      = 0;

    }
}
// 길드 정보.
public class GuildInfo : fcSerializedObject
{
    public Int64 _guild_no;
    /// <summary>
    /// Name, master name, introduction and notice use fixed buffers of 25, 21, 76 and 129 chars,
    /// passed to the stream helpers as arrays.
    /// </summary>
    public char[] _guild_name = new Char[25];
    public char[] _guild_master_name = new Char[21];

    public Int32 _guild_level = 0;
    public Int64 _guild_exp = 0;
    public Int16 _guild_join_limit_level = 0;
    public char[] _guild_introduce = new Char[76];
    public char[] _guild_notice = new Char[129];
    public byte _guild_join_option = 0;
    public byte _guild_member_cnt = 0;
    public Int64 _guild_notorious_damage = 0;
    public Int64 _guild_notorious_reward = 0;

    public GuildInfo() { }

    public GuildInfo(GuildInfo original)
    {
        Copy(original);
    }

    public void Serialize(ref fcByteStream stream)
    {
        // The guild number is written first here, whereas RecommendGuildInfo writes the name
        // first, so the two layouts are not interchangeable.
        Serialize(ref stream, _guild_no); 
        Serialize(ref stream, _guild_name);
        Serialize(ref stream, _guild_master_name);  
        Serialize(ref stream, _guild_level);
        Serialize(ref stream, _guild_exp);
        Serialize(ref stream, _guild_join_limit_level); 
        Serialize(ref stream, _guild_introduce);
        Serialize(ref stream, _guild_notice);
        Serialize(ref stream, _guild_join_option);
        Serialize(ref stream, _guild_member_cnt);
        Serialize(ref stream, _guild_notorious_damage);
        Serialize(ref stream, _guild_notorious_reward);
    }
        
    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _guild_no);
        Deserialize(ref stream, ref _guild_name);  
        Deserialize(ref stream, ref _guild_master_name); 
        Deserialize(ref stream, ref _guild_level);
        Deserialize(ref stream, ref _guild_exp);
        Deserialize(ref stream, ref _guild_join_limit_level); 
        Deserialize(ref stream, ref _guild_introduce);
        Deserialize(ref stream, ref _guild_notice);
        Deserialize(ref stream, ref _guild_join_option);  
        Deserialize(ref stream, ref _guild_member_cnt); 
        Deserialize(ref stream, ref _guild_notorious_damage); 
        Deserialize(ref stream, ref _guild_notorious_reward); 
    }

    public void Copy(GuildInfo original)
    {
        _guild_no                = original._guild_no;
        // All four char buffers are assigned by reference, so both GuildInfo objects share the
        // name, master, introduction and notice arrays.
        _guild_name              = original._guild_name;
        _guild_master_name       = original._guild_master_name;
        _guild_level             = original._guild_level;
        _guild_exp               = original._guild_exp;
        _guild_join_limit_level  = original._guild_join_limit_level;
        _guild_introduce         = original._guild_introduce;
        _guild_notice            = original._guild_notice;
        _guild_join_option       = original._guild_join_option;
        _guild_member_cnt        = original._guild_member_cnt;
        _guild_notorious_damage  = original._guild_notorious_damage;
        _guild_notorious_reward  = original._guild_notorious_reward;
    }
}

public class RecommendGuildInfo : fcSerializedObject
{
    /// <summary>
    /// The name comes before the guild number both here and on the stream.
    /// </summary>
    public char[] _guild_name = new Char[25];
    public Int64 _guild_no;
    public Int32 _guild_level;
    public char[] _guild_introduce = new Char[76];
    public Int16 _guild_join_limit_level;
    public byte _guild_join_option;
    public byte _guild_member_cnt;
    public Int32 _guild_rank;

    public RecommendGuildInfo() { }

    public RecommendGuildInfo(RecommendGuildInfo original)
    {
        Copy(original);
    }

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _guild_name);
        Serialize(ref stream, _guild_no);
        Serialize(ref stream, _guild_level);  
        Serialize(ref stream, _guild_introduce);  
        Serialize(ref stream, _guild_join_limit_level);  
        Serialize(ref stream, _guild_join_option); 
        Serialize(ref stream, _guild_member_cnt);   
        // Ends with the rank, a field GuildInfo does not carry.
        Serialize(ref stream, _guild_rank);
    }
    
    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _guild_name);
        Deserialize(ref stream, ref _guild_no);
        Deserialize(ref stream, ref _guild_level); 
        Deserialize(ref stream, ref _guild_introduce); 
        Deserialize(ref stream, ref _guild_join_limit_level); 
        Deserialize(ref stream, ref _guild_join_option);
        Deserialize(ref stream, ref _guild_member_cnt); 
        Deserialize(ref stream, ref _guild_rank);
    }

    public void Copy(RecommendGuildInfo original) 
    {
        // Name and introduction arrays are shared with the original after Copy.
        _guild_name               = original._guild_name;
        _guild_no                 = original._guild_no;
        _guild_level              = original._guild_level;
        _guild_introduce          = original._guild_introduce;
        _guild_join_limit_level   = original._guild_join_limit_level;
        _guild_join_option        = original._guild_join_option;
        _guild_member_cnt         = original._guild_member_cnt;
        _guild_rank               = original._guild_rank;
    }
}

// 길드 멤버
public class GuildMemberInfo : fcSerializedObject
{
    public Int64 _player_no;
    public char[] _player_name = new Char[21];
    public byte _player_level = 0;
    /// <summary>
    /// Kept as raw seconds; unlike the boss and stamina records, no local DateTime is derived from
    /// it.
    /// </summary>
    public Int64 _logout_time_sec = 0;
    public byte _guild_member_grade = 0;
    public Int32 _guild_point = 0;
    public Int64 _notorious_damage = 0;
    public Int64 _last_update_time = 0;

    public GuildMemberInfo() { }

    public GuildMemberInfo(GuildMemberInfo original)
    {
        Copy(original);
    }

    public void Serialize(ref fcByteStream stream)
    {
        // Number, name, level, logout seconds, grade, point, damage, update time; Deserialize
        // reads the same order.
        Serialize(ref stream, _player_no); 
        Serialize(ref stream, _player_name);  
        Serialize(ref stream, _player_level);
        Serialize(ref stream, _logout_time_sec);
        Serialize(ref stream, _guild_member_grade);  
        Serialize(ref stream, _guild_point);
        Serialize(ref stream, _notorious_damage);
        Serialize(ref stream, _last_update_time); 
    }
    
    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _player_no);
        Deserialize(ref stream, ref _player_name);
        Deserialize(ref stream, ref _player_level); 
        Deserialize(ref stream, ref _logout_time_sec);
        Deserialize(ref stream, ref _guild_member_grade); 
        Deserialize(ref stream, ref _guild_point); 
        Deserialize(ref stream, ref _notorious_damage); 
        Deserialize(ref stream, ref _last_update_time); 
    }

    public void Copy(GuildMemberInfo original)
    {
        _player_no           = original._player_no;     
        // The name buffer is shared with the original, not duplicated.
        _player_name         = original._player_name; 
        _player_level        = original._player_level;   
        _logout_time_sec     = original._logout_time_sec; 
        _guild_member_grade  = original._guild_member_grade;   
        _guild_point         = original._guild_point; 
        _notorious_damage    = original._notorious_damage; 
        _last_update_time    = original._last_update_time; 
    }
}
public class GuildLogInfo : fcSerializedObject
{
    public byte _guild_log_type = 0;
    public char[] _param = new Char[32 + 1];
    public Int32 _param_int1 = 0;

    public GuildLogInfo() { }

    public GuildLogInfo(GuildLogInfo original)
    {
        Copy(original);
    }
    public void Serialize(ref fcByteStream stream)
    {
        // Log type, parameter text, then integer parameter; Deserialize follows the same order.
        Serialize(ref stream, _guild_log_type); 
        Serialize(ref stream, _param);
        Serialize(ref stream, _param_int1);
    }
    
    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _guild_log_type); 
        Deserialize(ref stream, ref _param);
        Deserialize(ref stream, ref _param_int1);
    }

    public void Copy(GuildLogInfo original)
    {
        _guild_log_type = original._guild_log_type;
        // The parameter buffer is shared with the original after Copy.
        _param = original._param;
        _param_int1 = original._param_int1;
    }
}

public class GuildJoinRequestMember : fcSerializedObject
{
    public UInt64 _player_no;
    public byte _player_level = 0;
    /// <summary>
    /// Declared after the level but written before it; Deserialize follows the written order.
    /// </summary>
    public char[] _player_name = new Char[21];

    public GuildJoinRequestMember() { }

    public GuildJoinRequestMember(GuildJoinRequestMember original)
    {
        Copy(original);
    }

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _player_no); 
        Serialize(ref stream, _player_name);  
        Serialize(ref stream, _player_level);
    }
    
    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _player_no);
        Deserialize(ref stream, ref _player_name);
        Deserialize(ref stream, ref _player_level);  
    }
        
    public void Copy(GuildJoinRequestMember original)
    {
        _player_no        = original._player_no;  
        // Shares the name array with the original.
        _player_name      = original._player_name; 
        _player_level     = original._player_level;      
    }

}

public class NotoriousBossInfo : fcSerializedObject
{
    public Int32 _data_key; 
    public Int32 _level;
    /// <summary>
    /// Current and maximum HP are 64-bit here, unlike the Int32 _boss_hp in RegionBossDetailInfo.
    /// </summary>
    public Int64 _hp;
    public Int64 _max_hp; 

    public NotoriousBossInfo() { }

    public NotoriousBossInfo(NotoriousBossInfo original)
    {
        Copy(original);
    }

    public void Serialize(ref fcByteStream stream)
    {
        // Written in declaration order, mirrored by Deserialize.
        Serialize(ref stream, _data_key);    
        Serialize(ref stream, _level);    
        Serialize(ref stream, _hp);    
        Serialize(ref stream, _max_hp);  
    }
    
    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _data_key);    
        Deserialize(ref stream, ref _level);       
        Deserialize(ref stream, ref _hp);          
        Deserialize(ref stream, ref _max_hp);     
    }
        
    public void Copy(NotoriousBossInfo original)
    {
        _data_key         = original._data_key;  
        _level            = original._level;      
        _hp               = original._hp;        
        _max_hp           = original._max_hp;   
    }
}
public class ChatBaseInfo : fcSerializedObject
{
    public byte _type;
    public UInt64 _room_no;
    public Int64 _guild_no;
    /// <summary>
    /// Recipient and sender each have a 21-char name buffer that the stream carries just before
    /// that side's player number.
    /// </summary>
    public char[] _recv_name = new Char[21];
    public UInt64 _recv_player_no;
    public char[] _send_name = new Char[21];
    public UInt64 _send_player_no;
    public byte _language_type;
    public byte _auth_level_type;

    public ChatBaseInfo() { }

    public ChatBaseInfo(ChatBaseInfo original)
    {
        Copy(original);
    }

    public void Serialize(ref fcByteStream stream)
    {
        // Type, room and guild numbers come first, then recipient and sender, then language and
        // auth level; Deserialize reads the same sequence.
        Serialize(ref stream, _type); 
        Serialize(ref stream, _room_no);  
        Serialize(ref stream, _guild_no); 
        Serialize(ref stream, _recv_name);  
        Serialize(ref stream, _recv_player_no);  
        Serialize(ref stream, _send_name);  
        Serialize(ref stream, _send_player_no);  
        Serialize(ref stream, _language_type);  
        Serialize(ref stream, _auth_level_type);  
    }
    
    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _type);
        Deserialize(ref stream, ref _room_no);
        Deserialize(ref stream, ref _guild_no);
        Deserialize(ref stream, ref _recv_name);
        Deserialize(ref stream, ref _recv_player_no);  
        Deserialize(ref stream, ref _send_name);
        Deserialize(ref stream, ref _send_player_no);  
        Deserialize(ref stream, ref _language_type);  
        Deserialize(ref stream, ref _auth_level_type);
    }
        
    public void Copy(ChatBaseInfo original)
    {
        _type               = original._type;
        _room_no            = original._room_no;
        _guild_no           = original._guild_no;
        // Both name buffers are shared with the original after Copy.
        _recv_name          = original._recv_name;
        _recv_player_no     = original._recv_player_no;
        _send_name          = original._send_name;
        _send_player_no     = original._send_player_no;
        _language_type      = original._language_type;
        _auth_level_type    = original._auth_level_type;
    }

}


public class HeraldMessageInfo : fcSerializedObject
{
    public byte _type;
    public UInt32 _key;
    public UInt32 _value;
    public UInt16 _reason;
    /// <summary>
    /// The name is written last, after all the numeric fields.
    /// </summary>
    public char[] _name = new char[21];

    public HeraldMessageInfo() { }
    public HeraldMessageInfo(HeraldMessageInfo original)
    {
        Copy(original);
    }

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _type);
        Serialize(ref stream, _key);
        Serialize(ref stream, _value);
        Serialize(ref stream, _reason);
        Serialize(ref stream, _name);
    }
    
    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _type);
        Deserialize(ref stream, ref _key);
        Deserialize(ref stream, ref _value);
        Deserialize(ref stream, ref _reason);
        Deserialize(ref stream, ref _name);
    }
        
    public void Copy(HeraldMessageInfo original)
    {
        _type        = original._type;
        _key         = original._key;
        _value       = original._value;
        _reason      = original._reason;
        // The name array is assigned by reference, so both messages share it.
        _name        = original._name;
    }
}

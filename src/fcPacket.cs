/*
 * Defines the message bodies the client exchanges for battles, tutorials, training, presents,
 * buddies, herald notices, player detail views and chat rooms. Request classes derive from
 * fcPacketBase_Req and override _PacketToByte, which writes their public fields into an
 * fcByteStream through inherited Serialize calls; acknowledgement classes derive from
 * fcPacketBase_Ack and override _ByteToPacket, which reads fields back through Deserialize or a
 * nested type's own Deserialize. Each class names its kind through the type property's
 * fcPacketType value. The stream carries no field names, so the order of calls inside each method
 * is the wire layout, and it sometimes differs from declaration order. Entry arrays read by loops
 * are read in full, whatever count field accompanies them.
 */
using UnityEngine;

#region Defined
/// <summary>
/// Carries a repeat-battle order: its three fields are the whole body, and its reply is
/// fcPacket_RepeatBattleAck.
/// </summary>
internal class fcPacket_RepeatBattleReq : fcPacketBase_Req
{
    public byte				repeat_battle_type;
    public ushort			repeat_cnt;
    public ushort			stage_key;

    public fcPacket_RepeatBattleReq(){}

    public override fcPacketType	type { get { return fcPacketType.Packet_RepeatBattleReq; } }
	/// <summary>
	/// Writes a byte and then two ushorts. Reordering these calls shifts every later field for the
	/// reader on the other side.
	/// </summary>
	protected override void _PacketToByte(ref fcByteStream stream)
	{
        Serialize(ref stream, repeat_battle_type);
        Serialize(ref stream, repeat_cnt);
        Serialize(ref stream, stage_key);
	}
}

/// <summary>
/// Reads a result byte and then one nested RepeatBattleInfo, which decodes its own fields from the
/// same stream position.
/// </summary>
public class fcPacket_RepeatBattleAck : fcPacketBase_Ack
{
    public byte				result;
    /// <summary>
    /// Created once with the packet and filled in place by its Deserialize. Decoding the same
    /// instance twice overwrites this object rather than giving a new one.
    /// </summary>
    public RepeatBattleInfo repete_battle_info = new RepeatBattleInfo();

    public fcPacket_RepeatBattleAck(){}

	public override fcPacketType		type { get { return fcPacketType.Packet_RepeatBattleAck; } }
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		// The result must come off the stream first, because the nested info's bytes follow it
		// directly.
		Deserialize(ref stream, ref result);
		repete_battle_info.Deserialize(ref stream);
	}
}

public class fcPacket_BattleResultLogAck : fcPacketBase_Ack
{
    public byte            hero_battle_log_cnt;    
    public byte			   relay_packet_state;     
    /// <summary>
    /// The five slots start out null. They hold objects only after _ByteToPacket has run.
    /// </summary>
    public HeroBattleLog[] _hero_battle_log = new HeroBattleLog[5];

    public fcPacket_BattleResultLogAck(){}

	public override fcPacketType		type { get { return fcPacketType.Packet_BattleResultLogAck; } }
	/// <summary>
	/// Each decode allocates five new HeroBattleLog objects, so references taken from an earlier
	/// decode keep their old contents.
	/// </summary>
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
        // The log entries come before the count and state bytes on the wire, even though those two
        // fields are declared first.
        for(int i=0;i<5;i++)
        {
            _hero_battle_log[i] = new HeroBattleLog();
            _hero_battle_log[i].Deserialize(ref stream);
        }                
        // The count is read after all five entries and the loop never consults it. For example, a
        // count of 2 still leaves slots 2 to 4 holding whatever the stream carried for them.
        Deserialize(ref stream, ref hero_battle_log_cnt);
        Deserialize(ref stream, ref relay_packet_state);        
	}
}


/// <summary>
/// Starts a tutorial battle. Its reply, fcPacket_StartTutorialAck, echoes back only the stage key.
/// </summary>
internal class fcPacket_StartTutorialReq : fcPacketBase_Req
{
    public ushort stage_key;
    public int    tutorial_key;
    public bool   is_auto_play;

    public fcPacket_StartTutorialReq(){}

    public override fcPacketType type { get { return fcPacketType.Packet_StartTutorialReq; } }
	/// <summary>
	/// Write order is ushort stage_key, int tutorial_key, bool is_auto_play.
	/// </summary>
	protected override void _PacketToByte(ref fcByteStream stream)
	{
        Serialize(ref stream, stage_key);
        Serialize(ref stream, tutorial_key);
        Serialize(ref stream, is_auto_play);
	}
}

public class fcPacket_StartTutorialAck : fcPacketBase_Ack
{
    public byte result;
    public ushort stage_key;
    
    public fcPacket_StartTutorialAck(){}

	public override fcPacketType		type { get { return fcPacketType.Packet_StartTutorialAck; } }
	/// <summary>
	/// The result byte comes first, then the stage key this result applies to.
	/// </summary>
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref stage_key);
	}
}

/// <summary>
/// Inbound only: reports a skill gauge value for one battle participant, identified by _battle_id.
/// </summary>
public class fcPacket_SetSkillGaugeAck : fcPacketBase_Ack
{
    public ushort _battle_id;   //< 배틀 아이디
    public byte   _gauge;       //< 스킬 게이지

    public fcPacket_SetSkillGaugeAck(){}

	public override fcPacketType		type { get { return fcPacketType.Packet_SetSkillGaugeAck; } }
	/// <summary>
	/// The battle id comes before the gauge byte, matching the field order.
	/// </summary>
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
        Deserialize(ref stream, ref _battle_id);
        Deserialize(ref stream, ref _gauge);
	}
}

/// <summary>
/// Inbound only: names the attacker's battle id and the key of the skill that finished.
/// </summary>
public class fcPacket_FinishSkillAck : fcPacketBase_Ack
{
    public ushort attacker_battle_id;
    public int    skill_key;
    
    public fcPacket_FinishSkillAck(){}

	public override fcPacketType		type { get { return fcPacketType.Packet_FinishSkillAck; } }
	/// <summary>
	/// Reads a ushort and then an int.
	/// </summary>
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
        Deserialize(ref stream, ref attacker_battle_id);
        Deserialize(ref stream, ref skill_key);
	}
}


/// <summary>
/// The single type byte is the whole body. fcPacket_SetBattleSpeedAck returns the same single byte.
/// </summary>
internal class fcPacket_SetBattleSpeedReq : fcPacketBase_Req
{
    public byte battle_speed_type;

    public fcPacket_SetBattleSpeedReq(){}

    public override fcPacketType type { get { return fcPacketType.Packet_SetBattleSpeedReq; } }
	protected override void _PacketToByte(ref fcByteStream stream)
	{
        Serialize(ref stream, battle_speed_type);
	}
}

public class fcPacket_SetBattleSpeedAck : fcPacketBase_Ack
{
    public byte battle_speed_type;
    
    public fcPacket_SetBattleSpeedAck(){}

	public override fcPacketType		type { get { return fcPacketType.Packet_SetBattleSpeedAck; } }
	/// <summary>
	/// There is no result byte here; the reply holds only the speed type.
	/// </summary>
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
        Deserialize(ref stream, ref battle_speed_type);
	}
}


/// <summary>
/// Starts a training battle with eight settings. Five of them come back in
/// fcPacket_StartTrainingAck after its result byte.
/// </summary>
internal class fcPacket_StartTrainingReq : fcPacketBase_Req
{
    public ushort stage_key;
    public bool   is_auto_play;
    public byte   hero_deck_index;
    public byte   preset_index;
    public byte   battle_speed_type;
    public byte   training_battle_mode;
    public byte   training_bot_grade;
    public byte   training_battle_timer;

    public fcPacket_StartTrainingReq(){}

    public override fcPacketType type { get { return fcPacketType.Packet_StartTrainingReq; } }
	/// <summary>
	/// Writes eight fields in this exact order. is_auto_play, hero_deck_index and preset_index are
	/// sent but not echoed in the reply.
	/// </summary>
	protected override void _PacketToByte(ref fcByteStream stream)
	{        
        Serialize(ref stream, stage_key);
        Serialize(ref stream, is_auto_play);
        Serialize(ref stream, hero_deck_index);
        Serialize(ref stream, preset_index);
        Serialize(ref stream, battle_speed_type);
        Serialize(ref stream, training_battle_mode);
        Serialize(ref stream, training_bot_grade);
        Serialize(ref stream, training_battle_timer);
	}
}

public class fcPacket_StartTrainingAck : fcPacketBase_Ack
{
    public byte result;
    public ushort stage_key;
    public byte   battle_speed_type;
    public byte   training_battle_mode;
    public byte   training_bot_grade;
    public byte   training_battle_timer;
    
    public fcPacket_StartTrainingAck(){}

	public override fcPacketType		type { get { return fcPacketType.Packet_StartTrainingAck; } }
	/// <summary>
	/// Reads result, then stage_key, speed, mode, bot grade and timer, which is the order the
	/// request wrote those five fields.
	/// </summary>
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref stage_key);
        Deserialize(ref stream, ref battle_speed_type);
        Deserialize(ref stream, ref training_battle_mode);
        Deserialize(ref stream, ref training_bot_grade);
        Deserialize(ref stream, ref training_battle_timer);
	}
}

// Present 정보 반환
public class fcPacket_GetPresentListReq : fcPacketBase_Req
{
    /// <summary>
    /// The body is empty, so the packet consists of its type alone.
    /// </summary>
    public fcPacket_GetPresentListReq(){}

    public override fcPacketType		type { get { return fcPacketType.Packet_GetPresentListReq; }}
	protected override void	_PacketToByte(ref fcByteStream stream){}
}

/// <summary>
/// Returns up to ten presents in each of four categories, plus one more-available flag per
/// category.
/// </summary>
public class fcPacket_GetPresentListAck : fcPacketBase_Ack
{
    public byte			_result;
	public byte			_is_goods_view_more;			
	public byte			_is_item_view_more;			    
    public byte         _is_equipment_view_more;    
	public byte			_is_hero_view_more;			    
	/// <summary>
	/// Each array is fixed at ten entries, and the constructor fills every slot.
	/// </summary>
	public PresentInfo[]	_goods_present_info = new PresentInfo[10];
	public PresentInfo[]	_item_present_info  = new PresentInfo[10];
    public PresentInfo[]	_equipment_present_info = new PresentInfo[10];
	public PresentInfo[]	_hero_present_info = new PresentInfo[10];            

    /// <summary>
    /// Builds all 40 PresentInfo objects up front. _ByteToPacket can then call Deserialize on every
    /// slot without allocating, and an undecoded packet exposes default objects instead of nulls.
    /// </summary>
    public fcPacket_GetPresentListAck()            
    {
        for (int i = 0; i < 10; i++)
        {
            _goods_present_info[i] = new PresentInfo();
            _item_present_info[i] = new PresentInfo();
            _equipment_present_info[i] = new PresentInfo();
            _hero_present_info[i] = new PresentInfo();
        }
    }

    public override fcPacketType		type { get { return fcPacketType.Packet_GetPresentListAck; } }
	/// <summary>
	/// Unlike the battle-log reply, this reuses the constructor's objects on every decode. Data
	/// from an earlier decode is overwritten in place.
	/// </summary>
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		// Wire order: result, then ten goods, ten items, ten equipment and ten heroes, then the
		// four flags.
		Deserialize(ref stream, ref _result);			
        for (int i = 0; i < 10; i++)
        {            
            _goods_present_info[i].Deserialize(ref stream);
        }
        for (int i = 0; i < 10; i++)
        {            
            _item_present_info[i].Deserialize(ref stream);
        }
        for (int i = 0; i < 10; i++)
        {            
            _equipment_present_info[i].Deserialize(ref stream);
        }
        for (int i = 0; i < 10; i++)
        {            
            _hero_present_info[i].Deserialize(ref stream);
        }

        // The flags arrive only after all 40 entries, even though they are declared before the
        // arrays. Their order is goods, item, equipment, hero.
        Deserialize(ref stream, ref _is_goods_view_more);
        Deserialize(ref stream, ref _is_item_view_more);
        Deserialize(ref stream, ref _is_equipment_view_more);
        Deserialize(ref stream, ref _is_hero_view_more);
    }
}

// Type별로 Present 정보 반환
public class fcPacket_GetPresentListByTypeReq : fcPacketBase_Req
{
    /// <summary>
    /// Selects which present category to page through. The reply echoes it back in
    /// _present_call_type.
    /// </summary>
    public byte			_present_call_type;
	public ulong		_last_present_no;

    public fcPacket_GetPresentListByTypeReq()
    {
    }

    public override fcPacketType		type { get { return fcPacketType.Packet_GetPresentListByTypeReq; } }
	/// <summary>
	/// Writes the type byte and then the ulong present number.
	/// </summary>
	protected override void _PacketToByte(ref fcByteStream stream)
	{
        Serialize(ref stream, _present_call_type);
        Serialize(ref stream, _last_present_no);
	}
}

/// <summary>
/// Returns one category's page of ten presents along with two page flags.
/// </summary>
public class fcPacket_GetPresentListByTypeAck : fcPacketBase_Ack
{
    public byte			_result;
    public byte			_present_call_type;        
    public byte			_is_view_more;
    public byte			_is_next_page;
    public PresentInfo[]	_present_info = new PresentInfo[10];

    /// <summary>
    /// Fills all ten slots once, so decoding reuses them in place.
    /// </summary>
    public fcPacket_GetPresentListByTypeAck()            
    {
        for (int i = 0; i < 10; i++)
        {
            _present_info[i] = new PresentInfo();
        }                    
    }

    public override fcPacketType		type { get { return fcPacketType.Packet_GetPresentListByTypeAck; } }
	/// <summary>
	/// Wire order: result, echoed call type, ten entries, then _is_view_more and _is_next_page.
	/// </summary>
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref _result);	
        Deserialize(ref stream, ref _present_call_type);	
        for (int i = 0; i < 10; i++)
        {
            _present_info[i].Deserialize(ref stream);
        }
        Deserialize(ref stream, ref _is_view_more);
        Deserialize(ref stream, ref _is_next_page);
    }
}

// 선물이있는지 여부
public class fcPacket_IsExistPresentReq : fcPacketBase_Req
{
    public fcPacket_IsExistPresentReq()
    {
    }

    /// <summary>
    /// The body is empty; only the type is sent.
    /// </summary>
    public override fcPacketType type { get { return fcPacketType.Packet_IsExistPresentReq; } }
	protected override void _PacketToByte(ref fcByteStream stream)
	{
	}
}

public class fcPacket_IsExistPresentAck : fcPacketBase_Ack
{
    public byte _result;    
    public byte _is_exist;              

    public fcPacket_IsExistPresentAck()            
    {
    }

    public override fcPacketType type { get { return fcPacketType.Packet_IsExistPresentAck; } }
	/// <summary>
	/// The result byte comes first, then the _is_exist byte.
	/// </summary>
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref _result);       
        Deserialize(ref stream, ref _is_exist);                
    }
}

// 새로운 선물이 도착
public class fcPacket_NotifyNewPresentAck : fcPacketBase_Ack
{
    /// <summary>
    /// reward_no through expire_time are read in declaration order, with mixed widths: uint, int,
    /// ushort, byte, uint, byte, uint, uint, long.
    /// </summary>
    public uint			reward_no;
    public int          contents_reward_type;
    public ushort		reward_reason;
    public byte			present_type;
    public uint			present_key;
    public byte			present_rarity;
    public uint			present_value;
    public uint         present_etc;
    public long         expire_time;

    public fcPacket_NotifyNewPresentAck()
    {
    }

    public override fcPacketType type { get { return fcPacketType.Packet_NotifyNewPresentAck; } }
	/// <summary>
	/// No count or array is involved here; one present is described field by field. The 64-bit
	/// expire_time comes last.
	/// </summary>
	protected override void _ByteToPacket(ref fcByteStream stream)
	{        
        Deserialize(ref stream, ref reward_no);
        Deserialize(ref stream, ref contents_reward_type);
        Deserialize(ref stream, ref reward_reason);
        Deserialize(ref stream, ref present_type);
        Deserialize(ref stream, ref present_key);
        Deserialize(ref stream, ref present_rarity);
        Deserialize(ref stream, ref present_value);
        Deserialize(ref stream, ref present_etc);
        Deserialize(ref stream, ref expire_time);
    }
}


// 선물열기 - 지급된 선물을 받습니다.
public class fcPacket_OpenPresentReq : fcPacketBase_Req
{
    /// <summary>
    /// Identifies one present by its category and number.
    /// </summary>
    public byte					_present_call_type;
	public ulong				_present_no;

    public fcPacket_OpenPresentReq()
    {
    }

    public override fcPacketType		type { get { return fcPacketType.Packet_OpenPresentReq; } }
	/// <summary>
	/// Writes the category byte first and then the ulong number.
	/// </summary>
	protected override void _PacketToByte(ref fcByteStream stream)
	{
        Serialize(ref stream, _present_call_type);
        Serialize(ref stream, _present_no);
	}
}

public class fcPacket_OpenPresentAck : fcPacketBase_Ack
{
    public byte	_result;
	public byte	_present_call_type;
	public ulong _present_no;

    public fcPacket_OpenPresentAck(){}

    public override fcPacketType		type { get { return fcPacketType.Packet_OpenPresentAck; } }
	/// <summary>
	/// Echoes the category and number after the result, so the handler can tell which present the
	/// result refers to.
	/// </summary>
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
        Deserialize(ref stream, ref _result);
        Deserialize(ref stream, ref _present_call_type);
        Deserialize(ref stream, ref _present_no);
	}
}

// 선불 GROUP
public class fcPacket_OpenPresentGroupReq : fcPacketBase_Req
{
    /// <summary>
    /// Sends only the category. Unlike fcPacket_OpenPresentReq, it carries no present number.
    /// </summary>
    public byte					_present_call_type;

    public fcPacket_OpenPresentGroupReq()
    {
    }

    public override fcPacketType		type { get { return fcPacketType.Packet_OpenPresentGroupReq; } }
	protected override void _PacketToByte(ref fcByteStream stream)
	{
        Serialize(ref stream, _present_call_type);        
	}
}

/// <summary>
/// Replies to a group open with the result, the category and a ten-slot array of present numbers.
/// </summary>
public class fcPacket_OpenPresentGroupAck : fcPacketBase_Ack
{
    public byte		_result;
	public byte		_present_call_type;
	/// <summary>
	/// This preallocated ten-element array is passed by ref to the array overload of Deserialize,
	/// so that overload decides how many values are read and whether this array is refilled or
	/// replaced.
	/// </summary>
	public ulong[]	_present_no = new ulong[10];

    public fcPacket_OpenPresentGroupAck(){}

    public override fcPacketType		type { get { return fcPacketType.Packet_OpenPresentGroupAck; } }
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
        Deserialize(ref stream, ref _result);
        Deserialize(ref stream, ref _present_call_type);
        Deserialize(ref stream, ref _present_no);
	}
}


// 친구 정보 받기
public class fcPacket_GetBuddyListReq : fcPacketBase_Req
{
    /// <summary>
    /// The body is empty; only the type is sent.
    /// </summary>
    public fcPacket_GetBuddyListReq()
    {
    }

    public override fcPacketType type { get { return fcPacketType.Packet_GetBuddyListReq; } }
	protected override void _PacketToByte(ref fcByteStream stream)
	{
	}
}

/// <summary>
/// Carries one batch of up to ten buddies. _present_reset_time appears only in this list reply, not
/// in the other three buddy-list replies.
/// </summary>
public class fcPacket_GetBuddyListAck : fcPacketBase_Ack
{
	public byte				_result;
	public long				_present_reset_time;
	public byte				_buddy_info_cnt;	//< BuddyInfo 갯수				
	public bool				_send_complete;		//< 보내주는 정보를 전부 보냈으면 true
	public BuddyInfo[]		_buddy_info = new BuddyInfo[10];

	public fcPacket_GetBuddyListAck(){}

    public override fcPacketType type { get { return fcPacketType.Packet_GetBuddyListAck; } }
	/// <summary>
	/// Wire order: result, reset time, ten BuddyInfo entries, then count and completion flag.
	/// </summary>
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref _result);
		Deserialize(ref stream, ref _present_reset_time);
		// A byte counter is enough because the bound is 10. Each decode allocates fresh BuddyInfo
		// objects, replacing any held from before.
		for (byte i=0; i<10; i++)
		{
			_buddy_info[i] = new BuddyInfo();
			_buddy_info[i].Deserialize(ref stream);
		}
		// All ten entries are decoded before the count is known, so slots at or beyond
		// _buddy_info_cnt still hold decoded objects.
		Deserialize(ref stream, ref _buddy_info_cnt);
		Deserialize(ref stream, ref _send_complete);
	}
}

// 내게 신청한 친구 정보 받기
public class fcPacket_GetRequestBuddyListReq : fcPacketBase_Req
{
    /// <summary>
    /// The body is empty; only the type is sent.
    /// </summary>
    public fcPacket_GetRequestBuddyListReq()
    {
    }

    public override fcPacketType type { get { return fcPacketType.Packet_GetRequestBuddyListReq; } }
	protected override void _PacketToByte(ref fcByteStream stream)
	{
	}
}

public class fcPacket_GetRequestBuddyListAck : fcPacketBase_Ack
{
	public byte				_result;
	public byte				_buddy_info_cnt;	//< BuddyInfo 갯수				
	public bool				_send_complete;		//< 보내주는 정보를 전부 보냈으면 true
	public BuddyInfo[]		_buddy_info = new BuddyInfo[10];

	public fcPacket_GetRequestBuddyListAck(){}

    public override fcPacketType type { get { return fcPacketType.Packet_GetRequestBuddyListAck; } }
	/// <summary>
	/// This has the same layout as the buddy-list reply, minus the reset time: result, ten entries,
	/// count, completion flag.
	/// </summary>
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref _result);
		for (byte i=0; i<10; i++)
		{
			_buddy_info[i] = new BuddyInfo();
			_buddy_info[i].Deserialize(ref stream);
		}
		Deserialize(ref stream, ref _buddy_info_cnt);
		Deserialize(ref stream, ref _send_complete);
	}
}

// 내가 신청한 친구 정보 받기
public class fcPacket_GetDoRequestBuddyListReq : fcPacketBase_Req
{
    /// <summary>
    /// The body is empty; only the type is sent.
    /// </summary>
    public fcPacket_GetDoRequestBuddyListReq()
    {
    }

    public override fcPacketType type { get { return fcPacketType.Packet_GetDoRequestBuddyListReq; } }
	protected override void _PacketToByte(ref fcByteStream stream)
	{
	}
}

public class fcPacket_GetDoRequestBuddyListAck : fcPacketBase_Ack
{
	public byte				_result;
	public byte				_buddy_info_cnt;	//< BuddyInfo 갯수				
	public bool				_send_complete;		//< 보내주는 정보를 전부 보냈으면 true
	public BuddyInfo[]		_buddy_info = new BuddyInfo[10];

	public fcPacket_GetDoRequestBuddyListAck(){}

    public override fcPacketType type { get { return fcPacketType.Packet_GetDoRequestBuddyListAck; } }
	/// <summary>
	/// This has the same four-part layout as fcPacket_GetRequestBuddyListAck, with fresh entries
	/// allocated on every decode.
	/// </summary>
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref _result);
		for (byte i=0; i<10; i++)
		{
			_buddy_info[i] = new BuddyInfo();
			_buddy_info[i].Deserialize(ref stream);
		}
		Deserialize(ref stream, ref _buddy_info_cnt);
		Deserialize(ref stream, ref _send_complete);
	}
}

// 추천 가능한 정보 받기
public class fcPacket_GetRecommendBuddyListReq : fcPacketBase_Req
{
    /// <summary>
    /// The body is empty; only the type is sent.
    /// </summary>
    public fcPacket_GetRecommendBuddyListReq()
    {
    }

    public override fcPacketType type { get { return fcPacketType.Packet_GetRecommendBuddyListReq; } }
	protected override void _PacketToByte(ref fcByteStream stream)
	{
	}
}

public class fcPacket_GetRecommendBuddyListAck : fcPacketBase_Ack
{
	public byte				_result;
	public byte				_buddy_info_cnt;	//< BuddyInfo 갯수				
	public bool				_send_complete;		//< 보내주는 정보를 전부 보냈으면 true
	public BuddyInfo[]		_buddy_info = new BuddyInfo[10];

	public fcPacket_GetRecommendBuddyListAck(){}

    public override fcPacketType type { get { return fcPacketType.Packet_GetRecommendBuddyListAck; } }
	/// <summary>
	/// Reads result, ten newly allocated entries, the count and the completion flag, in that order.
	/// </summary>
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref _result);
		for (byte i=0; i<10; i++)
		{
			_buddy_info[i] = new BuddyInfo();
			_buddy_info[i].Deserialize(ref stream);
		}
		Deserialize(ref stream, ref _buddy_info_cnt);
		Deserialize(ref stream, ref _send_complete);
	}
}

// 친구검색
public class fcPacket_SearchBuddyReq : fcPacketBase_Req
{
	/// <summary>
	/// A new char array is zero-filled, so a shorter name leaves trailing '\0' characters. For
	/// example, a 3-character name fills indices 0 to 2 and leaves 18 zero characters after it.
	/// Writing past index 20 throws IndexOutOfRangeException.
	/// </summary>
	public char[]		        _buddy_nick_name = new char[21]; //< 검색할 친구의 닉네임

    public fcPacket_SearchBuddyReq()
    {
    }

    public override fcPacketType type { get { return fcPacketType.Packet_SearchBuddyReq; } }
	protected override void _PacketToByte(ref fcByteStream stream)
	{
        // The whole 21-element array is handed to Serialize, not just the characters in use.
        Serialize(ref stream, _buddy_nick_name);
	}
}

public class fcPacket_SearchBuddyAck : fcPacketBase_Ack
{
	public byte				_result;
	public BuddyInfo		_buddy_info = new BuddyInfo(); //< 찾아낸 정보

	public fcPacket_SearchBuddyAck(){}

    public override fcPacketType type { get { return fcPacketType.Packet_SearchBuddyAck; } }
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref _result);
		// _buddy_info is created once with the packet and filled in place, so repeated decodes
		// overwrite the same object.
		_buddy_info.Deserialize(ref stream);
	}
}

// 친구신청
public class fcPacket_DoRequestBuddyReq : fcPacketBase_Req
{
	public ulong		_buddy_player_no; //< 친구 요청할 친구의 번호만

    public fcPacket_DoRequestBuddyReq()
    {
    }

    public override fcPacketType type { get { return fcPacketType.Packet_DoRequestBuddyReq; } }
	protected override void _PacketToByte(ref fcByteStream stream)
	{
        // The player number is the entire body.
        Serialize(ref stream, _buddy_player_no);
	}
}

public class fcPacket_DoRequestBuddyAck : fcPacketBase_Ack
{
	public byte				_result;
	public ulong			_buddy_player_no; //< 친구 요청 처리된 친구 번호

	public fcPacket_DoRequestBuddyAck(){}

    public override fcPacketType type { get { return fcPacketType.Packet_DoRequestBuddyAck; } }
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref _result);
		// The player number comes back after the result, so the handler learns which player the
		// result concerns from the reply alone.
		Deserialize(ref stream, ref _buddy_player_no);
	}
}

// 친구신청 취소
public class fcPacket_DoRequestCancelBuddyReq : fcPacketBase_Req
{
    public ulong		_buddy_player_no; //< 친구 요청 취소할 친구의 번호

    public fcPacket_DoRequestCancelBuddyReq()
    {
    }

    public override fcPacketType type { get { return fcPacketType.Packet_DoRequestCancelBuddyReq; } }
	protected override void _PacketToByte(ref fcByteStream stream)
	{
        // Sends only the ulong player number, with the same layout as the buddy request.
        Serialize(ref stream, _buddy_player_no);
	}
}

public class fcPacket_DoRequestCancelBuddyAck : fcPacketBase_Ack
{
	public byte				_result;
	public ulong			_buddy_player_no; //< 친구 요청 취소 처리된 친구 번호

	public fcPacket_DoRequestCancelBuddyAck(){}

    public override fcPacketType type { get { return fcPacketType.Packet_DoRequestCancelBuddyAck; } }
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		// Reads result and then the player number, in the same two-field layout as the other buddy
		// replies.
		Deserialize(ref stream, ref _result);
		Deserialize(ref stream, ref _buddy_player_no);
	}
}

// 친구 수랙
public class fcPacket_AcceptBuddyReq : fcPacketBase_Req
{
	public ulong		_buddy_player_no; //< 수락할 친구의 번호

    public fcPacket_AcceptBuddyReq()
    {
    }

    public override fcPacketType type { get { return fcPacketType.Packet_AcceptBuddyReq; } }
	protected override void _PacketToByte(ref fcByteStream stream)
	{
        // Sends only the ulong player number.
        Serialize(ref stream, _buddy_player_no);
	}
}

public class fcPacket_AcceptBuddyAck : fcPacketBase_Ack
{
	public byte				_result;
	public ulong			_buddy_player_no; //< 수락 처리된 친구 번호

	public fcPacket_AcceptBuddyAck(){}

    public override fcPacketType type { get { return fcPacketType.Packet_AcceptBuddyAck; } }
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		// Reads the result byte, then the echoed player number.
		Deserialize(ref stream, ref _result);
		Deserialize(ref stream, ref _buddy_player_no);
	}
}

// 친구 수락 취소
public class fcPacket_AcceptCancelBuddyReq : fcPacketBase_Req
{
	public ulong		_buddy_player_no; //< 수락 취소할 친구의 번호

    public fcPacket_AcceptCancelBuddyReq()
    {
    }

    public override fcPacketType type { get { return fcPacketType.Packet_AcceptCancelBuddyReq; } }
	protected override void _PacketToByte(ref fcByteStream stream)
	{
        // Sends only the ulong player number.
        Serialize(ref stream, _buddy_player_no);
	}
}

public class fcPacket_AcceptCancelBuddyAck : fcPacketBase_Ack
{
	public byte				_result;
	public ulong			_buddy_player_no; //< 수락 취소 처리된 친구 번호

	public fcPacket_AcceptCancelBuddyAck(){}

    public override fcPacketType type { get { return fcPacketType.Packet_AcceptCancelBuddyAck; } }
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		// Reads the result byte, then the echoed player number.
		Deserialize(ref stream, ref _result);
		Deserialize(ref stream, ref _buddy_player_no);
	}
}

// 친구 삭제
public class fcPacket_DeleteBuddyReq : fcPacketBase_Req
{
	public ulong		_buddy_player_no; //< 삭제 요청할 친구의 번호
    
    public fcPacket_DeleteBuddyReq()
    {
    }

    public override fcPacketType type { get { return fcPacketType.Packet_DeleteBuddyReq; } }
	protected override void _PacketToByte(ref fcByteStream stream)
	{
        // Sends only the ulong player number.
        Serialize(ref stream, _buddy_player_no);
	}
}

public class fcPacket_DeleteBuddyAck : fcPacketBase_Ack
{
	public byte				_result;
	public ulong			_buddy_player_no; //< 삭제 처리된 친구 번호

	public fcPacket_DeleteBuddyAck(){}

    public override fcPacketType type { get { return fcPacketType.Packet_DeleteBuddyAck; } }
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		// Reads the result byte, then the echoed player number.
		Deserialize(ref stream, ref _result);
		Deserialize(ref stream, ref _buddy_player_no);
	}
}

// 인게임공지(핫타임) - 지급을 요청
public class fcPacket_NotifyHeraldMessageReq : fcPacketBase_Req
{
	public uint			_herald_message_no;		// 핫타임 번호

    public fcPacket_NotifyHeraldMessageReq()
    {
    }

    public override fcPacketType type { get { return fcPacketType.Packet_NotifyHeraldMessageReq; } }
	protected override void _PacketToByte(ref fcByteStream stream)
	{
        // The uint message number is the whole body.
        Serialize(ref stream, _herald_message_no);
	}
}

public class fcPacket_NotifyHeraldMessageAck : fcPacketBase_Ack
{
	public HeraldMessageInfo    _heraldMessageInfo = new HeraldMessageInfo();	

	public fcPacket_NotifyHeraldMessageAck(){}

    public override fcPacketType type { get { return fcPacketType.Packet_NotifyHeraldMessageAck; } }
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		// There is no result byte; the entire body is one HeraldMessageInfo, decoded in place into
		// the object built with the packet.
		_heraldMessageInfo.Deserialize(ref stream);        
	}
}

// 디테일 정보 가져오기
public class fcPacket_GetPlayerDetailInfoReq : fcPacketBase_Req
{
	public ulong				_detail_player_no;
	public byte					_deck_index;

    public fcPacket_GetPlayerDetailInfoReq()
    {
    }

    public override fcPacketType type { get { return fcPacketType.Packet_GetPlayerDetailInfoReq; } }
	protected override void _PacketToByte(ref fcByteStream stream)
	{
        // Writes the ulong player number and then the deck index byte.
        Serialize(ref stream, _detail_player_no);
        Serialize(ref stream, _deck_index);
	}
}

public class fcPacket_GetPlayerDetailInfoAck : fcPacketBase_Ack
{
	public byte				_result;
	public ulong			_detail_player_no;
    /// <summary>
    /// Fixed at 21 characters, the same width as the name arrays in the chat and search requests.
    /// The guild name below uses 25.
    /// </summary>
    public char[]           _name = new char[21];
    public char[]           _guild_name = new char[25];
    public int				_arena_rank;
    public int              _outpost_rank;
    public int              _world_boss_rank;
	public byte				_deck_index;
    /// <summary>
    /// The five slots start out null and get new PlayerDeckInfo objects on each decode.
    /// </summary>
    public PlayerDeckInfo[]	_detail_deck_info = new PlayerDeckInfo[5];

	public fcPacket_GetPlayerDetailInfoAck(){}
	
    public override fcPacketType		type { get { return fcPacketType.Packet_GetPlayerDetailInfoAck; } }
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		// Wire order: result, player number, name, guild name, three int ranks, deck index, then
		// five deck entries.
		Deserialize(ref stream, ref _result);
		Deserialize(ref stream, ref _detail_player_no);
        Deserialize(ref stream, ref _name);  
        Deserialize(ref stream, ref _guild_name);
		Deserialize(ref stream, ref _arena_rank);   
		Deserialize(ref stream, ref _outpost_rank);
		Deserialize(ref stream, ref _world_boss_rank);
        Deserialize(ref stream, ref _deck_index);
		// All five decks are read whatever _deck_index says. The index itself is just the byte
		// read before them.
		for (int i=0; i<5; i++)
		{
			_detail_deck_info[i] = new PlayerDeckInfo();
			_detail_deck_info[i].Deserialize(ref stream);
		}
	}
}


// 방문 친구 정보 보기 순서 저장
public class fcPacket_SetVisitViewTypeReq : fcPacketBase_Req
{
    public byte _visit_view_Type;
    
    public fcPacket_SetVisitViewTypeReq()
    {
    }

    public override fcPacketType type { get { return fcPacketType.Packet_SetVisitViewTypeReq; } }
	protected override void _PacketToByte(ref fcByteStream stream)
	{
        // The single view-type byte is the whole body.
        Serialize(ref stream, _visit_view_Type);
	}
}

public class fcPacket_SetVisitViewTypeAck : fcPacketBase_Ack 
{
    public byte _result;
    public byte _visit_view_Type;

    public fcPacket_SetVisitViewTypeAck(){}

    public override fcPacketType		type { get { return fcPacketType.Packet_SetVisitViewTypeAck; } }
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
        // The result comes first, then the view type.
        Deserialize(ref stream, ref _result);
        Deserialize(ref stream, ref _visit_view_Type);        
	}
}


// 너 방한번 놀러와 보내기
public class fcPacket_SendPresentBuddyReq : fcPacketBase_Req
{
    public ulong _buddy_player_no; //< 선물을 보내줄 친구 번호

    public fcPacket_SendPresentBuddyReq()
    {
    }

    public override fcPacketType type { get { return fcPacketType.Packet_SendPresentBuddyReq; } }
	protected override void _PacketToByte(ref fcByteStream stream)
	{
        // Sends only the target player's ulong number.
        Serialize(ref stream, _buddy_player_no);
	}
}

public class fcPacket_SendPresentBuddyAck : fcPacketBase_Ack
{
    public byte _result;
    public ulong _buddy_player_no; //< 수락 처리된 친구 번호

    public fcPacket_SendPresentBuddyAck() {}

    public override fcPacketType type { get { return fcPacketType.Packet_SendPresentBuddyAck; } }
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
        // Reads the result byte, then the echoed player number.
        Deserialize(ref stream, ref _result);
        Deserialize(ref stream, ref _buddy_player_no);
	}
}

// 너 방한번 놀러와 전체 보내기
public class fcPacket_SendPresentTotalBuddyReq : fcPacketBase_Req
{
    /// <summary>
    /// The body is empty; the request names no buddy, and its reply holds only a result byte.
    /// </summary>
    public fcPacket_SendPresentTotalBuddyReq()
    {
    }

    public override fcPacketType type { get { return fcPacketType.Packet_SendPresentTotalBuddyReq; } }
	protected override void _PacketToByte(ref fcByteStream stream)
	{
	}
}

public class fcPacket_SendPresentTotalBuddyAck : fcPacketBase_Ack
{
    public byte _result;

    public fcPacket_SendPresentTotalBuddyAck() {}

    public override fcPacketType type { get { return fcPacketType.Packet_SendPresentTotalBuddyAck; } }
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
        // The result byte is the only field.
        Deserialize(ref stream, ref _result);
	}
}

// 채팅
public class fcPacket_JoinChatRoomReq : fcPacketBase_Req
{
	public ulong				_player_no;
	public uint				    _country_type;
	public char[]		        _name = new char[21];

    public fcPacket_JoinChatRoomReq()
    {
    }

    public override fcPacketType type { get { return fcPacketType.Packet_JoinChatRoomReq; } }
	protected override void _PacketToByte(ref fcByteStream stream)
	{
        // Write order is player number, name, country type, which is not the order the fields are
        // declared in. Keep it when editing.
        Serialize(ref stream, _player_no);
        Serialize(ref stream, _name);
        Serialize(ref stream, _country_type);
	}
}


public class fcPacket_JoinChatRoomAck : fcPacketBase_Ack
{
	public byte					_result;
	public ulong				_player_no;
	public ulong				_room_no;

	public fcPacket_JoinChatRoomAck(){}

    public override fcPacketType type { get { return fcPacketType.Packet_JoinChatRoomAck; } }
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		// Reads result, the echoed player number, then the room number.
		Deserialize(ref stream, ref _result);
		Deserialize(ref stream, ref _player_no);
		Deserialize(ref stream, ref _room_no);
    }
}


public class fcPacket_MoveChatRoomReq : fcPacketBase_Req
{
	public ulong				_player_no;
	public ulong				_before_room_no;
	public ulong				_after_room_no;
	public char[]		        _name = new char[21];

    public fcPacket_MoveChatRoomReq()
    {
    }

    public override fcPacketType type { get { return fcPacketType.Packet_MoveChatRoomReq; } }
	protected override void _PacketToByte(ref fcByteStream stream)
	{
        // Writes player number, name, previous room, then target room. The name is declared last
        // but is sent second.
        Serialize(ref stream, _player_no);
        Serialize(ref stream, _name);
        Serialize(ref stream, _before_room_no);
        Serialize(ref stream, _after_room_no);
	}
}


public class fcPacket_MoveChatRoomAck : fcPacketBase_Ack
{
	public byte					_result;
	public ulong				_player_no;
	public ulong				_after_room_no;

	public fcPacket_MoveChatRoomAck(){}

    public override fcPacketType type { get { return fcPacketType.Packet_MoveChatRoomAck; } }
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		// Only the target room comes back, after the result and player number. The previous room
		// is not echoed.
		Deserialize(ref stream, ref _result);
		Deserialize(ref stream, ref _player_no);
		Deserialize(ref stream, ref _after_room_no);
	}
}


public class fcPacket_LeaveChatRoomReq : fcPacketBase_Req
{
	public ulong				        _player_no;
	public ulong					    _room_no;

    public fcPacket_LeaveChatRoomReq()
    {
    }

    public override fcPacketType type { get { return fcPacketType.Packet_LeaveChatRoomReq; } }
	/// <summary>
	/// Writes the player number, then the room being left.
	/// </summary>
	protected override void _PacketToByte(ref fcByteStream stream)
	{
        Serialize(ref stream, _player_no);
        Serialize(ref stream, _room_no);
	}
}

public class fcPacket_GetChatPlayerInfoReq : fcPacketBase_Req
{
	public ulong				        _player_no;
	public char[]		                _name = new char[21];

    public fcPacket_GetChatPlayerInfoReq()
    {
    }

    public override fcPacketType type { get { return fcPacketType.Packet_GetChatPlayerInfoReq; } }
	/// <summary>
	/// Writes the player number and then the full 21-character name array.
	/// </summary>
	protected override void _PacketToByte(ref fcByteStream stream)
	{
        Serialize(ref stream, _player_no);
        Serialize(ref stream, _name);
    }
}
#endregion

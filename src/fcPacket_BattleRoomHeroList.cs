/*
 * Battle-room message classes. Each Ack subclass decodes an incoming message by reading its fields
 * from a shared fcByteStream in a fixed order inside _ByteToPacket. Each Req subclass encodes an
 * outgoing message by writing its fields in order inside _PacketToByte. The type property ties
 * every class to its fcPacketType value. The stream is read in sequence and passed by reference,
 * so the order of the Deserialize and Serialize calls is the wire layout and has to match the
 * other side field for field. Fixed-length arrays are sized at construction, and the list messages
 * read every slot before they read their count.
 */
using UnityEngine;
/// <summary>
/// Decodes a batch of hero entries for the battle room: five fixed hero slots, then info_count,
/// then send_complete.
/// </summary>
public class fcPacket_BattleRoomHeroListAck: fcPacketBase_Ack
{
	public byte info_count;

	public byte send_complete;

	/// <summary>
	/// Always five slots. _ByteToPacket assigns every one of them, so slots past info_count still
	/// hold decoded objects and are never null after a decode.
	/// </summary>
	public BattleRoomHeroInfo[] heroinfo = new BattleRoomHeroInfo[5];
	public fcPacket_BattleRoomHeroListAck( )
	{
	}

	public override fcPacketType type
	{
		get { return fcPacketType.Packet_BattleRoomHeroListAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		// All five entries are read before info_count because the count comes after the array in
		// the stream. Looping only to info_count would shift every later read; with a count of 2,
		// for example, the third hero's bytes would be read as info_count.
		for(int i=0;i<5;i++)
		{
			// Each slot gets a fresh object, so decoding into a reused packet replaces the earlier
			// entries instead of changing them in place.
			heroinfo[i] = new BattleRoomHeroInfo();
			heroinfo[i].Deserialize( ref stream );
		}
		
		// info_count and send_complete are single bytes read after the fifth hero entry.
		Deserialize( ref stream, ref info_count );
		Deserialize( ref stream, ref send_complete );
	}
}
/// <summary>
/// Same byte layout as fcPacket_BattleRoomHeroListAck (five hero slots, then info_count and
/// send_complete), but reported under the respawn packet type so the two messages can be told
/// apart.
/// </summary>
public class fcPacket_BattleRoomRespawnHeroListAck: fcPacketBase_Ack
{
	public byte info_count;

	public byte send_complete;

	public BattleRoomHeroInfo[] heroinfo = new BattleRoomHeroInfo[5];
	public fcPacket_BattleRoomRespawnHeroListAck()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_BattleRoomRespawnHeroListAck; }
	}
		
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		// Reads the five slots whatever the count is, for the same reason as the non-respawn list:
		// the count comes last.
		for(int i=0;i<5;i++)
		{
			heroinfo[i] = new BattleRoomHeroInfo();
			heroinfo[i].Deserialize( ref stream );
		}
		
		Deserialize( ref stream, ref info_count );
		Deserialize( ref stream, ref send_complete );
	}
}
//새로운히어로 1마리 생성
public class fcPacket_BattleRoomCreateHeroAck: fcPacketBase_Ack
{
	/// <summary>
	/// Created once with the packet. _ByteToPacket deserializes into this same instance, so
	/// decoding again into a reused packet overwrites it in place.
	/// </summary>
	public BattleRoomHeroInfo heroinfo = new BattleRoomHeroInfo();
	public fcPacket_BattleRoomCreateHeroAck()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_BattleRoomCreateHeroAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		heroinfo.Deserialize( ref stream );
	}
}
/// <summary>
/// Decodes one hero entry, read the same way as in fcPacket_BattleRoomCreateHeroAck.
/// </summary>
public class fcPacket_BattleRoomTransformHeroAck: fcPacketBase_Ack
{
	public AbnormalInfo abninfo = new AbnormalInfo(); 
	public BattleRoomHeroInfo heroinfo = new BattleRoomHeroInfo();
	public fcPacket_BattleRoomTransformHeroAck()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_None; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		heroinfo.Deserialize( ref stream );
	}
}

/// <summary>
/// Decodes one HeroStateInfo into the instance created with the packet.
/// </summary>
public class fcPacket_HeroStateInfoAck: fcPacketBase_Ack
{
	public HeroStateInfo info = new HeroStateInfo();
	public fcPacket_HeroStateInfoAck()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_HeroStateInfoAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		info.Deserialize( ref stream );
	}
}


/// <summary>
/// Decodes a hero state together with a path of five x/z coordinate slots and its index, time and
/// start flag.
/// </summary>
public class fcPacket_HeroStateInfoPathAck: fcPacketBase_Ack
{
	public byte path_index;
	public float path_time;
	public byte info_count;

	public bool is_start;
	public HeroStateInfo info = new HeroStateInfo();

	/// <summary>
	/// Both arrays are allocated at five elements before they are passed by ref to Deserialize. The
	/// stream holds all x values first, then all z values, not interleaved pairs.
	/// </summary>
	public float[] pos_x_list = new float[5];
	public float[] pos_z_list = new float[5];
	
	public fcPacket_HeroStateInfoPathAck()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_HeroStateInfoPathAck; }
	}
	
	/// <summary>
	/// Read order differs from declaration order: state info, path_index, path_time, the x array,
	/// the z array, then info_count and is_start. The stream must follow this call sequence, not
	/// the field list.
	/// </summary>
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		info.Deserialize( ref stream );
		Deserialize( ref stream, ref path_index );
		Deserialize( ref stream, ref path_time );
		Deserialize( ref stream, ref pos_x_list );
		Deserialize( ref stream, ref pos_z_list );
		
		Deserialize( ref stream, ref info_count );
		Deserialize( ref stream, ref is_start );
	}
}
/// <summary>
/// Decodes one AttackInfo into the instance created with the packet.
/// </summary>
public class fcPacket_AttackInfoAck: fcPacketBase_Ack
{
	public AttackInfo info = new AttackInfo();
	public fcPacket_AttackInfoAck()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_AttackInfoAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		info.Deserialize( ref stream );
	}
}



/// <summary>
/// Decodes a position reply: result byte, x and z floats, then hero_no as a ushort.
/// </summary>
public class fcPacket_SetPositionAck: fcPacketBase_Ack
{
	public byte result;

	public float posx;
	public float posz;
	public ushort hero_no;
	
	public fcPacket_SetPositionAck()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_SetPositionAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref result );
		Deserialize( ref stream, ref posx);
		Deserialize( ref stream, ref posz );
		Deserialize( ref stream, ref hero_no );
	}
}


/// <summary>
/// Decodes a single AbnormalInfo into the instance created with the packet.
/// </summary>
public class fcPacket_AbnormalInfoAck: fcPacketBase_Ack
{
	public AbnormalInfo abnormal = new AbnormalInfo();
	public fcPacket_AbnormalInfoAck()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_AbnormalInfoAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		abnormal.Deserialize( ref stream );
	}
}
/// <summary>
/// Decodes ten fixed abnormal-state slots followed by count.
/// </summary>
public class fcPacket_AbnormalInfoListAck: fcPacketBase_Ack
{
	public byte count;

	public AbnormalInfo[] abnormal = new AbnormalInfo[10];
	public fcPacket_AbnormalInfoListAck()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_AbnormalInfoListAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		// All ten slots are read before count because count is the last field. Each slot gets a
		// new AbnormalInfo, so no slot is null after decoding.
		for(int i=0;i<10;i++)
		{
			abnormal[i] = new AbnormalInfo();
			abnormal[i].Deserialize( ref stream );
		}
		Deserialize( ref stream, ref count );
	}
}
/// <summary>
/// Sent with no body fields; _PacketToByte writes nothing.
/// </summary>
internal class fcPacket_LoadCompleteBattleRoomReq: fcPacketBase_Req
{
	public fcPacket_LoadCompleteBattleRoomReq()
	{
	}

	public override fcPacketType type
	{
		get { return fcPacketType.Packet_LoadCompleteBattleRoomReq; }
	}
	
	protected override void _PacketToByte( ref fcByteStream stream )
	{
	}
}

/// <summary>
/// Reply to the load-complete request: a single result byte.
/// </summary>
public class fcPacket_LoadCompleteBattleRoomAck: fcPacketBase_Ack
{
	public byte result;
	public fcPacket_LoadCompleteBattleRoomAck()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_LoadCompleteBattleRoomAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref result );
	}
}
/// <summary>
/// Carries 22 float stats for the unit identified by battle_id.
/// </summary>
public class fcPacket_HeroAllStatAck: fcPacketBase_Ack
{
	public ushort battle_id;
	/// <summary>
	/// Allocated at 22 elements before it is passed by ref to Deserialize.
	/// </summary>
	public float[] hero_stat = new float[ 22 ];
	

	public fcPacket_HeroAllStatAck()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_HeroAllStatAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref battle_id );
		Deserialize( ref stream, ref hero_stat);
	
	}
}

/// <summary>
/// Single-stat message: hero_stat_type, read as an int, selects the stat, and hero_stat is its
/// float value.
/// </summary>
public class fcPacket_HeroStatAck: fcPacketBase_Ack
{
	public ushort battle_id;
	public int hero_stat_type;
	public float hero_stat;
	
	
	public fcPacket_HeroStatAck()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_HeroStatAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref battle_id );
		Deserialize( ref stream, ref hero_stat_type );
		Deserialize( ref stream, ref hero_stat );
		
	}
}
/// <summary>
/// Decodes battle_id followed by four points, each an x/z float pair, read from pos1 through pos4.
/// </summary>
public class fcPacket_BoundingBoxAck: fcPacketBase_Ack
{
	public ushort battle_id;
	public float pos1_x;
	public float pos1_z;
	public float pos2_x;
	public float pos2_z;
	public float pos3_x;
	public float pos3_z;
	public float pos4_x;
	public float pos4_z;
	
	
	public fcPacket_BoundingBoxAck()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_BoundingBoxAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref battle_id );
		Deserialize( ref stream, ref pos1_x );
		Deserialize( ref stream, ref pos1_z );
		Deserialize( ref stream, ref pos2_x );
		Deserialize( ref stream, ref pos2_z );
		Deserialize( ref stream, ref pos3_x );
		Deserialize( ref stream, ref pos3_z );
		Deserialize( ref stream, ref pos4_x );
		Deserialize( ref stream, ref pos4_z );
		
	}
}
/// <summary>
/// Writes battle_id, skill_key, target_battle_id and the target x/z in that order. skill_key goes
/// out as a uint, while fcPacket_ReserveSkillAck reads its skill_key back as an int.
/// </summary>
internal class fcPacket_UseSkillReq : fcPacketBase_Req
{
	public ushort battle_id;
	public uint skill_key;
	public ushort target_battle_id;
	public float target_pos_x;
	public float target_pos_z;
	
	public fcPacket_UseSkillReq()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_UseSkillReq; }
	}
	
	protected override void _PacketToByte( ref fcByteStream stream )
	{
		Serialize( ref stream, battle_id );
        Serialize( ref stream, skill_key );
        Serialize(ref stream, target_battle_id);
        Serialize(ref stream, target_pos_x);
        Serialize(ref stream, target_pos_z);
	}
}

/// <summary>
/// Decodes a single finish_result byte.
/// </summary>
public class fcPacket_FinishBattleAck : fcPacketBase_Ack
{
    public byte finish_result;
    public fcPacket_FinishBattleAck()
    {
    }

    public override fcPacketType type
    {
        get { return fcPacketType.Packet_FinishBattleAck; }
    }

    protected override void _ByteToPacket(ref fcByteStream stream )
    {
        Deserialize(ref stream, ref finish_result);

    }
}


/// <summary>
/// Sent with no body fields.
/// </summary>
internal class fcPacket_ExitBattleReq : fcPacketBase_Req
{

    public fcPacket_ExitBattleReq()
    {
    }

    public override fcPacketType type
    {
        get { return fcPacketType.Packet_ExitBattleReq; }
    }

    protected override void _PacketToByte( ref fcByteStream stream )
    {
    }
}

public class fcPacket_ExitBattleAck : fcPacketBase_Ack
{
    public byte result;
    public fcPacket_ExitBattleAck()
    {
    }

    public override fcPacketType type
    {
        get { return fcPacketType.Packet_ExitBattleAck; }
    }

    protected override void _ByteToPacket(ref fcByteStream stream )
    {
        Deserialize(ref stream, ref result);

    }
}


/// <summary>
/// Move order for one unit: battle_id, then the destination x/z, then the attack byte.
/// </summary>
internal class fcPacket_MoveHeroReq : fcPacketBase_Req
{
    public ushort battle_id;
    public float pos_x;
    public float pos_z;
    public byte attack;

    public fcPacket_MoveHeroReq()
    {
    }

    public override fcPacketType type
    {
        get { return fcPacketType.Packet_MoveHeroReq; }
    }

    protected override void _PacketToByte( ref fcByteStream stream )
    {
        Serialize(ref stream, battle_id);
        Serialize(ref stream, pos_x);
        Serialize(ref stream, pos_z);
        Serialize(ref stream, attack);
    }
}


/// <summary>
/// Same layout as fcPacket_MoveHeroReq without battle_id: pos_x, pos_z, attack.
/// </summary>
internal class fcPacket_MoveAllHeroReq : fcPacketBase_Req
{
    public float pos_x;
    public float pos_z;
    public byte attack;

    public fcPacket_MoveAllHeroReq()
    {
    }

    public override fcPacketType type
    {
        get { return fcPacketType.Packet_MoveAllHeroReq; }
    }

    protected override void _PacketToByte( ref fcByteStream stream )
    {
        Serialize(ref stream, pos_x);
        Serialize(ref stream, pos_z);
        Serialize(ref stream, attack);
    }
}

/// <summary>
/// Writes only the battle_id of the unit to retreat.
/// </summary>
internal class fcPacket_RetreatHeroReq : fcPacketBase_Req
{
	public ushort battle_id;
	
	public fcPacket_RetreatHeroReq()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_RetreatHeroReq; }
	}
	
	protected override void _PacketToByte( ref fcByteStream stream )
	{
		Serialize( ref stream, battle_id );
	}
}

/// <summary>
/// Reply layout has result first, then battle_id.
/// </summary>
public class fcPacket_RetreatHeroAck : fcPacketBase_Ack
{
	public byte result;
	public ushort battle_id;
	public fcPacket_RetreatHeroAck()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_RetreatHeroAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref result );
		Deserialize( ref stream, ref battle_id);
	}
}

/// <summary>
/// The auto-play setting goes out as a byte, not a bool.
/// </summary>
internal class fcPacket_UseAutoPlayReq : fcPacketBase_Req
{
	public byte use_auto_play;
	
	public fcPacket_UseAutoPlayReq()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_UseAutoPlayReq; }
	}
	
	protected override void _PacketToByte( ref fcByteStream stream )
	{
		Serialize( ref stream, use_auto_play );
	}
}

/// <summary>
/// Reads back the auto-play byte.
/// </summary>
public class fcPacket_UseAutoPlayAck : fcPacketBase_Ack
{
	public byte use_auto_play;
	public fcPacket_UseAutoPlayAck()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_UseAutoPlayAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref use_auto_play );
	}
}
/// <summary>
/// Writes the attacker id before the target id. fcPacket_SelectTargetAck reads them back in the
/// same order.
/// </summary>
internal class fcPacket_SelectTargetReq: fcPacketBase_Req
{
	public ushort attacker_battle_id;
	public ushort target_battle_id;
	
	
	public fcPacket_SelectTargetReq()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_SelectTargetReq; }
	}
	
	protected override void _PacketToByte( ref fcByteStream stream )
	{
		Serialize( ref stream, attacker_battle_id );
		Serialize( ref stream, target_battle_id );
	}
}
public class fcPacket_SelectTargetAck: fcPacketBase_Ack
{
	public ushort attacker_batle_id;
	public ushort target_battle_id;
	public fcPacket_SelectTargetAck()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_SelectTargetAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref attacker_batle_id );
		Deserialize( ref stream, ref target_battle_id );

	}
}

/// <summary>
/// Writes a single battle_id.
/// </summary>
internal class fcPacket_SelectAllTargetReq: fcPacketBase_Req
{
	public ushort battle_id;
	
	public fcPacket_SelectAllTargetReq()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_SelectAllTargetReq; }
	}
	
	protected override void _PacketToByte( ref fcByteStream stream )
	{
		Serialize( ref stream, battle_id );
	}
}
public class fcPacket_SelectAllTargetAck: fcPacketBase_Ack
{
	public ushort battle_id;
	public fcPacket_SelectAllTargetAck()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_SelectAllTargetAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref battle_id );

	}
}
/// <summary>
/// Decodes player_no as a ulong followed by team_id as a uint.
/// </summary>
public class fcPacket_BattleRoomAddPlayerAck: fcPacketBase_Ack
{
	public ulong player_no;
	public uint team_id;

	public fcPacket_BattleRoomAddPlayerAck()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_BattleRoomAddPlayerAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref player_no );
		Deserialize( ref stream, ref team_id );

	}
}

/// <summary>
/// The pause flag is written as a byte, not a bool.
/// </summary>
internal class fcPacket_BattlePauseReq : fcPacketBase_Req
{
	public byte is_BattlePause;

	public fcPacket_BattlePauseReq()
	{
	}

	public override fcPacketType type
	{
		get { return fcPacketType.Packet_BattlePauseReq; }
	}

	protected override void _PacketToByte(ref fcByteStream stream)
	{
		Serialize(ref stream, is_BattlePause);
	}
}

/// <summary>
/// Reply carries the pause byte followed by battle_time as a float.
/// </summary>
public class fcPacket_BattlePauseAck : fcPacketBase_Ack
{
	public byte is_BattlePause;
	public float battle_time;
	public fcPacket_BattlePauseAck()
	{
	}

	public override fcPacketType type
	{
		get { return fcPacketType.Packet_BattlePauseAck; }
	}

	protected override void _ByteToPacket(ref fcByteStream stream )
	{
		Deserialize(ref stream, ref is_BattlePause);
		Deserialize(ref stream, ref battle_time);
	}
}


/// <summary>
/// Decodes one StageRecordInfo, then send_complete. The record object is created once and
/// deserialized in place, so a reused packet overwrites it.
/// </summary>
public class fcPacket_StageRecordAck: fcPacketBase_Ack
{
	public byte send_complete;
	public StageRecordInfo stageRecordInfo = new StageRecordInfo();
	
	public fcPacket_StageRecordAck()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_StageRecordAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		stageRecordInfo.Deserialize( ref stream );
		Deserialize( ref stream, ref send_complete );
	}
}
/// <summary>
/// Decodes battle_id, then the is_cancel flag.
/// </summary>
public class fcPacket_UseSkillAck : fcPacketBase_Ack
{
	public ushort battle_id;
	public bool is_cancel;
	public fcPacket_UseSkillAck()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_UseSkillAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref battle_id );
		Deserialize( ref stream, ref is_cancel );
	}
}
/// <summary>
/// skill_key is read as a signed int here, while fcPacket_UseSkillReq writes its skill_key as a
/// uint.
/// </summary>
public class fcPacket_ReserveSkillAck : fcPacketBase_Ack
{
	public ushort battle_id;
	public int skill_key;
	public fcPacket_ReserveSkillAck()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_ReserveSkillAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref battle_id );
		Deserialize( ref stream, ref skill_key );
	}
}
/// <summary>
/// Decodes global_cool_time, is_reconnect and battle_time_sec in that order.
/// </summary>
public class fcPacket_BattleInfoAck : fcPacketBase_Ack
{
	public float global_cool_time;
	public bool is_reconnect;
	public float battle_time_sec;

	public fcPacket_BattleInfoAck()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_BattleInfoAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref global_cool_time );
		Deserialize( ref stream, ref is_reconnect );
		Deserialize( ref stream, ref battle_time_sec );
	}
}

/// <summary>
/// Decodes ten fixed cooldown slots, then info_cnt.
/// </summary>
public class fcPacket_HeroSkillCoolTimeInfoAck: fcPacketBase_Ack
{
	public byte info_cnt;
	public HeroSkillCoolTimeInfo[] hero_skill_cool_time_infos = new HeroSkillCoolTimeInfo[10];

	public fcPacket_HeroSkillCoolTimeInfoAck()
	{
	}
	
	public override fcPacketType type
	{
		get { return fcPacketType.Packet_HeroSkillCoolTimeInfoAck; }
	}
	
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		// All ten slots are read, each into a new HeroSkillCoolTimeInfo, because info_cnt comes
		// after the array.
		for (int i = 0; i < 10;i++)
		{
			hero_skill_cool_time_infos[i] = new HeroSkillCoolTimeInfo();
			hero_skill_cool_time_infos[i].Deserialize(ref stream);
		}
		Deserialize( ref stream, ref info_cnt );
	}
}

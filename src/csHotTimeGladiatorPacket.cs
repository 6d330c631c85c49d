/*
 * Packet classes that move region rewards, currencies, tutorials, hero decks and stories, talents,
 * stamina, buffs, minimap events, rankings, attendance, timed rewards and coupons between client
 * and server. Each request class writes its public fields into an fcByteStream from _PacketToByte
 * with Serialize. Each acknowledgement reads its fields back in _ByteToPacket, either with
 * Deserialize or by handing the stream to a nested info object's own Deserialize. The sequence of
 * those calls is the wire layout, so it must match the peer exactly; declaration order of fields
 * plays no part. Every class also overrides type to return its own fcPacketType value.
 */
using UnityEngine;

//@brief 지역 보스 보상.	(game -> client)
//---------------------------------------------
public class fcPacket_GetRegionBossRewardAck : fcPacketBase_Ack {

	/// <summary>
	/// Status byte read first, ahead of _region_boss_no, so the boss number begins right after it
	/// in the stream.
	/// </summary>
	public byte _result;
	public long _region_boss_no;

	public fcPacket_GetRegionBossRewardAck() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_GetRegionBossRewardAck;}
    }

	/// <summary>
	/// Reads one byte and then one long. The Deserialize overload is chosen by each field's
	/// declared type, so changing a type or swapping these two calls shifts every read after it.
	/// </summary>
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref _result );
		Deserialize( ref stream, ref _region_boss_no );
	}
}

//@brief 지역 보스 버서크 상태 알림.	(server -> game)
//---------------------------------------------
public class fcPacket_NotifyRegionBossBerserkAck : fcPacketBase_Ack {

	/// <summary>
	/// This packet declares no fields, and the body below reads nothing, so receiving a packet of
	/// this type is the entire message.
	/// </summary>
	public fcPacket_NotifyRegionBossBerserkAck() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_NotifyRegionBossBerserkAck;}
    }

	/// <summary>
	/// Empty on purpose of the layout: no bytes are consumed after the header, so a sender that
	/// appended data would leave it unread.
	/// </summary>
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
	}
}
//---------------------------------------------
//@brief 지역 보상 정보 요청.	(client -> game)
//---------------------------------------------
public class fcPacket_GetRegionRewardInfoListReq : fcPacketBase_Req {

	/// <summary>
	/// No fields are set here; constructing the object and sending it is enough.
	/// </summary>
	public fcPacket_GetRegionRewardInfoListReq() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_GetRegionRewardInfoListReq;}
    }

	/// <summary>
	/// Nothing is written, so the request body is empty and only the packet type identifies it.
	/// </summary>
	protected override void _PacketToByte( ref fcByteStream stream )
	{
	}
}

//@brief 지역 보상 정보 요청.	(game -> client)
//---------------------------------------------
public class fcPacket_GetRegionRewardInfoListAck : fcPacketBase_Ack {

	/// <summary>
	/// Read before the reward list; it is the first value in the body.
	/// </summary>
	public long _reset_time;
	/// <summary>
	/// Allocated with 28 slots up front. The loop in _ByteToPacket reads exactly Length entries, so
	/// 28 is part of the wire layout and must equal the number of entries the sender writes.
	/// </summary>
	public RegionRewardInfo[] _region_reward_info = new RegionRewardInfo[ 28 ];

	public fcPacket_GetRegionRewardInfoListAck() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_GetRegionRewardInfoListAck;}
    }

	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref _reset_time );

		// Runs _region_reward_info.Length times, which is 28 here, making 28 RegionRewardInfo
		// reads back to back after the reset time.
		for( int i = 0; i<_region_reward_info.Length; ++i) {
			// Each slot gets a new RegionRewardInfo before reading, which replaces whatever the
			// slot held and keeps Deserialize from running on a null entry.
			_region_reward_info[i] = new RegionRewardInfo();
			_region_reward_info[i].Deserialize( ref stream );
		}
	}
}
//@brief 지역 보상 포인트 설정.	(game -> client)
//---------------------------------------------
public class fcPacket_SetRegionRewardPointAck : fcPacketBase_Ack {

	public byte		_continent;
	public byte		_region;
	public int		_result_point;
	public byte		_result_complete_cnt;

	public fcPacket_SetRegionRewardPointAck() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_SetRegionRewardPointAck;}
    }

	/// <summary>
	/// Reads byte, byte, int, byte in that order: continent, region, the resulting point total and
	/// the resulting completion count.
	/// </summary>
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref _continent );
		Deserialize( ref stream, ref _region );
		Deserialize( ref stream, ref _result_point );
		Deserialize( ref stream, ref _result_complete_cnt );
	}
}
//---------------------------------------------
//@brief 지역 보상 요청.	(client -> game)
//---------------------------------------------
public class fcPacket_GetRegionRewardReq : fcPacketBase_Req {

	/// <summary>
	/// Written first, as a single byte.
	/// </summary>
	public byte _continent;
	/// <summary>
	/// Written second, also a single byte, so the body is two bytes of values in total.
	/// </summary>
	public byte _region;

	public fcPacket_GetRegionRewardReq() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_GetRegionRewardReq;}
    }

	/// <summary>
	/// Continent goes out before region; the receiver must read them in the same order.
	/// </summary>
	protected override void _PacketToByte( ref fcByteStream stream )
	{
		Serialize( ref stream, _continent );
		Serialize( ref stream, _region );
	}
}

//@brief 지역 보상 핵심 ack	(game -> client)
//---------------------------------------------
public class fcPacket_GetRegionRewardAck : fcPacketBase_Ack {

	public byte _result;
	/// <summary>
	/// Created with the packet and filled in place by its own Deserialize, so the reference stays
	/// the same object across reads.
	/// </summary>
	public RegionRewardInfo _region_reward_info = new RegionRewardInfo();

	public fcPacket_GetRegionRewardAck() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_GetRegionRewardAck;}
    }

	/// <summary>
	/// The status byte comes first; the nested info then continues reading from where that byte
	/// ended.
	/// </summary>
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref _result );
		_region_reward_info.Deserialize( ref stream );
	}
}
//@brief 캐릭터 정보 얻기
//---------------------------------------------
public class fcPacket_GetPlayerInfoAck : fcPacketBase_Ack
{

    public byte _result;
    /// <summary>
    /// Created with the packet so _ByteToPacket can fill it in place without a null check.
    /// </summary>
    public PlayerInfo _playerInfo = new PlayerInfo();

    public fcPacket_GetPlayerInfoAck() { }
    public override fcPacketType type
    {
        get { return fcPacketType.Packet_GetPlayerInfoAck; }
    }

    /// <summary>
    /// Status byte first, then PlayerInfo reads its own fields from the same stream position
    /// onward.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _result);
        _playerInfo.Deserialize(ref stream);
    }
}
/// <summary>
/// Login-time acknowledgement carrying two bytes, result then is_continue_battle, read in that
/// order.
/// </summary>
public class fcPacket_GetLoginPlayerInfoAck : fcPacketBase_Ack
{

    public byte result;
    /// <summary>
    /// Kept as a raw byte, so the value is not narrowed to true or false here.
    /// </summary>
    public byte is_continue_battle;

    public fcPacket_GetLoginPlayerInfoAck() { }
    public override fcPacketType type
    {
        get { return fcPacketType.Packet_GetLoginPlayerInfoAck; }
    }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref is_continue_battle);
    }
}
//---------------------------------------------
//@brief 메세지 받아서 가격 더해주자 
//---------------------------------------------
public class fcPacket_AddCaratAck : fcPacketBase_Ack
{

    /// <summary>
    /// reward_no, contents_reward_type and reward_reason open the body as uint, int, ushort, in the
    /// same order used by every other Add and Set acknowledgement in this file that carries them.
    /// </summary>
    public uint   reward_no;          // 보상차원 추가
    public int    contents_reward_type;
    public ushort reward_reason;
    /// <summary>
    /// Unlike the region acknowledgements, the result byte follows the three header fields instead
    /// of leading the body.
    /// </summary>
    public byte   result;

    /// <summary>
    /// purchase_carat and reward_carat are read before their result_ counterparts, so all four
    /// uints follow result in the order purchase, reward, result purchase, result reward.
    /// </summary>
    public uint purchase_carat;
    public uint reward_carat;
    public uint result_purchase_carat;
    public uint result_reward_carat;

    public fcPacket_AddCaratAck() { }
    public override fcPacketType type
    {
        get { return fcPacketType.Packet_AddCaratAck; }
    }

    /// <summary>
    /// Eight reads in total: three header fields, the result byte, then four uint carat values; a
    /// width mismatch in any one misaligns all that follow.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {

        Deserialize(ref stream, ref reward_no);
        Deserialize(ref stream, ref contents_reward_type);
        Deserialize(ref stream, ref reward_reason);
        Deserialize(ref stream, ref  result);
        Deserialize(ref stream, ref  purchase_carat);
        Deserialize(ref stream, ref  reward_carat);
        Deserialize(ref stream, ref  result_purchase_carat);
        Deserialize(ref stream, ref  result_reward_carat);
    }
}
//---------------------------------------------
//@brief 골드 추가하기 
//---------------------------------------------
public class fcPacket_AddGoldAck : fcPacketBase_Ack
{

    public uint   reward_no;                  // 보상차원 추가
    public int    contents_reward_type;
    public ushort reward_reason;
    /// <summary>
    /// Result comes after the header here, as in fcPacket_AddCaratAck.
    /// </summary>
    public byte   result;

    /// <summary>
    /// A single uint amount, followed by result_gold, also a uint.
    /// </summary>
    public uint gold;
    public uint result_gold;

    public fcPacket_AddGoldAck() { }
    public override fcPacketType type
    {
        get { return fcPacketType.Packet_AddGoldAck; }
    }

    /// <summary>
    /// Six reads: three header fields, result, gold, result_gold.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {

        Deserialize(ref stream, ref reward_no);
        Deserialize(ref stream, ref contents_reward_type);
        Deserialize(ref stream, ref reward_reason);
        Deserialize(ref stream, ref  result);
        Deserialize(ref stream, ref  gold);
        Deserialize(ref stream, ref result_gold);
    }
}
//---------------------------------------------
//@brief 튜토리얼키
//---------------------------------------------
public class fcPacket_CompleteTutorialReq : fcPacketBase_Req
{
    /// <summary>
    /// Sent as a four-byte int, the only value in this request.
    /// </summary>
    public int tutorial_key;

    public fcPacket_CompleteTutorialReq() { }
    public override fcPacketType type
    {
        get { return fcPacketType.Packet_CompleteTutorialReq; }
    }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        // The whole request body is this one key.
        Serialize(ref stream, tutorial_key);
    }
}

//---------------------------------------------
//@brief 튜토리얼
//---------------------------------------------
public class fcPacket_CompleteTutorialAck : fcPacketBase_Ack
{

    /// <summary>
    /// Read before tutorial_key, so the key is the second value in the body.
    /// </summary>
    public byte result;
    public int tutorial_key;        // 완료후 확인용 키
    public fcPacket_CompleteTutorialAck() { }
    public override fcPacketType type
    {
        get { return fcPacketType.Packet_CompleteTutorialAck; }
    }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {

        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref tutorial_key);
    }
}
//---------------------------------------------
//@brief 튜토리얼 정보 얻기
//---------------------------------------------

class fcPacket_TutorialInfoAck : fcPacketBase_Ack
{
    /// <summary>
    /// Read after the key array, so it cannot shape that read; it is the only value here that tells
    /// how many of the 20 slots are in use.
    /// </summary>
    public byte tutorial_key_cnt;
    /// <summary>
    /// A byte read last, after the count.
    /// </summary>
    public byte send_complete;
    /// <summary>
    /// Sized to 20 before any read; the array overload of Deserialize receives this existing array
    /// by ref.
    /// </summary>
    public int[] tutorial_key = new int[20];

    public fcPacket_TutorialInfoAck() { }
    public override fcPacketType type
    {
        get { return fcPacketType.Packet_TutorialInfoAck; }
    }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        // Array first, then count, then send_complete: the count arriving after the array is why
        // the array has a fixed size rather than one built from the count.
        Deserialize(ref stream, ref tutorial_key);
        Deserialize(ref stream, ref tutorial_key_cnt);
        Deserialize(ref stream, ref send_complete);
    }
}


//---------------------------------------------
//@brief 메세지 받아서 가격 더해주자 
//---------------------------------------------
class fcPacket_AddHonorAck : fcPacketBase_Ack
{

    public uint   reward_no;                  // 보상차원 추가
    public int    contents_reward_type;
    public ushort reward_reason;
    /// <summary>
    /// As in the other Add acknowledgements, result follows the three header fields.
    /// </summary>
    public byte   result;
    /// <summary>
    /// A ushort, narrower than the uint gold and mileage amounts, so the stream supplies two bytes
    /// fewer per value here than for those.
    /// </summary>
    public ushort honor;
    public ushort result_honor;

    public fcPacket_AddHonorAck() { }
    public override fcPacketType type
    {
        get { return fcPacketType.Packet_AddHonorAck; }
    }

    /// <summary>
    /// Six reads: header, result, then two ushort values, honor before result_honor.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {

        Deserialize(ref stream, ref reward_no);
        Deserialize(ref stream, ref contents_reward_type);
        Deserialize(ref stream, ref reward_reason);
        Deserialize(ref stream, ref  result);
        Deserialize(ref stream, ref  honor);
        Deserialize(ref stream, ref  result_honor);
    }
}
//---------------------------------------------
//@brief 메세지 받아서 가격 더해주자 
//---------------------------------------------
class fcPacket_AddMileageAck : fcPacketBase_Ack
{

    public uint   reward_no;                  // 보상차원 추가
    public int    contents_reward_type;
    public ushort reward_reason;
    public byte   result;

    /// <summary>
    /// A uint amount read after result, followed by result_mileage.
    /// </summary>
    public uint mileage;
    public uint result_mileage;

    public fcPacket_AddMileageAck() { }
    public override fcPacketType type
    {
        get { return fcPacketType.Packet_AddMileageAck; }
    }

    /// <summary>
    /// Same six-read shape as fcPacket_AddGoldAck, with mileage in place of gold.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {

        Deserialize(ref stream, ref reward_no);
        Deserialize(ref stream, ref contents_reward_type);
        Deserialize(ref stream, ref reward_reason);
        Deserialize(ref stream, ref  result);
        Deserialize(ref stream, ref  mileage);
        Deserialize(ref stream, ref result_mileage);
    }
}
//---------------------------------------------
//@brief 캐럿 얻기
//---------------------------------------------
class fcPacket_GetCaratAck : fcPacketBase_Ack
{

    /// <summary>
    /// No result byte or reward header precedes these; the body is just two uints.
    /// </summary>
    public uint purchase_carat;
    public uint reward_carat;

    public fcPacket_GetCaratAck() { }
    public override fcPacketType type
    {
        get { return fcPacketType.Packet_GetCaratAck; }
    }

    /// <summary>
    /// Purchase carat is read before reward carat, matching the order used in fcPacket_AddCaratAck.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref  purchase_carat);
        Deserialize(ref stream, ref reward_carat);
    }
}
//---------------------------------------------
//@brief 골드 얻기
//---------------------------------------------
class fcPacket_GetGoldAck : fcPacketBase_Ack
{

    /// <summary>
    /// The entire body is this one uint.
    /// </summary>
    public uint gold;

    public fcPacket_GetGoldAck() { }
    public override fcPacketType type
    {
        get { return fcPacketType.Packet_GetGoldAck; }
    }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref gold);
    }
}
//---------------------------------------------
//@brief 명예 얻기
//---------------------------------------------
class fcPacket_GetHonorAck : fcPacketBase_Ack
{

    /// <summary>
    /// A ushort, matching the width of honor in fcPacket_AddHonorAck.
    /// </summary>
    public ushort honor;

    public fcPacket_GetHonorAck() { }
    public override fcPacketType type
    {
        get { return fcPacketType.Packet_GetHonorAck; }
    }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref honor);
    }
}
//---------------------------------------------
//@brief 마일리지 얻기
//---------------------------------------------
class fcPacket_GetMileageAck : fcPacketBase_Ack
{

    /// <summary>
    /// The entire body is this one uint.
    /// </summary>
    public uint mileage;

    public fcPacket_GetMileageAck() { }
    public override fcPacketType type
    {
        get { return fcPacketType.Packet_GetMileageAck; }
    }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref mileage);
    }
}
/// <summary>
/// Carries only the first two fields of the reward header used by the Add acknowledgements,
/// reward_no then contents_reward_type, with no reward_reason and no result.
/// </summary>
class fcPacket_RewardAck : fcPacketBase_Ack
{
    public uint reward_no;
    public int contents_reward_type;

    public fcPacket_RewardAck() { }
    public override fcPacketType type
    {
        get { return fcPacketType.Packet_RewardAck; }
    }

    /// <summary>
    /// Two reads, uint then int; reading a ushort reason here as in the Add acknowledgements would
    /// consume bytes the sender did not write.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {

        Deserialize(ref stream, ref reward_no);
        Deserialize(ref stream, ref contents_reward_type);
    }
}
//---------------------------------------------
//@brief 히어로 덱 설정
//---------------------------------------------
public class fcPacket_SetHeroDeckReq : fcPacketBase_Req
{
    /// <summary>
    /// Written first, before the hero list.
    /// </summary>
    public byte hero_deck_type;
	/// <summary>
	/// Exactly five hero numbers; slots a caller does not set stay 0, the ulong default, and are
	/// still written.
	/// </summary>
	public ulong[] hero_no_list = new ulong[5];

    public fcPacket_SetHeroDeckReq() { }
    public override fcPacketType type
    {
        get { return fcPacketType.Packet_SetHeroDeckReq; }
    }

    protected override void _PacketToByte(ref fcByteStream stream)
    {
        Serialize(ref stream, hero_deck_type);
        // Uses the array overload of Serialize on the five-element list, after the deck type byte.
        Serialize(ref stream, hero_no_list);
    }
}
//---------------------------------------------
//@brief 히어로 덱 설정 응답
//---------------------------------------------
public class fcPacket_SetHeroDeckAck : fcPacketBase_Ack
{

    /// <summary>
    /// Read before hero_deck_type, so the status leads the two-byte body.
    /// </summary>
    public byte result;
    public byte hero_deck_type;

    public fcPacket_SetHeroDeckAck() { }
    public override fcPacketType type
    {
        get { return fcPacketType.Packet_SetHeroDeckAck; }
    }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
		Deserialize( ref stream, ref result );
		Deserialize( ref stream, ref hero_deck_type );
	}
}
//---------------------------------------------
//@brief 히어로 덱 정보
//---------------------------------------------
public class fcPacket_GetHeroDeckListAck : fcPacketBase_Ack
{

    /// <summary>
    /// Five rows; the constructor fills them, since a jagged array's rows start out null.
    /// </summary>
    public ulong[][] hero_no_list = new ulong[ 5 ][];

    /// <summary>
    /// Gives each of the five rows five ulongs, so Deserialize receives a fully allocated 5 by 5
    /// table rather than null rows.
    /// </summary>
    public fcPacket_GetHeroDeckListAck() {
        for(int i=0; i<5; ++i)
        {
            hero_no_list[i] = new ulong[5];
        }
     }
    public override fcPacketType type
    {
        get { return fcPacketType.Packet_GetHeroDeckListAck; }
    }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        // The whole body is the jagged table; its shape comes from the constructor, not from the
        // stream.
        Deserialize(ref stream, ref hero_no_list);
	}


}
//---------------------------------------------
//@brief 웨이브 활성화에 대한 Ack
//---------------------------------------------
public class fcPacket_ActivateWaveAck : fcPacketBase_Ack
{
    /// <summary>
    /// The entire body is this one int.
    /// </summary>
    public int wave_index;

    public fcPacket_ActivateWaveAck() { }
    public override fcPacketType type
    {
        get { return fcPacketType.Packet_ActivateWaveAck; }
    }


    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref wave_index);
    }
}


//---------------------------------------------
//@brief 레벨업에 대한 게임 서버의 Ack
//---------------------------------------------
public class fcPacket_SetPlayerLevelAndExpAck : fcPacketBase_Ack
{
    /// <summary>
    /// A byte, unlike result_costume_level, which is a short.
    /// </summary>
    public byte result_player_level;
    public int result_player_acc_exp;

    public fcPacket_SetPlayerLevelAndExpAck() { }
    public override fcPacketType type
    {
        get { return fcPacketType.Packet_SetPlayerLevelAndExpAck; }
    }

    /// <summary>
    /// Level byte first, then the accumulated experience as an int.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result_player_level);
        Deserialize(ref stream, ref result_player_acc_exp);
    }
}
//---------------------------------------------
//@brief 레벨업에 대한 게임 서버의 Ack
//---------------------------------------------
public class fcPacket_SetPlayerCostumeLevelAndExpAck : fcPacketBase_Ack
{
    /// <summary>
    /// A short, so this level is read with a wider overload than the player level in
    /// fcPacket_SetPlayerLevelAndExpAck.
    /// </summary>
    public short result_costume_level;
    public int result_costume_acc_exp;

    public fcPacket_SetPlayerCostumeLevelAndExpAck() { }
    public override fcPacketType type
    {
        get { return fcPacketType.Packet_SetPlayerCostumeLevelAndExpAck; }
    }

	/// <summary>
	/// Level first, then the accumulated experience as an int.
	/// </summary>
	protected override void _ByteToPacket(ref fcByteStream stream)
	{
		Deserialize( ref stream, ref result_costume_level );
		Deserialize( ref stream, ref result_costume_acc_exp );
	}
}
//---------------------------------------------
//@brief 영웅스토리 시작을 알림
//---------------------------------------------
public class fcPacket_StartHeroStoryReq : fcPacketBase_Req
{
    public int hero_story_key;
    /// <summary>
    /// Written after the key with the bool overload of Serialize.
    /// </summary>
    public bool is_auto_play;

    public fcPacket_StartHeroStoryReq() { }
    public override fcPacketType type
    {
        get { return fcPacketType.Packet_StartHeroStoryReq; }
    }

    /// <summary>
    /// Story key first, then the auto-play flag.
    /// </summary>
    protected override void _PacketToByte(ref fcByteStream stream)
    {

        Serialize(ref stream, hero_story_key);
        Serialize(ref stream, is_auto_play);
    }
}
//---------------------------------------------
//@brief 영웅 스토리 시작 응답
//---------------------------------------------
public class fcPacket_StartHeroStoryAck : fcPacketBase_Ack
{
    public byte result;
    public int hero_story_key;
    /// <summary>
    /// A single byte read last, after the status and the story key.
    /// </summary>
    public byte page_step;

    public fcPacket_StartHeroStoryAck() { }
    public override fcPacketType type
    {
        get { return fcPacketType.Packet_StartHeroStoryAck; }
    }

    /// <summary>
    /// Three reads: byte, int, byte.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref result);
        Deserialize(ref stream, ref hero_story_key);
        Deserialize(ref stream, ref page_step);

    }
}
//---------------------------------------------
//@brief 영웅스토리 보상정보 요청
//---------------------------------------------
public class fcPacket_GetHeroStoryReq : fcPacketBase_Req
{
    /// <summary>
    /// No fields; the request exists only to be sent.
    /// </summary>
    public fcPacket_GetHeroStoryReq() { }
    public override fcPacketType type
    {
        get { return fcPacketType.Packet_GetHeroStoryReq; }
    }

    /// <summary>
    /// Empty body, so only the packet type identifies the request.
    /// </summary>
    protected override void _PacketToByte(ref fcByteStream stream)
    {

    }
}
//---------------------------------------------
//@brief 영웅스토리 보상정보 받기
//---------------------------------------------
public class fcPacket_GetHeroStoryAck : fcPacketBase_Ack
{
    /// <summary>
    /// Read after the list, so it is the value that tells how many of the 10 slots are in use.
    /// </summary>
    public byte hero_story_info_cnt;
    /// <summary>
    /// A bool here, whereas fcPacket_TutorialInfoAck and the list acknowledgements below read a
    /// byte for the same field name.
    /// </summary>
    public bool send_complete;
    /// <summary>
    /// Sized to 10 before any read; the array overload of Deserialize fills this existing array.
    /// </summary>
    public int[] hero_story_info_list = new int[10];


    public fcPacket_GetHeroStoryAck() { }
    public override fcPacketType type
    {
        get { return fcPacketType.Packet_GetHeroStoryAck; }
    }

    /// <summary>
    /// Same array, count, flag order as fcPacket_TutorialInfoAck, but with 10 int slots and a bool
    /// flag.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref hero_story_info_list);
        Deserialize(ref stream, ref hero_story_info_cnt);
        Deserialize(ref stream, ref send_complete);
    }
}
//---------------------------------------------
//@brief 영웅스토리 업데이트 정보 받기
//---------------------------------------------
public class fcPacket_UpdateHeroStoryAck : fcPacketBase_Ack
{
    public int hero_story_key;

    public fcPacket_UpdateHeroStoryAck() { }
    public override fcPacketType type
    {
        get { return fcPacketType.Packet_UpdateHeroStoryAck; }
    }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        // The entire body is the updated story key.
        Deserialize(ref stream, ref hero_story_key);
    }
}
//---------------------------------------------
//@brief 영웅스토리 보상 요청
//---------------------------------------------
public class fcPacket_ReceiveHeroStoryRewardReq : fcPacketBase_Req
{
    public int hero_story_key;

    public fcPacket_ReceiveHeroStoryRewardReq() { }
    public override fcPacketType type
    {
        get { return fcPacketType.Packet_ReceiveHeroStoryRewardReq; }
    }

    protected override void _PacketToByte(ref fcByteStream stream)
    {

        // The whole request body is the story key as an int.
        Serialize(ref stream, hero_story_key);
    }
}

//---------------------------------------------
//@brief 특성 포인트 설정.
//---------------------------------------------
public class fcPacket_SetTalentPointAck : fcPacketBase_Ack
{

    public uint   reward_no;
    public int    contents_reward_type;
    /// <summary>
    /// Third field of the shared reward header; no result byte follows it in this acknowledgement.
    /// </summary>
    public ushort reward_reason;


    /// <summary>
    /// The only value after the header, read as a uint.
    /// </summary>
    public uint result_talent_point;

    public fcPacket_SetTalentPointAck() { }
    public override fcPacketType type
    {
        get { return fcPacketType.Packet_SetTalentPointAck; }
    }

    /// <summary>
    /// Header fields in the order uint, int, ushort, then the talent point total.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {

        Deserialize(ref stream, ref reward_no); ;
        Deserialize(ref stream, ref contents_reward_type);;
        Deserialize(ref stream, ref reward_reason);;

        Deserialize(ref stream, ref result_talent_point);
    }
}
//---------------------------------------------
//@brief 특성정보 목록 얻기 Ack
//---------------------------------------------
public class fcPacket_GetPlayerTalentInfoListAck : fcPacketBase_Ack
{
    /// <summary>
    /// Holds the whole body, which is read by the talent info's own Deserialize.
    /// </summary>
    public PlayerTalentInfo _player_talent_info = new PlayerTalentInfo();

    public fcPacket_GetPlayerTalentInfoListAck() {
        _player_talent_info = new PlayerTalentInfo();
    }
    public override fcPacketType type
    {
        get { return fcPacketType.Packet_GetPlayerTalentInfoListAck; }
    }

    /// <summary>
    /// No status byte comes first; the talent info is the entire body.
    /// </summary>
    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        _player_talent_info.Deserialize( ref stream );

    }
}
//---------------------------------------------
//@brief	특성정보 개별 업데이트 Req
//---------------------------------------------
public class fcPacket_UpgradePlayerTalentInfoReq : fcPacketBase_Req {

	/// <summary>
	/// Written before the preset, so the receiver learns which preset the following data belongs
	/// to.
	/// </summary>
	public		byte					_preset_index;
	/// <summary>
	/// Serializes itself after the index; its fields and their order are defined by
	/// TalentInfoPreset, not here.
	/// </summary>
	public		TalentInfoPreset		_playerTalentInfo = new TalentInfoPreset();


	public fcPacket_UpgradePlayerTalentInfoReq() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_UpgradePlayerTalentInfoReq;}
    }

	/// <summary>
	/// One byte for the index, then the preset's own serialized fields.
	/// </summary>
	protected override void _PacketToByte( ref fcByteStream stream )
	{
		Serialize( ref stream, _preset_index );
		_playerTalentInfo.Serialize( ref stream );
	}
}

//---------------------------------------------
//@brief 특성정보 개별 업데이트 Ack
//---------------------------------------------
public class fcPacket_UpgradePlayerTalentInfoAck : fcPacketBase_Ack {

	public byte					_result;
	/// <summary>
	/// Starts at 1, but _ByteToPacket overwrites it, so 1 is only seen if the object is read before
	/// any packet has been applied.
	/// </summary>
	public byte					_preset_index = 1;
	public TalentInfoPreset		_playerTalentInfo = new TalentInfoPreset();


	public fcPacket_UpgradePlayerTalentInfoAck() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_UpgradePlayerTalentInfoAck;}
    }

	/// <summary>
	/// Status byte, preset index byte, then the preset reads its own fields, mirroring the request
	/// with a result added in front.
	/// </summary>
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref _result );
		Deserialize( ref stream, ref _preset_index );
		_playerTalentInfo.Deserialize( ref stream );
	}
}


//---------------------------------------------
//@brief 스테미나 얻기
//---------------------------------------------
public class fcPacket_GetStaminaByTypeReq : fcPacketBase_Req {

	/// <summary>
	/// A single byte selecting which stamina pool to fetch.
	/// </summary>
	public byte stamina_type;

	public fcPacket_GetStaminaByTypeReq() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_GetStaminaByTypeReq;}
    }

	protected override void _PacketToByte( ref fcByteStream stream )
	{

		// The whole request body is this one byte.
		Serialize( ref stream, stamina_type );
	}
}

//---------------------------------------------
//@brief 스테미나 얻기
//---------------------------------------------
public class fcPacket_GetStaminaByTypeAck : fcPacketBase_Ack {

	public byte result;
	/// <summary>
	/// Created with the packet and filled in place after the status byte.
	/// </summary>
	public StaminaInfo stamina_info = new StaminaInfo();

	public fcPacket_GetStaminaByTypeAck() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_GetStaminaByTypeAck;}
    }

	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref result );
		stamina_info.Deserialize( ref stream );
	}
}

//---------------------------------------------
//@brief 코스튬 추가, 보상 등으로 추가됨.
//---------------------------------------------
public class fcPacket_AddCostumeAck : fcPacketBase_Ack {

	/// <summary>
	/// Reward header, uint then int then ushort, as in the other Add acknowledgements, with no
	/// result byte after it.
	/// </summary>
	public uint					reward_no;
	public int					contents_reward_type;
	public ushort				reward_reason;


	/// <summary>
	/// Read after the header as an int.
	/// </summary>
	public int costume_key;
	/// <summary>
	/// A ushort read last, after the costume key.
	/// </summary>
	public ushort hero_key;

	public fcPacket_AddCostumeAck() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_AddCostumeAck;}
    }

	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref  reward_no );
		Deserialize( ref stream, ref  contents_reward_type );
		Deserialize( ref stream, ref  reward_reason );

		Deserialize( ref stream, ref costume_key );
		Deserialize( ref stream, ref hero_key );
	}
}
//---------------------------------------------
//@brief 스테미나 얻기
//---------------------------------------------
public class fcPacket_GetStaminaListAck : fcPacketBase_Ack {

	/// <summary>
	/// Six StaminaInfo objects are created with the packet and each filled in place by its own
	/// Deserialize.
	/// </summary>
	public StaminaInfo arena_stamina_info = new StaminaInfo();
	public StaminaInfo outpost_stamina_info = new StaminaInfo();
	public StaminaInfo adventure_stamina_info = new StaminaInfo();
	public StaminaInfo normal_stamina_info = new StaminaInfo();
	public StaminaInfo notorious_boss_stamina_info = new StaminaInfo();
	public StaminaInfo world_boss_stamina_info = new StaminaInfo();


	public fcPacket_GetStaminaListAck() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_GetStaminaListAck;}
    }

	/// <summary>
	/// Read order fixes which block lands in which field: arena, outpost, adventure, normal,
	/// notorious boss, world boss; reordering these calls would put each block into the wrong
	/// field.
	/// </summary>
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		arena_stamina_info.Deserialize( ref stream );
		outpost_stamina_info.Deserialize( ref stream );
		adventure_stamina_info.Deserialize( ref stream );
		normal_stamina_info.Deserialize( ref stream );
		notorious_boss_stamina_info.Deserialize( ref stream );
		world_boss_stamina_info.Deserialize( ref stream );
	}
}

//---------------------------------------------
//@brief 스테미나 추가
//---------------------------------------------
public class fcPacket_AddStaminaByTypeAck : fcPacketBase_Ack {

	public uint					reward_no;
	public int					contents_reward_type;
	public ushort				reward_reason;

	/// <summary>
	/// Filled after the reward header; no result byte sits between them.
	/// </summary>
	public StaminaInfo stamina_info = new StaminaInfo();

	public fcPacket_AddStaminaByTypeAck() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_AddStaminaByTypeAck;}
    }

	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref  reward_no );
		Deserialize( ref stream, ref  contents_reward_type );
		Deserialize( ref stream, ref  reward_reason );

		stamina_info.Deserialize( ref stream );
	}
}
//---------------------------------------------
//@brief 캐릭터 버프 정보 얻기
//---------------------------------------------
public class fcPacket_GetPlayerBuffInfoListAck : fcPacketBase_Ack {

	/// <summary>
	/// Read after all ten entries, so it tells how many of them are in use.
	/// </summary>
	public byte player_buff_info_cnt;
	/// <summary>
	/// A byte read last.
	/// </summary>
	public byte send_complete;
	/// <summary>
	/// Ten slots, matching the hard-coded bound of the loop in _ByteToPacket.
	/// </summary>
	public PlayerBuffInfo[] player_buff_info = new PlayerBuffInfo[ 10 ];

	public fcPacket_GetPlayerBuffInfoListAck() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_GetPlayerBuffInfoListAck;}
    }

	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		// The bound is the literal 10 rather than the array length, so resizing the array without
		// changing this loop would either skip slots or go past the end.
		for( int i=0; i<10; ++i)
		{
			// A new PlayerBuffInfo replaces each slot before reading, so Deserialize never runs on
			// a null entry.
			player_buff_info[i] = new PlayerBuffInfo();
			player_buff_info[i].Deserialize(ref stream);
		}

		// Count and completion flag come after the ten entries, which are read in full first.
		Deserialize( ref stream, ref player_buff_info_cnt );
		Deserialize( ref stream, ref send_complete );
	}
}
//---------------------------------------------
//@brief 캐릭터 버프 정보 추가
//---------------------------------------------
public class fcPacket_AddPlayerBuffInfoAck : fcPacketBase_Ack {

	public uint					reward_no;
	public int					contents_reward_type;
	public ushort				reward_reason;


	/// <summary>
	/// Declared before player_buff_info, but read after it in _ByteToPacket.
	/// </summary>
	public int buff_time;
	public PlayerBuffInfo player_buff_info = new PlayerBuffInfo();

	public fcPacket_AddPlayerBuffInfoAck() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_AddPlayerBuffInfoAck;}
    }

	/// <summary>
	/// Header first, then the buff info, then buff_time; the read order, not the declaration order,
	/// sets the layout.
	/// </summary>
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref  reward_no );
		Deserialize( ref stream, ref  contents_reward_type );
		Deserialize( ref stream, ref  reward_reason );


		player_buff_info.Deserialize(ref stream);
		Deserialize( ref stream, ref buff_time );
	}
}


//---------------------------------------------
//@brief 미니맵 이벤트 목록정보 얻기
//---------------------------------------------
public class fcPacket_GetMinimapEventInfoListAck : fcPacketBase_Ack {

	/// <summary>
	/// Read after all thirty entries, so it tells how many of them are in use.
	/// </summary>
	public byte minimap_event_info_cnt;
	public byte send_complete;
	/// <summary>
	/// Thirty slots, matching the literal bound of the loop below.
	/// </summary>
	public MinimapEventInfo[] minimap_event_info = new MinimapEventInfo[ 30 ];

	public fcPacket_GetMinimapEventInfoListAck() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_GetMinimapEventInfoListAck;}
    }

	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		// Always makes 30 MinimapEventInfo reads, whatever count follows; the literal bound must
		// match both the array size and the sender.
		for( int i=0; i<30; ++i)
		{
			minimap_event_info[i] = new MinimapEventInfo();
			minimap_event_info[i].Deserialize(ref stream);
		}

		// Count and completion byte come after the thirty entries.
		Deserialize( ref stream, ref minimap_event_info_cnt );
		Deserialize( ref stream, ref send_complete );
	}
}
//---------------------------------------------
//@brief 미니맵 이벤트 정보 얻기
//---------------------------------------------
public class fcPacket_GetMinimapEventInfoAck : fcPacketBase_Ack {

	/// <summary>
	/// The whole body is a single minimap event read in place.
	/// </summary>
	public MinimapEventInfo minimap_event_info = new MinimapEventInfo();

	public fcPacket_GetMinimapEventInfoAck() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_GetMinimapEventInfoAck;}
    }

	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		minimap_event_info.Deserialize(ref stream);
	}
}
//---------------------------------------------
//@brief 미니맵 보상 요청
//---------------------------------------------
public class fcPacket_GetMinimapEventRewardReq : fcPacketBase_Req {

	public int index;
	/// <summary>
	/// Written after the index with the bool overload of Serialize.
	/// </summary>
	public bool is_advertisement;

	public fcPacket_GetMinimapEventRewardReq() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_GetMinimapEventRewardReq;}
    }

	/// <summary>
	/// Index as an int first, then the advertisement flag.
	/// </summary>
	protected override void _PacketToByte( ref fcByteStream stream )
	{
		Serialize( ref stream, index );
		Serialize( ref stream, is_advertisement );
	}
}

//---------------------------------------------
//@brief 미니맵 보상 획득
//---------------------------------------------
public class fcPacket_GetMinimapEventRewardAck : fcPacketBase_Ack {

	public byte result;
	public MinimapEventInfo minimap_event_info = new MinimapEventInfo();

	public fcPacket_GetMinimapEventRewardAck() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_GetMinimapEventRewardAck;}
    }

	/// <summary>
	/// Status byte first, then the event's own fields.
	/// </summary>
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref result );
		minimap_event_info.Deserialize( ref stream );
	}
}
//---------------------------------------------
//@brief 랭킹정보 얻기
//---------------------------------------------
public class fcPacket_GetPlayerRankingInfoReq : fcPacketBase_Req {

	public fcPacket_GetPlayerRankingInfoReq() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_GetPlayerRankingInfoReq;}
    }

	/// <summary>
	/// Empty body; the request is identified only by its type.
	/// </summary>
	protected override void _PacketToByte( ref fcByteStream stream )
	{
	}
}
//---------------------------------------------
//@brief 랭킹정보 얻기
//---------------------------------------------
public class fcPacket_GetPlayerRankingInfoAck : fcPacketBase_Ack {

	public int arena_rank;
	public int outpost_rank;
	public int world_boss_rank;

	public fcPacket_GetPlayerRankingInfoAck() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_GetPlayerRankingInfoAck;}
    }

	/// <summary>
	/// Three ints in the order arena, outpost, world boss.
	/// </summary>
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref arena_rank );
		Deserialize( ref stream, ref outpost_rank );
		Deserialize( ref stream, ref world_boss_rank );
	}
}

//---------------------------------------------
//@brief [오늘은 그만보기] 출석부 Info. Req
//---------------------------------------------
public class fcPacket_AttendInfoReq : fcPacketBase_Req {

	public fcPacket_AttendInfoReq() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_AttendInfoReq;}
    }

	/// <summary>
	/// Empty body; the request is identified only by its type.
	/// </summary>
	protected override void _PacketToByte( ref fcByteStream stream )
	{
	}
}
//---------------------------------------------
//@brief [오늘은 그만보기] 출석부 Info. Ack
//---------------------------------------------
public class fcPacket_AttendInfoAck : fcPacketBase_Ack {

	public	byte			result;
	public	AttendInfo		attend_info = new AttendInfo();

	public fcPacket_AttendInfoAck() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_AttendInfoAck;}
    }

	/// <summary>
	/// Status byte first, then the attendance info's own fields.
	/// </summary>
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref result );
		attend_info.Deserialize( ref stream );
	}
}

//---------------------------------------------
//@brief 인게임 시간 보상 Info. Req
//---------------------------------------------
public class fcPacket_InGameTimeRewardInfoReq : fcPacketBase_Req {

	public fcPacket_InGameTimeRewardInfoReq() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_InGameTimeRewardInfoReq;}
    }

	/// <summary>
	/// Empty body; the request is identified only by its type.
	/// </summary>
	protected override void _PacketToByte( ref fcByteStream stream )
	{
	}
}
//---------------------------------------------
//@brief 인게임 시간 보상 Info. Ack
//---------------------------------------------
public class fcPacket_InGameTimeRewardInfoAck : fcPacketBase_Ack {

	public	byte			result;
	public	InGameTimeRewardInfo		in_game_time_reward_info = new InGameTimeRewardInfo();

	public fcPacket_InGameTimeRewardInfoAck() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_InGameTimeRewardInfoAck;}
    }

	/// <summary>
	/// Status byte first, then the timed reward info's own fields.
	/// </summary>
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref result );
		in_game_time_reward_info.Deserialize( ref stream );
	}
}

//---------------------------------------------
//@brief 인게임 시간 보상 받기 Req
//---------------------------------------------
public class fcPacket_ReceiveInGameTimeRewardReq : fcPacketBase_Req {
	
	/// <summary>
	/// The only value sent, as an int.
	/// </summary>
	public	int index;

	public fcPacket_ReceiveInGameTimeRewardReq() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_ReceiveInGameTimeRewardReq;}
    }

	protected override void _PacketToByte( ref fcByteStream stream )
	{
		Serialize( ref stream, index );
	}
}
//---------------------------------------------
//@brief 인게임 시간 보상 받기 Ack
//---------------------------------------------
public class fcPacket_ReceiveInGameTimeRewardAck : fcPacketBase_Ack {

	public	byte			result;
	public	InGameTimeRewardInfo		in_game_time_reward_info = new InGameTimeRewardInfo();

	public fcPacket_ReceiveInGameTimeRewardAck() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_ReceiveInGameTimeRewardAck;}
    }

	/// <summary>
	/// Same layout as fcPacket_InGameTimeRewardInfoAck: status byte, then an InGameTimeRewardInfo.
	/// </summary>
	protected override void _ByteToPacket( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref result );
		in_game_time_reward_info.Deserialize( ref stream );
	}
}
//---------------------------------------------
//@brief 쿠폰사용 Req
//---------------------------------------------
public class fcPacket_UseCouponReq : fcPacketBase_Req {

	/// <summary>
	/// Seventeen chars, each '\0' until set; callers fill this array in place rather than replacing
	/// it, so the written length stays 17.
	/// </summary>
	public char[] coupon_code = new char[17];

	public fcPacket_UseCouponReq() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_UseCouponReq;}
    }

	protected override void _PacketToByte( ref fcByteStream stream )
	{
		// The whole request body is the fixed-size code array.
		Serialize( ref stream, coupon_code );
	}
}
//---------------------------------------------
//@brief 쿠폰사용 Ack
//---------------------------------------------
public class fcPacket_UseCouponAck : fcPacketBase_Ack {

	/// <summary>
	/// The entire acknowledgement body is this status byte.
	/// </summary>
	public byte result;        

	public fcPacket_UseCouponAck() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_UseCouponAck;}
    }

	protected override void _ByteToPacket( ref fcByteStream stream )
	{

		Deserialize( ref stream, ref result );
	}
}

//---------------------------------------------
//@brief 오로라 월드 피규어 보상요청 Req
//---------------------------------------------
public class fcPacket_SyriRoFigureRewardReq : fcPacketBase_Req {

	public ulong account_no;
	public ulong player_no;
	/// <summary>
	/// Twenty-one chars, each '\0' until set, written after the two ulong identifiers.
	/// </summary>
	public char[] pco_code = new char[21];

	public fcPacket_SyriRoFigureRewardReq() {}
	public override fcPacketType type
    {
        get { return	fcPacketType.Packet_SyriRoFigureRewardReq;}
    }

	/// <summary>
	/// Two ulongs, account_no then player_no, followed by the fixed-size pco_code array.
	/// </summary>
	protected override void _PacketToByte( ref fcByteStream stream )
	{
		Serialize( ref stream, account_no );
		Serialize( ref stream, player_no );
		Serialize( ref stream, pco_code );
	}
}

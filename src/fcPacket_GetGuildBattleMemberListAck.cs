/// <summary>
/// Decodes a member list as exactly 50 fcGuildBattleMember entries, with no header or count. Each
/// pass allocates a fresh member that decodes itself, replacing the array's previous contents.
/// </summary>
public class fcPacket_GetGuildBattleMemberListAck : fcPacketBase_Ack
{
    public fcGuildBattleMember[] _guild_battle_members = new fcGuildBattleMember[50];

    public fcPacket_GetGuildBattleMemberListAck() { }

    public override fcPacketType type { get { return fcPacketType.Packet_GetGuildBattleMemberListAck; } }

    protected override void _ByteToPacket(ref fcByteStream stream)
    {
        for (int i = 0; i < 50; ++i)
        {
            _guild_battle_members[i] = new fcGuildBattleMember();
            _guild_battle_members[i].Deserialize(ref stream);
        }
    }
}

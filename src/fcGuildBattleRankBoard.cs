/*
 * One guild battle ranking row: rank, world, guild number, 25-character name, battle point and
 * level. Serialize and Deserialize both stream these in that fixed order.
 */
using System;

public class fcGuildBattleRankBoard : fcSerializedObject
{
    public int _guild_rank;
    public Int16 _world_no;

    public Int64 _guild_no;

    public char[] _guild_name = new char[25];

    public Int64 _guild_battle_point;
    public Int32 _guild_level;

    #region Function
    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _guild_rank);
        Serialize(ref stream, _world_no);
        Serialize(ref stream, _guild_no);
        Serialize(ref stream, _guild_name);
        Serialize(ref stream, _guild_battle_point);
        Serialize(ref stream, _guild_level);
    }

    /// <summary>
    /// Must read in exactly the order Serialize writes, because shifting one field misreads all the
    /// fields after it.
    /// </summary>
    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _guild_rank);
        Deserialize(ref stream, ref _world_no);
        Deserialize(ref stream, ref _guild_no);
        Deserialize(ref stream, ref _guild_name);
        Deserialize(ref stream, ref _guild_battle_point);
        Deserialize(ref stream, ref _guild_level);
    }

    public void Copy(fcGuildBattleRankBoard original)
    {
        _guild_rank = original._guild_rank;
        _world_no = original._world_no;
        _guild_no = original._guild_no;
        // The name array is cloned, so later changes to the original's name do not change this
        // row.
        _guild_name = (char[])original._guild_name.Clone();
        _guild_battle_point = original._guild_battle_point;
        _guild_level = original._guild_level ;
    }
    #endregion

}

/*
 * Holds one guild's place in a boss reward ranking: rank, guild name buffer, guild level and
 * reward points, with Copy moving all four.
 */
using UnityEngine;

public class NotoriousBossRewardRankInfo : fcSerializedObject 
{
    public short rank;
    public char[] guild_name = new char[25];
    public int guild_level;
    public int reward_point;

    public NotoriousBossRewardRankInfo() { }
    public NotoriousBossRewardRankInfo( NotoriousBossRewardRankInfo original )
    {
        Copy( original );
    }

    public void Serialize( ref fcByteStream stream )
    {
        // The wire order is rank, level, name, reward, not the declaration order; Deserialize
        // reads in the same sequence and must stay in step.
        Serialize( ref stream, rank );
        Serialize( ref stream, guild_level );
        Serialize( ref stream, guild_name );
        Serialize( ref stream, reward_point );
    }

    public void Deserialize( ref fcByteStream stream )
    {
        Deserialize( ref stream, ref rank );
        Deserialize( ref stream, ref guild_level );
        Deserialize( ref stream, ref guild_name );
        Deserialize( ref stream, ref reward_point );
    }

    public void Copy( NotoriousBossRewardRankInfo original )
    {
        rank = original.rank;
        guild_level = original.guild_level;
        guild_name = original.guild_name;
        reward_point = original.reward_point;
    }
};

/*
 * Holds one guild's place in a boss damage ranking: rank, guild name buffer, guild level and
 * damage points, with Copy moving all four.
 */
using UnityEngine;

public class NotoriousBossDamageRankInfo : fcSerializedObject 
{
    public short rank;
    public char[] guild_name = new char[25];
    public int guild_level;
    public int damage_point;

    public NotoriousBossDamageRankInfo() { }
    public NotoriousBossDamageRankInfo( NotoriousBossDamageRankInfo original )
    {
        Copy( original );
    }

    public void Serialize( ref fcByteStream stream )
    {
        // The wire order is rank, level, name, damage, not the declaration order; Deserialize
        // reads in the same sequence and must stay in step.
        Serialize( ref stream, rank );
        Serialize( ref stream, guild_level );
        Serialize( ref stream, guild_name );
        Serialize( ref stream, damage_point );
    }

    public void Deserialize( ref fcByteStream stream )
    {       
        Deserialize( ref stream, ref rank );
        Deserialize( ref stream, ref guild_level );
        Deserialize( ref stream, ref guild_name );
        Deserialize( ref stream, ref damage_point );
    }

    public void Copy( NotoriousBossDamageRankInfo original )
    {
        rank = original.rank;
        guild_level = original.guild_level;
        guild_name = original.guild_name;
        damage_point = original.damage_point;
    }
};

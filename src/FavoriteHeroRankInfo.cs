/*
 * Pairs a hero key with a use count for a ranking list; serialization writes the key, then the
 * count.
 */
using UnityEngine;

public class FavoriteHeroRankInfo : fcSerializedObject 
{
    public int _hero_key = 0;
    public long _use_cnt = 0;

    public FavoriteHeroRankInfo() { }

    /// <summary>
    /// Sets both fields directly, without going through Copy, for building entries locally.
    /// </summary>
    public FavoriteHeroRankInfo( int hero_key, long use_cnt )
    {
        _hero_key = hero_key;
        _use_cnt = use_cnt;
    }

    public FavoriteHeroRankInfo( FavoriteHeroRankInfo original )
    {
        Copy( original );
    }

    public void Serialize( ref fcByteStream stream )
    {
        Serialize( ref stream, _hero_key );
        Serialize( ref stream, _use_cnt );
    }

    public void Deserialize( ref fcByteStream stream )
    {
        Deserialize( ref stream, ref _hero_key );
        Deserialize( ref stream, ref _use_cnt );
    }

    public void Copy( FavoriteHeroRankInfo original )
    {
        _hero_key = original._hero_key;
        _use_cnt    = original._use_cnt;
    }
};

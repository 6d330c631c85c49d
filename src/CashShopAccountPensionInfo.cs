/*
 * Holds a product key, a reward count and a next reward time, and writes and reads them in that
 * order; Copy duplicates all three, and the copy constructor goes through it.
 */
using UnityEngine;

public class CashShopAccountPensionInfo : fcSerializedObject
{
    public short _product_key;
    public ushort _reward_cnt;
    /// <summary>
    /// Kept as received; unlike the term-based classes, no local DateTime is derived from it.
    /// </summary>
    public long _next_reward_time;

    public CashShopAccountPensionInfo() { }
    public CashShopAccountPensionInfo( CashShopAccountPensionInfo original )
    {
        Copy( original );
    }

    public void Serialize( ref fcByteStream stream )
    {
        Serialize( ref stream, _product_key );
        Serialize( ref stream, _reward_cnt );
        Serialize( ref stream, _next_reward_time );
    }

    public void Deserialize( ref fcByteStream stream )
    {
        Deserialize( ref stream, ref _product_key );
        Deserialize( ref stream, ref _reward_cnt );
        Deserialize( ref stream, ref _next_reward_time );
    }

    public void Copy( CashShopAccountPensionInfo original )
    {
        _product_key = original._product_key;
        _reward_cnt = original._reward_cnt;
        _next_reward_time = original._next_reward_time;
    }
};

/*
 * Combines the pension fields (reward count and next reward time) with a reset time, serializing
 * four fields in the order declared; only the reset time becomes a local expiry.
 */
using UnityEngine;
using System;

public class CashShopTermPensionInfo : fcSerializedObject
{
    public short _product_key;
    public ushort _reward_cnt;
    public long _next_reward_time;
    public long _reset_time;

    /// <summary>
    /// Set in Deserialize to the clock plus _reset_time seconds; _next_reward_time gets no such
    /// conversion. Copy carries the computed value over rather than recomputing it, so the copy
    /// keeps the original's deadline.
    /// </summary>
    public DateTime _expireDateTime = DateTime.Now;

    public CashShopTermPensionInfo() { }
    public CashShopTermPensionInfo( CashShopTermPensionInfo original )
    {
        Copy( original );
    }

    public void Serialize( ref fcByteStream stream )
    {
        Serialize( ref stream, _product_key );
        Serialize( ref stream, _reward_cnt );
        Serialize( ref stream, _next_reward_time );
        Serialize( ref stream, _reset_time );
    }

    public void Deserialize( ref fcByteStream stream )
    {
        Deserialize( ref stream, ref _product_key );
        Deserialize( ref stream, ref _reward_cnt );
        Deserialize( ref stream, ref _next_reward_time );
        Deserialize( ref stream, ref _reset_time );

        _expireDateTime = DateTime.Now.AddSeconds( _reset_time );
    }

    public void Copy( CashShopTermPensionInfo original )
    {
        _product_key = original._product_key;
        _reward_cnt = original._reward_cnt;
        _next_reward_time = original._next_reward_time;
        _reset_time = original._reset_time;
        _expireDateTime = original._expireDateTime;
    }
};

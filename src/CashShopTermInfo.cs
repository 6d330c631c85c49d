/*
 * Stores a product's purchase count and a reset time, and on Deserialize converts the reset time,
 * read as seconds from now, into a local expiry.
 */
using UnityEngine;
using System;

public class CashShopTermInfo : fcSerializedObject
{
    public short _product_key;
    public ushort _buy_cnt;
    public long _reset_time;

    /// <summary>
    /// Not serialized; it defaults to construction time until Deserialize or Copy sets it, e.g.
    /// _reset_time 86400 puts it one day after Deserialize.
    /// </summary>
    public DateTime _expireDateTime = DateTime.Now;

    public CashShopTermInfo() { }
    public CashShopTermInfo( CashShopTermInfo original )
    {
        Copy( original );
    }

    public void Serialize( ref fcByteStream stream )
    {
        Serialize( ref stream, _product_key );
        Serialize( ref stream, _buy_cnt );
        Serialize( ref stream, _reset_time );
    }

    public void Deserialize( ref fcByteStream stream )
    {
        Deserialize( ref stream, ref _product_key );
        Deserialize( ref stream, ref _buy_cnt );
        Deserialize( ref stream, ref _reset_time );

        _expireDateTime = DateTime.Now.AddSeconds( _reset_time );
    }

    public void Copy( CashShopTermInfo original )
    {
        _product_key = original._product_key;
        _buy_cnt = original._buy_cnt;
        _reset_time = original._reset_time;
        _expireDateTime = original._expireDateTime;
    }
};

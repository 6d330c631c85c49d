/*
 * Tracks a shop product's purchase count until a reset, with the reset time read as seconds from
 * now and converted to a local expiry in Deserialize.
 */
using UnityEngine;
using System;

public class ShopTermInfo : fcSerializedObject 
{
	public int _product_key = 0;
	public ushort _buy_cnt = 0;
	public long _reset_time = 0;
	
    /// <summary>
    /// Not serialized; Copy passes it along unchanged, so a copy keeps the original's deadline
    /// rather than restarting it.
    /// </summary>
    public DateTime _expireDateTime = DateTime.Now;

	public ShopTermInfo() { }
	public ShopTermInfo( ShopTermInfo original )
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
	
	public void Copy( ShopTermInfo original )
	{
		_product_key = original._product_key;
		_buy_cnt = original._buy_cnt;
		_reset_time = original._reset_time;
        _expireDateTime = original._expireDateTime;
	}
};

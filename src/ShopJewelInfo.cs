/*
 * Describes a jewel shop's state: ShopJewelMainInfo holds a sequence number and a reset time that
 * Deserialize turns into a local DateTime, and ShopJewelProductInfo lists one product with its
 * key, type, rarity and sold-out flag, exposing the type as a JewelType.
 */
using UnityEngine;
using System;

public class ShopJewelMainInfo : fcSerializedObject 
{
	public ulong _seq_no;
	public long _reset_time;

    /// <summary>
    /// Clock plus _reset_time seconds after Deserialize; Copy transfers it as is.
    /// </summary>
    public DateTime _reset_dateTime = DateTime.Now;

	public ShopJewelMainInfo() { }
	public ShopJewelMainInfo( ulong seq_no, long reset_time )
	{
        _seq_no = seq_no;
        _reset_time = reset_time;
	}

    public void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, _seq_no );
        Serialize( ref stream, _reset_time );
	}
	
	public void Deserialize( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref _seq_no );
        Deserialize( ref stream, ref _reset_time );

        _reset_dateTime = DateTime.Now.AddSeconds( _reset_time );
	}
	
	public void Copy( ShopJewelMainInfo original )
	{
		_seq_no = original._seq_no;
        _reset_time = original._reset_time;
        _reset_dateTime = original._reset_dateTime;
	}
}

public class ShopJewelProductInfo : fcSerializedObject 
{
	public ulong _seq_no;
	public int _product_key;
    /// <summary>
    /// Raw type byte from the wire; code outside the class reads _jeweltype instead.
    /// </summary>
    private byte _type;
	public byte _rarity;
	public bool _is_sold_out;

    public JewelType _jeweltype;

	public ShopJewelProductInfo() { }
	public ShopJewelProductInfo( ulong seq_no, int proudct_key, byte type, byte rarity, bool is_sold_out )
	{
        _seq_no = seq_no;
        _product_key = proudct_key;
        _type = type;
        _rarity = rarity;
        _is_sold_out = is_sold_out;
	}

    public void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, _seq_no );
        Serialize( ref stream, _product_key );
        Serialize( ref stream, _type );
        Serialize( ref stream, _rarity );
        Serialize( ref stream, _is_sold_out );
	}
	
	public void Deserialize( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref _seq_no );
        Deserialize( ref stream, ref _product_key );
        Deserialize( ref stream, ref _type );
        Deserialize( ref stream, ref _rarity );
        Deserialize( ref stream, ref _is_sold_out );

        // Shifts by one, so wire type 0 becomes JewelType value 1 and type 2 becomes 3; the stored
        // byte stays unshifted so Serialize writes back what was read.
        _jeweltype = ( JewelType )( _type + 1 );
	}
	
	public void Copy( ShopJewelProductInfo original )
	{
		_seq_no = original._seq_no;
        _product_key = original._product_key;
        _type = original._type;
        _rarity = original._rarity;
        _is_sold_out = original._is_sold_out;
        // Copies the derived type as well, since Copy does not recompute it from _type.
        _jeweltype = original._jeweltype;
	}
}

/*
 * Pairs a product key with ten reward flags, serialized key first and then the bool array.
 */
using UnityEngine;

public class CashShopAccountGrowthInfo : fcSerializedObject
{
    public short _product_key;
    public bool[] _is_rewarded = new bool[10];

    public CashShopAccountGrowthInfo() { }
    public CashShopAccountGrowthInfo( CashShopAccountGrowthInfo original )
    {
        Copy( original );
    }

    public void Serialize( ref fcByteStream stream )
    {
        Serialize( ref stream, _product_key );
        Serialize( ref stream, _is_rewarded );
    }

    public void Deserialize( ref fcByteStream stream )
    {
        Deserialize( ref stream, ref _product_key );
        Deserialize( ref stream, ref _is_rewarded );
    }

    public void Copy( CashShopAccountGrowthInfo original )
    {
        _product_key = original._product_key;
        // The fixed bound of 10 matches the array size set at construction; both this array and
        // the original's must hold at least ten entries.
        for ( int i = 0; i < 10; i++ )
            _is_rewarded[ i ] = original._is_rewarded[ i ];
    }
};

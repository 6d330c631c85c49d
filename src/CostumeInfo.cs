/*
 * Records which costume a hero has in which slot and the number of the gem set in it, four fields
 * written and read in declared order.
 */
using UnityEngine;

public class CostumeInfo : fcSerializedObject 
{
    public ushort _hero_key;              // 히어로 키
    public int    _costume_key;           // 코스튬 키
    public byte   _slot_no;               // 슬롯 번호 SLOT_POSITION
    public ulong  _jewle_no;              // 젬 번호

	public CostumeInfo() { }
	public CostumeInfo( CostumeInfo original )
	{
		Copy( original );
	}
	
	public void Serialize( ref fcByteStream stream )
	{
        Serialize( ref stream, _hero_key );
        Serialize( ref stream, _costume_key );
        Serialize( ref stream, _slot_no );
        // The gem number goes last; Deserialize must read the same types in the same sequence:
        // ushort, int, byte, ulong.
        Serialize( ref stream, _jewle_no );
	}
	
	public void Deserialize( ref fcByteStream stream )
	{
        Deserialize( ref stream, ref _hero_key );
        Deserialize( ref stream, ref _costume_key );
        Deserialize( ref stream, ref _slot_no );
        Deserialize( ref stream, ref _jewle_no );
	}
	
	public void Copy( CostumeInfo original )
	{
        _hero_key       = original._hero_key;
        _costume_key    = original._costume_key;
        _slot_no        = original._slot_no;
        _jewle_no       = original._jewle_no;
	}
}

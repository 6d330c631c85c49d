/*
 * Names one material jewel used in an enhancement by its serial number and a 32-bit value,
 * serialized in that order; Serialize and Deserialize are virtual so subclasses may extend the
 * layout.
 */
using UnityEngine;

public class JewelEnhanceSourceInfo : fcSerializedObject 
{
	public ulong _serial_no;		    // 재료 룬 serial no
    public uint  _value;                // 재료 룬 데이터 값

	public JewelEnhanceSourceInfo() { }
	public JewelEnhanceSourceInfo( JewelEnhanceSourceInfo original )
	{
		Copy( original );
	}
	
	virtual public void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, _serial_no );
        Serialize( ref stream, _value );
	}
	
	virtual public void Deserialize( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref _serial_no );
        Deserialize( ref stream, ref _value );
	}
	
	public void Copy( JewelEnhanceSourceInfo original )
	{
		_serial_no  = original._serial_no;
        _value      = original._value;
	}
}

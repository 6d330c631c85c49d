//----------------------------------------
// 자동 생성된 소스 입니다.
// 수정을 원하시면 DB명세서의 사용자 코드를 작성해 주세요
//----------------------------------------
using UnityEngine;

/// <summary>
/// Holds one inventory item by serial number, key, status and value. The four fields cross the
/// stream in the same order in both methods.
/// </summary>
public class ItemInfo : fcSerializedObject
{
	public ulong	_serial_no;
	public uint	_key;
	public ushort	_status;
	public uint	_value;
	 
	public override void Serialize( ref fcByteStream stream )
	{
		Serialize( ref stream, _serial_no ); 
		Serialize( ref stream, _key ); 
		Serialize( ref stream, _status ); 
		Serialize( ref stream, _value ); 
	}


	public override void Deserialize( ref fcByteStream stream )
	{
		Deserialize( ref stream, ref _serial_no ); 
		Deserialize( ref stream, ref _key ); 
		Deserialize( ref stream, ref _status ); 
		Deserialize( ref stream, ref _value ); 
	}
		
	/// <summary>
	/// Copies all four fields; all are value types, so nothing is shared with the original
	/// afterwards.
	/// </summary>
	public void Copy( ItemInfo original )
	{
		this._serial_no = original._serial_no;
		this._key = original._key;
		this._status = original._status;
		this._value = original._value;
	}
}

/// <summary>
/// Payload that carries one item serial number together with the sync type given at construction.
/// </summary>
public class fcSyncSendInfo_SelectItem_SerialNo : fcSyncSendInfoBase
{
	private fcE_SyncSpecific	_type;

	public ulong	_serial_no;
	
	public fcSyncSendInfo_SelectItem_SerialNo(fcE_SyncSpecific type, ulong serial_no)
	{
		_type		= type;
		_serial_no	= serial_no;
	}

	public override fcE_SyncSpecific	p_type	{ get { return _type; } }
}

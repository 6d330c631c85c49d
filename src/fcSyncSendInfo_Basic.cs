/// <summary>
/// General-purpose payload with loose string, int, float, bool and object slots; its sync type is
/// fixed when it is constructed.
/// </summary>
public class fcSyncSendInfo_Basic : fcSyncSendInfoBase
{
	private fcE_SyncSpecific _type;

	public	string _data_string = string.Empty;
	public int	_data_int1;
	public int	_data_int2;
	public float _data_float1;
	public float _data_float2;
	public bool _data_bool1;
	public object _data_object;

	public fcSyncSendInfo_Basic ( fcE_SyncSpecific type )
	{
		_type = type;
	}

	public override fcE_SyncSpecific p_type
	{
		get { return _type; }
	}
}

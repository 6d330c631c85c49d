/// <summary>
/// General UI sync message whose UI type is fixed at construction, carrying loosely typed slots
/// (sub type, a string, three ints, two floats, a bool and an object) whose meaning each receiver
/// decides.
/// </summary>
public class fcUIMessage_Basic : fcSyncUIInfoBase
{
	private fcE_UI_Type _type;

	public int _sub_type;
	public string _data_string = string.Empty;
	public int _data_int1;
	public int _data_int2;
	public int _data_int3;
	public float _data_float1;
	public float _data_float2;
	public bool _data_bool1;
	public object _data_object;

	public fcUIMessage_Basic(fcE_UI_Type type)
	{
		_type = type;
	}

	public override fcE_UI_Type p_type
	{
		get { return _type; }
	}
}

/// <summary>
/// Asks the API server for maintenance state; Status is always read, and RemainSeconds only when
/// Status is nonzero, so _remaining_time otherwise stays 0.
/// </summary>
public class WebApiPacket_Maintenance : WebApiPacket 
{
	public int		_status;
	public int		_remaining_time;	

	public WebApiPacket_Maintenance(string key_value)
		: base(MethodType.GET, fcVersionInfo.s_web_api_url, "maintenance/current"+"?SecretCode=" + key_value)
	{
	}

	public override void Deserialize(SimpleJSON.JSONNode jsonNode)
	{
		_status = jsonNode["Status"].AsInt;
        if (_status != 0)
        {
            _remaining_time = jsonNode["RemainSeconds"].AsInt;
        }
	}
}

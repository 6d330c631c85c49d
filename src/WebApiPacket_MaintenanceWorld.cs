/// <summary>
/// Fetches one world by number from the API server and parses it with the world list's shared
/// reader, replacing the default empty WorldInfo.
/// </summary>
public class WebApiPacket_MaintenanceWorld : WebApiPacket
{
	public WebApiPacket_WorldList.WorldInfo _world_info = new WebApiPacket_WorldList.WorldInfo();

	public WebApiPacket_MaintenanceWorld(int no, string key_value) :
		base(MethodType.GET, fcVersionInfo.s_web_api_url, "World/" + no.ToString() + "?SecretCode=" + key_value)
	{
	}

	public override void Deserialize(SimpleJSON.JSONNode jsonNode)
	{
		_world_info = WebApiPacket_WorldList.LoadWorldInfo(jsonNode);
	}
}

using System.Collections.Generic;

/// <summary>
/// Fetches the current world list and turns each JSON element into a WorldInfo through
/// LoadWorldInfo, which the single-world request also uses. Status and congestion arrive as
/// integers cast to the nested enums.
/// </summary>
public class WebApiPacket_WorldList : WebApiPacket
{
	public List<WorldInfo> _world_list = new List<WorldInfo>();

	public WebApiPacket_WorldList(string key_value) :
		base(MethodType.GET, fcVersionInfo.s_web_api_url, "world/current"+"?SecretCode="+key_value)
	{
	}

	public override void Deserialize(SimpleJSON.JSONNode jsonNode)
	{
		// The response is walked by index as an array; entries are appended to _world_list, so a
		// second Deserialize call adds to the earlier ones.
		for (int i = 0; i < jsonNode.Count; ++i)
		{
			var child			= jsonNode[i];

			WorldInfo world_info = LoadWorldInfo(child);
			_world_list.Add(world_info);
		}
	}

	public static WorldInfo LoadWorldInfo(SimpleJSON.JSONNode child)
	{
		return new WorldInfo
		{
			_no				= child["No"].AsInt,
			_address		= child["Address"],
			_port			= child["Port"].AsInt,
			_status			= (Status)child["Status"].AsInt,
			_congestion		= (Congestion)child["Congestion"].AsInt,
		};
	}
	
	public class WorldInfo
	{
		public int			_no;
		public string		_address				= string.Empty;
		public int			_port;
		public Status		_status;
		public Congestion	_congestion;
	}

	public enum Status
	{
		Normal,
		New,
		Recommend,
		Hidden,
		Maintenance,
	}
	
	public enum Congestion
	{
		Light,
		Good,
		Busy,
		Full,
	}
}

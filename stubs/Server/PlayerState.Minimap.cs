// Stand-in for the game's player database: the player's minimap events, each map spot's MinimapEvent row and when it next comes back.
using System.Collections.Generic;

public partial class PlayerState
{
	public partial class PlayerData
	{
		public List<MinimapEventData> MinimapEvents = new List<MinimapEventData>();
	}
	public class MinimapEventData { public int Index; public int Key; public long StartTime; }
}

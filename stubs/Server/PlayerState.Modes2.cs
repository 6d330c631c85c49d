// Stand-in for the game's player database: the player's region rewards (points and rewards taken per region of a continent), the repeat of a battle.
using System.Collections.Generic;

public partial class PlayerState
{
	public partial class PlayerData
	{
		public List<RegionRewardData> RegionRewards = new List<RegionRewardData>();
		public RepeatBattleData RepeatBattle = new RepeatBattleData();
	}
	public class RepeatBattleData { public byte Type; public ushort Count; public ushort StageKey; }
	public class RegionRewardData { public byte Continent; public byte Region; public int Point; public byte CompleteCount; }
}

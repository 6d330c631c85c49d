// Stand-in for the game's player database: the player's last training choices (mode, bot grade, time limit as sent) and its records of the running event dungeons.
using System.Collections.Generic;

public partial class PlayerState
{
	public partial class PlayerData
	{
		public TrainingData Training = new TrainingData();
		public List<EventDungeonRecord> EventDungeons = new List<EventDungeonRecord>();
	}
	public class TrainingData { public byte Mode; public byte Grade; public byte Timer; }
	public class EventDungeonRecord { public ulong No; public List<ulong> Heroes = new List<ulong>(); public List<bool> Rewarded = new List<bool>(); public int Point; public short PlayCount; public int Coin; }
}

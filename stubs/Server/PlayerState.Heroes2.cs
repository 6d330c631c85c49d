// Stand-in for the game's player database: the player's talent points and talent presets.
using System.Collections.Generic;

public partial class PlayerState
{
	public partial class PlayerData
	{
		public int TalentPoint;
		public byte TalentPreset;
		public List<TalentPresetData> TalentPresets = new List<TalentPresetData>();
	}
	/// <summary>
	/// One talent preset: its name and, per hero class (Defender..RangeHybrider), the level of each talent stat.
	/// </summary>
	public class TalentPresetData { public string Name = ""; public List<int[]> Levels = new List<int[]>(); }
}

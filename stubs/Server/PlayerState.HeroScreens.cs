// Stand-in for the game's player database: the player's talent points and presets, how far its hero stories have gone, and how each hero's costume parts are shown.
using System.Collections.Generic;

public partial class PlayerState
{
	public partial class PlayerData
	{
		public int TalentPoint;
		public byte TalentPreset;
		public List<TalentPresetData> TalentPresets = new List<TalentPresetData>();
		/// <summary>
		/// The HeroStory row last rewarded of each story group the player has begun.
		/// </summary>
		public List<int> HeroStoryKeys = new List<int>();
	}
	public partial class HeroData { public byte CostumeViewOption; }
	/// <summary>
	/// One talent preset: its name and, per hero class (Defender..RangeHybrider), the level of each talent stat.
	/// </summary>
	public class TalentPresetData { public string Name = ""; public List<int[]> Levels = new List<int[]>(); }
}

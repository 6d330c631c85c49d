// Stand-in for the game's player database: the player's hero decks, skills, talents and hero stories.
using System.Collections.Generic;

public partial class PlayerState
{
	public partial class PlayerData
	{
		public List<ulong[]> HeroDecks = new List<ulong[]>();
		public List<HeroSkillData> HeroSkills = new List<HeroSkillData>();
	}
	public class HeroSkillData { public ulong HeroNo; public int SkillKey; public byte Level; }
	public partial class HeroData { public int Exp; public ushort CardLevel = 1; public int CardExp; }
}

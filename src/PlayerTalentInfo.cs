/// <summary>
/// All talent presets of the player (six, as the talent popup counts them), in order on the wire.
/// </summary>
public class PlayerTalentInfo : fcSerializedObject
{
	/// <summary>
	/// Always six presets, each created in the constructor, so Copy and both serializers can index
	/// every slot without null checks. The array length sets how many presets go on the wire.
	/// </summary>
	public TalentInfoPreset[] _player_talent_info_preset = new TalentInfoPreset[6];

	public PlayerTalentInfo()
	{
		for (int i = 0; i < _player_talent_info_preset.Length; i++)
		{
			_player_talent_info_preset[i] = new TalentInfoPreset();
		}
	}

	public void Copy(PlayerTalentInfo original)
	{
		for (int i = 0; i < _player_talent_info_preset.Length; i++)
		{
			// Copies into the existing presets instead of replacing them, so references already
			// held to these presets see the new values.
			_player_talent_info_preset[i].Copy(original._player_talent_info_preset[i]);
		}
	}

	/// <summary>
	/// 0 for a preset, class or stat outside the tables.
	/// </summary>
	public int GetTalentStatLevel(int presetIndex, fcE_HERO_CLASS heroClass, HERO_TALENT_STAT_TYPE statType)
	{
		// Hero class 1 reads index 0. A class below 1, or above CLASS_COUNT, returns 0.
		int classIndex = (int)heroClass - 1;
		if (presetIndex < 0 || presetIndex >= _player_talent_info_preset.Length || classIndex < 0 || classIndex >= TalentInfoPreset.CLASS_COUNT)
		{
			return 0;
		}
		byte[] levels = _player_talent_info_preset[presetIndex]._class_talent_info[classIndex]._talent_stat_level;
		// A stat index beyond the stored levels also returns 0.
		return (int)statType < levels.Length ? levels[(int)statType] : 0;
	}

	public float GetStatValueByHeroStatType(int presetIndex, fcE_HERO_CLASS heroClass, HERO_TALENT_STAT_TYPE statType)
	{
		fcDataInfoPlayerTalentGroup talentGroup = fcSingleton<fcDataManager>.Instance.GetPlayerTalentGroupData(heroClass);
		if (talentGroup == null)
		{
			return 0f;
		}
		// Converts the stored level into a stat value through the class's talent group; the result
		// is 0 when the class has no group.
		return talentGroup.GetStatValueByHeroStatType(fcUIUtil.ConvertTalentStatTypeToHeroStatType(statType), GetTalentStatLevel(presetIndex, heroClass, statType));
	}

	public override void Serialize(ref fcByteStream stream)
	{
		for (int i = 0; i < _player_talent_info_preset.Length; i++)
		{
			// Presets are written and read in index order, so both ends must agree on the count.
			_player_talent_info_preset[i].Serialize(ref stream);
		}
	}

	public override void Deserialize(ref fcByteStream stream)
	{
		for (int i = 0; i < _player_talent_info_preset.Length; i++)
		{
			_player_talent_info_preset[i].Deserialize(ref stream);
		}
	}
}

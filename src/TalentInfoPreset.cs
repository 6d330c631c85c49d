/*
 * Holds one talent preset and moves it on and off the wire through fcSerializedObject helpers:
 * name chars, remaining points, then one level array per class in class order. Every array is
 * allocated at a fixed size up front, so Copy overwrites in place. Both ends must use the same
 * CLASS_COUNT and HTST_Count.
 */
using System;

/// <summary>
/// One talent preset: 21-char name, remaining points, then per hero class (Defender..RangeHybrider,
/// index class-1) the level of each of the 12 talent stats.
/// </summary>
public class TalentInfoPreset : fcSerializedObject
{
	/// <summary>
	/// Count minus one, matching the heroClass - 1 indexing in PlayerTalentInfo.
	/// </summary>
	public const int CLASS_COUNT = (int)fcE_HERO_CLASS.Count - 1;

	public class ClassTalentInfo
	{
		public byte[] _talent_stat_level = new byte[(int)HERO_TALENT_STAT_TYPE.HTST_Count];
	}

	public char[] _preset_name = new char[21];
	public int _remained_point = 0;
	public ClassTalentInfo[] _class_talent_info = new ClassTalentInfo[CLASS_COUNT];

	public TalentInfoPreset()
	{
		for (int i = 0; i < _class_talent_info.Length; i++)
		{
			_class_talent_info[i] = new ClassTalentInfo();
		}
	}

	public void ClearPresetName()
	{
		// Zeroes every char; the array keeps its full length, so the same number of chars is still
		// serialized.
		Array.Clear(_preset_name, 0, _preset_name.Length);
	}

	public void Copy(TalentInfoPreset original)
	{
		// Copies into the existing arrays, so original's arrays must be at least as long as these.
		Array.Copy(original._preset_name, _preset_name, _preset_name.Length);
		_remained_point = original._remained_point;
		for (int i = 0; i < _class_talent_info.Length; i++)
		{
			Array.Copy(original._class_talent_info[i]._talent_stat_level, _class_talent_info[i]._talent_stat_level, _class_talent_info[i]._talent_stat_level.Length);
		}
	}

	public override void Serialize(ref fcByteStream stream)
	{
		Serialize(ref stream, _preset_name);
		Serialize(ref stream, _remained_point);
		for (int i = 0; i < _class_talent_info.Length; i++)
		{
			Serialize(ref stream, _class_talent_info[i]._talent_stat_level);
		}
	}

	public override void Deserialize(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref _preset_name);
		Deserialize(ref stream, ref _remained_point);
		for (int i = 0; i < _class_talent_info.Length; i++)
		{
			Deserialize(ref stream, ref _class_talent_info[i]._talent_stat_level);
		}
	}
}

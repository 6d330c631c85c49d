/*
 * Loads three effect list sheets from a temporary Resources folder and checks the tables
 * fcEffectManager fills from them, plus its error text when a sheet is absent or a row is
 * rejected. Load points EngineHost.AssetsPath at the folder, reinitialises fcResourceManager and
 * calls LoadDataEffectList. It then restores the path and reinitialises again, so later tests see
 * the usual assets.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("InProcess")]
public class EffectListTests
{
	/// <summary>
	/// Each sheet is a names row, a types row and one data row. The EffectList row's Name
	/// "AbnormalProvoke" is what places it at that effect type's index; the second fact swaps it
	/// for "Hit" and expects a bad row error.
	/// </summary>
	const string Effects = "Key\t,Name\t,FileName\t,LoadScene\t,Width\t,Height\t,LifeTime\nint\t,string\t,string\t,string\t,float\t,float\t,float\n1\t,AbnormalProvoke\t,FX_Provoke\t,BattleScene\t,2\t,3\t,1.5\n";
	const string Abnormals = "Key\t,AbnormalType\t,Index\t,BuffEffect\t,Icon\t,MarkingPosition\nint\t,string\t,int\t,string\t,string\t,string\n7\t,Buff_Attack\t,2\t,FX_Buff\t,Icon_Atk\t,Head\n";
	const string Cards = "Key\t,FileName\t,CameraPosX\nint\t,string\t,float\n4\t,FX_Card\t,1.5\n";

	[Fact]
	public void EffectListSheetsAreReadIntoTheirTables()
	{
		string err = string.Empty;
		Assert.True(Load(ref err, ("EffectList", Effects), ("AbnormalEffectList", Abnormals), ("HeroCardEffectList", Cards)), err);

		fcEffectManager effects = fcSingleton<fcEffectManager>.Instance;
		fcEffectListInfo provoke = effects.p_lstEffectListInfos[(int)fcE_EFFECT_TYPE.AbnormalProvoke];
		Assert.Equal(("FX_Provoke", fcE_GAME_SCENE_TYPE.BattleScene, 1.5f), (provoke._fileName, provoke._loadScene, provoke._lifeTime));
		fcAbnormalEffectInfo buff = effects.FindAbnormalEffectInfo(fcE_ABNORMAL_TYPE.Buff_Attack, 2);
		Assert.Equal((7, "FX_Buff", fcEffectMarker.eMarkingPosition.Head), (buff._effectKey, buff._buffEffect, buff.pos));
		// Lookups go by abnormal type and Index: the row has Index 2, so 3 finds nothing.
		Assert.Null(effects.FindAbnormalEffectInfo(fcE_ABNORMAL_TYPE.Buff_Attack, 3));
		Assert.Equal(1.5f, effects.FindHeroCardEffectInfo(4)._uiCameraPosition.x);
	}

	[Fact]
	public void MissingSheetOrBadRowFailsWithError()
	{
		string err = string.Empty;
		// HeroCardEffectList is left out, and the error names its file.
		Assert.False(Load(ref err, ("EffectList", Effects), ("AbnormalEffectList", Abnormals)));
		Assert.Equal("HeroCardEffectList.txt : not found", err);

		// err is reset so the second check sees only the second load's message.
		err = string.Empty;
		Assert.False(Load(ref err, ("EffectList", Effects.Replace("AbnormalProvoke", "Hit")), ("AbnormalEffectList", Abnormals), ("HeroCardEffectList", Cards)));
		Assert.Equal("EffectList.txt : bad row", err);
	}

	static bool Load(ref string err, params (string name, string text)[] sheets)
	{
		string saved = EngineHost.AssetsPath;
		string folder = Path.Combine(Path.GetTempPath(), "effect-list-test-" + Guid.NewGuid().ToString("N"));
		// The sheets go under Resources/Global/GameStartText, the folder the effect lists are read
		// from here.
		string resources = Path.Combine(folder, "Resources", "Global", "GameStartText");
		Directory.CreateDirectory(resources);
		foreach ((string name, string text) in sheets)
			File.WriteAllText(Path.Combine(resources, name + ".txt"), text);
		try
		{
			EngineHost.AssetsPath = folder;
			fcResourceManager.Init();
			return fcSingleton<fcEffectManager>.Instance.LoadDataEffectList(ref err);
		}
		finally
		{
			EngineHost.AssetsPath = saved;
			fcResourceManager.Init();
			Directory.Delete(folder, true);
		}
	}
}

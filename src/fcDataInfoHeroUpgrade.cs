/*
 * Holds the card and gold cost for upgrading a hero of a given rarity and grade. Load parses the
 * rarity and grade names into enums, and DoSubAfterLoad registers the row with the manager.
 * CheckData rejects rows whose gold cost or card count is zero.
 */
using System;

public class fcDataInfoHeroUpgrade : fcDataInfoBase
{
	public HERO_RARITY_TYPE 		_heroRarity;					// 영웅 레어도
	public HERO_GRADE_TYPE			_heroGrade;						// 영웅 등급
	public int						_heroCardNum;					// 필요한 영웅 카드 수량
	public int						_costGold;						// 필요한 골드 수량

	public fcDataInfoHeroUpgrade()
	{
	}

	public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
	{
		fcE_DATA_LOAD_RESULT t_rt = base.Load(dataSheet);
		if (t_rt != fcE_DATA_LOAD_RESULT.OK)
		{
			return t_rt;
		}

		string t_String = string.Empty;
		if (!dataSheet.GetData("HeroRarity", ref t_String, false))
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		// An empty cell skips parsing and leaves _heroRarity at its current value. A name that
		// matches no enum member, compared ignoring case, makes Enum.Parse throw
		// ArgumentException, which becomes FAIL.
		if (0 < t_String.Length)
		{
			try
			{
				_heroRarity = (HERO_RARITY_TYPE)Enum.Parse(typeof(HERO_RARITY_TYPE), t_String, true);
			}
			catch (ArgumentException)
			{
				return fcE_DATA_LOAD_RESULT.FAIL;
			}
		}

		// t_String is reused here, and the HeroGrade cell follows the same rules as rarity.
		if (!dataSheet.GetData("HeroGrade", ref t_String, false))
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		if (0 < t_String.Length)
		{
			try
			{
				_heroGrade = (HERO_GRADE_TYPE)Enum.Parse(typeof(HERO_GRADE_TYPE), t_String, true);
			}
			catch (ArgumentException)
			{
				return fcE_DATA_LOAD_RESULT.FAIL;
			}
		}


		if (!dataSheet.GetData("HeroCardNum", ref _heroCardNum, false))
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		if (!dataSheet.GetData("CostGold", ref _costGold, false))
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		return fcE_DATA_LOAD_RESULT.OK;
	}

	public override bool DoSubAfterLoad()
	{
		fcSingleton<fcDataManager>.Instance.SetHeroUpgradeData(this);

		return true;
	}

	public override bool CheckData()
	{
		if (0 == _costGold)
		{
			return this.PrintError("Hero Upgrade Cost 0 !!! ", true);
		}

		if (0 == _heroCardNum)
		{
			return this.PrintError("Hero Upgrade CardNum 0 !!! ", true);
		}

		return true;
	}
}

// Stand-in for the game's player database: the player's shop, cash-shop, jewel-shop and workshop records (times in Unix seconds).
using System.Collections.Generic;

public partial class PlayerState
{
	public partial class PlayerData
	{
		public List<ShopFreeData> ShopFree = new List<ShopFreeData>();
		public List<ShopTermData> ShopTerms = new List<ShopTermData>();
		public ulong FixedHeroSeq; public long FixedHeroResetAt;
		public List<FixedHeroData> FixedHeroes = new List<FixedHeroData>();
		public ulong JewelShopSeq; public long JewelShopResetAt;
		public List<JewelProductData> JewelProducts = new List<JewelProductData>();
		public List<CompanyJobData> CompanyJobs = new List<CompanyJobData>();
		public List<CashGrowthData> CashGrowth = new List<CashGrowthData>();
		public List<CashPensionData> CashAccountPensions = new List<CashPensionData>();
		public List<CashPensionData> CashTermPensions = new List<CashPensionData>();
		public List<ShopTermData> CashTerms = new List<ShopTermData>();
		public List<CashPendingData> CashPending = new List<CashPendingData>();
		public int CashPayloadSeq;
		public bool FirstCashBuy;
	}
	public class ShopFreeData { public int ProductKey; public byte RemainCount; public long CoolUntil; public long ResetAt; }
	public class ShopTermData { public int ProductKey; public ushort BuyCount; public long ResetAt; }
	public class FixedHeroData { public int ProductKey; public ushort HeroKey; public ushort RemainCount; }
	public class JewelProductData { public int ProductKey; public int JewelKey; public bool SoldOut; }
	public class CashGrowthData { public int ProductKey; public List<bool> Rewarded = new List<bool>(); }
	public class CashPensionData { public int ProductKey; public ushort RewardCount; public long NextRewardAt; public long EndAt; }
	public class CashPendingData { public int Payload; public int ProductKey; }
	public class CompanyJobData { public int ProductKey; public int Count; public long EndAt; }
}

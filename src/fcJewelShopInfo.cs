/*
 * Holds jewel shop refresh settings and a rarity-to-cost table. GetratiryCost returns 0 for a
 * rarity with no entry.
 */
using System.Collections.Generic;

public class fcJewelShopInfo
{
    public int refreshJewelCarat;
    public int autoRefreshTime;

    public Dictionary<int, int> _dicCost = new Dictionary<int, int> ();

    public int GetratiryCost ( int rarity )
    {
        int resultValue = 0;
        _dicCost.TryGetValue ( rarity, out resultValue );

        return resultValue;
    }
}

/*
 * Pairs a hash key with a counter that AddCount and RemoveCount step by one, with no bounds.
 */
using UnityEngine;

public class fcBattleAttackInfoChain
{
	public int		_hashKey;
	public int		_chainCount;
	
	public fcBattleAttackInfoChain( int hashKey, int count )
	{
		_hashKey = hashKey;
		_chainCount = count;
	}
	
	public void	AddCount()
	{
		_chainCount ++;
	}

	public void RemoveCount()
	{
		_chainCount --;
	}
}

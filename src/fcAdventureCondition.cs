/*
 * Plain data record pairing a hero rarity and grade with a difficulty that starts at 1.
 */
using Object = UnityEngine.Object;

public class fcAdventureCondition
{
    public HERO_RARITY_TYPE _rarity;
    public int _grade;
    public int _dfficulty = 1;
}

/*
 * Enemy guild battle deck made of a rank and exactly ten heroes. The constructor fills every slot
 * so that Copy and Clone can copy into existing HeroInfo objects.
 */
using System;


public class fcGuildBattleEnemyDeck : fcSerializedObject
{
    public uint _enemy_rank;

    public HeroInfo[] _enemy_Info = new HeroInfo[10];

    public fcGuildBattleEnemyDeck()
    {
        for (int i = 0; i < 10; i++) _enemy_Info[i] = new HeroInfo();
    }

    public void Serialize(ref fcByteStream stream)
    {
        Serialize(ref stream, _enemy_rank);
        for (int i = 0; i < 10; i++) _enemy_Info[i].Serialize(ref stream);
    }

    public void Deserialize(ref fcByteStream stream)
    {
        Deserialize(ref stream, ref _enemy_rank);
        for (int i=0; i< 10; i++)
        {
            // A fresh HeroInfo for each slot means a hero object held elsewhere from the old deck
            // is not overwritten by this read.
            _enemy_Info[i] = new HeroInfo();
            _enemy_Info[i].Deserialize(ref stream);
        }

    }

    public void Copy(fcGuildBattleEnemyDeck original)
    {
        _enemy_rank = original._enemy_rank;

        // The original must have ten non-null entries, and each hero is copied into this deck's
        // own objects rather than shared.
        for (int i = 0; i < 10; i++) _enemy_Info[i].Copy(original._enemy_Info[i]);
    }

    #region ICloneable Members

    public object Clone()
    {
        fcGuildBattleEnemyDeck _new = new fcGuildBattleEnemyDeck();

        _new._enemy_rank = _enemy_rank;

        for (int i = 0; i < 10; i++) _new._enemy_Info[i].Copy(_enemy_Info[i]);

        return (_new);
    }
    #endregion
}

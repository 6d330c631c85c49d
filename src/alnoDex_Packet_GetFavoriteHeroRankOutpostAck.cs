/*
 * Loads the outpost favorite-hero ranking as 7 groups of 10. SetData allocates and fills the
 * jagged arrays on each call. Update clears player info's outpost map, rebuilds one list per group
 * index 0 to 6 from keys above 0, then opens the hero preference popup in outpost mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class alnoDex_Packet_GetFavoriteHeroRankOutpostAck : fcGameMessage
{
    public int[][] hero_key = new int[7][];
    public long[][] use_cnt = new long[7][];

    public fcPacket_GetFavoriteHeroRanOutpostAck _ack = new fcPacket_GetFavoriteHeroRanOutpostAck();

    public alnoDex_Packet_GetFavoriteHeroRankOutpostAck() { }

    public override void SetData(byte[] pData)
    {
        _ack.ByteToPacket(pData);
        
        for (int i = 0; i < 7; i++)
        {
            // Allocated here rather than in the constructor, so Update must run after SetData or
            // these inner arrays are null.
            hero_key[i] = new int[10];
            use_cnt[i] = new long[10];

            for (int j = 0; j < 10; j++)
            {
                hero_key[i][j] = _ack.hero_key[i][j];
                use_cnt[i][j] = _ack.use_cnt[i][j];
            }
        }
    }

    public override bool Update()
    {
        // The whole map is emptied first, so the check below creates a new list for each index.
        fcSingleton<fcPlayerInfo>.Instance.lstFavoriteHeroRankOutpost.Clear();

        for (int i = 0; i < hero_key.Length; i++)
        {
            if (!(fcSingleton<fcPlayerInfo>.Instance.lstFavoriteHeroRankOutpost.ContainsKey(i)))
            {
                fcSingleton<fcPlayerInfo>.Instance.lstFavoriteHeroRankOutpost[i] = new List<FavoriteHeroRankInfo>();
            }

            fcSingleton<fcPlayerInfo>.Instance.lstFavoriteHeroRankOutpost[i].Clear();

            for (int j = 0; j < hero_key[i].Length; j++)
            {
                if (hero_key[i][j] > 0)
                {
                    fcSingleton<fcPlayerInfo>.Instance.lstFavoriteHeroRankOutpost[i].Add(new FavoriteHeroRankInfo(hero_key[i][j], use_cnt[i][j]));
                }
            }
        }

        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_HeroPrefrence, fcUI_HeroPreferencePopup.HeroPreferenceType.Outpost, fcE_Canvas_SortOrder.Popup);

        return false;
    }
}

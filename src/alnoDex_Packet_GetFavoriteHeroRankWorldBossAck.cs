/*
 * Loads the favorite-hero ranking for one world boss. SetData copies the boss key, ten hero keys
 * and use counts, and a completion flag. Update replaces that boss's list in player info with the
 * entries whose key is above 0. It opens the preference popup in world-boss mode only when the
 * flag is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class alnoDex_Packet_GetFavoriteHeroRankWorldBossAck : fcGameMessage
{
    public int boss_key                                 = default(int);
    /// <summary>
    /// When false, Update stores this boss's ranking without opening any UI.
    /// </summary>
    public bool send_complete                           = default(bool);
    public int[] hero_key                               = new int[10];
    public long[] use_cnt                               = new long[10];

    private List<FavoriteHeroRankInfo> lstheroRankInfo  = new List<FavoriteHeroRankInfo>();

    public fcPacket_GetFavoriteHeroRankWorldBossAck _ack = new fcPacket_GetFavoriteHeroRankWorldBossAck();

    public alnoDex_Packet_GetFavoriteHeroRankWorldBossAck() { }

    public override void SetData(byte[] pData)
    {
        _ack.ByteToPacket(pData);

        boss_key = _ack.boss_key;

        for (int i = 0; i < 10; i++)
        {
            hero_key[i] = _ack.hero_key[i];
            use_cnt[i] = _ack.use_cnt[i];
        }

        send_complete = _ack.send_complete;
    }

    public override bool Update()
    {
        // Each boss key has its own list, created on first use and cleared on every reply, so a
        // repeat reply for the same boss replaces rather than appends.
        if (!(fcSingleton<fcPlayerInfo>.Instance.lstFavoriteHeroRankWorldBoss.ContainsKey(boss_key)))
        {
            fcSingleton<fcPlayerInfo>.Instance.lstFavoriteHeroRankWorldBoss[boss_key] = new List<FavoriteHeroRankInfo>();
        }

        fcSingleton<fcPlayerInfo>.Instance.lstFavoriteHeroRankWorldBoss[boss_key].Clear();

        for (int i = 0; i < 10; i++)
        {
            if (hero_key[i] > 0)
            {
                fcSingleton<fcPlayerInfo>.Instance.lstFavoriteHeroRankWorldBoss[boss_key].Add(new FavoriteHeroRankInfo(hero_key[i], use_cnt[i]));
            }
        }

        if (send_complete)
        {
            fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_HeroPrefrence, fcUI_HeroPreferencePopup.HeroPreferenceType.WorldBoss, fcE_Canvas_SortOrder.Popup);
        }

        return false;
    }
}

/*
 * Loads the adventure favorite-hero ranking, one list of up to ten per region. The constructor
 * allocates 8-by-10 arrays and SetData copies hero keys and use counts into them. Update rebuilds
 * player info's per-region lists, keyed 0 to 7, then opens the adventure preference view.
 */
using UnityEngine;
using System.Collections.Generic;

public class alnoDex_Packet_GetFavoriteHeroRankAdeventureAck : fcGameMessage
{          
    private const int MAX_REGION_SIZE   = 8;    //어드벤쳐에는 대륙이 8개이므로, 이렇게 하드코딩해놈   

    public int[][] hero_key             = new int[MAX_REGION_SIZE][];
    public long[][] use_cnt             = new long[MAX_REGION_SIZE][];    

    public fcPacket_GetFavoriteHeroRankAdeventureAck _ack = new fcPacket_GetFavoriteHeroRankAdeventureAck();

    public alnoDex_Packet_GetFavoriteHeroRankAdeventureAck()
    {
        for (int i = 0; i < MAX_REGION_SIZE; i++)
        {
            hero_key[i] = new int[10];
            use_cnt[i] = new long[10];
        }
    }

    public override void SetData(byte[] pData)
    {
        _ack.ByteToPacket(pData);
        
        for (int i = 0; i < MAX_REGION_SIZE; i++)
        {            
            for (int j = 0; j < 10; j++)
            {
                hero_key[i][j] = _ack.hero_key[i][j];
                use_cnt[i][j] = _ack.use_cnt[i][j];
            }
        }
    }

    public override bool Update()
    {
        for (int i = 0; i < MAX_REGION_SIZE; i++)
        {
            // Creates the region's list on first use, then clears it so earlier results do not mix
            // with the new ranking.
            if (!(fcSingleton<fcPlayerInfo>.Instance.lstFavoriteHeroRankAdventure.ContainsKey(i)))
            {
                fcSingleton<fcPlayerInfo>.Instance.lstFavoriteHeroRankAdventure[i] = new List<FavoriteHeroRankInfo>();
            }

            fcSingleton<fcPlayerInfo>.Instance.lstFavoriteHeroRankAdventure[i].Clear();

            for (int j = 0; j < 10; j++)
            {
                // Keys of 0 or below mark empty ranks and are skipped, so a region with 3 ranked
                // heroes gets a 3-entry list in array order.
                if (hero_key[i][j] > 0)
                {
                    fcSingleton<fcPlayerInfo>.Instance.lstFavoriteHeroRankAdventure[i].Add(new FavoriteHeroRankInfo(hero_key[i][j], use_cnt[i][j]));
                }
            }
        }

        fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Adventure, (int)fcUI_Battle_Adventure.fcE_Sub_Type.OpenAdventurePreference);

        return false;
    }
}

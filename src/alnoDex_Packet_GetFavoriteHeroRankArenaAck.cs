/*
 * Loads the arena favorite-hero ranking. SetData copies ten hero keys and use counts. Update
 * replaces player info's single arena list with the entries whose key is above 0, in array order,
 * then opens the common hero preference popup in arena mode.
 */
using UnityEngine;

public class alnoDex_Packet_GetFavoriteHeroRankArenaAck : fcGameMessage
{
    public int[] hero_key = new int[10];
    public long[] use_cnt = new long[10];

    public fcPacket_GetFavoriteHeroRankArenaAck _ack = new fcPacket_GetFavoriteHeroRankArenaAck();

    public alnoDex_Packet_GetFavoriteHeroRankArenaAck() { }

    public override void SetData(byte[] pData)
    {
        _ack.ByteToPacket(pData);

        for (int i = 0; i < 10; i++)
        {
            hero_key[i] = _ack.hero_key[i];
            use_cnt[i] = _ack.use_cnt[i];
        }
    }

    public override bool Update()
    {
        fcSingleton<fcPlayerInfo>.Instance.lstFavoriteHeroRankArena.Clear(); //< 아레나는 1개만 설정하게 되어있삼

        for (int i = 0; i < 10; i++)
        {
            // Empty ranks arrive as key 0 and are dropped here.
            if (hero_key[i] > 0)
            {
                fcSingleton<fcPlayerInfo>.Instance.lstFavoriteHeroRankArena.Add(new FavoriteHeroRankInfo(hero_key[i], use_cnt[i]));
            }
        }

        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_HeroPrefrence, fcUI_HeroPreferencePopup.HeroPreferenceType.Arena, fcE_Canvas_SortOrder.Popup);

        return false;
    }
}

/*
 * Holds how one hero rarity is drawn: two card frame image names and a tint color, exposed through
 * read-only properties. Load matches the rarity by name and parses a comma-separated RGBA string,
 * DoAfterLoad registers the row with fcDataManager, and CheckData rejects rows without a valid
 * rarity or a frame image.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class fcDataInfoHeroRarityRender : fcDataInfoBase
{
    private HERO_RARITY_TYPE _heroRarity = HERO_RARITY_TYPE.Count;

    private string _resourceCardFrameImg = string.Empty; // 카드 프레임 리소스 이름
    private string _resourceCardFrameFrontImg = string.Empty; // 카드 프레임 리소스 이름
    
    private Color _rarityColor = Color.white;

    public HERO_RARITY_TYPE heroRarity { get { return _heroRarity; } }
    public string resourceCardFrameImg { get { return _resourceCardFrameImg; } }
    public string resourceCardFrameFrontImg { get { return _resourceCardFrameFrontImg; } }
    public Color rarityColor { get { return _rarityColor; } }

    // 로딩 함수
    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT data_load_result = base.Load(dataSheet);
        if (data_load_result != fcE_DATA_LOAD_RESULT.OK)
            return data_load_result;
        string data = string.Empty;


        if (dataSheet.GetData<string>("HeroRarity", ref data, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        // Compares the text with the name of each rarity below Count; with no match _heroRarity
        // stays Count, which CheckData rejects.
        for (int i = 0; i < (int)HERO_RARITY_TYPE.Count; ++i)
        {
            HERO_RARITY_TYPE enumRarity = (HERO_RARITY_TYPE)i;
            if (enumRarity.ToString() == data)
            {
                _heroRarity = enumRarity;
                break;
            }
        }

        if (dataSheet.GetData<string>("ResCardFrameImg", ref _resourceCardFrameImg, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;


        if (dataSheet.GetData<string>("ResCardFrameFrontImg", ref _resourceCardFrameFrontImg, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;


        // Reuses data for the color string, now that the rarity has been set.
        if (dataSheet.GetData<string>("HeroRarityRGBA", ref data, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        List<float> listrgba = new List<float>();
        data.GetSplitList(',', ref listrgba);
        // The color changes only when there are exactly four values, each divided by 255 into r,
        // g, b and a; "255,128,0,255" gives about (1, 0.502, 0, 1). Any other count leaves the
        // color white.
        if (listrgba.Count == 4)
        {
            for (int i = 0; i < 4; ++i )
                _rarityColor[i] = listrgba[i] / 255.0f;
        }

        return fcE_DATA_LOAD_RESULT.OK;
    }

    public override bool DoAfterLoad()
    {
        fcSingleton<fcDataManager>.Instance.SetHeroRarityRenderData(this);
        return true;
    }

    // 에러 체크 함수
    public override bool CheckData()
    {
        if (base.CheckData() == false)
            return false;

        if (_heroRarity == HERO_RARITY_TYPE.Count)
            return PrintError("_heroRarity is invalid !!! ", true);

        // An empty front frame image name is not checked here, only the main frame image.
        if (_resourceCardFrameImg.Length == 0)
            return PrintError("_resourceCardFrameImg is null !!! ", true);

        return true;
    }
}

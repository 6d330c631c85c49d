/*
 * Loads a player buff row and builds its tooltip text. Load fills in the type, region keys, stat
 * type and icon, plus two pairs of multiply and plus values, one plain and one for the
 * advertisement version. It rejects rows whose plain values are both zero. IsAllRegion and
 * IsRegion split the types into Normal_ and Region_ groups. _GetDescription fills a game text
 * template with the values and a region name. The two public GetDescription overloads then add a
 * duration, given either as a fixed number of seconds or as the time left until an end time.
 */
using DG.Tweening;
using System;

public class fcDataInfoPlayerBuff : fcDataInfoBase
{
    /// <summary>
    /// Count belongs to neither the Normal_ nor the Region_ group, and it leaves _GetDescription
    /// with an empty template.
    /// </summary>
    public PLAYER_BUFF_TYPE _buff_type = PLAYER_BUFF_TYPE.Count;
    public int _continent_group_key;
    public int _region_key;
    /// <summary>
    /// Read only by descriptions for the AddHeroStat types, where it picks the stat text and
    /// decides the attack speed scaling.
    /// </summary>
    public HERO_STAT_TYPE _buff_hero_stat_type = HERO_STAT_TYPE.Count;
    public string _buff_icon_res = string.Empty;
    public float _buff_value_multi;
    public float _buff_value_plus;

    /// <summary>
    /// Advertisement counterparts of the two values above; _GetDescription uses them instead when
    /// is_advertisement is true. They are loaded but not checked for zero.
    /// </summary>
    public float _ad_buff_value_multi;
    public float _ad_buff_value_plus;
    public fcDataInfoPlayerBuff()
    { }

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT result = base.Load(dataSheet);
        if (result != fcE_DATA_LOAD_RESULT.OK)
        {
            return result;
        }

        // BuffType 은 부스터 종류를 구분하는 것으로 
        // 지역 골드 상승, 지역 경험치 상승, 지역 경험치 감소, 지역 스탯 상승 등등
        string type_text = string.Empty;
        if( !dataSheet.GetData("BuffType", ref type_text))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }
        // Unlike the reads around it, an unknown BuffType text makes Enum.Parse throw instead of
        // returning FAIL.
        _buff_type = (PLAYER_BUFF_TYPE)Enum.Parse(typeof(PLAYER_BUFF_TYPE), type_text);

        // 지역 일치 확인  
        // 스테이지 이미지 ( 지역 )의 테이블 KEY에 들어간 값과 
        // Region Key(해당지역의 Unique한 KEY) 로 비교할 수 있게 
        // 스테이지 지역 (StageRegion)의 fcDataInfoStageRegion 구조체의 _unique_key 로 있는 데이타
        // _region_key에 이 값을 넣는다. 
        if (!dataSheet.GetData("ContinentGroupKey", ref _continent_group_key))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        if (!dataSheet.GetData("RegionKey", ref _region_key))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        // 영웅 스탯 종류 Struct 와 Table StatType 문자열 대응 확인
        string hero_stat_type = string.Empty;
        if (!dataSheet.GetData("BuffHeroStatType", ref hero_stat_type))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }
        _buff_hero_stat_type = fcDataType.GetHeroStatType(hero_stat_type);
        

        // 외양 이미지 로드 
        if(!dataSheet.GetData("BuffIconRes", ref _buff_icon_res ))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        if (!dataSheet.GetData("BuffValue_Multi", ref _buff_value_multi))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        if (!dataSheet.GetData("BuffValue_Plus",ref _buff_value_plus))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        //  광고 부스터는 AD_문자열 붙여준다
        if (!dataSheet.GetData("Ad_BuffValue_Multi", ref _ad_buff_value_multi))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        if (!dataSheet.GetData("Ad_BuffValue_Plus",ref _ad_buff_value_plus))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }


        // A row must change something: multi 0 with plus 0 is rejected, while multi 0.1 with plus
        // 0, or multi 0 with plus 5, passes.
        if( _buff_value_multi == 0 && _buff_value_plus == 0 )
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        return result; 
    }


    /// <summary>
    /// 지역 구분하지 않는 부스터
    /// </summary>
    /// <returns></returns>
    public bool IsAllRegion()
    {
        // True only for the four Normal_ types; for these, _GetDescription ignores the region keys
        // and shows the all-region text.
        switch( _buff_type)
        {
            case PLAYER_BUFF_TYPE.Normal_AddGold:         // 지역 골드 상승    
            case PLAYER_BUFF_TYPE.Normal_AddHeroExp:      // 지역 경험치 상승
            case PLAYER_BUFF_TYPE.Normal_AddHeroStat:     // 지역 스탯 상승 
            case PLAYER_BUFF_TYPE.Normal_AddHeroCardExp:  // 지역 장비 획득량  
                return true;

            default:
                return false;
        }
    }

    /// <summary>
    /// The Region_ counterpart of IsAllRegion; any other type, Count included, falls in neither
    /// group.
    /// </summary>
    public bool IsRegion()
    {
        switch (_buff_type)
        {
            case PLAYER_BUFF_TYPE.Region_AddGold:         // 지역 골드 상승    
            case PLAYER_BUFF_TYPE.Region_AddHeroExp:      // 지역 경험치 상승
            case PLAYER_BUFF_TYPE.Region_AddHeroStat:     // 지역 스탯 상승 
            case PLAYER_BUFF_TYPE.Region_AddHeroCardExp:  // 지역 장비 획득량  
                return true;

            default:
                return false;
        }
    }

    /// <summary>
    /// 설명문 자동합성
    /// 
    /// </summary>
    /// <returns></returns>
    public string GetDescription(bool is_advertisement, int buff_time_second)
    {
        // Example: buff_time_second 3600 appends, in parentheses, whatever GetTimeSpanText gives
        // for one hour.
        string desc = _GetDescription(is_advertisement);


        desc += " (" + fcUIUtil.GetTimeSpanText(TimeSpan.FromSeconds(buff_time_second)) + ")";

        return desc;
    }

    public string GetDescription(bool is_advertisement,  DateTime end_time)
    {
        string desc = _GetDescription(is_advertisement);        

        // Remaining time is measured from the local clock at call time, so the text is only
        // correct when it is built. DateTime subtraction ignores Kind, so end_time must be on the
        // same local clock.
        TimeSpan buff_time = end_time - DateTime.Now;

        desc += " (" + fcUIUtil.GetTimeSpanText(buff_time) + ")";

        return desc;
    }

    /// <summary>
    /// Picks one of two templates. The Multi template is used for gold, exp and card exp, whose
    /// value is shown as a percent. The Plus template is used for stats, shown as a flat amount.
    /// Replace on a token the template lacks changes nothing, so both values are always
    /// substituted.
    /// </summary>
    private string _GetDescription(bool is_advertisement)
    {
        // 부스터 효과중 공격속도 수치를 보정
        float attack_speed_adjust = 1f;

        string desc = string.Empty;
        switch (_buff_type)
        {
            case PLAYER_BUFF_TYPE.Normal_AddGold:         // 지역 골드 상승    
            case PLAYER_BUFF_TYPE.Region_AddGold:
                desc = fcSingleton<fcGameText>.Instance.GetText("PlayerBuff_Description_Multi");
                desc = desc.Replace("{Type}", fcSingleton<fcGameText>.Instance.GetText("SYSTEM_Gold"));

                break;
            case PLAYER_BUFF_TYPE.Normal_AddHeroExp:      // 지역 경험치 상승
            case PLAYER_BUFF_TYPE.Region_AddHeroExp:
                desc = fcSingleton<fcGameText>.Instance.GetText("PlayerBuff_Description_Multi");
                desc = desc.Replace("{Type}",
                    fcSingleton<fcGameText>.Instance.GetText("UI_ItemToolTip_Title_Exp"));
                              break;
            case PLAYER_BUFF_TYPE.Normal_AddHeroStat:     // 지역 스탯 상승 
            case PLAYER_BUFF_TYPE.Region_AddHeroStat:

                desc = fcSingleton<fcGameText>.Instance.GetText("PlayerBuff_Description_Plus");
                desc = desc.Replace("{Stat}", 
                            fcSingleton<fcGameText>.Instance.GetText("UI_Stat_" + _buff_hero_stat_type.ToString()));

                if( _buff_hero_stat_type == HERO_STAT_TYPE.AttackSpeed )
                {
                    // Attack speed plus values are scaled by 1000 for display, so a plus of 0.05
                    // shows as 50; other stats show unscaled.
                    attack_speed_adjust = 1000;
                }

                break;
            case PLAYER_BUFF_TYPE.Normal_AddHeroCardExp:  // 지역 장비 획득량  
            case PLAYER_BUFF_TYPE.Region_AddHeroCardExp:
                desc = fcSingleton<fcGameText>.Instance.GetText("PlayerBuff_Description_Multi");
                desc = desc.Replace("{Type}",
                            fcSingleton<fcGameText>.Instance.GetText("UI_ItemToolTip_Title_CardExp"));
                break;
        }


        // 광고 버프면 
        if( is_advertisement )
        {
            // Multi is a fraction shown as a percent: 0.25 becomes 25 before FloatToString formats
            // it.
            desc = desc.Replace("{Multi}", fcUIUtil.FloatToString(_ad_buff_value_multi * 100f));
            desc = desc.Replace("{Plus}", fcUIUtil.FloatToString(_ad_buff_value_plus * attack_speed_adjust));
        }
        else
        {
            desc = desc.Replace("{Multi}", fcUIUtil.FloatToString(_buff_value_multi * 100f));
            desc = desc.Replace("{Plus}", fcUIUtil.FloatToString(_buff_value_plus * attack_speed_adjust));
        }
       

        // 지역별 효과 보정
        // 전 지역이면 해당 텍스트
        if (IsAllRegion())
        {
            desc = desc.Replace("{Region}",
                fcSingleton<fcGameText>.Instance.GetText("RegionAll"));
        }
        else
        {
            fcDataInfoStageRegion stage_region= fcSingleton<fcDataManager>.Instance.GetStageRegionData(
                _continent_group_key
                ,_region_key);

            desc = desc.Replace("{Region}",
                stage_region._name);
        }


        return desc;
    }

}

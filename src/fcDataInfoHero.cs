/*
 * Holds one hero row: sheet data, translated texts and derived reward-place info, and computes the
 * hero's stats from it. Load reads the hero columns after the base character columns, and
 * Load_Trans fills the name, description and card speech text. DoAfterLoad and DoSubAfterLoad
 * register the hero with fcDataManager and build its reward-place count. GetStatValue and
 * GetAttackSpeedText combine the grade stat row, the level-up stat row and the attack-speed step
 * table, all looked up through the fcDataManager singleton.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class fcDataInfoHero : fcDataInfoCharacterBase
{
    // Static data
    public string _description_key = string.Empty;			// 설명 트랜스 키
    public string _description = string.Empty;				// 설명
    public fcDataInfoStat _stat;							// 기본 스탯
    public int _cardEffectKey = 0;                          // 카드 효과 참조테이블

    public bool _isShowGuideBook = false;
    public bool _isShopSale = false;
    public bool _isRegionReward = false;
    public bool _isAllReward = false;
    public bool _isShortcut_Stage = false;
    public bool _isShortcut_Shop = false;
    public bool _isShortcut_Company = false;
    public int _heroStoryGroupKey = 0;
    public bool _isAbleTransform = false;
    public bool _isAbleChangeMode = false;

    public int _continent = 0;              //소속 대륙
    public int _regionGroupKey = 0;         //영웅이 나오는 지방 key
    /// <summary>
    /// Total number of entries across all lists in _dicRewardPlaceInfo, recomputed in
    /// DoSubAfterLoad.
    /// </summary>
    private int _rewardPlaceInfoCount = 0;

    // runtime data
    public string _cardPluckAnimation = string.Empty;		// 카드를 뽑았을때 애니메이션 이름
    public string _cardPluckMentText_key = string.Empty;    // 카드를 뽑았을때 나오는 대사 텍스트 키
    public string _cardPluckMentText = string.Empty;        // 카드를 뽑았을때 나오는 대사 텍스트
    public string _cardPluckVoice = string.Empty;           // 카드를 뽑았을때 나오는 보이스

    public float _heroDefense_SpawnTime;                    // 수비 던전에서 해당 동료가 최초 출전 대기시간

    /// <summary>
    /// Reward places grouped by group type; in this class it is only read, through
    /// dicRewardPlaceInfo, and its size feeds _rewardPlaceInfoCount.
    /// </summary>
    private Dictionary<fcUI_Define.UI_RewardPlace.RewardPlaceGroupType, List<fcUI_RewardPlaceInfo>> _dicRewardPlaceInfo = new Dictionary<fcUI_Define.UI_RewardPlace.RewardPlaceGroupType, List<fcUI_RewardPlaceInfo>>();


    public Dictionary<fcUI_Define.UI_RewardPlace.RewardPlaceGroupType, List<fcUI_RewardPlaceInfo>> dicRewardPlaceInfo
    {
        get { return _dicRewardPlaceInfo; }
    }

    public int rewardPlaceInfoCount
    {
        get { return _rewardPlaceInfoCount; }
    }

    /// <summary>
    /// Default value kept only until Load reads UpgradeBulletTime.
    /// </summary>
    public float _upgradeBulletTime = 0.3f;                // 해당 동료 업그레이드시 불릿 타임

    public string _criticalMentSound = string.Empty;       // 크리티컬 발생시 멘트

    public fcDataInfoHero()
    {

    }

    //로딩 함수

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        // A base failure is returned unchanged, so none of the hero columns are read.
        fcE_DATA_LOAD_RESULT data_load_result = base.Load(dataSheet);
        if (data_load_result != fcE_DATA_LOAD_RESULT.OK)
            return data_load_result;

        if (dataSheet.GetData<int>("CardEffectKey", ref _cardEffectKey, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;


        // 일본어 처리중 코드가 이게 없으면 폰트로드시 컨트롤함수에서 \n이 '/'+'n'으로 출력되서 그것을 처리하기 위함.
        int iCnt = 0;
        // Replace already swaps every literal backslash-n pair in one pass, so the loop normally
        // ends after one iteration and the 100-pass cap only bounds it. It acts on whatever
        // _description holds when Load runs; text set later by Load_Trans is not converted here.
        while (_description.IndexOf("\\n") != -1)
        {
            _description = _description.Replace("\\n", "\n");
            iCnt++;
            if (iCnt >= 100)
                break;
        }

        // From here each column is read in turn, and the first one that cannot be read fails the
        // whole row.
        if (dataSheet.GetData<bool>("AbleTransform", ref _isAbleTransform, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (dataSheet.GetData<bool>("AbleChangeMode", ref _isAbleChangeMode, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<string>("CardAnimation", ref _cardPluckAnimation, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<string>("CardMentVoice", ref _cardPluckVoice, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("ContinentGroupKey", ref _continent, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("RegionGroupKey", ref _regionGroupKey, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<float>("HeroDefense_SpawnTime", ref _heroDefense_SpawnTime, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<bool>("ShopSale", ref _isShopSale, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<bool>("RegionReward", ref _isRegionReward, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<bool>("AllReward", ref _isAllReward, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<bool>("Shortcut_Stage", ref _isShortcut_Stage, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<bool>("Shortcut_Shop", ref _isShortcut_Shop, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<bool>("Shortcut_Company", ref _isShortcut_Company, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("HeroStoryGroupKey", ref _heroStoryGroupKey, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<bool>("GuidebookShow", ref _isShowGuideBook, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<float>("UpgradeBulletTime", ref _upgradeBulletTime, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<string>("CriticalMent", ref _criticalMentSound, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;


        // Counts heroes shown in the guide book; it runs once per successful Load, so loading the
        // same row twice counts it twice.
        if (_isShowGuideBook == true)
            fcSingleton<fcDataManager>.Instance.heroDataCount++;


        return fcE_DATA_LOAD_RESULT.OK;
    }


    // 에러 체크 함수
    public override bool CheckData()
    {
        if (base.CheckData() == false)
            return false;

        // A None attack type is only logged; the check continues and can still pass.
        if (_attackType == HERO_ATTACK_TYPE.None)
            PrintError("DmgType is 'None' !!!", true);

        // A zero stat group key fails the check with PrintError's result, since every stat lookup
        // in this class goes through that key.
        if (_statGroupKey == 0)
            return PrintError("stat is 0 !!! ", true);

        return true;
    }

    //끝
    public override bool DoAfterLoad()
    {
        if (base.DoAfterLoad() == false)
            return false;

        // Only heroes with a positive region group key are registered by stage region.
        if (_regionGroupKey > 0)
            fcSingleton<fcDataManager>.Instance.SetHeroDataByStageRegion(this);

        return true;
    }

    //중간
    public override bool DoSubAfterLoad()
    {
        if (base.DoSubAfterLoad() == false)
            return false;

        // The count below is taken from _dicRewardPlaceInfo after this call, so it has to run
        // first.
        fcUIUtil.SetHeroRewardPlaceList(this);

        // Reset before summing so a repeated call does not add to the old total; for example lists
        // of 2 and 3 entries give 5.
        _rewardPlaceInfoCount = 0;
        foreach (List<fcUI_RewardPlaceInfo> _list in _dicRewardPlaceInfo.Values)
        {
            _rewardPlaceInfoCount += _list.Count;
        }

        // Keeps the largest reward-place count seen across all heroes processed so far.
        fcSingleton<fcDataManager>.Instance.contentRewardPlaceListMax = Mathf.Max(_rewardPlaceInfoCount, fcSingleton<fcDataManager>.Instance.contentRewardPlaceListMax);

        if (_regionGroupKey > 0)
            fcSingleton<fcDataManager>.Instance.AddHeroDataByStageAllRegion(this);


        //컬렉션 씬에서 사용할 동료 키 리스트 
        for (int i = 0; i < fcSingleton<fcDataManager>.Instance._other_data._cutscene_costume_hero_key.Count; i++)
        {
            // Adds this hero to the cutscene costume list once for every matching entry in
            // _cutscene_costume_hero_key, so a key listed twice adds the hero twice.
            if (this._key == fcSingleton<fcDataManager>.Instance._other_data._cutscene_costume_hero_key[i])
            {
                fcSingleton<fcDataManager>.Instance._other_data._cutscene_costume_hero.Add(this);
            }
        }



        return true;
    }

    /// <summary>
    /// Reads the name, description and card speech text as key and text pairs and always returns
    /// true.
    /// </summary>
    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        Load_Trans_String(dataSheet, "Name", ref _name_key, ref _name, load_text);
        Load_Trans_String(dataSheet, "Desc", ref _description_key, ref _description, load_text);                        //설명

        Load_Trans_String(dataSheet, "CardMentTxt", ref _cardPluckMentText_key, ref _cardPluckMentText, load_text);      //카드를 뽑았을때 나오는 대사 텍스트

        return true;
    }


    /// <summary>
    /// Returns the grade's raw base value for one stat, without level or card bonuses; it is 0 when
    /// no stat row exists for _statGroupKey and grade, or when the stat type has no case.
    /// </summary>
    public float GetStatBaseValue(HERO_STAT_TYPE stat_type, int grade)
    {
        fcDataInfoStat pInfo = fcSingleton<fcDataManager>.Instance.GetStatData(_statGroupKey, grade);
        if (pInfo != null)
        {
            switch (stat_type)
            {
                case HERO_STAT_TYPE.Attack:             return pInfo._baseAttack;

                case HERO_STAT_TYPE.MagicAttack:        return pInfo._baseMagicAttack;

                case HERO_STAT_TYPE.Defense:            return pInfo._baseDefense;

                case HERO_STAT_TYPE.ResMagic:           return pInfo._baseResMagic;

                case HERO_STAT_TYPE.MaxHp:              return pInfo._baseHp;

                case HERO_STAT_TYPE.AttackSpeed:        return pInfo._baseAttackSpeed;

                case HERO_STAT_TYPE.MoveSpeed:          return pInfo._baseMoveSpeed;

                case HERO_STAT_TYPE.Critical:           return pInfo._baseCriticalRate;

                case HERO_STAT_TYPE.Dodge:              return pInfo._baseDodgeRate;

                case HERO_STAT_TYPE.Block:              return pInfo._baseBlockRate;

                case HERO_STAT_TYPE.CoolDownSpeed:      return pInfo._baseCoolDownSpeedRate;

                case HERO_STAT_TYPE.ResCC:              return pInfo._baseResCCRate;

                case HERO_STAT_TYPE.ResDebuff:          return pInfo._baseResDebuffRate;

                case HERO_STAT_TYPE.ResPoison:          return pInfo._baseResPoisonRate;

                case HERO_STAT_TYPE.ResFire:            return pInfo._baseResFireRate;

                case HERO_STAT_TYPE.ResIce:             return pInfo._baseResIceRate;

                case HERO_STAT_TYPE.ResLightning:       return pInfo._baseResLightningRate;

                case HERO_STAT_TYPE.Recovery:            return pInfo._baseRecoveryRate;
            }
        }
        return 0f;
    }

    /// <summary>
    /// Needs both the grade stat row (by _statGroupKey) and the level-up row (by class, rarity,
    /// attack type and level), otherwise it returns 0. Most stats are the base value plus the level
    /// addition, and a card bonus from fcUIUtil is added when cardcnt is positive.
    /// </summary>
    public float GetStatValue(HERO_STAT_TYPE stat_type, int grade, int level, int cardcnt = 0)
    {
        /*! 캐릭터 Stat 처리 과정 
        
        - DataInfoHero : 해당 캐릭터의 '기본적인 능력치' Data를 가지고 있는 DataInfo객체이다.
        - DataInfoStat : 동일한 캐릭터의 Grade별 능력치 Data를 가지고 있는 DataInfo 객체이다.
                         DataInfoHero에 무조건 StatGroupKey값이 존재한다.
        - DataInfoLevelUpStat : (Rarit,ClassType,AttackType)을 기반한 캐릭터 'Level' 별 능력치 Data 증가에 대한 DataInfo객체이다.

        - 장착된 카드 개수로 해당 캐릭터의 Stat을 업그레이드한다.
         */

        fcDataInfoStat pInfo = fcSingleton<fcDataManager>.Instance.GetStatData(_statGroupKey, grade);
        fcDataInfoLevelUpStat pLevelInfo = fcSingleton<fcDataManager>.Instance.GetLevelUpStatData(_heroClass, _heroRarity, _attackType, level);
        if (pInfo == null || pLevelInfo == null) return 0f;


        float stat = 0f;

        // Set for the attack stat that does not match the hero's attack type, which blocks the
        // card bonus below; a MagicAttack hero asking for Attack gets no card bonus.
        bool notupdate = false;
        switch (stat_type)
        {
            case HERO_STAT_TYPE.Attack:
                notupdate = (_attackType != HERO_ATTACK_TYPE.Attack);
                // The attack value is scaled by the attack-speed step found for the normal
                // attack's total animation time: base 100, level add 20 and rate 1.1 give 132.
                // Without a normal attack or a matching step it stays 0.
                if (_normalAttack != null)
                {
                    fcDataInfoAttackSpeedStep pAtkInfo = fcSingleton<fcDataManager>.Instance.GetAttackSpeedStep(_normalAttack._anim_time_total);
                    if (pAtkInfo != null)
                        stat = (pInfo._baseAttack + pLevelInfo._addAttack) * pAtkInfo._effectAttackStatRate;
                }
                break;
            case HERO_STAT_TYPE.MagicAttack:
                notupdate = (_attackType != HERO_ATTACK_TYPE.MagicAttack);
                if (_normalAttack != null)
                {
                    fcDataInfoAttackSpeedStep pAtkInfo = fcSingleton<fcDataManager>.Instance.GetAttackSpeedStep(_normalAttack._anim_time_total);
                    if (pAtkInfo != null)
                        stat = (pInfo._baseMagicAttack + pLevelInfo._addMagicAttack) * pAtkInfo._effectAttackStatRate;
                }
                break;
            case HERO_STAT_TYPE.Defense:
                stat = pInfo._baseDefense + pLevelInfo._addDefense;
                break;
            case HERO_STAT_TYPE.ResMagic:
                stat = pInfo._baseResMagic + pLevelInfo._addResMagic;
                break;
            case HERO_STAT_TYPE.MaxHp:
                stat = pInfo._baseHp + pLevelInfo._addHp;
                break;
            case HERO_STAT_TYPE.AttackSpeed:
                // Attack speed is the only stat from which the level addition is subtracted.
                stat = pInfo._baseAttackSpeed - pLevelInfo._addAttackSpeed;
                break;
            case HERO_STAT_TYPE.MoveSpeed:
                stat = pInfo._baseMoveSpeed + pLevelInfo._addMoveSpeed;
                break;
            case HERO_STAT_TYPE.Critical:
                stat = pInfo._baseCriticalRate + pLevelInfo._addCriticalRate;
                break;
            case HERO_STAT_TYPE.Dodge:
                stat = pInfo._baseDodgeRate + pLevelInfo._addDodgeRate;
                break;
            case HERO_STAT_TYPE.Block:
                stat = pInfo._baseBlockRate + pLevelInfo._addBlockRate;
                break;
            // From here on the stats use the grade base value alone, with no level addition.
            case HERO_STAT_TYPE.CoolDownSpeed:
                stat = pInfo._baseCoolDownSpeedRate;
                break;
            case HERO_STAT_TYPE.ResCC:
                stat = pInfo._baseResCCRate;
                break;
            case HERO_STAT_TYPE.ResDebuff:
                stat = pInfo._baseResDebuffRate;
                break;
            case HERO_STAT_TYPE.ResPoison:
                stat = pInfo._baseResPoisonRate;
                break;
            case HERO_STAT_TYPE.ResFire:
                stat = pInfo._baseResFireRate;
                break;
            case HERO_STAT_TYPE.ResIce:
                stat = pInfo._baseResIceRate;
                break;
            case HERO_STAT_TYPE.ResLightning:
                stat = pInfo._baseResLightningRate;
                break;
            case HERO_STAT_TYPE.Recovery:
                stat = pInfo._baseRecoveryRate;
                break;
        } // switch (stat_type)

        // The card bonus is added after the attack-speed scaling, so it is not multiplied by the
        // step rate.
        if (cardcnt > 0 && !notupdate)
        {
            stat += fcUIUtil.GetHeroAddStatbyCardNumMulti(stat_type, this, grade, cardcnt);
        }

        return stat;
    }

    /// <summary>
    /// Returns the display text of the attack-speed step, or an empty string when the normal
    /// attack, a stat row or the step is missing.
    /// </summary>
    public string GetAttackSpeedText(int grade, int level, float addValue = 0f)
    {
        if (_normalAttack == null)
            return string.Empty;

        fcDataInfoStat pInfo = fcSingleton<fcDataManager>.Instance.GetStatData(_statGroupKey, grade);
        fcDataInfoLevelUpStat pLevelInfo = fcSingleton<fcDataManager>.Instance.GetLevelUpStatData(_heroClass, _heroRarity, _attackType, level);
        if (pInfo == null || pLevelInfo == null) return string.Empty;

        // Effective speed factor, floored at _minAttackSpeed: base 1.0 minus level add 0.2 minus
        // addValue 0.1 gives 0.7, which is kept when the floor is 0.5.
        float stat = Mathf.Max(fcSingleton<fcDataManager>.Instance._other_data._minAttackSpeed, pInfo._baseAttackSpeed - pLevelInfo._addAttackSpeed - addValue);

        // Unlike GetStatValue, the step here is looked up by the animation time scaled by that
        // factor, so a total time of 2.0 with factor 0.7 looks up 1.4.
        fcDataInfoAttackSpeedStep pAtkInfo = fcSingleton<fcDataManager>.Instance.GetAttackSpeedStep(_normalAttack._anim_time_total * stat);
        if (pAtkInfo == null)
            return string.Empty;

        return pAtkInfo._statAttackSpeedText;
    }



    /// <summary>
    /// Collects the base assets first, then those of each non-null skill and of the normal attack.
    /// </summary>
    public override void CollectPreloadAsset()
    {
        base.CollectPreloadAsset();

        foreach (fcDataInfoSkill info in _skillArray)
            if (info != null) info.CollectPreloadAsset();
        if (_normalAttack != null) _normalAttack.CollectPreloadAsset();
    }
}

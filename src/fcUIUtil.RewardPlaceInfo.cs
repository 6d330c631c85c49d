/*
 * Builds, for one item, hero, jewel or equipment record, the lists of places where it can be
 * obtained: stages, companies, shops, star gates and minimap events. Each *Base class scans one
 * table from the fcDataManager singleton, loads each row's reward group and asks the subclass's
 * IsEnableRewardData about each reward in it. The first reward that passes adds one
 * fcUI_RewardPlaceInfo for that row to the inherited _lstRewardPlaceInfo_Nomal or
 * _lstRewardPlaceInfo_Special list, and some scans then stop at that row. Each subclass stores its
 * record in _data and runs CollectRewardPlaceInfo from its constructor only when the matching
 * _isShortcut_* flag is set, after _data has been assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using System.Linq;

public static partial class fcUIUtil
{
    /// <summary>
    /// Stage source: subclasses pick the qualifying stage rows through StageDataCheck and the
    /// qualifying rewards through IsEnableRewardData. CollectRewardPlaceInfo then adds stage
    /// entries, region clear reward entries and ranking reward group entries, in that order.
    /// </summary>
    public abstract class RewardPlaceInfo_StageBase : RewardPlaceInfoBase
    {
        /// <summary>
        /// Filter applied to each stage row before its reward group is looked up; returning false
        /// skips the row entirely.
        /// </summary>
        protected abstract bool StageDataCheck(fcDataInfoStage stageData);

        public override void CollectRewardPlaceInfo()
        {
            // Both lists are cleared first, so every call rebuilds them and entries never pile up
            // across calls.
            _lstRewardPlaceInfo_Nomal.Clear();
            _lstRewardPlaceInfo_Special.Clear();

            foreach (fcDataInfoStage element in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.Stage].Values)
            {
                if(StageDataCheck(element) == false)
                    continue;

                List<fcDataInfoReward> rewardList = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(element._rewardGroupKey);
                if (rewardList == null)
                    continue;

                // Only the first reward that passes matters: the break after the branches ends the
                // scan whichever branch ran, so each stage adds at most one entry and a RegionBoss
                // or NotoriousBoss stage adds none.
                for (int i = 0; i < rewardList.Count; ++i)
                {
                    if (IsEnableRewardData(rewardList[i]))
                    {
                        // 노멀 스테이지와 스페셜 스테이지 분리
                        if (element._stageType == StageType.Normal)
                        {
                            // Normal stages go to the normal list as Mission entries; every other
                            // stage type that adds anything goes to the special list.
                            _lstRewardPlaceInfo_Nomal.Add(new fcUI_RewardPlaceInfo(fcUI_Define.UI_RewardPlace.RewardPlaceType.Mission, element));
                        }
                        // 탐험 보상은 지역별로 대표 1개씩만 추가 / 탐험은 드랍 루트가 단일하기 때문에 Reward Group Key 를 사용할 수 없음
                        else if(element._stageType == StageType.Adventure)
                        {
                            // Adventure entries are deduplicated by _regionGroupKey. For example,
                            // two Adventure stages in the same region group that both hold the
                            // reward yield one entry, for whichever stage is enumerated first.
                            // List entries whose rewardPlaceValue is not an fcDataInfoStage never
                            // match.
                            int regionItemIdx = _lstRewardPlaceInfo_Special.FindIndex(item =>
                            {
                                fcDataInfoStage stageData = item.rewardPlaceValue as fcDataInfoStage;
                                if (stageData == null)
                                    return false;

                                return stageData._regionGroupKey == element._regionGroupKey;
                            });
                            if(regionItemIdx == -1)
                                _lstRewardPlaceInfo_Special.Add(new fcUI_RewardPlaceInfo(fcUI_Define.UI_RewardPlace.RewardPlaceType.Adventure, element));
                        }
                        else if(element._stageType == StageType.RegionBoss || element._stageType == StageType.NotoriousBoss)
                        {
                            // 지역,악명 보스전 드랍 아이템 보유 여부는 되돌아가기를 통해서만 확인 가능하므로 목록에서 제외
                        }
                        else
                        {
                            // Any other stage type goes to the special list as a Mission entry,
                            // one per stage, with no region deduplication.
                            _lstRewardPlaceInfo_Special.Add(new fcUI_RewardPlaceInfo(fcUI_Define.UI_RewardPlace.RewardPlaceType.Mission, element));
                        }
                        break;
                    }
                }
            }

            // 지역 클리어 보상
            List<fcUI_RewardPlaceInfo> rewardPlaceInfoList = new List<fcUI_RewardPlaceInfo>();
            // Region clear rewards: for each region row, gather the RegionReward rows whose
            // continent and region key both match, then walk each row's reward levels from 1
            // upward.
            foreach (fcDataInfoStageRegion regionData in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.StageRegion].Values)
            {
                List<fcDataInfoRegionReward> regionRewardGroupList = new List<fcDataInfoRegionReward>();
                // The RegionReward table is fetched and scanned in full once per region, so the
                // cost grows with regions times region reward rows.
                Dictionary<int, fcDataInfoBase> regionRewardDataDic = fcSingleton<fcDataManager>.Instance.GetDataInfoList(fcE_DATAINFO_TYPE.RegionReward);
                foreach (fcDataInfoRegionReward rewardData in regionRewardDataDic.Values)
                {
                    if (rewardData._continent == regionData._continent && rewardData._region_key == regionData._regionKey)
                    {
                        regionRewardGroupList.Add(rewardData);
                    }
                }

                for (int groupIdx = 0; groupIdx < regionRewardGroupList.Count; ++groupIdx)
                {
                    // Open-ended level loop. It ends when GetRewardGroupKeyFromLevel returns 0 or
                    // once this region already has an entry. Example: level 1's group has no
                    // reward that passes and level 2's has one, so an entry is added at level 2
                    // and the duplicate check at level 3 breaks out. The duplicate check compares
                    // _regionKey alone, so later groups of the same region, and any later region
                    // sharing that _regionKey on another continent, add nothing.
                    for (int level = 1; ; ++level)
                    {
                        // 동일 지역 리스트가 이미 추가 되었는지
                        if (rewardPlaceInfoList.Find(child => (child.rewardPlaceValue as fcUI_RewardPlaceInfo_RegionReward).p_stage_region._regionKey == regionData._regionKey) != null)
                            break;

                        // 지역 보상 정보 아이템 구하기
                        int rewardGroupKey = regionRewardGroupList[groupIdx].GetRewardGroupKeyFromLevel(level);
                        if (rewardGroupKey == 0)
                            break;

                        List<fcDataInfoReward> rewardList = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(rewardGroupKey);
                        // A level with no reward group moves on to the next level instead of
                        // ending the walk.
                        if (rewardList == null)
                            continue;

                        for (int i = 0; i < rewardList.Count; ++i)
                        {
                            if (IsEnableRewardData(rewardList[i]))
                            {
                                // The entry wraps the region row in
                                // fcUI_RewardPlaceInfo_RegionReward. The duplicate check casts
                                // back to that type to read p_stage_region, so every entry in this
                                // local list must be built this way.
                                rewardPlaceInfoList.Add(new fcUI_RewardPlaceInfo(fcUI_Define.UI_RewardPlace.RewardPlaceType.RegionReward, new fcUI_RewardPlaceInfo_RegionReward(regionData)));
                                break;
                            }
                        }
                    }
                }
            }
            // Region entries come after all Normal stage entries in the normal list.
            _lstRewardPlaceInfo_Nomal.AddRange(rewardPlaceInfoList);

            // 지역 보스 전투 승리 보상
            rewardPlaceInfoList = new List<fcUI_RewardPlaceInfo>();
            // Ranking reward groups: the outer loop stops at the first group with a reward that
            // passes, so at most one RegionBoss entry is added, for whichever group is enumerated
            // first.
            foreach (fcDataInfoRankingRewardGroup rewardGrpData in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.RankingRewardGroup].Values)
            {
                if (rewardGrpData._reward_group_key == 0)
                    continue;

                List<fcDataInfoReward> rewardList = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(rewardGrpData._reward_group_key);
                if (rewardList == null)
                    continue;

                bool isChk = false;
                for (int i = 0; i < rewardList.Count; ++i)
                {
                    if (IsEnableRewardData(rewardList[i]))
                    {
                        rewardPlaceInfoList.Add(new fcUI_RewardPlaceInfo(fcUI_Define.UI_RewardPlace.RewardPlaceType.RegionBoss, rewardGrpData));
                        isChk = true;
                        break;
                    }
                }

                if(isChk)
                    break;
            }
            // The RegionBoss entry, if any, follows the Adventure and other special stage entries
            // in the special list.
            _lstRewardPlaceInfo_Special.AddRange(rewardPlaceInfoList);
        }
    }

    /// <summary>
    /// Stage source for an item: every stage with a nonzero reward group key is considered,
    /// whatever its stage type.
    /// </summary>
    public class RewardPlaceInfo_Stage_Item : RewardPlaceInfo_StageBase
    {
        /// <summary>
        /// Record whose obtain places are listed; IsEnableRewardData reads it, so it must be set
        /// before CollectRewardPlaceInfo runs.
        /// </summary>
        private fcDataInfoItem _data = null;
        public RewardPlaceInfo_Stage_Item(fcDataInfoItem data)
        {
            _data = data;
            // Collection runs only when the record's _isShortcut_Stage flag is set; otherwise the
            // lists are left as the base class leaves them.
            if (_data._isShortcut_Stage == true)
                CollectRewardPlaceInfo();
        }

        /// <summary>
        /// Hands each reward, together with this item, to the shared IsEnableRewardDataByItem
        /// helper; the base scans stop calling it for a group once it returns true.
        /// </summary>
        override protected bool IsEnableRewardData(fcDataInfoReward rewardData)
        {
            return IsEnableRewardDataByItem(rewardData, _data);
        }

        protected override bool StageDataCheck(fcDataInfoStage stageData)
        {
            if (stageData._rewardGroupKey == 0)
                return false;

            return true;
        }
    }

    /// <summary>
    /// Stage source for a hero, with a stricter stage filter than the item, jewel and equipment
    /// variants.
    /// </summary>
    public class RewardPlaceInfo_Stage_Hero : RewardPlaceInfo_StageBase
    {
        private fcDataInfoHero _data = null;
        public RewardPlaceInfo_Stage_Hero(fcDataInfoHero data)
        {
            _data = data;

            _data = data;
            if (_data._isShortcut_Stage == true)
                CollectRewardPlaceInfo();
        }

        protected override bool StageDataCheck(fcDataInfoStage stageData)
        {
            // Besides rows with reward group key 0, Test, Tutorial and Training stages are
            // excluded for heroes.
            if (stageData._rewardGroupKey == 0
                || stageData._stageType == StageType.Test
                || stageData._stageType == StageType.Tutorial
                || stageData._stageType == StageType.Training)
                return false;

            return true;
        }

        protected override bool IsEnableRewardData(fcDataInfoReward rewardData)
        {
            return IsEnableRewardDataByHero(rewardData, _data);
        }
    }

    /// <summary>
    /// Stage source for a jewel; any stage with a nonzero reward group key qualifies.
    /// </summary>
    public class RewardPlaceInfo_Stage_Jewel : RewardPlaceInfo_StageBase
    {
        private fcDataInfoJewel _data = null;
        public RewardPlaceInfo_Stage_Jewel(fcDataInfoJewel data)
        {
            _data = data;

            _data = data;
            if (_data._isShortcut_Stage == true)
                CollectRewardPlaceInfo();
        }

        protected override bool StageDataCheck(fcDataInfoStage stageData)
        {
            if (stageData._rewardGroupKey == 0)
                return false;

            return true;
        }

        protected override bool IsEnableRewardData(fcDataInfoReward rewardData)
        {
            return IsEnableRewardDataByJewel(rewardData, _data);
        }
    }

    /// <summary>
    /// Stage source for equipment; any stage with a nonzero reward group key qualifies.
    /// </summary>
    public class RewardPlaceInfo_Stage_Equipment : RewardPlaceInfo_StageBase
    {
        private fcDataInfoEquipment _data = null;
        public RewardPlaceInfo_Stage_Equipment(fcDataInfoEquipment data)
        {
            _data = data;

            _data = data;
            if (_data._isShortcut_Stage == true)
                CollectRewardPlaceInfo();
        }

        protected override bool StageDataCheck(fcDataInfoStage stageData)
        {
            if (stageData._rewardGroupKey == 0)
                return false;

            return true;
        }

        protected override bool IsEnableRewardData(fcDataInfoReward rewardData)
        {
            return IsEnableRewardDataByEquipment(rewardData, _data);
        }
    }

    ////////////////////////////////////////////////////

    public abstract class RewardPlaceInfo_CompanyBase : RewardPlaceInfoBase
    {
        /// <summary>
        /// Filter on a company product's completeProductType; only products that pass have their
        /// completeProductKey looked up as a reward group.
        /// </summary>
        protected abstract bool CheckCompleteProductType(fcE_REWARD_TYPE type);

        public override void CollectRewardPlaceInfo()
        {
            _lstRewardPlaceInfo_Nomal.Clear();
            _lstRewardPlaceInfo_Special.Clear();

            foreach (fcDataInfoCompanyProduct element in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.CompanyProduct].Values)
            {
                // Products missing from _companyKeyByProductKey are skipped, so only products
                // mapped to a company are listed.
                if (fcSingleton<fcDataManager>.Instance._companyKeyByProductKey.ContainsKey(element._key) == false)
                    continue;

                if (CheckCompleteProductType(element.completeProductType))
                {
                    List<fcDataInfoReward> rewardList = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(element.completeProductKey);
                    if (rewardList == null)
                        continue;

                    for (int i = 0; i < rewardList.Count; ++i)
                    {
                        if (IsEnableRewardData(rewardList[i]) == true)
                        {
                            // Each qualifying product adds at most one Company entry, and always
                            // to the special list.
                            _lstRewardPlaceInfo_Special.Add(new fcUI_RewardPlaceInfo(fcUI_Define.UI_RewardPlace.RewardPlaceType.Company, element));
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Company source for an item: products of type Item_Key, plus break entries grouped by rarity,
    /// which the override appends.
    /// </summary>
    public class RewardPlaceInfo_Company_Item : RewardPlaceInfo_CompanyBase
    {
        private fcDataInfoItem _data = null;
        public RewardPlaceInfo_Company_Item(fcDataInfoItem data)
        {
            _data = data;
            if (_data._isShortcut_Company == true)
                CollectRewardPlaceInfo();
        }

        protected override bool CheckCompleteProductType(fcE_REWARD_TYPE type)
        {
            return type == fcE_REWARD_TYPE.Item_Key;
        }

        override protected bool IsEnableRewardData(fcDataInfoReward rewardData)
        {
            return IsEnableRewardDataByItem(rewardData, _data);
        }

        // 연성 아이템 레어도별 사용여부 찾기
        public override void CollectRewardPlaceInfo()
        {
            // The base company entries come first; the break entries built below are appended
            // after them.
            base.CollectRewardPlaceInfo();

            List<fcUI_RewardPlaceInfo> equipmentBreakSpecialRewardPlaceInfoList = new List<fcUI_RewardPlaceInfo>();
            List<fcUI_RewardPlaceInfo> jewelBreakSpecialRewardPlaceInfoList = new List<fcUI_RewardPlaceInfo>();
            List<fcUI_RewardPlaceInfo> shopMarvelSpecialRewardPlaceInfoList = new List<fcUI_RewardPlaceInfo>();

            // 장비 연성
            List<int> equipmentBreakGroupKeyList = null;
            // Equipment break: for each break group key tied to this item, look up its equipment
            // keys and collect the distinct rarities of the equipment rows found; keys with no row
            // are ignored.
            if (fcSingleton<fcDataManager>.Instance.GetEquipmentBreakGroupKeyList(this._data._key, out equipmentBreakGroupKeyList) == true)
            {
                List<ITEM_RARITY_TYPE> itemRarityList = new List<ITEM_RARITY_TYPE>();
                foreach (int breakGroupKey in equipmentBreakGroupKeyList)
                {
                    List<int> equipmentKeyList = null;
                    if (fcSingleton<fcDataManager>.Instance.GetEquipmentKeyByBreakGroupKey(breakGroupKey, out equipmentKeyList) == true)
                    {
                        foreach (int eqipmentKey in equipmentKeyList)
                        {
                            fcDataInfoEquipment dataInfoEquipment = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>(eqipmentKey, fcE_DATAINFO_TYPE.Equipment);
                            if (dataInfoEquipment != null)
                            {
                                if (!itemRarityList.Contains(dataInfoEquipment._itemRarity))
                                    itemRarityList.Add(dataInfoEquipment._itemRarity);

                                // Four distinct rarities count as the all-rarity case, so the
                                // inner and the outer loop both stop as soon as the count reaches
                                // 4.
                                if (itemRarityList.Count >= 4)
                                    break;
                            }
                        }
                    }

                    if (itemRarityList.Count >= 4)
                        break;
                }

                // None found adds nothing; four adds a single EquipmentBreakRarityAll entry with
                // value 0; fewer adds one EquipmentBreak entry per rarity in ascending enum order.
                // Example: rarities collected as [C, A] with A < C give entries A then C.
                if (itemRarityList.Count > 0)
                {
                    // 모든 레어도 사용가능한 경우
                    if (itemRarityList.Count >= 4)
                    {
                        equipmentBreakSpecialRewardPlaceInfoList.Add(new fcUI_RewardPlaceInfo(fcUI_Define.UI_RewardPlace.RewardPlaceType.EquipmentBreakRarityAll, 0));
                    }
                    else
                    {
                        // 3성부터정렬
                        itemRarityList.Sort(delegate (ITEM_RARITY_TYPE x, ITEM_RARITY_TYPE y)
                        {
                            // Ascending comparison of the enum's underlying values.
                            if (x < y) return -1;
                            else if (x > y) return 1;
                            else return 0;
                        });

                        for (int i = 0; i < itemRarityList.Count; ++i)
                        {
                            equipmentBreakSpecialRewardPlaceInfoList.Add(new fcUI_RewardPlaceInfo(fcUI_Define.UI_RewardPlace.RewardPlaceType.EquipmentBreak, itemRarityList[i]));
                        }
                    }

                }

            }

            // 보석 연성
            List<int> jewelBreakGroupKeyList = null;
            // Jewel break follows the same steps as equipment break, using jewel rows and their
            // _rarity and producing JewelBreak or JewelBreakRarityAll entries.
            if (fcSingleton<fcDataManager>.Instance.GetJewelBreakGroupKeyList(this._data._key, out jewelBreakGroupKeyList) == true)
            {
                List<ITEM_RARITY_TYPE> itemRarityList = new List<ITEM_RARITY_TYPE>();
                foreach (int breakGroupKey in jewelBreakGroupKeyList)
                {
                    List<int> jewelKeyList = null;
                    if (fcSingleton<fcDataManager>.Instance.GetJewelKeyByBreakGroupKey(breakGroupKey, out jewelKeyList) == true)
                    {
                        foreach (int jewelKey in jewelKeyList)
                        {
                            fcDataInfoJewel dataInfoJewel = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoJewel>(jewelKey, fcE_DATAINFO_TYPE.Jewel);
                            if (dataInfoJewel != null)
                            {
                                if (!itemRarityList.Contains(dataInfoJewel._rarity))
                                    itemRarityList.Add(dataInfoJewel._rarity);

                                if (itemRarityList.Count >= 4)
                                    break;
                            }
                        }
                    }

                    if (itemRarityList.Count >= 4)
                        break;
                }

                if (itemRarityList.Count > 0)
                {
                    // 모든 레어도 사용가능한 경우
                    if (itemRarityList.Count >= 4)
                    {
                        jewelBreakSpecialRewardPlaceInfoList.Add(new fcUI_RewardPlaceInfo(fcUI_Define.UI_RewardPlace.RewardPlaceType.JewelBreakRarityAll, 0));
                    }
                    else
                    {
                        // 3성부터정렬
                        itemRarityList.Sort(delegate (ITEM_RARITY_TYPE x, ITEM_RARITY_TYPE y)
                        {
                            if (x < y) return -1;
                            else if (x > y) return 1;
                            else return 0;
                        });

                        for (int i = 0; i < itemRarityList.Count; ++i)
                        {
                            jewelBreakSpecialRewardPlaceInfoList.Add(new fcUI_RewardPlaceInfo(fcUI_Define.UI_RewardPlace.RewardPlaceType.JewelBreak, itemRarityList[i]));
                        }
                    }
                }
            }

            // Append order in the special list: base company entries, then equipment break, then
            // jewel break, then the shop list.
            _lstRewardPlaceInfo_Special.AddRange(equipmentBreakSpecialRewardPlaceInfoList);
            _lstRewardPlaceInfo_Special.AddRange(jewelBreakSpecialRewardPlaceInfoList);
            _lstRewardPlaceInfo_Special.AddRange(shopMarvelSpecialRewardPlaceInfoList);
        }
    }

    /// <summary>
    /// Company source for a hero: only products of type Hero_All are checked.
    /// </summary>
    public class RewardPlaceInfo_Company_Hero : RewardPlaceInfo_CompanyBase
    {
        private fcDataInfoHero _data = null;
        public RewardPlaceInfo_Company_Hero(fcDataInfoHero data)
        {
            _data = data;
            if (_data._isShortcut_Company == true)
                CollectRewardPlaceInfo();
        }

        protected override bool CheckCompleteProductType(fcE_REWARD_TYPE type)
        {
            return type == fcE_REWARD_TYPE.Hero_All;
        }

        override protected bool IsEnableRewardData(fcDataInfoReward rewardData)
        {
            return IsEnableRewardDataByHero(rewardData, _data);
        }
    }

    public class RewardPlaceInfo_Company_Jewel : RewardPlaceInfo_CompanyBase
    {
        private fcDataInfoJewel _data = null;
        public RewardPlaceInfo_Company_Jewel(fcDataInfoJewel data)
        {
            _data = data;
            if (_data._isShortcut_Company == true)
                CollectRewardPlaceInfo();
        }

        protected override bool CheckCompleteProductType(fcE_REWARD_TYPE type)
        {
            // Any of the five jewel *_All product types qualifies.
            return (type == fcE_REWARD_TYPE.Jewel_All)
                || (type == fcE_REWARD_TYPE.Jewel_Emerald_All)
                || (type == fcE_REWARD_TYPE.Jewel_Ruby_All)
                || (type == fcE_REWARD_TYPE.Jewel_Sapphire_All)
                || (type == fcE_REWARD_TYPE.Jewel_Topaz_All);
        }
        override protected bool IsEnableRewardData(fcDataInfoReward rewardData)
        {
            return IsEnableRewardDataByJewel(rewardData, _data);
        }
    }

    public class RewardPlaceInfo_Company_Equipment : RewardPlaceInfo_CompanyBase
    {
        private fcDataInfoEquipment _data = null;
        public RewardPlaceInfo_Company_Equipment(fcDataInfoEquipment data)
        {
            _data = data;
            if (_data._isShortcut_Company == true)
                CollectRewardPlaceInfo();
        }

        protected override bool CheckCompleteProductType(fcE_REWARD_TYPE type)
        {
            // The weapon, armor and Accessory1 *_All product types qualify.
            return (type == fcE_REWARD_TYPE.Equipment_Weapon_All)
                || (type == fcE_REWARD_TYPE.Equipment_Armor_All)
                || (type == fcE_REWARD_TYPE.Equipment_Accessory1_All);
        }

        override protected bool IsEnableRewardData(fcDataInfoReward rewardData)
        {
            return IsEnableRewardDataByEquipment(rewardData, _data);
        }
    }

    ////////////////////////////////////////////////////

    public abstract class RewardPlaceInfo_ShopBase : RewardPlaceInfoBase
    {
        /// <summary>
        /// Shop source: scans Shop rows, then CashShop rows, so regular shop entries always come
        /// before cash shop entries. Each product whose reward group has a reward that passes adds
        /// one Shop entry to the special list.
        /// </summary>
        public override void CollectRewardPlaceInfo()
        {
            _lstRewardPlaceInfo_Nomal.Clear();
            _lstRewardPlaceInfo_Special.Clear();

            foreach (fcDataInfoShop element in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.Shop].Values)
            {
                List<fcDataInfoReward> rewardList = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(element._reward_group_key);
                if (rewardList == null)
                    continue;

                for (int i = 0; i < rewardList.Count; ++i)
                {
                    if (IsEnableRewardData(rewardList[i]) == true)
                    {
                        _lstRewardPlaceInfo_Special.Add(new fcUI_RewardPlaceInfo(fcUI_Define.UI_RewardPlace.RewardPlaceType.Shop, element));
                        break;
                    }
                }
            }

            foreach (fcDataInfoCashShop element in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.CashShop].Values)
            {
                // 30일 패스 제외
                if (element._cashProductType == fcE_CashProductType.Account_Pension)
                    continue;

                List<fcDataInfoReward> rewardList = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(element._reward_group_key);
                if (rewardList == null)
                    continue;

                for (int i = 0; i < rewardList.Count; ++i)
                {
                    if (IsEnableRewardData(rewardList[i]) == true)
                    {
                        _lstRewardPlaceInfo_Special.Add(new fcUI_RewardPlaceInfo(fcUI_Define.UI_RewardPlace.RewardPlaceType.Shop, element));
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shop source for an item, using the base Shop and CashShop scan.
    /// </summary>
    public class RewardPlaceInfo_Shop_Item : RewardPlaceInfo_ShopBase
    {
        private fcDataInfoItem _data = null;
        public RewardPlaceInfo_Shop_Item(fcDataInfoItem data)
        {
            _data = data;
            if (_data._isShortcut_Shop == true)
                CollectRewardPlaceInfo();
        }

        override protected bool IsEnableRewardData(fcDataInfoReward rewardData)
        {
            return IsEnableRewardDataByItem(rewardData, _data);
        }
    }

    /// <summary>
    /// Shop source for a hero, using the base Shop and CashShop scan.
    /// </summary>
    public class RewardPlaceInfo_Shop_Hero : RewardPlaceInfo_ShopBase
    {
        private fcDataInfoHero _data = null;
        public RewardPlaceInfo_Shop_Hero(fcDataInfoHero data)
        {
            _data = data;
            if (_data._isShortcut_Shop == true)
                CollectRewardPlaceInfo();
        }

        override protected bool IsEnableRewardData(fcDataInfoReward rewardData)
        {
            return IsEnableRewardDataByHero(rewardData, _data);
        }
    }

    /// <summary>
    /// Shop source for a jewel; its override replaces the base scan.
    /// </summary>
    public class RewardPlaceInfo_Shop_Jewel : RewardPlaceInfo_ShopBase
    {
        private fcDataInfoJewel _data = null;
        public RewardPlaceInfo_Shop_Jewel(fcDataInfoJewel data)
        {
            _data = data;
            if (_data._isShortcut_Shop == true)
                CollectRewardPlaceInfo();
        }

        override protected bool IsEnableRewardData(fcDataInfoReward rewardData)
        {
            return IsEnableRewardDataByJewel(rewardData, _data);
        }

        /// <summary>
        /// Adds at most one entry: the first Shop row enumerated whose product type is Jewel. It
        /// does not call the base, clear the lists or consult reward groups, so IsEnableRewardData
        /// is unused on this path and each call appends again.
        /// </summary>
        public override void CollectRewardPlaceInfo()
        {
            foreach (fcDataInfoShop element in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.Shop].Values)
            {
                if (element._product_type == ProductType.Jewel)
                {
                    _lstRewardPlaceInfo_Special.Add(new fcUI_RewardPlaceInfo(fcUI_Define.UI_RewardPlace.RewardPlaceType.Shop, element));
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Shop source for equipment, using the base Shop and CashShop scan.
    /// </summary>
    public class RewardPlaceInfo_Shop_Equipment : RewardPlaceInfo_ShopBase
    {
        private fcDataInfoEquipment _data = null;
        public RewardPlaceInfo_Shop_Equipment(fcDataInfoEquipment data)
        {
            _data = data;
            if (_data._isShortcut_Shop == true)
                CollectRewardPlaceInfo();
        }

        override protected bool IsEnableRewardData(fcDataInfoReward rewardData)
        {
            return IsEnableRewardDataByEquipment(rewardData, _data);
        }
    }

    ///////////////////////////////////////////////////////

    public abstract class RewardPlaceInfo_StarGateBase : RewardPlaceInfoBase
    {
        /// <summary>
        /// Star gate source: rows with reward group key 0 are skipped, and the scan stops at the
        /// first gate with a reward that passes, so at most one StarGate entry is added.
        /// </summary>
        public override void CollectRewardPlaceInfo()
        {
            _lstRewardPlaceInfo_Nomal.Clear();
            _lstRewardPlaceInfo_Special.Clear();

            foreach (fcDataInfoStarGate element in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.StarGate].Values)
            {
                if (element._rewardGroupKey == 0)
                    continue;

                List<fcDataInfoReward> rewardList = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(element._rewardGroupKey);
                if (rewardList == null)
                    continue;

                bool isFounded = false;
                for (int i = 0; i < rewardList.Count; ++i)
                {
                    if (IsEnableRewardData(rewardList[i]) == true)
                    {
                        _lstRewardPlaceInfo_Special.Add(new fcUI_RewardPlaceInfo(fcUI_Define.UI_RewardPlace.RewardPlaceType.StarGate, element));
                        isFounded = true;
                        break;
                    }
                }
                if (isFounded)
                    break;
            }
        }
    }

    public class RewardPlaceInfo_StarGate_Item : RewardPlaceInfo_StarGateBase
    {
        private fcDataInfoItem _data = null;
        public RewardPlaceInfo_StarGate_Item(fcDataInfoItem data)
        {
            _data = data;
            if (_data._isShortcut_StarGate == true)
                CollectRewardPlaceInfo();
        }

        override protected bool IsEnableRewardData(fcDataInfoReward rewardData)
        {
            return IsEnableRewardDataByItem(rewardData, _data);
        }
    }

    public class RewardPlaceInfo_StarGate_Jewel : RewardPlaceInfo_StarGateBase
    {
        private fcDataInfoJewel _data = null;
        public RewardPlaceInfo_StarGate_Jewel(fcDataInfoJewel data)
        {
            _data = data;
            if (_data._isShortcut_StarGate == true)
                CollectRewardPlaceInfo();
        }

        override protected bool IsEnableRewardData(fcDataInfoReward rewardData)
        {
            return IsEnableRewardDataByJewel(rewardData, _data);
        }
    }

    public class RewardPlaceInfo_StarGate_Equipment : RewardPlaceInfo_StarGateBase
    {
        private fcDataInfoEquipment _data = null;
        public RewardPlaceInfo_StarGate_Equipment(fcDataInfoEquipment data)
        {
            _data = data;
            if (_data._isShortcut_StarGate == true)
                CollectRewardPlaceInfo();
        }

        override protected bool IsEnableRewardData(fcDataInfoReward rewardData)
        {
            return IsEnableRewardDataByEquipment(rewardData, _data);
        }
    }
    ///////////////////////////////////////////////////////

    public abstract class RewardPlaceInfo_MiniMapBase : RewardPlaceInfoBase
    {
        /// <summary>
        /// Minimap source: adds at most two special entries, one for the first event whose basic
        /// reward group has a reward that passes and one for the shared minimap special reward
        /// group.
        /// </summary>
        public override void CollectRewardPlaceInfo()
        {
            _lstRewardPlaceInfo_Nomal.Clear();
            _lstRewardPlaceInfo_Special.Clear();

            foreach (fcDataInfoMinimapEvent element in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.MinimapEvent].Values)
            {
                bool isFounded = false;
                // Only the basic reward group key is checked for each event; a null group just
                // moves on to the next event.
                List<fcDataInfoReward> rewardList = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(element._reward_group_key_basic);
                if (rewardList != null)
                {
                    for (int i = 0; i < rewardList.Count; ++i)
                    {
                        if (IsEnableRewardData(rewardList[i]) == true)
                        {
                            _lstRewardPlaceInfo_Special.Add(new fcUI_RewardPlaceInfo(fcUI_Define.UI_RewardPlace.RewardPlaceType.MiniMap, element));
                            isFounded = true;
                            break;
                        }
                    }
                }
                if (isFounded)
                    break;
            }

            // The special group key comes from _other_data rather than from any event row.
            List<fcDataInfoReward> specialRewardList = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(fcSingleton<fcDataManager>.Instance._other_data._minimap_SpecialReward_GroupKey);
            if (specialRewardList != null)
            {
                for (int i = 0; i < specialRewardList.Count; ++i)
                {
                    if (IsEnableRewardData(specialRewardList[i]) == true)
                    {
                        // The value is null because this entry stands for the shared special
                        // group, not for a single event, so MiniMap entries can carry a null
                        // rewardPlaceValue.
                        _lstRewardPlaceInfo_Special.Add(new fcUI_RewardPlaceInfo(fcUI_Define.UI_RewardPlace.RewardPlaceType.MiniMap, null));
                        break;
                    }
                }
            }
        }
    }

    public class RewardPlaceInfo_MiniMap_Item : RewardPlaceInfo_MiniMapBase
    {
        private fcDataInfoItem _data = null;
        public RewardPlaceInfo_MiniMap_Item(fcDataInfoItem data)
        {
            _data = data;
            if (_data._isShortcut_MiniMap == true)
                CollectRewardPlaceInfo();
        }

        override protected bool IsEnableRewardData(fcDataInfoReward rewardData)
        {
            return IsEnableRewardDataByItem(rewardData, _data);
        }
    }

    public class RewardPlaceInfo_MiniMap_Jewel : RewardPlaceInfo_MiniMapBase
    {
        private fcDataInfoJewel _data = null;
        public RewardPlaceInfo_MiniMap_Jewel(fcDataInfoJewel data)
        {
            _data = data;
            if (_data._isShortcut_MiniMap == true)
                CollectRewardPlaceInfo();
        }

        override protected bool IsEnableRewardData(fcDataInfoReward rewardData)
        {
            return IsEnableRewardDataByJewel(rewardData, _data);
        }
    }

    public class RewardPlaceInfo_MiniMap_Equipment : RewardPlaceInfo_MiniMapBase
    {
        private fcDataInfoEquipment _data = null;
        public RewardPlaceInfo_MiniMap_Equipment(fcDataInfoEquipment data)
        {
            _data = data;
            if (_data._isShortcut_MiniMap == true)
                CollectRewardPlaceInfo();
        }

        override protected bool IsEnableRewardData(fcDataInfoReward rewardData)
        {
            return IsEnableRewardDataByEquipment(rewardData, _data);
        }
    }

    ///////////////////////////////////////////////////////

    public enum AnchorType
    {
        /// <summary>
        /// Nine fixed positions, running top to bottom and left to right within each row, followed
        /// by Stretch as the tenth value.
        /// </summary>
        Top_Left,
        Top_Center,
        Top_Right,
        Middle_Left,
        Middle_Center,
        Middle_Right,
        Bottom_Left,
        Bottom_Center,
        Bottom_Right,
        Stretch
    }

    public enum fcE_Result_HeroUpgrade
    {
        /// <summary>
        /// Ok is the only success value; each of the other values names why an upgrade cannot go
        /// ahead.
        /// </summary>
        Ok,
        MaxGrade,       // 최대 승급(초월)히어로
        NotFoundData,   // 초월 히어로 정보 없음
        NotFoundUpgradeData,  // 업그레이드에 필요한 데이터 없음(재료 or 비용)
    }

}

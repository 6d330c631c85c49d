/*
 * Drives the lobby shop and event icons. On awake, each serialized button is wired to open its
 * popup, and the icon buttons are wrapped in IconTextControl helpers. Start and OnEnable run check
 * methods that decide each icon's visibility and badge from player info and the data tables. Sync
 * notifications bound in Inner_Bind rerun the matching check, and two of them also open a popup
 * with freshly computed info. _SPCheck stores the chosen special package in _SPInfo and _DPCheck
 * stores daily-package state in _DPInfo; the popups receive these. The contents-event icon is kept
 * current by a coroutine that polls closing times every half second.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Security.Policy;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class fcUI_PaymentEventControl : fcMonoSync
{
    /// <summary>
    /// Wraps one icon GameObject and caches a badge text, a label text and two ribbon images, each
    /// found by child name. Every setter skips its work when its lookup came back null.
    /// </summary>
    internal class IconTextControl
    {
        public IconTextControl(GameObject obj)
        {
            _obj = obj;
            _tagText = fcUIUtil.FindComponent<Text>(obj, "NewAmount");
            _iconText = fcUIUtil.FindComponent<Text>(obj, "Text");
            _ribbon_L = fcUIUtil.FindComponent<Image>(obj, "BG (2)");
            _ribbon_R = fcUIUtil.FindComponent<Image>(obj, "BG (3)");
            // Starting at 0 hides the badge until a check supplies a positive count.
            SetTagText(0);
        }

        /// <summary>
        /// The badge always shows a star, never the number. The value only decides whether the
        /// badge's parent is shown: 3 shows it, while 0 or any negative value hides it.
        /// </summary>
        public void SetTagText(int value)
        {
            if (_tagText != null)
            {
                _tagText.text = "★";
                _tagText.transform.parent.gameObject.SetActive(value > 0);
            }
        }

        public void SetIconText(string str)
        {
            if (_iconText != null)
            {
                _iconText.text = str;
            }
        }

        /// <summary>
        /// Both ribbons must have been found. A string that ColorUtility cannot parse leaves the
        /// current colors unchanged.
        /// </summary>
        public void ChangeRibbonColor(string hexstring)
        {
            if (_ribbon_L == null)
                return;
            if (_ribbon_R == null)
                return;

            Color color;
            color = new Color();

            if (ColorUtility.TryParseHtmlString(hexstring, out color))
            {
                _ribbon_L.color = color;
                _ribbon_R.color = color;
            }
        }

        public void SetActive(bool onOff)
        {
            fcUIUtil.SetActive(_obj, onOff);
        }

        public bool IsActive()
        {
            // Reports activeSelf, so it can be true while a parent object is hidden.
            return _obj != null && _obj.activeSelf;
        }

        internal GameObject _obj;
        internal Text _tagText;
        internal Text _iconText;
        internal Image _ribbon_L;
        internal Image _ribbon_R;
    }

    [SerializeField]
    fcUIButton _growthPackage;
    [SerializeField]
    fcUIButton _SpecialPackage;
    [SerializeField]
    fcUIButton _firstPayment;
    [SerializeField]
    fcUIButton _myPackageList;
    [SerializeField]
    fcUIButton _contentsEvent;


    IconTextControl _GP;
    IconTextControl _SP;
    IconTextControl _FP;
    IconTextControl _CE;

    fcShopSpecialPackageInfo _SPInfo;
    fcShopDailyPackageInfo _DPInfo;

    Coroutine _co_UpdateCECheck;

    /// <summary>
    /// Each binding here has a matching UnBind with the same handler in Inner_UnBind; the two lists
    /// have to be kept in step.
    /// </summary>
    protected override void Inner_Bind()
    {
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_Product_FirstPayment, _NotifyFirstPayment);
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_Product_GrowthInfoUpdate, _OnNotifyGrowthInfoUpdate);
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_Product_AccountPenstionUpdate, _OnNotifyAccountPensionInfoUpdate);
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_Product_ShowDailyPopup, _OnNotifyDailyPopupShow);
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_Product_DailyPackageUpdate, _OnNotifyDailyPackageUpdate);
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_Product_ShowSpecialPopup, _OnNotifySpPopupShow);
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.ContentsEvent_CheckTag, _OnNotifyContentsEventUpdate);
    }

    protected override void Inner_UnBind()
    {
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_Product_FirstPayment, _NotifyFirstPayment);
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_Product_GrowthInfoUpdate, _OnNotifyGrowthInfoUpdate);
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_Product_AccountPenstionUpdate, _OnNotifyAccountPensionInfoUpdate);
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_Product_ShowDailyPopup, _OnNotifyDailyPopupShow);
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_Product_DailyPackageUpdate, _OnNotifyDailyPackageUpdate);
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_Product_ShowSpecialPopup, _OnNotifySpPopupShow);
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.ContentsEvent_CheckTag, _OnNotifyContentsEventUpdate);
    }

    /// <summary>
    /// Every button is optional. A null button gets no listener and its IconTextControl stays null,
    /// which the check methods treat as nothing to do. _myPackageList gets no wrapper.
    /// </summary>
    protected override void _OnAwake()
    {
        base._OnAwake();

        if(_growthPackage)
        {
            _growthPackage.onClick.AddListener(_OnClick_GrowthPackage);
            _GP = new IconTextControl(_growthPackage.gameObject);
            _GP.SetIconText(fcSingleton<fcGameText>.Instance.GetText("UI_Shop_GrowSupportPopup_Title", true));
        }

        if (_SpecialPackage)
        {
            _SpecialPackage.onClick.AddListener(_OnClick_SpecialPackage);
            _SP = new IconTextControl(_SpecialPackage.gameObject);
            _SP.SetIconText(fcSingleton<fcGameText>.Instance.GetText("UI_Shop_SpecialPackage_Title", true));
        }

        if (_firstPayment)
        {
            _firstPayment.onClick.AddListener(_OnClick_FirstPayment);
            _FP = new IconTextControl(_firstPayment.gameObject);
            _FP.SetIconText(fcSingleton<fcGameText>.Instance.GetText("UI_Shop_FirstPayment_MainTitle", true));
        }

        if (_myPackageList)
        {
            _myPackageList.onClick.AddListener(_OnClick_MyPackage);
        }
        if (_contentsEvent)
        {
            _contentsEvent.onClick.AddListener(_OnClick_ContentsEvent);
            _CE = new IconTextControl(_contentsEvent.gameObject);
        }

        // The My Package label is localized directly here rather than through an IconTextControl.
        Text text = fcUIUtil.FindComponent<Text>(_myPackageList.gameObject, "Text");

        if(text != null)
        {
            text.text = fcSingleton<fcGameText>.Instance.GetText("UI_MyPackage_Title", true);
        }

    }

    /// <summary>
    /// Runs the three package checks once. The contents-event check is left to OnEnable, so it also
    /// reruns whenever the object is re-enabled.
    /// </summary>
    void Start()
    {
        _GPCheck();
        _SPCheck();
        _FPCheck();
        fcSingleton<fcPlayerInfo>.Instance.UpdateDeltaShopProductInfo(true);
    }

    void OnEnable()
    {
        _CECheck();
    }

    void _OnClick_GrowthPackage()
    {
        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Shop_GrowthPackagePopup,null,fcE_Canvas_SortOrder.Popup);
    }

    /// <summary>
    /// _SPInfo is null when _SPCheck found no eligible package, but the icon is hidden in that
    /// case.
    /// </summary>
    void _OnClick_SpecialPackage()
    {
        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_SpecialPackage, _SPInfo, fcE_Canvas_SortOrder.Popup);
    }

    void _OnClick_FirstPayment()
    {
        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_FirstPayment,null,fcE_Canvas_SortOrder.Popup);
    }

    void _OnClick_MyPackage()
    {
        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_MyPackageListPopup, null, fcE_Canvas_SortOrder.Popup);
    }

    void _OnClick_ContentsEvent()
    {
        // The contents-event button opens nothing directly; it only sends these two info requests.
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Event.Packet_EventContentsInfoListReq();
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Event.Packet_EventDungeonInfoListReq();
    }

    /// <summary>
    /// Shows the My Package button only when the player owns at least one package entry.
    /// </summary>
    void _CheckMyPackage()
    {
        List<fc_MyPackageInfo> infoList = fcSingleton<fcPlayerInfo>.Instance.GetMyPackageInfo();
        if(infoList.Count > 0)
        {
            _myPackageList.gameObject.SetActive(true);
        }else
        {
            _myPackageList.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Unlike SetTagText, this writes the actual number and shows the badge for any non-zero value,
    /// negatives included.
    /// </summary>
    void SetTagValue(Text TagText, int value)
    {
        TagText.text = value.ToString();
        TagText.transform.parent.gameObject.SetActive(value != 0);
    }

    void _NotifyFirstPayment(fcSyncSendInfo_Basic sendinfo)
    {
        _FPCheck();
    }

    void _OnNotifyGrowthInfoUpdate(fcSyncSendInfo_Basic sendinfo)
    {
        _GPCheck();
    }

    /// <summary>
    /// A pension update can change both the special package choice and the owned-package list, so
    /// both are refreshed.
    /// </summary>
    void _OnNotifyAccountPensionInfoUpdate(fcSyncSendInfo_Basic sendinfo)
    {
        _SPCheck();
        _CheckMyPackage();
    }

    void _OnNotifyDailyPackageUpdate(fcSyncSendInfo_Basic sendinfo)
    {
        _DPCheck();
        _CheckMyPackage();
    }

    void _OnNotifyDailyPopupShow(fcSyncSendInfo_Basic sendinfo)
    {
        // The check runs first so the popup receives a freshly built _DPInfo.
        _DPCheck();
        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Shop_DailyPackagePopup, _DPInfo, fcE_Canvas_SortOrder.Popup);
    }

    void _OnNotifySpPopupShow(fcSyncSendInfo_Basic sendinfo)
    {
        // The check runs first so the popup gets the current _SPInfo, which may be null when
        // nothing is eligible.
        _SPCheck();
        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_SpecialPackage, _SPInfo, fcE_Canvas_SortOrder.Popup);
    }

    void _OnNotifyContentsEventUpdate(fcSyncSendInfo_Basic sendinfo)
    {
        _CECheck();
    }

    /// <summary>
    /// Only ever hides the first-payment icon, once a first cash purchase is recorded; it never
    /// shows the icon, so otherwise its visibility comes from the scene.
    /// </summary>
    void _FPCheck()
    {
        if (_FP == null)
            return;

        if (fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.first_cashproductBuy)
        {
            _FP.SetActive(false);
        }
    }

    void _GPCheck()
    {
        if (_GP == null)
            return;

        CashShopAccountGrowthInfo growthInfo = fcSingleton<fcPlayerInfo>.Instance.GetCashShopAccountGrowthInfo();

        // Without growth info the icon is hidden and no badge is computed.
        if (growthInfo == null)
        {
            _GP.SetActive(false);
            return;
        }
            
            List<fcShopGrowthPackageInfo> packageinfo = fcSingleton<fcDataManager>.Instance._other_data.p_ShopGrowthPackageInfo;
            bool allrewarded = true;
            int rewardableCount = 0;
            // Checks exactly the first ten growth tiers and reads both _is_rewarded and the
            // package table at index i, so both need at least ten entries. Example: tiers 0–3 are
            // rewarded, 4–9 are not, and the player's level reaches the levels of tiers 4 and 5.
            // Then rewardableCount is 2, the badge shows and the icon stays visible. Once all ten
            // tiers are rewarded, the icon hides.
            for (int i = 0; i < 10; ++i)
            {
                if (growthInfo._is_rewarded[i] == false)
                {
                    allrewarded = false;
                    if (fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level >= packageinfo[i]._level)
                    {
                        ++rewardableCount;
                    }
                }
                    
            }
            _GP.SetTagText(rewardableCount);
            _GP.SetActive(!allrewarded);
    }

    /// <summary>
    /// Chooses which special package the icon advertises. It collects unlocked, unpurchased
    /// account-pension products, then picks a package-table entry that contains one of them.
    /// </summary>
    void _SPCheck()
    {
        if (_SP == null)
            return;

        List<fcDataInfoShopBase> dataInfoList = fcSingleton<fcDataManager>.Instance.GetShopData(Shop_Category.Package);

        ushort playerlevel = fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level;
            //언락
        List<fcDataInfoShopBase> unlockedList = dataInfoList.FindAll(
            x =>
            {
                fcDataInfoCashShop data = x as fcDataInfoCashShop;
                return data._cashProductType == fcE_CashProductType.Account_Pension && playerlevel >= data._unlockLevel;
            });

        List<CashShopAccountPensionInfo> accountPensInfoList = fcSingleton<fcPlayerInfo>.Instance.p_LstCashShop_AccountPensionInfo;

            // Removes products already bought, matched by the record looked up from each pension's
            // product key; keys with no record are skipped.
            foreach (var x in accountPensInfoList)
            {
                fcDataInfoCashShop purchaseddata = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCashShop>(x._product_key, fcE_DATAINFO_TYPE.CashShop);

                if (purchaseddata == null)
                    continue;

                unlockedList.Remove(purchaseddata);
            }

        // Orders by unlock level, highest first, because multiplying CompareTo by -1 reverses it.
        unlockedList.Sort((x, y) =>
        {
            fcDataInfoCashShop data1 = x as fcDataInfoCashShop;
            fcDataInfoCashShop data2 = y as fcDataInfoCashShop;
            return data1._unlockLevel.CompareTo(data2._unlockLevel) * -1;
        }
            );


        List<fcShopSPPackageInfo> list = fcSingleton<fcDataManager>.Instance._other_data.p_ShopSPPackageInfo;
        int unlockLevel = 0;
        int index = 0;
        int suitableIndex = -1;
        int normalKey = 0;
        int premiumkey = 0;

        // Walks the package table in order. Among entries with at least one remaining product, it
        // keeps the one with the highest premium unlock level; because of the strict comparison, a
        // tie keeps the earlier entry. Example: eligible entries with premium levels 10, 30 and 20
        // select index 1.
        foreach (fcShopSPPackageInfo info in list)
        {
            fcDataInfoCashShop normalData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCashShop>(info._normalkey,fcE_DATAINFO_TYPE.CashShop);
            fcDataInfoCashShop premiumData =  fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCashShop>(info._premiumkey, fcE_DATAINFO_TYPE.CashShop);

            if (unlockedList.Contains(normalData) || unlockedList.Contains(premiumData))
            {
                // The premium record is read even when only the normal one matched, so it must
                // exist for any eligible entry.
                if (unlockLevel < premiumData._unlockLevel)
                {
                    unlockLevel = premiumData._unlockLevel;
                    suitableIndex = index;
                    normalKey = info._normalkey;
                    premiumkey = info._premiumkey;

                    List<fcDataInfoCashShop> productList = new List<fcDataInfoCashShop>();
                    productList.Add(normalData);
                    productList.Add(premiumData);

                    // If either product of the new best entry can be had free with a ticket item
                    // whose key has no pension record yet, the search stops. That entry then wins
                    // even over later entries with higher levels.
                    bool free = false;
                    foreach(var x in productList)
                    {
                        ItemInfo ticketitem = fcUIUtil.CanBuyFreeByTicketItem(x);
                        if(ticketitem != null)
                        {
                            CashShopAccountPensionInfo accountpension = accountPensInfoList.Find(y => y._product_key == (long)ticketitem._key);
                            if(accountpension == null)
                            {
                                free = true;
                                break;
                            }
                        }
                    }

                    if (free)
                    {
                        break;
                      
                    }
                }                
            }
            ++index;
        }

        // Sold-out flags mean the player already has a pension record for that key. The remaining
        // time is passed as 0, and the ribbon color comes from the chosen table entry.
        if (suitableIndex != -1)
        {
            bool normalSoldOut = fcSingleton<fcPlayerInfo>.Instance.GetCashShopAccountPensionInfo(normalKey) != null;
            bool premiumSoldOut = fcSingleton<fcPlayerInfo>.Instance.GetCashShopAccountPensionInfo(premiumkey) != null;
            
            _SPInfo = new fcShopSpecialPackageInfo(suitableIndex, normalSoldOut, premiumSoldOut, 0);
            _SP.ChangeRibbonColor(list[suitableIndex]._ribboncolor);
            _SP.SetActive(true);
        }
        else
        {
            // With nothing eligible, _SPInfo is cleared, so the popup would receive null.
            _SPInfo = null;
            _SP.SetActive(false);
        }
    }

    /// <summary>
    /// Builds daily-package sold-out state from the two configured keys. Purchased term-pension
    /// records remove their products, and whatever remains is split into normal or premium by its
    /// _premium flag. A slot with nothing left counts as sold out: if only the premium product was
    /// bought, premiumData stays null and the second argument is true.
    /// </summary>
    void _DPCheck()
    {
        List<fcDataInfoShopBase> list = fcSingleton<fcDataManager>.Instance.GetShopData(Shop_Category.Package);
        fcDailyPackagePopupInfo dailyPopupInfo = fcSingleton<fcDataManager>.Instance._other_data.p_DailyPackagePopupInfo;

        List<fcDataInfoShopBase> dailyPackageList = new List<fcDataInfoShopBase>();
        dailyPackageList.Add(fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCashShop>(dailyPopupInfo._shopDataKey1, fcE_DATAINFO_TYPE.CashShop));
        dailyPackageList.Add(fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCashShop>(dailyPopupInfo._shopDataKey2, fcE_DATAINFO_TYPE.CashShop));

        List<CashShopTermPensionInfo> buyedTerm = fcSingleton<fcPlayerInfo>.Instance.p_LstCashShop_TermPensionInfo;

            foreach (var x in buyedTerm)
            {
                fcDataInfoCashShop purchaseddata = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCashShop>(x._product_key, fcE_DATAINFO_TYPE.CashShop);

                if (purchaseddata == null)
                    continue;

                dailyPackageList.Remove(purchaseddata);
            }
        

        fcDataInfoCashShop normalData = null;
        fcDataInfoCashShop premiumData = null;

        foreach(fcDataInfoShopBase x in dailyPackageList)
        {
            fcDataInfoCashShop cashShopData = x as fcDataInfoCashShop;
            // If both remaining records share the same _premium value, the later one overwrites
            // the earlier and the other slot reads as sold out.
            if (cashShopData._premium)
            {
                premiumData = cashShopData;

            }
            else
                normalData = cashShopData;
        }

        _DPInfo = new fcShopDailyPackageInfo(normalData == null, premiumData == null);
    }

    /// <summary>
    /// Stops any running poll before starting a new one, so only one coroutine updates the icon at
    /// a time.
    /// </summary>
    void _CECheck()
    {
        if (_CE == null)
            return;

        if(_co_UpdateCECheck != null)
        {
            StopCoroutine(_co_UpdateCECheck);
        }

        _co_UpdateCECheck = StartCoroutine(_UpdateCECheck_Co());
    }

    IEnumerator _UpdateCECheck_Co()
    {
        // The badge gets the sum of both event counts. The icon is active only when that sum is
        // positive and at least one closing time is still in the future, compared against local
        // time.
        int eventCount = fcSingleton<fcPlayerInfo>.Instance.p_eventsInProgressCount + fcSingleton<fcPlayerInfo>.Instance.p_eventDungeonProgressCount;
        bool isActive = false;
        isActive = eventCount > 0;
        if(isActive)
        {
            isActive = fcSingleton<fcPlayerInfo>.Instance.p_lastClosingContensEventTime > System.DateTime.Now || fcSingleton<fcPlayerInfo>.Instance.p_lastClosingEventDungeonTime > System.DateTime.Now;
        }
        _CE.SetTagText(eventCount);
        _CE.SetActive(isActive);

        // Polls every 0.5 s and hides the icon once both closing times have passed. When isActive
        // starts false, the loop is skipped entirely.
        while(isActive)
        {
            if(fcSingleton<fcPlayerInfo>.Instance.p_lastClosingContensEventTime <= System.DateTime.Now && fcSingleton<fcPlayerInfo>.Instance.p_lastClosingEventDungeonTime <= System.DateTime.Now)
            {
                _CE.SetActive(false);
                break;
            }

            yield return new WaitForSeconds(0.5f);
        }
        // Clearing the handle marks that no poll is running.
        _co_UpdateCECheck = null;

    }
}

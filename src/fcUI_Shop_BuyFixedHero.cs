/*
 * Popup for buying cards of the current fixed-hero shop product. The count is chosen with a slider
 * limited to the cards remaining, and the cost depends on whether the player already owns the
 * hero. _OpenUI checks the product, remembers the offered hero key and calls _UpdateRenderInfo to
 * fill the view. _SetPurchaseCount clamps the count and recomputes the cost and the count text on
 * every slider change. UI messages routed through _BindFunction can redraw the view or revalidate
 * it. Revalidation closes the popup when the product is sold out or now offers a different hero.
 * _ItemBuy repeats the cost formula, re-checks the hero and the reset time, then sends the
 * purchase request.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class fcUI_Shop_BuyFixedHero : fcUI_Shop_BuyPopupBase
{
    #region Enum
    /// <summary>
    /// Sub types of UI messages handled by _BindFunction.
    /// </summary>
    public enum fcE_Sub_Type
    {
        UpdateRenderInfo,
        Refresh,
    }
    #endregion

    #region UI
    [SerializeField]
    fcUIButton _btnClose;
    [SerializeField]
    Text _txtHeroName;
    [SerializeField]
    Slider _sliderHeroCardAmount;
    [SerializeField]
    Text _txtHeroCardAmountValue;
    [SerializeField]
    Text _txtDescription;
    [SerializeField]
    Image _imgCostIcon;
    [SerializeField]
    Text _txtCostValue;
    [SerializeField]
    fcUIButton _btnConfirm;
    [SerializeField]
    GameObject _goHeroItemPosition;
    [SerializeField]
    GameObject _goNotOwned;
    [SerializeField]
    fcUIButton _btnInformation;
    Text _informationtext;

    fcUI_HeroCommonInfo _heroDragInfo;
    #endregion

    #region MemberVariable
    ShopFixedHeroProductInfo _shopFixedHeroProductInfo;
    /// <summary>
    /// Hero key the popup was opened for. A different key at refresh or purchase time closes the
    /// window.
    /// </summary>
    int _openHeroKey;
    /// <summary>
    /// Selected card count, kept within 1 and the remaining count by _SetPurchaseCount.
    /// </summary>
    int _purchaseCount;

    /// <summary>
    /// The player's owned copy of the hero, or null when not owned. It decides the cost field, the
    /// description, the slider lock and which hero display is used.
    /// </summary>
    HeroInfo _hero_info;
    #endregion

    #region Inher
    public override fcE_UI_Type p_ui_type
    {
        get { return fcE_UI_Type.Popup_Shop_List_BuyFixedHero; }
    }

    protected override void OnAwake()
    {
        if (_btnClose)
        {
            _btnClose.onClick.AddListener(_CloseWindow);
        }

        if (_btnConfirm)
        {
            fcUIUtil.SetGameTextToChild(_btnConfirm, "Text", "UI_SYSTEM_Buy");
            _btnConfirm.onClick.AddListener(_ItemBuy);
        }

        if (_goHeroItemPosition)
        {
            GameObject goItem = null;
            // The hero info prefab is instantiated under the position object and drives the hero
            // display.
            fcUIUtil.CreateUIInstanceObject(out goItem, fcResourceManager.LoadPrefab(AssetName.Prefab.HERO_COMMON_INFO), _goHeroItemPosition, string.Empty);
            _heroDragInfo = fcUIUtil.CreateComponent<fcUI_HeroCommonInfo>(goItem);
        }

        fcUIUtil.SetGameTextToChild(_goNotOwned, "Text", "UI_HeroDragInfo_NotOwned");

        if (_sliderHeroCardAmount)
        {
            _sliderHeroCardAmount.onValueChanged.AddListener(_OnHandle_SliderCardCountChanged);
        }

        if (_btnInformation)
        {
            _informationtext = fcUIUtil.FindComponent<Text>(_btnInformation.gameObject, "Text");
            _informationtext.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_TodayHero_SkillInfo");

            _btnInformation.onClick.AddListener(_ShowHeroInformation);
            RectTransform heroinfotextRect = _btnInformation.GetComponent<RectTransform>();

            if (heroinfotextRect)
            {
                heroinfotextRect.anchoredPosition = new Vector2(-213, -124);
            }
        }

        _DefaultSetting();
    }

    protected override void _OpenUI(object param)
    {
        _itemDataBase = param as fcDataInfoShopBase;
        _itemData = param as fcDataInfoShop;

        // A product that is not FixedHero returns here without showing or closing the window.
        if (_itemData._product_type != ProductType.FixedHero)
        {
            return;
        }

        _shopFixedHeroProductInfo = fcSingleton<fcPlayerInfo>.Instance.GetShopFixedHeroProductInfo(_itemData._key);
        // A missing product record or a remaining count of 0 closes the window instead of opening
        // it.
        if(_shopFixedHeroProductInfo == null || _shopFixedHeroProductInfo._remain_cnt == 0)
        {
            _CloseWindow();
            return;
        }

        _openHeroKey = _shopFixedHeroProductInfo._hero_key;

        this.gameObject.SetActive(true);
        this.transform.SetAsLastSibling();
        _UpdateRenderInfo();
    }

    void _RefreshInfo()
    {
        // An inactive popup ignores refresh messages.
        if(gameObject.activeInHierarchy == false)
        {
            return;
        }

        if( _itemData == null  || _itemData._product_type != ProductType.FixedHero)
        {
            _CloseWindow();
            return;
        }

        _shopFixedHeroProductInfo = fcSingleton<fcPlayerInfo>.Instance.GetShopFixedHeroProductInfo(_itemData._key);
        // Closes the window if the product is gone, sold out, or now offers a different hero from
        // the one opened.
        if (_shopFixedHeroProductInfo == null || _shopFixedHeroProductInfo._remain_cnt == 0 || (_openHeroKey != _shopFixedHeroProductInfo._hero_key))
        {
            _CloseWindow();
            return;
        }

        _UpdateRenderInfo();
    }

    void _UpdateRenderInfo()
    {
        if (_itemData == null || _shopFixedHeroProductInfo == null)
        {
            return;
        }

        fcDataInfoHero heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(_shopFixedHeroProductInfo._hero_key, fcE_DATAINFO_TYPE.Hero);
        if(heroData == null)
        {
            return;
        }

        _hero_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(heroData._key);

        // The index of the next card is the maximum for the rarity minus the cards remaining.
        // Example: a maximum of 10 with 7 remaining gives 3.
        int fixedHeroNum = fcSingleton<fcDataManager>.Instance.GetFixedHeroMaxNum(_itemData.fixedHeroRarity) - _shopFixedHeroProductInfo._remain_cnt;
        fcDataInfoFixedHero fixedHeroData = fcSingleton<fcDataManager>.Instance.GetFixedHeroDataByFixedHeroNum(_itemData.fixedHeroRarity, fixedHeroNum);
        // fixedHeroData serves only as this check. Without it, the view is left as it was.
        if (fixedHeroData == null)
        {
            return;
        }

        fcUIUtil.UISpriteAsyncSet(fcUIUtil.GetCostTypeSpriteName(_itemData.costType), _imgCostIcon, fcE_Preload_Type.Main);

        if (_txtHeroName)
        {
            _txtHeroName.text = heroData._name;
        }

        if (_heroDragInfo)
        {
            
            // An owned hero is shown from the player's data, and an unowned one is loaded by key.
            if(_hero_info != null)
            {
                _heroDragInfo.SetData(_hero_info , isFixedHero: true);
            }
            else
            {
                _heroDragInfo.SetData_Async(heroData._key , false);
            }
        }

        if(_goNotOwned)
        {
            _goNotOwned.SetActive(_hero_info == null);
        }

        _purchaseCount = 1;
        if (_txtDescription)
        {
            if(_hero_info != null)
            {
                _txtDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_BuyFixedHero_NormalDescription");
            }
            else
            {
                _txtDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_BuyFixedHero_NotOwnedHeroDescription");
            }
        }

        if (_sliderHeroCardAmount)
        {
            // For an unowned hero the slider is locked, so the count stays at 1.
            _sliderHeroCardAmount.interactable = _hero_info == null ? false : true;
            _sliderHeroCardAmount.minValue = _purchaseCount;
            _sliderHeroCardAmount.maxValue = _shopFixedHeroProductInfo._remain_cnt;
            // Slider.value fires onValueChanged only when the value actually changes. The explicit
            // _SetPurchaseCount call below refreshes the texts even when it does not.
            _sliderHeroCardAmount.value = _sliderHeroCardAmount.minValue;
        }

        _SetPurchaseCount(_purchaseCount);
    }

    protected void _OnHandle_SliderCardCountChanged(float value)
    {
        _SetPurchaseCount((int)value);
    }

    protected void _SetPurchaseCount(int count)
    {
        if (_shopFixedHeroProductInfo == null)
        {
            return;
        }

        // Example: with 5 cards remaining, a request of 0 becomes 1 and a request of 9 becomes 5.
        _purchaseCount = Mathf.Clamp(count, 1, _shopFixedHeroProductInfo._remain_cnt);

        // An unowned hero uses costValue and an owned one uses getCostValue. Example: a unit cost
        // of 50 for 3 cards gives 150, plus the extra from ComputeFixedHeroBuyCost for this
        // rarity, remaining count and purchase count.
        var realCost = _hero_info == null ? _itemData.costValue : _itemData.getCostValue;
        int costValue = (realCost * _purchaseCount) + fcUIUtil.ComputeFixedHeroBuyCost(_itemData.fixedHeroRarity, _shopFixedHeroProductInfo._remain_cnt, _purchaseCount) ;
        // An unaffordable total turns the cost text red and shows the count in red below.
        bool hasEnoughCost = fcPaymentConfirm.CheckCost(_itemData.costType, costValue, false);

        if (_txtCostValue)
        {
            _txtCostValue.text = fcUIUtil.ConvertNumberToString(costValue);
            if(hasEnoughCost)
            {
                _txtCostValue.color = Color.white;
            }
            else
            {
                _txtCostValue.color = Color.red;
            }
        }

        if (_txtHeroCardAmountValue)
        {
            // The text is built through fcGameText's shared calls: SetText loads the template,
            // Replace fills {value} and {max}, and p_temp_text is read last. These steps must stay
            // in this order.
            fcGameText.SetText("UI_Shop_BuyFixedHero_CardAmountValue");
            if(hasEnoughCost)
            {
                fcGameText.Replace("{value}", fcUIUtil.ConvertNumberToString(_purchaseCount));
            }
            else
            {
                fcGameText.Replace("{value}", fcUIUtil.SetColorText(Color.red, fcUIUtil.ConvertNumberToString(_purchaseCount)));
            }
            fcGameText.Replace("{max}", fcUIUtil.ConvertNumberToString(_shopFixedHeroProductInfo._remain_cnt));
            _txtHeroCardAmountValue.text = fcGameText.p_temp_text;
        }
    }

    protected override void _ItemBuy()
    {
        // Guards against a stale count, for example one above a remaining count that has since
        // dropped.
        if (_purchaseCount <= 0 || _purchaseCount > _shopFixedHeroProductInfo._remain_cnt)
        {
            return;
        }

        if (_openHeroKey != _shopFixedHeroProductInfo._hero_key)
        {
            _CloseWindow();
            return;
        }

        // Same formula as in _SetPurchaseCount, so the sent cost matches the cost displayed. Any
        // change must be made in both places.
        var realCost = _hero_info == null ? _itemData.costValue : _itemData.getCostValue;
        int costValue = (realCost * _purchaseCount) + fcUIUtil.ComputeFixedHeroBuyCost(_itemData.fixedHeroRarity, _shopFixedHeroProductInfo._remain_cnt, _purchaseCount) ;
        if (fcPaymentConfirm.CheckCost(_itemData.costType, costValue, true))
        {
            DateTime _ResetDateTime = fcSingleton<fcPlayerInfo>.Instance.shopFixedHeroProductMainInfo._reset_dateTime;
            // A reset time less than 1 second away, or already past, blocks the purchase. Example:
            // a reset 0.5 seconds ahead shows the time-over message and closes the popup.
            if ((_ResetDateTime - DateTime.Now).TotalSeconds <= 1)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Shop_PurchaseTimeOver"), fcE_MESSAGEBOX_TYPE.OK);
                _CloseWindow();
                return;
            }

            // The request carries the product key, the computed cost and the count. A message is
            // then sent to the card pluck popup.
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Purchase.PurchaseShopReq(_itemData._key, costValue, _purchaseCount, 0);
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Shop_List_CardPluck);
        }
    }

    void _ShowHeroInformation()
    {
        // Previews the hero's first active skill at open grade 1 in show-only mode.
        fcDataInfoSkill skillData = _heroDragInfo.characterData.FindSkillData(fcE_SKILL_TYPE.Active, 0);

        fcUI_SkillInfoPopup.SkillInfo skillInfo = new fcUI_SkillInfoPopup.SkillInfo();
        skillInfo._skill_data = skillData;
        skillInfo._hero_key = _heroDragInfo.characterData._key;
        skillInfo._open_grade = 1;
        skillInfo._isJustShow = true;

        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_List_Preview_Skill, skillInfo);
    }

    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        // Sub types not listed here are ignored.
        fcE_Sub_Type eType = (fcE_Sub_Type)ui_info._sub_type;

        switch (eType)
        {
            case fcE_Sub_Type.UpdateRenderInfo:
                _UpdateRenderInfo();
                break;

            case fcE_Sub_Type.Refresh:
                _RefreshInfo();
                break;
        }
    }
    #endregion
}

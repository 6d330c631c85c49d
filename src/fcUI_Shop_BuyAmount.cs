/*
 * Popup that lets the player choose how many units of a shop product to buy with a slider. OnAwake
 * finds the child widgets by name and wires the buttons and the slider. _OpenUI loads the product,
 * resets the count to 1, caps the slider and fills in the texts. Every slider move runs _CalCost,
 * which keeps _purchase_Count and the cost and amount texts in step. Ok goes on to _ItemBuy, and
 * Cancel, Close and the cover image all route to the cancel handler.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class fcUI_Shop_BuyAmount : fcUI_Shop_BuyPopupBase
{
    Text _textName;
    Text _textDesc;
    Text _textAmount;
    Image _imageCost;
    Image _imageIcon;
    Text _textCost;
    fcUIButton _buttonOk;
    fcUIButton _buttonCancel;

    private Slider _amountSlider;
    /// <summary>
    /// Slider ceiling used when the product has no daily purchase limit.
    /// </summary>
    private readonly int MAX_AMOUNT = 100;

    #region Inhited
    public override fcE_UI_Type p_ui_type
    {
        get { return fcE_UI_Type.Popup_Shop_List_BuyAmount; }
    }

    protected override void OnAwake()
    {
        fcUIUtil.FindComponent<Text>(this.gameObject, "ProductName", ref _textName, false);
        fcUIUtil.FindComponent<Text>(this.gameObject, "Desc", ref _textDesc, false);
        fcUIUtil.FindComponent<Text>(this.gameObject, "AmountText", ref _textAmount, false);
        GameObject goPrice = fcUIUtil.FindChild(this.gameObject, "Price");
        fcUIUtil.FindComponent<Image>(goPrice, "Icon", ref _imageCost, false);
        fcUIUtil.FindComponent<Text>(goPrice, "Text", ref _textCost, false);
        _imageIcon = fcUIUtil.FindComponent<Image>(this.gameObject, "ItemIcon");
        _buttonOk = fcUIUtil.FindComponent<fcUIButton>(this.gameObject, "Btn_OK");
        _buttonOk.onClick.AddListener(OnClick_Button_Ok);
        fcUIUtil.SetGameTextToChild(_buttonOk.gameObject, "Text", "UI_SYSTEM_Buy");
        _buttonCancel = fcUIUtil.FindComponent<fcUIButton>(this.gameObject, "Btn_Cancel");
        _buttonCancel.onClick.AddListener(OnClick_Button_Cancel);
        fcUIUtil.SetGameTextToChild(_buttonCancel.gameObject, "Text", "UI_SYSTEM_Cancel");

        // Close and CoverImage are optional. When present, each behaves like Cancel.
        fcUIButton _closeButton = fcUIUtil.FindComponent<fcUIButton>(this.gameObject, "Btn_Close");
        if (_closeButton != null)
        {
            _closeButton.onClick.AddListener(OnClick_Button_Cancel);
        }

        fcUIButton _closeButton2 = fcUIUtil.FindComponent<fcUIButton>(this.gameObject, "CoverImage");
        if (_closeButton2 != null)
        {
            _closeButton2.onClick.AddListener(OnClick_Button_Cancel);
        }

        this._amountSlider = fcUIUtil.FindComponent<Slider>(this.gameObject, "Slider");
        if (this._amountSlider != null)
        {
            // Each slider change recomputes the count and the displayed cost.
            this._amountSlider.onValueChanged.AddListener(this._CalCost);
        }
        _textDesc.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_BuyFixedHero_NormalDescription");
        _DefaultSetting();
    }

    protected override void _OpenUI(object param)
    {
        _purchase_Count = 1;
        // The same param is read as both the base type, which supplies the effect resource, and
        // the full shop data. Anything that is not fcDataInfoShop closes the window without
        // showing it.
        _itemDataBase = param as fcDataInfoShopBase;
        _itemData = param as fcDataInfoShop;

        if (_itemData == null)
        {
            _CloseWindow();
            return;
        }

        _textName.text = _itemData._product_name;
        fcUIUtil.UISpriteAsyncSet(_itemData._product_res_img, _imageIcon, fcE_Preload_Type.Main);

        fcUIUtil.UISpriteAsyncSet(fcUIUtil.GetCostTypeSpriteName(_itemData.costType), _imageCost, fcE_Preload_Type.Main);

        // The previous effect is destroyed first, so reopening does not stack effects on the icon.
        if (_productEffect != null)
        {
            DestroyObject(_productEffect.gameObject);
        }
        _productEffect = fcUIUtil.CreateScrollItemUIEffect(_itemDataBase._res_eff, _imageIcon.gameObject);

        // The slider bounds are set before _CalCost so the amount text shows the new maximum.
        _SetMaxSlier();
        _CalCost(_purchase_Count);

        this.gameObject.SetActive(true);
        this.SetAsLastSibling(true);
    }



    /// <summary>
    /// Sets the slider maximum to the largest count that is both within the purchase limit and
    /// affordable.
    /// </summary>
    private void _SetMaxSlier()
    {
        int maxBuyCount = 1;
        // With a daily limit, the remaining allowance is the limit minus the count already bought
        // this term. Example: a limit of 5 with 2 bought gives 3, and with no term record the full
        // 5 applies.
        if (_itemData.dailyCount_num > 0)
        {
            var termInfo = fcSingleton<fcPlayerInfo>.Instance.GetShopTermInfo(_itemData._key);
            if (termInfo != null)
            {
                maxBuyCount = _itemData.dailyCount_num - termInfo._buy_cnt;
            }
            else
            {
                maxBuyCount = _itemData.dailyCount_num;
            }
        }
        else
        {
            maxBuyCount = MAX_AMOUNT;
        }

        int maxAmount = 0;
        // Tries counts from 1 upward and stops at the first total cost CheckCost rejects. Example:
        // costValue 100 with 100, 200 and 300 accepted but 400 rejected gives maxAmount 3.
        for (int i = 1; i <= maxBuyCount; ++i)
        {
            if (fcPaymentConfirm.CheckCost(_itemData.costType, i * _itemData.costValue, false))
            {
                maxAmount = i;
            }
            else
            {
                break;
            }
        }

        this._amountSlider.maxValue = maxAmount;
        // When nothing is affordable, maxAmount is 0 and minValue and value are left as they were.
        if (maxAmount > 0)
        {
            this._amountSlider.minValue = 1;
            this._amountSlider.value = 1;
        }
    }
 
    private void _CalCost(float value)
    {
        int CostValue = _itemData.costValue;
        // The cast truncates toward zero, so 2.9 becomes 2.
        this._purchase_Count = (int)value;
        string maxValueString = ((int)this._amountSlider.maxValue).ToString();
        _textCost.text = fcUIUtil.ConvertNumberToString<int>(CostValue * _purchase_Count);

        // Example: 3 selected out of a maximum of 7 shows "3/7".
        _textAmount.text = string.Format("{0}/{1}", _purchase_Count.ToString(), maxValueString);
    }

    private void OnClick_Button_Ok()
    {
        _ItemBuy();
    }

    public void SetText(string txt, TextAnchor anchor = TextAnchor.MiddleCenter)
    {
        // An empty string leaves the amount text as it is.
        if (_textAmount && txt != string.Empty)
        {
            _textAmount.text = txt;
            _textAmount.alignment = anchor;
            _textAmount.gameObject.SetActive(true);
        }
    }

    public void SetSoldOut(bool soldout)
    {
        _buttonOk.interactable = !soldout;
        this._amountSlider.interactable = !soldout;

        // Marking the item sold out disables both Buy and the slider. The amount text is replaced
        // with the sold-out message before the slider value is set to 0.
        if(soldout)
        {
            _textAmount.text = fcSingleton<fcGameText>.Instance.GetText("UI_ShopItem_SoldOut");
            this._amountSlider.value = 0;
        }
    }
    #endregion
}

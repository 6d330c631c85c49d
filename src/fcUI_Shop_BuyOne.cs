/*
 * Shows the purchase popup for a single shop product. For jewel products, _OpenUI takes the name
 * and icon from the player's jewel shop entry; for other products it uses the product's own name,
 * image and effect. It then sets the price through the base class and activates the popup. Only a
 * found jewel entry enables the item button, whose press and release show and close a tooltip with
 * the jewel's texts. SetText and SetSoldOut adjust the amount label and buy button on an opened
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_Shop_BuyOne : fcUI_Shop_BuyPopupBase
{
    Text				_txtName = null;
    Image               _imgItem = null;
    Image               _imgGrade = null;
    Text				_txtAmount = null;

    Image				_imageCost = null;	
    Text				_textCost = null;

	fcUIButton			_buttonOk = null;	
	fcUIButton			_buttonCancel = null;
    fcUIButton          _buttonItem = null;
	
	/// <summary>
	/// Set only on the jewel path of _OpenUI; otherwise they keep the last jewel's texts.
	/// </summary>
	string				_tooltip_title	= string.Empty;
	string				_tooltip_desc	= string.Empty;

    public override fcE_UI_Type p_ui_type
    {
        get{ return fcE_UI_Type.Popup_Shop_List_BuyOne; }
    }
    
    protected override void OnAwake()
    {
        fcUIUtil.FindComponent<Text>(gameObject, "ProductName", ref _txtName, false);
        fcUIUtil.FindComponent<Image>(gameObject, "ItemIcon",  ref _imgItem, false);
        fcUIUtil.FindComponent<Image>(gameObject, "ItemGrade", ref _imgGrade, false);
        if (_imgGrade) _imgGrade.gameObject.SetActive(false);

        fcUIUtil.FindComponent<Text>(gameObject, "Amount", ref _txtAmount, false);
        if (_txtAmount) _txtAmount.gameObject.SetActive(false);

        GameObject costObj = fcUIUtil.FindChild(gameObject, "Price");
        fcUIUtil.FindComponent<Image>(costObj, "Icon", ref _imageCost, false);
        fcUIUtil.FindComponent<Text>(costObj, "Text", ref _textCost, false);

        _buttonOk = fcUIUtil.FindComponent<fcUIButton>(gameObject, "Btn_OK");
        _buttonOk.onClick.AddListener(OnClick_Button_Ok);
        fcUIUtil.SetGameTextToChild(_buttonOk.gameObject, "Text", "UI_SYSTEM_Buy");

        _buttonCancel = fcUIUtil.FindComponent<fcUIButton>(gameObject, "Btn_Cancel");
        _buttonCancel.onClick.AddListener(OnClick_Button_Cancel);
        fcUIUtil.SetGameTextToChild(_buttonCancel.gameObject, "Text", "UI_SYSTEM_Cancel");

        fcUIButton button = fcUIUtil.FindComponent<fcUIButton>(gameObject, "Btn_Close");
        if (button != null)
        {
            button.onClick.AddListener(OnClick_Button_Cancel);
        }

        button = fcUIUtil.FindComponent<fcUIButton>(gameObject, "CoverImage");
        if (button != null)
        {
            button.onClick.AddListener(OnClick_Button_Cancel);
        }

        _buttonItem   = fcUIUtil.FindComponent<fcUIButton>(gameObject, "Item");
        _buttonItem.onPressDown.AddListener(_ShowToolTip);
        _buttonItem.onPressUp.AddListener(_CloseTooltip);
        
        _DefaultSetting();
    }

    protected override void _OpenUI(object param)
    {
        _itemDataBase = param as fcDataInfoShopBase;
        
        if (_txtAmount) _txtAmount.gameObject.SetActive(false);
        // Reset on every opening, so the tooltip button stays off unless the jewel branch finds
        // its product info.
        _buttonItem.interactable = false;

        // If the jewel entry is missing, the name, icon and tooltip texts keep their values from
        // the previous opening.
        if (_itemDataBase._product_type == ProductType.Jewel)
        {
            if (_productEffect != null)
            {
                UnityEngine.Object.DestroyObject(_productEffect.gameObject);
                _productEffect = null;
            }

            ShopJewelProductInfo info = fcSingleton<fcPlayerInfo>.Instance.GetJewelShopProduct(_itemDataBase._key);
            if (info != null)
            {
                // The rarity string is prefixed to the localized jewel type name, and the same
                // rarity also picks the icon.
                string strText = fcUIUtil.GetRarityString((ITEM_RARITY_TYPE)info._rarity);
                _txtName.text  = strText + fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_JewelType_{0}", info._jeweltype.ToString()));
                fcUIUtil.UISpriteAsyncSet(fcUIUtil.GetJewelTypeIcon(info._jeweltype, (ITEM_RARITY_TYPE)info._rarity), _imgItem);
                _buttonItem.interactable = true;

				_tooltip_title = fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_JewelType_{0}", info._jeweltype.ToString()));
				_tooltip_desc = fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_RewardDrag_Description_Jewel_{0}_All", info._jeweltype.ToString()));
		    }
        }
        else if (_itemDataBase._product_res_img != string.Empty)
        {
            _txtName.text = _itemDataBase._product_name;

            if (_imgItem)
            {
                fcUIUtil.UISpriteAsyncSet(_itemDataBase._product_res_img, _imgItem);

                if (_productEffect != null)
                {
                    UnityEngine.Object.DestroyObject(_productEffect.gameObject);
                }

                _productEffect = fcUIUtil.CreateScrollItemUIEffect(_itemDataBase._res_eff, _imgItem.gameObject);
            }
        }

        SetBaseCost(ref _textCost, ref _imageCost);

        gameObject.SetActive(true);
        SetAsLastSibling(true);
    }

    public void SetText(string txt, TextAnchor anchor = TextAnchor.MiddleCenter)
    {
        // An empty txt changes nothing, and since _OpenUI hides the label, the label shows only
        // after a non-empty call.
        if (_txtAmount && txt != string.Empty)
        {
            _txtAmount.text = txt;
            _txtAmount.alignment = anchor;
            _txtAmount.gameObject.SetActive(true);
        }
    }

    public void SetSoldOut(bool soldout)
    {
        _buttonOk.interactable = !soldout;
        // Only the label text is written: the label stays hidden unless SetText made it visible,
        // and passing false re-enables buying without clearing the text.
        if (soldout)
        {
            _txtAmount.text = fcSingleton<fcGameText>.Instance.GetText("UI_ShopItem_SoldOut");
        }
    }

    void OnClick_Button_Ok()
    {
        _ItemBuy();
    }

    void _ShowToolTip()
	{
		Vector3 tooltipPos = _buttonItem.gameObject.GetComponent<RectTransform>().anchoredPosition;
		// Places the tooltip 150 units above the item button's anchored position; for example, a
		// button at y 200 puts the tooltip at y 350.
		tooltipPos.y += 150.0f;

        fcUI_PlayerTooltip.p_instance.ShowTooltip(fcE_REWARD_TYPE.Item_Key, tooltipPos, _tooltip_title, _tooltip_desc);
    }

	void _CloseTooltip()
	{
        fcUI_PlayerTooltip.p_instance.CloseTooltip(false);
    }
}

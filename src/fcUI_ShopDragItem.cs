/*
 * One item tile in a shop list. Awake finds its child texts and images by name and adds a Button
 * whose click opens a purchase popup; SetData fills the tile from a shop record. OnClick reads
 * _data, so SetData has to run before the first click.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_ShopDragItem : MonoBehaviour
{
    Text _textName;
    Image _imageItem;
    Image _imagePrice;
    Text _textPrice;

    GameObject _goEvent;
    Text _textEvent;

    GameObject _goTime;
    Text _textTime;

    fcDataInfoShop _data;



    void Awake()
    {
        GameObject goRibbonName = fcUIUtil.FindChild(gameObject, "TitleRibbon");
        fcUIUtil.FindComponent<Text>(goRibbonName, "Text", ref _textName, false);
        fcUIUtil.FindComponent<Image>(gameObject, "IconPosition", ref _imageItem, false);

        GameObject goPriceBg = fcUIUtil.FindChild(gameObject, "PriceBG");

        fcUIUtil.FindComponent<Image>(goPriceBg, "PaymentIcon", ref _imagePrice, false);
        fcUIUtil.FindComponent<Text>(goPriceBg, "Amount", ref _textPrice, false);

        _goEvent = fcUIUtil.FindChild(gameObject, "EventTag");
        fcUIUtil.FindComponent<Text>(_goEvent, "EventLabel", ref _textEvent, false);

        _goTime = fcUIUtil.FindChild(gameObject,"Time");
        fcUIUtil.FindComponent<Text>(_goTime, "Text", ref _textTime, false);

        // The Button is added at runtime, so the prefab does not need to carry one.
        Button buttonData = gameObject.AddComponent<Button>();
        buttonData.onClick.AddListener(OnClick);
    }

    /// <summary>
    /// Sets the name, price, item icon and cost-type sprite; both sprites load asynchronously. The
    /// event tag and time children found in Awake are not touched here.
    /// </summary>
    public void SetData(fcDataInfoShop data)
    {
        _data = data;

        _textName.text = data._product_name;

        fcUIUtil.UISpriteAsyncSet(data._product_res_img, _imageItem, fcE_Preload_Type.Main, null);
        _textPrice.text = data.costValue.ToString();
        fcUIUtil.UISpriteAsyncSet(fcUIUtil.GetCostTypeSpriteName(data.costType,0), _imagePrice, fcE_Preload_Type.Main, null);
    }

    /// <summary>
    /// singleSell chooses the buy-one popup over the amount popup; both receive the same record.
    /// </summary>
    public void OnClick()
    {
        if (_data.singleSell)
        {
            fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Shop_List_BuyOne, _data, fcE_Canvas_SortOrder.Popup);
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Shop_List_BuyAmount, _data, fcE_Canvas_SortOrder.Popup);
        }
    }
}

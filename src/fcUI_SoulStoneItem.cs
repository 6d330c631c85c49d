/*
 * Shows a hero's icon and an amount: Awake finds the HeroIcon image and AmountText text among the
 * children, and SetData looks up the hero by key, starts the async icon load and writes the
 * amount, doing nothing when the key has no hero data.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_SoulStoneItem : MonoBehaviour
{
    private Image _heroIcon;
    private Text _amountText;

    private void Awake()
    {
        _heroIcon = fcUIUtil.FindComponent<Image>(gameObject, "HeroIcon");
        _amountText = fcUIUtil.FindComponent<Text>(gameObject, "AmountText");
    }

    public void SetData(ushort heroKey, uint itemAmount)
    {
        var heroInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(heroKey, fcE_DATAINFO_TYPE.Hero);
        if (heroInfo == null)
            return;

        if (_heroIcon)
            fcUIUtil.UISpriteAsyncSet(heroInfo._icon, _heroIcon, fcE_Preload_Type.None);

        _amountText.text = itemAmount.ToString();
    }
}

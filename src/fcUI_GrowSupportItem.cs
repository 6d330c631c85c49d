/*
 * Shows one step of the growth-support list. Each row shows the level it requires, a numbered
 * title and the first reward of its reward group. Init sets the fixed content once per row.
 * SetData then applies the claimed state and product key from the player's growth info. A click
 * sends a reward claim for this product and step when the player's level is high enough, and shows
 * an error message box otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_GrowSupportItem : MonoBehaviour
{
    fcShopGrowthPackageInfo _packgeInfo;

    [SerializeField]
    private Text _playerLevel;
    [SerializeField]
    private Text _title;
    [SerializeField]
    private Image _rewardIcon;
    [SerializeField]
    private Text _rewardAmount;
    [SerializeField]
    private fcUIButton _getRewardBtn;

    [SerializeField]
    private Image _cover;
    [SerializeField]
    private Image _completeIcon;

    private int _index;
    /// <summary>
    /// Stored by SetData and cast to short for the claim request, so the claim uses the product key
    /// from the latest SetData call.
    /// </summary>
    private int _productkey;

    public void Init(int index,fcShopGrowthPackageInfo info)
    {
        _packgeInfo = info;
        _index = index;

        if (_packgeInfo == null)
            return;

        _playerLevel.text = _packgeInfo._level.ToString();

        string titleText = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_GrowSupportPopup_ItemTitle");
        // The title's step is one-based. Index 0 shows step 1, and {Level} reuses the level text
        // written above.
        titleText = titleText.Replace("{Step}", (_index+1).ToString());
        titleText = titleText.Replace("{Level}", _playerLevel.text);
        _title.text = titleText;
        
       
        var rewardGroupList = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(info._rewardGroupKey);
        if (rewardGroupList == null)
            return;

        // Only the first reward in the group is shown. For an empty group the icon and amount keep
        // their prefab values.
        if(rewardGroupList.Count > 0)
        {
            _rewardIcon.sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetRewardTypeSpriteName(rewardGroupList[0]));
            _rewardAmount.text ="x"+ rewardGroupList[0]._rewardValue.ToString();
        }

        _getRewardBtn.onClick.AddListener(_OnClickGetReward);

    }

    public void SetData(bool rewarded, int productkey)
    {
        _productkey = productkey;
        _getRewardBtn.interactable = !rewarded;
        // The cover and complete icon follow the claimed flag. Button interactivity is decided
        // again by the level check below.
        _completeIcon.enabled = rewarded;
        _cover.enabled = rewarded;

        // The button's final state depends only on player level, so a claimed step whose level is
        // reached keeps an interactable button.
        _getRewardBtn.interactable = (fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level >= _packgeInfo._level);

    }

    void _OnClickGetReward()
    {
        // Level is checked again on click. The step index is sent as a byte and the product key as
        // a short.
        if (fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level >= _packgeInfo._level)
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Purchase.GetCashShopAccountGrowthRewardReq((short)_productkey, (byte)_index);
        else
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Shop_GrowthPackageErr1"), fcE_MESSAGEBOX_TYPE.OK);
        
       
    }
}

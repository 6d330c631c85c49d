/*
 * Shows one outpost reward step: a step label built from the row index, plus two reward icons with
 * amounts for a given weekday. SetData asks fcUIUtil.GetContentsRewardOutPost for a main reward
 * and a list of further rewards, and fills the view only when that call returns true. The key
 * overload, which UpdateItem uses when the row is recycled, reloads the data by key and reuses the
 * last weekday stored.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_OutpostRewardItem : ScrollItem
{
    [SerializeField]
    private Text        _txtStep;

    [SerializeField]
    private Image       _imgRewardIcon1;
    [SerializeField]
    private Text        _txtReward1;

    [SerializeField]
    private Image       _imgRewardIcon2;
    [SerializeField]
    private Text        _txtReward2;

    /// <summary>
    /// Count means no day has been set yet. The key overload passes this stored day along.
    /// </summary>
    private fcUI_OutpostRewardPopup.eDay  _eDay = fcUI_OutpostRewardPopup.eDay.Count;

    public void SetData(fcDataInfoOutpostReward data, fcUI_OutpostRewardPopup.eDay eDay)
    {
        _eDay = eDay;

        if (data != null)
        {
            if (_txtStep)
            {
                string strStage = fcSingleton<fcGameText>.Instance.GetText("UI_Outpost_Step");
                // Replaces {Step} with the one-based row index, so index 0 shows step 1.
                _txtStep.text = strStage.Replace("{Step}", (index + 1).ToString());
            }


            fcDataInfoReward rewardData = null;
            List<fcDataInfoReward> lstRewardData = null;

            if(fcUIUtil.GetContentsRewardOutPost(data, eDay, out rewardData, out lstRewardData) == true)
            {
                if (_imgRewardIcon1)
                {
                    _imgRewardIcon1.sprite = fcUIUtil.GetRewardSprite(rewardData._rewardType, rewardData._rewardKey);
                }
                if (_txtReward1)
                {
                    _txtReward1.text = rewardData._rewardValue.ToString();
                }

                // With exactly one extra reward, the second icon uses that reward's sprite.
                // Otherwise it uses a fixed sprite loaded by name.
                if (lstRewardData.Count == 1)
                {
                    if (_imgRewardIcon2)
                    {
                        _imgRewardIcon2.sprite = fcUIUtil.GetRewardSprite(lstRewardData[0]._rewardType, lstRewardData[0]._rewardKey);
                    }
                }
                else
                {
                    if (_imgRewardIcon2)
                    {
                        _imgRewardIcon2.sprite = fcResourceManager.Load<Sprite>("UI_Item_Hardnium_013");
                    }
                }
                if (_txtReward2)
                {
                    // The amount always comes from the first extra reward, whatever the count.
                    _txtReward2.text = lstRewardData[0]._rewardValue.ToString();
                }
            }
        }
    }

    public void SetData(int key)
    {
        SetData(fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoOutpostReward>(key, fcE_DATAINFO_TYPE.OutpostReward), _eDay);
    }

    public override void UpdateItem(ulong key)
    {
        SetData((int)key);
    }
}

/*
 * Shows a world boss popup that switches between a ranking panel and a reward table. OnAwake must
 * run first, since it loads both row prefabs and caches every panel, button and label by child
 * name. Opening as Rank only sends a rank request through the network handler, so drawing the rank
 * panel is left to a later UpdateUi_List(PopupType.Rank) call. Opening as Reward fills the reward
 * table from WorldBossReward data on the first open and only resets its scroll rate on later
 * opens. The two toggle handlers take the same two paths.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class fcUI_Battle_WorldBoss_Popup : fcUI_PopupBase
{
    /// <summary>
    /// Count has no branch in _OpenUI or UpdateUi_List, so passing it only runs the base open.
    /// </summary>
    public enum PopupType
    {
        Rank,
        Reward,

        Count
    }

    private fcUIButton _closeButton;
    private fcUIButton _coverButton;
    private Text _titleText;

    private GameObject _rankPanel;
    private RectTransform _rankScroll;
    private GameObject _rankItemPrefeb;

    private GameObject _rewardPanel;
    private RectTransform _rewardScroll;
    private fcUI_ScrollRect _rewardScrollRect;
    private GameObject _rewardItemPrefeb;

    private Text _txtEmptyRank;

    private fcUI_ScrollRect _scroll;
    private fcUI_WorldBossRankGroupItem _bossRankGroup;

    public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_Mission_WorldBoss_Info; } }

    protected override void OnAwake()
    {
        _rankItemPrefeb = fcResourceManager.LoadPrefab("UIB_WorldbossRankingItem");
        _rewardItemPrefeb = fcResourceManager.LoadPrefab("UIB_WorldbossRewardItem");

        GameObject mainPanel = fcUIUtil.FindChild(gameObject, "Main");
        _closeButton = fcUIUtil.FindComponent<fcUIButton>(mainPanel, "Btn_Cancel");
        // The cancel button and the full-screen cover both close the popup through the same
        // handler.
        _closeButton.onClick.AddListener(_CloseWindow);

        _coverButton = fcUIUtil.FindComponent<fcUIButton>(gameObject, "CoverImage");
        _coverButton.onClick.AddListener(_CloseWindow);
        _titleText = fcUIUtil.FindComponent<Text>(mainPanel, "TitleText");

        _rankPanel = fcUIUtil.FindChild(gameObject, "RankingPanel");
        _txtEmptyRank = fcUIUtil.FindComponent<Text>(_rankPanel, "EmptyRankText");
        _rankScroll = fcUIUtil.FindComponent<RectTransform>(_rankPanel, "Scroll_RankingItem");
        _scroll = fcUIUtil.FindComponent<fcUI_ScrollRect>(_rankPanel, "Scroll_Ranking");
        // The rank group component sits on the same object as _rankScroll, "Scroll_RankingItem".
        _bossRankGroup = fcUIUtil.FindComponent<fcUI_WorldBossRankGroupItem>(_rankPanel, "Scroll_RankingItem");
        
        // The lock text is set only when the empty-rank label exists under the ranking panel.
        if (_txtEmptyRank)
        {
            _txtEmptyRank.text = fcSingleton<fcGameText>.Instance.GetText("UI_RankingBoard_Lock");            
        }

        _rewardPanel = fcUIUtil.FindChild(gameObject, "RewardPanel");
        _rewardScroll = fcUIUtil.FindComponent<RectTransform>(_rewardPanel, "Scroll_RewardItem");
        _rewardScrollRect = fcUIUtil.FindComponent<fcUI_ScrollRect>(_rewardPanel, "Scroll_Reward");
    }

    protected override void _OpenUI(object param)
    {
        base._OpenUI(param);
        // This unboxes param, so a null param throws NullReferenceException and a param boxing any
        // other value type throws InvalidCastException.
        PopupType popupType = (PopupType)param;
        if (popupType == PopupType.Rank)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_WorldBoss.GetWorldBossRankReq();
        }
        else if (popupType == PopupType.Reward)
        {
            UpdateUi_List(PopupType.Reward);
        }
        
    }

    public void UpdateUi_List(PopupType popupType)
    {
        switch (popupType)
        {
            case PopupType.Rank:
                _rankPanel.gameObject.SetActive(true);
                _rewardPanel.gameObject.SetActive(false);
                
                _titleText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_ShowRank");

                // The list is refreshed before its count is read, so the content size and the
                // empty label both use the new count, and the label shows only when that count is
                // 0.
                _bossRankGroup.RefreshList();
                _scroll.UpdateContentObjectSize(_bossRankGroup, _bossRankGroup.p_RankCount, 1f);
                fcUIUtil.SetActive(_txtEmptyRank, _bossRankGroup.p_RankCount == 0);
                break;

            case PopupType.Reward:
                _rankPanel.gameObject.SetActive(false);
                _rewardPanel.gameObject.SetActive(true);
                _titleText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_ShowReward");

                // Existing children mean the rows were built on an earlier open; the data is not
                // read again, and only the scroll rate is reset.
                if (_rewardScroll.childCount > 0)
                {
					_rewardScrollRect.contentScrollRate = 0f;
                }
                else
                {
                    // This reloads the prefab if the reference cached in OnAwake is missing.
                    if (null == _rewardItemPrefeb)
                    {
                        _rewardItemPrefeb = fcResourceManager.LoadPrefab("UIB_WorldbossRewardItem");
                    }
                    fcUIUtil.DestroyChildren(_rewardScroll.transform);

                    Dictionary<int, fcDataInfoBase> dataInfoList = fcSingleton<fcDataManager>.Instance.GetDataInfoList(fcE_DATAINFO_TYPE.WorldBossReward);

                    string topFormat = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_Rank");
                    // The row index i sets the name suffix ("RewardItem_0", "RewardItem_1", …),
                    // the crown and the stripe.
                    int i = 0;
                    foreach (var info in dataInfoList.Values)
                    {
                        GameObject go = null;
                        fcUIUtil.CreateUIInstanceObject(out go, _rewardItemPrefeb, _rewardScroll.gameObject, "RewardItem_" + i);

                        Text rankingDesc = fcUIUtil.FindComponent<Text>(go, "RankingDesc");
                        Text carat = fcUIUtil.FindComponent<Text>(go, "CaratAmount");
                        Text gold = fcUIUtil.FindComponent<Text>(go, "GoldAmount");
                        Image goldIcon = fcUIUtil.FindComponent<Image>(go, "GoldIcon");
                        Image crown = fcUIUtil.FindComponent<Image>(go, "Crown");
                        GameObject goDarkBG = fcUIUtil.FindChild(go, "DarkBG");

                        if (0 <= i && i <= 2) // 1 ~ 3위
                        {
                            // i = 0 loads "UI_Crown01" and i = 2 loads "UI_Crown03"; from i = 3
                            // on, the crown is hidden.
                            crown.sprite = fcResourceManager.Load<Sprite>("UI_Crown0" + (i + 1));
                        }
                        else
                        {
                            crown.gameObject.SetActive(false);
                        }
                        // Rows 0, 2, 4 … show the dark background, so rows alternate.
                        goDarkBG.SetActive(i % 2 == 0);

                        // This uses an as-cast, so every entry in the list must be an
                        // fcDataInfoWorldBossReward, or the switch below reads through null.
                        fcDataInfoWorldBossReward rewardData = info as fcDataInfoWorldBossReward;

                        switch (rewardData._rankType)
                        {
                            case WorldBossRankType.Ranking:
                                // Each end of the range is put into the same "{rank}" format; min
                                // 4 and max 10 give format(4) + "~" + format(10), and min = max =
                                // 1 gives format(1) alone.
                                if (rewardData._minRank == rewardData._maxRank)
                                {
                                    rankingDesc.text = topFormat.Replace("{rank}", rewardData._maxRank.ToString());
                                }
                                else
                                {
                                    rankingDesc.text = topFormat.Replace("{rank}", rewardData._minRank.ToString()) + "~" + topFormat.Replace("{rank}", rewardData._maxRank.ToString());
                                }
                                break;

                            // Ratio bounds are shown as percentages; min 0 and max 5 give "5%",
                            // and min 5 and max 10 give "5%~10%".
                            case WorldBossRankType.Ratio:
                                if (rewardData._minRank == 0)
                                {
                                    rankingDesc.text = rewardData._maxRank.ToString() + "%";
                                }
                                else
                                {
                                    rankingDesc.text = rewardData._minRank.ToString() + "%" + "~" + rewardData._maxRank.ToString() + "%";
                                }
                                break;
                        }

                        // Only _reward0 is shown, in the carat field; the gold text and icon are
                        // hidden on every row.
                        carat.text = fcUIUtil.ConvertNumberToString(rewardData._reward0);

                        goldIcon.gameObject.SetActive(false);
                        gold.gameObject.SetActive(false);
                        i++;
                    }
                    
                    // The scroll content is resized once, after all rows exist, and only then is
                    // the scroll rate reset.
                    fcUIUtil.ResizeVerticalScroll(_rewardScroll, 6);
                    _rewardScrollRect.contentScrollRate = 0f;
                }
                break;

        }
    }

    /// <summary>
    /// This acts only on selection, so a deselect does nothing, and each selection sends a new rank
    /// request.
    /// </summary>
    private void _OnValueChanged_Rank(bool selected, Toggle toggle)
    {
        if (selected)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_WorldBoss.GetWorldBossRankReq();
        }
    }

    private void _OnValueChanged_Reward(bool selected, Toggle toggle)
    {
        if (selected)
        {
            // Reselecting Reward rebuilds nothing once the rows exist; it only resets the scroll
            // rate.
            UpdateUi_List(PopupType.Reward);
        }
    }
}

/*
 * Opens a reward list from either a fcStageRewardPopupInfo or a raw List<int> of group keys and
 * passes both to the scroll rect. Closing resets auto scroll and the tooltip, and starting a drag
 * closes the tooltip.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;


public class fcStageRewardPopupInfo
{
    /// <summary>
    /// True by default, so this wrapper shows counts unless it is set false, while a raw key list
    /// never does.
    /// </summary>
    public bool _showCount = true;
    public List<int> _rewardGroupKeys = new List<int>();

    public fcStageRewardPopupInfo(List<int> groupkeys)
    {
        // Copies the keys, so later changes to the caller's list don't reach the popup.
        _rewardGroupKeys = new List<int>(groupkeys);
    }
}

public class fcUI_StageRewardPopup : fcUI_PopupBase
{
    [SerializeField]
    fcUIButton _btnCoverBackground = null;
    [SerializeField]
    GameObject _goToolTipLayer = null;
    [SerializeField]
    fcUI_StageRewardScrollRect _scrollRect = null;

    public override fcE_UI_Type p_ui_type
    {
        get
        {
            return fcE_UI_Type.Popup_Common_StageInfo_Reward;
        }
    }

    protected override void OnAwake()
    {
        if (_scrollRect != null)
        {
            _scrollRect.listenerBeginDrag.AddListener(_OnHandleBeginDrag);
        }

        if (_btnCoverBackground != null)
        {
            _btnCoverBackground.onClick.AddListener(_CloseWindow);
        }
    }

    protected override void _OpenUI(object param)
    {
        base._OpenUI(param);

        //param : List<int> or fcStageRewardPopupInfo
        List<int> groupKeys = null;
        bool showCount = false;

        var rewardPopupInfo = param as fcStageRewardPopupInfo;

        if (rewardPopupInfo != null)
        {
            showCount = rewardPopupInfo._showCount;
            groupKeys = rewardPopupInfo._rewardGroupKeys;
        }
        else 
        {
            // Any other param type throws here; a null param leaves groupKeys null, which the
            // scroll rect ignores.
            groupKeys = (List<int>)param;
        }

        if (_scrollRect != null)
        {
            // Set before the keys, because the position is copied into slots while they are
            // filled.
            _scrollRect.SetTooltipPos(_goToolTipLayer.transform.localPosition);
            _scrollRect.SetRewardGroupKeyList(groupKeys, showCount);
        }
    }

    protected override void _CloseWindow()
    {
        base._CloseWindow();

        if (_scrollRect != null)
        {
            _scrollRect.SetAutoScrollRate(0f, true);
        }

        fcUI_PlayerTooltip.p_instance.CloseTooltip(true);
    }

    void _OnHandleBeginDrag(fcUI_ScrollRect scrollRect)
    {
        fcUI_PlayerTooltip.p_instance.CloseTooltip();
    }
}

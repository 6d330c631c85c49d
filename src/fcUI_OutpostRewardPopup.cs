/*
 * Lists outpost rewards filtered by weekday through seven toggle tabs. OnAwake labels each tab
 * with text keyed by its index and hooks it so that turning the tab on refreshes the list for that
 * day. _OpenUI turns on the tab for the player's current outpost weekday. Refreshing resizes the
 * scroll content, resets the scroll and grid positions, and then rebuilds the rows.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_OutpostRewardPopup : fcUI_PopupBase
{
    /// <summary>
    /// Sun through Sat map to tab indexes 0 to 6. Count is the number of tabs and also the unset
    /// value for reward items.
    /// </summary>
    public enum eDay
    {
        Sun,
        Mon,
        Tue,
        Wed,
        Thur,
        Fri,
        Sat,
        Count
    }

	[SerializeField]	private fcUIButton		_btnCover 	= null;
	[SerializeField]	private fcUIButton		_btnClose	= null;

    [SerializeField]	private fcUI_ScrollRect			_scrollRect = null;
    [SerializeField]	private fcUI_OutpostRewardGroupItem	_groupItem = null;
    [SerializeField]	private fcUIToggle[]				_tabDay = new fcUIToggle[(int)eDay.Count];

    public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_Mission_Outpost_RewardPopup; } }
    
    protected override void OnAwake()
    {
        base.OnAwake();

        for(int i = 0; i < (int)eDay.Count; ++i)
        {
            if(_tabDay[i] != null)
            {
                // Copies the loop index so each listener keeps its own tab number instead of the
                // loop's final value.
                int iIndex = i;
                // The label key is the filter prefix with the index appended; for example, index 2
                // reads the key ending in Filter2.
                fcUIUtil.SetTextToChild((_tabDay[i]).gameObject, "Text", fcSingleton<fcGameText>.Instance.GetText("UI_Preference_Outpost_Filter"+i));
                _tabDay[i].onValueChanged.AddListener((bool isOn) => _OnHandle_Toggle(isOn, iIndex));
            }
        }
        fcUIUtil.SetGameTextToChild(gameObject, "TitleText", "UI_HeroStoryResultRewardDesc");

        if(_btnCover)      _btnCover.onClick.AddListener(_CloseWindow);
        if(_btnClose)      _btnClose.onClick.AddListener(_CloseWindow);
    }
  
    protected override void _OpenUI(object param = null)
    {
        base._OpenUI(param);
        // If the stored weekday is out of range, no tab is switched on here.
        if(_tabDay.Length > (int)fcSingleton<fcPlayerInfo>.Instance.outpostInfo.wday)
        {
            _tabDay[(int)fcSingleton<fcPlayerInfo>.Instance.outpostInfo.wday].isOn = true;
        }
    }

    private void _RefreshItemList(eDay day)
    {
        if (_scrollRect)
        {
            _scrollRect.UpdateContentObjectSize( _groupItem, fcSingleton<fcDataManager>.Instance._lstOutpostRewardInfo.Count, 1.0f);

            _ResetMovePosition();

            if (_groupItem)
            {
                _groupItem.RefreshItemList(fcSingleton<fcDataManager>.Instance._lstOutpostRewardInfo, day, _scrollRect);
            }
        }
    }
    void _ResetMovePosition()
    {
        if (_scrollRect)
        {
            _scrollRect.ResetMovePosition();
        }
        if(_groupItem)
        {
            _groupItem.ResetPosition();
        }
    }

    void _OnHandle_Toggle(bool isOn, int index)
    {
        // Turning a tab off does nothing here.
        if(isOn == true)
        {
            _RefreshItemList((eDay)index);
        }
    }
}

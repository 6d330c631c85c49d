/*
 * Popup that lists where a hero, an equipment piece, an item or a jewel can be obtained, grouped
 * and filtered by mission difficulty. _OpenUI takes a RewardPlaceInfo, selects difficulty 1, picks
 * the reward place dictionary and the display name from the target by its type, and passes the
 * dictionary to the scroll rect, which builds the groups. The difficulty toggles call back into
 * the scroll rect to rebuild for the chosen difficulty. While the popup is open the hero list
 * slide is hidden, and closing through either close button shows it again.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class fcUI_RewardPlacePopup : fcUI_PopupBase
{
    #region Windows Popup
    [SerializeField]
    protected fcUI_RewardPlaceScrollRect _scrollRect;

    [SerializeField]
    protected fcUIButton _btnCloseCover;
    [SerializeField]
    protected fcUIButton _btnClose;

    [SerializeField]
    protected Text _txtRewardTargetName;
    
    protected object _targetValue;
    protected Dictionary<fcUI_Define.UI_RewardPlace.RewardPlaceGroupType, List<fcUI_RewardPlaceInfo>> _targetData;
    protected fcUI_Define.UI_RewardPlace.RewardTargetType _targetType = fcUI_Define.UI_RewardPlace.RewardTargetType.Count;

    int _select_difficulty = 1;

    [SerializeField]
    List<fcUIToggle> _lstDifficultyToggle = new List<fcUIToggle>();
    #endregion

    public override fcE_UI_Type p_ui_type
    {
        get { return fcE_UI_Type.Popup_Common_RewardPlace; }
    }

    public List<fcUIToggle> lstDifficultyToggle { get { return _lstDifficultyToggle; } }

    /// <summary>
    /// Parameter object for _OpenUI; _target_value must be the data class that matches
    /// _target_type.
    /// </summary>
    public class RewardPlaceInfo
    {
        public object _target_value = null;
        public fcUI_Define.UI_RewardPlace.RewardTargetType _target_type = fcUI_Define.UI_RewardPlace.RewardTargetType.Count;
    }

    protected override void OnAwake()
    {
        if (_btnCloseCover)
        {
            _btnCloseCover.onClick.AddListener(_CloseWindow);
        }

        if (_btnClose)
        {
            _btnClose.onClick.AddListener(_CloseWindow);
        }

        if(_lstDifficultyToggle != null)
        {
            // Toggles are numbered from 1 in list order, and null entries are skipped without
            // using up a number; each label gets a text key such as UI_MissionDifficulty2.
            int difficulty = 1;
            foreach(var toggle in _lstDifficultyToggle)
            {
                if(toggle)
                {
                    fcUIUtil.SetGameTextToChild(toggle.gameObject, "Text", "UI_MissionDifficulty" + difficulty.ToString());
                    // Copied on each pass so that each listener keeps its own difficulty instead
                    // of the final value of the shared counter.
                    int toggle_difficulty = difficulty;
                    toggle.onValueChanged.AddListener(isOn => _OnHandle_SelectDifficulty(isOn, toggle_difficulty));

                    difficulty++;
                }
            }
        }
    }

    protected override void _OpenUI(object param)
    {
        var _info = param as RewardPlaceInfo;

        var targetType = _info._target_type;
        var targetValue = _info._target_value;

        gameObject.SetActive(true);
        SetAsLastSibling(true);

        _targetType = targetType;
        _targetValue = targetValue;

        // set default difficulty
        _SetDifficulty(1);

        // Only the first 4 toggles stay visible.
        _UpdateEnableDifficultyToggle();

        if (_scrollRect)
        {
            // A target type other than these four leaves _targetData as it was after the previous
            // open.
            if (targetType == fcUI_Define.UI_RewardPlace.RewardTargetType.Character)
            {
                _targetData = (_targetValue as fcDataInfoHero).dicRewardPlaceInfo;
            }
            else if (targetType == fcUI_Define.UI_RewardPlace.RewardTargetType.Equipment)
            {
                _targetData = (_targetValue as fcDataInfoEquipment).dicRewardPlaceInfo;
            }
            else if (targetType == fcUI_Define.UI_RewardPlace.RewardTargetType.Item)
            {
                _targetData = (_targetValue as fcDataInfoItem).dicRewardPlaceInfo;
            }
            else if(targetType == fcUI_Define.UI_RewardPlace.RewardTargetType.Jewel)
            {
                _targetData = (_targetValue as fcDataInfoJewel).dicRewardPlaceInfo;
            }

            _scrollRect.CreateRewardPlaceList(_targetData, _select_difficulty);
        }

        if(_txtRewardTargetName)
        {
            if(targetType == fcUI_Define.UI_RewardPlace.RewardTargetType.Character)
            {
                _txtRewardTargetName.text = (targetValue as fcDataInfoHero)._name;
            }
            else if(targetType == fcUI_Define.UI_RewardPlace.RewardTargetType.Equipment)
            {
                _txtRewardTargetName.text = (targetValue as fcDataInfoEquipment)._name;
            }
            else if(targetType == fcUI_Define.UI_RewardPlace.RewardTargetType.Item)
            {
                _txtRewardTargetName.text = (targetValue as fcDataInfoItem)._name;
            }
            else if(targetType == fcUI_Define.UI_RewardPlace.RewardTargetType.Jewel)
            {
                // Jewels show a localized name keyed by their jewel type instead of a name field.
                _txtRewardTargetName.text = fcGameText.Instance.GetText(string.Format("UI_JewelType_{0}", (_targetValue as fcDataInfoJewel)._jewel_type.ToString()));
            }
        }

        // Closes the hero selection menu and hides the hero list slide while the popup is open.
        fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_List, (int)fcUI_HeroSettingPanel.fcE_Sub_Type.CloseHeroSelectMenu);
        fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_List, (int)fcUI_HeroSettingPanel.fcE_Sub_Type.SetActive, false);
    }

    protected override void _CloseWindow()
    {
        // Shows the hero list slide again before the base class closes the popup.
        fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_List, (int)fcUI_HeroSettingPanel.fcE_Sub_Type.SetActive, true);

        base._CloseWindow();
    }

    #region Event Handler
    void _OnHandle_SelectDifficulty(bool isOn, int difficulity)
    {
        // Only the toggle being switched on acts, so switching one off does nothing; the scroll
        // position is reset before the list is rebuilt.
        if(isOn)
        {
            _scrollRect.ResetMovePosition();

            _select_difficulty = difficulity;
            _scrollRect.ChangeSelectDifficulty(_select_difficulty);
        }
    }
    #endregion

    void _UpdateEnableDifficultyToggle()
    {
        int select_max_difficulty = 4;
        int difficulty = 1;
        foreach (var toggle in _lstDifficultyToggle)
        {
            toggle.gameObject.SetActive(difficulty <= select_max_difficulty);
            difficulty++;
        }
    }

    void _SetDifficulty(int difficulty)
    {
        _select_difficulty = difficulty;
        // Difficulty n maps to toggle n-1, so the toggle list must hold at least n entries.
        _lstDifficultyToggle[difficulty - 1].isOn = true;
    }
}

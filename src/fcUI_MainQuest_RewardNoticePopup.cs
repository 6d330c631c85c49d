/*
 * Shows the hero that a main quest guarantees as a reward, with a toggle that sets a per-day
 * do-not-show flag. _OpenUI takes the quest key as a boxed int and looks up the quest, its active
 * record and its reward group. It closes the popup as soon as the quest is missing, already
 * rewarded or has no rewards. SetData then picks the hero and fills the texts and images. The
 * cover and X buttons close the popup, and closing clears the chosen hero.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_MainQuest_RewardNoticePopup : fcUI_PopupBase
{
    [SerializeField] private fcUIButton _coverBtn;
    [SerializeField] private fcUIButton _X_btn;

    [SerializeField] private Text _titleText;
    [SerializeField] private Text _stageName;
    [SerializeField] private Text _description;
    [SerializeField] private Image _imgHeroIcon;
    [SerializeField] private Image _imgHeroClass;
    [SerializeField] private Image _imgHeroRarity;
    [SerializeField] private Image _imgRarityBackground;

    [SerializeField] private Toggle _check_toggle;
    [SerializeField] private Text _check_box_text;

    private fcDataInfoHero _showHeroData;

    private fcDataInfoQuest _questData;


    public override fcE_UI_Type p_ui_type
    {
        get { return fcE_UI_Type.Popup_MainQuest_RewardNotice; }
    }

    protected override void OnAwake()
    {
        base.OnAwake();

        if (_coverBtn)
        {
            _coverBtn.onClick.AddListener(_CloseWindow);
        }
        if (_X_btn)
        {
            _X_btn.onClick.AddListener(_CloseWindow);
        }

        if (_check_toggle)
        {
            _check_toggle.onValueChanged.AddListener((bool isOn) =>
            {
                _TodayShowToggle(isOn);
            });
        }

        if (_titleText)
        {
            _titleText.text = fcSingleton<fcGameText>.Instance.GetText("UI_StageClearRewardNotice_Title");
        }
        if (_description)
        {
            _description.text = fcSingleton<fcGameText>.Instance.GetText("UI_StageClearRewardNotice_Description");
        }
        if (_check_box_text)
        {
            _check_box_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_FirstPayment_TodayShowOff");
        }
    }

    protected override void _OpenUI(object param = null)
    {
        base._OpenUI(param);

        // param must be a boxed int; null or any other type makes this cast throw.
        int targetKey = (int)param;

        _questData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoQuest>(targetKey, fcE_DATAINFO_TYPE.Quest);
        if(_questData == null)
        {
            _CloseWindow();
            return;
        }

        ActiveQuestInfo activeQuestInfo = fcSingleton<fcPlayerInfo>.Instance.GetActiveQuestInfo(targetKey);
        // Closes only when the quest is both completed and rewarded; a missing active-quest record
        // does not close it.
        if(activeQuestInfo != null && activeQuestInfo._is_completed && activeQuestInfo._is_rewarded)
        {
            _CloseWindow();
            return;
        }

        List<fcDataInfoReward> lstReward = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(_questData._rewardGroupKey);
        if(lstReward == null || lstReward.Count == 0)
        {
            _CloseWindow();
            return;
        }

        SetData(_questData._name, _questData._description, lstReward);
    }

    /// <summary>
    /// Picks the first guaranteed hero reward: entries with _groupRate under 100 are skipped, and
    /// the first Hero_Key entry whose hero data exists wins. If none qualifies, the popup closes
    /// after the toggle is synced but before any text or image is set.
    /// </summary>
    private void SetData(string name, string desc, List<fcDataInfoReward> lstReward)
    {
        _showHeroData = null;

        foreach(var item in lstReward)
        {
            if(item._groupRate < 100)
            {
                continue;
            }

            if(item._rewardType == fcE_REWARD_TYPE.Hero_Key)
            {
                var heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(item._rewardKey, fcE_DATAINFO_TYPE.Hero);
                if(heroData != null)
                {
                    _showHeroData = heroData;
                    break;
                }
            }
        }

        if(_check_toggle)
        {
            // Setting isOn raises onValueChanged when the value changes, which writes the same
            // flag back through _TodayShowToggle.
            _check_toggle.isOn = fcSingleton<fcUserConfig>.Instance.GetNotShowToday(fcE_NotShow_Today_Type.QuestRewardNotice);
        }

        if(_showHeroData == null)
        {
            _CloseWindow();
            return;
        }

        if(_stageName)
        {
            _stageName.text = name;
        }

        if(_imgRarityBackground)
        {
            // The rarity background uses overrideSprite, which takes precedence over the image's
            // own sprite; the other images replace sprite directly.
            _imgRarityBackground.overrideSprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetHeroRarityCardBackgroundSpriteName(_showHeroData._heroRarity));
        }

        if(_imgHeroIcon)
        {
            _imgHeroIcon.sprite = fcResourceManager.Load<Sprite>(_showHeroData._icon);
        }
        if(_imgHeroClass)
        {
            _imgHeroClass.sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetHeroClassCardIcon(_showHeroData._heroClass));
        }
        if(_imgHeroRarity)
        {
            _imgHeroRarity.sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetHeroRarityHeroPreviewSpritename(_showHeroData._heroRarity));
        }
    }

    protected override void _CloseWindow()
    {
        base._CloseWindow();

        // Cleared so no hero stays chosen after closing; SetData also resets it at the start of
        // each open.
        _showHeroData = null;
    }

    protected override void _OnDestroy()
    {
        base._OnDestroy();
    }

    private void _TodayShowToggle(bool check)
    {
        // Stores the toggle state as the do-not-show-today flag for this notice type, the same
        // flag SetData reads back into the toggle.
        fcSingleton<fcUserConfig>.Instance.SetNotShowToday(fcE_NotShow_Today_Type.QuestRewardNotice, check);
    }
}

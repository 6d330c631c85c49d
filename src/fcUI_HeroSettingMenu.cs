/*
 * Runs the floating menu of up to four buttons shown for a hero card. OpenMenu places the menu at
 * a given point or at the card's position, shows the buttons flagged in the card's lstIsOpenMenu,
 * and forwards clicks as sync events that carry the card. SetData_HeroKey switches to a key-only
 * mode with just the information and drop buttons, where clicks open popups directly. A nonzero
 * _selectOnlyHeroKey selects that mode, and OpenMenu resets the key to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

using DG.Tweening;

public class fcUI_HeroSettingMenu : fcMono
{
    [SerializeField]
    RectTransform _rt;
    public RectTransform p_rtTransform { get { return _rt; } }

    [SerializeField]
    fcUIButton _btnAdvancement;

    [SerializeField]
    fcUIButton _btnPartySelect;

    [SerializeField]
    fcUIButton _btnHeroInformation;
    
    [SerializeField]    
    fcUIButton _btnDropInfo;    // 획득처 버튼(UI 개선작업)

    bool _isJoinPartyHero;
    public bool isJoinPartyHero
    {
        set
        {
            _isJoinPartyHero = value;
        }
    }
    
    fcUI_HeroSettingItem _heroSettingItem;
    /// <summary>
    /// Zero means the menu works for a card; any other value is the hero key that key-only mode
    /// uses.
    /// </summary>
    int                 _selectOnlyHeroKey = 0;
    
    /// <summary>
    /// Each existing button gets its label from a text key on its "Text" child and a click that
    /// forwards a fixed menu name; missing buttons are skipped.
    /// </summary>
    void Awake()
    {
        if( _btnPartySelect != null)
        {
            _btnPartySelect.onClick.AddListener( () => OnHandle_ClickedMenu( "PartySelect"));
            
            fcUIUtil.SetGameTextToChild(_btnPartySelect, "Text", "UI_HeroDragInfoMenu_TakeOffPartyDeck");
        }

        if( _btnHeroInformation != null)
        {
            _btnHeroInformation.onClick.AddListener( () => OnHandle_ClickedMenu( "Information_Ability"));
            fcUIUtil.SetGameTextToChild(_btnHeroInformation, "Text", "UI_HeroDragInfoMenu_Information_Ability");
        }

        if( _btnDropInfo != null)
        {
            _btnDropInfo.onClick.AddListener( () => OnHandle_ClickedMenu( "DropInfo"));
            fcUIUtil.SetGameTextToChild(_btnDropInfo, "Text", "UI_HeroDragInfoMenu_DropInfo");
        }

        if( _btnAdvancement != null)
        {
            _btnAdvancement.onClick.AddListener( () => OnHandle_ClickedMenu( "Advancement"));
            fcUIUtil.SetGameTextToChild(_btnAdvancement, "Text", "UI_HeroDragInfoMenu_Advancement");
        }
    }
    
    void OnDestroy()
    {
        _heroSettingItem = null;
    }

    #region // 단일 파일을 가지고 Capsulation을 시도하다 보니 반복 코드가 많았다. 따라서 단일 화 함수로 통일.
    /// <summary>
    /// The given position is applied as the anchored position.
    /// </summary>
    public void OpenMenu(fcUI_HeroSettingItem heroSettingItem, Vector3 pos, int sortingorder) {
        _rt.anchoredPosition3D = pos;
        _SetData( heroSettingItem, sortingorder);
    }
    /// <summary>
    /// Copies the card's anchored position unchanged.
    /// </summary>
    public void OpenMenu(fcUI_HeroSettingItem heroSettingItem, int sortingorder) {
        _rt.anchoredPosition3D = heroSettingItem.rectTransform.anchoredPosition3D;
        _SetData( heroSettingItem, sortingorder);
    }

    /// <summary>
    /// Shows each button according to the card's menu flags, then stores the card and leaves
    /// key-only mode.
    /// </summary>
    void _SetData( fcUI_HeroSettingItem heroSettingItem, int sortingorder)
    {
        fcUIUtil.SetActive(_btnHeroInformation, heroSettingItem.lstIsOpenMenu[(int)fcUI_HeroSettingItem.fcE_MenuType.HeroInformation]);
        fcUIUtil.SetActive(_btnAdvancement, heroSettingItem.lstIsOpenMenu[(int)fcUI_HeroSettingItem.fcE_MenuType.Advancement]);
        fcUIUtil.SetActive(_btnPartySelect, heroSettingItem.lstIsOpenMenu[(int)fcUI_HeroSettingItem.fcE_MenuType.PartySelect]);
        fcUIUtil.SetActive(_btnDropInfo, heroSettingItem.lstIsOpenMenu[(int)fcUI_HeroSettingItem.fcE_MenuType.DropInfo]);

        _heroSettingItem = heroSettingItem;
        _selectOnlyHeroKey = 0;
    }
    #endregion // 단일 호출

    /// <summary>
    /// 어떤 버튼이든 클릭되면 이 곳으로,,,( 외부에서만 호출 )
    /// </summary>
    public void OnHandle_ClickedMenu( string strMenu)
    {
        if ( _selectOnlyHeroKey == 0)
        {
            var actMenu = new fcSyncSendInfo_HeroItem_Click( ( _heroSettingItem.isJoinPartyHero ? fcE_SyncSpecific.HeroPanel_OpenMenu_PartyHero : fcE_SyncSpecific.HeroPanel_OpenMenu_Hero),
                                                             strMenu, _heroSettingItem);
            fcSyncSendInfoExtend.Notify( actMenu);
        }
        else
        {
            fcDataInfoHero heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>( _selectOnlyHeroKey, fcE_DATAINFO_TYPE.Hero);
            if (strMenu.Contains( "Information"))
            {
                fcSingleton<fcUIManager>.Instance.SetShortcutContent(ShortcutContent.Hero_Hero, _selectOnlyHeroKey);

                var instShortcutUI = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_PopupBase>( fcE_UI_Type.Popup_Hero_List_Preview);
                if (instShortcutUI == null || !instShortcutUI.IsActiveSelf)
                    fcSingleton<fcUIManager>.Instance.CloseAllPopUpUI();

                fcUI_HeroPreviewManager.Info heroInfo = new fcUI_HeroPreviewManager.Info();
                heroInfo._hero_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey( _selectOnlyHeroKey);
                heroInfo._hero_data = heroData;
                heroInfo._is_initialized = true;
                heroInfo._tabIndex = 0;

                fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_List_Preview, heroInfo, fcE_Canvas_SortOrder.Popup);
                fcUIManager.SendUIMessage( fcE_UI_Type.Popup_Hero_List_Preview, 
                                           (int)fcUI_HeroPreviewManager.fcE_Sub_Type.UpdateHeroPreview, false);
            }
            else if ( strMenu == "DropInfo")
            {
                var rewardPlaceInfo = new fcUI_RewardPlacePopup.RewardPlaceInfo();
                rewardPlaceInfo._target_type = fcUI_Define.UI_RewardPlace.RewardTargetType.Hero;
                rewardPlaceInfo._target_value = heroData;

                fcSingleton<fcUIManager>.Instance.OpenUI( fcE_UI_Type.Popup_Common_RewardPlace, rewardPlaceInfo, fcE_Canvas_SortOrder.Popup);
            }
        }
    }

    /// <summary>
    /// Hides the party and advancement buttons. Information shows when hero data exists, and
    /// DropInfo also needs at least one reward place.
    /// </summary>
    public void SetData_HeroKey( int HeroKey)
    {
        _selectOnlyHeroKey = HeroKey;

        fcDataInfoHero heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>( _selectOnlyHeroKey, fcE_DATAINFO_TYPE.Hero);

        fcUIUtil.SetActive(_btnHeroInformation, heroData == null ? false : true);
        fcUIUtil.SetActive(_btnDropInfo, heroData == null ? false : heroData.rewardPlaceInfoCount > 0);
        fcUIUtil.SetActive(_btnPartySelect, false);
        fcUIUtil.SetActive(_btnAdvancement, false);
    }
}

/*
 * A small menu panel placed over a deck card, with one party-select button whose label is set from
 * a game text key in Awake. OpenMenu places the panel either at a given point or at the card's own
 * anchored position. It shows the button only if the card's PartySelect flag is set, remembers the
 * card and clears the hero-key mode. A click sends Click_Menu to the deck setting popup with the
 * card and "PartySelect". It does so only while no hero key has been set through SetData_HeroKey,
 * which also hides the button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
public class fcUI_EventDungeonDeckMenu : fcMono
{
    [SerializeField]
    private RectTransform _rt;
    [SerializeField]
    private fcUIButton _btnPartySelect;
    
    public RectTransform p_rtTransform
    {
        get
        {
            return this._rt;
        }
    }

    private bool _isJoinPartyHero = false;
    
    private fcUI_EventDungeonDeckItem _heroSettingItem = null;
    
    /// <summary>
    /// 0 means normal mode. Any nonzero key blocks menu clicks until the next OpenMenu sets it back
    /// to 0.
    /// </summary>
    private int _selectOnlyHeroKey = 0;
    
    public bool isJoinPartyHero
    {
        set
        {
            this._isJoinPartyHero = value;
        }
    }
    private void Awake()
    {
        if(this._btnPartySelect != null)
        {
            this._btnPartySelect.onClick.AddListener(() =>
            {
                this.OnHandle_ClickedMenu("PartySelect");
            });
            fcUIUtil.SetGameTextToChild(this._btnPartySelect, "Text", "UI_HeroDragInfoMenu_TakeOffPartyDeck");
        }
    }
    /// <summary>
    /// Drops the card reference so this panel does not keep it after it is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        this._heroSettingItem = null;
    }
    public void OpenMenu(fcUI_EventDungeonDeckItem heroSettingItem, Vector3 pos, int sortingorder)
    {
        this._rt.anchoredPosition3D = pos;
        this._SetData(heroSettingItem, sortingorder);
    }
    public void OpenMenu(fcUI_EventDungeonDeckItem heroSettingItem, int sortingorder)
    {
        this._rt.anchoredPosition3D = heroSettingItem.rectTransform.anchoredPosition3D;
        this._SetData(heroSettingItem, sortingorder);
    }
    
    private void _SetData(fcUI_EventDungeonDeckItem heroSettingItem, int sortingorder)
    {
        // Reads the PartySelect slot of the card's open-menu flags, so the button shows only if
        // the card opened that menu.
        fcUIUtil.SetActive(this._btnPartySelect, heroSettingItem.lstIsOpenMenu[(int)fcUI_EventDungeonDeckItem.fcE_MenuType.PartySelect]);
        this._heroSettingItem = heroSettingItem;
        this._selectOnlyHeroKey = 0;
    }
    public void OnHandle_ClickedMenu(string strMenu)
    {
        if(this._selectOnlyHeroKey == 0)
        {
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_EventDungeonDeckSettingPopup, (int)fcUI_EventDungeonDeckSettingPopup.fcE_Sub_Type.Click_Menu, this._heroSettingItem, strMenu);
        }
    }
    /// <summary>
    /// Puts the panel into single-hero mode: the button is hidden and clicks send nothing.
    /// </summary>
    public void SetData_HeroKey(int HeroKey)
    {
        this._selectOnlyHeroKey = HeroKey;
        var info_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(this._selectOnlyHeroKey, fcE_DATAINFO_TYPE.Hero);
        fcUIUtil.SetActive(this._btnPartySelect, false);
    }
}

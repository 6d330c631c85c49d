/*
 * A hero list item whose SetData fills the base hero view and then shows the party marker when the
 * player's selected hero deck contains this hero. A click sends a BreakHeroItem click notification
 * carrying this item, with the kind chosen by isJoinPartyHero, and can then rerun SetData in
 * grayscale when auto-update is on. SetActiveAlpha can hide the item and block its clicks while it
 * stays active, but only after AttachCanvasGroup has added a CanvasGroup.
 */
using UnityEngine;

public class fcUI_BreakHeroItem : fcUI_HeroItemBase
{
    [SerializeField]
    private GameObject _goParty;

    [SerializeField]
    private fcUIButton _btnMain;
    [SerializeField]
    private UnityEngine.UI.Image _imgSelected;

    // Attach AddComponent
    private CanvasGroup _canvasGroup;

    private bool _isJoinPartyHero = false;
    private bool _isAutoUpdateInfo_SelectEvent;
    #region Property
    public bool isJoinPartyHero
    {
        set { _isJoinPartyHero = value; }
    }
    public bool isAutoUpdateInfo_SelectEvent
    {
        set { _isAutoUpdateInfo_SelectEvent = value; }
    }
    #endregion

    protected override void _OnAwake()
    {
        base._OnAwake();
        if (_btnMain)
        {
            _btnMain.soundNamePressRelease = fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.HERO_HERO_PARTYJOIN_1); //참가
            _btnMain.onClick.AddListener(_OnHandler_SelectHero);
        }

        // The selection image starts hidden and is shown later by UpdateSelectStatus.
        fcUIUtil.SetActive(_imgSelected, false);
    }

    public void AttachCanvasGroup()
    {
        // The null check lets repeated calls reuse one CanvasGroup instead of adding another
        // component each time.
        if (_canvasGroup == null)
        { 
            _canvasGroup = gameObject.AddComponent<CanvasGroup>();
        }
        _canvasGroup.alpha = 1.0f;
    }

    public override void SetData(int heroKey, bool isGrayScale = false, bool isAsync = true)
    {
        base.SetData(heroKey, isGrayScale, isAsync);

        SetEnablePartyOnStatus();
    }

    void SetEnablePartyOnStatus()
    {
        bool isEnable = fcSingleton<fcPlayerInfo>.Instance.IsSelectedHeroDeck(hero_no);
        fcUIUtil.SetActive(_goParty, isEnable);
    }


    void _OnHandler_SelectHero()
    {
        if(heroData == null)
        {
            return;
        }

        // This item is passed as the payload so listeners can read its hero; the sync kind depends
        // on whether the item is marked as a party hero.
        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_BreakHeroItem_Click
            (
                _isJoinPartyHero ? fcE_SyncSpecific.Company_BreakHero_Click_SelectedHero : fcE_SyncSpecific.Company_BreakHero_Click_Hero, string.Empty, this 
            )
        );

        if(_isAutoUpdateInfo_SelectEvent)
        {
            // Reapplies the data with isGrayScale true, which also recomputes the party marker
            // through the override.
            SetData(hero_key, true);
        }
    }

    public void Reset()
    {
        if(_heroCommonInfo)
        { 
            _heroCommonInfo.Reset();
        }

        SetActiveAlpha(true);
    }

    public override void Notify_Active(bool active)
    {
        if(active)
        {
            // The party marker is recomputed on each activation, so it matches the deck at that
            // moment.
            SetEnablePartyOnStatus();
        }

        fcUIUtil.SetActive(gameObject, active);
    }

    public override void UpdateSelectStatus(bool isSelect)
    {
        base.UpdateSelectStatus(isSelect);

        fcUIUtil.SetActive(_imgSelected, IsSelected);
    }


    public void SetActiveAlpha(bool active)
    {
        if (_canvasGroup)
        {
            // Alpha 0 together with blocksRaycasts false makes the item invisible and unclickable
            // while its GameObject stays active.
            _canvasGroup.alpha = (float)(active ? 1 : 0);
            _canvasGroup.blocksRaycasts = active;
        }
    }


    public override void UpdateItem(ulong key)
    {
        // The ulong key is cast to the int hero key, and the item is always drawn in grayscale
        // here.
        SetData((int)key, true);

        UpdateCanvasRenderAlpha();
    }
}

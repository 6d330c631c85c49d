/*
 * Reward popup for a region mission. It plays a box-opening animation and then reveals the reward
 * items one at a time with effects, and a skip button shortens the waits. _OpenUI takes an
 * fcContentRewardInfo, clears old effects and stores the continent and region. SetRewardList then
 * hides every item, sets the title and box sprites, and starts the _ShowItem coroutine. _ShowItem
 * waits for the list animation and the box animation, then reveals each item in turn through
 * _CreateRewardEffect. _isEnableSkip is shared by the skip handler and both coroutines, which
 * check it at each wait. Every effect created is tracked in _lstUnique_effect, so _ClearEffect can
 * destroy them on open and on close.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class fcUI_MissionRewardPopup : fcUI_RewardListPopup
{
    #region Inspector Methods

    [SerializeField]
    protected Text               _txtStageName;

    [SerializeField]
    private Animator        _reward_box;

    [SerializeField]
    private Animator        _reward_ui;

    [SerializeField]
    private fcUIButton      _reward_box_button;

    [SerializeField]
    private Text            _open_text;

    [SerializeField]
    private GameObject      _box_effect_position;
            
    #endregion Inspector Methods

    #region Private Variables

    private fcUIButton              _btnSkip;
    private Image                   _image_box_bottom;
    private Image                   _image_box_top;
    private Image                   _image_box_top_open;
    /// <summary>
    /// Set through SetData; region title and box sprites are applied only when both values are
    /// above zero.
    /// </summary>
    int                             _continent                  = 0;
    int                             _region                     = 0;
    /// <summary>
    /// Set by the skip button and reset on each open and on close; the coroutines read it before
    /// each wait.
    /// </summary>
    private bool _isEnableSkip = false;
    /// <summary>
    /// Holds every effect this popup creates, not only the unique-reward ones, so _ClearEffect can
    /// destroy them all.
    /// </summary>
    List<fcEffectObject>            _lstUnique_effect           = new List<fcEffectObject>();
    #endregion Private Variables

    #region Public Functions

    public override fcE_UI_Type p_ui_type
    {
        get { return fcE_UI_Type.Popup_Mission_RewardList; }
    }
    public Text txtStageName
    {
        get { return _txtStageName; }
        set { _txtStageName = value; }
    }
    public Animator p_reward_box
    {
        get { return _reward_box; }
        set { _reward_box = value; }
    }
    public Animator p_reward_ui
    {
        get { return _reward_ui; }
        set { _reward_ui = value; }
    }
    public fcUIButton p_reward_box_button
    {
        get { return _reward_box_button; }
        set { _reward_box_button = value; }
    }
    public Text p_open_text
    {
        get { return _open_text; }
        set { _open_text = value; }
    }
    public GameObject p_box_effect_position
    {
        get { return _box_effect_position; }
        set { _box_effect_position = value; }
    }
    #endregion                          //Public Functions

    #region Unity Events

    protected override void OnAwake()
    {
        base.OnAwake();
        if(_txtStageName)
        {
            _txtStageName.text = string.Empty;
        }
        if(_reward_ui != null)
        {
            // Both animators are switched into playback mode here and again on each reward list;
            // _ShowItem calls StopPlayback on them when the reveal begins and when it ends.
            _reward_ui.StartPlayback();
        }
        if(_reward_box != null)
        {
            _reward_box.StartPlayback();
        }
        if(_open_text != null)
        {
            _open_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_RegionReward_Click_Box");
        }
        // The box images are found by child name under the box button; SetRewardList later swaps
        // their sprites for the region's sprite set.
        _image_box_bottom = fcUIUtil.FindComponent<Image>(_reward_box_button.gameObject, "Bottom");
        _image_box_top = fcUIUtil.FindComponent<Image>(_reward_box_button.gameObject, "Top");
        _image_box_top_open = fcUIUtil.FindComponent<Image>(_reward_box_button.gameObject, "TopOpen");

        _btnSkip = fcUIUtil.FindComponent<fcUIButton>(gameObject, "Btn_Skip");
        if(_btnSkip)
        {
            fcUIUtil.SetGameTextToChild(_btnSkip.gameObject, "Text", "UI_StarGate_Skip");
            _btnSkip.onClick.AddListener(_OnHandle_Skip);
        }
    }

    #endregion                          //Unity Events

    #region Private Functions    

    public void SetData(int continent, int region)
    {
        _continent = continent;
        _region = region;
    }

    protected override void _OpenUI(object param = null)
    {
        // A second open while the popup is already active is ignored.
        if(gameObject.activeInHierarchy) { return; }

        fcContentRewardInfo contentReward = param as fcContentRewardInfo;
        // Any parameter that is not an fcContentRewardInfo leaves the popup unchanged.
        if(contentReward == null)
        {
            return;
        }

        // Skip is reset on each open, so a skip from an earlier reward does not carry over.
        _isEnableSkip = false;

        _currentViewReward      = contentReward._contents_reward_type;

        fcUIUtil.SetActive(_btnSkip, true);

        _ClearEffect();
        // The 64-bit parameter is narrowed to the continent, and the int parameter is the region.
        SetData((int)contentReward._int64_param, contentReward._int_param);
        SetRewardList(ref contentReward._reward_info_list, contentReward._contents_reward_type);
    }

    protected override void SetRewardList(ref List<fcUI_RewardInfo> rewardList, ContentsRewardType contentsRewardType)
    {
        base.SetRewardList(ref rewardList, contentsRewardType);

        if(_reward_ui != null)
        {
            _reward_ui.StartPlayback();
        }
        if(_reward_box != null)
        {
            _reward_box.StartPlayback();
            fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.BATTLE_BOXOPEN_1, true, 3f, false);
        }
        if(_reward_box_button != null)
        {
            _reward_box_button.interactable = true;
        }
        // Every active reward item starts invisible and ignores clicks until _ShowItem reveals it.
        for(int index = 0; index < _rewardListScrollRect.rewardListGroupItem.lstChildren.Count; index++)
        {
            fcUI_RewardCommonItem reward_item = _rewardListScrollRect.rewardListGroupItem.lstRewardItem[index];
            if(reward_item != null && reward_item.IsActiveSelf)
            {
                reward_item.canvasGroup.blocksRaycasts = false;
                reward_item.canvasGroup.alpha = 0;
            }
        }
        if(_continent > 0 && _region > 0)
        {
            fcDataInfoStageRegion region_data = fcSingleton<fcDataManager>.Instance.GetStageRegionData(_continent, _region);
            if(region_data != null && _txtStageName != null)
            {
                _txtStageName.text = region_data._name;
            }
            // The reward record is looked up with the battle manager's selected continent and the
            // stored region.
            RegionRewardInfo regionReward = fcSingleton<fcPlayerInfo>.Instance.GetRegionReward(fcSingleton<fcBattleManager>.Instance.p_select_continent, _region);
            if(regionReward != null && _txtReasonTitle != null)
            {
                string str = fcSingleton<fcGameText>.Instance.GetText("UI_RegionReward_Clear_Title");
                // The {Value} placeholder becomes the region's completion count.
                str = str.Replace("{Value}", regionReward._complete_cnt.ToString());
                _txtReasonTitle.text = str;
            }
            if(regionReward != null)
            {
                // Tries sprite sets from the completion count downward: for a count of 3, the
                // names start with UI_MissionRewardAni_03, then _02, then _01, padded to two
                // digits. The first set where all three sprites load is applied; if none loads,
                // the images keep their current sprites.
                for(int index = regionReward._complete_cnt; index > 0; index--)
                {
                    string box_sprite_name = "UI_MissionRewardAni_" + index.ToString("D2");

                    Sprite bottom = fcResourceManager.Load<Sprite>(box_sprite_name + "_Bottom", fcE_Preload_Type.None, false);
                    Sprite top = fcResourceManager.Load<Sprite>(box_sprite_name + "_Top", fcE_Preload_Type.None, false);
                    Sprite top_open = fcResourceManager.Load<Sprite>(box_sprite_name + "_TopOpen", fcE_Preload_Type.None, false);
                    if(bottom != null && top != null && top_open != null)
                    {
                        _image_box_bottom.sprite = bottom;
                        _image_box_top.sprite = top;
                        _image_box_top_open.sprite = top_open;
                        break;
                    }
                }
            }
        }

        StartCoroutine(_ShowItem());
    }

    private IEnumerator _ShowItem()
    {
        // The opening delay is dropped when skip was pressed before the coroutine started.
        if(!_isEnableSkip)
            yield return new WaitForSeconds(0.3f);
        // Waits for the base list's wave animation to finish.
        while(!_actionWave.isAnimationEnded)
        {
            yield return null;
        }
        _reward_box.StopPlayback();
        if(_box_effect_position != null)
        {
            CreateEffect(fcE_EFFECT_TYPE.RegionRewardBox, _box_effect_position, 2);
        }
        bool isSkip = false;
        // Waits until the box animation is 80% through. A skip jumps it to 70%, waits 0.3 seconds
        // and stops waiting.
        while(_reward_box.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.8f)
        {
            if(_isEnableSkip && !isSkip)
            {
                isSkip = true;
                _reward_box.Play(_reward_box.GetCurrentAnimatorStateInfo(0).shortNameHash, 0, 0.7f);
                yield return new WaitForSeconds(0.3f);
                break;
            }
            yield return null;
        }
        // The skip button is hidden once the item reveal begins.
        fcUIUtil.SetActive(_btnSkip, false);
        // Each item gets a box effect, an optional short delay, a check for whether the reward is
        // unique, and a reward effect; the item is made visible only after all of these.
        for(int index = 0; index < _rewardListScrollRect.rewardListGroupItem.lstChildren.Count; index++)
        {
            fcUI_RewardCommonItem reward_item = _rewardListScrollRect.rewardListGroupItem.lstRewardItem[index];
            CreateEffect(fcE_EFFECT_TYPE.RegionRewardItem, reward_item.gameObject, 2);
            if(!_isEnableSkip)
                yield return new WaitForSeconds(0.1f);
            bool is_unique = false;
            // Items with a key of zero or below are never treated as unique.
            if(reward_item.p_key > 0)
            {
                switch(reward_item.p_itemSettingType)
                {
                    case fcUI_RewardCommonItem.ItemSettingType.Hero:
                    is_unique = fcSingleton<fcDataManager>.Instance.GetHeroRarity(reward_item.p_key) == HERO_RARITY_TYPE.Unique;
                    HeroInfo hero_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(reward_item.p_key);
                    if(hero_info != null)
                    {
                        // A hero reward also plays the add-card animation for the player's copy of
                        // that hero, when the player has one.
                        ShowHeroAddCardAnimation(hero_info.hero_no);
                    }
                    break;
                    case fcUI_RewardCommonItem.ItemSettingType.Item:
                    is_unique = fcSingleton<fcDataManager>.Instance.GetItemRarity(reward_item.p_key) == ITEM_RARITY_TYPE.Unique;
                    break;
                    case fcUI_RewardCommonItem.ItemSettingType.Equip:
                    is_unique = fcSingleton<fcDataManager>.Instance.GetEquipmentRarity(reward_item.p_key) == ITEM_RARITY_TYPE.Unique;
                    break;
                    case fcUI_RewardCommonItem.ItemSettingType.Jewel:
                    // Jewels are looked up by serial number, and their special flag marks them as
                    // unique.
                    fcJewelInfo jewelInfo = fcSingleton<fcPlayerInfo>.Instance.GetJewelInfo(reward_item.p_Serial_no);
                    if(jewelInfo != null)
                    {
                        is_unique = jewelInfo.p_isGetSpecial;
                    }
                    break;
                }
            }
            // The effect coroutine is awaited, so items are revealed strictly one after another.
            yield return StartCoroutine(_CreateRewardEffect(reward_item.gameObject, is_unique));
            if(reward_item.p_rewardType == fcE_REWARD_TYPE.Gold)
            {
                // Gold rewards also play the player's gold effect from the item's position.
                fcSingleton<fcUIManager>.Instance.AddPlayerGoldEffect(reward_item.p_count, reward_item.transform.position, 5);
            }
            if(reward_item != null)
            {
                reward_item.canvasGroup.blocksRaycasts = true;
                reward_item.canvasGroup.alpha = 1;
            }
        }
        // The UI animator goes back into playback mode after the last item.
        _reward_ui.StopPlayback();
    }

    private IEnumerator _CreateRewardEffect(GameObject goTarget, bool isRewardUnique)
    {
        // Waits one frame before the effect is created.
        yield return null;
        fcEffectObject effectObj = fcUIUtil.CreateScrollItemUIEffect(fcE_EFFECT_TYPE.AddReward, goTarget);
        // Registered so the effect is destroyed when the popup is reopened or closed.
        _lstUnique_effect.Add(effectObj);
        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.COMMON_REWARD_EFF_1, true, 1f, false);

        if(!_isEnableSkip)
            yield return new WaitForSeconds(0.1f);

        // Unique rewards get a second effect after the same delay, which is skipped when skipping.
        if(isRewardUnique)
        {
            fcEffectObject uniqueEffectObj = fcUIUtil.CreateScrollItemUIEffect(fcE_EFFECT_TYPE.AddReward_Unique, goTarget);
            _lstUnique_effect.Add(uniqueEffectObj);
        }
    }

    protected override void _flexibleBackgroundControl(float scroll_view_height, float spacing_value)
    {
        // Background height grows by however much the scroll view exceeds its default content
        // height. Example: default height 600, view height 500 and default content height 400 give
        // 700.
        _flexibleBackground.sizeDelta = new Vector2(_defaultBackgroundSize.x, _defaultBackgroundSize.y + (scroll_view_height - _rewardListScrollRect.defaultContentSize.y));
    }

    private void _OnHandle_Skip()
    {
        // Only sets the flag; running coroutines respond at their next check.
        _isEnableSkip = true;
        fcUIUtil.SetActive(_btnSkip, false);
    }

    protected override void _CloseWindow()
    {
        // Skip is reset and effects are destroyed before the base close runs.
        _isEnableSkip = false;
        fcUI_PlayerTooltip.p_instance.CloseTooltip(true);
        _ClearEffect();

        base._CloseWindow();
    }

    private fcEffectObject CreateEffect(fcE_EFFECT_TYPE targetType, GameObject target, int sortingorder)
    {
        // Every effect made here is tracked for _ClearEffect.
        fcEffectObject effectObj = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(targetType, target, sortingorder);
        _lstUnique_effect.Add(effectObj);
        return effectObj;
    }

    private void _ClearEffect()
    {
        // Destroys each tracked effect through the effect manager, then empties the list so
        // nothing is destroyed twice.
        for(int index = 0; index < _lstUnique_effect.Count; index++)
        {
            fcSingleton<fcEffectManager>.Instance.DestroyEffect(_lstUnique_effect[index]);
        }
        _lstUnique_effect.Clear();
    }

    #endregion                          //Private Functions
}

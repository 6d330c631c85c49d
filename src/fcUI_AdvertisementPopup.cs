/*
 * Shows a popup that offers a minimap event reward in up to three ways: as a plain claim, through
 * a rewarded video ad, or as a premium claim for premium accounts. OnAwake sets the localized
 * texts and wires the buttons once. _OpenUI takes an Info carrying the event and a Callback<bool>,
 * and stores both. It then picks icons and fills two reward descriptions: index 0 holds the base
 * reward and index 1 the boosted one. The callback receives false for a plain claim, and true for
 * a premium claim or when a Complete message reaches _BindFunction.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_AdvertisementPopup : fcUI_PopupBase
{
    public enum fcE_Sub_Type
    {
        Complete = 0,
    }

    /// <summary>
    /// Parameter object that _OpenUI expects. Any other type, or an Info whose _event_info is null,
    /// makes _OpenUI return before base._OpenUI runs, so nothing is shown or stored.
    /// </summary>
    public class Info
    {
        public MinimapEventInfo _event_info;
        public Callback<bool> _complete_callback;
    }

    [SerializeField] private Text _title;
    [SerializeField] private Text _desc;

    [SerializeField] private fcUIButton _close;
    [SerializeField] private fcUIButton _close_cover;

    [SerializeField] private GameObject _bonus_tag;
    [SerializeField] private Text _bonus_tag_value;

    [SerializeField] private fcUIButton _button_reward;
    [SerializeField] private fcUIButton _button_advertisement;
    [SerializeField] private fcUIButton _button_preminum_reward;

    /// <summary>
    /// In each of these four arrays, index 0 belongs to the normal reward column and index 1 to the
    /// boosted column. _OpenUI loops over indices 0 and 1 only, so each array needs two entries.
    /// </summary>
    [SerializeField] private Image[] _icon_large = new Image[2];
    [SerializeField] private Image[] _icon_small = new Image[2];
    [SerializeField] private Text[] _reward_desc = new Text[2];
    [SerializeField] private GameObject[] _time_icon = new GameObject[2];

    /// <summary>
    /// Overwritten from Info on every _OpenUI. The button listeners read _complete_callback at
    /// click time, so they always use the latest opening's callback.
    /// </summary>
    private MinimapEventInfo _event_info;
    private Callback<bool> _complete_callback;

    public override fcE_UI_Type p_ui_type
    {
        get
        {
            return fcE_UI_Type.Popup_Mission_Minimap_Advertisement;
        }
    }

    protected override void OnAwake()
    {
        if(_title != null)
        {
            _title.text = fcSingleton<fcGameText>.Instance.GetText("UI_Advertisement_Popup_Title");
        }
        if(_desc != null)
        {
            _desc.text = fcSingleton<fcGameText>.Instance.GetText("UI_Advertisement_Popup_Desc");
        }

        if (_close != null)
        {
            _close.onClick.AddListener(delegate { _CloseWindow(); });
        }

        if (_close_cover != null)
        {
            _close_cover.onClick.AddListener(delegate { _CloseWindow(); });
        }
        if(_button_reward != null)
        {
            fcUIUtil.SetGameTextToChild(_button_reward.gameObject, "Text", "UI_Advertisement_Popup_Get_Reward");

            // A plain claim reports false to the caller first, and only then closes the popup.
            _button_reward.onClick.AddListener(() =>
            {
                if(_complete_callback != null)
                {
                    _complete_callback(false);
                }
                _CloseWindow();
            });
        }
        if(_button_advertisement != null)
        {
            fcUIUtil.SetGameTextToChild(_button_advertisement.gameObject, "Text", "UI_Advertisement_Popup_Show");
            _button_advertisement.onClick.AddListener(() =>
            {
                // When a reward video is loaded, it is shown and the popup closes without calling
                // the callback here. Besides the premium button, the only path in this class that
                // passes true is a Complete message in _BindFunction.
                if (fcGoogleMobileAds.IsLoaded_RewardVideo())
                {
                    fcGoogleMobileAds.ShowRewardVideo();
                    _CloseWindow();
                }
                else
                {
                    // With no video ready, a message is shown and a new video is requested with
                    // s_ad_unit_id, so a later tap may find one loaded. The popup stays open.
                    fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_Advertisement_Popup_Not_Enough");
                    fcGoogleMobileAds.RequestRewardVideo(fcVersionInfo.s_ad_unit_id);
                }
            });
        }
        if(_button_preminum_reward != null)
        {
            fcUIUtil.SetGameTextToChild(_button_preminum_reward.gameObject, "Text", "UI_Advertisement_Popup_Get_PreminumReward");
            // A premium claim reports true, the same value the Complete message sends.
            _button_preminum_reward.onClick.AddListener(() =>
            {
                if(_complete_callback != null)
                {
                    _complete_callback(true);
                }
                _CloseWindow();
            });
        }
    }

    protected override void _OpenUI(object param)
    {
        Info info = param as Info;
        if (info == null || info._event_info == null)
            return;

        base._OpenUI(param);
        _event_info = info._event_info;
        _complete_callback = info._complete_callback;

        // Hides every icon, time icon and the bonus tag so nothing from a previous opening
        // remains. The switch below then turns on just one icon pair.
        for (int i = 0; i < 2; ++i)
        {
            if (_icon_large[i] != null)
            {
                _icon_large[i].gameObject.SetActive(false);
            }
            if (_icon_small[i] != null)
            {
                _icon_small[i].gameObject.SetActive(false);
            }

            if (_time_icon[i] != null)
            {
                _time_icon[i].gameObject.SetActive(false);
            }
        }


        if(_bonus_tag != null)
        {
            _bonus_tag.gameObject.SetActive(false);
        }

        fcE_REWARD_TYPE rewardType = (fcE_REWARD_TYPE)_event_info._reward_type;
        switch ((fcE_REWARD_TYPE)_event_info._reward_type)
        {
            // Gold and Carat load a different sprite per column, named from the index: i=0 gives
            // "UI_Item_AdsGold_01" and i=1 gives "UI_Item_AdsGold_02".
            case fcE_REWARD_TYPE.Gold:
                for (int i = 0; i < 2; ++i)
                {
                    _icon_large[i].sprite = fcResourceManager.Load<Sprite>("UI_Item_AdsGold_"+ (i+1).ToString("00"), fcE_Preload_Type.None, true);
                    _icon_large[i].gameObject.SetActive(true);
                }
                

                break;
            case fcE_REWARD_TYPE.Carat:
                for (int i = 0; i < 2; ++i)
                {
                    _icon_large[i].sprite = fcResourceManager.Load<Sprite>("UI_Item_AdsCarat_" + (i + 1).ToString("00"), fcE_Preload_Type.None, true);
                    _icon_large[i].gameObject.SetActive(true);
                }

                break;
            // 단일형 이미지
            case fcE_REWARD_TYPE.Player_Point:
            case fcE_REWARD_TYPE.Costume_Key:
            case fcE_REWARD_TYPE.Stamina_Arena:
            case fcE_REWARD_TYPE.Stamina_Outpost:
            case fcE_REWARD_TYPE.Stamina_Adventure:
            case fcE_REWARD_TYPE.Stamina_Normal:
            case fcE_REWARD_TYPE.PlayerBuff:
                {
                    // The one rarity field is cast to both the hero and the item rarity enums, and
                    // GetRewardTypeSpriteName receives both.
                    string spriteName = fcUIUtil.GetRewardTypeSpriteName(rewardType, _event_info._reward_key,
                                                                         (HERO_RARITY_TYPE)_event_info._reward_rarity, (ITEM_RARITY_TYPE)_event_info._reward_rarity);
                    for (int i = 0; i < 2; ++i)
                    {
                        _icon_small[i].sprite = fcResourceManager.Load<Sprite>(spriteName, fcE_Preload_Type.None, true);
                        _icon_small[i].gameObject.SetActive(true);
                    }
                }
                break;
            // Every other reward type shows the same sprite in both large icons.
            default:
                { 
                    string spriteName = fcUIUtil.GetRewardTypeSpriteName(rewardType, _event_info._reward_key,
                                                                         (HERO_RARITY_TYPE)_event_info._reward_rarity, (ITEM_RARITY_TYPE)_event_info._reward_rarity);
                    for (int i = 0; i < 2; ++i)
                    {
                        _icon_large[i].sprite = fcResourceManager.Load<Sprite>(spriteName, fcE_Preload_Type.None, true);
                        _icon_large[i].gameObject.SetActive(true);
                    }
                }
                break;
        }
        // For a player buff, both descriptions come from the buff data. The time keys are looked
        // up from _reward_value: Key feeds the normal text and Value feeds the boosted one. If the
        // buff data is missing, both texts keep their previous content.
        if(rewardType == fcE_REWARD_TYPE.PlayerBuff)
        {
            fcDataInfoPlayerBuff playerBuffData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlayerBuff>(_event_info._reward_key, fcE_DATAINFO_TYPE.PlayerBuff);
            if(playerBuffData != null)
            {
                KeyValuePair<int, int> playerBuffTooltipKeys;
                fcSingleton<fcDataManager>.Instance._other_data.GetPlayerBuffTimeKey(_event_info._reward_value, out playerBuffTooltipKeys);
                _reward_desc[0].text = playerBuffData.GetDescription(false, playerBuffTooltipKeys.Key);
                _reward_desc[1].text = playerBuffData.GetDescription(true, playerBuffTooltipKeys.Value);
            }            
        }
        else
        {
            // Column 0 always shows the raw value. In column 1, a positive _multi multiplies the
            // value and shows the bonus tag: for example, value 1000 and _multi 2 give 2000, with
            // the tag "x2". Otherwise _plus is added, so 1000 + 500 gives 1500. Without reward
            // data, both columns show the same value.
            _reward_desc[0].text = fcUIUtil.FloatToStringComma(_event_info._reward_value);
            fcAdvertisementRewardData rd = fcSingleton<fcDataManager>.Instance._other_data.GetAdvertisementRewardData(rewardType);
            if (rd != null)
            {
                if (rd._multi > 0)
                {
                    _reward_desc[1].text = fcUIUtil.FloatToStringComma(_event_info._reward_value * rd._multi);

                    if (_bonus_tag != null)
                    {
                        _bonus_tag.SetActive(true);
                        if (_bonus_tag_value != null)
                        {
                            _bonus_tag_value.text = "x" + fcUIUtil.FloatToString(rd._multi);
                        }
                    }
                }
                else
                {
                    _reward_desc[1].text = fcUIUtil.FloatToStringComma(_event_info._reward_value + rd._plus);
                }
            }
            else
            {
                _reward_desc[1].text = fcUIUtil.FloatToStringComma(_event_info._reward_value);
            }
        }

        // Premium accounts see only the premium button. All other accounts see the reward and ad
        // buttons.
        bool isPremiumAccount = fcSingleton<fcPlayerInfo>.Instance.p_IsPremiumAccount;

        _button_reward.gameObject.SetActive(!isPremiumAccount);
        _button_advertisement.gameObject.SetActive(!isPremiumAccount);
        _button_preminum_reward.gameObject.SetActive(isPremiumAccount);
    }

    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        // Only the Complete sub type is handled, and other values are ignored. Unlike the buttons,
        // this path calls the callback with true without closing the popup.
        fcE_Sub_Type messageType = (fcE_Sub_Type)ui_info._sub_type;
        switch (messageType)
        {
            case fcE_Sub_Type.Complete:
                {
                    if(_complete_callback != null)
                    {
                        _complete_callback(true);
                    }
                }
                break;
        }
    }
}

/*
 * One reusable row of a present list, shown either as a present or as a "more" row that asks the
 * server for the next page. A present row shows the message text, a reward icon built for the
 * reward type, and a countdown to expiry, and its reward button sends an open request with the
 * present number. The public SetData and SetMoreData overloads store the list's call type and a
 * paging cursor; UpdateItem later repopulates the row from the player's present list for that call
 * type, using key 0 for the more row. The more button requests the next page starting after the
 * stored cursor.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class fcUI_PresentDragInfo : ScrollItem
{
    [SerializeField]
    private GameObject _goMain;
    [SerializeField]
    private Text _txtMessage;
    [SerializeField]
    private GameObject _goPresentDragInfoPosition;
	[SerializeField]
	private fcUIButton _btnReward;
    [SerializeField]
    private Text _txtRemainTime;
    [SerializeField]
    private GameObject _goMore;
    [SerializeField]
    private fcUIButton _btnMore;

    private fcUI_RewardCommonItem _rewardItem;

    private PRESENT_CALL_TYPE _present_call_type;

    private PresentInfo _presentInfo;

    /// <summary>
    /// Paging cursor: the number of the last present in the list; 0 means there is no further page.
    /// Only the public overloads set it.
    /// </summary>
    UInt64 _last_present_no = 0;

    protected override void _OnAwake()
    {
        base._OnAwake();

        if(_btnReward)
        {
            fcUIUtil.SetGameTextToChild(_btnReward, "Text", "UI_PresentDragInfo_GerReward");
			_btnReward.onClick.AddListener(_OnHandleRewardReq);
		}

        if (_btnMore)
        {
            _btnMore.onClick.AddListener(_OnHandleMorReq);
        }

        GameObject rewardInfo = null;
        GameObject prefav = fcResourceManager.LoadPrefab("UI_RewardCommonItem");
        // The reward display is created once per row under the position object and reset to unit
        // scale and zero position.
        fcUIUtil.CreateUIInstanceObject(out rewardInfo, prefav, _goPresentDragInfoPosition);

        rewardInfo.transform.localScale = Vector3.one;
        rewardInfo.transform.localPosition = Vector3.zero;
        _rewardItem = rewardInfo.GetComponent<fcUI_RewardCommonItem>();

        if (_rewardItem)
        {
            // Buttons on the reward display are disabled so taps go only to this row's own
            // buttons.
            _rewardItem.SetEnableButton(false);
        }

        if (_goMore)
        {
            fcUIUtil.SetGameTextToChild(_goMore, "Text", "UI_PresentPopup_MoreList");
        }

        fcUIUtil.SetActive(_goMain, true);
        // A row starts as a present row with the more parts hidden.
        SetMoreActive(false);
    }

	// ScrollItem에서 가상함수 ScrollItem.UpdateItem를 재정의함
    public override void UpdateItem(UInt64 key)
    {
        if (key == 0)
        {
            // Key 0 marks the more slot; the stored call type is reused and the cursor keeps its
            // last value.
            SetMoreData(_present_call_type);
        }
        else
        {
            // Looks up the present in the list for the call type stored by an earlier public
            // SetData or SetMoreData call.
            PresentInfo presentInfo = fcSingleton<fcPlayerInfo>.Instance.dicPresentInfo[_present_call_type].Find(item => item._present_no == key);
            SetData(presentInfo);
        }

        UpdateCanvasRenderAlpha();
    }

    public void SetMoreData(PRESENT_CALL_TYPE type, UInt64 last_present_no)
    {
        SetMoreData(type);
        _last_present_no = last_present_no;
    }

    void SetMoreData(PRESENT_CALL_TYPE type)
    {
        _present_call_type = type;

        fcUIUtil.SetActive(_goMain, false);
        SetMoreActive(true);
    }

    public void SetData(PRESENT_CALL_TYPE type, PresentInfo present_info, UInt64 last_present_no)
    {
        _present_call_type = type;
        SetData(present_info);
        _last_present_no = last_present_no;
    }

    void SetData(PresentInfo present_info)
    {
        _presentInfo = present_info;

        if (_txtMessage)
        {
            // The text key is built from the message key, so _message_key 3 reads
            // "UI_Message_Present_3", after which the placeholders are filled from the present's
            // fields.
            string text = fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_Message_Present_{0}", present_info._message_key));
            text = text.Replace("{Message}", fcNetManager.ConvertString(_presentInfo._message));
            text = text.Replace("{SendPlayerName}", fcNetManager.ConvertString(_presentInfo._send_player_name));
            if (text.Contains("{ProductName}"))
            {
                // For product names the message field itself is used as a game text key.
                string paymentKeyString = fcNetManager.ConvertString(_presentInfo._message);
                text = text.Replace("{ProductName}", fcSingleton<fcGameText>.Instance.GetText(paymentKeyString));
            }

            _txtMessage.text = text;
        }

        fcE_REWARD_TYPE rewardType = fcUIUtil.ConvertPresentTypeToRewardType((PRESENT_TYPE)_presentInfo._present_type);
        // The reward display is hidden for NoGain, but the switch below still runs, and that type
        // reaches the default branch.
        fcUIUtil.SetActive(_rewardItem, rewardType != fcE_REWARD_TYPE.NoGain);

        switch (rewardType)
        {
            // 리워드 개별 타입
            case fcE_REWARD_TYPE.Item_Key:
                {
                    // Key-based rewards look up the data by _present_key and show _present_value
                    // as the amount; if no data is found, the display keeps its previous contents.
                    fcDataInfoItem dataInfo = fcDataManager.Instance.GetDataInfo<fcDataInfoItem>((int)_presentInfo._present_key, fcE_DATAINFO_TYPE.Item);
                    if (dataInfo != null)
                    {
                        _rewardItem.SetData(dataInfo, (int)present_info._present_value);
                    }
                }
                break;
            case fcE_REWARD_TYPE.Hero_Key:
                {
                    fcDataInfoHero dataInfo = fcDataManager.Instance.GetDataInfo<fcDataInfoHero>((int)_presentInfo._present_key, fcE_DATAINFO_TYPE.Hero);
                    if (dataInfo != null)
                    {
                        _rewardItem.SetData(dataInfo, (int)present_info._present_value);
                    }
                }
                break;
            case fcE_REWARD_TYPE.Equipment_Key:
                {
                    fcDataInfoEquipment dataInfo = fcDataManager.Instance.GetDataInfo<fcDataInfoEquipment>((int)_presentInfo._present_key, fcE_DATAINFO_TYPE.Equipment);
                    if (dataInfo != null)
                    {
                        _rewardItem.SetData(dataInfo, (int)present_info._present_value);
                    }
                }
                break;

            // 리워드 랜덤 타입 - 희귀도
            case fcE_REWARD_TYPE.Hero_Region:
            case fcE_REWARD_TYPE.Hero_All:
            case fcE_REWARD_TYPE.Equipment_All:
            case fcE_REWARD_TYPE.Equipment_Weapon_All:
            case fcE_REWARD_TYPE.Equipment_Armor_All:
            case fcE_REWARD_TYPE.Equipment_Accessory1_All:
            case fcE_REWARD_TYPE.Equipment_Accessory2_All:
                {
                    // Random rewards build a descriptor from type, amount and rarity; hero types
                    // read the rarity as a hero rarity and all others as an item rarity.
                    fcDataInfoReward dataInfo = new fcDataInfoReward();
                    dataInfo._rewardType = rewardType;
                    dataInfo._rewardValue = (int)present_info._present_value;
                    if (rewardType == fcE_REWARD_TYPE.Hero_All || rewardType == fcE_REWARD_TYPE.Hero_Region)
                    {
                        dataInfo._heroOutputRarity = (HERO_RARITY_TYPE)present_info._present_rarity;
                    }
                    else
                    {
                        dataInfo._itemOutputRarity = (ITEM_RARITY_TYPE)present_info._present_rarity;
                    }
                    _rewardItem.SetData_TypeRandom(dataInfo, true, REWARD_REASON.Max);
                }
                break;

            // PlayerBuff
            case fcE_REWARD_TYPE.PlayerBuff:
                {
                    fcDataInfoPlayerBuff dataInfo = fcDataManager.Instance.GetDataInfo<fcDataInfoPlayerBuff>((int)present_info._present_key, fcE_DATAINFO_TYPE.PlayerBuff);
                    if (dataInfo != null)
                    {
                        var buffInfo = new KeyValuePair<int, int>();
                        fcSingleton<fcDataManager>.Instance._other_data.GetPlayerBuffTimeKey((int)present_info._present_value, out buffInfo);
                        // _present_etc of 1 shows the Value of the buff time pair, and any other
                        // value shows its Key.
                        _rewardItem.SetData(dataInfo, present_info._present_etc == 1 ? buffInfo.Value : buffInfo.Key);
                    }
                }
                break;

            // Costume
            case fcE_REWARD_TYPE.Costume_Key:
                {
                    fcDataInfoCostume dataInfo = fcDataManager.Instance.GetDataInfo<fcDataInfoCostume>((int)present_info._present_key, fcE_DATAINFO_TYPE.Costume);
                    if (dataInfo != null)
                    {
                        _rewardItem.SetData(dataInfo, (int)present_info._present_value);
                    }
                }
                break;
            case fcE_REWARD_TYPE.Jewel_Key:
            case fcE_REWARD_TYPE.Jewel_All:
            case fcE_REWARD_TYPE.Jewel_Emerald_All:
            case fcE_REWARD_TYPE.Jewel_Topaz_All:
            case fcE_REWARD_TYPE.Jewel_Ruby_All:
            case fcE_REWARD_TYPE.Jewel_Sapphire_All:
                {
                    fcDataInfoJewel dataInfo = fcDataManager.Instance.GetDataInfo<fcDataInfoJewel>((int)present_info._present_key, fcE_DATAINFO_TYPE.Jewel);
                    if (dataInfo != null)
                    {
                        _rewardItem.SetData(dataInfo, (int)present_info._present_value);
                    }
                }
                break;
                // 리워드 공통 타입
            default:
                // Any other reward type is shown generically by type and amount.
                _rewardItem.SetData_Common(rewardType, (int)present_info._present_value);
                break;
        }

        fcUIUtil.SetActive(_goMain, true);
        SetMoreActive(false);

        // The timer is stopped and restarted by name, so a reused row never runs two countdowns at
        // once.
        StopCoroutine("_UpdateRemainTime");
        StartCoroutine("_UpdateRemainTime");
    }

    IEnumerator _UpdateRemainTime()
    {
        if (_presentInfo == null)
        {
            yield break;
        }

        while (true)
        {
            // Recomputed every half second against local DateTime.Now; the loop ends once the
            // expiry time has passed, after one last text update.
            TimeSpan ts = _presentInfo._expireDateTime - DateTime.Now;
            if (_txtRemainTime)
            {
				_txtRemainTime.text = fcSingleton<fcGameText>.Instance.GetOnePartTimeString(_presentInfo._expireDateTime);
            }

            if (ts.TotalSeconds <= 0)
            {
                yield break;
            }

            yield return new WaitForSeconds(0.5f);
        }
    }

    void _OnHandleMorReq()
    {
        // A row without a paging cursor (no "load more" in its list) sends nothing.
        if (_last_present_no == 0)
        {
            return;
        }

        // The show-more flag is set before the request is sent.
        fcSingleton<fcPlayerInfo>.Instance.p_presentNoticeUpdateInfo.isShowMore = true;
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.GetPresentListByTypeReq((Byte)_present_call_type, _last_present_no);
    }

    void _OnHandleRewardReq()
    {
        // A row that has never received a present sends nothing.
        if (_presentInfo == null)
        {
            return;
        }

        fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.OpenPresentReq((Byte)_present_call_type, _presentInfo._present_no);
    }

    void SetMoreActive(bool active)
    {
        fcUIUtil.SetActive(_goMore, active);

        // enabled is written only when it differs from the requested state.
        if (_btnMore && _btnMore.enabled != active)
        {
            _btnMore.enabled = active;
        }
    }
}

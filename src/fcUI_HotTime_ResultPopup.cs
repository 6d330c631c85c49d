/*
 * Shows the outcome of a star gate dispatch as a stream of generated text lines, each crediting a
 * randomly chosen sent hero with part of a reward, while reward icons fill in beside them. _OpenUI
 * splits every pending StarGate reward entry from fcUIManager into chunks in _rewardShow and
 * passes one formatted string per chunk to _textGrid. The grid calls _showOne after each animated
 * line, which adds that chunk to its icon. At the end it calls _complete, which overwrites each
 * icon with the full reward count and removes the pending list. Closing is refused until
 * _result_complete is set.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;

public class fcUI_HotTime_ResultPopup : fcUI_Lobby_PopupBase
{
    /// <summary>
    /// MAX_LINE feeds the exclusive upper bound of the random hit count in _OpenUI, plus half the
    /// hero count; MAX_RANDOM_RESULT is the exclusive bound of the flavour text key, so keys run 01
    /// to 19.
    /// </summary>
    private const int MAX_LINE = 10;
    private const int MAX_RANDOM_RESULT = 20;

    /// <summary>
    /// One generated result line: the credited hero, the reward type as an fcE_REWARD_TYPE value,
    /// its serial number and the share of the reward count shown on that line.
    /// </summary>
    internal class ResultRewardShow
    {
        internal int heroKey;
        internal int rewardType;
        internal ulong serialno;
        internal int rewardValue;
    }

    #region inspector property
    [SerializeField]
    fcUIButton _cover_close;
    [SerializeField]
    fcUIButton _confirm_close;

    [SerializeField]
    Text _titleText;
    [SerializeField]
    Text _result_recode_text;
    [SerializeField]
    Text _confirm_text;

    [SerializeField]
    fcUI_HotTime_Result_TextGroupItem _textGrid;

    [SerializeField]
    fcUI_ScrollRect _itemScroll;
    [SerializeField]
    GameObject _tooltipPos;
    #endregion

    /// <summary>
    /// Index into _rewardShow of the next chunk _showOne credits; reset to 0 in _OpenUI and
    /// advanced once per middle callback.
    /// </summary>
    int _showindex;

    /// <summary>
    /// Gate for _CloseWindow: false while lines animate, true after _complete or when there is no
    /// reward info to show.
    /// </summary>
    bool _result_complete;
    List<ushort> _heroKey_list = new List<ushort>();

    /// <summary>
    /// Built in the same order as the strings given to _textGrid, so _showindex matches lines to
    /// chunks one to one.
    /// </summary>
    List<ResultRewardShow> _rewardShow = new List<ResultRewardShow>();
    List<fcUI_RewardCommonItem> _rewardItem = new List<fcUI_RewardCommonItem>();
    [SerializeField]
    Image _bgImg;

    #region Override
    public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_Hero_Lobby_HotTime_ResultPopup; } }

    protected override void OnAwake()
    {
        base.OnAwake();

        _cover_close.onClick.AddListener(_CloseWindow);
        _confirm_close.onClick.AddListener(_CloseWindow);

        _titleText.text = fcSingleton<fcGameText>.Instance.GetText("UI_StarGate_Record_Title");
        _confirm_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_StarGate_Confirm");

        _textGrid.AddCallBackEnd(_complete);
        _textGrid.AddCallBackMiddle(_showOne);
    }

    protected override void _OpenUI(object param = null)
    {
        base._OpenUI();

        var recivedatainfo = param as fcUI_HotTimeDungeonPopup.ReceiveRewardInfo;
        if (recivedatainfo._sendStarGateData != null)
        {
            var strRecodeText = fcSingleton<fcGameText>.Instance.GetText("UI_StarGate_Record_Sub");
            strRecodeText = strRecodeText.Replace("{Name}", recivedatainfo._sendStarGateData._gateName);
            _result_recode_text.text = strRecodeText;

            _bgImg.sprite = fcResourceManager.Load<Sprite>(recivedatainfo._sendStarGateData._gateIcon);
        }
        else
        {
            _result_recode_text.text = string.Empty;
        }

        _heroKey_list.Clear();
        _heroKey_list.AddRange(recivedatainfo._heroKey_list);

        fcContentRewardInfo temp_list = null;
        // With no StarGate reward info there is nothing to animate, so the popup marks itself
        // complete first, which lets _CloseWindow go through.
        if (!fcSingleton<fcUIManager>.Instance.GetContentsRewardInfoList(ContentsRewardType.StarGate, out temp_list))
        {
            _result_complete = true;
            _CloseWindow();
            return;
        }

        var random = fcUIUtil.p_Random;

        var heroKeyCount = _heroKey_list.Count;
        var rewardCount = temp_list._reward_info_list.Count;
        // Example with 3 heroes and 2 reward entries: hitCount is random in 3..10, because Next
        // excludes 10 + 3/2 = 11. For hitCount 8, perReward = max(8/2, 2) = 4.
        var hitCount = random.Next(heroKeyCount, MAX_LINE + heroKeyCount / 2);
        var perReward = Mathf.Max(hitCount / rewardCount, rewardCount);
        var spareReward = hitCount % heroKeyCount;

        _rewardShow.Clear();

        // Each entry becomes up to perReward lines of p_add_count / perReward plus one line for
        // the remainder, so the line values add back to p_add_count. With perReward 4, p_add_count
        // 10 gives four lines of 2 and one of 2. p_add_count 3 gives value 0, so the loop breaks
        // at once and a single line of 3 is made.
        foreach (var item in temp_list._reward_info_list)
        {
            int value = item.p_add_count / perReward;
            int spare = item.p_add_count % perReward;

            for (int i = 0; i < perReward; i++)
            {
                if (value == 0) break;

                ResultRewardShow rrs = new ResultRewardShow();
                // Heroes are drawn with replacement, so one hero can get several lines and another
                // none.
                int randompersonindex = random.Next(0, _heroKey_list.Count);
                rrs.heroKey = _heroKey_list[randompersonindex];

                rrs.rewardType = (int)fcUIUtil.ConvertRewardListTypeToRewardType(item.rewardType);
                rrs.serialno = item.p_serial_no;

                rrs.rewardValue = value;
                _rewardShow.Add(rrs);
            }

            if (spare != 0)
            {
                ResultRewardShow rrs = new ResultRewardShow();
                int randompersonindex = random.Next(0, _heroKey_list.Count);
                rrs.heroKey = _heroKey_list[randompersonindex];

                rrs.rewardType = (int)fcUIUtil.ConvertRewardListTypeToRewardType(item.rewardType);
                rrs.serialno = item.p_serial_no;

                rrs.rewardValue = spare;
                _rewardShow.Add(rrs);
            }
        }

        List<string> lststr = new List<string>();

        for (int i = 0; i < _rewardShow.Count; i++)
        {
            var template = fcSingleton<fcGameText>.Instance.GetText("UI_StarGate_Result_Text_Main");

            var textHero = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(_rewardShow[i].heroKey, fcE_DATAINFO_TYPE.Hero);
            var textRewardName = fcUIUtil.GetRewardTypeName((fcE_REWARD_TYPE)_rewardShow[i].rewardType, _rewardShow[i].serialno);

            template = template.Replace("{Hero}", textHero._name);
            template = template.Replace("{How}", fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_StarGate_Result_Text_{0:D2}", random.Next(1, MAX_RANDOM_RESULT))));
            template = template.Replace("{Item}", textRewardName);
            template = template.Replace("{Count}", fcUIUtil.ConvertNumberToString(_rewardShow[i].rewardValue.ToString()));

            lststr.Add(template);
        }

        // While lines animate the confirm button only skips; RemoveAllListeners also drops the
        // _CloseWindow listener added earlier.
        _confirm_close.onClick.RemoveAllListeners();
        _confirm_close.onClick.AddListener(_OnclickSkip);

        _confirm_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_StarGate_Skip");
        _confirm_close.gameObject.SetActive(true);

        _result_complete = false;
        _showindex = 0;
        _DeleteRewardIcons();

        _textGrid.RefreshItemList(lststr);
    }

    void _OnclickSkip()
    {
        _textGrid.SetSkip();
    }

    /// <summary>
    /// Middle callback: adds the current chunk to its icon with set false, so counts grow line by
    /// line. Lines the grid skips never reach here, and _complete corrects the totals.
    /// </summary>
    void _showOne()
    {
        var rs = _rewardShow[_showindex];
        _SetRewardIcon((fcE_REWARD_TYPE)rs.rewardType, rs.serialno, rs.rewardValue, false, REWARD_REASON.Max);
        _showindex++;

    }


    /// <summary>
    /// End callback: _CloseWindow is added next to the skip listener, so from now on a confirm
    /// click calls SetSkip and closes.
    /// </summary>
    void _complete()
    {
        _confirm_close.onClick.AddListener(_CloseWindow);
        _result_complete = true;
        _confirm_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_StarGate_Confirm");
        _confirm_close.gameObject.SetActive(true);

        // 행성의 관문 항상 하나의 보상정보 리스트
        _itemScroll.UpdateContentObjectSize();
        _itemScroll.content.sizeDelta = _itemScroll.rectTransformBase.sizeDelta;

        // Each icon is overwritten with the entry's full p_add_count and reward reason (set true),
        // replacing the per-line sums, and the pending list is then removed from fcUIManager.
        fcContentRewardInfo temp_list = null;
        if (fcSingleton<fcUIManager>.Instance.GetContentsRewardInfoList(ContentsRewardType.StarGate, out temp_list))
        {
            foreach (var item in temp_list._reward_info_list)
            {              
                _SetRewardIcon(fcUIUtil.ConvertRewardListTypeToRewardType(item.rewardType), item.p_serial_no, item.p_add_count, true, item.p_reward_reason);
            }
        }

        fcSingleton<fcUIManager>.Instance.RemoveContentsRewardInfoList(ContentsRewardType.StarGate);
    }

    /// <summary>
    /// Finds or makes the icon for a reward and sets its count. Icons are matched by type and
    /// serial number for the listed key, buff and region cases, and by type alone otherwise. With
    /// set false, addCount is added to the icon's p_count, so lines of 2, 2 and 3 show 7; with set
    /// true it replaces it. A fcUI_ClickAction_Wave on the icon, if present, plays after each
    /// change.
    /// </summary>
    void _SetRewardIcon(fcE_REWARD_TYPE type, ulong serialno, int addCount, bool set = false, REWARD_REASON reward_reason = REWARD_REASON.Max)
    {
        fcUI_RewardCommonItem targetComp = null;

        switch (type)
        {
            case fcE_REWARD_TYPE.Item_Key:
            case fcE_REWARD_TYPE.Hero_Region:
            case fcE_REWARD_TYPE.Hero_Key:
            case fcE_REWARD_TYPE.Hero_All:
            case fcE_REWARD_TYPE.Equipment_Key:
            case fcE_REWARD_TYPE.Costume_Key:
            case fcE_REWARD_TYPE.PlayerBuff:
                {
                    targetComp = _rewardItem.Find(x => x.p_rewardType == type && x.p_Serial_no == serialno);
                    if (targetComp == null)
                    {
                        targetComp = _MakeRewardIcon();
                    }

                    int addValue = 0;
                    if (!set)
                    {
                        addValue = targetComp.p_count + addCount;
                    }
                    else
                    {
                        addValue = addCount;
                    }

                    targetComp.SetData_SerialNo(type, serialno, addValue, reward_reason);
                }
                break;
            default:
                {
                    targetComp = _rewardItem.Find(x => x.p_rewardType == type);
                    if (targetComp == null)
                    {
                        targetComp = _MakeRewardIcon();
                    }

                    int addValue = 0;
                    if (!set)
                    {
                        addValue = targetComp.p_count + addCount;
                    }
                    else
                    {
                        addValue = addCount;
                    }

                    targetComp.SetData_Common(type, addValue, reward_reason);
                }
                break;
        }

        var fcboard = targetComp.GetComponent<fcUI_ClickAction_Wave>();
        if (fcboard != null)
            fcboard.PlayAction();

    }

    /// <summary>
    /// Instantiates a reward icon, anchors its tooltip at _tooltipPos, parents it under the scroll
    /// content without keeping world position, registers it and resizes the content.
    /// </summary>
    fcUI_RewardCommonItem _MakeRewardIcon()
    {
        var targetObj = fcResourceManager.LoadPrefabAndInstantiate(AssetName.Prefab.REWARD_COMMON_ITEM);
        var targetComp = targetObj.GetComponent<fcUI_RewardCommonItem>();
        targetComp.AttachToolTip();
        targetComp.SetPosTooltip(_tooltipPos, Vector3.zero);

        targetObj.transform.SetParent(_itemScroll.content.transform, false);
        _rewardItem.Add(targetComp);
        _itemScroll.UpdateContentObjectSize();
        _itemScroll.content.sizeDelta = _itemScroll.rectTransformBase.sizeDelta;

        return targetComp;
    }

    void _DeleteRewardIcons()
    {
        foreach (var item in _rewardItem)
        {
            Destroy(item.gameObject);
        }
        _rewardItem.Clear();

        _itemScroll.UpdateContentObjectSize();
        _itemScroll.content.sizeDelta = _itemScroll.rectTransformBase.sizeDelta;
    }


    /// <summary>
    /// Ignored until _result_complete is set, so neither the cover nor the confirm button closes
    /// the popup mid-animation.
    /// </summary>
    protected override void _CloseWindow()
    {
        if (!_result_complete)
            return;

        base._CloseWindow();
    }
    #endregion
}

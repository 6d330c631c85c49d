/*
 * Popup for one costume's jewel. It opens with a CostumeInfo, looks up that costume's jewel info,
 * and shows either a selection view (no jewel) or a reinforce view (jewel equipped). The confirm
 * and cancel buttons route to whichever view is active: selecting sends an equip request,
 * reinforcing runs cost checks and a confirmation before a level-up request, and cancelling either
 * asks to release the jewel or closes. Server acknowledgements arrive through the bound sync
 * events. They update player info, broadcast an ability refresh and close the popup. The equip
 * acknowledgement relies on the group key saved when the request was sent.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

public class fcUI_HeroInfo_CostumeJewelPopup : fcUI_PopupBase
{
    [SerializeField] private fcUIButton _cover_btn;
    [SerializeField] private fcUIButton _X_btn;
    [SerializeField] private fcUIButton _cancel_btn;
    [SerializeField] private fcUIButton _reinforce_btn;

    [SerializeField] private Text _title;
    [SerializeField] private Text _canceltext;
    [SerializeField] private Text _reinforcetext;

    [SerializeField] private GameObject _reinfoceObj;
    [SerializeField] private GameObject _selectObj;
    /// <summary>
    /// Slot objects for selectable jewels. fcJewelSelect pairs slot i with entry i of the costume
    /// jewel data. The 6 is only an initial capacity, not a limit.
    /// </summary>
    [SerializeField] private List<GameObject> _lstSelctObj = new List<GameObject>(6);
    #region 강화정보
    /// <summary>
    /// Null means the costume has no jewel. This value decides which of the two views is shown and
    /// is cleared after an unequip acknowledgement.
    /// </summary>
    private fcCostumeJewelInfo _costumejewelinfo;
    #endregion
    #region 강화/해제 버튼 클래스

    private fcJewelReinforce _reinforce;
    private fcJewelSelect _select;
    #endregion
    private CostumeInfo _costumeinfo;
    /// <summary>
    /// Group key of the jewel in the last equip request. The equip acknowledgement builds the new
    /// jewel info from it and then resets it to 0.
    /// </summary>
    private int _sendjewelGroupKey;
    public override fcE_UI_Type p_ui_type
    {
        get { return fcE_UI_Type.Popup_CostumeReinforcePopup; }
    }

    /// <summary>
    /// Each handler added here must be removed with the same event and delegate in _Inner_UnBind,
    /// or the popup keeps receiving acknowledgements.
    /// </summary>
    protected override void _Inner_Bind()
    {
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.HeroPanel_Costume_JewelEquip, _OnNotiry_EquipCostumeJewelAck);
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.HeroPanel_Costume_JewelLevelUp, _OnNotifyCostumeJewelLevelUp);
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.HeroPanel_Costume_JewelUnEquip, _OnNotify_UnEnequipCosltumeJewelAck);
    }

    protected override void _Inner_UnBind()
    {
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.HeroPanel_Costume_JewelEquip, _OnNotiry_EquipCostumeJewelAck);
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.HeroPanel_Costume_JewelLevelUp, _OnNotifyCostumeJewelLevelUp);
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.HeroPanel_Costume_JewelUnEquip, _OnNotify_UnEnequipCosltumeJewelAck);
    }

    /// <summary>
    /// Buttons are wired once here. fcJewelSelect reads the data manager's costume jewel list
    /// during construction, so the selectable slots reflect that list as it stands at awake time.
    /// </summary>
    protected override void OnAwake()
    {
        base.OnAwake();
        _cover_btn.onClick.AddListener(_CloseWindow);
        _X_btn.onClick.AddListener(_CloseWindow);
        _reinforce_btn.onClick.AddListener(_ReinforceOnClick);
        _cancel_btn.onClick.AddListener(_CancelOnClick);
        _reinforce = new fcJewelReinforce(_reinfoceObj);
        _select = new fcJewelSelect(_selectObj,_lstSelctObj);
        // Default labels only. SetData overwrites the cancel label on every open.
        _canceltext.text = fcSingleton<fcGameText>.Instance.GetText("UI_SYSTEM_Cancel");
        _reinforcetext.text = fcSingleton<fcGameText>.Instance.GetText("UI_SYSTEM_Confirm");
    }

    /// <summary>
    /// param must be a non-null CostumeInfo, since its hero and costume keys are read right away.
    /// </summary>
    protected override void _OpenUI(object param = null)
    {
        base._OpenUI(param);
        _costumeinfo = param as CostumeInfo;
        // Whatever the lookup writes replaces the info from any previous opening, so each open
        // starts from the player's current state.
        fcSingleton<fcPlayerInfo>.Instance.TryGetCostumeJewelInfo(_costumeinfo._hero_key, _costumeinfo._costume_key, out _costumejewelinfo);
        SetData();
    }

    protected override void _CloseWindow()
    {
        base._CloseWindow();
    }

    /// <summary>
    /// Both views receive the same info. Reinforce activates only for non-null info and select only
    /// for null, so exactly one root is active. The cancel label matches what _CancelOnClick will
    /// do in that mode.
    /// </summary>
    void SetData()
    {
        _reinforce.Init(_costumejewelinfo);
        _select.Init(_costumejewelinfo);

        if (_costumejewelinfo == null)
        {
            _title.text = fcSingleton<fcGameText>.Instance.GetText("UI_CostumeJewel_Select");
            _canceltext.text = fcSingleton<fcGameText>.Instance.GetText("UI_SYSTEM_Cancel");
        }
        else
        {
            _title.text = fcSingleton<fcGameText>.Instance.GetText("UI_CostumeJewel_Reinforce");
            _canceltext.text = fcSingleton<fcGameText>.Instance.GetText("UI_CostumeJewel_EquipOff");
        }
    }

    void _ReinforceOnClick()
    {
        // The active view is detected through its root's activeInHierarchy, with reinforce checked
        // first.
        if (_reinforce.IsWorking())
        {
            _reinforce.OnClickReinforce();
        }
        else if (_select.IsWorking())
        {
            SelectItem selectitem = _select.GetSelectItem();
            // With no toggle on, the click does nothing and no request is sent.
            if (selectitem == null)
            {
                return;
            }
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Hero.EquipCostumeJewelReq(_costumeinfo._costume_key, _costumeinfo._hero_key, selectitem._jewelData._jewellevel_groupkey);
            // Saved for the equip acknowledgement, which needs the key to create the jewel info.
            _sendjewelGroupKey = selectitem._jewelData._jewellevel_groupkey;
        }
    }

    void _CancelOnClick()
    {
        // In reinforce mode, cancel means releasing the jewel (after a confirmation). In select
        // mode, it just closes.
        if (_reinforce.IsWorking())
        {
            _reinforce.OnClickRelease();
        }
        else if (_select.IsWorking())
        {
            _CloseWindow();
        }
    }

    #region notify
    //장착한뒤.
    void _OnNotiry_EquipCostumeJewelAck(fcSyncSendInfo_Basic ack)
    {
        // The owned costume is re-read. If it is found, a new jewel info at level 1 is added with
        // the saved group key, the key is reset, an ability refresh is broadcast and the popup
        // closes. If it is not found, the popup stays open and the key is kept.
        CostumeInfo costuminfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroOwnCostumeInfo(_costumeinfo._hero_key, _costumeinfo._costume_key);

        if (costuminfo != null)
        {
            fcSingleton<fcPlayerInfo>.Instance.AddCostumeJewelInfo(new fcCostumeJewelInfo(costuminfo, 1, _sendjewelGroupKey));
            _sendjewelGroupKey = 0;
            fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_UpdateAbilityInfo));
            _CloseWindow();

        }
    }
    //강화한뒤.
    void _OnNotifyCostumeJewelLevelUp(fcSyncSendInfo_Basic sendinfo)
    {
        // The local jewel info is not updated here. The next opening re-reads it through the
        // lookup in _OpenUI.
        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_UpdateAbilityInfo));
        _CloseWindow();
    }
    void _OnNotify_UnEnequipCosltumeJewelAck(fcSyncSendInfo_Basic info)
    {
        // Keys are read before the info is nulled, since closing clears the reference used by
        // RemoveCostumeJewelInfo.
        int costumekey = _costumejewelinfo.p_CurrentCostumeKey;

        // Removal is keyed by the hero key and costume key of the info being shown.
        fcSingleton<fcPlayerInfo>.Instance.RemoveCostumeJewelInfo(_costumejewelinfo.p_Hero_key, _costumejewelinfo.p_CurrentCostumeKey);

        fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.HasJewel);
        // Clearing the info means a later SetData would show the selection view instead of
        // reinforce.
        _costumejewelinfo = null;
        _CloseWindow();
        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_UpdateAbilityInfo));
    }
    #endregion
    #region class
    /// <summary>
    /// One cost row, either gold or an item, shown as current over needed and turned red when
    /// short. An unset row (_init false) passes CheckCost, so a row that was never filled does not
    /// block reinforcement.
    /// </summary>
    internal class ReinforceCostItem
    {
        internal GameObject _costObject;
        internal Text _text;
        internal Image _icon;

        bool _isCostGold;
        bool _init;

        internal int _itemkey;
        internal int _costValue;   // Amounts of item to reinforce

        public ReinforceCostItem(GameObject obj)
        {
            _costObject = obj;
            _text = fcUIUtil.FindComponent<Text>(_costObject, "Text");
            _icon = fcUIUtil.FindComponent<Image>(_costObject, "Icon");
        }

        /// <summary>
        /// Display only. For example, needing 1500 gold with 1200 held shows the two formatted
        /// numbers in red. The real check happens at click time in CheckCost.
        /// </summary>
        public void SetDataGoldCost(int needGold)
        {
            _init = true;
            _isCostGold = true;

            _costObject.SetActive(true);
            _costValue = needGold;
            string needgold = fcUIUtil.ConvertNumberToString(_costValue);
            string curGold = fcUIUtil.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.CurrentGold);
            string valueText = string.Empty;
            if (_costValue > fcSingleton<fcPlayerInfo>.Instance.CurrentGold)
            {
                // Can not Reinforce
                // Lack of Gold!
                valueText = string.Format("<color=red>{0} / {1}</color>", curGold, needgold);
            }
            else
            {
                valueText = string.Format("{0} / {1}", curGold, needgold);
            }
            _text.text = valueText;

            fcUIUtil.UISpriteAsyncSet(fcUIUtil.GetCostTypeSpriteName(CostType.Gold, 0), _icon,fcE_Preload_Type.Main);
        }

        /// <summary>
        /// An item the player does not own counts as 0 held. For example, needing 3 with 5 held
        /// shows plain text, while 3 needed with 2 held is red.
        /// </summary>
        public void SetData(int itemkey, int amount)
        {
            _init = true;
            _isCostGold = false;

            _costObject.SetActive(true);
            _itemkey = itemkey;
            _costValue = amount;
            ItemInfo info = fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey(itemkey);

            string needItem = fcUIUtil.ConvertNumberToString(_costValue);
            int value = (info == null) ? 0 : (int)info._value;
            string curValue = fcUIUtil.ConvertNumberToString(value);

            string valueText = string.Empty;
            if (_costValue > value)
            {
                // Can not Reinforce
                // Lack of Item!
                valueText = string.Format("<color=red>{0} / {1}</color>", curValue, needItem);
            }
            else
            {
                valueText = string.Format("{0} / {1}", curValue, needItem);
            }
            _text.text = valueText;

            fcUIUtil.UISpriteAsyncSet(fcUIUtil.GetCostTypeSpriteName(CostType.ItemKey, itemkey), _icon,fcE_Preload_Type.Main);
        }

        /// <summary>
        /// Holdings are re-read at click time rather than taken from the displayed text. A missing
        /// item fails, and exactly enough passes because the comparison is greater-or-equal.
        /// </summary>
        public bool CheckCost()
        {
            if (!_init)
            {
                return true;
            }
            if (_isCostGold)
            {
                return fcPaymentConfirm.CheckGold(_costValue);
            }
            ItemInfo info = fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey(_itemkey);
            if (info == null)
            {
                return false;
            }

            return info._value >= _costValue;
        }

        /// <summary>
        /// Hides the row and marks it unset, so CheckCost passes it again.
        /// </summary>
        public void Reset()
        {
            _init = false;
            _isCostGold = false;
            _costObject.SetActive(false);
        }

    }
    /// <summary>
    /// One selectable jewel slot. The icon is loaded synchronously from the jewel's item data, and
    /// the name Text is searched under the Icon child, not under the slot root.
    /// </summary>
    internal class SelectItem
    {
        internal GameObject _obj;
        internal Text _name;
        internal Image _icon;
        internal Toggle _toggle;

        internal fcDataInfoCostumeJewel _jewelData;
        public SelectItem(GameObject obj,fcDataInfoCostumeJewel data)
        {
            _obj = obj;
            _toggle = _obj.GetComponent<Toggle>();
            _icon = fcUIUtil.FindComponent<Image>(_obj, "Icon");
            _name = fcUIUtil.FindComponent<Text>(_icon.gameObject, "Text");
            _jewelData = data;
            _icon.sprite=  fcResourceManager.Load<Sprite>(_jewelData._jewelItemData._icon);
            _name.text = _jewelData._name;
        }

        /// <summary>
        /// Read live from the Toggle, so GetSelectItem sees the current user selection.
        /// </summary>
        public bool IsOn { get { return _toggle.isOn; } }
    }
    /// <summary>
    /// Reinforce view. Its constructor finds child objects by name, and when a named group is
    /// missing its fields stay null. Init fills the level, the current and next option values, and
    /// the cost rows for the current jewel.
    /// </summary>
    internal class fcJewelReinforce
    {
        internal GameObject _reinforceObj;

        internal Image _jewelIcon;
        internal Text _jewelLevelText;
        internal Text _costumelevel;
        internal Text _costumeMaxlevel;

        internal Text _option_jewelLevelStr;
        internal Text _option_jewel_levelprev;
        internal Text _option_jewel_levelnext;
        internal GameObject _option_jewel_arrowIcon;

        internal Text _option_LevelStr;
        internal Text _option_levelprev;
        internal Text _option_levelnext;
        internal Image _option_icon;
        internal GameObject _option_arrowIcon;

        internal fcCostumeJewelInfo _info;
        /// <summary>
        /// Index 0 is always the gold cost and index 1 the first source item. Both stay null if the
        /// ReinforceCost child is missing.
        /// </summary>
        internal ReinforceCostItem[] _arrCostItem = new ReinforceCostItem[2];
        public fcJewelReinforce(GameObject obj)
        {
            _reinforceObj = obj;

            GameObject equipobj = fcUIUtil.FindChild(_reinforceObj, "OptionEquip");
            if (equipobj)
            {
                _jewelIcon = fcUIUtil.FindComponent<Image>(equipobj, "Icon");
                _jewelLevelText = fcUIUtil.FindComponent<Text>(equipobj, "Text");
            }

            GameObject statusobj = fcUIUtil.FindChild(_reinforceObj, "Status");
            if (statusobj)
            {
                GameObject optionstatus1 = fcUIUtil.FindChild(statusobj, "OptionStatus1");
                if (optionstatus1)
                {
                    _option_jewelLevelStr = fcUIUtil.FindComponent<Text>(optionstatus1, "StatLabel");
                    _option_jewel_levelprev = fcUIUtil.FindComponent<Text>(optionstatus1, "PrevNumber");
                    _option_jewel_levelnext = fcUIUtil.FindComponent<Text>(optionstatus1, "NextNumber");
                    _option_jewel_arrowIcon = fcUIUtil.FindChild(optionstatus1, "ArrowIcon");
                }

                GameObject optionstatus2 = fcUIUtil.FindChild(statusobj, "OptionStatus2");
                if (optionstatus2)
                {
                    _option_LevelStr = fcUIUtil.FindComponent<Text>(optionstatus2, "StatLabel");
                    _option_levelprev = fcUIUtil.FindComponent<Text>(optionstatus2, "PrevNumber");
                    _option_levelnext = fcUIUtil.FindComponent<Text>(optionstatus2, "NextNumber");
                    _option_icon = fcUIUtil.FindComponent<Image>(optionstatus2, "StatusIcon");
                    _option_arrowIcon = fcUIUtil.FindChild(optionstatus2, "ArrowIcon");
                }
            }
            _costumelevel = fcUIUtil.FindComponent<Text>(_reinforceObj,"MaximumlevelDesc");
            _costumeMaxlevel = fcUIUtil.FindComponent<Text>(_reinforceObj,"MaximumlevelText");

            GameObject reinfocecost = fcUIUtil.FindChild(_reinforceObj, "ReinforceCost");
            if (reinfocecost)
            {
                _arrCostItem[0] = new ReinforceCostItem(fcUIUtil.FindChild(reinfocecost, "Cost1"));
                _arrCostItem[1] = new ReinforceCostItem(fcUIUtil.FindChild(reinfocecost, "Cost2"));
            }
        }

        public bool IsWorking()
        {
            // activeInHierarchy is also false when the popup itself is inactive, so both views
            // then report not working.
            return _reinforceObj.activeInHierarchy;
        }

        public void Init(fcCostumeJewelInfo info)
        {
            // A null info hides the view and returns, leaving _info as set by the previous call.
            _reinforceObj.SetActive(info != null);
            if (info == null)
            {
                return;
            }

            _info = info;

            _jewelIcon.sprite =_info.p_JewelSprite;
            string jewlelevelStr= fcSingleton<fcGameText>.Instance.GetText("UI_CostumeJewel_Level");
            // The localized text carries a {Value} placeholder that is replaced with the current
            // jewel level.
            jewlelevelStr = jewlelevelStr.Replace("{Value}",info.p_CurrentLevel.ToString());
            _jewelLevelText.text = jewlelevelStr;
            // This costume level is what OnClickReinforce compares the next jewel level against.
            _costumelevel.text = fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.costume_level.ToString();
            _costumeMaxlevel.text = fcSingleton<fcGameText>.Instance.GetText("UI_CostumeJewelLevelMax");

            _option_jewelLevelStr.text = fcSingleton<fcGameText>.Instance.GetText("UI_CostumeJewelLevelStr");
            _option_jewel_levelprev.text = _info.p_CurrentLevel.ToString();
            // No next-level data means the jewel is at its top level, so the next value is blanked
            // and the arrow hidden. The same rule applies to the option row below.
            if (_info.p_NextJewelLevelData != null)
            {
                _option_jewel_levelnext.text = _info.p_NextJewelLevelData._jewellevel.ToString();
                _option_jewel_arrowIcon.SetActive(true);
            }
            else
            {
                _option_jewel_levelnext.text = string.Empty;
                _option_jewel_arrowIcon.SetActive(false);
            }


            _option_LevelStr.text = _info.p_JewelOptionTypeString;
            _option_levelprev.text = _info.p_OptionValue.ToString();
            if (_info.p_NextJewelLevelData != null)
            {
                _option_levelnext.text = _info.p_NextJewelLevelData._statValue.ToString();
                _option_arrowIcon.SetActive(true);
            }
            else
            {
                _option_levelnext.text = string.Empty;
                _option_arrowIcon.SetActive(false);
            }
            
            Sprite spStatusIcon = null;
            EquipmentStatType statType = _info.p_CostumeJewelLevelData._statType;
            // A stat type of Attack (0) on a magic hero is shown with the magic attack icon.
            if (EquipmentStatType.Attack == statType && _info.p_Herodata._attackType == HERO_ATTACK_TYPE.MagicAttack)
            {
                statType = EquipmentStatType.MagicAttack;
            }
            // The sprite is replaced only when the icon lookup succeeds. Otherwise the previously
            // shown sprite stays.
            if (fcUIUtil.GetEquipment_StatType_Icon(statType, out spStatusIcon))
            {
                _option_icon.sprite = spStatusIcon;
            }

            //=====강화비용
            List<fcDataInfoCostumeJewelLevel> lstjewellevel=null;
            // If the level group is missing, the cost rows are left as an earlier Init filled
            // them, or unset.
            if(false==fcSingleton<fcDataManager>.Instance.TryGetCostumeJewelLevelDataByGroupKey(info.p_CostumeJewelData._jewellevel_groupkey,out lstjewellevel))
            {
                return;
            }
            // The cost of the next step comes from the entry for the current level. For example,
            // at level 3 the entry with _jewellevel 3 is used.
            var jewellevel = lstjewellevel.Find(x => x._jewellevel == info.p_CurrentLevel);
            if(jewellevel==null)
            {
                return;
            }

            _arrCostItem[0].SetDataGoldCost(jewellevel._costGold);
            // Only the first source item is shown and checked, so _sourceItems is expected to have
            // at least one entry.
            _arrCostItem[1].SetData(jewellevel._sourceItems[0]._itemKey, jewellevel._sourceItems[0]._count);    //각인석
        }

        public void OnClickReinforce()
        {
            // The checks run in this order: the level cap first, then costs, then the top-level
            // case. For example, with a next level of 6 and costume_level 5, the Help6 message is
            // shown and nothing else runs.
            if (_info.p_NextJewelLevelData != null && _info.p_NextJewelLevelData._jewellevel > fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.costume_level)
            {
                fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_CostumeJewelEquip_Help6"),fcE_MESSAGEBOX_TYPE.OK);
                return;
            }
            for (int i = 0; i < _arrCostItem.Length; i++)
            {
                if (false == _arrCostItem[i].CheckCost())
                {
                    fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_CostumeJewelEquip_Help1"),fcE_MESSAGEBOX_TYPE.OK);
                    return;
                }
            }


            string popupmsg=string.Empty;
            // At the top level the cost check above has still run before the Help5 message
            // appears. No request is sent in that case.
            if (_info.p_NextJewelLevelData != null)
            {
                popupmsg = fcSingleton<fcGameText>.Instance.GetText("UI_CostumeJewelEquip_Help2");
                popupmsg = popupmsg.Replace("{Level}", _info.p_NextJewelLevelData._jewellevel.ToString());
                popupmsg = popupmsg.Replace("{StatName}", _info.p_NextJewelOptionTypeString);
                popupmsg = popupmsg.Replace("{StatValue}", _info.p_NextJewelLevelData._statValue.ToString());
            }
            else
            {
                popupmsg = fcSingleton<fcGameText>.Instance.GetText("UI_CostumeJewelEquip_Help5");
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(popupmsg, fcE_MESSAGEBOX_TYPE.OK, null);
                return;
            }
            

            // The level-up request is sent only when the user confirms with OK. Its
            // acknowledgement is handled by _OnNotifyCostumeJewelLevelUp.
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(popupmsg, fcE_MESSAGEBOX_TYPE.OKCANCEL,
            (fcE_MESSAGEBOX_CONFIRM_TYPE type) =>
            {
                if (fcE_MESSAGEBOX_CONFIRM_TYPE.OK == type)
                {
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Hero.EquipCostumeJewelLevelUpReq(_info.p_Hero_key, _info.p_CurrentCostumeKey);
                }
            }
            );

        }

        public void OnClickRelease()
        {
             
            string popupmsg=string.Empty;
            // A carat cost of 0 or a jewel at level 1 gets the Help4 message. Otherwise Help3
            // shows the carat cost and the number of jewels returned.
            if(_info.p_CostumeJewelLevelData._caratperReleaseJewel==0 || _info.p_CostumeJewelLevelData._jewellevel==1)
            {
                popupmsg = fcSingleton<fcGameText>.Instance.GetText("UI_CostumeJewelEquip_Help4");

            }
            else
            {
                popupmsg = fcSingleton<fcGameText>.Instance.GetText("UI_CostumeJewelEquip_Help3");
                popupmsg = popupmsg.Replace("{Carat}", _info.p_CostumeJewelLevelData._caratperReleaseJewel.ToString());
                popupmsg = popupmsg.Replace("{Jewel}", _info.p_CostumeJewelLevelData._releaseJewel_num.ToString());
            }
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(popupmsg, fcE_MESSAGEBOX_TYPE.OKCANCEL,
            (fcE_MESSAGEBOX_CONFIRM_TYPE type) =>
            {
                // The carat check runs only after OK and uses the level's carat value even when
                // the Help4 message was shown.
                if (fcE_MESSAGEBOX_CONFIRM_TYPE.OK == type && fcPaymentConfirm.CheckCarat(_info.p_CostumeJewelLevelData._caratperReleaseJewel))
                {
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Hero.UnEquipCostumeJewelReq(_info.p_Hero_key, _info.p_CurrentCostumeKey);
                }
            }
            );
        }

    }

    /// <summary>
    /// Selection view. Its constructor creates one SelectItem per slot while data entries remain.
    /// For example, 6 slots and 4 data entries give 4 items, and the last 2 slots get none.
    /// </summary>
    internal class fcJewelSelect
    {
        internal GameObject _selectObj;
        internal List<SelectItem> _lstSelectItem = new List<SelectItem>();
        internal Text _tipText;
        public fcJewelSelect(GameObject obj, List<GameObject> jewelObjs)
        {
            _selectObj = obj;
            List<fcDataInfoCostumeJewel> lstdata = fcSingleton<fcDataManager>.Instance._dataCostumeJewel;
            for (int i = 0; i < jewelObjs.Count; i++)
            {
                if (i >= lstdata.Count|| lstdata.Count==0)
                {
                    continue;
                }
                _lstSelectItem.Add(new SelectItem(jewelObjs[i],lstdata[i]));
            }
            
            _tipText = fcUIUtil.FindComponent<Text>(_selectObj, "OptionDesc");
        }

        public bool IsWorking()
        {
            return _selectObj.activeInHierarchy;
        }

        public void Init(fcCostumeJewelInfo info)
        {
            // This only toggles visibility. Toggle states are not reset, so a selection can carry
            // over to the next opening.
            _selectObj.SetActive(info==null);
            if(info != null)
            {
                return;
            }
        }

        public SelectItem GetSelectItem()
        {
            // Returns the first toggled item in slot order, or null when none is on, which
            // _ReinforceOnClick treats as nothing to do.
            return _lstSelectItem.Find(x => x.IsOn);
        }
    }
    #endregion
}

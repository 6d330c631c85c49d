/*
 * Shows one jewel with the materials and gold its next grade needs, plus either its three skill
 * slots or its stat row, picked by grade parity. Opening with an fcJewelInfo runs _SetData, which
 * draws the icon, slots and stat row and builds the material list from the jewel's
 * enhance-condition data. The upgrade button checks each material and then the gold before sending
 * an enhance request. A later UpGradeSuccess message starts the _Cinematic coroutine, which blocks
 * input, plays effects and calls _UpgradeSuccess to refresh the view from the same _jewelInfo.
 * Confirm then redraws the next step, and closing destroys the cinematic's effects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary> Hero jewelupgradepopup </summary>
public class fcUI_JewelryUpgradePopup : fcUI_PopupBase
{
    /// <summary>
    /// Sub types delivered through _BindFunction; only UpGradeSuccess is acted on.
    /// </summary>
    public enum fcE_Sub_Type
    {
        UpGradeSuccess,
        Count
    }

    public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_JewelryUpgradePopup; } }

    #region Inspector
    [SerializeField]
    private fcUIButton _cover_close;
    [SerializeField]
    private fcUIButton _X_close;
    [SerializeField]
    private Text _titleItemName = null;
    [SerializeField]
    private Text _matText = null;
    [SerializeField]
    private fcUIButton _btn_confirm = null;
    [SerializeField]
    private Text _confirmtext;
    [SerializeField]
    private fcUIButton _btn_Upgrade = null;
    [SerializeField]
    private Text _costGold = null;
    [SerializeField]
    private Text _upgrade_lable;
    [SerializeField]
    private fcUI_GridLayoutGroup _matGrid;
    [SerializeField]
    private GameObject _tooltipObject;
    [SerializeField]
    private GameObject[] _arrSkillIconObj;
    [SerializeField]
    private GameObject _iconPositon = null;
    [SerializeField]
    private GameObject _SkillSlotObj = null;
    [SerializeField]
    private GameObject _StatObj = null;
    /// <summary>
    /// Amount text color for a material the player holds enough of; a shortfall is shown in red
    /// instead.
    /// </summary>
    [SerializeField]
    private Color _defaultMaterialAmountColor = new Color(1f, 0.89f, 0.5f);
    /// <summary>
    /// Wait in _Cinematic before the end effect on even grades, or after it on odd grades.
    /// </summary>
    [SerializeField]
    private float _effectDuration1 = 1f;
    /// <summary>
    /// Extra wait in both branches of _Cinematic before the input block is released.
    /// </summary>
    [SerializeField]
    private float _effectDuration2 = 1f;
    #endregion



    #region Class
    /// <summary>
    /// Stat row wrapper. SetData shows the current value of the jewel's first stat only, and
    /// AfterSetData adds the preview of the next value.
    /// </summary>
    public class UpGradeJewelStatIcon
    {
        internal GameObject _obj = null;

        internal Image _staticon = null;
        internal Text _statText = null;
        internal Text _prevValueText = null;
        internal Text _nextValueText = null;
        internal GameObject _arrow = null;

        /// <summary>
        /// Children are found by name, so the row object must contain StatusIcon, StatLabel,
        /// PrevNumber, NextNumber and ArrowIcon.
        /// </summary>
        public UpGradeJewelStatIcon(GameObject obj)
        {
            _obj = obj;

            _staticon = fcUIUtil.FindComponent<Image>(_obj, "StatusIcon");
            _statText = fcUIUtil.FindComponent<Text>(_obj, "StatLabel");
            _prevValueText = fcUIUtil.FindComponent<Text>(_obj, "PrevNumber");
            _nextValueText = fcUIUtil.FindComponent<Text>(_obj, "NextNumber");
            _arrow = fcUIUtil.FindChild(_obj, "ArrowIcon");
        }

        public void SetData(fcJewelInfo jewelInfo)
        {
            // The next value and arrow are hidden here, so the preview appears only after
            // AfterSetData runs.
            _nextValueText.gameObject.SetActive(false);
            _arrow.gameObject.SetActive(false);
            _staticon.sprite = jewelInfo.GetJewelStatIcon(0);
            _statText.text = jewelInfo.GetJewelStatString(0);
            _prevValueText.text = fcUIUtil.ConvertNumberToString(jewelInfo.p_Statinfo[0]._value);

        }

        public void AfterSetData(fcJewelInfo jewelInfo)
        {
            if (jewelInfo == null)
            {
                _nextValueText.gameObject.SetActive(false);
                _arrow.gameObject.SetActive(false);
                return;
            }


            // Looks up enhance data for the jewel's enhance group at its current grade.
            fcDataInfoJewelEnhance enhanceinfo = fcSingleton<fcDataManager>.Instance.GetJewelEnhance(jewelInfo.JewelData._enhanceGroupKey, (int)jewelInfo.p_Grade, 2);
            // The preview is shown only when that entry exists with a positive increase. For
            // example, current 120 and _stat_value 30 show 150 as the next number.
            bool isMaxStat = enhanceinfo != null && enhanceinfo._stat_value > 0;

            _nextValueText.gameObject.SetActive(isMaxStat);
            _arrow.gameObject.SetActive(isMaxStat);

            if (isMaxStat)
                _nextValueText.text = fcUIUtil.ConvertNumberToString(jewelInfo.p_Statinfo[0]._value + enhanceinfo._stat_value);
        }
    }

    /// <summary>
    /// One skill slot. SetData is for a jewel with no owning hero: it shows only the level, hides
    /// the icon and zeroes the keys. SetSkillInfo is for an owned jewel: it shows the hero's skill
    /// icon and keeps the keys for the click handler.
    /// </summary>
    public class UpGradeJewelSkillIcon
    {
        internal GameObject _obj = null;

        internal Image _activeSkill = null;
        internal fcUIButton _btnSkill = null;
        internal GameObject _goLevelText = null;
        internal Text _prevLevelText = null;

        internal int _prevLevel;
        internal int _skillKey;
        internal int _heroKey;
        internal ulong _jewel_serial_no;
        public int PrevLevel { get { return _prevLevel; } }

        public UpGradeJewelSkillIcon(GameObject obj)
        {
            _obj = obj;

            _activeSkill = fcUIUtil.FindComponent<Image>(_obj, "ActiveSkill");
            if (_obj)
            {
                // The button sits on the slot root. The level text's parent is toggled as a whole
                // badge.
                _btnSkill = _obj.GetComponent<fcUIButton>();
            }


            GameObject levelObj = fcUIUtil.FindChild(_obj, "PrevLevel");
            _prevLevelText = fcUIUtil.FindComponent<Text>(levelObj, "LevelText");

            if (_btnSkill)
            {
                _btnSkill.onClick.AddListener(_OnHandle_OpenSkillInfo);
            }

            if (_prevLevelText)
            {
                _goLevelText = _prevLevelText.transform.parent.gameObject;
            }
        }


        public void SetData(int ownLevel)
        {
            // Zeroed keys make a click on this slot show the empty toast.
            _activeSkill.gameObject.SetActive(false);
            // The badge is hidden at level 0 even though the text still reads "+0".
            fcUIUtil.SetActive(_goLevelText, ownLevel > 0);
            _prevLevelText.text = "+" + ownLevel.ToString();
            _prevLevel = ownLevel;
            _skillKey = 0;
            _heroKey = 0;
            _jewel_serial_no = 0;
        }

        public void SetSkillInfo(int heroKey ,ulong jewelserial, int skillKey , int skillLevel)
        {
            fcDataInfoSkill skillinfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(skillKey, fcE_DATAINFO_TYPE.Skill);
            _skillKey = skillKey;
            _activeSkill.gameObject.SetActive(true);
            // The icon sprite is loaded from the skill data's icon path; the keys stored below
            // feed the skill info popup.
            _activeSkill.sprite = fcResourceManager.Load<Sprite>(skillinfo._skill_icon);
            fcUIUtil.SetActive(_goLevelText, skillLevel > 0);
            _prevLevelText.text = "+" + skillLevel.ToString();
            _prevLevel = skillLevel;

            _heroKey = heroKey;
            _jewel_serial_no = jewelserial;
        }

        /// <summary>
        /// Updates only the level text and badge after an upgrade. At level 0 it writes empty text
        /// and hides the badge. The icon, keys and _prevLevel keep their values from the last
        /// SetData or SetSkillInfo.
        /// </summary>
        public void AfterSetData(int ownLevel)
        {
            fcUIUtil.SetActive(_goLevelText, ownLevel > 0);
            _prevLevelText.text = ownLevel > 0 ? "+" + ownLevel.ToString() : string.Empty;
        }

        /// <summary>
        /// Same text update as AfterSetData; it is used when the jewel has an owning hero.
        /// </summary>
        public void AfterSetSkillInfo(int skillLevel)
        {
            fcUIUtil.SetActive(_goLevelText, skillLevel > 0);
            _prevLevelText.text = skillLevel > 0 ? "+" + skillLevel.ToString() : string.Empty;
        }

        private void _OnHandle_OpenSkillInfo()
        {
     
            // Only a slot filled by SetSkillInfo with a positive hero key opens the skill popup.
            if (_activeSkill == null || _activeSkill.gameObject.activeSelf == false || _heroKey <= 0)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox_Toast(fcSingleton<fcGameText>.Instance.GetText("UI_Jewel_UpGrade_Empty"));
                return;
            }
            
            fcUI_SkillInfoPopup.SkillInfo skillInfo = new fcUI_SkillInfoPopup.SkillInfo();
            skillInfo._skill_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(_skillKey, fcE_DATAINFO_TYPE.Skill);
            skillInfo._hero_key = _heroKey;
            // The level recorded at the last SetSkillInfo is passed as the grade the skill is
            // shown at.
            skillInfo._open_grade = _prevLevel;
            skillInfo._isJustShow = true;

            // The jewel is looked up by serial at click time, not taken from the popup's field.
            skillInfo._jewel_Info = fcSingleton<fcPlayerInfo>.Instance.GetJewelInfo(_jewel_serial_no);
            fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_List_Preview_Skill, skillInfo);
        }
    }
    #endregion

    #region Variable
    /// <summary>
    /// Three slots, paired in OnAwake with _arrSkillIconObj[i]. Loops elsewhere run over
    /// _arrSkillIconObj.Length and use the same i here and in p_SkillLevel, so these arrays are
    /// expected to have three entries.
    /// </summary>
    private UpGradeJewelSkillIcon[] _arrSkillIcon = new UpGradeJewelSkillIcon[3];
    private UpGradeJewelStatIcon _statIconControl = null;
    private fcJewelInfo _jewelInfo = null;
    private fcUI_JewelItem _ui_jewelinfoItem = null;
    /// <summary>
    /// Material views built by _SetData; a view's position in this list is the index its click
    /// callback receives.
    /// </summary>
    private List<fcUI_RewardCommonItem> _lstSourceItem = new List<fcUI_RewardCommonItem>();
    /// <summary>
    /// Effects created during _Cinematic; they are destroyed and the list is cleared in
    /// _CloseWindow.
    /// </summary>
    private List<fcEffectObject> _tempEffectObject = new List<fcEffectObject>();
    #endregion

    #region Bind
    protected override void _Inner_Bind()
    {
        base._Inner_Bind();
    }

    protected override void _Inner_UnBind()
    {
        base._Inner_UnBind();
    }

    /// <summary> Function linking </summary>
    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        // Sub types other than UpGradeSuccess are ignored.
        switch ((fcE_Sub_Type)ui_info._sub_type)
        {
            case fcE_Sub_Type.UpGradeSuccess:
                {
                    StartCoroutine(_Cinematic());
                }
                break;
        }

    }
    #endregion

    #region Override
    /// <summary> Process at Awake </summary>
    override protected void OnAwake()
    {
        base.OnAwake();

        _cover_close.onClick.AddListener(_CloseWindow);
        _X_close.onClick.AddListener(_CloseWindow);
        // Confirm starts bound to _SetData. Each _SetData call clears it and rebinds it to
        // _SetData or _CloseWindow.
        _btn_confirm.onClick.AddListener(_SetData);
        _btn_Upgrade.onClick.AddListener(_OnClick_Upgrade);

        _matText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Equipment_Enhance_Material");


        if (_iconPositon)
        {
            GameObject intemObj = null;
            // The jewel icon prefab is instanced under _iconPositon and centred there.
            fcUIUtil.CreateUIInstanceObject(out intemObj, fcResourceManager.LoadPrefab(AssetName.Prefab.JEWEL_ITEM), _iconPositon);
            if (intemObj)
            {
                RectTransform p_rect = _iconPositon.transform as RectTransform;
                RectTransform rect = intemObj.transform as RectTransform;
                rect.anchoredPosition = Vector2.zero;
                // Divides the parent size by the prefab size to set the scale. The prefab's
                // sizeDelta must be non-zero on both axes.
                rect.localScale = new Vector3(p_rect.sizeDelta.x / rect.sizeDelta.x, p_rect.sizeDelta.y / rect.sizeDelta.y, 1f);
                _ui_jewelinfoItem = intemObj.GetComponent<fcUI_JewelItem>();
            }
        }
        for (int i = 0; i < _arrSkillIcon.Length; i++)
        {
            _arrSkillIcon[i] = new UpGradeJewelSkillIcon(_arrSkillIconObj[i]);
        }

        _statIconControl = new UpGradeJewelStatIcon(_StatObj);


        _confirmtext.text = fcSingleton<fcGameText>.Instance.GetText("UI_Jewel_UpGrade_Confirm");
        _upgrade_lable.text = fcSingleton<fcGameText>.Instance.GetText("UI_Jewel_UpGrade_UpGrade");


    }

    /// <summary> Opening the window.</summary>
    override protected void _OpenUI(object param = null)
    {
        // The parameter is read here rather than passed to the base.
        base._OpenUI(null);

        _jewelInfo = param as fcJewelInfo;
        // Any parameter that is not an fcJewelInfo closes the window at once.
        if (_jewelInfo == null)
        {
            _CloseWindow();
            return;
        }

        _SetData();
    }

    override protected void _CloseWindow()
    {
        // Releases the input block that _Cinematic sets, in case the window closes before the
        // coroutine releases it.
        fcSingleton<fcUIManager>.Instance.UiBlock.ReleaseBlock();

        // Sends the Refresh sub type to the jewel inventory slide.
        fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_InvenJewel, (int)fcUI_JewelPanel.fcE_Sub_Type.Refresh);

        base._CloseWindow();

        // Null entries, and entries whose object is already gone, are skipped. The list is then
        // cleared so the next opening starts empty.
        foreach(fcEffectObject effobj in _tempEffectObject)
        {
            if(effobj == null)
            {
                continue;
            }

            if(effobj.gameObject != null)
            {
                Destroy(effobj.gameObject);
            }
            
        }

        _tempEffectObject.Clear();


    }
    #endregion

    #region Private Methods
    private void _OnClick_Upgrade()
    {

        // The condition for the jewel's condition group at its current grade gives the material
        // list and the gold cost.
        fcDataInfoJewelEnhanceCondition enhanceInfo = fcSingleton<fcDataManager>.Instance.GetJewelEnhanceCondition(_jewelInfo.JewelData._enchanceConditionGroupKey, (int)_jewelInfo.p_Grade);

        // Materials are checked in order and the first shortfall stops the upgrade. Entries with a
        // zero key or unknown item data are skipped.
        foreach (fcDataInfoJewelEnhanceCondition.SourceInfo sinfo in enhanceInfo._sourceItems)
        {
            if (sinfo._itemKey == 0)
                continue;

            fcDataInfoItem item = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(sinfo._itemKey, fcE_DATAINFO_TYPE.Item);
            if (item == null)
            {
                continue;
            }

            ItemInfo itemInfo = fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey(sinfo._itemKey);

            if (itemInfo == null || itemInfo._value < sinfo._count)
            {
               
                fcGameText.SetText("UI_Equipment_Enhance_NotEnoughSource");
                fcGameText.Replace("{name}", item._name);
                // {value} is the missing amount: needing 5 and holding 2 gives 3, and holding none
                // gives the full 5.
                if (itemInfo != null)
                    fcGameText.Replace("{value}", (sinfo._count - itemInfo._value).ToString());
                else
                    fcGameText.Replace("{value}", sinfo._count.ToString());

                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcGameText.p_temp_text, fcE_MESSAGEBOX_TYPE.OK);

                return;
            }
        }

        // Gold is checked only after every material passes; the request's result comes back later
        // as UpGradeSuccess.
        if (fcPaymentConfirm.CheckGold(enhanceInfo._costGold))
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Hero.EnhanceJewelReq(_jewelInfo);
        }
    }

    private IEnumerator _Cinematic()
    {
        // Blocks input for the whole cinematic; it is released at the end or in _CloseWindow.
        fcSingleton<fcUIManager>.Instance.UiBlock.SetBlock(0f);

        // The upgrade button stays hidden until the next _SetData, so no second request can start
        // during or after the animation.
        _btn_Upgrade.gameObject.SetActive(false);
        _tempEffectObject.Add(fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.JewelUpGradeStart, _iconPositon));
        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.JEWEL_UPGRADE_1, true);

        // An even grade value plays the start effect, waits, then plays SkillEnd4.
        if ((int)_jewelInfo.p_Grade % 2 == 0)
        {
            yield return new WaitForSeconds(_effectDuration1);
            _tempEffectObject.Add(fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.JewelUpGradeSkillEnd4, _iconPositon));
        }
        else
        {
            // Each slot whose current level is not above its recorded PrevLevel moves the effect
            // one value past SkillEnd1, until the first raised slot. For example, slot 0 unchanged
            // and slot 1 raised gives SkillEnd1 + 1; no slot raised gives SkillEnd1 + 3.
            fcE_EFFECT_TYPE effectIndex = fcE_EFFECT_TYPE.JewelUpGradeSkillEnd1;
            for (int i = 0; i < _arrSkillIconObj.Length; i++)
            {
                if (_arrSkillIcon[i].PrevLevel < _jewelInfo.p_SkillLevel[i])
                {
                    break;
                }

                effectIndex++;
            }
            _tempEffectObject.Add(fcSingleton<fcEffectManager>.Instance.CreateUIEffect(effectIndex, _iconPositon));
            fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.JEWEL_UPGRADE_2, true);
            yield return new WaitForSeconds(_effectDuration1);
        }
        yield return new WaitForSeconds(_effectDuration2);

        fcSingleton<fcUIManager>.Instance.UiBlock.ReleaseBlock();

        // Runs after the block is released.
        _UpgradeSuccess();
    }

    /// <summary>
    /// Refreshes the view after a successful upgrade: it shows confirm, redraws the icon, updates
    /// the slot level text and shows the stat's current value without a preview. _prevLevel is not
    /// updated here, so slot comparisons still use the levels from the last _SetData.
    /// </summary>
    private void _UpgradeSuccess()
    {
        _btn_confirm.gameObject.SetActive(true);

        _ui_jewelinfoItem.SetData(_jewelInfo);
        _ui_jewelinfoItem.SetEffect();

        fcDataInfoHero belongHeroInfo = null;

        // An owning hero decides which slot update method runs; both write the same level text.
        _jewelInfo.TryGetBelongHeroData(out belongHeroInfo);
        List<fcDataInfoSkill> skillList = belongHeroInfo != null ? belongHeroInfo.GetSkillDataList() : null;

        for (int i = 0; i < _arrSkillIconObj.Length; i++)
        {
            if (belongHeroInfo == null)
            {
                _arrSkillIcon[i].AfterSetData(_jewelInfo.p_SkillLevel[i]);
            }
            else
            {
                _arrSkillIcon[i].AfterSetSkillInfo(_jewelInfo.p_SkillLevel[i]);
            }
        }
        _statIconControl.SetData(_jewelInfo);
    }

    private void _SlotCheckGrade()
    {
        // Even grade values show the skill slots and odd values show the stat row.
        _SkillSlotObj.gameObject.SetActive((int)_jewelInfo.p_Grade % 2 == 0);
        _StatObj.gameObject.SetActive((int)_jewelInfo.p_Grade % 2 == 1);

        

    }

    /// <summary>
    /// Redraws the whole popup for the jewel's current state: buttons, title, icon, slot mode,
    /// skills, stat preview, confirm binding and material list.
    /// </summary>
    private void _SetData()
    {

        _btn_Upgrade.gameObject.SetActive(true);
        _btn_confirm.gameObject.SetActive(false);
        _titleItemName.text = _jewelInfo.p_JewelName;
        _ui_jewelinfoItem.SetData(_jewelInfo);
        _ui_jewelinfoItem.SetEffect();

        _SlotCheckGrade();

        fcDataInfoHero belongHeroInfo = null;

        // With an owning hero, slot i gets the hero's skill i and becomes clickable; otherwise it
        // shows only its level.
        _jewelInfo.TryGetBelongHeroData(out belongHeroInfo);
        List<fcDataInfoSkill> skillList = belongHeroInfo != null ? belongHeroInfo.GetSkillDataList() : null;

        for (int i = 0; i < _arrSkillIconObj.Length; i++)
        {
            if (belongHeroInfo == null)
            {
                _arrSkillIcon[i].SetData(_jewelInfo.p_SkillLevel[i]);
            }
            else
            {
                _arrSkillIcon[i].SetSkillInfo(belongHeroInfo._key , _jewelInfo.p_Jewel_serial_no, skillList[i]._key, _jewelInfo.p_SkillLevel[i]);
            }
        }
        // SetData writes the current value and AfterSetData adds the next-grade preview on top.
        _statIconControl.SetData(_jewelInfo);
        _statIconControl.AfterSetData(_jewelInfo);
        // Listeners are cleared first so repeated calls do not stack them.
        _btn_confirm.onClick.RemoveAllListeners();

        // At Grade7, the top grade, there is no further upgrade. Confirm just closes the window and the
        // material list is emptied.
        if (_jewelInfo.p_Grade >= ITEM_GRADE_TYPE.Grade7)
        {
            _btn_Upgrade.gameObject.SetActive(false);
            _btn_confirm.gameObject.SetActive(true);
            _btn_confirm.onClick.AddListener(_CloseWindow);
            _matGrid.ReleaseScrollItem();
            _lstSourceItem.Clear();
            return;
        }

        _btn_confirm.onClick.AddListener(_SetData);

        if (_matGrid != null)
        {
            // Views from the previous call are released before new ones are built.
            if (_lstSourceItem.Count != 0)
            {
                _matGrid.ReleaseScrollItem();
                _lstSourceItem.Clear();
            }

            if (_matGrid)
            {
                GameObject itemObj = fcResourceManager.LoadPrefab("UI_RewardCommonItem");

                fcDataInfoJewelEnhanceCondition enhanceInfo = fcSingleton<fcDataManager>.Instance.GetJewelEnhanceCondition(_jewelInfo.JewelData._enchanceConditionGroupKey, (int)_jewelInfo.p_Grade);
                // The gold cost text comes from the same condition entry that _OnClick_Upgrade
                // checks.
                _costGold.text = fcUIUtil.ConvertNumberToString(enhanceInfo._costGold);

                int index = 0;
                foreach (fcDataInfoJewelEnhanceCondition.SourceInfo sinfo in enhanceInfo._sourceItems)
                {
                    // A zero key is skipped without using up an index.
                    if (sinfo._itemKey == 0)
                        continue;

                    fcDataInfoItem item = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(sinfo._itemKey, fcE_DATAINFO_TYPE.Item);
                    // An item with no data ends the list at that entry.
                    if(item == null)
                    {
                        break;
                    }
                    GameObject obj = null;
                    fcUIUtil.CreateUIInstanceObject(out obj, itemObj);
                    _matGrid.AddScrollItem(obj);

                    fcUI_RewardCommonItem ui_item = obj.GetComponent<fcUI_RewardCommonItem>();

                    ItemInfo itemInfo = fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey(sinfo._itemKey);

                    // The owned amount is 0 when the player holds none of the item.
                    ui_item.SetData_Material(item, itemInfo == null ? 0 : (int)itemInfo._value, sinfo._count);

                    // Holding 3 of 5 required shows red; holding 5 or more uses the default color.
                    ui_item.amountTextColor = _IsEnoughItemAmount(sinfo._itemKey, sinfo._count) ? _defaultMaterialAmountColor : Color.red;

                    ui_item.AttachToolTip();
                    ui_item.SetPosTooltipPos(_tooltipObject.transform.position);
                    // Copying the index into a local gives each callback its own position,
                    // matching the view's place in _lstSourceItem.
                    int closureIndex = index;
                    ui_item._MainBtnCallBack(_materialDragInfosCallBack, closureIndex);

                    _lstSourceItem.Add(ui_item);
                    index++;
                }

                _matText.gameObject.SetActive(true);
                // The grid's layout coroutine is started by name.
                _matGrid.StartCoroutine("UpdateChildrenPosition");
            }
            else
            {
                _matText.gameObject.SetActive(false);
                _matGrid.StartCoroutine("UpdateChildrenPosition");
            }
        }
    }

    /// <summary>
    /// Receives the clicked material's index, marks that view active and the others inactive, and
    /// skips views not active in the hierarchy.
    /// </summary>
    private void _materialDragInfosCallBack(int index)
    {
        for (int i = 0; i < _lstSourceItem.Count; i++)
        {
            if (!_lstSourceItem[i].gameObject.activeInHierarchy)
                continue;

            _lstSourceItem[i].Notify_Active(i == index);
        }
    }

    /// <summary>
    /// Returns true only when a held entry exists with at least the required amount, the same test
    /// that _OnClick_Upgrade applies.
    /// </summary>
    private bool _IsEnoughItemAmount(int itemKey, int value)
    {
        ItemInfo item = fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey(itemKey);
        if (item == null || item._value < value)
        {
            return false;
        }

        return true;
    }
    #endregion
}

/*
 * Shows a hero's equipped costumes in one slot per view part, each slot being an inner view built
 * in _OnAwake from a child named Parts_ plus the part's name. SetData first resets every slot with
 * the hero's info, enabling a slot's button only if some costume of that hero maps to its part,
 * then gives each equipped costume to the slot its type maps to. A filled slot shows the costume
 * icon, a hide toggle read from the hero's costume_view_option bits, and any jewel equipped on it
 * with grade, rarity background and an optional effect. Slot clicks, jewel clicks and toggle
 * changes go out as notifications or a server request, and RefreshOne and RefreshAll redraw slots
 * from their stored costume data.
 */
using UnityEngine; 
using System.Collections.Generic; 
using System;
using DG.Tweening;


public class fcUI_HeroInfo_Costume_Parts : fcMonoSync
{
    const int COSTUMETYPE_COUNT = 5;
    /// <summary>
    /// One slot's widgets and state; SetHeroInfo must run before SetCostuemInfo, which reads the
    /// view-option byte from _heroinfo.
    /// </summary>
    internal class fcCostumeItemView
    {
        internal fcE_CostumeViewPart _part;
        internal GameObject _partObj;
        internal fcUIButton _costumeBtn;
        internal UnityEngine.UI.Image _costumeBG;
        internal UnityEngine.UI.Image _costumeIcon;
        /// <summary>
        /// Placeholder sprite taken from the prefab so that an empty slot can be restored to it.
        /// </summary>
        Sprite _originCostumeImg;

        internal fcUIButton _jeweliconBtn;
        internal UnityEngine.UI.Image _jewelicon;
        internal UnityEngine.UI.Text _jewelLevel;
        internal UnityEngine.UI.Toggle _hideToggle;
        internal UnityEngine.UI.Image _jewelGrade;
        internal fcEffectObject _effectObj;
        internal HeroInfo _heroinfo;
        internal fcDataInfoCostume _costumedata;
        internal UnityEngine.UI.GraphicRaycaster _graphicRayCaster;
        public fcCostumeItemView(GameObject obj,fcE_CostumeViewPart part)
        {
            _part = part;
            _partObj = obj;
            _costumeBtn = _partObj.GetComponent<fcUIButton>();
            _costumeBG = fcUIUtil.FindComponent<UnityEngine.UI.Image>(_partObj, "CostumeSlot");
            _costumeIcon = fcUIUtil.FindComponent<UnityEngine.UI.Image>(_partObj, "ItemPosition");
            _jeweliconBtn = fcUIUtil.FindComponent<fcUIButton>(_partObj, "Btn_OptionEquip");
            // Icon and level are looked up under the jewel button, so that button must be found
            // first.
            _jewelicon = fcUIUtil.FindComponent<UnityEngine.UI.Image>(_jeweliconBtn.gameObject, "Icon");
            _jewelLevel = fcUIUtil.FindComponent<UnityEngine.UI.Text>(_jeweliconBtn.gameObject, "Text");
            _hideToggle = fcUIUtil.FindComponent<UnityEngine.UI.Toggle>(_partObj, "Hide");
            _jewelGrade = fcUIUtil.FindComponent<UnityEngine.UI.Image>(_partObj, "Jewel_GradeIcon");

            _hideToggle.isOn = true;

            _costumeBtn.onClick.AddListener(_OnClick_CostumeBtn);
            _jeweliconBtn.onClick.AddListener(_OnClick_JeWelBtn);

            _originCostumeImg = _costumeIcon.sprite;
            _jewelGrade.gameObject.SetActive(false);
            _jewelicon.gameObject.SetActive(false);
            _jewelLevel.gameObject.SetActive(false);

            _graphicRayCaster = _jeweliconBtn.gameObject.AddComponent<UnityEngine.UI.GraphicRaycaster>();
        }
        void _OnClick_CostumeBtn()
        {
            // Sends the slot's view part as an int so the listener can tell which slot was
            // clicked.
            fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_Costume_PartsClick) { _data_int1 = (int)_part });

        }
        void _OnClick_JeWelBtn()
        {
            if (_costumedata != null) 
            {
                fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_Costume_JewelClick) { _data_int1 = _costumedata._key });
            }
            else 
            {
                // With no costume in the slot, a floating text is shown instead, lowered by a
                // quarter of the button's sizeDelta height; for example, a height of 100 moves it
                // down by 25.
                Vector3 showerPos = _jeweliconBtn.transform.position;
                showerPos.y -= _jeweliconBtn.GetComponent<RectTransform>().sizeDelta.y / 4f;                
                fcUI_PlayerStatus.instance.ShowSimpleTextAnimation(fcSingleton<fcGameText>.Instance.GetText("UI_CostumeJewel_JewelInEmptyCostume"), 25, showerPos);
            }

        }
        /// <summary>
        /// A set bit in costume_view_option means the part is shown. Turning the toggle off sets
        /// the bit; turning it on clears it. The
        /// server gets the new byte; the local byte is not changed here.
        /// </summary>
        void _toggleHide(bool on)
        {
            byte current_view = _heroinfo.costume_view_option;
            if (!on)
            {
                // OR sets only this part's bit and leaves the other parts' bits as they were.
                current_view |= (byte)ConvertNetType(_part);
            }
            else
            {
                // The mask is the complement of the part bit, cast back to byte, so the AND clears
                // only this part's bit.
                current_view &= (byte)~(byte)ConvertNetType(_part);
            }
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Hero.SetCostumeViewOptionReq(_heroinfo.hero_no, current_view);
            
        }
        /// <summary>
        /// Values with no matching case, such as Count, fall back to ALL.
        /// </summary>
        internal static COSTUME_VIEW_TYPE ConvertNetType(fcE_CostumeViewPart type)
        {
            switch (type)
            {
                case fcE_CostumeViewPart.Head:
                    return COSTUME_VIEW_TYPE.Head;
                case fcE_CostumeViewPart.Body:
                    return COSTUME_VIEW_TYPE.Body;
                case fcE_CostumeViewPart.Mask:
                    return COSTUME_VIEW_TYPE.Mask;
                case fcE_CostumeViewPart.Weapon:
                    return COSTUME_VIEW_TYPE.Weapon;
                case fcE_CostumeViewPart.BackSpine:
                    return COSTUME_VIEW_TYPE.BackSpine;
            }
            return COSTUME_VIEW_TYPE.ALL;
        }
        /// <summary>
        /// Some costume types share a slot: Hip and Body go to Body, and Glasses and Face go to
        /// Mask; any other type returns Count, which callers treat as having no slot.
        /// </summary>
        internal static fcE_CostumeViewPart ConvertViewType(CostumeType type)
        {
            switch (type)
            {
                case CostumeType.Weapon:
                    return fcE_CostumeViewPart.Weapon;
                case CostumeType.Head:
                    return fcE_CostumeViewPart.Head;
                case CostumeType.Hip:
                case CostumeType.Body:
                    return fcE_CostumeViewPart.Body;
                case CostumeType.Glasses:
                case CostumeType.Face:
                    return fcE_CostumeViewPart.Mask;
                case CostumeType.BackSpine:
                    return fcE_CostumeViewPart.BackSpine;
            }
            return fcE_CostumeViewPart.Count;
        }
        /// <summary>
        /// Resets the slot to empty with a disabled toggle; listeners are removed before isOn is
        /// set, so the reset sends no view-option request.
        /// </summary>
        internal void SetHeroInfo(HeroInfo heroinfo)
        {
            _heroinfo = heroinfo;
            _jewelicon.gameObject.SetActive(false);
            _jewelGrade.gameObject.SetActive(false);
            _costumeBG.overrideSprite = null;
            _costumeIcon.sprite = _originCostumeImg;
            _costumeBG.gameObject.SetActive(false);
            _costumedata = null;
            _hideToggle.onValueChanged.RemoveAllListeners();
            _hideToggle.isOn = false;
            _hideToggle.interactable = false;
            
            DestroyEffect();


            List<fcDataInfoCostume> lst_hero_costume_datainfo = null;
            fcSingleton<fcDataManager>.Instance.GetCostumeDataByHeroKey(_heroinfo.hero_key, ref lst_hero_costume_datainfo);
            bool is_has = false;
            // The button becomes clickable once any of the hero's costumes maps to this slot; for
            // example, a hero with only a Hip costume enables the Body slot.
            foreach (var iter in lst_hero_costume_datainfo)
            {
                if (ConvertViewType(iter._costume_type) == _part)
                {
                    is_has = true;
                    break;
                }
            }
             _costumeBtn.interactable = is_has;
        }
        internal void Refresh()
        {
            SetCostuemInfo(_costumedata);
        }
        internal void SetCostuemInfo(fcDataInfoCostume data)
        {
            _costumedata = data;
  

            // Listeners are removed first so that setting isOn from the stored byte does not
            // trigger _toggleHide; the listener is added back at the end, and only for a filled
            // slot.
            _hideToggle.onValueChanged.RemoveAllListeners();
            if (_costumedata == null)
            {
                _hideToggle.isOn = false;
                _hideToggle.interactable = false;
                _costumeIcon.sprite = _originCostumeImg;
                _costumeBG.gameObject.SetActive(false);
                return;
            }

            _costumeIcon.sprite = fcResourceManager.Load<Sprite>(_costumedata._icon);
            _costumeBG.gameObject.SetActive(true);
            byte toggle = _heroinfo.costume_view_option;
            // The bit is found through both mappings; for example, a Face costume maps to Mask, so
            // the Mask bit decides, and a clear bit means hidden and turns the toggle on.
            bool is_hide = (toggle & (byte)ConvertNetType(ConvertViewType(_costumedata._costume_type))) == 0;
            _hideToggle.isOn = is_hide;
            _hideToggle.interactable = true;
            List<fcJewelInfo> jewel_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroCurrentEquipCostumeJewelList(_heroinfo.hero_key, CostumeType.Count);
            // The slot's jewel is the hero's equipped costume jewel whose current costume key
            // equals this costume's key.
            fcJewelInfo currentJewel = jewel_info.Find(x => x.p_CurrentCostumeKey == _costumedata._key);
            if (currentJewel == null) 
            {
                _jewelicon.gameObject.SetActive(false);
                _jewelGrade.gameObject.SetActive(false);
                _costumeBG.overrideSprite = null;
                DestroyEffect();
            }
            else
            {
                _jewelicon.gameObject.SetActive(true);
                _jewelGrade.gameObject.SetActive(true);
                _jewelicon.sprite = currentJewel.p_JewelIcon;
                _jewelGrade.sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetItemGradeSpriteName(currentJewel.p_Grade));
                _costumeBG.overrideSprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetItemRarityCardBackgroundSpriteName(currentJewel.JewelData._rarity));
                // Any earlier effect is removed before a new one may be created, so effects do not
                // pile up on one slot.
                DestroyEffect();
                if (currentJewel.p_isGetSpecial) 
                {
                    Canvas parent = fcUIUtil.FindParentComponent<Canvas>(_partObj.transform);
                    fcUIListEffectInfo effInfo = null;
                    // An effect is created only for a special jewel whose rarity has a non-empty
                    // effect resource in the list-effect table.
                    if (fcSingleton<fcDataManager>.Instance._other_data.TryGetUIListEffectInfo_Jewel(currentJewel.JewelData._rarity, out effInfo) && effInfo._resEff != string.Empty) 
                    {
                        _effectObj = fcUIUtil.CreateScrollItemUIEffect(effInfo._resEff, _costumeIcon.gameObject);
                    }
                }
            }
            


            _hideToggle.onValueChanged.AddListener(_toggleHide);
        }
        internal void DestroyEffect() 
        {
            if (_effectObj != null) 
            {
                UnityEngine.GameObject.Destroy(_effectObj.gameObject);
            }
        }
    }
    /// <summary>
    /// Its length sets how many slots _OnAwake builds.
    /// </summary>
    readonly GameObject[] _arrItems = new GameObject[5];
    /// <summary>
    /// Indexed by fcE_CostumeViewPart value; this holds because _OnAwake adds the slots in enum
    /// order starting from zero.
    /// </summary>
    readonly List<fcCostumeItemView> _lstCostumeItemView = new List<fcCostumeItemView>();
    HeroInfo _heroInfo;

    public fcUI_HeroInfo_Costume_Parts()
        : base()
    {

    }

    protected override void Inner_Bind()
    {

    }

    protected override void Inner_UnBind()
    {
    }
    protected override void _OnAwake()
    {
        base._OnAwake();
        for (fcE_CostumeViewPart i = 0; i < (fcE_CostumeViewPart)_arrItems.Length; ++i)
        {
            // Enum ToString returns the member name, so each slot child must be named Parts_
            // followed by its part's name.
            _lstCostumeItemView.Add(new fcCostumeItemView(fcUIUtil.FindChild(gameObject, "Parts_" + i.ToString()), i));
        }

    }


    public void SetData(HeroInfo heroinfo)
    {
        _heroInfo = heroinfo;
        // Every slot is reset first, so parts with no equipped costume end up empty.
        _lstCostumeItemView.ForEach(x => x.SetHeroInfo(_heroInfo));
        fcHeroEquipCostumeInfo equipCostumeInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroEquipCostuemInfo(_heroInfo.hero_no);
        if (equipCostumeInfo != null)
        {
            foreach (var iter in equipCostumeInfo.costume_key_list)
            {
                // Zero keys are empty entries; unknown keys and types with no slot are skipped in
                // the same way.
                if (iter == 0)
                {
                    continue;
                }
                fcDataInfoCostume data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCostume>(iter, fcE_DATAINFO_TYPE.Costume);
                if (data == null)
                {
                    continue;
                }
                fcE_CostumeViewPart costumeViewType = fcCostumeItemView.ConvertViewType(data._costume_type);
                if (costumeViewType == fcE_CostumeViewPart.Count)
                {
                    continue;
                }
                // If two equipped costumes map to one slot, for example Hip and Body, the later
                // one in the list replaces the earlier.
                _lstCostumeItemView[(int)costumeViewType].SetCostuemInfo(data);
            }

        }
    }
    public void RefreshOne(int CostumeKey)
    {
        // Matches on stored costume keys, so slots without data are never found and an unmatched
        // key does nothing.
        fcCostumeItemView costume = _lstCostumeItemView.Find(x => x._costumedata != null && x._costumedata._key == CostumeKey);
       
        if (costume != null) 
        {
            costume.SetCostuemInfo(costume._costumedata);
        }
    }
    public void RefreshAll()
    {
        // Each slot redraws from its stored data, and slots with no data are reset to empty.
        _lstCostumeItemView.ForEach(x => x.Refresh());
    }
}

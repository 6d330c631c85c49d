/*
 * Builds a popup that lists rewards as icons plus one text line per reward. Both Show overloads
 * call SetIcon to fill the icon grid, then turn each RewardTooltipData into a localized line by
 * replacing {Name} and {Amount} in a shared template. They then pass the joined text to
 * _ShowTooltip, which sizes the background and root to the text, and only after that position the
 * popup. Icon slots are pooled in _lstItemIcon: spare slots are hidden, and missing ones are
 * cloned from the first slot under _rtGrid.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 스테이지 종료시에 팝업처럼 보여질 보상들 툴팁
/// </summary>
public class fcUI_RewardTooltip : fcBattleUI_ToolTip
{
    /// <summary>
    /// 보상들 아이템 프리팹 데이터
    /// </summary>
    [System.Serializable]
    public class ItemIconData
    {
        /// <summary>
        /// Root object of one icon slot; SetActive toggles it, and the first slot's _go is the
        /// template that CreateIconData clones.
        /// </summary>
        public GameObject _go;
        /// <summary>
        /// SetData checks this with Unity's object truthiness, so a slot whose Image was never
        /// found or was destroyed just keeps its old look.
        /// </summary>
        public Image      _imgIcon;

        /// <summary>
        /// 기본 생성자
        /// </summary>
        public ItemIconData()
        {

        }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="target">타겟객체</param>
        /// <param name="childName">자식오브젝트 이름</param>
        public ItemIconData(GameObject target,  string childName)
        {
            // Used only for slots cloned at runtime; slots placed in the inspector come through
            // the parameterless constructor with serialized references.
            _Init( target, childName);
        }

        /// <summary>
        /// 초기화
        /// </summary>
        /// <param name="target">타겟객체</param>
        /// <param name="childName">자식오브젝트 이름</param>
        void _Init(GameObject target, string childName)
        {
            _go = target;

            // Looks the Image up by child name under _go; CreateIconData always passes "Icon".
            _imgIcon = fcUIUtil.FindComponent<Image>(_go, childName);
        }

        /// <summary>
        /// 활성化 / 비활성化
        /// </summary>
        /// <param name="active">bool값</param>
        public void SetActive(bool active)
        {
            fcUIUtil.SetActive(_go, active);
        }

        /// <summary>
        /// ItemIcon 데이터 세팅
        /// </summary>
        /// <param name="iconName">아이콘 스프라이트 이름</param>
        /// <param name="size">아이콘 크기</param>
        public void SetData(string iconName,  Vector2 size)
        {
            if ( _imgIcon )
            {
                // The sprite is loaded by name on every call, and the size is applied in the same
                // guarded block, so neither changes when the Image is missing.
                _imgIcon.sprite = fcResourceManager.Load<Sprite>(iconName);
                _imgIcon.rectTransform.sizeDelta = size;
            }
        }
    }

    public class  RewardTooltipData
    {
        /// <summary>
        /// Starts as Count, which matches none of the named cases in Show or
        /// GetRewardIconSpriteName, until a constructor assigns a real type.
        /// </summary>
        public  fcE_REWARD_TYPE         _rewardType = fcE_REWARD_TYPE.Count;
        public  int                     _key;
        public  int                     _value;
        public  HERO_RARITY_TYPE        _heroOutputRarity;
        public  ITEM_RARITY_TYPE        _itemOutputRarity;

        public  RewardTooltipData(fcDataInfoReward rewardData)
        {
            _rewardType         = rewardData._rewardType;
            _key                = rewardData._rewardKey;
            _value              = rewardData._rewardValue;
            _heroOutputRarity   = rewardData._heroOutputRarity;
            _itemOutputRarity   = rewardData._itemOutputRarity;
        }

        /// <summary>
        /// This overload never assigns _heroOutputRarity, so it keeps the enum's default value.
        /// </summary>
        public  RewardTooltipData(fcE_REWARD_TYPE rewardType, int itemKey, int value, ITEM_RARITY_TYPE item_rarity)
        {
            _rewardType = rewardType;
            _key        = itemKey;
            _value      = value;
            _itemOutputRarity = item_rarity;
        }
    }

    /// <summary>
    /// 보상 아이콘
    /// </summary>
    [SerializeField]
    private RectTransform _rtGrid;
    /// <summary>
    /// 보상들 아이템 프리팹 데이터 배열
    /// </summary>
    [SerializeField]
    List<ItemIconData> _lstItemIcon = new List<ItemIconData>();
    /// <summary>
    /// 초기화
    /// </summary>
    protected override void Awake()
    {
        
    }

    /// <summary>
    /// When lst is null or empty, SetIcon still hides every slot, but no text, sizing or
    /// positioning happens.
    /// </summary>
    public void Show(GameObject goTarget, List<RewardTooltipData> lst, Vector3 addLocalPosition)
    {
        //아이콘 설정.
        SetIcon(lst);

        if (lst != null && lst.Count > 0)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            for (int i = 0; i < lst.Count; ++i)
            {
                // The template is fetched again for each reward because the Replace calls below
                // produce a new string per line.
                string desc = fcSingleton<fcGameText>.Instance.GetText("UI_RewardSubTitle_Text");
                string name = string.Empty;

                // Types without a case here (for example Equipment_Key or PlayerBuff) keep an
                // empty name, so they get an icon from SetIcon but no text line.
                switch (lst[i]._rewardType)
                {
                    case fcE_REWARD_TYPE.Player_Point:
                        name = fcSingleton<fcGameText>.Instance.GetText("UI_ActivityPanel_Talent");
                        break;

                    case fcE_REWARD_TYPE.Gold:
                        name = fcSingleton<fcGameText>.Instance.GetText("UI_ItemToolTip_Title_Gold");
                        break;

                    case fcE_REWARD_TYPE.Carat:
                        name = fcSingleton<fcGameText>.Instance.GetText("UI_ItemToolTip_Title_Carat");
                        break;

                    case fcE_REWARD_TYPE.Hero_Key:
                        fcDataInfoHero chracter = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(
                            lst[i]._key, fcE_DATAINFO_TYPE.Hero);
                        // A key with no matching data row also leaves the name empty and the line
                        // is skipped.
                        if (chracter != null)
                            name = chracter._name;
                        break;
                    case fcE_REWARD_TYPE.Item_Key:
                        fcDataInfoItem item = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(
                            lst[i]._key, fcE_DATAINFO_TYPE.Item);
                        if (item != null)
                            name = item._name;
                        break;

                    case fcE_REWARD_TYPE.Costume_Key:
                        fcDataInfoCostume costume = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCostume>(
                            lst[i]._key, fcE_DATAINFO_TYPE.Costume);
                        if(costume!=null)
                            name = costume._costumeName;
                        break;
                }

                // With a template such as "{Name} x{Amount}", a Gold reward whose _value is 100
                // produces the gold title followed by " x100".
                if (name != string.Empty)
                {
                    desc = desc.Replace("{Name}", name);
                    desc = desc.Replace("{Amount}", lst[i]._value.ToString());

                    builder.AppendFormat(desc);
                    if (i != lst.Count - 1)
                        builder.Append("\n");
                }
            }
                

            // The title is passed as empty; only the joined reward lines become the description.
            _ShowTooltip(string.Empty, builder.ToString());

            ReleaseAutoClose();
            // Runs after _ShowTooltip so that the tooltip's new size is already set when its
            // position is worked out.
            CalcTooltipPosition(goTarget, addLocalPosition);

            SetOverScreen();
        }
    }

    /// <summary>
    /// Measures the text's preferred size and applies it plus _descriptionMargin to both the
    /// background and the tooltip root. For example, text measuring 200x60 with a margin of (20,20)
    /// gives both a size of 220x80.
    /// </summary>
    protected override void _ShowTooltip(string name, string desc)
    {
        _ShowTooltip_Base(name, desc);

        if (_txtDescription)
        {
            _txtDescription.text = desc;

            _descriptionSize.x = _txtDescription.preferredWidth;
            _descriptionSize.y = _txtDescription.preferredHeight;
        }

        if (_imgBackground)
            _imgBackground.rectTransform.sizeDelta = _descriptionSize + _descriptionMargin;

        // Applied even when _txtDescription is missing, in which case the size last stored in
        // _descriptionSize is reused.
        rectTransform.sizeDelta = _descriptionSize + _descriptionMargin;
    }


    /// <summary>
    /// Same text building as the other overload, but the position is computed by summing anchored
    /// positions from rtTarget up to goParent.
    /// </summary>
    public void Show(GameObject goParent, RectTransform rtTarget, 
        List<RewardTooltipData> lst, Vector3 addLocalPosition)
    {
        //아이콘 설정.
        SetIcon(lst);

        if (lst != null && lst.Count > 0)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            for (int i = 0; i < lst.Count; ++i)
            {
                string desc = fcSingleton<fcGameText>.Instance.GetText("UI_RewardSubTitle_Text");
                string name = string.Empty;

                switch (lst[i]._rewardType)
                {
                    case fcE_REWARD_TYPE.Player_Point:
                        name = fcSingleton<fcGameText>.Instance.GetText("UI_ActivityPanel_Talent");
                        break;

                    case fcE_REWARD_TYPE.Gold:
                        name = fcSingleton<fcGameText>.Instance.GetText("UI_ItemToolTip_Title_Gold");
                        break;

                    case fcE_REWARD_TYPE.Carat:
                        name = fcSingleton<fcGameText>.Instance.GetText("UI_ItemToolTip_Title_Carat");
                        break;

                    case fcE_REWARD_TYPE.Hero_Key:
                        fcDataInfoHero chracter = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(
                            lst[i]._key, fcE_DATAINFO_TYPE.Hero);
                        if (chracter != null)
                            name = chracter._name;
                        break;
                    case fcE_REWARD_TYPE.Item_Key:
                        fcDataInfoItem item = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(
                            lst[i]._key, fcE_DATAINFO_TYPE.Item);
                        if (item != null)
                            name = item._name;
                        break;

                    case fcE_REWARD_TYPE.Costume_Key:
                        fcDataInfoCostume costume = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCostume>(
                            lst[i]._key, fcE_DATAINFO_TYPE.Costume);
                        if (costume != null)
                            name = costume._costumeName;
                        break;
                }

                if (name != string.Empty)
                {
                    desc = desc.Replace("{Name}", name);
                    desc = desc.Replace("{Amount}", lst[i]._value.ToString());

                    builder.AppendFormat(desc);
                    if (i != lst.Count - 1)
                        builder.Append("\n");
                }
            }


            // Must run before the position is calculated, because _CalcTooltipPositionUpToParent
            // reads rectTransform.sizeDelta.
            _ShowTooltip(string.Empty, builder.ToString());

            ReleaseAutoClose();
            //위치 조정
            this.rectTransform.anchoredPosition3D 
                = _CalcTooltipPositionUpToParent( goParent, rtTarget);
            // The extra offset is added after the computed position, so it shifts the popup
            // relative to its spot above the target.
            this.rectTransform.anchoredPosition3D += addLocalPosition;

            SetOverScreen();
        }
    }

    /// <summary>
    /// Adds anchoredPosition3D for each ancestor from rtTarget's parent up to and including
    /// goParent, ignoring scale, rotation and pivots. goParent has to be an ancestor, and every
    /// transform on the way needs a RectTransform, for the loop to end. Example: target (10,0)
    /// under A (0,50) under goParent B (100,0) gives (110,50).
    /// </summary>
    Vector3 _CalcTooltipPositionUpToParent( GameObject goParent, RectTransform goTarget)
    {
        Vector3 pos = goTarget.anchoredPosition3D;

        Transform parentTransform = null;
        while (parentTransform != goParent.transform)
        {
            parentTransform = parentTransform == null 
                ? goTarget.transform.parent : parentTransform.parent;

            if (parentTransform != null)
                pos += parentTransform.GetComponent<RectTransform>().anchoredPosition3D;
        }

        RectTransform crt = goTarget;

        // Raises the result by half the target's height plus half the tooltip's height, so the
        // tooltip sits just above the target. For example, heights 40 and 80 add 60.
        pos.y += (crt.sizeDelta.y * 0.5f + rectTransform.sizeDelta.y * 0.5f);

        return pos;
    }

    /// <summary>
    /// 아이콘 설정
    /// </summary>
    /// <param name="lst">보상 목록 List</param>
    void SetIcon(List<RewardTooltipData> lst)
    {
        // A null list is treated as zero rewards, which hides every slot.
        int count = lst == null ? 0 : lst.Count;

        // 아이템 카운트보다 많으면 비활성화.
        for (int i = count; i < _lstItemIcon.Count; i++)
        {
            // Extra slots are only hidden, not destroyed, so later calls with more rewards can
            // reuse them.
            _lstItemIcon[i].SetActive(false);
        }

        int idx = 0;
        int dataIdx = count - 1;
        // Fills slots in reverse: with rewards A, B, C, slot 0 shows C, slot 1 shows B and slot 2
        // shows A.
        for (int i = count - 1; i >= 0; --i)
        {
            ItemIconData itemIconData = null;

            // An existing slot is reused when there is one at this index; otherwise a new one is
            // cloned and appended.
            if (_lstItemIcon.Count > idx)
                itemIconData = _lstItemIcon[idx];
            else
                itemIconData = CreateIconData();

            // CreateIconData returns null when there is no template slot; then neither index
            // advances, and the remaining rewards get no icon.
            if (itemIconData != null)
            {
                itemIconData.SetActive(true);
                // Hero icons use 40x50, and every other type uses a square 55x55.
                Vector2 size = lst[dataIdx]._rewardType == fcE_REWARD_TYPE.Hero_Key ? new Vector2(40.0f, 50.0f) : new Vector2(55.0f, 55.0f);
                itemIconData.SetData(GetRewardIconSpriteName(lst[dataIdx]), size);
                --dataIdx;
                ++idx;
            }
        }
    }

    /// <summary>
    /// Gold uses a fixed global sprite, and keyed types read the icon from their data row. The
    /// rarity-bundle types ask fcUIUtil using the stored output rarities, and all other types fall
    /// to fcUIUtil's common type icon.
    /// </summary>
    string GetRewardIconSpriteName(RewardTooltipData rewardData)
    {
        switch (rewardData._rewardType)
        {
            case fcE_REWARD_TYPE.Gold:
                return AssetName.Ui_Global.SPRITE_ITEM_GOLD;

            case fcE_REWARD_TYPE.Item_Key:
            {
                fcDataInfoItem itemData = fcSingleton<fcDataManager>.Instance.
                    GetDataInfo<fcDataInfoItem>(rewardData._key, fcE_DATAINFO_TYPE.Item);
                if (itemData != null)
                    return itemData._icon;
            }
            break;

            case fcE_REWARD_TYPE.Hero_Key:
            {
                fcDataInfoHero heroData = fcSingleton<fcDataManager>.Instance.
                    GetDataInfo<fcDataInfoHero>(rewardData._key, fcE_DATAINFO_TYPE.Hero);
                if (heroData != null)
                    return heroData._icon;
            }
            break;
            case fcE_REWARD_TYPE.Equipment_Key:
            {
                fcDataInfoEquipment equipData = fcSingleton<fcDataManager>.Instance.
                    GetDataInfo<fcDataInfoEquipment>(rewardData._key, fcE_DATAINFO_TYPE.Equipment);
                if (equipData != null)
                    return equipData._icon;
            }
            break;
            case fcE_REWARD_TYPE.PlayerBuff:
            {
                fcDataInfoPlayerBuff buffData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlayerBuff>(rewardData._key,
                    fcE_DATAINFO_TYPE.PlayerBuff);
                if (buffData != null)
                    return buffData._buff_icon_res;
            }
            break;

            case fcE_REWARD_TYPE.Costume_Key:
            {
                fcDataInfoCostume costumeData = fcSingleton<fcDataManager>.Instance.
                    GetDataInfo<fcDataInfoCostume>(rewardData._key, fcE_DATAINFO_TYPE.Costume);
                if (costumeData != null)
                    return costumeData._icon;
            }
            break;

            //몬스터/영웅/장비 레어도 아이템
            case fcE_REWARD_TYPE.Hero_Region:
            case fcE_REWARD_TYPE.Hero_All:
            case fcE_REWARD_TYPE.Equipment_All:
            case fcE_REWARD_TYPE.Equipment_Weapon_All:
            case fcE_REWARD_TYPE.Equipment_Armor_All:
            case fcE_REWARD_TYPE.Equipment_Accessory1_All:
            case fcE_REWARD_TYPE.Equipment_Accessory2_All:
                return fcUIUtil.GetRewardIconName(rewardData._rewardType
                    , rewardData._itemOutputRarity, rewardData._heroOutputRarity);

            default:
                return fcUIUtil.GetCommonRewardTypeIconName(rewardData._rewardType);
        }

        // Reached only when a keyed type's data row is missing, so SetData is then given an empty
        // sprite name.
        return string.Empty;
    }

    /// <summary>
    /// ItemData 생성 
    /// </summary>
    /// <returns></returns>
    ItemIconData CreateIconData()
    {
        // Clones the first slot's object under _rtGrid, so at least one slot must be set up in the
        // inspector.
        ItemIconData itemIconData = null;

        if (_lstItemIcon.Count > 0)
        {
            GameObject goItem = null;

            fcUIUtil.CreateUIInstanceObject(out goItem, _lstItemIcon[0]._go, 
                _rtGrid.gameObject, string.Empty);

            // The template is expected to have a child named "Icon" holding the Image.
            itemIconData = new ItemIconData(goItem, "Icon");

            // Adding the clone to the pool lets later SetIcon calls reuse it instead of cloning
            // again.
            _lstItemIcon.Add(itemIconData);
        }

        return itemIconData;
    }
}

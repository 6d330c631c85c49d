/*
 * Shows the details of one jewel: a display copy of the jewel cell, its name, equip slot, first
 * stat and four skill icons. Awake clones the jewel item prefab into the slot, scales it to fit
 * and removes its button and click effect, so the copy only displays. SetData rebuilds the texts
 * and the cell when the jewel changes, then sets the skill icons from the jewel's skill levels,
 * paired with the holder's skills when a hero holds it. RefreshInfo looks the jewel up again by
 * serial number and clears the panel once the jewel is gone.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class fcUI_JewelInfoPanel : MonoBehaviour
{
    [SerializeField]
    private Text _txtItemName; //장신구 이름

    [SerializeField]
    private GameObject _goItemSlot; //장신구 아이템

    [SerializeField]
    private GameObject _goStat1;    //장착 홈

    [SerializeField]
    private Image _slotIcon;    //홈 아이콘

    [SerializeField]
    private Text _slotNameLabel;    //장착 홈

    [SerializeField]
    private Text _slotName; //홈 명

    [SerializeField]
    private GameObject _goStat2;    //장신구 능력치

    [SerializeField]
    private Image _statIcon;    //장신구 능력치 타입 스프라이트

    [SerializeField]
    private Text _statName; //장신구 능력치 타입

    [SerializeField]
    private Text _statValue;    //장신구 수치

    [SerializeField]
    private fcUI_JewelSkillIcon[] _arrskillicons = new fcUI_JewelSkillIcon[4];

    private fcUI_JewelItem _jewelDragInfo;  //장신구 아이템 핸들러

    private fcJewelInfo _jewelInfo;     //장신구 정보

    private enum InnerEffect_Canvas_Order
    {
        EquipmentItem,
        Count,
    }


    private void Awake()
    {
        if (_goItemSlot)
        {
            GameObject obj = null;

            fcUIUtil.CreateUIInstanceObject(out obj,
                                            fcResourceManager.LoadPrefab(AssetName.Prefab.JEWEL_ITEM),
                                            _goItemSlot,
                                            string.Empty);
            if (obj)
            {
                RectTransform mySlotrt      = _goItemSlot.transform as RectTransform;
                RectTransform itemInfort    = obj.transform as RectTransform;

                itemInfort.anchoredPosition = Vector2.zero;
                // Scale is the slot size divided by the item size per axis. For example, a 100 slot
                // with a 50 item gives 2.
                itemInfort.localScale       = new Vector3(mySlotrt.sizeDelta.x/ itemInfort.sizeDelta.x,
                                                          mySlotrt.sizeDelta.y/ itemInfort.sizeDelta.y,
                                                          1f);

                // Kept so that SetData can bind jewel data to the display copy.
                _jewelDragInfo = obj.GetComponent<fcUI_JewelItem>();

                // Removing the button and the click wave leaves the copy without click handling.
                fcUIButton btnbase = obj.GetComponent<fcUIButton>();

                if (btnbase != null)
                    GameObject.Destroy(btnbase);

                fcUI_ClickAction_Wave ClickWave = obj.GetComponent<fcUI_ClickAction_Wave>();

                if (ClickWave != null)
                    GameObject.Destroy(ClickWave);
            }
        }

        // Every part starts hidden until SetData receives a jewel.
        _ObjectOnOff(false);
    }

    public void Reset()
    {
        _ObjectOnOff(false);

        // Clears the four skill icons by setting level 0; all four array slots must be assigned.
        for (int i = 0; i < 4; ++i)
            _arrskillicons[i].SetData(0);

    }
    private void _ObjectOnOff(bool on)
    {
        fcUIUtil.SetActive(_txtItemName, on);
        fcUIUtil.SetActive(_jewelDragInfo, on);
        fcUIUtil.SetActive(_goStat1, on);
        fcUIUtil.SetActive(_goStat2, on);
    }
    public void SetData(fcJewelInfo info)
    {
        if (info == null)
        {
            Reset();

            return;
        }

        // True when no jewel was shown before or the serial number differs. The cell and texts are
        // rebuilt only in that case, while the skill icons below update on every call.
        bool isSameJewel = (_jewelInfo == null || _jewelInfo.p_Jewel_serial_no != info.p_Jewel_serial_no);

        _jewelInfo = info;

        _ObjectOnOff(true);

        fcDataInfoHero MyHeroData = null;

        if (isSameJewel)
        {

            if (_jewelDragInfo)
            {
                fcUIUtil.SetActive(_jewelDragInfo, true);

                _jewelDragInfo.SetData_Jewel(_jewelInfo, false);
                _jewelDragInfo.SetEffect();
            }

            _txtItemName.text = _jewelInfo.p_JewelName;

            _slotIcon.sprite = _jewelInfo.p_JewelSlotIcon;

            _slotNameLabel.text = fcSingleton<fcGameText>.Instance.GetText("UI_Jewel_EquipSlot", true);
            _slotName.text = fcUIUtil.GetCostumeTypeName(_jewelInfo.JewelData._slot_type);

            // Only the first stat entry is shown.
            _statIcon.sprite = _jewelInfo.GetJewelStatIcon(0);
            _statName.text = _jewelInfo.GetJewelStatString(0);
            _statValue.text = _jewelInfo.p_Statinfo[0]._value.ToString();

        }

        if (_jewelInfo != null)
        {
            // Fills MyHeroData when a hero holds the jewel. Otherwise it stays null, and the icons
            // show plain levels.
            _jewelInfo.TryGetBelongHeroData(out MyHeroData);
        }

        List<fcDataInfoSkill> skillData = (MyHeroData != null)? MyHeroData.GetSkillDataList() : null;



        for (int i = 0; i < 4; ++i)
        {

            if(MyHeroData == null )
            {
                _arrskillicons[i].SetData(_jewelInfo.p_SkillLevel[i]);
            }
            else
            {
                HeroSkillInfo data = null;

                int ulevel = 1;

                // The hero's skill at position i is paired with the jewel's skill level at the
                // same position.
                if (fcSingleton<fcPlayerInfo>.Instance.dicHeroSkillInfo.TryGetValue(skillData[i]._key, out data))
                {
                    ulevel = data.skill_level;
                }
                
                _arrskillicons[i].SetSkillInfo(skillData[i]._key, _jewelInfo.p_SkillLevel[i]);
            }
        }
    }
    public void RefreshInfo()
    {
        if (_jewelInfo != null)
        {
            // A null lookup means the player no longer has this jewel, so clearing it makes
            // SetData reset the panel.
            if( null == fcSingleton<fcPlayerInfo>.Instance.GetJewelInfo(_jewelInfo.p_Jewel_serial_no)) // 서버에서 파괴.
                _jewelInfo = null;
        }


        SetData(_jewelInfo);
    }
}

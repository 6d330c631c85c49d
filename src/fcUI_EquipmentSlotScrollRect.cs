/*
 * Hosts one equipment slot group inside a scroll view and wires its close controls. Start creates
 * the group as a single-column child of the content, so RefreshEquipmentList does nothing before
 * that. A refresh fills the group, then a coroutine waits for the group's layout to finish. It
 * then sizes the content, shows the empty text if nothing is listed and scrolls to the top. The
 * background buttons and the close button send a close notification and hide this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class fcUI_EquipmentSlotScrollRect : fcUI_ScrollRect
{
    //장비강화 장비목록
    protected fcUI_EquipmentSlotGroupItem _ownedEquipmentGroupItem;

    [SerializeField] private Text _txt_empty;

    


    [SerializeField] protected List<fcUIButton> _lstBackground = new List<fcUIButton>();

    private Mask _scrollmask;

    private fcUIButton _CloseBtn;
    private Text _closeText;

    public fcUI_EquipmentSlotGroupItem ownedEquipmentGroupItem
    {
        get { return _ownedEquipmentGroupItem; }
    }
    /// <summary>
    /// Hides the base class's lstBackground with this class's serialized list.
    /// </summary>
    public new List<fcUIButton> lstBackground
    {
        get { return _lstBackground; }
        set { _lstBackground = value; }
    }


    protected override void Start()
    {
        base.Start();

        if (_txt_empty == null)
            _txt_empty = fcUIUtil.FindComponent<Text>(gameObject, "Text_Empty");

        // The localized text is read back from p_temp_text after SetText.
        fcGameText.SetText("UI_EquipmentSlotScrollRect_EmptyText");
        _txt_empty.text = fcGameText.p_temp_text;

        foreach (fcUIButton background in _lstBackground)
        {
            if (background)
                background.onClick.AddListener(_OnHandleClickBackground);
        }

        _scrollmask = this.viewport.gameObject.GetComponent<Mask>();

        _CloseBtn = fcUIUtil.FindComponent<fcUIButton>(gameObject, "Btn");
        _CloseBtn.onClick.AddListener(_OnHandleClickBackground);

        _closeText = fcUIUtil.FindComponent<Text>(gameObject, "Txt");
        _closeText.text = fcSingleton<fcGameText>.Instance.GetText("UI_SYSTEM_Close");
        // Runs last in Start, after the close button is wired.
        CreateEquipmentList();
    }

    public void CreateEquipmentList()
    {
        // Creates the group only once; later calls keep the existing one.
        if (_ownedEquipmentGroupItem == null)
        {
           GameObject prefab = fcResourceManager.LoadPrefab("UX_EquipmentSlotGroupItem_NoTitleBar");

            if (prefab)
            {
                GameObject goEquipmentSlot01 = GameObject.Instantiate(prefab);
                goEquipmentSlot01.transform.localPosition = Vector3.zero;
                goEquipmentSlot01.transform.localScale = Vector3.one;

                _ownedEquipmentGroupItem = goEquipmentSlot01.GetComponent<fcUI_EquipmentSlotGroupItem>();
                fcUIUtil.ChangeParent(goEquipmentSlot01, content.gameObject);
                // The group is 10 units narrower than the default content width, with a minimum
                // height of 0.
                _ownedEquipmentGroupItem.minimumSize = new Vector2(this.defaultContentSize.x - 10, 0);
                _ownedEquipmentGroupItem.constrainCount = 1;
            }
        }
    }


    protected override void OnDisable()
    {
        base.OnDisable();

        // Removes every onValueChanged listener, including ones added outside this class.
        onValueChanged.RemoveAllListeners();
    }


    public void RefreshEquipmentList(ulong hero_no, EQUIPMENT_TYPE equipment_type)
    {
        if (_ownedEquipmentGroupItem == null)
            return;

        _ownedEquipmentGroupItem.rectTransform.anchoredPosition3D = new Vector3(0, 0, 0);
        _ownedEquipmentGroupItem.RefreshOwnedSelectEquipmentList(hero_no, equipment_type);
        
       // Unity starts coroutines only on an active GameObject, so this refresh needs this object
       // to be active.
       StartCoroutine (_UpdateContentSize());
        contentScroll = 0f;
    }


    /// <summary>
    /// Switches slot sizes between original and current stats: positions are recomputed first, then
    /// each active slot updates its status UI and moves to the position of its own index, and
    /// finally the group and content are resized.
    /// </summary>
    public void RefreshEquipmentListSizeByOriginalStat(bool isOriginal)
    {
        if (!gameObject.activeSelf)
            return;

        if (_ownedEquipmentGroupItem == null)
            return;

        _ownedEquipmentGroupItem.isOriginalShowStat = isOriginal;

        _ownedEquipmentGroupItem.SetSizeItemPos(isOriginal);

        List<fcUI_EquipmentSlot> lstSlots = _ownedEquipmentGroupItem.p_LstEquipmentSlotInfo.FindAll(item => item.IsActiveSelf == true);
        int slotNo = 0;
        for (int loop_0 = 0; loop_0 < lstSlots.Count; loop_0++)
        {
            if (lstSlots[slotNo])
            {
                lstSlots[slotNo].SetStatusUI(isOriginal);
                lstSlots[slotNo].rectTransform.anchoredPosition3D = _ownedEquipmentGroupItem.CalcItemPosition(lstSlots[slotNo].index);
                slotNo++;
            }
        }

        _ownedEquipmentGroupItem._UpdatePanelSize(_ownedEquipmentGroupItem.lstScrollEquip.Count);
        UpdateContentObjectSize();
    }


    IEnumerator _UpdateContentSize()
    {
        // Waiting one frame first lets the group's layout run; the loop then holds until its done
        // flag is set.
        yield return null;

        while (!_ownedEquipmentGroupItem.isUpdateChildPositionDone)
            yield return null;

        UpdateContentObjectSize();

        // The empty text is shown only when no child of the group is active.
        fcUIUtil.SetActive(_txt_empty, _ownedEquipmentGroupItem.lstChildren.Find(x => { return x.gameObject.activeSelf == true; }) == null);

        yield return null;

        // 초기화
        if (_scrollmask != null)
        {
            // One frame later the view is reset to the top.
            verticalNormalizedPosition = 1f;
        }
    }



    /// <summary>
    /// Sends the close notification before hiding this object, which also runs OnDisable.
    /// </summary>
    public void _OnHandleClickBackground()
    {
        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_Close_ScrollEquipment) { _data_bool1 = true });
        gameObject.SetActive(false);
    }


    public override void ResetMovePosition()
    {
        base.ResetMovePosition();

        if (_ownedEquipmentGroupItem)
        {
            _ownedEquipmentGroupItem.ResetPosition();
        }
    }
};

/*
 * Lists the player's equipment of one type that no hero holds, in a pooled vertical scroll grid
 * where each row can have its own height. RefreshOwnedSelectEquipmentList filters and sorts the
 * equipment. It stores the serial numbers in _lstScrollEquip and a precomputed position for each
 * in _lstItemPos, then fills the pooled slots and sizes the panel. These two lists share indexes,
 * and _UpdatePanelSize, CalcItemPosition and OnUpdateItem read them by index. When the stat
 * display switches, SetSizeItemPos recomputes the positions in place, after which the caller moves
 * the slots and calls _UpdatePanelSize again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class fcUI_EquipmentSlotGroupItem : fcUI_ReuseGridLayoutGroup
{
    [SerializeField] private string _dragResourceName = "UIH_EquipmentItem";
    /// <summary>
    /// Running vertical offset below startPosition while positions are laid out; reset to zero at
    /// the start of each layout pass.
    /// </summary>
    private float addPosY;

    [SerializeField] private float _itemdragGapValue = 40f;
    private bool _isOriginalShowStat = false;
    /// <summary>
    /// Slot components in the order they were registered through AddScrollItem; the first entry is
    /// the template whose pivot and sizes drive every position calculation.
    /// </summary>
    private List<fcUI_EquipmentSlot> _lstEquipmentSlotInfo = new List<fcUI_EquipmentSlot>();
    /// <summary>
    /// Serial numbers of the listed equipment in display order; index i belongs with
    /// _lstItemPos[i].
    /// </summary>
    private List<ulong> _lstScrollEquip = new List<ulong>();


    /// <summary>
    /// Anchored position for each listed item, filled by RefreshOwnedSelectEquipmentList and
    /// rewritten by SetSizeItemPos.
    /// </summary>
    private List<Vector3> _lstItemPos = new List<Vector3>();


    /// <summary>
    /// Pooled slot count is viewport rows plus three, times the column count; for a 600-high
    /// viewport, itemScale 150 and one column this is (4 + 3) * 1 = 7.
    /// </summary>
    protected override int instantiateItemCount
    {
        get
        {
            if (_scrollRectTransform == null)
            {
                // The viewport is found lazily as the nearest Mask above this object.
                Mask mask = GetComponentInParent<Mask>();
                _scrollRectTransform = mask.GetComponent<RectTransform>();
            }

            return ((int) (scrollRectTransform.sizeDelta.y / itemScale) + 3) * _constrainCount;
        }
        //return 산정으로 직접 나누기에는 나머지가 발생하는 수가 있어서 배치 3개정도 추가
    }


    public string dragResourceName
    {
        get { return _dragResourceName; }
        set { _dragResourceName = value; }
    }


    public List<fcUI_EquipmentSlot> p_LstEquipmentSlotInfo
    {
        get { return _lstEquipmentSlotInfo; }
    }


    public List<ulong> lstScrollEquip
    {
        get { return _lstScrollEquip; }
    }


    public bool isOriginalShowStat
    {
        set { _isOriginalShowStat = value; }
    }


    /// <summary>
    /// Registers the child with the base pool and records its slot component, so the two lists grow
    /// together.
    /// </summary>
    public override void AddScrollItem(GameObject goChild)
    {
        base.AddScrollItem(goChild);

        fcUI_EquipmentSlot equipmentSlot = goChild.GetComponent<fcUI_EquipmentSlot>();

        _lstEquipmentSlotInfo.Add(equipmentSlot);
    }
    /// <summary>
    /// goChild must have been added earlier, since both lookups match by instance ID and their
    /// results are used directly.
    /// </summary>
    public override void DetachScrollItem(GameObject goChild)
    {
        RectTransform getChild = _lstChildren.Find(child => child.GetInstanceID() == goChild.GetComponent<RectTransform>().GetInstanceID());
        fcUI_EquipmentSlot getSlotInfoChild = _lstEquipmentSlotInfo.Find(child => child.GetInstanceID() == goChild.GetComponent<fcUI_EquipmentSlot>().GetInstanceID());
        base.DetachScrollItem(getChild.gameObject);
        _lstEquipmentSlotInfo.Remove(getSlotInfoChild);
    }




    /// <summary>
    /// Rebuilds the list for equipment_type; with hero_no 0 no hero data is loaded, so no
    /// attack-type filtering happens.
    /// </summary>
    public void RefreshOwnedSelectEquipmentList(ulong hero_no, EQUIPMENT_TYPE equipment_type)
    {
        
        GameObject itemPrefab = fcResourceManager.LoadPrefab(_dragResourceName);

        // 영웅의 공격타입에 맞춰 가져오기.
        fcDataInfoHero hero_data = null;
        if (hero_no != 0)
        {
            HeroInfo info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(hero_no);
            if (info != null)
                hero_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(info.hero_key, fcE_DATAINFO_TYPE.Hero);
        }

        List<EquipmentInfo> lstSortEquipInfos = new List<EquipmentInfo>();

        foreach (EquipmentInfo equip_info in fcSingleton<fcPlayerInfo>.Instance.dicEquipmentList.Values)
        {
            // Items with a nonzero hero_no are skipped.
            if (equip_info.hero_no != 0)
                continue;

            fcDataInfoEquipment equipment_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>(equip_info.key, fcE_DATAINFO_TYPE.Equipment);

            if (equipment_data == null || equipment_data._equipmentType != equipment_type)
                continue;

            bool bInsert = true;
            // An item is dropped if any nonzero stat is Attack for a hero whose attack type isn't
            // Attack, or MagicAttack for one whose type isn't MagicAttack; zero-valued stats are
            // ignored.
            for (int loop_0 = 0; loop_0 < equip_info.stat_info.Count; loop_0++)
            {
                if (equip_info.stat_info[loop_0].value != 0 && hero_data != null)
                {
                    EquipmentStatType target = (EquipmentStatType)equip_info.stat_info[loop_0].type;
                    if (target == EquipmentStatType.Attack && hero_data._attackType != HERO_ATTACK_TYPE.Attack ||
                        target == EquipmentStatType.MagicAttack && hero_data._attackType != HERO_ATTACK_TYPE.MagicAttack)
                    {
                        bInsert = false;
                        break;
                    }
                }
            }

            if (bInsert)
            {
                lstSortEquipInfos.Add(equip_info);
            }

        }

        // Highest equipment score first; multiplying by -1 reverses CompareTo's ascending order.
        lstSortEquipInfos.Sort((x, y) =>
        { 
                float getX = fcUIUtil.GetEquipmentScore(x);
                float getY = fcUIUtil.GetEquipmentScore(y);

            return    getX.CompareTo(getY)*-1;
        
        });

        _lstScrollEquip.Clear();

        // 유물 뿌려주기
        if (lstSortEquipInfos.Count > 0)
        {
            // At least one slot must exist, because its pivot and GetSizeDelta are used as the
            // template for every position below.
            if (_lstEquipmentSlotInfo.Count == 0)
                AddItem(itemPrefab);

            fcUI_EquipmentSlot slotInfo = _lstEquipmentSlotInfo[0];
            // The first item sits below the top padding; cell height 100, pivot.y 0.5 and top 10
            // give y = -(100 * 0.5 + 10) = -60.
            float addOffset = (this._cellSize.y * (1f - (slotInfo.rectTransform.pivot.y))) + this._rectOffset.top;
            startPosition = new Vector3((this._rectOffset.left + (this._cellSize.x * (1f - (slotInfo.rectTransform.pivot.x)))), -(addOffset), 0);
            addPosY = 0f;

            Vector3 nPos = Vector3.zero;

            _lstItemPos.Clear();
            for (int loop_1 = 0; loop_1 < lstSortEquipInfos.Count; loop_1++)
            {
                _lstScrollEquip.Add(lstSortEquipInfos[loop_1].serial_no);

                Vector2 vSizeDelta = slotInfo.GetSizeDelta(lstSortEquipInfos[loop_1], false);

                // With no column constraint nPos stays zero, so every item gets startPosition.
                if (_constrainCount > 0)
                    nPos.Set(0, -addPosY, 0);

                _lstItemPos.Add(startPosition + nPos);

                // Each step adds the item's height times pivot.y plus spacing and top padding;
                // height 200, pivot.y 0.5, spacing 5 and top 10 advance by 115.
                addPosY += vSizeDelta.y * slotInfo.rectTransform.pivot.y + this._spacing.y + this._rectOffset.top;
            }
        }

        InitScrollItem(lstSortEquipInfos.Count);

        // Filling starts at the first index covered by the pooled children, never below 0.
        int iStartIndex = Mathf.Max(this.currentItemNo - this.lstChildren.Count, 0);

        // At most instantiateItemCount slots are filled, fewer when maxCount is smaller.
        int iAddCount = (this.maxCount > this.instantiateItemCount) ? this.instantiateItemCount : this.maxCount;

        for (int loop_2 = 0; loop_2 < iAddCount; loop_2++)
        {
            fcUI_EquipmentSlot slotInfo = null;

            // Existing slots are matched by their index; if none holds iStartIndex this pass does
            // nothing and iStartIndex doesn't advance. Past the pool, new slots are created.
            if (loop_2 < _lstEquipmentSlotInfo.Count)
                slotInfo = _lstEquipmentSlotInfo.Find(item => item.index == iStartIndex);
            else
                slotInfo = AddItem(itemPrefab);

            if (slotInfo)
            {
                // Slots past the end of the list stay in the pool but hidden.
                slotInfo.gameObject.SetActive(lstSortEquipInfos.Count > iStartIndex);

                if (slotInfo.IsActiveSelf)
                {
                    slotInfo.equipmentType = equipment_type;
                    slotInfo.SetData(lstSortEquipInfos[iStartIndex], false);
                    slotInfo.UpdateCanvasRenderAlpha();
                }

                slotInfo.rectTransform.anchoredPosition3D = CalcItemPosition(iStartIndex);
                iStartIndex++;
            }
        }

        // isUpdateChildPositionDone is false while the panel resizes; the scroll rect's coroutine
        // waits for it to be true before sizing its content.
        _isUpdateChildPosition = true;
        _isUpdateChildPositionDone = false;
        _UpdatePanelSize(lstSortEquipInfos.Count);
        _isUpdateChildPosition = false;
        _isUpdateChildPositionDone = true;
    }


    /// <summary>
    /// 빌드에서 생성이 안되면 검은 에러창이 뜨는데 여기서 생성해줌.
    /// </summary>
    /// <param name="prefab"></param>
    /// <returns></returns>
    private fcUI_EquipmentSlot AddItem(GameObject prefab)
    {
        var go = Instantiate(prefab);
        go.transform.position = Vector3.one;
        go.transform.localScale = Vector3.one;
        fcUI_EquipmentSlot equipmentSlot = null;
        equipmentSlot = go.GetComponent<fcUI_EquipmentSlot>();
        if (equipmentSlot == null)
        {
            equipmentSlot = go.AddComponent<fcUI_EquipmentSlot>();
        }
        equipmentSlot.FindCanvasRenderer();
        // Registering through AddScrollItem puts the new slot in both the base child list and
        // _lstEquipmentSlotInfo.
        AddScrollItem(go);
        return equipmentSlot;
    }


    /// <summary>
    /// Sizes the content and this object. With count at least _constrainCount the height runs to
    /// the bottom of the last precomputed item, so _lstScrollEquip and _lstItemPos must already be
    /// filled; one column, cell width 300 and spacing 5 give width 5 + 305 = 310.
    /// </summary>
    public override void _UpdatePanelSize(int count)
    {
        Vector2 totalSize = _minimumSize;

        if (count > 0 && _contentTransform.gameObject.activeSelf)
        {
            if (count >= _constrainCount)
            {
                totalSize.x = this._spacing.x + ((this._cellSize.x + this._spacing.x) * (this._constrainCount));

                EquipmentInfo info = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo(_lstScrollEquip[_lstScrollEquip.Count - 1]);

                Vector2 vSlotSizeDelta = _lstEquipmentSlotInfo[0].GetSizeDelta(info, false);

                totalSize.y = Mathf.Abs(_lstItemPos[_lstItemPos.Count - 1].y) + vSlotSizeDelta.y;

                totalSize.y = totalSize.y + this._rectOffset.top + this._rectOffset.bottom;

            }
            else
            {
                // Fewer items than columns: width follows the child count and height is a single
                // row.
                totalSize.x = this._spacing.x + ((this._cellSize.x + this._spacing.x) * (gameObject.transform.childCount));
                totalSize.y = this._rectOffset.top + this._rectOffset.bottom + (this._cellSize.y + this._spacing.y);
            }

            // A nonzero minimum size acts as a floor on each axis.
            if (_minimumSize != Vector2.zero)
            {
                totalSize.Set(Mathf.Max(totalSize.x, _minimumSize.x), Mathf.Max(totalSize.y, _minimumSize.y));
            }
        }

        _contentTransform.sizeDelta = totalSize;

        // Places the content half its height down, and below the title bar when that bar is shown.
        if (!_isFixedPosition)
        {
            if (goTitleBar != null && goTitleBar.activeSelf)
            {
                _contentTransform.anchoredPosition3D = new Vector3(_contentTransform.anchoredPosition3D.x, -(_imgTitleBar.GetComponent<RectTransform>().sizeDelta.y + _contentTransform.sizeDelta.y * 0.5f), 0f);
            }
            else
            {
                _contentTransform.anchoredPosition3D = new Vector3(_contentTransform.anchoredPosition3D.x, -(_contentTransform.sizeDelta.y * 0.5f), 0f);
            }
        }

        _preferredHeight = 0f;
        _preferredWidth = 0f;

        if (goTitleBar != null && goTitleBar.activeSelf)
        {
            RectTransform trans = _imgTitleBar.GetComponent<RectTransform>();

            // The title bar is stretched to the minimum width, and preferred height starts at the
            // larger of its bottom edge and the minimum height.
            trans.sizeDelta = new Vector2(_minimumSize.x, trans.sizeDelta.y);

            _preferredHeight = Mathf.Max((trans.anchoredPosition3D.y * -1) + trans.sizeDelta.y, _minimumSize.y);
            _preferredWidth = Mathf.Max(_preferredWidth, trans.rect.width);

            if (_contentTransform.sizeDelta.y == 0f)
                _preferredHeight += this._rectOffset.bottom;
        }

        if (_contentTransform.sizeDelta.y > 0f && _contentTransform.gameObject.activeSelf)
        {
            _preferredWidth = Mathf.Max(_preferredWidth, _contentTransform.sizeDelta.x);

            // When the content is a separate transform its bottom edge bounds the height;
            // otherwise its height is added to the title bar's.
            if (_contentTransform != rectTransform)
            {
                _preferredHeight = Mathf.Max(_preferredHeight, (_contentTransform.anchoredPosition3D.y * -1) + _contentTransform.sizeDelta.y);
            }
            else
            {
                _preferredHeight += _contentTransform.sizeDelta.y;
            }
        }

        rectTransform.sizeDelta = new Vector2(_preferredWidth, _preferredHeight);
    }


    /// <summary>
    /// Recomputes _lstItemPos with sizes for isOriginal; it does nothing when the list is empty or
    /// the two lists differ in length, and it moves no slots itself.
    /// </summary>
    public void SetSizeItemPos(bool isOriginal)
    {
        if (_lstScrollEquip.Count == 0)
            return;

        if (_lstScrollEquip.Count != _lstItemPos.Count)
            return;

        fcUI_EquipmentSlot slotInfo = _lstEquipmentSlotInfo[0];
        float addOffset = (this._cellSize.y * (1f - (slotInfo.rectTransform.pivot.y))) + this._rectOffset.top;
        startPosition = new Vector3((this._rectOffset.left + (this._cellSize.x * (1f - (slotInfo.rectTransform.pivot.x)))), -(addOffset), 0);
        addPosY = 0f;

        Vector3 nPos = Vector3.zero;

        for (int loop_1 = 0; loop_1 < _lstScrollEquip.Count; loop_1++)
        {
            Vector2 vSizeDelta = slotInfo.GetSizeDelta(fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo (_lstScrollEquip [loop_1]), isOriginal);

            if (_constrainCount > 0)
                nPos.Set(0, -addPosY, 0);

            _lstItemPos[loop_1] = startPosition + nPos;
            addPosY += vSizeDelta.y * slotInfo.rectTransform.pivot.y + this._spacing.y + this._rectOffset.top;
        }
    }


    /// <summary>
    /// A recycled slot gets the serial number at its index only when it is shown and the index is
    /// in range.
    /// </summary>
    public override void OnUpdateItem(int index, ScrollItem obj)
    {
        base.OnUpdateItem(index, obj);

        if (obj.IsActiveSelf && _lstScrollEquip.Count > index)
        {
            obj.UpdateItem(_lstScrollEquip[index]);
        }
    }


    /// <summary>
    /// Returns the precomputed position, or Vector3.zero for an index beyond _lstItemPos.
    /// </summary>
    public override Vector3 CalcItemPosition(int index, bool isSetStartPosition = true)
    {
        if (_lstItemPos.Count <= index)
            return Vector3.zero;

        return _lstItemPos[index];
    }
}

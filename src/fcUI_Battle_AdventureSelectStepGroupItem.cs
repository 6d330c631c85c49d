/*
 * Feeds a reusable grid of adventure step buttons. RefreshList stores one stage key per list
 * position, then reuses or creates step items and fills them with consecutive stages from the
 * current scroll position. When the grid later moves an item to a new position, OnUpdateItem hands
 * that position's stored stage key to the item.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class fcUI_Battle_AdventureSelectStepGroupItem : fcUI_ReuseGridLayoutGroup
{
    protected string _dragResourceName = "UI_AdventureSelectStepItem";

    List<fcUI_Battle_AdventureSelectStepItem> _lstDragItem = new List<fcUI_Battle_AdventureSelectStepItem>();
    List<int> _lstItemkey = new List<int>();

    public override void AddScrollItem(GameObject goChild)
    {
        base.AddScrollItem(goChild);

        // Each added child is also kept in this list, so a later refresh can find it for reuse.
        _lstDragItem.Add(goChild.GetComponent<fcUI_Battle_AdventureSelectStepItem>());
    }

    public void RefreshList(List<fcDataInfoStage> lstStage, int maxEnterLevel)
    {
        GameObject dragResourceObject = fcResourceManager.LoadPrefab(_dragResourceName, fcE_Preload_Type.None, true);
        if (dragResourceObject == null)
            return;

        _lstItemkey.Clear();

        InitScrollItem(lstStage.Count);

        // Finds the first stage to show: the current item number minus the child count, and never
        // below 0. Example: item 12 with 8 children starts at stage 4.
        int dataIndex = Mathf.Max(currentItemNo - this.lstChildren.Count, 0);

        // 이하 인스턴스 생성

        int instanceNum = (maxCount > instantiateItemCount ? instantiateItemCount : maxCount);

        for (int i = 0; i < maxCount; ++i)
        {
            // lstStage must hold at least maxCount entries, because every index below maxCount is
            // read.
            _lstItemkey.Add(lstStage[i]._key);
        }
        for (int i = 0; i < instanceNum; ++i)
        {
            fcUI_Battle_AdventureSelectStepItem dragItem = null;
            if (i < _lstDragItem.Count)
            {
                // An existing item is reused only if its index matches. If none matches, nothing
                // is filled and dataIndex does not advance.
                dragItem = _lstDragItem.Find(item => item.index == dataIndex);

            }
            else
            {
                GameObject resultObject = null;
                fcUIUtil.CreateUIInstanceObject(out resultObject, dragResourceObject, null, string.Empty);

                dragItem = resultObject.GetComponent<fcUI_Battle_AdventureSelectStepItem>();
                AddScrollItem(resultObject);
            }

            if (dragItem != null)
            {
                // Items past the last stage are hidden and get no data.
                dragItem.gameObject.SetActive((maxCount > dataIndex));

                if (dragItem.IsActiveSelf)
                {
                    dragItem.SetData(lstStage[dataIndex], maxEnterLevel);

                    dataIndex++;
                }
            }

        }
        _UpdatePanelSize(maxCount);
    }

    public override void OnUpdateItem(int index, ScrollItem obj)
    {
        base.OnUpdateItem(index, obj);

        if (obj.IsActiveSelf && _lstItemkey.Count > index)
        {
            // Hidden items, and positions with no stored key, are left unchanged.
            obj.UpdateItem((ulong)_lstItemkey[index]);
        }
    }

}

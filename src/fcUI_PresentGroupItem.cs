/*
 * Recycling grid for present rows that keeps, next to the base scroll items, a list of their
 * present row components and a slot list of present numbers, with 0 marking the more slot.
 * RefreshPresentList sizes the grid for the presents plus an optional more row, records the last
 * present number as the paging cursor, and fills the instantiated rows starting at the first
 * visible slot. As scrolling reuses rows, OnUpdateItem passes each slot's present number to the
 * row's UpdateItem.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class fcUI_PresentGroupItem : fcUI_ReuseGridLayoutGroup
{
    [SerializeField]
    protected string _dragResourceName = "UI_PresentItem";
    public string dragResourceName { get { return _dragResourceName; } set { _dragResourceName = value; } }

    List<fcUI_PresentDragInfo> _lstPresentDragInfo = new List<fcUI_PresentDragInfo>();
    List<UInt64> _lstPresent_no = new List<ulong>();

    public override void AddScrollItem(GameObject goChild)
    {
        base.AddScrollItem(goChild);

        _lstPresentDragInfo.Add(goChild.GetComponent<fcUI_PresentDragInfo>());
    }

    public override void DetachScrollItem(GameObject goChild)
    {
        // The row is matched by the instance id of its present component before the base class
        // detaches it.
        _lstPresentDragInfo.Remove(_lstPresentDragInfo.Find(child => child.GetInstanceID() == goChild.GetComponent<fcUI_PresentDragInfo>().GetInstanceID()));
        base.DetachScrollItem(goChild);
    }

    public void RefreshPresentList(PRESENT_CALL_TYPE present_call_type, List<PresentInfo> lstPresent, bool isMore)
    {
        if (_contentTransform == null)
        {
            return;
        }

        GameObject objectPrefab = fcResourceManager.LoadPrefab(_dragResourceName);
        if (objectPrefab == null)
        {
            return;
        }

        _lstPresent_no.Clear();

        // 개수 조정
        InitScrollItem(lstPresent.Count + (isMore ? 1 : 0));

        // With no presents and no more row, every existing row is hidden.
        for (int i = 0; i < _lstPresentDragInfo.Count; i++)
        {
            if (lstPresent.Count == 0 && !isMore)
            {
                fcUIUtil.SetActive(_lstPresentDragInfo[i], false);
            }
        }

        // First slot to fill, clamped so it never goes below 0.
        int startIndex = Mathf.Max(currentItemNo - lstChildren.Count, 0);
        int instantiateItems = (maxCount > instantiateItemCount) ? instantiateItemCount : maxCount;
		
        UInt64 lastPresentNo = 0;
        // With three presents plus a more row filling four slots, the slot list becomes [p0, p1,
        // p2, 0] and the cursor is p2's number.
        for (int i = 0; i < maxCount; i++)
        {
            _lstPresent_no.Add(lstPresent.Count > i ? lstPresent[i]._present_no : 0);
            if(isMore && lstPresent.Count-1 == i)
            {
                lastPresentNo = lstPresent[i]._present_no;
            }
        }

        for (int i = 0; i < instantiateItems; i++)
        {
            fcUI_PresentDragInfo presentDragInfo = null;

            // Existing rows are found by their slot index; once they run out, new rows are
            // instantiated and registered.
            if (i < _lstPresentDragInfo.Count)
            {
                presentDragInfo = _lstPresentDragInfo.Find(item => item.index == startIndex);
            }
            else
            {
                GameObject newObject = null;
                fcUIUtil.CreateUIInstanceObject(out newObject, objectPrefab, null, string.Empty);
                presentDragInfo = newObject.GetComponent<fcUI_PresentDragInfo>();
                AddScrollItem(newObject);
            }
            
            if (presentDragInfo != null)
            {
                // A row stays active only while its slot index is within the item count; an active
                // slot past the presents becomes the more row.
                presentDragInfo.gameObject.SetActive(maxCount > startIndex);
                if (presentDragInfo.IsActiveSelf)
                {
                    if (lstPresent.Count > startIndex)
                    {
                        presentDragInfo.SetData(present_call_type, lstPresent[startIndex], lastPresentNo);
                    }
                    else
                    {
                        presentDragInfo.SetMoreData(present_call_type, lastPresentNo);
                    }

                    presentDragInfo.rectTransform.anchoredPosition = CalcItemPosition(startIndex, true);
                    startIndex++;
                }
            }
        }

        _UpdatePanelSize(maxCount);
    }

    public override void OnUpdateItem(int index, ScrollItem obj)
    {
        base.OnUpdateItem(index, obj);

        // The count check skips slots that have no recorded present number.
        if (obj.IsActiveSelf && _lstPresent_no.Count > index)
        {
            obj.UpdateItem(_lstPresent_no[index]);
        }
    }
}

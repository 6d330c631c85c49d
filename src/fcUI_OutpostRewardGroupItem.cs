/*
 * Builds and recycles the rows of a reusable grid that lists outpost rewards for a chosen weekday.
 * RefreshItemList starts a coroutine that records every reward key, reuses existing rows or
 * instantiates new ones up to the instantiate limit, fills and positions them, and then sizes the
 * panel. When the base grid recycles a row, OnUpdateItem gives it the reward key for its index.
 * DetachScrollItem removes a row from both lists and hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_OutpostRewardGroupItem : fcUI_ReuseGridLayoutGroup
{
    [SerializeField]
    private string                  _dragItemName = "UI_OutpostRewardItem";

    List<fcUI_OutpostRewardItem>    _lstDragItem    = new List<fcUI_OutpostRewardItem>();
	List<int>						_lstItemKey		= new List<int>();
    /// <summary>
    /// Counts created rows, not rewards.
    /// </summary>
    public int itemCount { get { return _lstDragItem.Count; } }

    public override void AddScrollItem( GameObject goChild)
    {
		base.AddScrollItem( goChild);

		fcUI_OutpostRewardItem ctrlChild = goChild.GetComponent< fcUI_OutpostRewardItem>();

		// Objects without the row component stay in the base list but are not tracked here.
		if (ctrlChild == null)
			return;

        goChild.transform.localScale = Vector3.one;

		_lstDragItem.Add( ctrlChild);
    }

	public override void DetachScrollItem(GameObject goChild)
	{
        // Matches by instance ID: here against the child's RectTransform, and below against its
        // row component.
        RectTransform listChild = _lstChildren.Find( child =>
		{
			return child.GetInstanceID() == goChild.GetComponent<RectTransform>().GetInstanceID();
		});

        fcUI_OutpostRewardItem iconInfo = _lstDragItem.Find( child =>
		{
			return child.GetInstanceID() == goChild.GetComponent<fcUI_OutpostRewardItem>().GetInstanceID();
		});

		_lstDragItem.Remove( iconInfo);
        _lstChildren.Remove( listChild);
        


		// The row is unparented and hidden, not destroyed.
		goChild.transform.SetParent( null);
		goChild.SetActive( false);
	}

    public void RefreshItemList(List<fcDataInfoOutpostReward> lstReward, fcUI_OutpostRewardPopup.eDay day, fcUI_ScrollRect sroll_rect)
    {
        StartCoroutine(RefreshItemList_Co(lstReward, day, sroll_rect));
    }

    private IEnumerator RefreshItemList_Co(List<fcDataInfoOutpostReward> lstReward, fcUI_OutpostRewardPopup.eDay day, fcUI_ScrollRect sroll_rect)
    {
        GameObject goDragInfoPrefab = fcResourceManager.LoadPrefab(_dragItemName);

        _lstItemKey.Clear();

        for (int i = 0; i < lstReward.Count; i++)
        {
            _lstItemKey.Add(lstReward[i]._key);
        }

        InitScrollItem(lstReward.Count);

        int startIndex = Mathf.Max(currentItemNo - lstChildren.Count, 0);
        // The smaller of the reward count and the instantiate limit.
        int count = lstReward.Count >instantiateItemCount ? instantiateItemCount : lstReward.Count;
        bool isNewItem = false;

        for (int i = 0; i < count; i++)
        {
            fcUI_OutpostRewardItem dragInfo = null;

            if (i < _lstDragItem.Count)
            {
                dragInfo = _lstDragItem.Find(item => item.index == startIndex);
            }
            else
            {
                GameObject goDragInfo = Instantiate<GameObject>(goDragInfoPrefab);
                dragInfo = goDragInfo.GetComponent<fcUI_OutpostRewardItem>();
                dragInfo.FindCanvasRenderer();

                AddScrollItem(goDragInfo);
            }

            if (dragInfo != null)
            {
                // Rows beyond the last reward are hidden and skipped.
                dragInfo.gameObject.SetActive(lstReward.Count > startIndex);

                if (dragInfo.IsActiveSelf == true)
                {
                    if (isNewItem == true)
                    {
                        if (i % _constrainCount == 0)
                        {
                            yield return null;
                        }
                    }

                    dragInfo.SetData(lstReward[startIndex], day);
                    // The position comes from the data index, not the loop index, so reused rows
                    // land at their data slot.
                    dragInfo.rectTransform.anchoredPosition = CalcItemPosition(startIndex);

                    startIndex++;
                }
            }
        }
        // The key list holds one key per reward, so the panel is sized to the full reward count.
        _UpdatePanelSize(_lstItemKey.Count);
    }

    public override void OnUpdateItem(int index, ScrollItem obj)
    {
        base.OnUpdateItem(index, obj);
        // Out-of-range indexes leave the row unchanged.
        if(obj.IsActiveSelf == true && _lstItemKey.Count > index)
        {
            obj.UpdateItem((ulong)_lstItemKey[index]);
        }
    }
}

/*
 * Fills a reusable scrolling grid with invitable friends from a given list. RefreshList records
 * each friend's _index in a position-indexed list, reuses or creates up to instantiateItemCount
 * item views, and assigns data from a start index onward. When the base grid later recycles a
 * view, OnUpdateItem passes that position's stored _index to the item, which looks up the matching
 * friend itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 카카오 - 친구초대 받을 친구 리스트
/// </summary>
public class fcUI_KaKaoGroupItem : fcUI_ReuseGridLayoutGroup
{
    [SerializeField]
    protected string _dragResourceName = "UI_FriendKakaoInviteItem";

    private List<fcUI_KakaoFriendItem> _lstfriendInfoItem = new List<fcUI_KakaoFriendItem>();
    /// <summary>
    /// Friend _index values by list position, read by OnUpdateItem.
    /// </summary>
    List<int> _indexlst = new List<int>();

    /// <summary>
    /// [uGUI_Drag] ScrollItem 리스트에 추가하는 함수
    /// </summary>
    /// <param name="goChild"></param>
    public override void AddScrollItem(GameObject goChild)
    {
        base.AddScrollItem(goChild);

        _lstfriendInfoItem.Add(goChild.GetComponent<fcUI_KakaoFriendItem>());
    }

    public void RefreshList(List<fcKaKaoInvitableFriendInfo> lstinvitable)
    {
        var prefab = fcResourceManager.LoadPrefab(_dragResourceName);

        if (prefab == null)
        {
            return;
        }

        _indexlst.Clear();
        InitScrollItem(lstinvitable.Count);// 카카오 친구 숫자

        // First data position for the views, derived from the base grid's currentItemNo minus the
        // number of child views and clamped at 0.
        int startIndex = Mathf.Max(currentItemNo - lstChildren.Count, 0);

        // Never more views than instantiateItemCount.
        int firendcount = maxCount > this.instantiateItemCount ? this.instantiateItemCount : maxCount;

        for (int index = 0; index < maxCount; ++index)
            _indexlst.Add(lstinvitable[index]._index);

        for (int i = 0; i < firendcount; i++)
        {
            fcUI_KakaoFriendItem dragInfo = null;

            if (i < _lstfriendInfoItem.Count)
            {
                // An existing view is looked up by its index; if none matches startIndex, the slot
                // is skipped and startIndex does not advance.
                dragInfo = _lstfriendInfoItem.Find(item => item.index == startIndex);
            }
            else
            {
                GameObject goDragInfo = null;
                fcUIUtil.CreateUIInstanceObject(out goDragInfo, prefab, null, string.Empty);
                dragInfo = goDragInfo.GetComponent<fcUI_KakaoFriendItem>();

                AddScrollItem(goDragInfo);
            }

            if (dragInfo != null)
            {
                // Views past the end of the data are hidden and get no data.
                dragInfo.gameObject.SetActive((maxCount > (startIndex)));

                if (dragInfo.IsActiveSelf)
                {
                    dragInfo.SetData(lstinvitable[startIndex]);
                    startIndex++;
                }
            }
        }
        _UpdatePanelSize(maxCount);
    }

    public override void OnUpdateItem(int index, ScrollItem obj)
    {
        base.OnUpdateItem(index, obj);

        // Positions beyond the recorded indices are left as they are.
        if(obj.IsActiveSelf && _indexlst.Count > index)
        {
            obj.UpdateItem((ulong)_indexlst[index]);
        }

    }
}

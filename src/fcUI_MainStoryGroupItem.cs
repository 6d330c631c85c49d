/*
 * Builds a vertical list of story rows inside a grid-layout panel: one row for the tutorial stages
 * first, then one row per distinct difficulty found in the remaining stage data. Rows are pooled
 * in _lstMainStoryItem, which grows only through AddScrollItem, so a row's index in the list is
 * its position on screen. RefreshMainStoryItem groups the data and hands each group to
 * SetStageItem with a running row index. SetStageItem reuses or instantiates the row at that
 * index, fills it, then calls UpdateThisItemPostion and _UpdatePanelSize to restack rows and
 * resize the panel. Rows left over from an earlier, longer refresh are hidden rather than
 * destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class fcUI_MainStoryGroupItem : fcUI_GridLayoutGroup
{
    #region Public Functions

    /// <summary>
    /// Row components in creation order; SetStageItem reads a row by its row index here, and the
    /// layout methods walk it from index zero.
    /// </summary>
    List<fcUI_MainStoryItem> _lstMainStoryItem        = new List<fcUI_MainStoryItem>();

    #endregion Public Functions

    #region Private Variables

    [SerializeField]
    string              _mainStoryItem          = "UI_MainStoryItem";    

    #endregion Private Variables

    /// <summary>
    /// Only stored and exposed through the property; nothing shown here reads it.
    /// </summary>
    bool _isSkipAnimation;

    public bool isSkipAnimation
    {
        set { _isSkipAnimation = value; }
        get { return _isSkipAnimation; }
    }
      
    protected override void OnDestroy()
    {
        // The list is cleared and dropped before the base teardown runs, so no row references
        // outlive this panel.
        _lstMainStoryItem.Clear();
        _lstMainStoryItem = null;
        base.OnDestroy();
    }

    public override void AddScrollItem(GameObject goChild)
    {
        base.AddScrollItem(goChild);

        // Scale is reset to one after the base has taken the child, so a row's drawn height
        // matches what GetCellHeight reports.
        goChild.transform.localScale = Vector3.one;

        fcUI_MainStoryItem item = goChild.GetComponent<fcUI_MainStoryItem>();
        // Appended at the end, which keeps list index equal to row index for reuse in
        // SetStageItem.
        _lstMainStoryItem.Add(item);
    }

    /// <summary> 리스트 갱신 </summary>
    public void RefreshMainStoryItem(List<fcDataInfoStage> lstTutorialStageData, List<fcDataInfoStage> lstStageData, fcUI_ScrollRect scrollRect)
    {        
        // Rows are filled in order: the tutorial row at index 0, then one row per difficulty
        // group, with count advanced by SetStageItem after each row.
        GameObject prefab   = fcResourceManager.LoadPrefab(_mainStoryItem);

        int count = 0;

        Vector3 vec = Vector3.zero;

        // Number of stages passed in; used here only to decide whether earlier rows need hiding.
        int total_count = lstTutorialStageData.Count + lstStageData.Count;

        // 활성화 되지 않은 Item 숨기기
        if(_lstMainStoryItem.Count > total_count)
        {
            int start_count = Mathf.Max(0, total_count - 1);
            for(int i = start_count; i < _lstMainStoryItem.Count; i++)
            {
                fcUIUtil.SetActive(_lstMainStoryItem[i], false);
            }
        }

        // Tutorial Item Set
        SetStageItem(ref count, true, prefab, lstTutorialStageData, scrollRect);

        // Difficulty Sort
        Dictionary<int, List<fcDataInfoStage>> dic = new Dictionary<int, List<fcDataInfoStage>>();
        // Groups the non-tutorial stages by _difficulty, so stages of difficulty 1 and 2 become
        // two lists and later two rows.
        for(int i = 0; i < lstStageData.Count; i++)
        {
            if(!dic.ContainsKey(lstStageData[i]._difficulty))
                dic[lstStageData[i]._difficulty] = new List<fcDataInfoStage>();
            
            dic[lstStageData[i]._difficulty].Add(lstStageData[i]);
        }

        // Difficulty List Item Set
        foreach(var key in dic.Keys)
        {
            // Groups are visited in dictionary enumeration order; each call uses index count and
            // increments it.
            SetStageItem(ref count, lstStageData.Count > (count - 1), prefab, dic[key], scrollRect);
        }        

        // 사용되지 않은 Item 숨기기
        for(int i = count; i < _lstMainStoryItem.Count; i++)
        {
            // Example: one tutorial row plus two difficulty groups leaves count at 3, so any
            // pooled rows from index 3 onward are hidden.
            fcUIUtil.SetActive(_lstMainStoryItem[i], false);
        }
    }

    /// <summary> Stage Item 추가 </summary>
    private void SetStageItem(ref int count, bool isActive, GameObject prefab, List<fcDataInfoStage> lstStage, fcUI_ScrollRect scrollRect)
    {
        fcUI_MainStoryItem item = null;

        // Reuses the pooled row at this index when one exists; otherwise a new row is instantiated
        // and registered through AddScrollItem, which appends it at exactly this index.
        if(count < _lstMainStoryItem.Count)
        {
            item = _lstMainStoryItem[count];
        }
        else
        {
            GameObject go = GameObject.Instantiate(prefab);
            AddScrollItem(go);
            item = go.GetComponent<fcUI_MainStoryItem>();            
        }

        // Active state is set before the data step, because data is written only to rows that end
        // up active.
        item.gameObject.SetActive(isActive);

        // Data 세팅
        if(item.IsActiveSelf)
        {
            item.SetData(lstStage);
        }
        
        // 스크롤 갱신
        if(scrollRect)
        {
            // Scroll content size is refreshed after every row, not once at the end.
            scrollRect.UpdateContentObjectSize();
        }

        // 아이템 pos 갱신
        UpdateThisItemPostion(count);

        // Incremented after positioning, so _UpdatePanelSize receives the number of rows placed so
        // far.
        count++;

        // 사이즈 변경
        _UpdatePanelSize(count);
    }   

    #region MainGroup Panel

    public override void UpdateThisItemPostion(int index)
    {
        Vector3 vec = Vector3.zero;
        // Stacking starts below the top padding.
        float height = _rectOffset.top;

        // Walks rows 0 through index and restacks all of them, not just the last one.
        for(int i = 0; i < index + 1; i++)
        {
            RectTransform rt = _lstMainStoryItem[i].rtTransform;
            if(_lstMainStoryItem[i].IsActiveSelf && _constrainCount > 0)
            {
                // Both offsets get the same value, shifting the row down by the accumulated
                // height. Example: top padding 10 and row heights 200 and 150 place the rows at
                // -10, -210 and -360.
                rt.offsetMax = new Vector2(0, -height);
                rt.offsetMin = new Vector2(0, -height);

                height += _lstMainStoryItem[i].GetCellHeight();
            }
        }

        // _lstChildren comes from the base layout group; the panel is resized only when the number
        // of active children has changed.
        List<RectTransform> actives = _lstChildren.FindAll(item => item.gameObject.activeSelf);
        if(_activeChildCount != actives.Count)
        {
            _activeChildCount = actives.Count;
            _UpdatePanelSize(_activeChildCount);
        }
    }    

    public override void _UpdatePanelSize(int count)
    {
        // Falls back to _minimumSize when there are no rows or the content object is inactive.
        Vector2 vec2 = _minimumSize;
        if(count > 0 && _contentTransform.gameObject.activeSelf)
        {
            // Width holds _constrainCount cells with spacing on both sides. Example: spacing 10,
            // cell 100 and one column give 10 + 110 = 120.
            vec2.x = _spacing.x + (_cellSize.x + _spacing.x) * _constrainCount;

            float y = 0f;
            for(int i = 0; i < _lstMainStoryItem.Count; i++)
            {
                // Only rows below count that are active add their height.
                if(count > i && _lstMainStoryItem[i].gameObject.activeSelf)
                {
                    y += _lstMainStoryItem[i].GetCellHeight();
                }                
            }

            vec2.y = _rectOffset.top + _rectOffset.bottom + y;            
            // A zero _minimumSize means no clamping; otherwise each axis is raised to at least the
            // minimum.
            if(_minimumSize != Vector2.zero)
            {
                vec2.Set(Mathf.Max(vec2.x, _minimumSize.x), Mathf.Max(vec2.y, _minimumSize.y));
            }
        }
        _contentTransform.sizeDelta = vec2;

        if(!_isFixedPosition)
        {
            if(_imgTitleBar != null)
            {
                // With a title bar, the content sits below it at half its own height. Example:
                // title height 50 and content height 400 give y = -250.
                _contentTransform.anchoredPosition3D = new Vector3(_contentTransform.anchoredPosition3D.x, -(_imgTitleBar.GetComponent<RectTransform>().sizeDelta.y + (_contentTransform.sizeDelta.y * 0.5f)), 0f);
            }
            else
            {
                _contentTransform.anchoredPosition3D = new Vector3(_contentTransform.anchoredPosition3D.x, -(_contentTransform.sizeDelta.y * 0.5f), 0f);
            }
        }

        // Preferred sizes are rebuilt from scratch, first from the title bar and then from the
        // content.
        _preferredHeight = 0f;
        _preferredWidth = 0f;

        if(_imgTitleBar != null)
        {
            RectTransform rt = _imgTitleBar.GetComponent<RectTransform>();
            rt.sizeDelta = new Vector2(_minimumSize.x, rt.sizeDelta.y);
            // The title bar's bottom edge is -y + height, and it is never smaller than the minimum
            // height.
            _preferredHeight = Mathf.Max(((rt.anchoredPosition3D.y * -1f) + rt.sizeDelta.y), _minimumSize.y);
            _preferredWidth = Mathf.Max(_preferredWidth, rt.rect.width);

            // With empty content, the bottom padding is added under the title bar instead.
            if(_contentTransform.sizeDelta.y == 0f)
            {
                _preferredHeight += _rectOffset.bottom;
            }
        }

        if(_contentTransform.sizeDelta.y > 0f && _contentTransform.gameObject.activeSelf)
        {
            _preferredWidth = Mathf.Max(_preferredWidth, _contentTransform.sizeDelta.x);
            // When the content is a separate child, height is the larger of the current value and
            // the content's bottom edge; when the content is this object's own rect, its height is
            // added.
            if(_contentTransform != rectTransform)
            {
                _preferredHeight = Mathf.Max(_preferredHeight,  (_contentTransform.anchoredPosition3D.y * -1f) + _contentTransform.sizeDelta.y);
            }
            else
            {
                _preferredHeight += _contentTransform.sizeDelta.y;
            }
        }

        rectTransform.sizeDelta = new Vector2(_preferredWidth, _preferredHeight);
    }

    #endregion MainGroup Panel
}

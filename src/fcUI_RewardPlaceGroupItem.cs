/*
 * Shows one collapsible group of reward places as a title bar with an icon and an entry count,
 * above a grid of draggable entry views. SetData fills the title from the group type, or for stage
 * groups from the region of the first entry, and then reapplies the fold state. Both
 * SetContentFold and the title bar button end in RefreshRewardPlaceList, which binds the visible
 * entries to views, sizes the panel and starts the layout coroutine. Views come from a pool that
 * Awake fills and that grows on demand. AddScrollItem attaches them in pool order, so attached
 * view k is pool object k. Fold changes made with the button are sent out through
 * onlistener_UpdateFold, and GetHeight reports the size a parent list uses to stack groups.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

#region Windows Popup
public class fcUI_RewardPlaceGroupItem : fcUI_GridLayoutGroup
{
    /// <summary>
    /// Prefab used to prefill the pool in Awake and to create extra views when a list grows past
    /// the pool.
    /// </summary>
    [SerializeField]
    readonly string _dragPrefabName = "UI_RewardPlaceItem";
    
    /// <summary>
    /// display item list
    /// </summary>
    List<fcUI_RewardPlaceDragItem> _lstDragItem = new List<fcUI_RewardPlaceDragItem>();
    
    /// <summary>
    /// group type
    /// </summary>
    fcUI_Define.UI_RewardPlace.RewardPlaceGroupType _groupType = fcUI_Define.UI_RewardPlace.RewardPlaceGroupType.Count;

    /// <summary>
    /// target data list
    /// </summary>
    List<fcUI_RewardPlaceInfo> _targetList;

    /// <summary>
    /// Set from the first entry's stage region in SetData, and only for stage groups; other group
    /// types keep whatever value it last had.
    /// </summary>
    int _regionGroupKey;

    /// <summary>
    /// current select stage difficulty
    /// </summary>
    int _stage_difficulty = 1;

    /// <summary>
    /// unfold item list
    /// </summary>
    bool _isUnfold;
    
    /// <summary>
    /// activeSelf is item's object state
    /// </summary>
    List<GameObject> _lstDragItemObjectPool = new List<GameObject>();

    /// <summary>
    /// Invoked with the new fold state only when the title bar button toggles it, not when
    /// SetContentFold is called directly.
    /// </summary>
    fcUI_EventMessage _onListener_UpdateFold = new fcUI_EventMessage();

    fcUIButton _btnUnfold;
    RectTransform _rtTitleBar;

    [SerializeField]
    Image _imgTypeIcon;

    [SerializeField]
    Image _imgfoldStatus;

    [SerializeField]
    Text _txtContentsCount;

    CanvasGroup _canvasGroup;

    #region get, set
    public fcUI_Define.UI_RewardPlace.RewardPlaceGroupType groupType { get { return _groupType; } }
    public int regionGroupKey { get { return _regionGroupKey; } }
    public bool isUnfold { get { return _isUnfold; } }
    public fcUI_EventMessage onlistener_UpdateFold { get { return _onListener_UpdateFold; } }
    public CanvasGroup canvasGroup { get { return _canvasGroup; } }
    #endregion
    
    #region Initialize & Release Methods
    protected override void Awake()
    {
        base.Awake();
        
        // The CanvasGroup is created here so the parent list can fade the whole group and block
        // its input; canvasGroup is null until Awake has run.
        _canvasGroup = fcUIUtil.CreateComponent<CanvasGroup>(gameObject);

        GameObject goDragItem = fcResourceManager.LoadPrefab(_dragPrefabName, fcE_Preload_Type.None, true);
        if (goDragItem != null)
        {
            // Prefills the pool with contentRewardPlaceListMax hidden, inactive copies; none is
            // under the content until AddScrollItem attaches it, and RefreshRewardPlaceList
            // creates more if a list needs them.
            for (int i = 0; i < fcDataManager.Instance.contentRewardPlaceListMax; i++)
            {
                GameObject goDrag = Instantiate<GameObject>(goDragItem);
                fcUI_RewardPlaceDragItem target = goDrag.GetComponent<fcUI_RewardPlaceDragItem>();
                // Makes sure each pooled object has a drag item component, which AddScrollItem
                // requires before it accepts a child.
                if (!target)
                    target = goDrag.AddComponent<fcUI_RewardPlaceDragItem>();
                goDrag.hideFlags = HideFlags.HideInHierarchy;
                goDrag.SetActive(false);
                _lstDragItemObjectPool.Add(goDrag);
            }
        }

        // The title bar also acts as the fold toggle button, and its RectTransform supplies the
        // title part of GetHeight.
        if (_imgTitleBar)
        {
            _btnUnfold = _imgTitleBar.GetComponent<fcUIButton>();
            if (_btnUnfold)
            {
                _btnUnfold.onClick.AddListener(_OnHandle_UpdateFoldToggle);
            }

            _rtTitleBar = _imgTitleBar.GetComponent<RectTransform>();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Pool objects that were never attached, or were detached, have no parent here, so each
        // pool entry is destroyed explicitly.
        for (int i = 0; i < _lstDragItemObjectPool.Count; i++)
            Destroy(_lstDragItemObjectPool[i]);

        _onListener_UpdateFold.RemoveAllListeners();

        _lstDragItem = null;
        _lstDragItemObjectPool = null;
    }
    #endregion

    #region scroll item extend
    public override void AddScrollItem(GameObject goChild)
    {
        // Objects without a drag item component are ignored, and both lists stay unchanged.
        var target = goChild.GetComponent<fcUI_RewardPlaceDragItem>();
        if (target == null)
            return;

        goChild.hideFlags = HideFlags.None;
        goChild.SetActive(true);

        _lstDragItem.Add(target);
        // Registers the child in the base grid's child list as well as in the drag item list, then
        // moves it under the content transform so it is shown and hidden together with the group.
        _lstChildren.Add(goChild.GetComponent<RectTransform>());
        
        fcUIUtil.ChangeParent(goChild, _contentTransform.gameObject);
    }

    public override void DetachScrollItem(GameObject goChild)
    {
        // The match is made by RectTransform instance id; if no attached child matches, rtChild is
        // null and the Remove calls change nothing, but the object is still unparented and hidden.
        var rtChild = _lstChildren.Find(child => child.GetInstanceID() == goChild.GetComponent<RectTransform>().GetInstanceID());

        _lstChildren.Remove(rtChild);
        _lstDragItem.Remove(goChild.GetComponent<fcUI_RewardPlaceDragItem>());

        goChild.transform.SetParent(null);

        goChild.hideFlags = HideFlags.HideInHierarchy;
        goChild.SetActive(false);
    }
    #endregion
    
    public void SetData(fcUI_Define.UI_RewardPlace.RewardPlaceGroupType groupType, object targetValue, int select_difficulty)
    {
        _groupType = groupType;
        _targetList = targetValue as List<fcUI_RewardPlaceInfo>;
        _stage_difficulty = select_difficulty;

        // Stage groups take their title and icon from the region of the first entry, so the list
        // must not be empty. A Mission entry finds that region through its stage's continent and
        // region keys, while a RegionReward entry carries the region directly.
        if (_groupType == fcUI_Define.UI_RewardPlace.RewardPlaceGroupType.NormalStage)
        {
            fcDataInfoStageRegion _select_stageRegion = null;
            if(_targetList[0].rewardPlaceType == fcUI_Define.UI_RewardPlace.RewardPlaceType.Mission)
            {
                fcDataInfoStage _select_stage = _targetList[0].rewardPlaceValue as fcDataInfoStage;
                _select_stageRegion = fcDataManager.Instance.GetStageRegionData(_select_stage._continentGroupKey, _select_stage._regionGroupKey);
            }
            else if (_targetList[0].rewardPlaceType == fcUI_Define.UI_RewardPlace.RewardPlaceType.RegionReward)
            {
                var _region_reward_value = _targetList[0].rewardPlaceValue as fcUI_RewardPlaceInfo_RegionReward;
                _select_stageRegion = _region_reward_value.p_stage_region;
            }
            _regionGroupKey = _select_stageRegion._regionKey;

            if (_txtTitleLabel)
            {
                _txtTitleLabel.text = _select_stageRegion._name;
            }
            if(_imgTypeIcon)
            {
                _imgTypeIcon.sprite = fcResourceManager.Load<Sprite>(_select_stageRegion._region_icon, fcE_Preload_Type.None, true);
            }
        }
        else
        {
            // All other groups use a localized title keyed by the enum name, plus a shared special
            // category icon.
            if (_txtTitleLabel)
            {
                _txtTitleLabel.text = fcGameText.Instance.GetText("UI_ReardPlaceGroupType_" + _groupType.ToString());
            }
            if (_imgTypeIcon)
            {
                _imgTypeIcon.sprite = fcResourceManager.Load<Sprite>(AssetName.Ui_Global.SPRITE_REWARD_PLACE_CATEGORY_SPECIAL, fcE_Preload_Type.None, true);
            }
        }

        // Counts every entry passed in, including Mission entries that RefreshRewardPlaceList
        // later skips for another difficulty; a list of 3 shows (3).
        if (_txtContentsCount)
            _txtContentsCount.text = "(" + _targetList.Count.ToString() + ")";

        // Reapplies the current fold state, which also rebinds the entry views to the new data.
        SetContentFold(_isUnfold);
    }

    public void ChangeStageDifficulty(int select_difficulty)
    {
        // Only the stored difficulty changes; the fold state is kept and the entries are rebound.
        _stage_difficulty = select_difficulty;

        RefreshRewardPlaceList();
    }

    /// <summary>
    /// Views are bound only while the group is unfolded, but the panel is always resized and
    /// positioning restarted, so a folded group is still sized by its attached views.
    /// </summary>
    public void RefreshRewardPlaceList()
    {
        if (_targetList == null)
            return;

        if (_isUnfold)
        {
            int dragItemCount = 0;
            
            if (_lstDragItem.Count > _targetList.Count)
            {
                // Hides the surplus views early. Starting at index max(0, count-1) also hides the
                // view for the last target, and the loop below turns it back on if it is used;
                // with 3 targets and 5 views, indices 2 to 4 are hidden.
                var removeIdx = Mathf.Max(0, _targetList.Count - 1);
                for (var i = removeIdx; i < _lstDragItem.Count; i++)
                {
                    fcUIUtil.SetActive(_lstDragItem[i], false);
                }
            }

            GameObject goDragItem = fcResourceManager.LoadPrefab(_dragPrefabName, fcE_Preload_Type.None, true);

            for (int i = 0; i < _targetList.Count; i++)
            {
                var rewardPlaceInfo = _targetList[i];

                // In stage groups only Mission entries are filtered by difficulty; a Mission entry
                // whose value is not a stage is skipped, and all other entry types are shown.
                if (_groupType == fcUI_Define.UI_RewardPlace.RewardPlaceGroupType.NormalStage)
                {
                    if (rewardPlaceInfo.rewardPlaceType == fcUI_Define.UI_RewardPlace.RewardPlaceType.Mission)
                    {
                        var stageInfo = rewardPlaceInfo.rewardPlaceValue as fcDataInfoStage;

                        if (stageInfo == null || stageInfo._difficulty != _stage_difficulty)
                            continue;
                    }
                }

                fcUI_RewardPlaceDragItem target = null;

                // Views that are already attached are reused in order. Past them, the pool object
                // at the same index is attached, or a new instance is created and added to the
                // pool, which keeps attached view k equal to pool object k.
                if (dragItemCount < _lstDragItem.Count)
                {
                    target = _lstDragItem[dragItemCount];
                }

                else
                {
                    GameObject goDrag = null;
                    if (dragItemCount < _lstDragItemObjectPool.Count)
                    {
                        goDrag = _lstDragItemObjectPool[dragItemCount];
                    }
                    else
                    {
                        goDrag = Instantiate<GameObject>(goDragItem);
                        _lstDragItemObjectPool.Add(goDrag);
                    }
                    
                    target = fcUIUtil.CreateComponent<fcUI_RewardPlaceDragItem>(goDrag);
                    // New views start transparent, and input is blocked below, until
                    // _UpdateChildrenPosition has placed them and turns both back on.
                    target.canvasGroup.alpha = 0;

                    AddScrollItem(goDrag);
                }
                fcUIUtil.SetActive(target, true);
                target.canvasGroup.blocksRaycasts = false;
                target.SetData(rewardPlaceInfo, _stage_difficulty);

                dragItemCount++;
            }

            // hide items left over from a previous, longer list
            for (var i = dragItemCount; i < _lstDragItem.Count; i++)
            {
                fcUIUtil.SetActive(_lstDragItem[i], false);
            }
        }

        // Sized by all attached views, hidden ones included; GetHeight subtracts the rows those
        // hidden views leave empty.
        _UpdatePanelSize(_lstDragItem.Count);

        // Any running layout pass is stopped first so that only one pass walks the views; a
        // coroutine cannot start on an inactive object, so a new pass starts only when the group
        // is active.
        StopCoroutine("UpdateChildrenPosition");

        // if it's enabled, turn it on
        if (gameObject.activeInHierarchy)
            StartCoroutine("UpdateChildrenPosition");
    }

    private void _OnHandle_UpdateFoldToggle()
    {
        // Toggles through SetContentFold, then tells listeners the new state once the refresh has
        // run.
        SetContentFold(!_isUnfold);

        _onListener_UpdateFold.Invoke(_isUnfold);
    }

    public void SetContentFold(bool isUnfold)
    {
        _isUnfold = isUnfold;
        fcUIUtil.SetActive(_contentTransform.gameObject, _isUnfold);

        if(_imgfoldStatus)
        {
            // The fold arrow is turned 180 degrees when the group is open and left unrotated when
            // it is closed.
            _imgfoldStatus.transform.localRotation = _isUnfold ? Quaternion.Euler(0, 0, 180) : Quaternion.identity;
        }
        
        RefreshRewardPlaceList();
    }

    /// <summary>
    /// Places each view in the grid a few per frame, setting _isUpdateChildPosition while running
    /// and _isUpdateChildPositionDone when finished.
    /// </summary>
    protected override IEnumerator _UpdateChildrenPosition()
    {
        _isUpdateChildPosition = true;
        _isUpdateChildPositionDone = false;

        // Wait a while
        yield return null;

        Vector3 startPosition = Vector3.zero;

        // set start position
        startPosition.Set(_rectOffset.left + (_cellSize.x * 0.5f),
                          -((_cellSize.y * 0.5f) + _rectOffset.top),
                          0);

        Vector3 position = Vector3.zero;
        int count = 0;

        // wait a frame
        yield return null;
       
        var loop = 0;

        foreach (var dragItem in _lstDragItem)
        {
            RectTransform rt_child = dragItem.rectTransform;

            fcUIUtil.SetAnchorPreset(ref rt_child, fcUIUtil.AnchorType.Top_Left);
            
            // The column is count modulo _constrainCount and the row is count divided by it,
            // filling right and then down. With 4 per row, the sixth active view (count 5) lands
            // in column 1, row 1. With no constraint, every view stays at the start position.
            if (_constrainCount > 0)
                position.Set((_cellSize.x + _spacing.x) * (count % _constrainCount),
                             -(_cellSize.y + _spacing.y) * (count / _constrainCount), 0);

            fcUIUtil.SetLocalScale(rt_child, _cellSize);
            rt_child.anchoredPosition3D = startPosition + position;

            dragItem.canvasGroup.alpha = 1f;
            dragItem.canvasGroup.blocksRaycasts = true;

            // Only active views move the grid slot forward, so hidden views leave no gaps; a
            // hidden view shares the slot of the next active one.
            if (dragItem.gameObject.activeSelf)
            {
                count++;
                loop++;
            }

            // Yields after every 5 active views to spread the layout over several frames.
            if (loop >= 5)
            {
                loop = 0;
                yield return null;
            }
        }
        
        _isUpdateChildPosition = false;
        _isUpdateChildPositionDone = true;
    }

    /// <summary>
    /// Title bar height plus content height when open. The height of the rows left empty by inactive
    /// items is subtracted because the panel was sized for every attached item.
    /// </summary>
    public float GetHeight()
    {
        float d = 0f;
        if(_rtTitleBar)
        {
            d += _rtTitleBar.rect.height;
        }

        // Content height counts only while the group is unfolded, since SetContentFold deactivates
        // the content when it is folded.
        if(contentTransform && contentTransform.gameObject.activeSelf)
        {
            float h = contentTransform.rect.height;
            int activeCount = 0;
            for (int i = 0; i < _lstDragItem.Count; i++)
            {
                if (_lstDragItem[i].IsActiveSelf)
                    activeCount++;
            }
            int perRow = Mathf.Max(1, _constrainCount);
            // Rows are counted by rounding up. With 7 attached views, 3 active and 2 per row, the
            // panel holds 4 rows but only 2 are needed, so 2 rows of cell height plus spacing are
            // removed. perRow is at least 1, so the division is always defined.
            int hiddenRows = (_lstDragItem.Count + perRow - 1) / perRow - (activeCount + perRow - 1) / perRow;
            h -= hiddenRows * (_cellSize.y + _spacing.y);
            d += h;
        }

        return d;
    }
}
#endregion

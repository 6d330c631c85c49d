/*
 * Shows one story row: a difficulty label plus a grid of boxes, with one box per region group key
 * in the stage list it is given. Awake caches the GridLayoutGroup on _content, and SetData and
 * GetCellHeight both use its column count and cell size. SetData reuses pooled boxes in
 * _lstMainStoryBox or creates more through AddItemStoryBox, and GetCellHeight derives the row
 * height from how many boxes are active.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class fcUI_MainStoryItem : fcMono
{
    public RectTransform rtTransform
    {
        get { return _rt; }
    }  
    
    #region Public Variables

    [SerializeField]
    RectTransform       _rt;
    
    [SerializeField]
    Text                _stageText;

    [SerializeField]
    RectTransform       _rtTab;

    [SerializeField]
    RectTransform       _content;
    /// <summary>
    /// Taken from _content in Awake; its constraintCount is used as the number of boxes per grid
    /// line.
    /// </summary>
    GridLayoutGroup     _grid;

    /// <summary>
    /// Box components in creation order; the box index matches the order of region groups.
    /// </summary>
    List<fcUI_MainStoryBoxItem> _lstMainStoryBox = new List<fcUI_MainStoryBoxItem>();
    #endregion Public Variables


    #region Private Variables

    [SerializeField]
    string              _storyBoxPrefabName     = "UI_MainStoryBoxItem";    

    #endregion Private Variables    

    protected void Awake()
    {
        if(_content)
        {
            _grid = _content.GetComponent<GridLayoutGroup>();
        }
    }

    protected void OnDestroy()
    {
        _lstMainStoryBox.Clear();
    }

    /// <summary> 데이터 세팅 </summary>
    public void SetData(List<fcDataInfoStage> lstStageData)
    {    
        // The list must hold at least one stage, because the tutorial flag and the label
        // difficulty are read from its first entry.
        GameObject prefab = fcResourceManager.LoadPrefab(_storyBoxPrefabName);
        
        int count = 0;

        int difficulty = 1;
        bool isTutorial = lstStageData[0]._stageType == StageType.Tutorial;

        Dictionary<int, List<fcDataInfoStage>> dic = new Dictionary<int, List<fcDataInfoStage>>();
        // Groups stages by _regionGroupKey; each group becomes one box.
        for(int i = 0; i < lstStageData.Count; i++)
        {
            if(!dic.ContainsKey(lstStageData[i]._regionGroupKey))
            {
                dic[lstStageData[i]._regionGroupKey] = new List<fcDataInfoStage>();
            }
            dic[lstStageData[i]._regionGroupKey].Add(lstStageData[i]);
            if(i == 0)
            {
                difficulty = lstStageData[i]._difficulty;
            }
        }


        // 활성화 되지 않은 Item 숨기기
        if(_lstMainStoryBox.Count > dic.Count)
        {
            // Hides pooled boxes when there are more boxes than region groups.
            int start_count = Mathf.Max(0, dic.Count - 1);
            for(int i = start_count; i < _lstMainStoryBox.Count; i++)
            {
                fcUIUtil.SetActive(_lstMainStoryBox[i], false);
            }
        }

        foreach(var key in dic.Keys)
        {
            fcUI_MainStoryBoxItem item = null;
            // Reuses the box at this index, or creates one under _content.
            if(count < _lstMainStoryBox.Count)
            {
                item = _lstMainStoryBox[count];
            }
            else
            {
                item = AddItemStoryBox(prefab);                
            }

            // A box is shown only while its index is below the stage count and its group has
            // stages.
            item.gameObject.SetActive(lstStageData.Count > count && dic[key].Count > 0);

            // Data 세팅
            if(item.IsActiveSelf)
            {
                // The flag is true for the first box of each grid line. Example: with 3 columns,
                // boxes 0 and 3 get true.
                item.SetData(count % _grid.constraintCount == 0, dic[key]);
            }

            count++;
        }

        if(_stageText)
        {            
            // Tutorial rows use key UI_MainStoryDifficulty0; other rows use their first stage's
            // difficulty, such as UI_MainStoryDifficulty2.
            _stageText.text = fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_MainStoryDifficulty{0}", isTutorial ? 0 : difficulty));
        }    
    }

    /// <summary> 보스 UI Box 아이템 추가 </summary>
    private fcUI_MainStoryBoxItem AddItemStoryBox(GameObject prefab)
    {
        // Returns null when there is no _content. A box is added to the pool only when the prefab
        // carries the box component.
        if(_content)
        {
            GameObject go =  GameObject.Instantiate<GameObject>(prefab, _content);            
            go.transform.localScale = Vector3.one;

            fcUI_MainStoryBoxItem item = go.GetComponent<fcUI_MainStoryBoxItem>();
            if(item != null)
            {
                _lstMainStoryBox.Add(item);
            }                       
            return item;
        }
        return null;
    }

    /// <summary> 사이즈 변경 </summary>
    public void SetSize()
    {
        // Sets the row's height to GetCellHeight and keeps its width.
        if(_rt)
        {
            _rt.sizeDelta = new Vector2(_rt.sizeDelta.x, GetCellHeight());            
        }
    }

    /// <summary> 해당 스토리 리플레이 </summary>
    public void PlayReplay()
    {
        // Replays the first entry of the player's replay list by switching to the story scene and
        // loading that stage key. It does nothing when the list is empty.
        if(fcSingleton<fcPlayerInfo>.Instance.lstReplayMainStory.Count > 0)
        {
            fcSingleton<fcGameManager>.Instance.ChangeScene(fcE_GAME_SCENE_TYPE.StoryScene);
            fcSingleton<fcStageManager>.Instance.LoadStage(fcSingleton<fcPlayerInfo>.Instance.lstReplayMainStory[0]._key);
        }
        else
        {

        }
    }

    /// <summary> 셀 높이 체크 </summary>
    public float GetCellHeight()
    {
        float height = 0f;

        // Example: 5 active boxes with 3 columns give 2 lines; with cell height 100, tab height 60
        // and spacing 10, the height is 200 + 60 + 10 = 270.
        int active_count = _lstMainStoryBox.FindAll(item => item.IsActiveSelf == true).Count;

        int rows = (int)Mathf.Ceil((float)active_count / (float)_grid.constraintCount);
        height = (rows * _grid.cellSize.y) + _rtTab.sizeDelta.y + _grid.spacing.y;

        return height;
    }
}

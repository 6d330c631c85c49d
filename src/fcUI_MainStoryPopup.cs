/*
 * Popup listing story stages that have cutscenes, limited to tutorial stages and stages the player
 * has already passed. OnAwake wires both close buttons, creates the group panel under the scroll
 * content once and fills in the lock message. Each open runs SetData, which reads the player's
 * last stage record, filters the tutorial and cutscene stage tables, and passes both lists to the
 * group panel's RefreshMainStoryItem. The scroll view is then resized to the rebuilt rows.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class fcUI_MainStoryPopup : fcUI_PopupBase
{
    const string _mainStoryGroupItemName                             = "UI_MainStoryGroupItem";

    #region Inspector Methods

    [SerializeField]
    fcUIButton      _btnCloseCover;

    [SerializeField]
    fcUIButton      _btnClose;

    [SerializeField]
    Text            _txtTitle;

    [SerializeField]
    fcUI_ScrollRect _scrollRect;

    #endregion Inspector Methods


    #region Private Variables    

    /// <summary>
    /// Created in OnAwake from a prefab; SetData skips the refresh while it is missing.
    /// </summary>
    fcUI_MainStoryGroupItem _mainStoryGroupItem;

    [SerializeField]
    GameObject    _goLock;

    int            _continent            = 1;

    #endregion Private Variables

    public override fcE_UI_Type p_ui_type
    {
        get { return fcE_UI_Type.Popup_Hero_Lobby_MainStory; }
    }


    protected override void OnAwake()
    {
        if(_txtTitle)
        {
            _txtTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_ActivityPanel_Story");
        }

        if(_btnCloseCover)
        {
            _btnCloseCover.onClick.AddListener(_CloseWindow);
        }
        if(_btnClose)
        {
            _btnClose.onClick.AddListener(_CloseWindow);
        }

        // 메인 스토리 패널 생성
        if(_mainStoryGroupItem == null)
        {
            GameObject go = null;

            GameObject prefab = fcResourceManager.LoadPrefab(_mainStoryGroupItemName);

            // The panel is created as a child of the scroll view's content, so its rows scroll
            // with it.
            fcUIUtil.CreateUIInstanceObject(out go, prefab, _scrollRect.content.gameObject);

            _mainStoryGroupItem = go.GetComponent<fcUI_MainStoryGroupItem>();
            if(_mainStoryGroupItem == null)
            {
            }
        }        

        // 잠김 텍스트 변경
        if(_goLock)
        {
            Text txt = fcUIUtil.FindComponent<Text>(_goLock, "SpeechText");
            if(txt)
            {
                string str = fcSingleton<fcGameText>.Instance.GetText("UI_OpenContentsNormalProgress");

                // The lock text uses region 1 of the selected continent and the difficulty 1
                // label. When no region data is found, the {Region} and {Difficulty} placeholders
                // stay in the text.
                fcDataInfoStageRegion region_data = fcSingleton<fcDataManager>.Instance.GetStageRegionData(fcSingleton<fcBattleManager>.Instance.p_select_continent, 1);
                if(region_data != null)
                {
                    str = str.Replace("{Region}",       region_data._name);
                    str = str.Replace("{Difficulty}",   fcSingleton<fcGameText>.Instance.GetText("UI_MissionDifficulty1"));
                }

                txt.text = str;
            }
        }
    }

    protected override void _OpenUI(object param)
    {
        base._OpenUI(param);        

        SetData();
    }

    private void SetData()
    {    
        // Without a stage record the method returns, and the list keeps whatever it showed before.
        StageRecordInfo record_info = fcSingleton<fcPlayerInfo>.Instance.GetLastStageRecord();
        if(record_info == null)
        {
            return;
        }
        
        // Tutorial stages are listed only if they have a start or an end cutscene.
        List<fcDataInfoStage> lstTutorialStageData = fcSingleton<fcDataManager>.Instance._dataTestStages.FindAll(item => item._stageType == StageType.Tutorial && (item._startCutscene != string.Empty || item._endCutscene != string.Empty));
        // Stages are kept only if they have a cutscene and sort strictly before the last record,
        // as decided by ByStageData.
        List<fcDataInfoStage> lstStageData         = fcSingleton<fcDataManager>.Instance._dataExistCutSceneStages.FindAll(ByStageData(record_info));

        // 스크롤 포지션 초기화
        if(_scrollRect)
        {
            // The scroll position is reset before the rows are rebuilt.
            _scrollRect.ResetMovePosition();
        }

        // active is fixed to true here, so the scroll view is shown and the lock object is hidden.
        bool active  = true;

        fcUIUtil.SetActive(_scrollRect,     active);
        fcUIUtil.SetActive(_goLock,         !active);
        
        // group 세팅
        if(_mainStoryGroupItem && active)
        {
            _mainStoryGroupItem.RefreshMainStoryItem(lstTutorialStageData, lstStageData, _scrollRect);
        }

        // 스크롤 갱신
        if(_scrollRect)
        {
            // Runs after the group panel has resized itself, so the scroll extent matches the new
            // rows.
            _scrollRect.UpdateContentObjectSize();
        }
    }

    /// <summary> 해당 스토리 Data 체크 </summary>
    private System.Predicate<fcDataInfoStage> ByStageData(StageRecordInfo recordInfo)
    {
        // Compares stages in the order continent, difficulty, region, then sector index against
        // the record, and accepts only strictly earlier ones. Example: for a record of continent
        // 1, difficulty 2, region 3, stage 4, sector 3 in region 3 passes, sector 4 fails, and
        // continent 1 difficulty 1 passes whatever its region.
        return (item) =>
        {
            bool end_cutscene = item._startCutscene != string.Empty || item._endCutscene != string.Empty;
            // 엔드 컷씬이 있는 정보인데
            if(end_cutscene)
            {
                /// 컨텐츠 그룹 체크
                if(item._continentGroupKey < recordInfo._continent)
                {
                    return true;
                }
                else if(item._continentGroupKey == recordInfo._continent)
                {
                    // 난이도 체크
                    if(item._difficulty < recordInfo._difficulty)
                    {
                        return true;
                    }
                    else if(item._difficulty == recordInfo._difficulty)
                    {
                        // 지역 체크
                        if(item._regionGroupKey < recordInfo._region)
                        {
                            return true;
                        }
                        // 스테이지 체크
                        else if(item._regionGroupKey == recordInfo._region && item._sectorIndex < recordInfo._stage)
                        {
                            return true;
                        }
                    }
                }                
            }                

            return false;            
        };
    }

    private float GetLastestScrollValue()
    {
        if(_mainStoryGroupItem == null || _scrollRect == null) { return 0; }

        // Largest scroll offset, never below zero. Example: content height 1200 and viewport
        // height 800 give 400.
        return Mathf.Max(_mainStoryGroupItem.contentTransform.sizeDelta.y - _scrollRect.viewport.sizeDelta.y, 0);
    }
}

/*
 * Lobby popup listing achievements in a scroll list, with at most one entry per achievement group
 * chosen by the player's progress. _UpdateCurrentPanel walks each group's steps from index 0 and
 * picks the first step not yet claimed, or the last claimed step. It sorts the picks into three
 * buckets shown in order: claimable, then unfinished visible, then claimed. Opening rebuilds the
 * list with isUpdateSroll true; a Refresh message rebuilds it with false, and only while the popup
 * is active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_QuestPopup : fcUI_Lobby_PopupBase
{
    public enum fcE_Sub_Type
    {
        Refresh,
    }

    [SerializeField] Text _txtTitle;
    [SerializeField] fcUI_AchievementScrollRect _questScrollRect;
    [SerializeField] fcUIButton  _btnCloseCover;
    [SerializeField] fcUIButton _btnClose;

    public override fcE_UI_Type p_ui_type
    {
        get
        {
            return fcE_UI_Type.Popup_Hero_Lobby_Quest;
        }
    }

    protected override void OnAwake()
    {
        if(_txtTitle)
        {
            _txtTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_QuestPopup_Title");
        }

        if(_btnCloseCover)
        {
            _btnCloseCover.onClick.AddListener(_CloseWindow);
        }

        if (_btnClose)
        {
            _btnClose.onClick.AddListener(_CloseWindow);
        }
    }

    protected override void _OpenUI(object param)
    {
        base._OpenUI(param);

        _UpdateCurrentPanel();
    }

    /// <summary>
    /// isUpdateSroll is passed straight through to RefreshQuestList.
    /// </summary>
    void _UpdateCurrentPanel(bool isUpdateSroll = true)
    {
        // 각 조건에 만족하는 리스트 탐색
        if (_questScrollRect)
        {
            var datasQueue = new List<fcDataInfoQuest>(); // 다음등급완료 대기중
            var datasHold = new List<fcDataInfoQuest>(); // 리워드받기 대기중
            var datasShort = new List<fcDataInfoQuest>(); // 완료되지 않은 업적

            // 전체 퀘스트 리스트 순회
            foreach(var cur_list in fcSingleton<fcDataManager>.Instance._dataAchievement.Values)
            {
                fcDataInfoQuest find_quest = null;

                // 현재 순회중인 퀘스트의 각 단계 순회
                for (int j = 0; j < cur_list.Count; ++j)
                {
                    // Steps are checked from index 0 upward, and the first step that is not both
                    // completed and rewarded ends the walk.
                    fcDataInfoQuest find = cur_list[j]; // step
                    var activeInfo = fcSingleton<fcPlayerInfo>.Instance.GetActiveQuestInfo(find._key); // 단계별 정보

                    if (activeInfo != null)
                    {
                        if (activeInfo._is_completed && activeInfo._is_rewarded)
                        {
                            // A claimed step becomes the candidate for the claimed bucket, and the
                            // walk moves on to the next step.
                            find_quest = find;
                            continue;
                        }
                        else if (activeInfo._is_completed && !activeInfo._is_rewarded)
                        {
                            // A claimable step is listed in place of any claimed step before it,
                            // and the walk stops.
                            find_quest = null;
                            // HOLD
                            datasHold.Add(find);
                            break;
                        }
                    }

                    // 단계 리스트 중에 한번도 완료되지 않은 최소 단계
                    if (find._isVisible)
                    {
                        find_quest = null;
                        datasShort.Add(find);
                    }

                    break;
                }

                // completed 조건 만족 -> 가장 높은 단계 퀘스트 데이터
                if(find_quest != null)
                {
                    datasQueue.Add(find_quest);
                }
            }

            var resultData = new List<fcDataInfoQuest>();
            // Claimable entries come first, then unfinished ones, then fully claimed ones.
            resultData.AddRange(datasHold);
            resultData.AddRange(datasShort);
            resultData.AddRange(datasQueue);

            _questScrollRect.RefreshQuestList(resultData, isUpdateSroll);
        }
    }


    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        fcE_Sub_Type sub_type = (fcE_Sub_Type)ui_info._sub_type;

        switch (sub_type)
        {
            case fcE_Sub_Type.Refresh:
                {
                    if(IsActive)
                    {
                        // Rebuilds only while the popup is active, passing false for
                        // isUpdateSroll.
                        _UpdateCurrentPanel(false);
                    }
                }
                break;
        }
    }


}

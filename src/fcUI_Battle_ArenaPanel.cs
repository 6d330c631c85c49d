/*
 * Arena popup panel that switches between the opponent list and the battle history. OpenArenaPanel
 * picks the mode, shows one scroll view and hides the other, and either shows the cached opponents
 * or sends a network request. The public Update methods rebuild the lists and set the empty
 * message. Title, deck score and the player's own rank and league are refreshed each time the
 * panel opens, while button listeners are added once in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class fcUI_Battle_ArenaPanel : fcMono
{
    [SerializeField]
    Text _txtTitle; //제목 텍스트
    [SerializeField]
    fcUIButton _btnCancel; //창 닫기 버튼
    [SerializeField]
    Text _txtMyDeckPoint; //내 덱 점수
    [SerializeField]
    fcUIButton _btnReset; //새로고침 버튼
    [SerializeField]
    Text _txtReset; //새로고침 텍스트
    [SerializeField]
    GameObject _goBottomInfo; //하단 정보
    [SerializeField]
    Image _imgLeagueIcon; //리그 아이콘
    [SerializeField]
    Text _txtRanking; //랭킹
    [SerializeField]
    fcUI_Battle_ArenaBattleScrollRect _arenaBattleScrollRect;
    [SerializeField]
    fcUI_Battle_ArenaHistoryScrollRect _arenaHistoryScrollRect;

    [SerializeField]
    Text _txtEmpty; //비었을 때 정보

    private void Awake()
    {
        if (_txtTitle)
        {
            _txtTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Arena_EnemyList");
        }
        if (_btnCancel)
        {
            _btnCancel.onClick.AddListener(OnHandle_Close);
        }
        if (_txtMyDeckPoint)
        {
            // Placeholder until OpenArenaPanel writes the real deck score.
            _txtMyDeckPoint.text = "--";
        }
        if (_btnReset)
        {
            _btnReset.onClick.AddListener(OnHandle_RefreshEnemyList);
        }
        if (_txtReset)
        {
            _txtReset.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Arena_RefreshEnemyList");
        }
        if (_txtEmpty)
        {
            _txtEmpty.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Arena_EmptyHistory");
        }
    }

    #region 팝업 열기
    public void OpenArenaPanel(fcUI_Battle_ArenaPopup.ArenaPopupType type)
    {
        if (type == fcUI_Battle_ArenaPopup.ArenaPopupType.Battle) //공격자 리스트라면.
        {
            if (_arenaBattleScrollRect)
            {
                // Opponents that are already loaded are shown at once. With none loaded, only the
                // request is sent, and the list is not rebuilt in this call.
                if (_arenaBattleScrollRect.itemCount > 0)
                {
                    UpdateBattleScrollRectList();
                }
                else
                {
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Arena.GetArenaAttackEnemyListReq();
                }
            }
        }
        else if (type == fcUI_Battle_ArenaPopup.ArenaPopupType.History) //히스토리 리스트라면
        {
            // History is always requested again when the panel opens, with no check for loaded
            // rows.
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Arena.GetArenaHistoryReq();
        }

        if (_txtTitle)
        {
            // Any type other than Battle gets the history title.
            string textID = type == fcUI_Battle_ArenaPopup.ArenaPopupType.Battle ? "UI_Battle_Arena_EnemyList" : "UI_Battle_Arena_HistoryList";
            _txtTitle.text = fcSingleton<fcGameText>.Instance.GetText(textID);
        }

        // The deck score is the Arena party deck's hero point, shortened with the Big number
        // format.
        _txtMyDeckPoint.text = fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Big, fcSingleton<fcPlayerInfo>.Instance.GetPartyDeckHeroPoint((int)HeroDeckType.Arena));

        // The battle list and bottom info show only for Battle, and the history list only for
        // History; a type that is neither hides all three.
        _arenaBattleScrollRect.gameObject.SetActive(type == fcUI_Battle_ArenaPopup.ArenaPopupType.Battle);
        _arenaHistoryScrollRect.gameObject.SetActive(type == fcUI_Battle_ArenaPopup.ArenaPopupType.History);
        _goBottomInfo.SetActive(type == fcUI_Battle_ArenaPopup.ArenaPopupType.Battle);

        UpdateMyRanking();
    }

    private void UpdateMyRanking()
    {
        int myArenaPoint, myArenaRank;
        fcSingleton<fcPlayerInfo>.Instance.GetArenaInfos(out myArenaPoint, out myArenaRank);
        // Uses the same rank conversion as the rows, but a converted rank of 0 shows the "not
        // entered" text rather than "-".
        fcE_ArenaLeagueRankType myLeague = fcDataType.ConvertRealRankToLeagueRank(ref myArenaRank);
        if (_txtRanking)
        {
            if (myArenaRank == 0)
            {
                _txtRanking.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_NotEntered");
            }
            else
            {
                string rankFormat = fcSingleton<fcGameText>.Instance.GetText("UI_Lobby_ArenaRanking_Value");
                _txtRanking.text = rankFormat.Replace("{Value}", fcUIUtil.ConvertNumberToString(myArenaRank));
            }
        }

        if (_imgLeagueIcon)
        {
            _imgLeagueIcon.sprite = fcResourceManager.Load<Sprite>(string.Format("League_{0}", myLeague));
        }
    }

    #endregion

    #region 스크롤랙트 새로고침 부분
    public void UpdateBattleScrollRectList()
    {
        // The empty message is always hidden for the opponent list, whatever the count.
        fcUIUtil.SetActive(_txtEmpty, false);
        if(_arenaBattleScrollRect)
        {
            _arenaBattleScrollRect.RefreshItemList();
        }
    }

    public void UpdateBattleScrollRectItem(int index)
    {
        fcUIUtil.SetActive(_txtEmpty, false);
        if(_arenaBattleScrollRect)
        {
            _arenaBattleScrollRect.RefreshItem(index, true);
        }
    }

    public void UpdateHistoryScrollRect()
    {
        List<ArenaEnemyRankInfo> lstHistory = fcSingleton<fcPlayerInfo>.Instance.GetArenaHistoryList();
        // The empty message shows when the history is null or has no entries.
        fcUIUtil.SetActive(_txtEmpty, (lstHistory == null || lstHistory.Count == 0));
        if (_arenaHistoryScrollRect)
        {
            // The reset runs before RefreshItemList, so it happens before the content is rebuilt
            // and resized.
            _arenaHistoryScrollRect.ResetMovePosition();
            _arenaHistoryScrollRect.RefreshItemList();
        }
    }
    #endregion

    #region 새로고침 버튼

    /// <summary>
    /// 리스트 새로고침 버튼을 누르면 호출됨.
    /// </summary>
    void OnHandle_RefreshEnemyList()
    {
        // The refresh button sends the same enemy-list request that opening an empty opponent list
        // sends.
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Arena.GetArenaAttackEnemyListReq();
    }

    #endregion

    #region 창 닫기 버튼
    void OnHandle_Close()
    {
        fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_Mission_Arena_List);
    }
    #endregion
}

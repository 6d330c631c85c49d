/*
 * Turns quest replies from the server into client state. Each message class parses its byte
 * payload into a typed packet in SetData and keeps the fields it needs. Update later applies those
 * fields to the fcPlayerInfo singleton and refreshes quest screens through fcUIManager, so SetData
 * must run first on the same instance. An active quest list can arrive split across several relay
 * packets: the first packet clears the shared list and the last one triggers the recount and UI
 * refresh. Region quest replies store their data or show failing result codes in a message box,
 * and every Update returns false.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class alnoDex_Packet_GetActiveQuestInfoAck : fcGameMessage
{
    /// <summary>
    /// Owned by this message and filled by Copy in SetData, so later changes to the parsed packet
    /// do not reach it through this field.
    /// </summary>
    private ActiveQuestInfo _quest_info = new ActiveQuestInfo();

    public alnoDex_Packet_GetActiveQuestInfoAck()
    {
        
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetActiveQuestInfoAck pPacket = new fcPacket_GetActiveQuestInfoAck();
        pPacket.ByteToPacket(pData);

        // 보상 복사..
        _quest_info.Copy(pPacket.quest_info);
        // Drops the packet's reference once the data is copied, so from here on only _quest_info
        // carries the quest.
        pPacket.quest_info = null;
    }

    /// <summary>
    /// The completion check runs before AddActiveQuestInfo so that GetActiveQuestInfo still returns
    /// the entry stored before this packet. The button appears only when the quest changes into the
    /// completed-but-unrewarded state. For example, if the stored entry has _is_completed false and
    /// the new one has true with _is_rewarded false, the button is shown. If the stored entry was
    /// already completed, nothing is shown again.
    /// </summary>
    public override bool Update()
    {
        // 완료전에 들어온 갱신 패킷인가 확인
        if(_quest_info._is_completed &&
           !_quest_info._is_rewarded)
        {
            // Can be null when the key has no quest data, which the check before
            // SetQuestActiveComplete handles.
            fcDataInfoQuest pQuest = fcDataManager.Instance.GetDataInfo<fcDataInfoQuest>(_quest_info._key, fcE_DATAINFO_TYPE.Quest);

            ActiveQuestInfo pPrevQuestInfo = fcPlayerInfo.Instance.GetActiveQuestInfo(_quest_info._key);
            if(pPrevQuestInfo == null ||
               pPrevQuestInfo._is_completed != _quest_info._is_completed)
            {
                // 완료 버튼 표시
                if(pQuest != null &&
                   pQuest._questType != QuestType.RegionQuest)
                {
                    // Region quests are excluded here, so only the other quest types get a
                    // completion button.
                    fcUIManager.Instance.SetQuestActiveComplete(pQuest._questType, pQuest);
                }
            }
        }

        // 액티브 퀘스트 리스트에 추가
        fcPlayerInfo.Instance.AddActiveQuestInfo(_quest_info);
        // Recounts rewards after the new entry is stored, so the counts include this quest.
        fcPlayerInfo.Instance.UpdateRewardOnCountQuestAndAchievement();

        fcDataInfoQuest pCheckQuest = fcDataManager.Instance.GetDataInfo<fcDataInfoQuest>(_quest_info._key, fcE_DATAINFO_TYPE.Quest);

        // 메인화면에서의 갱신이면 퀘스트 화면을 갱신해준다.
        if (fcGameManager.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
        {
            // Normal quests refresh the main quest popup, loading it first if it is not present.
            // Every other type asks the general quest popup to reopen through OPEN_MESSAGE.
            if (fcUIManager.Instance != null)
            {
                // Button Key 정보..
                if (pCheckQuest._questType == QuestType.NormalQuest)
                {
                    fcUI_MainQuestPopup pMainQuestPopup = fcUIManager.Instance.GetUI<fcUI_MainQuestPopup>(fcE_UI_Type.Popup_Hero_Lobby_MainQuest);
                    if (pMainQuestPopup == null)
                        pMainQuestPopup = fcUIManager.Instance.LoadUI<fcUI_MainQuestPopup>(fcE_UI_Type.Popup_Hero_Lobby_MainQuest, fcE_Canvas_SortOrder.Popup);

                    // Runs on the popup just loaded or found, so the popup shows the entry added
                    // above.
                    pMainQuestPopup.SetQuestData();
                }
                else
                    fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Quest, (int)fcE_QUEST_WINDOW_MESSAGE.OPEN_MESSAGE);
            }

            // Refreshes the new-item tag on the lobby slide after the quest data has changed.
            fcUIManager.Instance.UpdateNewTag(fcE_UI_Type.Slide_Hero_Lobby, 0);
        }
        
        return false;
    }
}

public class alnoDex_Packet_GetActiveQuestInfoListAck : fcGameMessage
{
    /// <summary>
    /// Relay flags read by IsRelayStart and IsRelayEnd in Update to find the first and last packet
    /// of a split list.
    /// </summary>
    private byte _relay_packet_state;
    private List<ActiveQuestInfo> _active_quest_list = new List<ActiveQuestInfo>();

    public alnoDex_Packet_GetActiveQuestInfoListAck()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetActiveQuestInfoListAck pPacket = new fcPacket_GetActiveQuestInfoListAck();
        pPacket.ByteToPacket(pData);

        // Copies only the first quest_info_cnt entries; any slots past the count are ignored.
        for (int i = 0; i < pPacket.quest_info_cnt; i++)
            _active_quest_list.Add(pPacket.quest_info[i]);

        _relay_packet_state = pPacket.relay_packet_state;
        pPacket.quest_info = null;
    }

    /// <summary>
    /// A list split over N packets produces N Update calls. The first call clears
    /// lstActiveQuestInfo and every call appends its part. If one packet is both start and end, it
    /// clears, fills and refreshes in a single call.
    /// </summary>
    public override bool Update()
    {
        // 첫 패킷이면
        if (IsRelayStart(_relay_packet_state))
        {
            fcPlayerInfo.Instance.lstActiveQuestInfo.Clear();
        }

        // 액티브 퀘스트 정보 리스트 추가
        fcPlayerInfo.Instance.lstActiveQuestInfo.AddRange(_active_quest_list);

        // 마지막 패킷이면..
        if (IsRelayEnd(_relay_packet_state))
        {
            // Deferred to the last packet, so the reward recount and UI refresh run once against
            // the complete list.
            fcPlayerInfo.Instance.UpdateRewardOnCountQuestAndAchievement();

            // 메인화면에서의 갱신이면 퀘스트 화면을 갱신해준다.
            if (fcGameManager.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
            {
                fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Quest, (int)fcE_QUEST_WINDOW_MESSAGE.OPEN_MESSAGE);
                fcUIManager.Instance.UpdateNewTag(fcE_UI_Type.Slide_Hero_Lobby, 0);
            }
        }

        return false;
    }
}

public class alnoDex_Packet_GetQuestRewardAck : fcGameMessage
{
    public byte _result;
    public int _quest_key;

    public alnoDex_Packet_GetQuestRewardAck()
    {
        
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetQuestRewardAck pPacket = new fcPacket_GetQuestRewardAck();
        pPacket.ByteToPacket(pData);

        _result = pPacket.result;
        _quest_key = pPacket.quest_key;
    }

    public override bool Update()
    {
        // Only result 0 changes state. Every other code, including unknown ones, falls through
        // without touching player data or the UI.
        switch (_result)
        {
            case 0:         // 성공
                // Registers a quest-type reward entry keyed by the quest, then raises the waiting
                // message while the reward is handled.
                fcContentRewardInfo pRewardInfo = fcUIManager.Instance.CreateContentsRewardInfo((ContentsRewardType.Quest));
                pRewardInfo._int_param = _quest_key;
                fcUI_WaitingMessageManager.instance.Show(180.0f);
                
                // ActiveQuestInfo 정보를 업데이트 한다.
                fcPlayerInfo.Instance.UpdateRewardOnCountQuestAndAchievement();

                fcDataInfoQuest pDataQuest = fcDataManager.Instance.GetDataInfo<fcDataInfoQuest>(_quest_key, fcE_DATAINFO_TYPE.Quest);

                if (fcGameManager.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
                {
                    if (fcUIManager.Instance != null)
                    {
                        // If the main quest popup is open, it is closed. Otherwise the general
                        // quest popup is told to reopen so it shows the rewarded state.
                        if (fcUIManager.Instance.IsActivePopupWindow(fcE_UI_Type.Popup_Hero_Lobby_MainQuest))
                            fcUIManager.Instance.CloseWindow(fcE_UI_Type.Popup_Hero_Lobby_MainQuest);
                        else
                            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_Quest, (int)fcE_QUEST_WINDOW_MESSAGE.OPEN_MESSAGE);
                    }

                    fcUIManager.Instance.UpdateNewTag(fcE_UI_Type.Slide_Hero_Lobby, 0);
                }
                else if (fcGameManager.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.BattleScene)
                {
                    // In battle, only normal quests close the main quest popup; other types leave
                    // the UI alone.
                    if (pDataQuest._questType == QuestType.NormalQuest)
                        fcUIManager.Instance.CloseWindow(fcE_UI_Type.Popup_Hero_Lobby_MainQuest);
                }

                break;

            case 100:       // 퀘스트 완료가 안되었음
                break;
            case 101:       // 이미 받을 수 없는 퀘스트임
                break;
            case 102:       // DB 오류
                break;
            case 103:       // 액티브 정보가 없음
                break;

            default:        // 없는 에러 코드임
                break;
        }

        return false;
    }
}

public class alnoDex_Packet_GetRegionQuestInfoListAck : fcGameMessage
{
    public byte _region_quest_info_cnt;
    /// <summary>
    /// Fixed at seven slots; SetData copies all seven, but only the first _region_quest_info_cnt
    /// are applied.
    /// </summary>
    public RegionQuestInfo[] _region_quest_info = new RegionQuestInfo[7];
    public bool _send_complete;

    public alnoDex_Packet_GetRegionQuestInfoListAck()
    {
        
    }

    /// <summary>
    /// Region entries are added to player info here, during SetData itself, so the data is applied
    /// even though Update does no further work.
    /// </summary>
    public override void SetData(byte[] pData)
    {
        fcPacket_GetRegionQuestInfoListAck pPacket = new fcPacket_GetRegionQuestInfoListAck();
        pPacket.ByteToPacket(pData);

        for (int i = 0; i < 7; i++)
            _region_quest_info[i] = pPacket.region_quest_info[i];

        _region_quest_info_cnt = pPacket.region_quest_info_cnt;

        // With a count of 3, slots 0 to 2 go to AddRegionQuestInfo and slots 3 to 6 are skipped.
        for (int i = 0; i < _region_quest_info_cnt; i++)
        {
            fcPlayerInfo.Instance.AddRegionQuestInfo(_region_quest_info[i]);
        }

        _send_complete = pPacket.send_complete;
    }

    public override bool Update()
    {
        return false;
    }
}
// 특정 구역 퀘스트 정보
public class alnoDex_Packet_GetRegionQuestInfoAck : fcGameMessage
{
    public byte _result;
    public RegionQuestInfo _region_quest_info = new RegionQuestInfo();

    public alnoDex_Packet_GetRegionQuestInfoAck()
    {
        
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetRegionQuestInfoAck pPacket = new fcPacket_GetRegionQuestInfoAck();
        pPacket.ByteToPacket(pData);

        _result = pPacket.result;
        _region_quest_info.Copy(pPacket.region_quest_info);
    }

    public override bool Update()
    {
        if (_result == 0)
        {
            // Clears the loading flag before storing, so the stored entry is no longer marked as
            // loading.
            _region_quest_info._isLoading = false;
            fcPlayerInfo.Instance.AddRegionQuestInfo(_region_quest_info);
            // Makes the received continent and region current, then tells the minimap to set its
            // last region from that state.
            fcPlayerInfo.Instance.SetCurrrentRegionQuestInfo(_region_quest_info._continent, _region_quest_info._region);
            fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Minimap, (int)fcE_MISSION_MINIMAP_MESSAGE.SET_LAST_REGION);
        }
        else
        {
            // The text key is built from the result code, so a result of 3 looks up
            // "alnoDex_Packet_GetRegionQuestInfoAck Fail : 3".
            fcUIManager.Instance.ShowMessageBox(
                fcGameText.Instance.GetText(String.Format("alnoDex_Packet_GetRegionQuestInfoAck Fail : {0}", _result)),
                fcE_MESSAGEBOX_TYPE.OK);
        }

        return false;
    }
}

public class alnoDex_Packet_GetActiveRegionQuestInfoAck : fcGameMessage
{
    public ulong _region_quest_no;
    public byte _continent;
    public byte _region;
    public ActiveRegionQuestInfo _active_region_quest_info = new ActiveRegionQuestInfo();

    public alnoDex_Packet_GetActiveRegionQuestInfoAck()
    {
        
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetActiveRegionQuestInfoAck pPacket = new fcPacket_GetActiveRegionQuestInfoAck();
        pPacket.ByteToPacket(pData);

        _region_quest_no = pPacket.region_quest_no;
        _continent = pPacket.continent;
        _region = pPacket.region;

        // Parsed fields stay on this message; Update does not pass them on.
        _active_region_quest_info.Copy(pPacket.active_region_quest_info);
    }

    public override bool Update()
    {
        return false;
    }
}

public class alnoDex_Packet_GetRegionQuestRewardAck : fcGameMessage
{
    public byte _result;
    public ulong _region_quest_no;
    public byte _continent;
    public byte _region;

    public alnoDex_Packet_GetRegionQuestRewardAck()
    {
        
    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetRegionQuestRewardAck pPacket = new fcPacket_GetRegionQuestRewardAck();
        pPacket.ByteToPacket(pData);

        // Only result is read from the packet; the quest number, continent and region keep their
        // default values.
        _result = pPacket.result;
    }

    public override bool Update()
    {
        if (_result == 0)
        {
        }
        else
        {
            // A non-zero result shows its code through a formatted text key; result 0 does
            // nothing.
            fcUIManager.Instance.ShowMessageBox(
                fcGameText.Instance.GetText(String.Format("alnoDex_Packet_GetRegionQuestRewardAck Fail : {0}", _result)),
                fcE_MESSAGEBOX_TYPE.OK);
        }

        return false;
    }
}

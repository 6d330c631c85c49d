/*
 * Handles the Kakao invite flow as a singleton. It pages recommended and ordinary invitable
 * friends from the Kakao SDK into separate lists and also into one combined list with running
 * indices. It sends invite messages and reports each success to the game server. It loads
 * invitation events and selects the one with the configured event id. Each request stores one
 * pending callback that its SDK callback invokes once and then clears. Calling InvitableListClear
 * first loads the event and template ids from data and resets all paging state; the
 * requested-count totals keep growing until it runs again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Kakaogame.SDK;
using Kakaogame.SDK.Kakao;



public class fcKakao_InGameManager : fcSingleton< fcKakao_InGameManager>, System.IDisposable, fcI_Syncer
{
    #region ==== Inner-class ====
    /// <summary>
    /// Works out which recommended friends to flag by comparing the order of recommended uuids with
    /// their positions in the invitable list.
    /// </summary>
    class CheckList
    {
        /// <summary>
        /// Copies only the uuids of both lists and runs the matching at once, so the flags on
        /// recommendList entries are set by the time construction ends.
        /// </summary>
        public CheckList( List<fcKaKaoInvitableFriendInfo> recommendList, List<fcKaKaoInvitableFriendInfo> invitableList )
        {
            _recommendList = recommendList;
            int i = 0;
            foreach ( fcKaKaoInvitableFriendInfo each in recommendList )
            {
                _recommenduuIdList.Add(each._uuid);
                ++i;
            }
            i = 0;
            foreach ( fcKaKaoInvitableFriendInfo each in invitableList )
            {
                _invitableuuIdList.Add(each._uuid);
                ++i;
            }
            _CheckAndRecommendSet();
        }

        /// <summary>
        /// True when fewer uuids ended up in the result than there are recommended entries.
        /// </summary>
        public bool p_recommendCheckEnd { get { return _recommendList.Count > _resultRecomendList.Count; } }

        /// <summary>
        /// Walks the recommended uuids in order and tracks how many lead the invitable list in the
        /// same order, counted by indexCount. A uuid missing from the invitable list, or found at
        /// any other position, flushes the pending run into the result and is added itself; a uuid
        /// found elsewhere is also removed from the invitable list. Example: recommended [A,B,C]
        /// and invitable [A,B,X,C] gives A at 0 and B at 1 pending, then C at 3 flushes A and B, so
        /// the result is [A,B,C]. A run still pending when the loop ends is never added, so
        /// recommended [A,B] against invitable [A,B,X] flags nothing.
        /// </summary>
        void _CheckAndRecommendSet()
        {
            List<string> _tempDelList = new List<string>();
            int indexCount = 0;
            for ( int i = 0; i < _recommenduuIdList.Count; ++i )
            {
                string value = _recommenduuIdList[i];
                // Once the invitable list is empty, the remaining recommended uuids are not
                // examined at all.
                if (_invitableuuIdList.Count <= 0 )
                {
                    break;
                }
                int index = _invitableuuIdList.FindIndex( x => x == value);
                if ( index == -1 )
                {
                    if ( _tempDelList.Count > 0 )
                    {
                        foreach ( string useful in _tempDelList )
                        {
                            _resultRecomendList.Add( useful );
                            _invitableuuIdList.Remove( useful );
                        }
                        _tempDelList.Clear();
                    }
                    _resultRecomendList.Add( value );
                }
                else if ( index == indexCount )
                {
                    _tempDelList.Add( value );
                    ++indexCount;
                }
                else
                {
                    if ( _tempDelList.Count > 0 )
                    {
                        foreach ( string useful in _tempDelList )
                        {
                            _resultRecomendList.Add( useful );
                            _invitableuuIdList.Remove( useful );
                        }
                        _tempDelList.Clear();
                    }

                    _resultRecomendList.Add( value );
                    _invitableuuIdList.Remove( value );
                    indexCount = 0;
                }
            }

            // Sets _recommendUser to true on each recommended entry whose uuid is in the result;
            // the other entries keep the value from their Kakao profile.
            foreach ( string each in _resultRecomendList )
            {
                fcKaKaoInvitableFriendInfo findInfo = _recommendList.Find( x => x._uuid == each );
                if ( findInfo != null )
                {
                    findInfo._recommendUser = true;
                }
                else
                {
                    continue;
                }
            }
        }
        private List<fcKaKaoInvitableFriendInfo> _recommendList;
        List<string> _recommenduuIdList = new List<string>();
        List<string> _invitableuuIdList = new List<string>();
        List<string> _resultRecomendList = new List<string>();
    }
    #endregion ==== Inner-class ====

    #region ==== Public Var ====
    List<fcKaKaoInvitableFriendInfo> _kaKaoInvitableFrinedInfos = new List<fcKaKaoInvitableFriendInfo>();
    List<fcKaKaoInvitableFriendInfo> _kaKaoRecommendInvitableFrinedInfos = new List<fcKaKaoInvitableFriendInfo>();
    /// <summary>
    /// Holds recommended pages followed by ordinary pages in arrival order, and is what
    /// p_KaKakaoInvitableFrinedInfo_CurrentAll exposes.
    /// </summary>
    List<fcKaKaoInvitableFriendInfo> _kaKakaoInvitableFrinedInfo_CurrentAll = new List<fcKaKaoInvitableFriendInfo>();
    List<fcKaKaoFriendInfo> _kaKaoFrinedInfos = new List<fcKaKaoFriendInfo>();
    List<fcKaKaoInvitationEvent> _kaKaoinvitationevents = new List<fcKaKaoInvitationEvent>();
    /// <summary>
    /// Set only by the invitation-event callback; it stays null until events load, and also when no
    /// event matches _invitation_event_id.
    /// </summary>
    fcKaKaoInvitationEvent _currentInviteEventInfo;
    #endregion ==== Public Var ====
    #region ==== Private Var ====
    private fcSyncBinder _binder;
    System.Action _InvitableList_CallBack = null;
    System.Action _RecommendInvitableList_CallBack = null;
    System.Action _FriendListList_CallBack = null;
    System.Action _LoadInvitation_CallBack = null;
    int _invitableFreindStartOffset = 0;
    int _currentinvitableLimitCount = 0;
    bool _invitableFreindListGetAll = false;

    int _RecommendinvitableFreindStartOffset = 0;
    int _RecommendcurrentinvitableLimitCount = 0;
    bool _RecommendinvitableFreindListGetAll = false;
    bool _RecommendCheckEnd = false;

    /// <summary>
    /// These defaults are used until InvitableListClear replaces them with the values from
    /// fcDataManager.
    /// </summary>
    string _invitation_templete_id = "9388";
    string _invitation_event_key = "INVITATION_EVENT_KEY";
    int _invitation_event_id = 165;

    /// <summary>
    /// Shared by both list callbacks, so the _index values run on across recommended and ordinary
    /// pages together.
    /// </summary>
    int _InvitableFrinedIndex = 0;
    int _InvitableFrinedTotal = 0;
    #endregion ==== Private Var ====
    #region ==== Public Property ====
    /// <summary>
    /// Binding happens during singleton construction. Inner_Bind runs only if the Native sync
    /// binder can be obtained, and nothing further is retried when it cannot.
    /// </summary>
    public fcKakao_InGameManager()
    {
        ( this as fcI_Syncer ).SetUp();
    }
    public void Dispose()
    {
        ( this as fcI_Syncer ).Cleanup();
    }
    #endregion
    #region ==== Virtual Function ====
    void fcI_Syncer.SetUp()
    {
        if ( fcSingleton<fcSyncUIManager>.Instance.TryGetBinder( fcE_SyncBindType.Native, out _binder ) == false )
        {
            return;
        }
        Inner_Bind();
    }
    void fcI_Syncer.Cleanup()
    {
        Inner_UnBind();
    }
    #endregion
    #region ==== Inner Function ====
    void Inner_Bind()
    {

    }
    void Inner_UnBind()
    {

    }
    #endregion

    #region ==== Public Function ====
    public fcKaKaoInvitationEvent p_CurrentInviteEventInfo { get { return _currentInviteEventInfo; } }
    public int p_InvitableFrinedTotal { get { return _InvitableFrinedTotal; } }
    public bool p_RecommendinvitableFreindListGetAll { get { return _RecommendinvitableFreindListGetAll; } }
    public bool p_InvitableFreindListGetAll { get { return _invitableFreindListGetAll; } }
    public List<fcKaKaoInvitableFriendInfo> p_KaKakaoInvitableFrinedInfo_CurrentAll { get { return _kaKakaoInvitableFrinedInfo_CurrentAll; } }
    public List<fcKaKaoFriendInfo> p_KaKaoFrinedInfos { get { return _kaKaoFrinedInfos; } }
    /// <summary>
    /// Resets both paging sequences and the combined list. It also reloads the event id and
    /// template id that SendInviteMessage_KaKao and the event callback use. Running it between
    /// paging passes matters, because the requested-count totals only grow, and the "all loaded"
    /// checks compare against them.
    /// </summary>
    public void InvitableListClear()
    {
        _invitation_event_id = fcSingleton<fcDataManager>.Instance._other_data._kakaoInviteData._eventID;
        _invitation_templete_id = fcSingleton<fcDataManager>.Instance._other_data._kakaoInviteData._eventTempleteID;
        _invitableFreindListGetAll = false;
        _invitableFreindStartOffset = 0;
        _kaKaoInvitableFrinedInfos.Clear();

        _RecommendinvitableFreindListGetAll = false;
        _RecommendinvitableFreindStartOffset = 0;
        _kaKaoRecommendInvitableFrinedInfos.Clear();

        _RecommendcurrentinvitableLimitCount = 0;
        _currentinvitableLimitCount = 0;
        _InvitableFrinedIndex = 0;
        _InvitableFrinedTotal = 0;
        _kaKakaoInvitableFrinedInfo_CurrentAll.Clear();
        _RecommendCheckEnd = false;
    }
    /// <summary>
    /// 추천하는게 안 불러왓을때만 불러옴
    /// </summary>
    /// <param name="startOffset"></param>
    /// <param name="limitCount"></param>
    /// <param name="callBack_success"></param>
    public void GetRecommendInvitableList_KaKao( int startOffset, int limitCount, System.Action callBack_success = null )
    {
        // If recommend list is exist, do not load
        if ( fcKakao.p_instance == null )
        {
            // When the SDK instance is missing, it returns without invoking callBack_success, so a
            // caller waiting on the callback gets no signal.
            return;
        }
        // Once every page is loaded, the callback runs at once and no request is sent.
        if ( _RecommendinvitableFreindListGetAll == true )
        {
            if ( callBack_success != null )
            {
                callBack_success();
            }
            return;
        }
        _RecommendinvitableFreindStartOffset = startOffset;
        // Adds to the running total of requested entries, which the callback compares with the
        // server's total count.
        _RecommendcurrentinvitableLimitCount += limitCount;
        // Replaces any callback still pending, so only the most recent caller is notified.
        _RecommendInvitableList_CallBack = callBack_success;
        fcKakao.p_instance.GetRecommendInvitableList_Kakao( limitCount, startOffset, limitCount, _GetRecommendInvitableList_KaKao_callback );
    }

    public void GetInvitableList_KaKao( int startOffset, int limitCount, System.Action callBack_success = null )
    {
        if ( fcKakao.p_instance == null )
        {
            return;
        }
        if ( _invitableFreindListGetAll == true )
        {
            if ( callBack_success != null )
            {
                callBack_success();
            }
            return;
        }
        _invitableFreindStartOffset = startOffset;
        _currentinvitableLimitCount += limitCount;
        _InvitableList_CallBack = callBack_success;
        fcKakao.p_instance.GetInvitableList_Kakao( limitCount, startOffset, limitCount, _GetInvitableList_KaKao_callback );

    }
    /// <summary>
    /// Stops silently on a null friend or on one whose KakaoTalk OS type is Unknown. The message
    /// carries the player's name and the configured invitation event id; the eventId argument does
    /// not affect it.
    /// </summary>
    public void SendInviteMessage_KaKao( fcKaKaoInvitableFriendInfo inviteFriendInfo, int eventId = 0)
    {
        if ( inviteFriendInfo == null )
        {
            return;
        }

        if ( inviteFriendInfo._talkOSType == KaTalk_OSType.Unknown)
        {
            return;
        }

        var parameters = new Dictionary<string, object>();
        parameters.Add( "sender_name", fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.name );
        parameters.Add( "invitation_event_id", _invitation_event_id );

        fcKakao.p_instance.SendInvitableMessage_Kakao( inviteFriendInfo._kakaoProfile, _invitation_templete_id, parameters,_InviteSuccess_CallBack );
    }

    /// <summary>
    /// Stores the callback and asks the SDK for all invitation events; the result arrives in
    /// _LoadInvitationEvents_KaKao_callback.
    /// </summary>
    public void LoadInvitationEvents( System.Action callBack_success = null )
    {
        if ( fcKakao.p_instance == null )
        {
            return;
        }
        _LoadInvitation_CallBack = callBack_success;

        fcKakao.p_instance.LoadInvitationEvents( _LoadInvitationEvents_KaKao_callback );
    }
    #endregion ==== Public Function ====
    #region ==== InnBer Callback ====
    /// <summary>
    /// Searches only events already loaded by LoadInvitationEvents, returning the first match by
    /// id; the out value is null on failure.
    /// </summary>
    public bool TryGetKaKaoInvitationEvent( int eventId, out fcKaKaoInvitationEvent resultEvent )
    {
        resultEvent =  _kaKaoinvitationevents.Find( x => x._eventId == eventId );
        if ( resultEvent != null )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// On each successful send, it shows the localized success message and then reports the invited
    /// friend's uuid to the game server.
    /// </summary>
    void _InviteSuccess_CallBack( KGKakaoProfile user_profile )
    {
        fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText( "UI_KakaoInvite_Send_Success" ), fcE_MESSAGEBOX_TYPE.OK );

        fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_SetKakaoInviteEventReq( user_profile.uuid );

    }

    void _LoadInvitationJoiner_KaKao_callback( List<KGKakaoInvitationJoiner> Joiner )
    {
        foreach ( var each in Joiner )
        {
        }
    }

    /// <summary>
    /// Replaces the whole event list on each load rather than merging it, then picks the current
    /// event by the configured id.
    /// </summary>
    void _LoadInvitationEvents_KaKao_callback( List<KGKakaoInvitationEvent> eventlist )
    {
        _kaKaoinvitationevents.Clear();
        foreach ( var each in eventlist )
        {
            fcKaKaoInvitationEvent newEvent = new fcKaKaoInvitationEvent(each);
            _kaKaoinvitationevents.Add( newEvent );
        }
        _currentInviteEventInfo = _kaKaoinvitationevents.Find( x => x._eventId == _invitation_event_id );
        if (_currentInviteEventInfo != null )
        {
            _currentInviteEventInfo.PrintInfo();
        }else
        {
            foreach(var each in _kaKaoinvitationevents)
            {
                each.PrintInfo();
            }
        }
      
        // The stored callback runs once and is then cleared, so a later load without a callback
        // does not repeat it.
        if ( _LoadInvitation_CallBack != null )
        {
            _LoadInvitation_CallBack();
        }
        _LoadInvitation_CallBack = null;

    }

    /// <summary>
    /// Marks the recommended list complete once more entries were requested than exist. Example: 20
    /// per page against totalCount 35 gives 20 then 40, so the second page sets the flag. With
    /// totalCount exactly 40, 40 is not greater than 40, so a third request is still sent.
    /// </summary>
    void _GetRecommendInvitableList_KaKao_callback( int totalCount, List<KGKakaoProfile> kakaolist)
    {
        if ( _RecommendcurrentinvitableLimitCount > totalCount )
        {
            _RecommendinvitableFreindListGetAll = true;
        }
        // Overwritten by whichever list callback ran last, so it reflects only the most recent
        // response.
        _InvitableFrinedTotal = totalCount;
        foreach ( var each in kakaolist )
        {
            fcKaKaoInvitableFriendInfo addinfo = new fcKaKaoInvitableFriendInfo( each );
            addinfo._index = _InvitableFrinedIndex;
            _kaKaoRecommendInvitableFrinedInfos.Add( addinfo );
            // Recommended entries go into the combined list exposed through
            // p_KaKakaoInvitableFrinedInfo_CurrentAll.
            _kaKakaoInvitableFrinedInfo_CurrentAll.Add( addinfo );
            ++_InvitableFrinedIndex;
        }
        if ( _RecommendInvitableList_CallBack != null )
        {
            _RecommendInvitableList_CallBack();
        }
        _RecommendInvitableList_CallBack = null;
    }
    /// <summary>
    /// Uses the same "requested more than exist" rule as the recommended callback, but with its own
    /// running total and list.
    /// </summary>
    void _GetInvitableList_KaKao_callback( int totalCount, List<KGKakaoProfile> kakaolist )
    {
        if ( _currentinvitableLimitCount > totalCount )
        {
            _invitableFreindListGetAll = true;
        }
        _InvitableFrinedTotal = totalCount;
        List<object> temp = new List<object>();
        
        foreach ( var each in kakaolist )
        {
            fcKaKaoInvitableFriendInfo addinfo = new fcKaKaoInvitableFriendInfo(each);
            addinfo._index = _InvitableFrinedIndex;
            _kaKaoInvitableFrinedInfos.Add( addinfo );
            _kaKakaoInvitableFrinedInfo_CurrentAll.Add( addinfo );
            ++_InvitableFrinedIndex;
            temp.Add( each );
        }

        if ( _InvitableList_CallBack != null )
        {
            _InvitableList_CallBack();
        }
        _InvitableList_CallBack = null;
    }
    #endregion ==== InnBer Callback ====
}

/*
 * Applies ranking board replies from the server. One notify message stores the weekday and the
 * world boss key. Each board reply copies a fixed block of entries in SetData. Its Update clears
 * the matching board in fcPlayerInfo, refills it from entries whose _player_no is above zero, and
 * then points the shared hero ranking popup at that board. The server-wide boards open the popup
 * if needed and also send the player's own rank. The buddy outpost board only retargets the popup.
 */
using UnityEngine;

// 랭킹보드 베이스정보
public class alnoDex_Packet_NotifyRankingBoardBaseInfoAck : fcGameMessage
{
    /// <summary>
    /// Stored into outpostInfo.wday by Update, where the outpost ranking reads its weekday.
    /// </summary>
    private byte _wday;
    /// <summary>
    /// Written into the battle manager's worldBossInfo, so later world boss handling uses this key.
    /// </summary>
    private ushort _boss_key;

    public alnoDex_Packet_NotifyRankingBoardBaseInfoAck()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_NotifyRankingBoardBaseInfoAck pPacket = new fcPacket_NotifyRankingBoardBaseInfoAck();
        pPacket.ByteToPacket(pData);

        _wday = pPacket.wday;
        _boss_key = pPacket.boss_key;
    }

    public override bool Update()
    {
        // 요일정보 의뢰 랭킹에 저장
        fcPlayerInfo.Instance.outpostInfo.wday = _wday;

        // 월드 보스 키값 저장
        fcBattleManager.Instance.worldBossInfo._boss_key = _boss_key;

        return false;
    }
}

// 의뢰 랭킹보드 정보
public class alnoDex_Packet_GetOutpostRankingBoardInfoAck : fcGameMessage
{
    private int _result;
    private byte _wday;
    private int _player_rank;
    /// <summary>
    /// Always 100 slots, matching the block copied in SetData; unused slots are expected to carry a
    /// player number of 0.
    /// </summary>
    private OutpostRankingBoardInfo[] _outpost_ranking_board_info = new OutpostRankingBoardInfo[100];

    public alnoDex_Packet_GetOutpostRankingBoardInfoAck()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetOutpostRankingBoardInfoAck pPacket = new fcPacket_GetOutpostRankingBoardInfoAck();
        pPacket.ByteToPacket(pData);

        _result = pPacket.result;
        _wday = pPacket.wday;

        for(int i=0; i<100; ++i)
        {
            _outpost_ranking_board_info[i] = pPacket.outpost_ranking_board_info[i];
        }

        _player_rank = pPacket.player_rank;
    }

    public override bool Update()
    {
        // 의뢰 랭킹보드 초기화
        fcPlayerInfo.Instance.ClearOutpostRankingData(false);

        for(int i=0; i<_outpost_ranking_board_info.Length; ++i)
        {
            // Skips empty slots. A reply with 12 ranked players fills slots 0 to 11, and the
            // remaining 88 are ignored.
            if( _outpost_ranking_board_info[i]._player_no > 0 )
            {
                fcPlayerInfo.Instance.AddOutpostRankingData(_outpost_ranking_board_info[i], false);
            }
        }

        // A popup that is missing or hidden is opened straight onto the outpost board. An already
        // visible popup is switched to it through SET_RANK_TYPE instead, so it is not opened
        // twice.
        fcUI_HeroRankingPopup pUI = fcUIManager.Instance.GetUI<fcUI_HeroRankingPopup>(fcE_UI_Type.Popup_Common_HeroRanking);

        if(pUI == null || !pUI.IsActiveSelf)
            fcUIManager.Instance.OpenUI(fcE_UI_Type.Popup_Common_HeroRanking, (int)fcE_RANKING_BOARD_TYPE.OUTPOST_MY_SERVER_ALL, fcE_Canvas_SortOrder.Popup);
        else
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_HeroRanking, (int)fcE_HERO_RANKING_MESSAGE.SET_RANK_TYPE, (int)fcE_RANKING_BOARD_TYPE.OUTPOST_MY_SERVER_ALL);
            
            
        // Sent after the open-or-switch step so the popup exists when it receives the player's own
        // rank.
        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_HeroRanking, (int)fcE_HERO_RANKING_MESSAGE.SET_MY_RANK, _player_rank);

        return false;
    }
}

// 투기장 랭킹보드 정보
public class alnoDex_Packet_GetArenaRankingBoardInfoAck : fcGameMessage
{
    private int _result;
    private int _player_rank;
    /// <summary>
    /// Holds 100 slots copied whole from the packet; Update filters out empty ones.
    /// </summary>
    private ArenaRankingBoardInfo[] _arena_ranking_board_info = new ArenaRankingBoardInfo[100];

    public alnoDex_Packet_GetArenaRankingBoardInfoAck()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetArenaRankingBoardInfoAck pPacket = new fcPacket_GetArenaRankingBoardInfoAck();
        pPacket.ByteToPacket(pData);

        _result = pPacket.result;

        for (int i = 0; i < 100; ++i)
        {
            _arena_ranking_board_info[i] = pPacket.arena_ranking_board_info[i];
        }

        _player_rank = pPacket.player_rank;
    }

    public override bool Update()
    {
        // 투기장 랭킹보드 초기화
        fcPlayerInfo.Instance.lstArenaRankingBoard.Clear();

        for (int i = 0; i < _arena_ranking_board_info.Length; ++i)
        {
            // Only entries with a positive player number reach lstArenaRankingBoard.
            if (_arena_ranking_board_info[i]._player_no > 0)
            {
                fcPlayerInfo.Instance.lstArenaRankingBoard.Add(_arena_ranking_board_info[i]);
            }
        }

        fcUI_HeroRankingPopup pUI = fcUIManager.Instance.GetUI<fcUI_HeroRankingPopup>(fcE_UI_Type.Popup_Common_HeroRanking);

        // Same open-or-switch pattern as the outpost board, using the arena board type.
        if (pUI == null || !pUI.IsActiveSelf)
            fcUIManager.Instance.OpenUI(fcE_UI_Type.Popup_Common_HeroRanking, (int)fcE_RANKING_BOARD_TYPE.ARENA_MY_SERVER_ALL, fcE_Canvas_SortOrder.Popup);
        else
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_HeroRanking, (int)fcE_HERO_RANKING_MESSAGE.SET_RANK_TYPE, (int)fcE_RANKING_BOARD_TYPE.ARENA_MY_SERVER_ALL);

        // Sends the player's arena rank once the popup has been opened or switched.
        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_HeroRanking, (int)fcE_HERO_RANKING_MESSAGE.SET_MY_RANK, _player_rank);

        return false;
    }
}

// 월드보스 랭킹보드 정보
public class alnoDex_Packet_GetWorldBossRankingBoardInfoAck : fcGameMessage
{
    private int _result;
    /// <summary>
    /// Parsed but not used by Update; the boss key in use comes from the notify message.
    /// </summary>
    private ushort _boss_key;
    private int _player_rank;
    private WorldBossRankingBoardInfo[] _world_boss_ranking_board_info = new WorldBossRankingBoardInfo[100];

    public alnoDex_Packet_GetWorldBossRankingBoardInfoAck()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetWorldBossRankingBoardInfoAck pPacket = new fcPacket_GetWorldBossRankingBoardInfoAck();
        pPacket.ByteToPacket(pData);

        _result = pPacket.result;
        _boss_key = pPacket.boss_key;

        for (int i = 0; i < 100; ++i)
        {
            _world_boss_ranking_board_info[i] = pPacket.world_boss_ranking_board_info[i];
        }

        _player_rank = pPacket.player_rank;
    }

    public override bool Update()
    {
        // 월드보스 랭킹보드 초기화
        fcPlayerInfo.Instance.ClearWorldBossRankingData(false);

        for (int i = 0; i < _world_boss_ranking_board_info.Length; ++i)
        {
            if (_world_boss_ranking_board_info[i]._player_no > 0)
            {
                fcPlayerInfo.Instance.AddWorldBossRankingData(_world_boss_ranking_board_info[i], false);
            }
        }

        fcUI_HeroRankingPopup pUI = fcUIManager.Instance.GetUI<fcUI_HeroRankingPopup>(fcE_UI_Type.Popup_Common_HeroRanking);

        // Opens or retargets the popup onto the world boss board in the same way as the other
        // server-wide boards.
        if (pUI == null || !pUI.IsActiveSelf)
            fcUIManager.Instance.OpenUI(fcE_UI_Type.Popup_Common_HeroRanking, (int)fcE_RANKING_BOARD_TYPE.WORLD_MY_SERVER_ALL, fcE_Canvas_SortOrder.Popup);
        else
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_HeroRanking, (int)fcE_HERO_RANKING_MESSAGE.SET_RANK_TYPE, (int)fcE_RANKING_BOARD_TYPE.WORLD_MY_SERVER_ALL);

        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_HeroRanking, (int)fcE_HERO_RANKING_MESSAGE.SET_MY_RANK, _player_rank);

        return false;
    }
}

// 모험가 레벨 랭킹보드 정보
public class alnoDex_Packet_GetPlayerLevelRankingBoardInfoAck : fcGameMessage
{
    private int _result;
    private int _player_rank;
    private PlayerLevelRankingBoardInfo[] _player_level_ranking_board_info = new PlayerLevelRankingBoardInfo[100];

    public alnoDex_Packet_GetPlayerLevelRankingBoardInfoAck()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetPlayerLevelRankingBoardInfoAck pPacket = new fcPacket_GetPlayerLevelRankingBoardInfoAck();
        pPacket.ByteToPacket(pData);

        _result = pPacket.result;

        for (int i = 0; i < 100; ++i)
        {
            _player_level_ranking_board_info[i] = pPacket.player_level_ranking_board_info[i];
        }

        _player_rank = pPacket.player_rank;
    }

    public override bool Update()
    {
        // 모험가 레벨 랭킹보드 초기화
        fcPlayerInfo.Instance.lstAdventurerRankingBoard.Clear();

        for (int i = 0; i < _player_level_ranking_board_info.Length; ++i)
        {
            if (_player_level_ranking_board_info[i]._player_no > 0)
            {
                fcPlayerInfo.Instance.lstAdventurerRankingBoard.Add(_player_level_ranking_board_info[i]);
            }
        }

        fcUI_HeroRankingPopup pUI = fcUIManager.Instance.GetUI<fcUI_HeroRankingPopup>(fcE_UI_Type.Popup_Common_HeroRanking);

        // Opens or switches the popup to the adventurer board before its rank is sent.
        if (pUI == null || !pUI.IsActiveSelf)
            fcUIManager.Instance.OpenUI(fcE_UI_Type.Popup_Common_HeroRanking, (int)fcE_RANKING_BOARD_TYPE.ADVENTURER, fcE_Canvas_SortOrder.Popup);
        else
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_HeroRanking, (int)fcE_HERO_RANKING_MESSAGE.SET_RANK_TYPE, (int)fcE_RANKING_BOARD_TYPE.ADVENTURER);


        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_HeroRanking, (int)fcE_HERO_RANKING_MESSAGE.SET_MY_RANK, _player_rank);

        return false;
    }
}

// 친구 의뢰 랭킹보드 정보
public class alnoDex_Packet_GetBuddyOutpostRankingBoardInfoAck : fcGameMessage
{
    private int _result;
    private byte _wday;
    /// <summary>
    /// Fifty slots, half the size of the server-wide outpost board.
    /// </summary>
    private OutpostRankingBoardInfo[] _outpost_ranking_board_info = new OutpostRankingBoardInfo[50];

    public alnoDex_Packet_GetBuddyOutpostRankingBoardInfoAck()
    {

    }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetBuddyOutpostRankingBoardInfoAck pPacket = new fcPacket_GetBuddyOutpostRankingBoardInfoAck();
        pPacket.ByteToPacket(pData);

        _result = pPacket.result;
        _wday = pPacket.wday;

        for (int i = 0; i < 50; ++i)
        {
            _outpost_ranking_board_info[i] = pPacket.outpost_ranking_board_info[i];
        }
    }

    public override bool Update()
    {
        // 친구 의뢰 랭킹보드 초기화
        fcPlayerInfo.Instance.ClearOutpostRankingData(true);

        for (int i = 0; i < _outpost_ranking_board_info.Length; ++i)
        {
            if (_outpost_ranking_board_info[i]._player_no > 0)
            {
                fcPlayerInfo.Instance.AddOutpostRankingData(_outpost_ranking_board_info[i], true);
            }
        }

        // Unlike the server-wide boards, this only retargets an existing popup, with an extra true
        // argument, and sends no rank of its own.
        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_HeroRanking, (int)fcE_HERO_RANKING_MESSAGE.SET_RANK_TYPE, (int)fcE_RANKING_BOARD_TYPE.OUTPOST_MY_SERVER_BUDDY, true);

        return false;
    }
}

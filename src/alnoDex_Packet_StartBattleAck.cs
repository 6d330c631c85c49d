/*
 * Handles the server's answer to a battle start request and the battle-room hero packets.
 * StartBattleAck maps a nonzero result to a text key and stops any repeat battle. On success it
 * stores the stage key, wave and speed, then queues an alnoDex_BattleLoadingAck. That message's
 * Update first resets battle state and switches or restarts the stage, then waits for the loading
 * scene. The hero-list, create, transform and respawn messages decode hero records in SetData and
 * create characters through fcBattleManager in Update.
 */
using UnityEngine;
using System.Collections.Generic;

//-------------------------------------------------------------------------------------------------
//-------------------------------------------------------------------------------------------------
/// <summary>
/// 게임 시작에 대한 응답.
/// </summary>
public class alnoDex_Packet_StartBattleAck : fcGameMessage
{
    /// <summary>
    /// Raw result. 0 is success, and any other value is read as START_BATTLE_ACK_TYPE.
    /// </summary>
    byte _result;
    int _stageKey;
    /// <summary>
    /// True only when the packet's create_golden_frog value is exactly 1. It is passed on to the
    /// loading message.
    /// </summary>
    bool _is_golden_frog = false;
    int _current_wave_index;
    BATTLE_SPEED_TYPE _speedType;
    
	//-------------------------------------------------------------------------------------------------
	public					alnoDex_Packet_StartBattleAck() {}

	//-------------------------------------------------------------------------------------------------
	public	override		void	SetData(byte[] pData)
	{
		fcPacket_StartBattleAck     packet	= new fcPacket_StartBattleAck(); packet.ByteToPacket(pData);
        _result     = packet.result;
        _stageKey   = packet.stage_key;
        _is_golden_frog = packet.create_golden_frog == 1;
        _current_wave_index = packet.current_wave_index;
        _speedType  = (BATTLE_SPEED_TYPE)packet.battle_speed_type;
    }

    //-------------------------------------------------------------------------------------------------
    public	override		bool	Update()
	{
        // Any nonzero result takes the error path and returns before loginStep or any stage state
        // changes.
        if (0 != _result)
        {
            string result = string.Empty;

            // Each case picks a text key for GetText. Codes without their own case use
            // SYSTEM_BATTLESTART_ERR.
            switch ((START_BATTLE_ACK_TYPE)_result)
            {
                case START_BATTLE_ACK_TYPE.INVALID_STAGE:
                    result = "SYSTEM_BATTLESTART_ERR1";
                    break;
                case START_BATTLE_ACK_TYPE.INVALID_GUILDBATTLE_BOSS_ORDER:
                    result = "SYSTEM_BATTLESTART_ERR3";
                    break;
                case START_BATTLE_ACK_TYPE.INVALID_GUILD_BATTLE_START:
                    result = "SYSTEM_BATTLESTART_ERR4";
                    break;
                case START_BATTLE_ACK_TYPE.INVALID_ARENA_START:
                    result = "SYSTEM_BATTLESTART_ERR2";
                    break;
                // Besides setting the text key, this case also sends Popup_Common_StageInfo the
                // values 2 and 1.
                case START_BATTLE_ACK_TYPE.INVALID_USE_PRESET:
                    result = "PlayerTalentPopup_NotUsablePreset";
                    fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Common_StageInfo, 2, 1);
                    break;
                default:
                    result = "SYSTEM_BATTLESTART_ERR";
                    break;
            }

            // After the box is requested, a running repeat battle (info present and type not None)
            // is stopped by sending RepeatBattleReq with None for the currently selected stage
            // key.
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText(result, true),
                fcE_MESSAGEBOX_TYPE.OK);

            // 반복전투 정지1
            {
                // 반복 전투 정지.
                if (fcSingleton<fcPlayerInfo>.Instance._repeat_battle_info != null && (REPEATE_BATTLE_TYPE)fcSingleton<fcPlayerInfo>.Instance._repeat_battle_info._repeat_battle_type != REPEATE_BATTLE_TYPE.None)
                {
                    // 게임 서버로 서버도 정지 요청함.
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.RepeatBattleReq(REPEATE_BATTLE_TYPE.None, 0, fcSingleton<fcBattleManager>.Instance.SelectStageKey);
                }
            }

            return false;
        }

        // Success marks the login sequence Done before the loading message is queued.
        fcGameManager.loginStep = fcGameManager.LoginStep.Done;

        fcSingleton<fcBattleManager>.Instance.SetLastPlayStageKey(_stageKey);
        fcSingleton<fcStageManager>.Instance.SetWave(_current_wave_index);
        fcSingleton<fcBattleManager>.Instance.SetBattleSpeedType(_speedType, StageType.Normal);
        // restart is true when the current scene is already BattleScene, so loading restarts in
        // place. Otherwise the loading message changes scene first.
        fcSingleton<fcGameMessageManager>.Instance.AddMessage(new alnoDex_BattleLoadingAck(_stageKey, fcE_GAME_SCENE_TYPE.BattleScene == fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType, _is_golden_frog));

        return false;
	}
}

/// <summary>
/// Loads a battle stage across more than one Update call. _state starts at Loading: the first call
/// resets state, switches the stage and moves to PostLoading. Later calls wait for the loading
/// scene to finish before ending.
/// </summary>
public class alnoDex_BattleLoadingAck : fcGameMessage
{
    /// <summary>
    /// Loading is the first member, so a new instance's _state is Loading without being set in the
    /// constructor.
    /// </summary>
    private enum State
    {
        Loading,
        PostLoading,
    }

    private int _stage_key;
    /// <summary>
    /// True when the battle scene was already active when the start reply arrived.
    /// </summary>
    private bool _is_restart;
    private State _state;
    private bool _is_golden_frog;

    public alnoDex_BattleLoadingAck(int stage_key, bool restart, bool golden_frog = false)
    {
        _stage_key = stage_key;
        _is_restart = restart;
        _is_golden_frog = golden_frog;
    }

    public override bool Update()
    {
        switch (_state)
        {
            case State.Loading:
                {
                    // Sets the inherited _delay_time to 0.5 on the Loading pass.
                    _delay_time = 0.5f;
                    
                    // Battle state is cleared before any of the new stage's data is applied.
                    fcSingleton<fcBattleManager>.Instance.Clear();
                                        
                    // The lookup may return null. The stage type and minimap reset inside the
                    // block below apply only when data is found.
                    fcDataInfoStage stage_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>(_stage_key, fcE_DATAINFO_TYPE.Stage);
                    if (stage_data != null)
                    {
                        // Set here so CreateContentsRewardInfo further down receives this stage's
                        // type.
                        fcSingleton<fcBattleManager>.Instance.currentStageType = stage_data._stageType;
                        // 전투 시작을 할때 전투 종류에 따라 LastStateKey를 지우기 위해서 clearType을 저장합니다
                        fcSingleton<fcBattleManager>.Instance.SetPrevPlayedStageType();
                        // For any stage type other than RegionBoss, the saved minimap boss stage
                        // key is reset to 0.
                        if (stage_data._stageType != StageType.RegionBoss) fcSingleton<fcPlayerInfo>.Instance._lastMiniMapInfo_StageBoss.SetStageKey(0);
                    }

                    // Must be computed before SetSelectStageKey below, because it compares the
                    // previously selected stage with the new one. A restart into stage 101 after
                    // stage 100 gives true; restarting stage 100 again gives false.
                    bool bStageChange = _is_restart && fcSingleton<fcBattleManager>.Instance.selectStageData._key != _stage_key;
                    // True only for a restart into a different tutorial stage that has a start
                    // cutscene. It suppresses the stage sound on the restart path.
                    bool bEnterButtonState = bStageChange && stage_data._stageType == StageType.Tutorial && stage_data._startCutscene != string.Empty;

                    fcSingleton<fcBattleManager>.Instance.SetSelectStageKey(_stage_key);

                    // Restores a time scale of 1 whatever the previous value was.
                    Time.timeScale = 1f;

                    // All popups, the nickname window and the battle menu are closed before the
                    // stage switch. The menu is closed only if the battle UI and its menu exist.
                    fcSingleton<fcUIManager>.Instance.CloseAllPopUpUI();
                    
                    fcSingleton<fcUIManager>.Instance.CloseNickNameWindow();

					if (fcBattleUIManager.instance != null && fcBattleUIManager.instance.scBattleMenu != null)
					{
						fcBattleUIManager.instance.scBattleMenu.CloseMenu();
					}

                    // A restart stays in the current scene: the result BGM stops, and the stage
                    // sound plays unless bEnterButtonState is set. A first entry changes scene and
                    // loads the stage instead.
                    if (_is_restart)
                    {
                        // 리스타트
                        // 튜토리얼 진입 버튼 사운드는 예외 처리
                        fcSingleton<fcStageManager>.Instance.StopBattleResultBGM();
                        if (!bEnterButtonState)
                        {
                            fcSingleton<fcStageManager>.Instance.PlayStageSound();
                        }

                        // On a restart into a WorldBoss stage, its battle UI is reset.
                        if (stage_data._stageType == StageType.WorldBoss)
                        {
                            fcBattleUIManager.instance.ResetWorldBossUi();                            
                        }
                    }
                    else
                    {
                        // 최초진입
                        fcSingleton<fcGameManager>.Instance.ChangeScene(fcE_GAME_SCENE_TYPE.BattleScene);
                        // The change to BattleScene is requested before LoadStage is called for
                        // the same key.
                        fcSingleton<fcStageManager>.Instance.LoadStage(_stage_key);
                    }

                    // Runs on both paths, with the golden frog flag from the start reply.
                    fcSingleton<fcStageManager>.Instance.ChangeStage(_stage_key, _is_golden_frog);

                    // The reward info is made for the current stage type. When one is returned,
                    // its integer parameter is set to the stage key.
                    fcContentRewardInfo reward_info = fcSingleton<fcUIManager>.Instance.CreateContentsRewardInfo(fcSingleton<fcBattleManager>.Instance.currentStageType);
                    if(reward_info != null)
                        reward_info._int_param = _stage_key;

                    // Set before returning true, so the next Update takes the PostLoading branch
                    // instead of repeating the reset.
                    _state = State.PostLoading;
                }
                return true;

            case State.PostLoading:
                {
                    // While the loading scene is still in SceneLoading, returning true keeps the
                    // message waiting. The state is checked again on each later call.
                    if (fcUI_LoadingSceneManager.instance.p_state == fcUI_LoadingSceneManager.State.SceneLoading)
                        return true;

                    // Only a first entry sends Battle_Scene_StartPrefareLoad with the stage key. A
                    // restart finishes without it.
                    if (!_is_restart)
                    {
                        // 배경로드 Sync로 호출 PrefareLoad_Stage()
                        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_Scene_StartPrefareLoad){_data_int1 = _stage_key});
                    }
                }
                break;
        }

        // Reached once PostLoading gets past the wait, which ends the message.
        return false;
    }
}

/// <summary>
/// sp1으로부터 Hero 정보 리스트
/// </summary>
public class alnoDex_Packet_BattleRoomHeroListAck : fcGameMessage
{
    /// <summary>
    /// Set only when send_complete is 1, so skill slot setup and the HP bar refresh run only for
    /// the packet flagged complete.
    /// </summary>
    private bool _is_complete = false;
    private List<BattleRoomHeroInfo> _hero_info_list = new List<BattleRoomHeroInfo>();

    //-------------------------------------------------------------------------------------------------
    public					alnoDex_Packet_BattleRoomHeroListAck() {}

    public	override	bool	p_is_battle_message { get { return true; } }

	//-------------------------------------------------------------------------------------------------
	public	override	    void	SetData(byte[] pData)
	{
		// Registration by stage type happens here as each record is read, before Update creates
		// any characters.
		fcPacket_BattleRoomHeroListAck	packet = new fcPacket_BattleRoomHeroListAck(); packet.ByteToPacket(pData);
        
        _is_complete = (packet.send_complete == 1);

        /// heroinfo
        for (int i = 0; i < (int)packet.info_count; ++i)
        {
            BattleRoomHeroInfo hero_info = packet.heroinfo[i];

            _hero_info_list.Add(hero_info);

            // Each record is also registered by stage type. Arena, Buddy and GuildBattle keep
            // nonzero hero numbers in the reconnect spawn list and count opposing heroes in the
            // arena spawn index. Adventure and WorldBoss only keep the hero numbers. Tutorial
            // builds a local hero, and other types only store the record.
            switch (fcSingleton<fcBattleManager>.Instance.currentStageType)
            {
                case StageType.Arena:
                case StageType.Buddy:
                case StageType.GuildBattle:
                    {
                        if (hero_info.hero_no > 0)
                            fcSingleton<fcPlayerInfo>.Instance._lstReconnect_HeroSpawnComplete.Add(hero_info.hero_no);

                        // Team types are compared, not raw team ids, so different ids with the
                        // same team type do not count as opponents.
                        if (fcBattleManager.GetTeamType(hero_info.team_id) != fcBattleManager.GetTeamType(fcSingleton<fcBattleManager>.Instance.myTeamId))
                        {
                            fcSingleton<fcPlayerInfo>.Instance.arenaBattleInfo._arenaReconnect_SpawnIndex++;
                        }
                    }
                    break;

                case StageType.Adventure:
                case StageType.WorldBoss:
                    {
                        if (hero_info.hero_no > 0)
                            fcSingleton<fcPlayerInfo>.Instance._lstReconnect_HeroSpawnComplete.Add(hero_info.hero_no);
                    }
                    break;

                case StageType.Tutorial:
                    {
                        HeroInfo player_hero_info = new HeroInfo();
                        player_hero_info.level = hero_info.level;
                        player_hero_info.hero_key = (ushort)hero_info.hero_key;
                        player_hero_info.grade = 1;
                        // Tutorial heroes get numbers counting down from ulong.MaxValue by index.
                        // Index 0 gets MaxValue and index 2 gets MaxValue - 2, so heroes from one
                        // packet do not share a number.
                        player_hero_info.hero_no = ulong.MaxValue - (ulong)i;
                        
                        hero_info.hero_no = player_hero_info.hero_no;
                               
                        fcSingleton<fcPlayerInfo>.Instance.AddHeroInfo(player_hero_info);
                        // Placed in deck 0 at the record's index, after being added to the
                        // player's hero list.
                        fcSingleton<fcPlayerInfo>.Instance.SetOnHeroDeck(0, i, player_hero_info);

                        // The tutorial condition is checked again after each tutorial hero is
                        // added.
                        fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.HeroInfo_HasHero);
                    }
                    break;
            }
        }
	}
	
	//-------------------------------------------------------------------------------------------------
	public	override		bool	Update()
	{
        // 영웅 생성
        for (int i = 0; i < _hero_info_list.Count; ++i)
        {
            // Creates one character per stored record. The returned character is not used.
            fcCharacter character = fcSingleton<fcBattleManager>.Instance.CreateChacter(_hero_info_list[i]);
        }

        if (_is_complete)
        {
            // Skill slots are set up only on the complete packet, after that packet's characters
            // have been created.
            fcSingleton<fcUIManager>.Instance._BattleUISkillManager.InitializeHeroSkillSlot();
            
            fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_UI_TeamHpBarUpdate));
        }

		return false;
	}
}

/// <summary>
/// 소환 CreateHero
/// </summary>
public class alnoDex_fcPacket_BattleRoomCreateHeroAck : fcGameMessage
{
    /// <summary>
    /// Filled from the packet record through Copy in SetData.
    /// </summary>
    private BattleRoomHeroInfo heroinfo = new BattleRoomHeroInfo();

    //-------------------------------------------------------------------------------------------------
    public					alnoDex_fcPacket_BattleRoomCreateHeroAck() {}

    public	override	bool	p_is_battle_message { get { return true; } }

	//-------------------------------------------------------------------------------------------------
	public	override	    void	SetData(byte[] pData)
	{
		fcPacket_BattleRoomCreateHeroAck	packet = new fcPacket_BattleRoomCreateHeroAck(); packet.ByteToPacket(pData);

        heroinfo.Copy(packet.heroinfo);
	}
	
	//-------------------------------------------------------------------------------------------------
	public	override	    bool	Update()
	{
        // 영웅 생성
        fcCharacter character = fcSingleton<fcBattleManager>.Instance.CreateChacter(heroinfo);
        // All spawn feedback is skipped when CreateChacter returns null. The HP bar refresh at the
        // end still runs.
        if (null != character)
        {
            // Stages where a spawn shows the visual effect: every hero in Arena, Buddy,
            // GuildBattle and WorldBoss, but only own-team heroes in Adventure.
            bool isSpawnEventHero = StageType.Arena == fcSingleton<fcBattleManager>.Instance.currentStageType
                || StageType.Buddy == fcSingleton<fcBattleManager>.Instance.currentStageType
                || StageType.GuildBattle == fcSingleton<fcBattleManager>.Instance.currentStageType
                || StageType.WorldBoss == fcSingleton<fcBattleManager>.Instance.currentStageType
                || (StageType.Adventure == fcSingleton<fcBattleManager>.Instance.currentStageType && character.isOurTeam);

            // Only the Create type gets UI handling. Summon and Illusion do nothing in this
            // switch.
            switch (character.characterInfo.p_Character_create_type)
            {
                case HERO_CREATE_TYPE.Create:
                    {
                        switch(fcSingleton<fcBattleManager>.Instance.currentStageType)
                        {
                            case StageType.Buddy:
                            case StageType.GuildBattle:    //_자기편생성_소환사이펙트발동.
                            case StageType.Arena:
                                {
                                    // Own-team heroes play the spawn animation by hero number.
                                    // Enemy heroes are handed to the battle UI by hero key.
                                    if (character.isOurTeam)
                                    {
                                        fcBattleUIManager.instance.PlayAnimationSpawnHero(heroinfo.hero_no);
                                    }
                                    else
                                    {
                                        fcBattleUIManager.instance.SetAtenaSpawnEnemyByHeroKey(heroinfo.hero_key);
                                    }
                                }
                                break;

                            // Other stage types refresh the skill button for this character and
                            // send Panel_Battle_UI the value 1.
                            default :
                                fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_UI_HeroSkillButtonUpdate){_data_object = character});
                                fcUIManager.SendUIMessage(fcE_UI_Type.Panel_Battle_UI, 1);
                                break;                                
                        }                        
                    }
                    break;

                case HERO_CREATE_TYPE.Summon:
                    {
                    }
                    break;
                case HERO_CREATE_TYPE.Illusion:
                    {

                    }
                    break;
            }


            // The spawn sound and effect need both a stopped cutscene state and a stage where
            // spawns show the effect.
            if (fcSingleton<fcCutsceneManager>.Instance.isStop && isSpawnEventHero)
            {//_비주얼 소환팩트.
                fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.HERO_SPAWN, true, 1f, false);
                fcSingleton<fcEffectManager>.Instance.CreateEffect(fcE_EFFECT_TYPE.HeroSpawn, character.p_position);
            }
        }

        // Sent for every packet, even when no character was created.
        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_UI_TeamHpBarUpdate));

        return false;
	}
}

/// <summary>
/// Hero 교체에 대한 응답.
/// </summary>
public class alnoDex_fcPacket_BattleRoomTransformHeroAck : fcGameMessage
{
    private BattleRoomHeroInfo heroinfo = new BattleRoomHeroInfo();

    //-------------------------------------------------------------------------------------------------
    public					alnoDex_fcPacket_BattleRoomTransformHeroAck() {}

    public	override	bool	p_is_battle_message { get { return true; } }

	//-------------------------------------------------------------------------------------------------
	public	override	    void	SetData(byte[] pData)
	{
		fcPacket_BattleRoomTransformHeroAck	packet = new fcPacket_BattleRoomTransformHeroAck(); packet.ByteToPacket(pData);
        heroinfo.Copy(packet.heroinfo);
	}
	
	//-------------------------------------------------------------------------------------------------
	public	override	    bool	Update()
	{
        // The old character with this hero number is destroyed first, so its replacement, created
        // from the same info, does not exist alongside it.
        fcSingleton<fcBattleManager>.Instance.DestroyCharacter(heroinfo.hero_no);

        // 영웅 생성
        fcCharacter character = fcSingleton<fcBattleManager>.Instance.CreateChacter(heroinfo);
        
        // Unlike the create reply, sound and effect play here without checking the cutscene state
        // or stage type.
        if (null != character)
        {
            fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_UI_HeroSkillButtonUpdate){_data_object = character});
            fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.HERO_SPAWN, true, 1f, false);
            fcSingleton<fcEffectManager>.Instance.CreateEffect(fcE_EFFECT_TYPE.HeroSpawn, character.p_position);
        }

        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_UI_TeamHpBarUpdate));

        return false;
	}
}


/// <summary>
/// Hero 부활을 통한 소환.
/// </summary>
public class alnoDex_Packet_BattleRoomRespawnHeroListAck : fcGameMessage
{
    private bool _is_complete = false;
    private List<BattleRoomHeroInfo> _hero_info_list = new List<BattleRoomHeroInfo>();

    //-------------------------------------------------------------------------------------------------
    public					alnoDex_Packet_BattleRoomRespawnHeroListAck() {}

    public	override	bool	p_is_battle_message { get { return true; } }

	//-------------------------------------------------------------------------------------------------
    public override void SetData(byte[] pData)
    {
        fcPacket_BattleRoomRespawnHeroListAck packet = new fcPacket_BattleRoomRespawnHeroListAck(); packet.ByteToPacket(pData);

        // Only a packet with send_complete equal to 1 triggers the monster removal in Update.
        _is_complete = (packet.send_complete == 1);

        /// heroinfo
        for (int i = 0; i < (int)packet.info_count; ++i)
        {
            // Records are only stored here. Unlike the hero list reply, no reconnect lists or
            // tutorial data are touched.
            _hero_info_list.Add(packet.heroinfo[i]);
        }
    }
	
	//-------------------------------------------------------------------------------------------------
    public override bool Update()
    {
        for (int i = 0; i < _hero_info_list.Count; ++i)
        {
            fcCharacter character = fcSingleton<fcBattleManager>.Instance.CreateChacter(_hero_info_list[i]);
        }

        // Monsters are destroyed after this packet's heroes are created, and only on the complete
        // packet.
        if (_is_complete)
        {
            // 원래 있던 타겟 몬스터들 제거.
            fcSingleton<fcBattleManager>.Instance.DestroyMonster();
           
            fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_UI_TeamHpBarUpdate));
        }

        return false;
    }
}

/// <summary>
/// alnoDex_Packet_MovePathAck
/// </summary>
public class alnoDex_Packet_MovePathAck : fcGameMessage
{
	//-------------------------------------------------------------------------------------------------
    public					alnoDex_Packet_MovePathAck() {}
	
	//-------------------------------------------------------------------------------------------------
	public	override	    void	SetData(byte[] pData)
	{
	}
	
	//-------------------------------------------------------------------------------------------------
	public	override	    bool	Update()
	{
		// The packet data is ignored entirely, and the message does nothing when processed.
		return false;
	}
}

/*
 * Builds battle requests and sends them to the server, and maps the server's battle
 * acknowledgement types to new message objects. The requests cover starting normal, tutorial and
 * training battles, moving heroes, picking targets, using skills, pausing, repeating, retreating,
 * changing speed and exiting. Most request methods use only their arguments; the start and
 * auto-play requests also read fcBattleManager state. The normal and training start requests also
 * write the chosen preset back to fcPlayerInfo before sending. Integer arguments are narrowed to
 * the packet's byte or ushort fields by plain casts, and booleans go out as 1 or 0 bytes.
 */
using System.Net.Sockets;
using UnityEngine;

// 전투 관련 패킷 핸들러
public class fcPacketHandler_Battle : fcPacketHandler
{
    /// <summary>
    /// 패킷에 해당하는 프로그램 메시지를 찾아서 반환한다.
    /// </summary>
    /// <param name="eType"></param>
    /// <returns></returns>
    public override fcGameMessage FindPacketMessage(fcPacketType eType)
    {
        // Remains null for any eType not covered by a case below, and that null is what the caller
        // receives.
        fcGameMessage pkMsg = null;

        // Each listed type maps one-to-one to its own message class, and a new instance is
        // constructed per call.
        switch (eType)
        {
            case fcPacketType.Packet_StartBattleAck:
                {
                    pkMsg = new alnoDex_Packet_StartBattleAck();
                }
                break;

            case fcPacketType.Packet_BattleRoomHeroListAck:
                {
                    pkMsg = new alnoDex_Packet_BattleRoomHeroListAck();
                }
                break;

            case fcPacketType.Packet_BattleRoomRespawnHeroListAck:
                {
                    pkMsg = new alnoDex_Packet_BattleRoomRespawnHeroListAck();
                }
                break;

            case fcPacketType.Packet_MovePathAck:
                {
                    pkMsg = new alnoDex_Packet_MovePathAck();
                }
                break;          

            case fcPacketType.Packet_HeroStateInfoAck:
                {
                    pkMsg = new alnoDex_Packet_HeroStateInfoAck();
                }
                break;

            case fcPacketType.Packet_HeroStateInfoPathAck:
                {
                    pkMsg = new alnoDex_Packet_HeroStateInfoPathAck();
                }
                break;

            case fcPacketType.Packet_AttackInfoAck:
                {
                    pkMsg = new alnoDex_Packet_AttackInfoAck();
                }
                break;

            case fcPacketType.Packet_AbnormalInfoAck:
                {
                    pkMsg = new alnoDex_Packet_AbnormalInfoAck();
                }
                break;

            case fcPacketType.Packet_AbnormalInfoListAck:
                {
                    pkMsg = new alnoDex_Packet_AbnormalInfoListAck();
                }
                break;

            case fcPacketType.Packet_SetPositionAck:
                {
                    pkMsg = new alnoDex_Packet_SetPositionAck();
                }
                break;

            case fcPacketType.Packet_LoadCompleteBattleRoomAck:
                {
                    pkMsg = new alnoDex_Packet_LoadCompleteBattleRoomAck();
                }
                break;

            case fcPacketType.Packet_HeroAllStatAck:
                {
                    pkMsg = new alnoDex_Packet_HeroAllStatAck();
                }
                break;

            case fcPacketType.Packet_HeroStatAck:
                {
                    pkMsg = new alnoDex_Packet_HeroStatAck();
                }
                break;
                
            case fcPacketType.Packet_BoundingBoxAck:
                {
                    pkMsg = new alnoDex_Packet_BoundingBoxAck();
                }
                break;

            case fcPacketType.Packet_FinishBattleAck:
                {
                    pkMsg = new alnoDex_Packet_FinishBattleAck();
                }
                break;

            case fcPacketType.Packet_ExitBattleAck:
                {
                    pkMsg = new alnoDex_Packet_ExitBattleAck();
                }
                break;

            case fcPacketType.Packet_UseAutoPlayAck:
                {
                    pkMsg = new alnoDex_Packet_UseAutoPlayAck();
                }
                break;

            case fcPacketType.Packet_SelectTargetAck:
                {
                    pkMsg = new alnoDex_Packet_SelectTargetAck();
                }
                break;

            case fcPacketType.Packet_SelectAllTargetAck:
                {
                    pkMsg = new alnoDex_Packet_SelectAllTargetAck();
                }
                break;

            case fcPacketType.Packet_BattleRoomAddPlayerAck:
                {
                    pkMsg = new alnoDex_Packet_BattleRoomAddPlayerAck();
                }
                break;

            case fcPacketType.Packet_BattlePauseAck:
                {
                    pkMsg = new alnoDex_Packet_BattlePauseAck();
                }
                break;

            case fcPacketType.Packet_StageRecordAck:
                {
                    pkMsg = new alnoDex_Packet_StageRecordAck();
                }
                break;

            case fcPacketType.Packet_UseSkillAck:
                {
                    pkMsg = new alnoDex_Packet_UseSkillAck();
                }
                break;

            case fcPacketType.Packet_ReserveSkillAck:
                {
                    pkMsg = new alnoDex_Packet_ReserveSkillAck();
                }
                break;
                
            case fcPacketType.Packet_BattleInfoAck:
                {
                    pkMsg = new alnoDex_Packet_BattleInfoAck();
                }
                break;

            case fcPacketType.Packet_HeroSkillCoolTimeInfoAck:
                {
                    pkMsg = new alnoDex_Packet_HeroSkillCoolTimeInfoAck();
                }
                break;

            case fcPacketType.Packet_RepeatBattleAck:
                {
                    pkMsg = new alnoDex_Packet_RepeatBattleAck();
                }
                break;

            case fcPacketType.Packet_BattleRoomCreateHeroAck:
                {
                    // This message class does not follow the alnoDex_Packet_ naming the other cases
                    // use.
                    pkMsg = new alnoDex_fcPacket_BattleRoomCreateHeroAck();
                }
                break;

            case fcPacketType.Packet_BattleResultLogAck:
                {
                    pkMsg = new alnoDex_Packet_BattleResultLogAck();
                }
                break;          

            case fcPacketType.Packet_StartTutorialAck:
                {
                    pkMsg = new alnoDex_Packet_StartTutorialAck();
                }
                break;

            case fcPacketType.Packet_RetreatHeroAck:
                {
                    pkMsg = new alnoDex_Packet_RetreatHeroAck();
                }
                break;
            case fcPacketType.Packet_SetSkillGaugeAck:
                {
                    pkMsg = new alnoDex_Packet_SetSkillGaugeAck();
                }
                break;
            case fcPacketType.Packet_FinishSkillAck:
                {
                    pkMsg = new alnoDex_Packet_FinishSkillAck();
                }
                break;
            case fcPacketType.Packet_SetBattleSpeedAck:
                {
                    pkMsg = new alnoDex_Packet_SetBattleSpeedAck();
                }
                break;
            case fcPacketType.Packet_StartTrainingAck:
                {
                    pkMsg = new alnoDex_Packet_StartTrainingAck();
                }
                break;
        }

        return pkMsg;
    }

    /// <summary>
    ///  전투 시작
    /// </summary>
    /// <param name="stage_key">스테이지 키</param>
    public void StartBattleReq(int stage_key, bool is_restart, int heroDeckIndex, int preset_index)
    {
        fcPacket_StartBattleReq pkPacket = new fcPacket_StartBattleReq();
        // In the default unchecked context the cast wraps, so a stage key of 70000 would go out as
        // 4464; keys must stay within 0 to 65535.
        pkPacket.stage_key = (ushort)stage_key;
        pkPacket.is_restart = is_restart;
        // Auto-play is taken from the battle manager's current flag at send time, not from an
        // argument.
        pkPacket.is_auto_play = fcSingleton<fcBattleManager>.Instance.isAutoPlay;
        // Deck and preset indices are cast to byte, so values from 0 to 255 pass unchanged and 256
        // would become 0.
        pkPacket.hero_deck_index = (byte)heroDeckIndex;
        pkPacket.preset_index = (byte)preset_index;
        // The speed request is computed for StageType.Normal here; StartTrainingReq asks for
        // StageType.Training instead.
        pkPacket.battle_speed_type = fcSingleton<fcBattleManager>.Instance.GetBattleSpeedTypeRequest(StageType.Normal);
        // The preset index is recorded in player info before the packet is sent, so it is already
        // set whatever the server answers.
        fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset = preset_index;

        fcSingleton<fcNetManager>.Instance.Send(pkPacket, true);
    }

    /// <summary>
    /// 배틀룸 로딩 완료 통보
    /// </summary>
    public void LoadCompleteBattleRoomReq()
    {
        fcPacket_LoadCompleteBattleRoomReq pkPacket = new fcPacket_LoadCompleteBattleRoomReq();

        // Tells the battle UI the room has loaded before the load-complete notice goes out.
        fcUIManager.SendUIMessage(fcE_UI_Type.Panel_Battle_UI, (int)fcBattleUIManager.fcE_Sub_Type.LoadCompleteBattleRoom);

        fcSingleton<fcNetManager>.Instance.Send(pkPacket);
    }

    /// <summary>
    /// 스킬 사용 요청(fcPacket_UseSkillReq).
    /// </summary>
    /// <param name="battle_id">전투 식별 아이디</param>
    /// <param name="skill_key">스킬 키</param>
    /// <param name="pos_x">대상 x 좌표</param>
    /// <param name="pos_z">대상 z 좌표</param>
    public void UseSkillReq(ushort battle_id, uint skill_key, ushort target_id, float pos_x, float pos_z)
    {
        fcPacket_UseSkillReq pkPacket = new fcPacket_UseSkillReq();

        // All five values are copied unchanged, with target_id going into target_battle_id beside
        // the target x and z coordinates.
        pkPacket.battle_id = battle_id;
        pkPacket.skill_key = skill_key;
        pkPacket.target_battle_id = target_id;
        pkPacket.target_pos_x = pos_x;
        pkPacket.target_pos_z = pos_z;

        fcSingleton<fcNetManager>.Instance.Send(pkPacket);
    }

    /// <summary>
    /// 배틀룸 나가기 요청
    /// </summary>
    public void ExitBattleReq()
    {
        //++ 2017-03-14 : 전투에서 나갈때 슬립모드 사용안함 셋팅 해제.
        fcBattleUIManager.instance.OnHandle_EnableSleepMode(false);
        //-- 2017-03-14
        
        fcPacket_ExitBattleReq pkPacket = new fcPacket_ExitBattleReq();
        fcSingleton<fcNetManager>.Instance.Send(pkPacket);
    }

    /// <summary>
    /// 히어로 이동 요청
    /// </summary>
    /// <param name="battle_id">전투 id</param>
    /// <param name="pos_x">이동할 x좌표</param>
    /// <param name="pos_z">이동할 z좌표</param>
    public void MoveHeroReq(int battle_id, float pos_x, float pos_z, bool attack)
    {
        fcPacket_MoveHeroReq pkPacket = new fcPacket_MoveHeroReq();

        // battle_id is accepted as int but sent as ushort, so it must lie in 0 to 65535; 65536
        // would arrive as 0.
        pkPacket.battle_id = (ushort)battle_id;

        pkPacket.pos_x = pos_x;
        pkPacket.pos_z = pos_z;
        // The attack flag goes out as a byte, 1 for true and 0 for false; MoveAllHeroReq and
        // BattlePauseReq encode their flags the same way.
        pkPacket.attack = attack == true ? (byte)1 : (byte)0;

        fcSingleton<fcNetManager>.Instance.Send(pkPacket);
    }

    /// <summary>
    /// 전체 히어로 이동 요청
    /// </summary>
    /// <param name="pos_x">이동할 x좌표</param>
    /// <param name="pos_z">이동할 z좌표</param>
    public void MoveAllHeroReq(float pos_x, float pos_z, bool attack)
    {
        fcPacket_MoveAllHeroReq pkPacket = new fcPacket_MoveAllHeroReq();

        // Carries only a destination and the attack flag with no battle id, unlike MoveHeroReq,
        // which names one hero.
        pkPacket.pos_x = pos_x;
        pkPacket.pos_z = pos_z;
        pkPacket.attack = attack == true ? (byte)1 : (byte)0;

        fcSingleton<fcNetManager>.Instance.Send(pkPacket);
    }

    /// <summary>
    /// 자동 플레이 사용 요청
    /// </summary>
    public void UseAutoPlayReq()
    {
        fcPacket_UseAutoPlayReq pkPacket = new fcPacket_UseAutoPlayReq();

        // The value sent is the inverse of the current flag: isAutoPlay true sends 0 and false
        // sends 1, so each call asks for the other auto-play state.
        pkPacket.use_auto_play = fcSingleton<fcBattleManager>.Instance.isAutoPlay == true ? (byte)0 : (byte)1;

        fcSingleton<fcNetManager>.Instance.Send(pkPacket);
    }

    /// <summary>
    /// 영웅에 대한 타겟 설정 요청
    /// </summary>
    /// <param name="attacker_battle_id"></param>
    /// <param name="target_battle_id"></param>
    public void SelectTargetReq(ushort attacker_battle_id, ushort target_battle_id)
    {
        fcPacket_SelectTargetReq pkPacket = new fcPacket_SelectTargetReq();

        pkPacket.attacker_battle_id = attacker_battle_id;
        pkPacket.target_battle_id = target_battle_id;

        fcSingleton<fcNetManager>.Instance.Send(pkPacket);
    }
    


    /// <summary>
    /// Sends the one battle_id it is given; unlike SelectTargetReq there is no separate attacker
    /// id.
    /// </summary>
    public void SelectAllTargetReq(ushort battle_id)
    {
        fcPacket_SelectAllTargetReq pkPacket = new fcPacket_SelectAllTargetReq();

        pkPacket.battle_id = battle_id;

        fcSingleton<fcNetManager>.Instance.Send(pkPacket);
    }

    /// <summary>
    /// 전투일시정지 요청
    /// </summary>
    /// <param name="is_BattlePause">true:일시정지, false:일시정지 해제</param>
    /// 
    public void BattlePauseReq(bool is_BattlePause)
    {
        fcPacket_BattlePauseReq pkPacket = new fcPacket_BattlePauseReq();

        // Encoded as a byte rather than a bool, with 1 for pause and 0 for resume.
        pkPacket.is_BattlePause = is_BattlePause == true ? (byte)1 : (byte)0;

        fcSingleton<fcNetManager>.Instance.Send(pkPacket);
    }

    /// <summary>
    /// 전투 반복 요청
    /// </summary>
    /// <param name="repeat_battle_type">반복 타입</param>
    /// <param name="repeat_cnt">반복 횟수</param>
    /// <param name="stage_key">스테이지 번호</param>
    public void RepeatBattleReq(REPEATE_BATTLE_TYPE repeat_battle_type, int repeat_cnt, int stage_key)
    {
        fcPacket_RepeatBattleReq pkPacket = new fcPacket_RepeatBattleReq();

        // The enum is narrowed to a byte and repeat_cnt to a ushort, so a count of 65537 would be
        // sent as 1.
        pkPacket.repeat_battle_type = (byte)repeat_battle_type;
        pkPacket.repeat_cnt = (ushort)repeat_cnt;
        pkPacket.stage_key = (ushort)stage_key;

        fcSingleton<fcNetManager>.Instance.Send(pkPacket);
    }

    /// <summary>
    /// 튜토리얼전투 요청 전송. 
    /// </summary>
    /// <param name="tutorial_key"></param>
    public void StartTutorialReq(int stage_key, int tutorial_key)
    {
        fcPacket_StartTutorialReq pkPacket = new fcPacket_StartTutorialReq();

        // tutorial_key is sent as the full int, while stage_key is narrowed to ushort as in
        // StartBattleReq.
        pkPacket.tutorial_key = tutorial_key;
        pkPacket.stage_key = (ushort)stage_key;
        // Tutorial battles always request auto-play off, whatever the battle manager's isAutoPlay
        // currently holds.
        pkPacket.is_auto_play = false;

        fcSingleton<fcNetManager>.Instance.Send(pkPacket, true);
    }

    //++ 2016-01-27 - 튜토리얼 후 퇴각기능 추가.
    public void RetreatHeroReq(ushort battleid)
    {
        fcPacket_RetreatHeroReq pkPacket = new fcPacket_RetreatHeroReq();
        pkPacket.battle_id = battleid;  
        // Sent through the static fcNetManagerExtend.Send, not the fcNetManager singleton used by
        // most methods here.
        fcNetManagerExtend.Send(pkPacket);
    }
    //-- 

    public void SetBattleSpeedReq(BATTLE_SPEED_TYPE type)
    {
        // Returns without sending when the battle manager singleton is null or the current stage
        // type does not allow the speed buff. The null test comes first, so the stage check never
        // runs on a null manager.
        if ( fcSingleton<fcBattleManager>.Instance == null || fcSingleton<fcBattleManager>.Instance.IsBattleSpeedBuff_AvailableStage(fcSingleton<fcBattleManager>.Instance.currentStageType) == false )
            return;

        fcPacket_SetBattleSpeedReq pkPacket = new fcPacket_SetBattleSpeedReq();
        pkPacket.battle_speed_type = (byte)type;
        fcNetManagerExtend.Send( pkPacket );
    }

    // 일일훈련 시작 요청.
    public void StartTrainingReq(int stage_key, bool is_restart, int heroDeckIndex, int preset_index)
    {
        fcPacket_StartTrainingReq pkPacket = new fcPacket_StartTrainingReq();
        pkPacket.stage_key = (ushort)stage_key;
        // As in StartBattleReq, auto-play comes from the battle manager's current flag, and the
        // deck and preset indices are cast to byte.
        pkPacket.is_auto_play = fcSingleton<fcBattleManager>.Instance.isAutoPlay;
        pkPacket.hero_deck_index = (byte)heroDeckIndex;
        pkPacket.preset_index = (byte)preset_index;
        // The speed type is requested for StageType.Training, which is what separates this from
        // the normal-stage start.
        pkPacket.battle_speed_type = fcSingleton<fcBattleManager>.Instance.GetBattleSpeedTypeRequest(StageType.Training);
        // Mode and grade are read from the current training info in player info and narrowed to
        // byte.
        pkPacket.training_battle_mode = (byte)fcSingleton<fcPlayerInfo>.Instance.p_CurrentTrainingInfo.p_Mode;
        pkPacket.training_bot_grade = (byte)fcSingleton<fcPlayerInfo>.Instance.p_CurrentTrainingInfo.p_Grade;
        // The timer field is p_Time plus one, narrowed to byte: p_Time 0 sends 1, 254 sends 255,
        // and 255 wraps to 0.
        pkPacket.training_battle_timer = (byte)( fcSingleton<fcPlayerInfo>.Instance.p_CurrentTrainingInfo.p_Time + 1 );
        
        // The preset is stored in player info before sending, the same side effect as in
        // StartBattleReq.
        fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset = preset_index;
        fcSingleton<fcNetManager>.Instance.Send(pkPacket, true);
    }
}

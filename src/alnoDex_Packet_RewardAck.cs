/*
 * Finishes a reward delivery for one contents type. Update fetches the entries the UI manager
 * holds for that type (the add replies queue theirs through AddContentsRewardInfo) and totals
 * gold, carat and normal stamina. A per-type switch then opens popups, card plucks or messages and
 * may clear the wealth animation flags. In the battle scene, the stage or outpost reward group can
 * clear more flags. Remaining positive totals are animated, and in the main scene open panels are
 * refreshed. Update returns false on every path.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class alnoDex_Packet_RewardAck : fcGameMessage
{
    /// <summary>
    /// Only the PlayerLevelUp case reads this, appending it to the entry's reward number list.
    /// </summary>
    int _reward_no;
    /// <summary>
    /// Kept as int and cast to ContentsRewardType in Update, where it selects both the stored entry
    /// list and the switch case.
    /// </summary>
    int _contents_reward_type;

    public alnoDex_Packet_RewardAck()
    {

    }

    /// <summary>
    /// 바이트 형태 데이터를 set
    /// </summary>
    /// <param name="pData"></param>
    public override void SetData(byte[] pData)
    {
        fcPacket_RewardAck packet = new fcPacket_RewardAck();
        packet.ByteToPacket(pData);

        _reward_no = (int)packet.reward_no;
        _contents_reward_type = packet.contents_reward_type;
    }

    /// <summary>
    /// Acts only in the battle scene. It finds the reward group of the stage or outpost behind
    /// these entries, then passes it to CheckRewardListWealthAnimation to turn off the flag of each
    /// currency that group contains. Flags are only ever cleared here, never set.
    /// </summary>
    private void CheckRecieveWealthAnimationByBattleResult( List<fcUI_RewardInfo> lst, ref bool applygold, ref bool applycarat, ref bool applyStamina )
    {
        if( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAME_SCENE_TYPE.BattleScene )
        {
            return;
        }

        // Not reset inside the loop: the first entry whose reason maps to a positive group key
        // ends the scan, and later entries are ignored. If no entry maps, the key stays 0 and no
        // flag changes.
        int reward_group_key 	= 0;
        for( int i=0; i<lst.Count; i++ )
        {
            switch( lst[ i ].p_reward_reason )
            {
                case REWARD_REASON.WorldBoss_Play:
                case REWARD_REASON.Normal_Play:
                case REWARD_REASON.Adventure_Play:
                case REWARD_REASON.Tutorial_Play:
                    // Every stage-based reason takes the currently selected stage's group key, so
                    // any of them gives the same result.
                    reward_group_key = fcSingleton<fcBattleManager>.Instance.selectStageData._rewardGroupKey;
                    break;
                case REWARD_REASON.Outpost_Play:
                    // The outpost group is looked up from the battle manager's current outpost day
                    // and step.
                    reward_group_key = fcSingleton<fcDataManager>.Instance.GetOutpostRewardData( fcSingleton<fcBattleManager>.Instance.outpostDay, fcSingleton<fcBattleManager>.Instance.outpostStep );
                    break;
                default:
                    break;
            }

            if( reward_group_key > 0 )
            {
                break;
            }
        }

        // 현재 씬이 전투 씬인 경우
        // 전투 리워드와 타입이 같은 보상의 경우 애니메이션을 출력하지 않는다.
        CheckRewardListWealthAnimation( reward_group_key, ref applygold, ref applycarat, ref applyStamina );
    }

    /// <summary>
    /// With a positive key, clears the flag of each gold, carat or normal-stamina type in that
    /// reward group. A zero or negative key, or a null group list, leaves every flag as it was;
    /// other reward types are ignored.
    /// </summary>
    private void CheckRewardListWealthAnimation( int rewardGroupKey, ref bool applygold, ref bool applycarat, ref bool applyStamina )
    {
        if( rewardGroupKey > 0 )
        {
            List<fcDataInfoReward> reward_list	= fcSingleton<fcDataManager>.Instance.GetRewardGroupData( rewardGroupKey );
            if( reward_list == null )
            {
                return;
            }

            // A currency listed several times just clears the same flag again.
            for( int j=0; j<reward_list.Count; j++ )
            {
                switch( reward_list[ j ]._rewardType )
                {
                    case fcE_REWARD_TYPE.Gold:
                        applygold = false;
                        break;

                    case fcE_REWARD_TYPE.Carat:
                        applycarat = false;
                        break;

                    case fcE_REWARD_TYPE.Stamina_Normal:
                        applyStamina = false;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// If no list exists for the packet's contents type, the method returns before the switch, the
    /// animations or the main-scene refresh.
    /// </summary>
    public override bool Update()
    {
        ContentsRewardType contents_reward_type = (ContentsRewardType)_contents_reward_type;

        fcContentRewardInfo content_reward_info = null;
        fcSingleton<fcUIManager>.Instance.GetContentsRewardInfoList(contents_reward_type, out content_reward_info);

        if (content_reward_info == null)
            return false;

        // Each total sums p_add_count over matching entries: gold entries of 100 and 50 give 150.
        // A negative delta queued by an add reply lowers the sum, and only positive totals are
        // animated at the end.
        int goldSumCount = 0;
        List<fcUI_RewardInfo> goldRewardLst = content_reward_info._reward_info_list.FindAll(item =>
        {
            return item.rewardType == fcUI_Define.UI_RewardListPopup.RewardType.Gold;
        });

        for( int i=0; i<goldRewardLst.Count; i++ )
        {
            goldSumCount += goldRewardLst[ i ].p_add_count;
        }

        int caratSumCount = 0;
		List<fcUI_RewardInfo> caratRewardLst =  content_reward_info._reward_info_list.FindAll(item =>
		{
			return item.rewardType == fcUI_Define.UI_RewardListPopup.RewardType.Carat;
		});

        for( int i=0; i<caratRewardLst.Count; i++ )
        {
            caratSumCount += caratRewardLst[ i ].p_add_count;
        }

        int staminaSumCount = 0;
		List<fcUI_RewardInfo> staminaRewardLst =  content_reward_info._reward_info_list.FindAll(item =>
		{ 
			return item.rewardType == fcUI_Define.UI_RewardListPopup.RewardType.NormalStamina; 
		});

        for( int i=0; i<staminaRewardLst.Count; i++ )
        {
            staminaSumCount += staminaRewardLst[ i ].p_add_count;
        }

        // All three flags start true. Cases below and the battle-scene check can only switch them
        // off, and a cleared flag skips the matching SetPlayerStatus call at the end.
        bool ApplyGoldWealthAni = true;
        bool ApplyCaratWealthAni = true;
        bool ApplyStaminaWealthAni = true;

        switch (contents_reward_type)
        {
            // All does nothing here; its totals still go through the battle check and the gain
            // calls after the switch.
            case ContentsRewardType.All:
                break;
            case ContentsRewardType.Admin:
                fcSingleton<fcUIManager>.Instance.OpenCollectNewStoryBook();
                break;
            case ContentsRewardType.Shop: // 운석 상점 히어로 구매후 재화로 뽑을 카드 데이터
                // _int_param decides whether this was a fixed-hero purchase, a jewel purchase or
                // another product. Any other product falls to a card pluck with true as its second
                // argument; every other card pluck call in this switch passes false.
                if (fcUIUtil.IsFixedHeroShopData(content_reward_info._int_param))
                {
                    fcUIManager.SendUIMessage( fcE_UI_Type.Popup_Shop_List_BuyFixedHero, 1 );

                    // After a fixed-hero purchase, the card pluck appears only when the pluck
                    // manager's transplant count is positive; otherwise the story book opens.
                    if (fcUI_CardPluckManager.instance.p_transplantCount > 0)
                    {
                        fcUI_CardPluckManager.instance.ShowCardPluck(content_reward_info._int_param, false);
                    }
                    else
                    {
                        fcSingleton<fcUIManager>.Instance.OpenCollectNewStoryBook();
                    }
                }
                else if (fcUIUtil.IsJewelShopData(content_reward_info._int_param))
                {
                    // Uses the first Jewel entry. If there is none, or the player holds no jewel
                    // with its serial number, the generic reward list popup replaces the jewel
                    // drawing popup.
                    fcUI_RewardInfo rewardInfo = content_reward_info._reward_info_list.Find(x =>
                    {
                        return x.rewardType == fcUI_Define.UI_RewardListPopup.RewardType.Jewel;
                    });

                    if (rewardInfo != null)
                    {
                        fcJewelInfo jewelInfo = fcSingleton<fcPlayerInfo>.Instance.GetJewelInfo(rewardInfo.p_serial_no);
                        if (jewelInfo != null)
                        {
                            fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_JewelDrawingPopup, jewelInfo, fcE_Canvas_SortOrder.Popup);
                        }
                        else
                        {
                            fcSingleton<fcUIManager>.Instance.ShowRewardListPopup(contents_reward_type);
                        }
                    }
                    else
                    {
                        fcSingleton<fcUIManager>.Instance.ShowRewardListPopup(contents_reward_type);
                    }
                }
                else
                {
                    fcUI_CardPluckManager.instance.ShowCardPluck(content_reward_info._int_param, true);
                }
                break;
            case ContentsRewardType.Arena:
                // Arena rewards get a popup only in the main scene or once the battle result marks
                // the arena reward as received; otherwise this reply shows nothing for them.
                if( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene ||
                    fcSingleton<fcBattleManager>.Instance.battleResultInfo._receiveArenaReward == true )
                {
                    // 정산에서 처리
                    fcSingleton<fcUIManager>.Instance.ShowRewardListPopup(contents_reward_type);
                }
                break;
            case ContentsRewardType.Normal:
            case ContentsRewardType.Outpost:
            case ContentsRewardType.Adventure:
                // For Normal, Outpost and Adventure, a currency with a positive total never
                // reaches the gain calls, whatever the scene.
                if( goldSumCount > 0 )
                {
                    ApplyGoldWealthAni = false;
                }

                if( caratSumCount > 0 )
                {
                    ApplyCaratWealthAni = false;
                }

                if( staminaSumCount > 0 )
                {
                    ApplyStaminaWealthAni = false;
                }
                break;
            case ContentsRewardType.EquipmentBreak:
                // Break rewards only message their own NPC slide. The main-scene refresh at the
                // end skips the generic NPC panel message for exactly these two types.
                fcUIManager.SendUIMessage( fcE_UI_Type.Slide_Npc_BreakEquipment, 1 );
                break;
            case ContentsRewardType.HeroBreak:
				fcUIManager.SendUIMessage( fcE_UI_Type.Slide_Npc_BreakHero, 1 );
                break;
            case ContentsRewardType.Quest:
                // 카드 플룩이 꺼져있는 상태에서 본편 퀘스트 보상을 받을 경우 카드 플룩 데이터를 만든다.
                if( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene )
                    fcUI_CardPluckManager.instance.ShowCardPluck( content_reward_info._int_param, false, ContentsRewardType.Quest );
                fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.ClearMainQuest);
                break;
            case ContentsRewardType.CompanyProduct:
                fcUI_CardPluckManager.instance.ShowCardPluck(content_reward_info._int_param, false, ContentsRewardType.CompanyProduct);
                break;
            case ContentsRewardType.RegionReward:
                // The mission reward popup receives the whole entry. Only gold loses its gain
                // animation here; carat and stamina totals are still animated.
                if( goldSumCount > 0 )
                {
                    ApplyGoldWealthAni = false;
                }
                fcSingleton<fcUIManager>.Instance.ShowMissionRewardPopup(content_reward_info);
                break;
            case ContentsRewardType.PlayerLevelUp:
                {
                    // Each PlayerLevelUp reply adds its reward number, so the list grows by one
                    // per reply. Its length is compared with _int_param before any popup is built.
                    content_reward_info._reward_no_list.Add(_reward_no);

                    if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
                    {
                        // Popups appear only once at least _int_param numbers have arrived, and
                        // only in the main scene. Earlier replies, and replies in other scenes,
                        // just add their number.
                        if (content_reward_info._reward_no_list.Count >= content_reward_info._int_param)
                        {
                            // Sorting ascending pairs the lowest reward number with the lowest new
                            // level.
                            content_reward_info._reward_no_list.Sort((x, y) =>
                            {
                                return x.CompareTo(y);
                            });

                            // Levels are counted back from the current level. At level 12 with
                            // _int_param 3, currLevel is 9, and the popups cover levels 10, 11 and
                            // 12, paired with the three smallest reward numbers.
                            int currLevel = fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level - content_reward_info._int_param;
                            for (int i = 0; i < content_reward_info._int_param; i++)
                            {
                                fcUI_PlayerLevelUpPopup.LevelUpInfo popupInfo = new fcUI_PlayerLevelUpPopup.LevelUpInfo();
                                popupInfo._player_level                = currLevel + (i + 1);
                                popupInfo._reward_no               = content_reward_info._reward_no_list[i];

                                fcDataInfoPlayerLevelUp data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlayerLevelUp>( popupInfo._player_level, fcE_DATAINFO_TYPE.PlayerLevelUp );
                                // A level without level-up data is skipped entirely, so neither
                                // its popup nor its open-content popups appear.
                                if (data == null)   continue;
                                fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_PlayerLevelUp, popupInfo, fcE_Canvas_SortOrder.Popup);

                                List<CONTENT_TYPE> recentlyOpenContents = new List<CONTENT_TYPE>();
                                // Walks CONTENT_TYPE values 0 through 16, skipping Buddy. It
                                // collects each type whose configured opening level equals this
                                // popup's level and which IsOpenContents reports open at that
                                // level.
                                for (int j = 0; j < 17; j++)
                                {
                                    CONTENT_TYPE contentType = (CONTENT_TYPE)j;
                                    if (contentType == CONTENT_TYPE.Buddy)
                                        continue;

                                    fcOtherData.fcOpenContentsLevel openLevel = fcSingleton<fcDataManager>.Instance._other_data.GetOpenContentLevel(contentType);
                                    if (openLevel == null)
                                        continue;

                                    if (openLevel._player_level != popupInfo._player_level)
                                        continue;

                                    if (fcPlayerInfo.IsOpenContents(contentType, popupInfo._player_level))
                                    {
                                        recentlyOpenContents.Add(contentType);
                                    }
                                }

                                if (recentlyOpenContents.Count > 0)
                                {
                                    for (int j = 0; j < recentlyOpenContents.Count; j++)
                                    {
                                        // 오픈컨텐츠 팝업에 추가해준다.
                                        fcSingleton<fcUIManager>.Instance.AddOpenContentsTabList(recentlyOpenContents[j]);
                                        // Each newly opened content is added to the open-contents
                                        // tab list and also gets its own popup, so several
                                        // contents opening at one level give several popups.
                                        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_OpenContents, recentlyOpenContents[j], fcE_Canvas_SortOrder.Popup);
                                    }
                                }
                            }

                            // Called once after all level popups, with the level before the gain
                            // and the number of levels gained.
                            fcSingleton<fcUIManager>.Instance.ShowLevelUpAppReview(currLevel, content_reward_info._int_param);
                        }

                        // Both shop notifications go out for every PlayerLevelUp reply in the main
                        // scene, even while the popups still wait for more reward numbers.
                        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Shop_Product_AccountPenstionUpdate));
                        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Shop_Product_GrowthInfoUpdate));
                    }
                }
                break;
            case ContentsRewardType.RegionBoss:
                // If the first entry comes from a region boss play, the case does nothing;
                // otherwise a popup is shown only in the main scene.
                if( content_reward_info != null && 
                    content_reward_info._reward_info_list.Count > 0 && 
                    content_reward_info._reward_info_list[ 0 ].p_reward_reason == REWARD_REASON.RegionBoss_Play )
                {
                    break;
                }
                else if( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene )
                {
                    fcSingleton<fcUIManager>.Instance.ShowRewardListPopup( contents_reward_type );
                    break;
                }
                break;
            case ContentsRewardType.Present:
                {
                    // The Present slide gets message 1 with two extra arguments when no entry has
                    // the Limited_DataType reason, and message 2 otherwise. The reward list popup
                    // follows in both cases.
                    int idx = content_reward_info._reward_info_list.FindIndex(item =>
                    {
                        return item.p_reward_reason == REWARD_REASON.Limited_DataType;
                    });

                    if( idx == -1 )
                    {
    					fcUIManager.SendUIMessage( fcE_UI_Type.Popup_Hero_Lobby_Present, 1, false, true );
                    }
                    else
                    {
						fcUIManager.SendUIMessage( fcE_UI_Type.Popup_Hero_Lobby_Present, 2 );
                    }
                }

                fcSingleton<fcUIManager>.Instance.ShowRewardListPopup(contents_reward_type);
                break;
            case ContentsRewardType.Costume:
				// Only the first entry decides: a positive add count shows the popup, otherwise
				// the stored Costume list is removed without a popup. An empty list does neither.
				if( content_reward_info._reward_info_list.Count > 0 )
				{
						if( content_reward_info._reward_info_list[ 0 ].p_add_count > 0 )
						{
	                    	fcSingleton<fcUIManager>.Instance.ShowRewardListPopup(contents_reward_type);
	                    }
						else
						{
	                    	fcSingleton<fcUIManager>.Instance.RemoveContentsRewardInfoList(contents_reward_type);
						}
					}
                break;
            case ContentsRewardType.MinimapEvent:
                // Any entry that is not gold, carat or normal stamina sends the whole reward,
                // currencies included, to the list popup.
                List<fcUI_RewardInfo> eventRewardLst = content_reward_info._reward_info_list.FindAll(item =>
                {
                    return item.rewardType != fcUI_Define.UI_RewardListPopup.RewardType.Gold &&
                        item.rewardType != fcUI_Define.UI_RewardListPopup.RewardType.Carat &&
                            item.rewardType != fcUI_Define.UI_RewardListPopup.RewardType.NormalStamina;
                });

                if (eventRewardLst.Count > 0)
                {
                    // 재화가 아닌 타입이 존재할 경우
                    fcSingleton<fcUIManager>.Instance.ShowRewardListPopup(contents_reward_type);
                }
                else
                {
                    // 재화의 경우
                    fcSyncSendInfo_MinimapRewardEffect syncSendInfo =
                        new fcSyncSendInfo_MinimapRewardEffect(content_reward_info._int_param, goldSumCount, caratSumCount, staminaSumCount);
                    // With only currencies, the minimap effect gets the three totals and
                    // _int_param. Each currency with a positive total then loses its gain call, so
                    // the amount appears through the effect and not also in the player status.
                    fcSyncSendInfoExtend.Notify(syncSendInfo);

                    if (goldSumCount > 0)
                    {
                        ApplyGoldWealthAni = false;
                    }

                    if (caratSumCount > 0)
                    {
                        ApplyCaratWealthAni = false;
                    }

                    if (staminaSumCount > 0)
                    {
                        ApplyStaminaWealthAni = false;
                    }
                }

                break;
            case ContentsRewardType.HeroStory:
                // 메인씬일경우, 보상은 무조건 보상팝업씀.
                if( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene )
                {
                    fcSingleton<fcUIManager>.Instance.ShowRewardListPopup( contents_reward_type );
                }
                // 스테이지 후, 정산 팝업에서만 사용함.
				else if( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.BattleScene &&
						 fcSingleton<fcBattleManager>.Instance.battleResultInfo._heroStoryAbleReceiveReward )
				{
	                fcSingleton<fcUIManager>.Instance.ShowRewardListPopup( contents_reward_type );
                }
                break;
            case ContentsRewardType.Tutorial:
            {
                // Controls whether the completion steps below run; only a first entry with the
                // Tutorial_Play reason clears it.
                bool applyRewardComplete = true;
                if (content_reward_info._reward_info_list.Count > 0)
                {
                    if (content_reward_info._reward_info_list[0].p_reward_reason == REWARD_REASON.Tutorial_Play)
                    {   // 전투가 끝난후 팝업으로 처리
                        applyRewardComplete = false;
                    }
                    else
                    {
                        // A positive _int_param is looked up as a stage. For a tutorial stage, the
                        // break leaves the whole switch, skipping both the popup and the
                        // completion steps below.
                        if (content_reward_info._int_param > 0)
                        {   // 전투 없는 보상도 플레이미니언은 스테이지 타입 튜토리얼이 있음 그럴경우 전투 팝업을 띄운다.
                            fcDataInfoStage stageData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>(content_reward_info._int_param, fcE_DATAINFO_TYPE.Stage);
                            if (stageData != null && stageData._stageType == StageType.Tutorial)
                                break;
                        }

                        fcSingleton<fcUIManager>.Instance.ShowRewardListPopup(contents_reward_type);
                    }
                }

                // An empty list skips every popup but still reaches here, so the completion steps
                // run.
                if (applyRewardComplete == true)
                {
                    fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.ClearTutorial);

                    // _int64_param holds the tutorial key that the tutorial completion reply
                    // stored on this entry. Run is called only when that tutorial has no data or
                    // no reward group.
                    fcDataInfoTutorial tutorialData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoTutorial>((int)content_reward_info._int64_param, fcE_DATAINFO_TYPE.Tutorial);
                    if (tutorialData == null || tutorialData._reward_group_key == 0)
                        fcSingleton<fcTutorialManager>.Instance.Run();
                }
            }
            break;
            case ContentsRewardType.NotoriousBoss:
                // Only the first Notorious_Reward entry counts. The break leaves the foreach, so
                // the guild flag, the notification and the main-scene popup happen at most once
                // per reply.
                if( content_reward_info != null && content_reward_info._reward_info_list.Count > 0 )
                {
                    foreach( fcUI_RewardInfo reward_info in content_reward_info._reward_info_list )
                    {
                        if( reward_info.p_reward_reason == REWARD_REASON.Notorious_Reward )
                        {
                            fcSingleton<fcGuildManager>.Instance.SetComplete_reward( fcE_GuildRewardFlag.Already_Receive );      // 보상 받아옴.
                            fcSyncSendInfoExtend.Notify( new fcSyncSendInfo_Basic( fcE_SyncSpecific.Guild_RewardGet_Update ) );

                            if( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene )
                            {
                                fcSingleton<fcUIManager>.Instance.ShowRewardListPopup( contents_reward_type );
                            }
                            break;
                        }
                    }
                }
                break;
            case ContentsRewardType.CashShop:
				// Cash shop rewards get a popup only when the first entry is a costume; any other
				// cash shop reward shows nothing here.
				if( content_reward_info != null && 
					content_reward_info._reward_info_list.Count > 0 && 
					content_reward_info._reward_info_list[ 0 ].rewardType == fcUI_Define.UI_RewardListPopup.RewardType.Costume )
				{
                    fcSingleton<fcUIManager>.Instance.ShowRewardListPopup(contents_reward_type);
				}
                break;
            case ContentsRewardType.Guild:
                fcSingleton<fcUIManager>.Instance.ShowRewardListPopup(contents_reward_type);
                break;
            case ContentsRewardType.OpenRandomBox:
                fcUI_CardPluckManager.instance.ShowCardPluck(content_reward_info._int_param, false, ContentsRewardType.OpenRandomBox);
                break;
            case ContentsRewardType.JewelBreak:
                fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Npc_BreakJewel, 1);
                break;
            case ContentsRewardType.StarGate:
                fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_HotTimeDungeonPopup, 1);
                break;
            case ContentsRewardType.SyriRoFigure:
                fcUI_CardPluckManager.instance.ShowCardPluck(content_reward_info._int_param, false, contents_reward_type);
                break;
            case ContentsRewardType.SpamInvite:
            case ContentsRewardType.RecommendActive:
            case ContentsRewardType.RecommendReward:
            case ContentsRewardType.KakaoInviteEvent:
            case ContentsRewardType.KakaoPreRegistration:
                fcUI_CardPluckManager.instance.ShowCardPluck(content_reward_info._int_param, false, contents_reward_type);
                break;
            case ContentsRewardType.GuildBattle:
                // The first entry's reason selects the match or the season result popup. The card
                // pluck after this block runs for every guild battle reward, even with an empty
                // list.
                if(content_reward_info._reward_info_list.Count > 0 )
                {
                    if( content_reward_info._reward_info_list[ 0 ].p_reward_reason == REWARD_REASON.GuildBattle_Match )
                    {
                        fcSingleton<fcGuildManager>.Instance.SetGuildBattleReward(true);
                        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_GuildBattle_BattleUserPopup, 2);
                    }
                    else if( content_reward_info._reward_info_list[ 0 ].p_reward_reason == REWARD_REASON.GuildBattle_Season )
                    {
                        fcSingleton<fcGuildManager>.Instance.SetGuildBattle_SeasonReward(true);
                        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_GuildBattle_ResultGuildPopup, 0);
                    }
                }
                fcUI_CardPluckManager.instance.ShowCardPluck( content_reward_info._int_param, false, contents_reward_type );
                break;
            case ContentsRewardType.UseTimeLeap:
            {
                // As with minimap currencies, time-leap totals skip the gain calls for any
                // positive amount; the time-leap popup gets message 1 instead.
                if (goldSumCount > 0)
                    ApplyGoldWealthAni = false;

                if (caratSumCount > 0)
                    ApplyCaratWealthAni = false;

                if (staminaSumCount > 0)
                    ApplyStaminaWealthAni = false;

                fcUIManager.SendUIMessage(fcE_UI_Type.Popup_TimeLeap, 1);
            }
            break;
            case ContentsRewardType.EventDungeon:
                fcUI_CardPluckManager.instance.ShowCardPluck(content_reward_info._int_param, false, contents_reward_type);
                break;
         }

        // Runs for every contents type after the switch; outside the battle scene it changes
        // nothing.
        CheckRecieveWealthAnimationByBattleResult(content_reward_info._reward_info_list, ref ApplyGoldWealthAni, ref ApplyCaratWealthAni, ref ApplyStaminaWealthAni);

        // A total is passed on only if it is positive and its flag survived both the switch and
        // the battle check. In the main scene, a 150 gold total from a Guild reward is animated,
        // while the same total from a Normal reward is not.
        if (goldSumCount > 0 && ApplyGoldWealthAni)
            fcSingleton<fcUIManager>.Instance.SetPlayerStatus_AddGold(goldSumCount);
        if (caratSumCount > 0 && ApplyCaratWealthAni)
            fcSingleton<fcUIManager>.Instance.SetPlayerStatus_AddCarat(caratSumCount);
        if (staminaSumCount > 0 && ApplyStaminaWealthAni)
            fcSingleton<fcUIManager>.Instance.SetPlayerStatus_AddStamina(staminaSumCount);

        // In the main scene, the company slot panel is updated and each listed slide that is open
        // gets its refresh message. The generic NPC panel message goes out for every type except
        // the two break types.
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
        {
            fcUI_CompanyScrollPanel.instance.UpdateAllSlot();
            if (fcSingleton<fcUIManager>.Instance.IsOpenningUI(fcE_UI_Type.Slide_Hero_InvenMaterial))
                fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_InvenMaterial, 0, false);
            if (fcSingleton<fcUIManager>.Instance.IsOpenningUI(fcE_UI_Type.Slide_Hero_List))
                fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_List, 2, false);
            if (fcSingleton<fcUIManager>.Instance.IsOpenningUI(fcE_UI_Type.Slide_Hero_InvenEquipment))
                fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_InvenEquipment, 0);
            if (fcSingleton<fcUIManager>.Instance.IsOpenningUI(fcE_UI_Type.Slide_Mission_Outpost))
                fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Outpost, 0);

            if (contents_reward_type != ContentsRewardType.HeroBreak && contents_reward_type != ContentsRewardType.EquipmentBreak)
                fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Npc_Panel, 0);
        }

        return false;
    }
}

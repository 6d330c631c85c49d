//==============================
// 영웅을 추가해준다 
//==============================
public class alnoDex_Packet_AddHeroAck : fcGameMessage
{
	/// <summary>
	/// Reward identifiers copied from the packet in SetData and passed unchanged to the reward list
	/// in Update.
	/// </summary>
	private int _reward_no = 0;
	private int _contents_reward_type = 0;
	private uint _herald_message_no = 0;
	/// <summary>
	/// Starts as an empty HeroInfo, so Update can read hero_no even before SetData runs. SetData
	/// replaces it with the packet's instance.
	/// </summary>
	private HeroInfo _heroinfo = new HeroInfo();

	/// <summary>
	/// Max is the starting value until SetData casts the packet's reward_reason. Update compares it
	/// with Normal_CardLevelUp.
	/// </summary>
	private REWARD_REASON _reward_reason = REWARD_REASON.Max;

	public alnoDex_Packet_AddHeroAck()
	{
	
	}

	public override void SetData(byte[] pData)
	{
		fcPacket_AddHeroAck packet = new fcPacket_AddHeroAck();
		packet.ByteToPacket(pData);

		_reward_no = (int)packet.reward_no;
		_contents_reward_type = packet.contents_reward_type;
		_heroinfo = packet.heroinfo;
		_herald_message_no = packet.herald_message_no;
		_reward_reason = (REWARD_REASON)packet.reward_reason;
	}

	public override bool Update()
	{
		int curCardCnt = 0;
		// This lookup must come before AddHeroInfo below, because it captures the player's state
		// before this hero is merged in. A null result means the hero was not owned yet; otherwise
		// its old card count is kept.
		HeroInfo cur_heroinfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo( _heroinfo.hero_no );

		bool isGetFirstHero = ( cur_heroinfo == null ) ? true : false;
		if( cur_heroinfo != null )
		{
			curCardCnt = cur_heroinfo.card_cnt;
		}

		if( isGetFirstHero )
		{
			// Runs only for a first-time hero. It sets a user-config entry keyed
			// NEW_HERO_<hero_no> with the hero_key; for example, hero_no 57 gives the key
			// NEW_HERO_57.
			fcSingleton<fcUserConfig>.Instance.SetUserConfig( string.Format( "{0}_{1}", "NEW_HERO", _heroinfo.hero_no ), ( int )_heroinfo.hero_key, true );
		}

		fcSingleton<fcPlayerInfo>.Instance.AddHeroInfo( _heroinfo );

		fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.HeroInfo_HasHero);

		// Cards gained by this packet are the packet's total minus the count held before. For
		// example, 12 now and 9 before gives 3; for a new hero the whole card_cnt counts.
		int addedCardCnt = _heroinfo.card_cnt - curCardCnt;

		ContentsRewardType contents_reward_type = (ContentsRewardType)_contents_reward_type;

		// Card level-up rewards are not added to the reward list. Every other reason records the
		// hero reward together with the card delta and the first-hero flag.
		if (_reward_reason != REWARD_REASON.Normal_CardLevelUp)
		{
			fcUI_Define.UI_RewardListPopup.RewardType rewardType = fcUI_Define.UI_RewardListPopup.RewardType.Hero;
 
			fcSingleton<fcUIManager>.Instance.AddContentsRewardInfo(   contents_reward_type, 
																		rewardType, 
																		_reward_reason, 
																		_heroinfo.hero_no, 
																		addedCardCnt, 
																		_reward_no, 
																		_herald_message_no,
																		isGetFirstHero );
		}

		// The reward source decides what is shown. A shop reward shows either a list or a card
		// pluck, the listed event and quest sources always queue a card pluck, and Normal only
		// refreshes an open preview popup. Any other type shows nothing here.
		switch (contents_reward_type)
		{
		case ContentsRewardType.Shop:
			{
				fcContentRewardInfo shopData = null;
				// Nothing is shown if no shop reward info is registered.
				if (fcSingleton<fcUIManager>.Instance.GetContentsRewardInfoList(ContentsRewardType.Shop, out shopData))
				{
					// 뽑기권이고 이미 있는 영웅이면, 영웅목록 보여줌
					bool result = fcUIUtil.IsFixedHeroShopData(shopData._int_param);
					// A fixed-hero shop item that yields an already owned hero opens the reward
					// list and closes the fixed-hero shop popup. Otherwise a card pluck is queued
					// with the card count from before the merge.
					if (result && isGetFirstHero == false)
					{
						fcSingleton<fcUIManager>.Instance.ShowRewardListPopup(contents_reward_type);
						fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_Shop_List_BuyFixedHero);
					}
					else
					{
						fcUI_CardPluckManager.instance.AddCardPluckInfo(_heroinfo, curCardCnt, _herald_message_no, isGetFirstHero);
					}
				}
			}
			break;
		case ContentsRewardType.SyriRoFigure:
		case ContentsRewardType.SpamInvite:
		case ContentsRewardType.RecommendActive:
		case ContentsRewardType.RecommendReward:
		case ContentsRewardType.KakaoInviteEvent:
		case ContentsRewardType.KakaoPreRegistration:
		case ContentsRewardType.Arena:
		case ContentsRewardType.CompanyProduct:
		case ContentsRewardType.Quest:
		case ContentsRewardType.OpenRandomBox:
			{
				fcUI_CardPluckManager.instance.AddCardPluckInfo(_heroinfo, curCardCnt, _herald_message_no, isGetFirstHero);
			}
			break;
		case ContentsRewardType.Normal:
			// The hero count text is refreshed only when the preview popup is the focused popup.
			if (fcSingleton<fcUIManager>.Instance.p_currentFocusPopup != null && fcSingleton<fcUIManager>.Instance.p_currentFocusPopup.p_ui_type == fcE_UI_Type.Popup_Hero_List_Preview)
			{
				fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_List_Preview, (int)fcUI_HeroList_Preview.ReqMsg_Type.Update_HeroCountText, false);
			}
			break;
		}

		if (isGetFirstHero == true)
		{
			// The hero story is collected only when the hero is new to the player.
			fcSingleton<fcPlayerInfo>.Instance.CollectHeroStory( _heroinfo.hero_key);
		}
		//영웅 리스트 갱신
		fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_List, (int)fcUI_HeroSettingPanel.fcE_Sub_Type.Refresh);

		return false;
	}
}

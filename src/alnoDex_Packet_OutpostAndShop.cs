/*
 * Handles server replies for outpost battles, the in-game shop, fixed-hero products, hero draws
 * and cash-shop products. Each class derives from fcGameMessage: SetData decodes the raw bytes
 * into its matching fcPacket type and keeps the fields it needs, then Update applies them to
 * shared singletons such as fcPlayerInfo, fcBattleManager and fcUIManager and raises UI or sync
 * notifications. Some lists arrive in chunks: free products build up in a temp list owned by the
 * net manager until send_complete, and the hero draw finishes its card directing data only on
 * send_complete. Cash purchases take two replies: PurchaseCashShopAck starts the store purchase
 * with the payload, and ConsumeCashShopAck settles it and decides whether to consume.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Holds the decoded outpost info between SetData and Update, then pushes it into the player's
/// outpost info and refreshes the mission slide when the main scene is active.
/// </summary>
public  class alnoDex_Packet_GetOutpostInfoAck : fcGameMessage { 
    OutpostInfo _outpostInfo = new OutpostInfo();
    public alnoDex_Packet_GetOutpostInfoAck() : base() { } 

    public override void SetData(byte[] pData)
    {
        var packet = new fcPacket_GetOutpostInfoAck();
        packet.ByteToPacket(pData);
        // Keeps the packet's object reference; Update copies it into the player's existing object
        // rather than replacing that object.
        _outpostInfo = packet.outpostInfo;
    }

    public override bool Update()
    {
        // Copy is called on the object fcPlayerInfo already holds, so that reference is never
        // reassigned and code holding it keeps the same instance.
        fcSingleton<fcPlayerInfo>.Instance.outpostInfo.Copy(_outpostInfo);

        // The player data is updated in every scene, but the outpost mission slide is only
        // messaged while the main scene is current.
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
        {
            // 출정 미션 갱신용
            fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Outpost, 0);

        }
        return false;
        
    }
}
/// <summary>
/// Applies a cleared outpost step inside a battle: it stores step and point on the battle manager,
/// updates the step UI and resets the remaining battle time from reconnect or stage data.
/// </summary>
public  class alnoDex_Packet_ClearOutpostStepAck : fcGameMessage { 
    int _step;
    int _point;
    public alnoDex_Packet_ClearOutpostStepAck() : base() { }

    public override bool p_is_battle_message { get { return true; } }

    /// <summary>
    /// Decodes step and point and sets the inherited _delay_time field for this message.
    /// </summary>
    public override void SetData(byte[] pData)
    {
        var packet = new fcPacket_ClearOutpostStepAck();
        packet.ByteToPacket(pData);
        _step = packet.step;
        _point = packet.point;
        _delay_time = 0.5f;


    }

    public override bool Update()
    {
        // Outside the battle scene it returns true right away, before any battle state is touched
        // and before isReConnect is cleared.
        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAME_SCENE_TYPE.BattleScene)
            return true;


        fcSingleton<fcBattleManager>.Instance.outpostStep = _step;
        fcSingleton<fcBattleManager>.Instance.outpostPoint = _point;

        // The outpost data is found by the player's outpost wday and the acknowledged step. If
        // there is no entry, the step UI and the timer stay as they were, but isReConnect is still
        // cleared below.
        fcDataInfoOutpost dataInfo = fcSingleton<fcDataManager>.Instance.GetOutpostData(fcSingleton<fcPlayerInfo>.Instance.outpostInfo.wday, _step);
        if (null != dataInfo)
        {
            // step UI갱신!
            if (fcBattleUIManager.instance)
            {
                // On reconnect the step is shown as received; otherwise one is added. For example,
                // _step 2 shows 3 on a normal clear and 2 after a reconnect.
                int show_step = fcSingleton<fcBattleManager>.Instance.isReConnect ? _step : _step + 1;
                fcBattleUIManager.instance.ShowOutpostStep(show_step, fcSingleton<fcBattleManager>.Instance.isReConnect);
            }

            // 재접속일때는 서버시간을 사용한다
            if (fcSingleton<fcBattleManager>.Instance.isReConnect)
            {
                // After a reconnect the timer continues from the server's battle time instead of
                // restarting at the stage limit.
                fcSingleton<fcBattleManager>.Instance.RemainBattleTime = fcSingleton<fcBattleManager>.Instance.serverBattleTime;
            }
            else // 처음 접속일때는 스테이지 기본시간 셋팅
            {
                fcSingleton<fcBattleManager>.Instance.RemainBattleTime = dataInfo.stageTimeLimit;
            }
        }

        // Cleared after every step reply handled in the battle scene, so only the first such reply
        // after a reconnect takes the reconnect branches. Later replies show _step + 1 and use
        // stageTimeLimit.
        fcSingleton<fcBattleManager>.Instance.isReConnect = false;
        
        return false;
        
    }
}
/// <summary>
/// Handles the result of a regular shop purchase. Only the success result does work here: it
/// prepares reward info, shows a waiting message and a success box for some categories, and
/// notifies shop listeners.
/// </summary>
public   class alnoDex_Packet_PurchaseShopAck : fcGameMessage {
    byte result;
    int _item_key;
    public alnoDex_Packet_PurchaseShopAck() : base() { }

    public override void SetData(byte[] pData)
    {
        var packet = new fcPacket_PurchaseShopAck();
        packet.ByteToPacket(pData);
        result = packet.result;
        _item_key = packet.product_key;
    }
    public override bool Update()
    {
        switch (result)
        {
            case (byte)fcPacket_PurchaseShopAck.result_type.success:
                {
                    // Creates the Shop-type content reward info and records the product key on it.
                    // alnoDex_Packet_CreateShopHeroListAck later fetches this same Shop reward
                    // info and fills it with the drawn heroes.
                    var info = fcSingleton<fcUIManager>.Instance.CreateContentsRewardInfo(ContentsRewardType.Shop);
                    info._int_param = _item_key;

                    // Shows a waiting message tied to Packet_RewardAck while the reward reply is
                    // pending.
                    fcUI_WaitingMessageManager.instance.Show(fcPacketType.Packet_RewardAck, 10);

                    // Looks up the shop table entry for the purchased product, so its category can
                    // decide whether the generic success box appears.
                    fcDataInfoShop dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoShop>(_item_key, fcE_DATAINFO_TYPE.Shop);

                    // Hero, FixedHero and Jewel purchases show no success box here. Every other
                    // category shows UI_CashShop_Success with the delivery-complete sound.
                    switch (dataInfo.GetProduct_Category())
                    {
                        case Shop_Category.Hero:
                        case Shop_Category.FixedHero:
                        case Shop_Category.Jewel:
                        break;
                        default:
                            fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_CashShop_Success", fcE_MESSAGEBOX_TYPE.OK, null, 0, fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.COMPLETE_DELIVERTY_MAIL));
                            break;
                    }

                    // Tells shop listeners the product changed; the false flag marks a regular
                    // shop item, as opposed to the true used by the cash-shop pension and growth
                    // purchases.
                    fcSyncSendInfoExtend.Notify(new fcSyncSendinfo_ShopItemUpdate(false, _item_key));
                }
                break;

            case (byte)fcPacket_PurchaseShopAck.result_type.failed_openDate:
            case (byte)fcPacket_PurchaseShopAck.result_type.failed_lackOfcost:
            case (byte)fcPacket_PurchaseShopAck.result_type.failed_exceedLimitCountHero:
            case (byte)fcPacket_PurchaseShopAck.result_type.failed_exceedLimitCount:
            case (byte)fcPacket_PurchaseShopAck.result_type.failed_requireUserLevel:
            case (byte)fcPacket_PurchaseShopAck.result_type.failed_MaxEquipmentInventory:
            case (byte)fcPacket_PurchaseShopAck.result_type.failed_MaxHeroInventory:
            case (byte)fcPacket_PurchaseShopAck.result_type.failed_MaxFriendshipCost:
            case (byte)fcPacket_PurchaseShopAck.result_type.failed_AleadyPresentedHero:
            case (byte)fcPacket_PurchaseShopAck.result_type.failed_SelectHeroPresentedNotExist:
            case (byte)fcPacket_PurchaseShopAck.result_type.failed_RequireSomeHeroGrade:
            case (byte)fcPacket_PurchaseShopAck.result_type.failed_NotExistProduct:
            case (byte)fcPacket_PurchaseShopAck.result_type.failed_NotBuySomeHeroGrade:
            case (byte)fcPacket_PurchaseShopAck.result_type.failed_LackSpecialFriendshipPoint:
            case (byte)fcPacket_PurchaseShopAck.result_type.failed_Aready_Expired_Product:
                {

                }
                break;
        }

        return false;
        
    }
}
/// <summary>
/// Gathers the free-product list across several reply chunks and commits it to the player only once
/// the final chunk arrives.
/// </summary>
public  class alnoDex_Packet_GetShopFreeProductInfoListAck : fcGameMessage { 
    bool isSendComplete;
    public alnoDex_Packet_GetShopFreeProductInfoListAck() : base() { } 

    public override void SetData(byte[] pData)
    {		
		var packet = new fcPacket_GetShopFreeProductInfoListAck();
		packet.ByteToPacket(pData);

        // Marks whether this chunk is the last one; Update uses it to decide whether to commit.
        isSendComplete = packet.send_complete;
        // Each chunk's entries are appended in SetData to a temp list on m_packetHandler_Purchase.
        // That list outlives any single message, so entries build up across chunks until the
        // commit clears it.
        for (byte i = 0; i < packet.shop_free_product_info_cnt; ++i)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Purchase.lstGetShopFreeProductInfoTemp.Add(packet.shop_free_product_info[i]);
        }
    }

    public override bool Update()
    {
        // Only the final chunk replaces the player's list with everything gathered. For example,
        // chunks of 3 and 2 entries leave 5 entries after the second chunk. Earlier chunks leave
        // the player's list untouched.
        if(isSendComplete)
        {
            fcSingleton<fcPlayerInfo>.Instance.lstShopFreeProductInfo.Clear();
            fcSingleton<fcPlayerInfo>.Instance.lstShopFreeProductInfo.AddRange(fcSingleton<fcNetManager>.Instance.m_packetHandler_Purchase.lstGetShopFreeProductInfoTemp.ToArray());

            // Emptying the temp list after the commit keeps the next full list request from mixing
            // with this one.
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Purchase.lstGetShopFreeProductInfoTemp.Clear();
        }
        return false;
        
    }
}


/// <summary>
/// Applies a single free-product record to the player and notifies shop listeners for that product
/// key.
/// </summary>
public  class alnoDex_Packet_GetShopFreeProductInfoAck : fcGameMessage { 
    ShopFreeProductInfo _shopFreeProductInfo = new ShopFreeProductInfo();
    public alnoDex_Packet_GetShopFreeProductInfoAck() : base() { } 

    public override void SetData(byte[] pData)
    {
			
		var packet = new fcPacket_GetShopFreeProductInfoAck();
		packet.ByteToPacket(pData);

        // Copies the packet data into this message's own instance in SetData, so Update works on
        // the stored copy.
        _shopFreeProductInfo.Copy(packet.shop_free_product_info);
    }

    public override bool Update()
    {
        // Adds the record to the player first, so listeners notified next read the updated state.
        fcSingleton<fcPlayerInfo>.Instance.AddShopFreeProductInfo(_shopFreeProductInfo);
        fcSyncSendInfoExtend.Notify(new fcSyncSendinfo_ShopItemUpdate(false, _shopFreeProductInfo._product_key));

        return false;
        
    }
}

public  class alnoDex_Packet_GetShopFixedHeroProductListInfoAck : fcGameMessage { 
    public alnoDex_Packet_GetShopFixedHeroProductListInfoAck() : base() { } 

    public override void SetData(byte[] pData)
    {
    }

    public override bool Update()
    {
        return false;   
    }
}

/// <summary>
/// The main fixed-hero info is written to the player during SetData itself; Update has nothing left
/// to do.
/// </summary>
public  class alnoDex_Packet_GetShopFixedHeroProductMainInfoAck : fcGameMessage { 
    public alnoDex_Packet_GetShopFixedHeroProductMainInfoAck() : base() { } 

    public override void SetData(byte[] pData)
    {
        fcPacket_GetShopFixedHeroProductMainInfoAck _getShopFixedHeroProductMainInfoAck = new fcPacket_GetShopFixedHeroProductMainInfoAck();
        _getShopFixedHeroProductMainInfoAck.ByteToPacket(pData);
        fcSingleton<fcPlayerInfo>.Instance.SetShopFixedHeroProductMainInfo(_getShopFixedHeroProductMainInfoAck.shop_fixed_hero_product_main_info);
    }

    public override bool Update()
    {
        return false;   
    }
}
/// <summary>
/// Applies one chunk of fixed-hero products: SetData collects the chunk's entries and Update adds
/// each to the player.
/// </summary>
public class alnoDex_Packet_GetShopFixedHeroProductInfoListAck : fcGameMessage
{
    public int _info_count;
    public bool _send_complete;

    public List<ShopFixedHeroProductInfo> shophero_list = new List<ShopFixedHeroProductInfo>();

    public alnoDex_Packet_GetShopFixedHeroProductInfoListAck() : base() { }

    public override void SetData(byte[] pData)
    {
        fcPacket_GetShopFixedHeroProductInfoListAck packet = new fcPacket_GetShopFixedHeroProductInfoListAck();  //받은내용 세팅
        packet.ByteToPacket(pData);
        
            // Only the first _info_count entries of the packet array are taken into shophero_list.
            _info_count = packet.shop_fixed_hero_product_list_info._shop_fixed_hero_product_info_cnt;
            for (int i = 0; i < _info_count; i++)
            {
                shophero_list.Add(packet.shop_fixed_hero_product_list_info._shop_fixed_hero_product_info[i]);
            }
            _send_complete = packet.shop_fixed_hero_product_list_info._send_complete;

    }

    public override bool Update()
    {
        // Each entry is added to the player and gets its own item-update notice.
        for (int i = 0; i < shophero_list.Count; i++)
        {
            fcSingleton<fcPlayerInfo>.Instance.AddShopFixedHeroProductInfo(shophero_list[i]);
            fcSyncSendInfoExtend.Notify(new fcSyncSendinfo_ShopItemUpdate(false, shophero_list[i]._product_key));
        }
        // After the per-product notices, one PurchaseTimeOver sync is raised for each chunk
        // handled.
        fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Shop_Product_PurchaseTimeOver));

        return false;
    }
}
/// <summary>
/// Adds one fixed-hero product to the player and notifies listeners during SetData; Update does
/// nothing further.
/// </summary>
public  class alnoDex_Packet_GetShopFixedheroProductInfoAck : fcGameMessage { 
    public alnoDex_Packet_GetShopFixedheroProductInfoAck() : base() { } 

    public override void SetData(byte[] pData)
    {
        fcPacket_GetShopFixedHeroProductInfoAck packet = new  fcPacket_GetShopFixedHeroProductInfoAck();  //받은내용 세팅
        packet.ByteToPacket(pData);

        fcSingleton<fcPlayerInfo>.Instance.AddShopFixedHeroProductInfo(packet.shop_fixed_hero_product_info);
        fcSyncSendInfoExtend.Notify(new fcSyncSendinfo_ShopItemUpdate(false, packet.shop_fixed_hero_product_info._product_key));

    }

    public override bool Update()
    {
        return false;   
    }
}
/// <summary>
/// Applies heroes won from a shop draw. For each hero it records the card gain as reward info,
/// updates player heroes and queues card pluck directing. On the last chunk it triggers tutorial
/// and UI refreshes and corrects the old card counts used by the directing.
/// </summary>
public class alnoDex_Packet_CreateShopHeroListAck : fcGameMessage
{
    int _reward_no;
    ContentsRewardType _contents_reward_type;
    /// <summary>
    /// Starts at Max until SetData copies the packet's reward reason.
    /// </summary>
    REWARD_REASON _reward_reason = REWARD_REASON.Max;
    JackpotHeroInfo jackpot_hero_info;
    bool _send_complete;

    public alnoDex_Packet_CreateShopHeroListAck()
        : base()
    {

    }
    public override void SetData(byte[] pData)
    {
        fcPacket_CreateShopHeroListAck packet = new fcPacket_CreateShopHeroListAck();
        packet.ByteToPacket(pData);

        _reward_no = (int)packet.reward_no;
        _contents_reward_type = (ContentsRewardType)packet.contents_reward_type;
        _reward_reason = (REWARD_REASON)packet.reward_reason;

        jackpot_hero_info = packet.jackpot_hero_info;        
        _send_complete = packet.send_complete;
    }

    public override bool Update()
    {
        if (_contents_reward_type != ContentsRewardType.Shop)
        { 
        }

        fcContentRewardInfo rewardInfo = null; 
        // The draw needs the Shop reward info made by a successful shop purchase. Without it, the
        // method returns false before any hero is added.
        if(false == fcSingleton<fcUIManager>.Instance.GetContentsRewardInfoList(ContentsRewardType.Shop, out rewardInfo))        
            return false;

        List<int> new_hero_list = new List<int>();
        // Heroes are handled in packet order; the same index i reads _hero_info and _card_cnt from
        // the jackpot info.
        for (int i = 0; i < jackpot_hero_info._hero_info.Length; ++i)
        {
            int old_card_cnt = 0;

            // The old hero info is read before AddHeroInfo so the previous card count is still
            // known.
            HeroInfo old_heroInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(jackpot_hero_info._hero_info[i].hero_no);

            bool is_first_get_hero = false;
            // A hero the player did not have counts as first acquired, with an old card count of
            // 0.
            if (null == old_heroInfo)
            {
                is_first_get_hero = true;
            }
            else
            {
                old_card_cnt = old_heroInfo.card_cnt;//원본 hero info 가 있다면 그거해준다
            }

            fcSingleton<fcPlayerInfo>.Instance.AddHeroInfo(jackpot_hero_info._hero_info[i]);

            int new_card_cnt = jackpot_hero_info._hero_info[i].card_cnt;
            // The reward shows the gain, not the total. For example, 4 cards held and 7 reported
            // gives 3; a new hero reports its full count.
            int add_card_cnt = new_card_cnt - old_card_cnt;

            fcSingleton<fcUIManager>.Instance.AddContentsRewardInfo(ContentsRewardType.Shop, fcUI_Define.UI_RewardListPopup.RewardType.Hero, _reward_reason,
                jackpot_hero_info._hero_info[i].hero_no
                , add_card_cnt, _reward_no);
                                                     

           // Packs the jackpot info, index, previous count, the packet's per-hero card count and
           // the first-get flag for the card pluck directing.
           TransplantInfo transplantInfo = new TransplantInfo(jackpot_hero_info, i, old_card_cnt, jackpot_hero_info._card_cnt[i], is_first_get_hero);

           fcUI_CardPluckManager.instance.AddCardPluckInfo(transplantInfo);

           // Only first-time heroes get a NEW_HERO_<hero_no> user config entry and are queued for
           // a hero story update.
           if (is_first_get_hero)
           {
               // 최초로 hero를 획득했을시에만 체크한다
               fcSingleton<fcUserConfig>.Instance.SetUserConfig(string.Format("{0}_{1}", "NEW_HERO", jackpot_hero_info._hero_info[i].hero_no)
                                                                                                , jackpot_hero_info._hero_info[i].hero_key, true);

               new_hero_list.Add(jackpot_hero_info._hero_info[i].hero_key);
           }
        }

        // 영웅 스토리 정보 갱신
        for( int i=0 ; i<new_hero_list.Count ; ++i )
        {
            // Hero keys of zero or less are skipped when collecting stories.
            if(new_hero_list[i] > 0)
                fcSingleton<fcPlayerInfo>.Instance.CollectHeroStory(new_hero_list[i]);
        }

        // This block runs only on the last chunk, so it sees every pluck info the card pluck
        // manager holds at that point.
        if (_send_complete)
        {
            // 튜트로얼 조건 체크해서 신규튜토 발생시킴
            fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.HeroInfo_HasHero);

            fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_List, 2);
            // 뽑기용 HERO_LIST 요청 메시지
            fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Shop_List_BuyFixedHero, 1);
                 
            //디렉팅 처리 리스트 정리			
            Dictionary<int, List<int>> dic_heroDirectingGrade = new Dictionary<int, List<int>>();

			var cardPluckInfos = fcUI_CardPluckManager.instance.GetCardPluckInfos();
			for(int i=0; i<cardPluckInfos.Count; i++)
			{
			    if(false == dic_heroDirectingGrade.ContainsKey(cardPluckInfos[i]._heroInfo.hero_key))
                    dic_heroDirectingGrade[cardPluckInfos[i]._heroInfo.hero_key] = new List<int>();

                dic_heroDirectingGrade[cardPluckInfos[i]._heroInfo.hero_key].Add( cardPluckInfos[i]._receiveCardCount);
			}

            Dictionary<int, System.UInt16> used_info = new Dictionary<int, System.UInt16>();

            // Walks pluck infos backwards, giving each entry of a hero its last unused received
            // count. It first subtracts the cards already assigned to later pulls of that hero.
            // For example, pulls of 1 then 2 with card_cnt 5: the later entry gets old count 3 and
            // used becomes 2; the earlier one has card_cnt lowered to 3 and gets old count 2.
            for( int i=cardPluckInfos.Count-1 ; i>=0 ; --i )
            {
                int hero_key = cardPluckInfos[i]._heroInfo.hero_key;

                if(used_info.ContainsKey(hero_key) == false)
                    used_info.Add(hero_key, 0);

                if (dic_heroDirectingGrade.ContainsKey(hero_key) && dic_heroDirectingGrade[hero_key].Count > 0)
                {
                    int last_cout = dic_heroDirectingGrade[hero_key][dic_heroDirectingGrade[hero_key].Count - 1];

                    // Lowers the card_cnt on that pluck info's hero info object, so the count
                    // shown for an earlier pull excludes the cards of later pulls.
                    if (used_info[hero_key] > 0)
                        cardPluckInfos[i]._heroInfo.card_cnt -= used_info[hero_key];

                    cardPluckInfos[i]._oldCardCount = cardPluckInfos[i]._heroInfo.card_cnt - last_cout;// 바뀔값을 적용하고 디렉팅 끝난다음에 보이게 해야되므로 여기서 뺀다
                    used_info[hero_key] += (System.UInt16)last_cout;

                    // Drops the count just used, so the next earlier entry of the same hero takes
                    // the previous one.
                    dic_heroDirectingGrade[hero_key].RemoveAt(dic_heroDirectingGrade[hero_key].Count - 1);
                }
            }
        }
        return false;
    }
}


/// <summary>
/// Handles the server's go-ahead for a cash-shop purchase. On success it hands product key and
/// payload to the purchase manager to start the store purchase; other results do nothing here.
/// </summary>
public class alnoDex_Packet_PurchaseCashShopAck : fcGameMessage
{
    public byte _result;
    public ulong _player_no;
    public ushort _product_key;
    public int _payload;

    public alnoDex_Packet_PurchaseCashShopAck() : base() { }

    public override void SetData(byte[] pData)
    {
        var packet = new fcPacket_PurchaseCashShopAck();
        packet.ByteToPacket(pData);
        _result = packet.result;
        _player_no = packet.player_no;
        // The product key is narrowed to ushort here and passed in that form to RequestBuy.
        _product_key = (ushort)packet.product_key;
        _payload = packet.payload;
    }

    public override bool Update()
    {
        switch (_result)
        {
            case (byte)fcPacket_PurchaseCashShopAck.result_type.success:
                {
                    // Shows a waiting message while the store purchase runs.
                    fcUI_WaitingMessageManager.instance.Show(20);

                    // Starts the store purchase with the server-issued payload; the later
                    // ConsumeCashShopAck reports how the server settled it.
                    fcSingleton<fcPurchaseManager>.Instance.RequestBuy( _product_key, _payload );

                }
                break;
        }

        return false;
    }
}


/// <summary>
/// Handles the server's verdict on a finished cash purchase. It shows the message for the result,
/// reports successful sales to the tracking SDKs, and consumes the product through the purchase
/// manager unless the result leaves it pending.
/// </summary>
public class alnoDex_Packet_ConsumeCashShopAck : fcGameMessage
{
    fcPacket_ConsumeCashShopAck.result_type _result;
    ulong _player_no;
    int _item_key;
    int _world_no;

    public alnoDex_Packet_ConsumeCashShopAck()
        : base()
    {
    }
    public override void SetData(byte[] pData)
    {
        var packet = new fcPacket_ConsumeCashShopAck();
        packet.ByteToPacket(pData);
        _player_no = packet.player_no;
        _result = (fcPacket_ConsumeCashShopAck.result_type)packet.result;
        _item_key = packet.product_key;
        _world_no = packet.world_no;

    }

    public override bool Update()
    {
        // Decides whether Consume runs at the end. Only invalid_app_id and incorrect_world_no keep
        // it false; success, every other named result and unknown values set it true.
        bool consume = false;

        switch (_result)
        {
            case fcPacket_ConsumeCashShopAck.result_type.success:
                {
                    consume = true;
                    // Broadcasts purchase success before the table lookup and message boxes.
                    fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Shop_Product_BuySuccess));



                    // Looks up the cash-shop table entry by product key; its type, store product
                    // id and price drive the messages and tracking below.
                    fcDataInfoCashShop target_info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCashShop>(_item_key, fcE_DATAINFO_TYPE.CashShop);

                    // Costume products show no box. Account_Growth shows the growth text, and all
                    // others show the generic success text, both with the delivery-complete sound.
                    if (target_info._cashProductType == fcE_CashProductType.Costume)
                    {
                    }
                    else if (target_info._cashProductType == fcE_CashProductType.Account_Growth)
                        fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_CashShop_Success_Growth", fcE_MESSAGEBOX_TYPE.OK, null, 0, fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.COMPLETE_DELIVERTY_MAIL));
                    else
                        fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_CashShop_Success", fcE_MESSAGEBOX_TYPE.OK, null, 0, fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.COMPLETE_DELIVERTY_MAIL));

                    // 트래픽 연동
                    string strAndroidProduct = string.Empty;
                    // The same Android product id and currency code are sent to Tapjoy, AppsFlyer
                    // and Facebook.
                    strAndroidProduct = target_info._android_product;
                    string strKRW = "KRW";
                    // Reports the sale to Tapjoy with product id, currency code and table price.
                    TapjoyUnity.Tapjoy.TrackPurchase(strAndroidProduct, strKRW, target_info._price);

                    {
                        // AF_TRACK PURCHASE 트래픽 분석
                        Dictionary<string, string> eventValue = new Dictionary<string, string>();
                        // Builds the AppsFlyer purchase event using its standard in-app event
                        // keys; revenue is sent as the price's string form.
                        eventValue.Add(AppsFlyer.AFInAppEvents.CONTENT_ID, strAndroidProduct);
                        eventValue.Add(AppsFlyer.AFInAppEvents.CURRENCY, strKRW);
                        eventValue.Add(AppsFlyer.AFInAppEvents.REVENUE, target_info._price.ToString());
                        AppsFlyer.trackRichEvent(AppsFlyer.AFInAppEvents.PURCHASE, eventValue);
                    }

                    // 페이스북 구매 로깅
                    var parameters = new Dictionary<string, object>();
                    parameters["hheb_packagename"] = strAndroidProduct;
                    // Logs the purchase to the Facebook SDK, with the price cast to float and the
                    // product id as a custom parameter.
                    Facebook.Unity.FB.LogPurchase((float)target_info._price, strKRW, parameters);

                }
                break;
            case fcPacket_ConsumeCashShopAck.result_type.invalid_app_id:
                {
                    // An invalid app id only shows a message; consume stays false, so Consume is
                    // not called for this product.
                    fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_CashShop_Invalid_App_ID", fcE_MESSAGEBOX_TYPE.OK, null, 0, string.Empty);
                }
                break;
            case fcPacket_ConsumeCashShopAck.result_type.invalid_token:
            case fcPacket_ConsumeCashShopAck.result_type.invalid_payload:
                {
                    consume = true;
                    string strMsg = fcSingleton<fcGameText>.Instance.GetText("UI_CashShop_Consume_Error", true);
                    // Appends the numeric result code in parentheses after the localized text, so
                    // the shown message carries that code.
                    strMsg = strMsg + "(" + ((int)_result).ToString() + ")";
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMsg, fcE_MESSAGEBOX_TYPE.OK, null, 0, string.Empty);
                }
                break;
            case fcPacket_ConsumeCashShopAck.result_type.incorrect_world_no:
                {
                    // Looks up a display name for the world number. If the text is empty, the
                    // number itself is shown instead; for example, world 7 with no name shows 7.
                    string strServerName = fcSingleton<fcGameText>.Instance.GetText("World_Name_" + _world_no.ToString(), false);
                    if (strServerName.Length == 0)
                    {
                        strServerName = _world_no.ToString();
                    }
                    string strMsg = fcSingleton<fcGameText>.Instance.GetText("UI_CashShop_Incorrect_World_No", true);
                    // Puts the world name into the {Value} placeholder of the message text.
                    strMsg = strMsg.Replace("{Value}", strServerName);
                    strMsg = strMsg.Replace("{Value}", strServerName);
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMsg, fcE_MESSAGEBOX_TYPE.OK, null, 0, string.Empty);
                }
                break;
            case fcPacket_ConsumeCashShopAck.result_type.db_error:
            case fcPacket_ConsumeCashShopAck.result_type.consume_error:
            case fcPacket_ConsumeCashShopAck.result_type.exception:
                {
                    consume = true;
                    // Server-side failures use the customer text variant, with the result code
                    // appended the same way.
                    string strMsg = fcSingleton<fcGameText>.Instance.GetText("UI_CashShop_Consume_Error_Customer", true);
                    strMsg = strMsg + "(" + ((int)_result).ToString() + ")";
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMsg, fcE_MESSAGEBOX_TYPE.OK, null, 0, string.Empty);
                }
                break;
            case fcPacket_ConsumeCashShopAck.result_type.cancelled_token:
            case fcPacket_ConsumeCashShopAck.result_type.different_product_id:
            case fcPacket_ConsumeCashShopAck.result_type.consumed_token:
            case fcPacket_ConsumeCashShopAck.result_type.used_payload:
            case fcPacket_ConsumeCashShopAck.result_type.expired_payload:
                {
                    consume = true;
                }
                break;
            default:
                {
                    consume = true;
                }
                break;
        }

        if (consume)
        {
            // Runs for every result that set consume, using the product key from the reply.
            fcSingleton<fcPurchaseManager>.Instance.Consume(_item_key);
        }

        return false;
    }
}


/// <summary>
/// Applies one reply listing account pension infos. It stores a fixed five-slot array and updates
/// the player with the first count entries.
/// </summary>
public class alnoDex_Packet_GetCashShopAccountPensionInfoListAck : fcGameMessage
{
    public byte _cash_shop_account_pension_info_cnt;
    public bool _send_complete;
    public CashShopAccountPensionInfo[] _cash_shop_account_pension_info = new CashShopAccountPensionInfo[5];

    public alnoDex_Packet_GetCashShopAccountPensionInfoListAck()
        : base()
    {
    }
    public override void SetData(byte[] pData)
    {
        var packet = new fcPacket_GetCashShopAccountPensionInfoListAck();
        packet.ByteToPacket(pData);

        // All five slots are copied whatever the count; Update only reads the first
        // _cash_shop_account_pension_info_cnt of them.
        for (int i = 0; i < 5; ++i)
        {
            _cash_shop_account_pension_info[i] = packet.cash_shop_account_pension_info[i];
        }
        _cash_shop_account_pension_info_cnt = packet.cash_shop_account_pension_info_cnt;
        _send_complete = packet.send_complete;

    }

    public override bool Update()
    {
        // Each entry goes to UpdateCashShopAccountPensionInfo in slot order.
        for (int i = 0; i < _cash_shop_account_pension_info_cnt; ++i)
        {
            fcSingleton<fcPlayerInfo>.Instance.UpdateCashShopAccountPensionInfo(_cash_shop_account_pension_info[i]);
        }
        return false;
    }
}

/// <summary>
/// Applies the result of buying an account pension product; only result 0 changes player data.
/// </summary>
public class alnoDex_Packet_PurchaseCashShopAccountPensionInfoAck : fcGameMessage
{
    public byte _result;
    public CashShopAccountPensionInfo _cash_shop_account_pension_info = new CashShopAccountPensionInfo();

    public alnoDex_Packet_PurchaseCashShopAccountPensionInfoAck()
        : base()
    {
    }
    public override void SetData(byte[] pData)
    {
        var packet = new fcPacket_PurchaseCashShopAccountPensionInfoAck();
        packet.ByteToPacket(pData);

        _result = packet.result;
        _cash_shop_account_pension_info.Copy(packet.cash_shop_account_pension_info);

    }

    public override bool Update()
    {
        // A result of 0 counts as success; any other value leaves player data unchanged and raises
        // no notices.
        if (_result == 0)
        {
            fcSingleton<fcPlayerInfo>.Instance.UpdateCashShopAccountPensionInfo(_cash_shop_account_pension_info);
            // Raises an item update flagged true for this product, then the general account
            // pension sync.
            fcSyncSendInfoExtend.Notify(new fcSyncSendinfo_ShopItemUpdate(true, _cash_shop_account_pension_info._product_key));
            fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Shop_Product_AccountPenstionUpdate));
        }
        return false;
    }
}

/// <summary>
/// Applies the result of claiming an account pension reward. On result 0 it updates the info and
/// raises only the pension sync, with no item update.
/// </summary>
public class alnoDex_Packet_GetCashShopAccountPensionRewardAck : fcGameMessage
{
    public byte _result;
    public CashShopAccountPensionInfo _cash_shop_account_pension_info = new CashShopAccountPensionInfo();

    public alnoDex_Packet_GetCashShopAccountPensionRewardAck()
        : base()
    {
    }
    public override void SetData(byte[] pData)
    {
        var packet = new fcPacket_GetCashShopAccountPensionRewardAck();
        packet.ByteToPacket(pData);

        _result = packet.result;
        _cash_shop_account_pension_info.Copy(packet.cash_shop_account_pension_info);

    }

    public override bool Update()
    {
        if (_result == 0)
        {
            fcSingleton<fcPlayerInfo>.Instance.UpdateCashShopAccountPensionInfo(_cash_shop_account_pension_info);
            fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Shop_Product_AccountPenstionUpdate));
        }

        return false;
    }
}

/// <summary>
/// Applies one reply listing account growth infos, using the same five-slot, first-count pattern as
/// the pension list.
/// </summary>
public class alnoDex_Packet_GetCashShopAccountGrowthInfoListAck : fcGameMessage
{
    public byte _cash_shop_account_growth_info_cnt;
    public bool _send_complete;
    public CashShopAccountGrowthInfo[] _cash_shop_account_growth_info = new CashShopAccountGrowthInfo[5];

    public alnoDex_Packet_GetCashShopAccountGrowthInfoListAck()
        : base()
    {
    }
    public override void SetData(byte[] pData)
    {
        var packet = new fcPacket_GetCashShopAccountGrowthInfoListAck();
        packet.ByteToPacket(pData);

        // Copies all five slots; Update reads only the first _cash_shop_account_growth_info_cnt
        // entries.
        for (int i = 0; i < 5; ++i)
        {
            _cash_shop_account_growth_info[i] = packet.cash_shop_account_growth_info[i];
        }
        _cash_shop_account_growth_info_cnt = packet.cash_shop_account_growth_info_cnt;
        _send_complete = packet.send_complete;

    }

    public override bool Update()
    {
        for (int i = 0; i < _cash_shop_account_growth_info_cnt; ++i)
        {
            fcSingleton<fcPlayerInfo>.Instance.UpdateCashShopAccountGrowthInfo(_cash_shop_account_growth_info[i]);
        }
        return false;
    }
}

/// <summary>
/// Applies the result of buying an account growth product; result 0 updates the player and raises
/// an item update flagged true plus the growth sync.
/// </summary>
public class alnoDex_Packet_PurchaseCashShopAccountGrowthInfoAck : fcGameMessage
{
    public byte _result;
    public CashShopAccountGrowthInfo _cash_shop_account_growth_info = new CashShopAccountGrowthInfo();

    public alnoDex_Packet_PurchaseCashShopAccountGrowthInfoAck()
        : base()
    {
    }
    public override void SetData(byte[] pData)
    {
        var packet = new fcPacket_PurchaseCashShopAccountGrowthInfoAck();
        packet.ByteToPacket(pData);

        _result = packet.result;
        _cash_shop_account_growth_info.Copy(packet.cash_shop_account_growth_info);

    }

    public override bool Update()
    {
        if (_result == 0)
        {
            fcSingleton<fcPlayerInfo>.Instance.UpdateCashShopAccountGrowthInfo(_cash_shop_account_growth_info);
            fcSyncSendInfoExtend.Notify(new fcSyncSendinfo_ShopItemUpdate(true, _cash_shop_account_growth_info._product_key));
            fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Shop_Product_GrowthInfoUpdate));
        }
        return false;
    }
}

/// <summary>
/// Applies the result of claiming an account growth reward. On result 0 it updates the info, shows
/// the package reward message with the delivery sound and raises the growth sync.
/// </summary>
public class alnoDex_Packet_GetCashShopAccountGrowthRewardAck : fcGameMessage
{
    public byte _result;
    public CashShopAccountGrowthInfo _cash_shop_account_growth_info = new CashShopAccountGrowthInfo();

    public alnoDex_Packet_GetCashShopAccountGrowthRewardAck()
        : base()
    {
    }
    public override void SetData(byte[] pData)
    {
        var packet = new fcPacket_GetCashShopAccountGrowthRewardAck();
        packet.ByteToPacket(pData);

        _result = packet.result;
        _cash_shop_account_growth_info.Copy(packet.cash_shop_account_growth_info);

    }

    public override bool Update()
    {
        if (_result == 0)
        {
            fcSingleton<fcPlayerInfo>.Instance.UpdateCashShopAccountGrowthInfo(_cash_shop_account_growth_info);
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Shop_PackageItemGetReward", true), fcE_MESSAGEBOX_TYPE.OK, null, 0, fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.COMPLETE_DELIVERTY_MAIL));
            fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Shop_Product_GrowthInfoUpdate));

        }
        else
        {
            switch (_result)
            {
                case 100://UI_Shop_RewardItemAlreadyBought
                    break;
                case 101://UI_Shop_FailedLimitRetriveReward
                    break;

            }
        }
        return false;
    }
}

/// <summary>
/// Applies one reply listing term pension infos, using the same five-slot, first-count pattern as
/// the other lists.
/// </summary>
public class alnoDex_Packet_GetCashShopTermPensionInfoListAck : fcGameMessage
{
    public byte _cash_shop_term_pension_info_cnt;
    public bool _send_complete;
    public CashShopTermPensionInfo[] _cash_shop_term_pension_info = new CashShopTermPensionInfo[5];

    public alnoDex_Packet_GetCashShopTermPensionInfoListAck()
        : base()
    {
    }
    public override void SetData(byte[] pData)
    {
        var packet = new fcPacket_GetCashShopTermPensionInfoListAck();
        packet.ByteToPacket(pData);

        // Copies all five slots; only the first _cash_shop_term_pension_info_cnt are applied in
        // Update.
        for (int i = 0; i < 5; ++i)
        {
            _cash_shop_term_pension_info[i] = packet.cash_shop_term_pension_info[i];
        }
        _cash_shop_term_pension_info_cnt = packet.cash_shop_term_pension_info_cnt;
        _send_complete = packet.send_complete;

    }

    public override bool Update()
    {
        for (int i = 0; i < _cash_shop_term_pension_info_cnt; ++i)
        {
            fcSingleton<fcPlayerInfo>.Instance.UpdateCashShopTermPension(_cash_shop_term_pension_info[i]);
        }
        return false;
    }
}

/// <summary>
/// Applies the result of buying a term pension product. On result 0 it updates the player, raises
/// an item update flagged true and the daily package sync.
/// </summary>
public class alnoDex_Packet_PurchaseCashShopTermPensionInfoAck : fcGameMessage
{
    public byte _result;
    public CashShopTermPensionInfo _cash_shop_term_pension_info = new CashShopTermPensionInfo();

    public alnoDex_Packet_PurchaseCashShopTermPensionInfoAck()
        : base()
    {
    }
    public override void SetData(byte[] pData)
    {
        var packet = new fcPacket_PurchaseCashShopTermPensionInfoAck();
        packet.ByteToPacket(pData);

        _result = packet.result;
        _cash_shop_term_pension_info.Copy(packet.cash_shop_term_pension_info);

    }

    public override bool Update()
    {
        if (_result == 0)
        {
            fcSingleton<fcPlayerInfo>.Instance.UpdateCashShopTermPension(_cash_shop_term_pension_info);
            fcSyncSendInfoExtend.Notify(new fcSyncSendinfo_ShopItemUpdate(true, _cash_shop_term_pension_info._product_key));
            fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Shop_Product_DailyPackageUpdate));
        }
        return false;
    }
}


/// <summary>
/// Applies the result of claiming a term pension reward. On result 0 it updates the info and raises
/// the daily package sync, with no item update.
/// </summary>
public class alnoDex_Packet_GetCashShopTermPensionRewardAck : fcGameMessage
{
    public byte _result;
    public CashShopTermPensionInfo _cash_shop_term_pension_info = new CashShopTermPensionInfo();

    public alnoDex_Packet_GetCashShopTermPensionRewardAck()
        : base()
    {
    }
    public override void SetData(byte[] pData)
    {
        var packet = new fcPacket_GetCashShopTermPensionRewardAck();
        packet.ByteToPacket(pData);

        _result = packet.result;
        _cash_shop_term_pension_info.Copy(packet.cash_shop_term_pension_info);

    }

    public override bool Update()
    {
        if (_result == 0)
        {
            fcSingleton<fcPlayerInfo>.Instance.UpdateCashShopTermPension(_cash_shop_term_pension_info);
            
            fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.Shop_Product_DailyPackageUpdate));
        }
        return false;
    }
}

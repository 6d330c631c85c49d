/*
 * These tests run the game's UI helpers, data tables and screen components inside the test
 * process. Tests that add rows to the shared data manager tables use keys from 990001 to 990031
 * and remove them in finally blocks, so other tests see the tables unchanged. Child builds the
 * named object paths that a screen looks up, and reflection fills private fields that a test has
 * no other way to set. Several tests keep a root inactive while they build it and activate it
 * afterwards, so that the component's activation-time code finds its children in place.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("InProcess")]
public class UiLogicTests
{
	[Fact]
	public void NumbersGetThousandsSeparatorsAndRounding()
	{
		Assert.Equal("1,234,567", fcUIUtil.ConvertNumberToString(1234567));
		// 1234.567 is cut to two decimals with rounding, giving 1,234.57. A string that is not a
		// number, such as "n/a", comes back unchanged.
		Assert.Equal("1,234.57", fcUIUtil.ConvertNumberToString(1234.567f));
		Assert.Equal("98,765", fcUIUtil.ConvertNumberToString("98765"));
		Assert.Equal("n/a", fcUIUtil.ConvertNumberToString("n/a"));
		// 0.125f is exactly representable, so this is a true midpoint. The test expects 0.13,
		// meaning the midpoint rounds up rather than to the even 0.12.
		Assert.Equal(0.13f, fcUIUtil.RoundValue(0.125f, 2));
	}

	[Fact]
	public void LargeAmountsSwitchToUnitsAtEachTypesThreshold()
	{
		Assert.Equal("9,999", fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Small, 9999));
		// Small switches to units at 10000 (9999 stays "9,999"). Medium shows 1999999 as "1.9M",
		// so the decimal is cut rather than rounded. Big keeps 999,999,999 in full and only
		// switches at billions.
		Assert.Equal("10K", fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Small, 10000));
		Assert.Equal("1.9M", fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Medium, 1999999));
		Assert.Equal("999,999,999", fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Big, 999999999));
		Assert.Equal("1.5B", fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Big, 1500000000));
	}

	[Fact]
	public void StatAndTimeTextsKeepTheirUnits()
	{
		// Critical shows a percent sign plus a colored bonus, while Attack shows a plain separated
		// number. With value 0 and the last argument true, only the -20 change is printed, with no
		// color tag.
		Assert.Equal("12.5%<color=#24FBFFFF> (+1.5%)</color>", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.Critical, 12.5f, 1.5f));
		Assert.Equal("1,234", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.Attack, 1234f));
		Assert.Equal("-20", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.Attack, 0f, -20f, true));
		Assert.Equal("59:59", fcUIUtil.GetTimeSpanText(new TimeSpan(0, 59, 59)));
		// Hours are not folded into days: 25 h 0 min 5 s prints as 25:00:05. Spans under an hour
		// drop the hours field, and a negative span shows 00:00.
		Assert.Equal("25:00:05", fcUIUtil.GetTimeSpanText(new TimeSpan(25, 0, 5)));
		Assert.Equal("00:00", fcUIUtil.GetTimeSpanText(TimeSpan.FromSeconds(-3)));
	}

	[Fact]
	public void ItemRewardPlacesListTheStagesThatDropIt()
	{
		fcDataManager data = fcSingleton<fcDataManager>.Instance;
		Dictionary<int, fcDataInfoBase> stages = data._data_list[(int)fcE_DATAINFO_TYPE.Stage];
		fcDataInfoStage normal = new fcDataInfoStage { _key = 990001, _stageType = StageType.Normal, _rewardGroupKey = 990001 };
		fcDataInfoStage adventure = new fcDataInfoStage { _key = 990002, _stageType = StageType.Adventure, _rewardGroupKey = 990001, _regionGroupKey = 7 };
		// These three share reward group 990001 or use a different group. A second Adventure stage
		// in region group 7, a RegionBoss stage, and a Normal stage whose group drops item 990009
		// are all expected to add no place.
		fcDataInfoStage[] skipped =
		{
			new fcDataInfoStage { _key = 990003, _stageType = StageType.Adventure, _rewardGroupKey = 990001, _regionGroupKey = 7 },
			new fcDataInfoStage { _key = 990004, _stageType = StageType.RegionBoss, _rewardGroupKey = 990001 },
			new fcDataInfoStage { _key = 990005, _stageType = StageType.Normal, _rewardGroupKey = 990002 },
		};
		try
		{
			foreach (fcDataInfoStage stage in new[] { normal, adventure, skipped[0], skipped[1], skipped[2] })
				stages.Add(stage._key, stage);
			// DoAfterLoad files each reward row under its group key in the data manager's reward
			// groups. The finally block removes those groups.
			new fcDataInfoReward { _rewardGroupKey = 990001, _rewardType = fcE_REWARD_TYPE.Item_Key, _rewardKey = 990001 }.DoAfterLoad();
			new fcDataInfoReward { _rewardGroupKey = 990002, _rewardType = fcE_REWARD_TYPE.Item_Key, _rewardKey = 990009 }.DoAfterLoad();
			fcDataInfoItem item = new fcDataInfoItem { _key = 990001, _isShortcut_Stage = true };

			Assert.True(item.DoSubAfterLoad());

			// Two places are expected. Normal stage 990001 is listed as Mission under NormalStage,
			// and region group 7 is listed once as Adventure under SpecialMenu, pointing at
			// 990002.
			Assert.Equal(2, item.rewardPlaceInfoCount);
			fcUI_RewardPlaceInfo mission = Assert.Single(item.dicRewardPlaceInfo[fcUI_Define.UI_RewardPlace.RewardPlaceGroupType.NormalStage]);
			fcUI_RewardPlaceInfo explore = Assert.Single(item.dicRewardPlaceInfo[fcUI_Define.UI_RewardPlace.RewardPlaceGroupType.SpecialMenu]);
			Assert.Equal((fcUI_Define.UI_RewardPlace.RewardPlaceType.Mission, (object)normal), (mission.rewardPlaceType, mission.rewardPlaceValue));
			Assert.Equal((fcUI_Define.UI_RewardPlace.RewardPlaceType.Adventure, (object)adventure), (explore.rewardPlaceType, explore.rewardPlaceValue));
		}
		finally
		{
			// All five keys are removed even if an Add failed partway, since removing an absent
			// key from a Dictionary just returns false.
			for (int key = 990001; key <= 990005; key++)
				stages.Remove(key);
			data._dataRewardGroup.Remove(990001);
			data._dataRewardGroup.Remove(990002);
		}
	}

	[Fact]
	public void RewardRulesMatchByKeyRarityAndKind()
	{
		fcDataInfoHero hero = new fcDataInfoHero { _key = 3, _heroRarity = HERO_RARITY_TYPE.Rare, _regionGroupKey = 2 };
		fcDataInfoJewel ruby = new fcDataInfoJewel { _key = 4, _jewel_type = JewelType.Ruby, _rarity = ITEM_RARITY_TYPE.Magic };
		fcDataInfoEquipment armor = new fcDataInfoEquipment { _key = 5, _equipmentType = EQUIPMENT_TYPE.Equipment_Armor, _itemRarity = ITEM_RARITY_TYPE.Unique };

		// Hero_Key matches on the hero's key. Hero_Region matches on region group and rarity, so
		// region 9 fails. Item_Key never matches a hero, even when the key is equal.
		Assert.True(fcUIUtil.IsEnableRewardDataByHero(Reward(fcE_REWARD_TYPE.Hero_Key, 3), hero));
		Assert.True(fcUIUtil.IsEnableRewardDataByHero(Reward(fcE_REWARD_TYPE.Hero_Region, 2, HERO_RARITY_TYPE.Rare), hero));
		Assert.False(fcUIUtil.IsEnableRewardDataByHero(Reward(fcE_REWARD_TYPE.Hero_Region, 9, HERO_RARITY_TYPE.Rare), hero));
		Assert.False(fcUIUtil.IsEnableRewardDataByHero(Reward(fcE_REWARD_TYPE.Item_Key, 3), hero));
		Assert.True(fcUIUtil.IsEnableRewardDataByJewel(Reward(fcE_REWARD_TYPE.Jewel_Ruby_All, 0, itemRarity: ITEM_RARITY_TYPE.Magic), ruby));
		Assert.False(fcUIUtil.IsEnableRewardDataByJewel(Reward(fcE_REWARD_TYPE.Jewel_Topaz_All, 0, itemRarity: ITEM_RARITY_TYPE.Magic), ruby));
		// Jewel_All still requires the rarity to match. The ruby is Magic, so Rare fails. The
		// typed kinds (Ruby_All, Armor_All) also match only their own kind.
		Assert.False(fcUIUtil.IsEnableRewardDataByJewel(Reward(fcE_REWARD_TYPE.Jewel_All, 0, itemRarity: ITEM_RARITY_TYPE.Rare), ruby));
		Assert.True(fcUIUtil.IsEnableRewardDataByEquipment(Reward(fcE_REWARD_TYPE.Equipment_Armor_All, 0, itemRarity: ITEM_RARITY_TYPE.Unique), armor));
		Assert.False(fcUIUtil.IsEnableRewardDataByEquipment(Reward(fcE_REWARD_TYPE.Equipment_Weapon_All, 0, itemRarity: ITEM_RARITY_TYPE.Unique), armor));
	}

	static fcDataInfoReward Reward(fcE_REWARD_TYPE type, int key, HERO_RARITY_TYPE heroRarity = HERO_RARITY_TYPE.None, ITEM_RARITY_TYPE itemRarity = ITEM_RARITY_TYPE.None)
	{
		// Rarities default to None when a rule does not set them.
		return new fcDataInfoReward { _rewardType = type, _rewardKey = key, _heroOutputRarity = heroRarity, _itemOutputRarity = itemRarity };
	}

	[Fact]
	public void DamageSyncReachesTheBoundTrainingScreenUntilItIsRemoved()
	{
		GameObject root = new GameObject("TrainningStageInGame");
		try
		{
			Child(root, "Content/Character1");
			Child(root, "Content/BG", typeof(RectTransform));
			Child(root, "Content/BottomBG", typeof(RectTransform));
			Child(root, "MaxDamage/DamageText", typeof(Text));
			Text damage = Child(root, "MaxDamage/DamageValue", typeof(Text)).GetComponent<Text>();
			Child(root, "DPSInfo/DPSText", typeof(Text));
			Child(root, "DPSInfo/Btn_SelectSlot", typeof(fcUIButton));
			// The test expects adding the screen to bind it to the DPS sync, with no other call
			// needed.
			fcBattleUI_TrainningStageInGame screen = root.AddComponent<fcBattleUI_TrainningStageInGame>();

			SendDamage(12345.9f);
			// 12345.9 is shown as 12,345, so the fraction is dropped rather than rounded.
			Assert.Equal("12,345", damage.text);

			// Only the component is destroyed, so its Text stays. The unchanged text after sending
			// 5 shows that the screen stopped listening.
			UnityEngine.Object.DestroyImmediate(screen);
			SendDamage(5f);
			Assert.Equal("12,345", damage.text);
		}
		finally
		{
			UnityEngine.Object.DestroyImmediate(root);
		}
	}

	static void SendDamage(float damage)
	{
		new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_UI_DpsUpdate) { _data_object = new AttackInfo { damage = damage } }.Notify();
	}

	static GameObject Child(GameObject root, string path, params Type[] components)
	{
		GameObject parent = root;
		// Each path segment reuses an existing child of that name or creates a new one. For
		// example, "MaxDamage/DamageText" and then "MaxDamage/DamageValue" share a single
		// MaxDamage. Components go only on the last object, which is returned.
		foreach (string name in path.Split('/'))
		{
			Transform found = parent.transform.Find(name);
			GameObject go = found != null ? found.gameObject : new GameObject(name);
			// false keeps the child's local position rather than its world position.
			go.transform.SetParent(parent.transform, false);
			parent = go;
		}
		foreach (Type type in components)
			parent.AddComponent(type);
		return parent;
	}

	[Fact]
	public void ChatWindowOpenedAtTheSavedLowestOpacityStaysHalfOpaque()
	{
		AssetBundle bundle = AssetBundle.LoadFromFile(Application.streamingAssetsPath + "/ui_common.assetbundle");
		// The alpha is saved before the window is instantiated, and the test expects the new
		// window to start at that alpha.
		fcSingleton<fcUserConfig>.Instance.Save_ChatWindow_Alpha(0.5f);
		GameObject window = UnityEngine.Object.Instantiate(bundle.LoadAsset<GameObject>("UIG_Chatting"));
		try
		{
			Assert.Equal(0.5f, window.GetComponent<CanvasGroup>().alpha);
		}
		finally
		{
			UnityEngine.Object.DestroyImmediate(window);
			// true also unloads the objects loaded from the bundle. Alpha 1 is saved back
			// afterwards so later windows start opaque.
			bundle.Unload(true);
			fcSingleton<fcUserConfig>.Instance.Save_ChatWindow_Alpha(1f);
		}
	}

	[Fact]
	public void UiMessageClosesOnlyBoundPopupsOfItsType()
	{
		fcUI_FigureConnectPopup popup = new GameObject("FigureConnectPopup").AddComponent<fcUI_FigureConnectPopup>();
		fcUI_FigureConnectPopup removed = new GameObject("FigureConnectPopupRemoved").AddComponent<fcUI_FigureConnectPopup>();
		GameObject removedObject = removed.gameObject;
		try
		{
			// Only the component is destroyed. Its object stays and is activated, so the test can
			// see whether a message still reaches it.
			UnityEngine.Object.DestroyImmediate(removed);
			popup.gameObject.SetActive(true);
			removedObject.SetActive(true);

			// A message for another UI type must leave the popup open.
			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Login_ServerList, (int)fcUI_FigureConnectPopup.fcE_Sub_Type.Complete);
			Assert.True(popup.gameObject.activeSelf);

			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_FigureConnectPopup, (int)fcUI_FigureConnectPopup.fcE_Sub_Type.Complete);
			// The message for its own type closes the live popup. The object whose component was
			// destroyed stays active, so destroyed popups receive nothing.
			Assert.False(popup.gameObject.activeSelf);
			Assert.True(removedObject.activeSelf);
		}
		finally
		{
			UnityEngine.Object.DestroyImmediate(popup.gameObject);
			UnityEngine.Object.DestroyImmediate(removedObject);
		}
	}

	[Fact]
	public void InventoryItemRecycledWithItsMenuOpenSendsTheClose()
	{
		fcDataManager data = fcSingleton<fcDataManager>.Instance;
		Dictionary<int, fcDataInfoBase> items = data._data_list[(int)fcE_DATAINFO_TYPE.Item];
		GameObject go = new GameObject("UI_InventoryItem", typeof(RectTransform), typeof(fcUIButton));
		List<int> sent = new List<int>();
		Action<fcUIMessage_Basic> listen = message => sent.Add(message._sub_type);
		fcSyncBinder binder;
		fcSingleton<fcSyncUIManager>.Instance.TryGetBinder(fcE_SyncBindType.UI, out binder);
		try
		{
			items.Add(990031, new fcDataInfoItem { _key = 990031, _itemType = fcE_ITEM_TYPE.RandomBox });
			fcPlayerInfo.Instance.AddItemInfo(new ItemInfo { _serial_no = 990031, _key = 990031, _value = 2 });
			fcUI_InventoryItem item = go.AddComponent<fcUI_InventoryItem>();
			typeof(fcUI_InventoryItem).GetField("_txtAmount", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(item, Child(go, "Amount", typeof(Text)).GetComponent<Text>());
			item.UpdateItem(990031);
			// The handler is bound only after this call, so sent records only what the second
			// UpdateItem sends.
			item.Notify_Active(true);
			binder.Bind(fcE_UI_Type.Slide_Hero_InvenMaterial, listen);

			item.UpdateItem(990031);

			// Exactly one CloseItemSelectMenu is expected for the inventory material panel type.
			Assert.Equal(new[] { (int)fcUI_InventoryPanel.fcE_Sub_Type.CloseItemSelectMenu }, sent);
		}
		finally
		{
			binder.UnBind(fcE_UI_Type.Slide_Hero_InvenMaterial, listen);
			fcPlayerInfo.Instance.dicItemList.Remove(990031);
			items.Remove(990031);
			UnityEngine.Object.DestroyImmediate(go);
		}
	}

	[Fact]
	public void MessageBoxDestroyedBeforeAnAnswerLeavesNoHandlerForOtherBoxes()
	{
		GameObject root = new GameObject("UI_Messagebox");
		int calls = 0;
		Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> handler = type => calls++;
		try
		{
			// The root stays inactive until the Text and four buttons exist, so the box finds them
			// when it is activated.
			root.SetActive(false);
			Child(root, "Text", typeof(Text));
			foreach (string button in new[] { "Btn_OK", "Btn_Yes", "Btn_No", "Btn_Cancel" })
				Child(Child(root, button, typeof(fcUIButton)), "Text", typeof(Text));
			fcUI_MessageBox box = root.AddComponent<fcUI_MessageBox>();
			root.SetActive(true);
			fcUIManager.OpenUI(box, new fcUI_MessageBox.Info { _message = "Sure?", _message_type = fcE_MESSAGEBOX_TYPE.OKCANCEL, _call_back = handler });

			UnityEngine.Object.DestroyImmediate(root);
			// The broadcast uses the name the box is given through handler.ToString(). Once the
			// box is destroyed, the test expects nothing to call the handler.
			Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.Broadcast(handler.ToString(), fcE_MESSAGEBOX_CONFIRM_TYPE.OK);

			Assert.Equal(0, calls);
		}
		finally
		{
			// The listener is removed only if it ran. Removing a listener that is not registered
			// throws in Messenger.
			if (calls > 0)
				Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.RemoveListener(handler.ToString(), handler);
			UnityEngine.Object.DestroyImmediate(root);
		}
	}

	[Fact]
	public void GuildBossRanksSkipPastATie()
	{
		List<fcGuildBossRewardInfo> list = new List<fcGuildBossRewardInfo>();
		foreach (int damage in new[] { 100, 50, 100, 40 })
			list.Add(new fcGuildBossRewardInfo(new NotoriousBossDamageRankInfo { guild_name = "Guild".ToCharArray(), damage_point = damage }));
		fcGuildBossRewardInfo.SortWithDamage(ref list);
		// The damages 100, 50, 100, 40 sort to 100, 100, 50, 40. The tied pair shares rank 1, and
		// the next rank skips to 3.
		Assert.Equal(new[] { 1, 1, 3, 4 }, list.ConvertAll(x => x.p_Rank));
	}

	[Fact]
	public void AttackFrameWithoutBulletScaleOrFollowTargetKeepsTheDefaults()
	{
		// The JSON has no keys for effect scale or follow target, and BulletType is empty. The
		// defaults are expected to stay at 1 and true.
		SimpleJSON.JSONClass node = (SimpleJSON.JSONClass)SimpleJSON.JSON.Parse("{\"name\": \"Attack\", \"value\": \"Attack\", \"Time\": 0.4, \"BulletType\": \"\", \"BulletTargetType\": \"Center\", \"BulletHitTargetType\": \"Center\", \"ReactionType\": \"None\"}");
		fcFrameAttack attack = new fcFrameAttack("Attack", node);
		Assert.True(attack.LoadJson());
		Assert.Equal(1f, attack.p_bullet_info._effect_scale);
		Assert.True(attack.p_bullet_info._follow_target);
	}

	[Fact]
	public void LoadMoreRowThatNeverShowedAGiftAsksForTheNextPage()
	{
		GameObject row = new GameObject("UI_PresentItem", typeof(RectTransform));
		GameObject icon = new GameObject("UI_RewardCommonItem");
		try
		{
			fcResourceManager.Init();
			fcResourceManager.AddPreloadObject(fcE_Preload_Type.None, "UI_REWARDCOMMONITEM.PREFAB", icon);
			// The row stays inactive while the component is added and _btnMore is injected, so
			// activation sees the button.
			row.SetActive(false);
			fcUIButton more = Child(row, "More/Btn_More", typeof(fcUIButton)).GetComponent<fcUIButton>();
			fcUI_PresentDragInfo info = row.AddComponent<fcUI_PresentDragInfo>();
			typeof(fcUI_PresentDragInfo).GetField("_btnMore", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(info, more);
			row.SetActive(true);

			// The row is set up as a load-more entry and its button is clicked. The test expects
			// that click to flag the next page request.
			info.SetMoreData(PRESENT_CALL_TYPE.Goods, 42);
			more.onClick.Invoke();

			Assert.True(fcSingleton<fcPlayerInfo>.Instance.p_presentNoticeUpdateInfo.isShowMore);
		}
		finally
		{
			fcSingleton<fcPlayerInfo>.Instance.p_presentNoticeUpdateInfo.isShowMore = false;
			fcResourceManager.Init();
			UnityEngine.Object.DestroyImmediate(row);
			UnityEngine.Object.DestroyImmediate(icon);
		}
	}

	[Fact]
	public void RewardGridListsMaterialsBeforeOtherItems()
	{
		fcDataManager data = fcSingleton<fcDataManager>.Instance;
		Dictionary<int, fcDataInfoBase> items = data._data_list[(int)fcE_DATAINFO_TYPE.Item];
		GameObject row = new GameObject("UI_MissionRewardInfoItem", typeof(RectTransform));
		GameObject icon = new GameObject("UI_RewardCommonItem", typeof(fcUI_RewardCommonItem));
		GameObject grid = new GameObject("Grid", typeof(RectTransform));
		try
		{
			// The resource manager is reset before and after, so only these two templates are
			// registered during the test.
			fcResourceManager.Init();
			row.SetActive(false);
			row.AddComponent<fcUI_StageRewardDragInfo>();
			fcResourceManager.AddPreloadObject(fcE_Preload_Type.None, "UI_MISSIONREWARDINFOITEM.PREFAB", row);
			fcResourceManager.AddPreloadObject(fcE_Preload_Type.None, "UI_REWARDCOMMONITEM.PREFAB", icon);
			items.Add(990021, new fcDataInfoItem { _key = 990021, _itemType = fcE_ITEM_TYPE.ShopTicket });
			items.Add(990022, new fcDataInfoItem { _key = 990022, _itemType = fcE_ITEM_TYPE.Material });
			// The ticket is added before the material, both with rate 100. The expected order puts
			// the material first, so the order comes from item type rather than insertion.
			foreach (int key in new[] { 990021, 990022 })
				new fcDataInfoReward { _rewardGroupKey = 990021, _rewardType = fcE_REWARD_TYPE.Item_Key, _rewardKey = key, _groupRate = 100 }.DoAfterLoad();

			fcUI_StageRewardDragGridLayout layout = grid.AddComponent<fcUI_StageRewardDragGridLayout>();
			layout.SetRewardGroupKeyList(new List<int> { 990021 });

			Assert.Equal(new[] { 990022, 990021 }, layout.lstChildren.ConvertAll(x => x.GetComponentInChildren<fcUI_RewardCommonItem>().p_key));
		}
		finally
		{
			items.Remove(990021);
			items.Remove(990022);
			data._dataRewardGroup.Remove(990021);
			fcResourceManager.Init();
			UnityEngine.Object.DestroyImmediate(grid);
			UnityEngine.Object.DestroyImmediate(row);
			UnityEngine.Object.DestroyImmediate(icon);
		}
	}
}

/*
 * An abstract Unity UI base for the battle result screen that plays a queue of reward animations
 * and then the end-of-battle popups. StartResult looks up the reward info for the current stage
 * type and hands it to the subclass hook _SetResultPlayFunc, which enqueues enumerators through
 * _AddResultPlayFunc. Update then runs them one at a time, each as a coroutine started by
 * _RunNextPlay. Each reward step takes a pooled slot from CreateRewardItem, runs
 * _EndRewardAnimation (content resize, scrolling, effects) and counts its amount up frame by frame
 * unless _isEnableSkip is set. InitializeResult clears slots, effects and flags before a run; the
 * hero-info region fills per-hero rows for the Attack, Defense and Support tabs and animates their
 * bars.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using fcUI_Define;

public abstract class fcBattleUI_Result_Base : fcUIBase
{
	/// <summary>
	/// Optional. When it is assigned, _NextRewardSlotDelay scrolls it toward the newest slot, and
	/// _EndRewardAnimation uses its defaultContentSize.x as the smallest width for the slot
	/// content.
	/// </summary>
	[SerializeField]
	protected fcUI_ScrollRect _scrollRectRewardSlot;
	/// <summary>
	/// Every use checks it for null first. Its raycast blocking is turned off by InitializeResult
	/// and turned back on by _PlayRewardEnd.
	/// </summary>
	protected CanvasGroup _canvasGroupRewardSlotScroll;
	/// <summary>
	/// Parent of every reward slot. Its constraintCount is reset by InitializeResult and is raised
	/// by one by each reward step whenever the child count has reached it.
	/// </summary>
	[SerializeField]
	protected GridLayoutGroup _gridLayoutRewardSlot;
	/// <summary>
	/// Starting constraintCount, and also the point at which _NextRewardSlotDelay switches from
	/// snapping the scroll to sliding it.
	/// </summary>
	[SerializeField] protected int _slideRewardSlotCount = 5; // 연출 슬라이드

	/// <summary>
	/// Kept from StartResult for subclasses; _EndAnimation reads _battleResult to decide on the
	/// growth guide.
	/// </summary>
	protected fcBattleManager.BattleResultInfo _battleResultInfo;
	protected BattleResult _battleResult;
	/// <summary>
	/// Set true only by _EndAnimation; cleared by both InitializeResult and StartResult.
	/// </summary>
	protected bool _isAnimationDone;
	/// <summary>
	/// When true, the count-up loops and most delays skip their yields, so a running step finishes
	/// within far fewer frames. Set from outside through isEnableSkip.
	/// </summary>
	protected bool _isEnableSkip;
	/// <summary>
	/// Steps are dequeued in the order _AddResultPlayFunc enqueued them.
	/// </summary>
	protected Queue<IEnumerator> _result_play_list = new Queue<IEnumerator>();
	/// <summary>
	/// The step currently running; null means Update may dequeue the next one.
	/// </summary>
	IEnumerator _next_play;
	/// <summary>
	/// Gate for the queue: false until StartResult, and cleared again by InitializeResult.
	/// </summary>
	bool _start_play;

	/// <summary>
	/// CreateRewardItem reads this object's localPosition for every newly created slot, so
	/// goTooltipLayer has to be assigned before the first reward step runs.
	/// </summary>
	protected GameObject _goTooltipLayer;

	/// <summary>
	/// Pool of created slots. CreateRewardItem reuses entries whose IsActiveSelf is false, and
	/// _InitRewardItem destroys and empties it.
	/// </summary>
	List<fcUI_RewardCommonItem> _lstRewardItem = new List<fcUI_RewardCommonItem>();
	/// <summary>
	/// Every effect made by CreateEffect, kept so that _InitEffect can destroy them.
	/// </summary>
	List<fcEffectObject> _lstRewardEffect = new List<fcEffectObject>();

	#region public property
	public bool isAnimationDone
	{
		get
		{
			return _isAnimationDone;
		}
	}
	public bool isEnableSkip
	{
		get
		{
			return _isEnableSkip;
		}
		set
		{
			_isEnableSkip = value;
		}
	}
	public GameObject goTooltipLayer
	{
		set
		{
			_goTooltipLayer = value;
		}
	}
	#endregion

	#region MonoBehaviour
	/// <summary>
	/// Update starts each queued enumerator as a coroutine, so whatever an item yields (waits or
	/// nested coroutines) is honoured before the item continues.
	/// </summary>
	void Update()
	{
		if(_start_play)
		{
			// Only one step runs at a time, because a new item is dequeued only after _RunNextPlay
			// has released the slot.
			if(_next_play == null && _result_play_list.Count > 0)
			{
				_next_play = _result_play_list.Dequeue();
				StartCoroutine(_RunNextPlay(_next_play));
			}
			// When the item finishes the slot is cleared, and the next frame dequeues the
			// following item. An empty queue simply leaves the player idle.
		}
		// Runs every frame whether or not playback has started; subclasses use it for per-frame
		// work.
		_OnUpdate();
	}
	void OnEnable()
	{
		// A deactivation stops the running item's coroutine; the item goes on where it stopped.
		if(_next_play != null)
			StartCoroutine(_RunNextPlay(_next_play));
	}
	/// <summary>
	/// Runs the step as a nested coroutine, so the step's own waits are honoured, and frees the
	/// slot once it finishes.
	/// </summary>
	IEnumerator _RunNextPlay(IEnumerator play)
	{
		yield return StartCoroutine(play);
		// The slot is cleared only if it still holds this step, so a wrapper that ends late cannot
		// free a slot that was given to another step.
		if(_next_play == play)
			_next_play = null;
	}
	/// <summary>
	/// Empty hook called from Update after the queue check.
	/// </summary>
	protected virtual void _OnUpdate()
	{

    }
	#endregion

	#region Initialize
	/// <summary>
	/// Resets the screen for a new run. Scroll input is blocked, old slots under the grid are
	/// destroyed, the column constraint goes back to _slideRewardSlotCount, flags are cleared,
	/// pooled items and effects are destroyed, and the subclass hook runs last so it sees the
	/// cleared state.
	/// </summary>
	public void InitializeResult()
	{
		if(_canvasGroupRewardSlotScroll)
		{
			// 결과창에서는 드래그 처리 안되도록. 마우스 클릭에서 벗어나면 다시 on
			_canvasGroupRewardSlotScroll.blocksRaycasts = false;
		}
		if(_gridLayoutRewardSlot)
		{
			if(_gridLayoutRewardSlot.transform.childCount > 0)
			{
				// 이미 보상 리스트 있으면 삭제
				fcUIUtil.DestroyChildren(_gridLayoutRewardSlot.transform);
			}
			// Reward steps only ever raise this value, so without this reset it would keep growing
			// across results.
			_gridLayoutRewardSlot.constraintCount = _slideRewardSlotCount;
		}

		_isAnimationDone = false;
		_isEnableSkip = false;

		_next_play = null;
		_start_play = false;

		// _InitRewardItem's truthiness test skips pool entries that Unity already reports as
		// destroyed, for example by the DestroyChildren call above.
		_InitEffect();
		_InitRewardItem();
		_InitializeResult();
	}
	/// <summary>
	/// Empty hook for subclass-specific reset, called at the end of InitializeResult.
	/// </summary>
	protected virtual void _InitializeResult()
	{

	}
	/// <summary>
	/// Destroys every recorded effect that still exists and empties the list.
	/// </summary>
	void _InitEffect()
	{
		for(int i = 0; i < _lstRewardEffect.Count; i++)
		{
			if(_lstRewardEffect[i])
			{
				fcUIUtil.DestroyObject(_lstRewardEffect[i].gameObject);
			}
		}
		_lstRewardEffect.Clear();
	}
	/// <summary>
	/// Destroys every pooled slot that still exists and empties the pool, so the next
	/// CreateRewardItem instantiates fresh slots.
	/// </summary>
	void _InitRewardItem()
	{
		for(int i = 0; i < _lstRewardItem.Count; i++)
		{
			if(_lstRewardItem[i])
			{
				fcUIUtil.DestroyObject(_lstRewardItem[i].gameObject);
			}
		}
		_lstRewardItem.Clear();
	}
	#endregion

	#region effect
	/// <summary>
	/// Creates a UI effect on goTarget through the effect manager and records it for later cleanup.
	/// _CreateRewardEffect passes 2 for the normal effect and 1 for the unique one.
	/// </summary>
	fcEffectObject CreateEffect(fcE_EFFECT_TYPE type, GameObject goTarget, int render_queue)
	{
		fcEffectObject obj = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(type,
							goTarget, render_queue);
		obj.SetUIParticleSystemControl();
		// Particle scale follows the effect object's own x scale.
		obj.SetParticleScaleRate(obj.transform.localScale.x);
		_lstRewardEffect.Add(obj);
		return obj;
	}
	#endregion

	#region _gridLayoutRewardSlot slide
	/// <summary>
	/// Returns an active slot. It reuses the first inactive pooled slot or, if there is none,
	/// instantiates the reward prefab under the grid, attaches tooltip and canvas group, scales it
	/// to cellsize and adds it to the pool.
	/// </summary>
	fcUI_RewardCommonItem CreateRewardItem(GameObject parent, Vector2 cellsize)
	{

		fcUI_RewardCommonItem result = _lstRewardItem.Find((item) =>
		{
			return !item.IsActiveSelf;
		});

		if(result == null)
		{
			GameObject instance = null;
			fcUIUtil.CreateUIInstanceObject(out instance, fcResourceManager.LoadPrefab(AssetName.Prefab.REWARD_COMMON_ITEM, fcE_Preload_Type.None, true),
			_gridLayoutRewardSlot.gameObject, string.Empty);
			result = fcUIUtil.CreateComponent<fcUI_RewardCommonItem>(instance);
			result.AttachToolTip();
			// Throws if goTooltipLayer was never set, since its transform is read here.
			result.SetPosTooltipPos(_goTooltipLayer.transform.localPosition);
			result.AttachCanvasGroup();
			// Only newly created slots get this scale; a reused slot keeps the scale it was given
			// when it was created.
			fcUIUtil.SetLocalScale(result.GetComponent<RectTransform>(), cellsize);
			_lstRewardItem.Add(result);
		}

		fcUIUtil.SetActive(result, true);
		return result;
	}

    /// <summary>
    /// Starts a new result run. It stores the results, stops every coroutine on this component
    /// (including any running step), frees the slot, resolves the reward info for the current
    /// stage's content type and lets the subclass enqueue steps. The flags are set at the end.
    /// </summary>
    public virtual void StartResult(fcBattleManager.BattleResultInfo battle_result_info, BattleResult battle_result)
	{
		_battleResultInfo = battle_result_info;
		_battleResult = battle_result;

		// 혹시 모를 기존 연출 정리
		StopAllCoroutines();
		// StopAllCoroutines has already ended the previous step, so the slot is cleared here for
		// Update to dequeue again.
		_next_play = null;

        // 결과창 연출 방식에 따른 처리
		ContentsRewardType reward_type = fcSingleton<fcUIManager>.Instance.GetContentRewardType(fcSingleton<fcBattleManager>.Instance.currentStageType);
		fcContentRewardInfo content_reward_info = null;
		// If the UI manager has no entry for this content type yet, a new one is created through
		// CreateContentsRewardInfo.
		if(!fcSingleton<fcUIManager>.Instance.GetContentsRewardInfoList(reward_type, out content_reward_info))
		{
            content_reward_info = fcSingleton<fcUIManager>.Instance.CreateContentsRewardInfo(reward_type);
		}
        // Subclasses enqueue their steps here, before _start_play lets Update begin dequeuing.
        _SetResultPlayFunc(content_reward_info, battle_result);

		_isAnimationDone = false;
		_isEnableSkip = false;
		_start_play = true;
	}

    /// <summary>
    /// Empty in the base; overrides decide which reward steps play and in what order.
    /// </summary>
    protected virtual void _SetResultPlayFunc(fcContentRewardInfo content_reward_info, BattleResult battle_result)
	{

	}
	/// <summary>
	/// The enumerator does not run here; Update starts it once every earlier step has finished.
	/// </summary>
	protected void _AddResultPlayFunc(IEnumerator next_func)
	{
		_result_play_list.Enqueue(next_func);
	}
	#endregion

	#region hero exp animation
	// true 리턴 => 영웅+카드 경험치 둘다 있을때
	protected bool _AddResultPlayFuncByHeroExp()
	{
		// The amounts come from the battle manager singleton's battleResultInfo, not from the
		// _battleResultInfo field.
		bool isHaveExp = fcSingleton<fcBattleManager>.Instance.battleResultInfo.addHeroExp > 0;
		bool isHaveCardExp = fcSingleton<fcBattleManager>.Instance.battleResultInfo.addHeroCardExp > 0;
		if(isHaveExp)
		{
			_AddResultPlayFunc(_PlayRewardExp(fcSingleton<fcBattleManager>.Instance.battleResultInfo.addHeroExp));
		}
		if(isHaveCardExp)
		{
			_AddResultPlayFunc(_PlayRewardExp(fcSingleton<fcBattleManager>.Instance.battleResultInfo.addHeroCardExp, true));
		}
		// The reset is harmless to the queued steps, because each _PlayRewardExp call received its
		// amount as an argument when it was created above.
		fcSingleton<fcBattleManager>.Instance.battleResultInfo.ResetAddHeroExp();

		// True only when both amounts are positive. For example, hero exp 120 and card exp 0
		// enqueue one step and return false.
		return isHaveExp && isHaveCardExp;
	}
	#endregion

	#region play reward
	/// <summary>
	/// Shows event rewards in list order. Entries that are null or have a count of 0 or less are
	/// skipped. Every other entry gets a slot, type-specific data and the slot animation, and gold,
	/// carat and normal stamina also spawn a HUD effect. The unique effect depends on hero, item or
	/// equipment rarity, or on the jewel's p_isGetSpecial flag.
	/// </summary>
	protected virtual IEnumerator _PlayEventReward(fcContentRewardInfo content_reward_info)
	{
		if (_gridLayoutRewardSlot == null)
			yield break;
		if (content_reward_info == null)
			yield break;
		
		// The list comes from GetEventRewardAndRemoveList; a null result ends the step without
		// showing anything.
		List<fcUI_RewardInfo> event_list = content_reward_info.GetEventRewardAndRemoveList();
		if(event_list == null)
			yield break;

		// 보상 획득
		for (int i = 0; i < event_list.Count; i++)
		{
			if (event_list[i] == null)
				continue;
			int value = event_list[i].p_add_count;
			if (value <= 0)
				continue;

			// Growth example: with a starting constraint of 5, the first five entries leave it at
			// 5, and the sixth sees childCount 5 >= 5 and raises it to 6 before its slot is
			// created.
			RectTransform rtResultSlot = _gridLayoutRewardSlot.GetComponent<RectTransform>();

			// 최대 4개까지 한 홈에 보여준다
			if (rtResultSlot.childCount >= _gridLayoutRewardSlot.constraintCount)
				_gridLayoutRewardSlot.constraintCount++;
			fcUI_RewardCommonItem itemDragInfo = CreateRewardItem(_gridLayoutRewardSlot.gameObject, _gridLayoutRewardSlot.cellSize);

			switch (event_list[i].rewardType)
			{
				case UI_RewardListPopup.RewardType.Gold:
					{
						itemDragInfo.SetData_Common(fcE_REWARD_TYPE.Gold, value, event_list[i].p_reward_reason);
						// The slot stays transparent until _EndRewardAnimation finishes; only then
						// does the HUD effect start from the slot's world position.
						yield return StartCoroutine(_EndRewardAnimation(rtResultSlot, itemDragInfo));
						fcSingleton<fcUIManager>.Instance.AddPlayerGoldEffect(value, itemDragInfo.transform.position, 3);
					}break;
				case UI_RewardListPopup.RewardType.Carat:
					{
						itemDragInfo.SetData_Common(fcE_REWARD_TYPE.Carat, value, event_list[i].p_reward_reason);
						yield return StartCoroutine(_EndRewardAnimation(rtResultSlot, itemDragInfo));
						fcSingleton<fcUIManager>.Instance.AddPlayerCaratEffect(value, itemDragInfo.transform.position, 3);
					}break;
				case UI_RewardListPopup.RewardType.TalentPoint:
					{
						itemDragInfo.SetData_Common(fcE_REWARD_TYPE.Player_Point, value, event_list[i].p_reward_reason);
						yield return StartCoroutine(_EndRewardAnimation(rtResultSlot, itemDragInfo));
					}
					break;
				case UI_RewardListPopup.RewardType.Hero:
					{
						HeroInfo hero_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(event_list[i].p_serial_no);
						itemDragInfo.SetData_SerialNo(fcE_REWARD_TYPE.Hero_Key, event_list[i].p_serial_no, value, event_list[i].p_reward_reason);
						// The hero is looked up in the player's data by serial number, and its
						// hero_key decides whether the unique effect plays.
						yield return StartCoroutine(_EndRewardAnimation(rtResultSlot, itemDragInfo, fcSingleton<fcDataManager>.Instance.GetHeroRarity(hero_info.hero_key) == HERO_RARITY_TYPE.Unique));
					} break;
				case UI_RewardListPopup.RewardType.Item:
					{
						ItemInfo item_info = fcSingleton<fcPlayerInfo>.Instance.GetItemInfo(event_list[i].p_serial_no);
						fcDataInfoItem itemData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>((int)item_info._key, fcE_DATAINFO_TYPE.Item);

						itemDragInfo.SetData_SerialNo(fcE_REWARD_TYPE.Item_Key, event_list[i].p_serial_no, value, event_list[i].p_reward_reason);
						yield return StartCoroutine(_EndRewardAnimation(rtResultSlot, itemDragInfo, itemData._itemRarity == ITEM_RARITY_TYPE.Unique));
					} break;
				case UI_RewardListPopup.RewardType.Jewel:
					{
						fcJewelInfo jewelinfo = fcSingleton<fcPlayerInfo>.Instance.GetJewelInfo(event_list[i].p_serial_no);
						itemDragInfo.SetData_SerialNo(fcE_REWARD_TYPE.Jewel_Key, event_list[i].p_serial_no, value, event_list[i].p_reward_reason);
						// For jewels, the unique effect depends on the player jewel's
						// p_isGetSpecial flag instead of a rarity lookup.
						yield return StartCoroutine(_EndRewardAnimation(rtResultSlot, itemDragInfo, jewelinfo.p_isGetSpecial));
					} break;
				case UI_RewardListPopup.RewardType.Equipment:
					{
						EquipmentInfo equipment_info = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo(event_list[i].p_serial_no);
						itemDragInfo.SetData_SerialNo(fcE_REWARD_TYPE.Equipment_Key, event_list[i].p_serial_no, value, event_list[i].p_reward_reason);
						yield return StartCoroutine(_EndRewardAnimation(rtResultSlot, itemDragInfo, fcSingleton<fcDataManager>.Instance.GetEquipmentRarity(equipment_info.key) == ITEM_RARITY_TYPE.Unique));
					} break;
				case UI_RewardListPopup.RewardType.NormalStamina:
				case UI_RewardListPopup.RewardType.AdventureStamina:
					{
						itemDragInfo.SetData_Common(fcUIUtil.ConvertRewardListTypeToRewardType(event_list[i].rewardType), value, event_list[i].p_reward_reason);
						yield return StartCoroutine(_EndRewardAnimation(rtResultSlot, itemDragInfo));
						// Both stamina kinds set their data and animate the slot, but only normal
						// stamina spawns the HUD stamina effect.
						if (event_list[i].rewardType == UI_RewardListPopup.RewardType.NormalStamina)
						{
							fcSingleton<fcUIManager>.Instance.AddPlayerStaminaEffect(value, itemDragInfo.transform.position, 5);
						}
						
					} break;
				case UI_RewardListPopup.RewardType.GuildPoint:
					{
						itemDragInfo.SetData_Common(fcUIUtil.ConvertRewardListTypeToRewardType(event_list[i].rewardType), value, event_list[i].p_reward_reason);
						yield return StartCoroutine(_EndRewardAnimation(rtResultSlot, itemDragInfo));
					} break;
			}
			
			// Runs after the switch for every entry that got this far, including types that have
			// no case.
			itemDragInfo.ShowRewardReasonAni();

			// Half a second between entries unless skipping.
			if (!_isEnableSkip)
			{
				yield return new WaitForSeconds(0.5f);
			}
		}
	}

	/// <summary>
	/// Shows each positive Gold entry in its own slot. The slot starts at 0, counts up to the
	/// entry's amount, then spawns the gold HUD effect, plays the reason animation and pauses 0.5 s
	/// unless skipping.
	/// </summary>
	protected virtual IEnumerator _PlayRewardGold(fcContentRewardInfo content_reward_info)
	{
		if (_gridLayoutRewardSlot == null)
			yield break;
		if (content_reward_info == null)
			yield break;
		
		List<fcUI_RewardInfo> gold_list = content_reward_info._reward_info_list.FindAll(delegate (fcUI_RewardInfo item)
		{
			return item.rewardType == UI_RewardListPopup.RewardType.Gold;
		});
		if (gold_list == null)
			yield break;

		// 보상 획득
		for (int i = 0; i < gold_list.Count; i++)
		{
			if (gold_list[i] == null)
				continue;
			int gold = gold_list[i].p_add_count;
			if (gold <= 0)
				continue;

			RectTransform rtResultSlot = _gridLayoutRewardSlot.GetComponent<RectTransform>();

			// 최대 4개까지 한 홈에 보여준다
			if (rtResultSlot.childCount >= _gridLayoutRewardSlot.constraintCount)
				_gridLayoutRewardSlot.constraintCount++;
			fcUI_RewardCommonItem itemDragInfo = CreateRewardItem(_gridLayoutRewardSlot.gameObject, _gridLayoutRewardSlot.cellSize);
			//골드가 중복으로 획득할수 있고 서버에서 리워드 카운트를 분리해서 보내오기 때문에
			itemDragInfo.SetData_Common(fcE_REWARD_TYPE.Gold, 0, gold_list[i].p_reward_reason);
			yield return StartCoroutine(_EndRewardAnimation(rtResultSlot, itemDragInfo));
			
			// 결과
			int value = 0;
			float addRate = 1.0f;
			while (value < gold)
			{
				// The step grows by deltaTime*0.2*gold each frame and is clamped to between 1 and
				// gold. Example: gold 1000 at 60 fps adds about 3.33 per frame, so the steps run
				// 4, 7, 11 and so on, and the count reaches 1000 after about 24 frames.
				addRate = Mathf.Clamp(addRate + UnityEngine.Time.deltaTime * 0.2f * gold, 1, gold);
				value += (int)addRate;
				if (value > gold)
					value = gold;
				itemDragInfo.SetAmountText(value, NumberConvertType.Big);

				// While skipping, the loop runs to the total within a single frame.
				if (!_isEnableSkip)
					yield return null;
			}
			// Uses the full entry amount, not the displayed value, although both are equal by now.
			fcSingleton<fcUIManager>.Instance.AddPlayerGoldEffect(gold, itemDragInfo.transform.position, 3);
			itemDragInfo.ShowRewardReasonAni();
			if (!_isEnableSkip)
			{
				yield return new WaitForSeconds(0.5f);
			}
		}
	}

    /// <summary>
    /// The same count-up as _PlayRewardGold, but for TalentPoint entries, shown as Player_Point
    /// with a 0.5 s pause. It spawns no HUD effect and plays no reason animation.
    /// </summary>
    protected virtual IEnumerator _PlayRewardTalentPoint(fcContentRewardInfo content_reward_info)
	{
		if (_gridLayoutRewardSlot == null)
			yield break;
		if (content_reward_info == null)
			yield break;
		List<fcUI_RewardInfo> gold_list = content_reward_info._reward_info_list.FindAll(delegate (fcUI_RewardInfo item)
		{
			return item.rewardType == UI_RewardListPopup.RewardType.TalentPoint;
		});
		if (gold_list == null)
			yield break;

		// 보상 획득
		for (int i = 0; i < gold_list.Count; i++)
		{
			if (gold_list[i] == null)
				continue;
			int gold = gold_list[i].p_add_count;
			if (gold <= 0)
				continue;

			RectTransform rtResultSlot = _gridLayoutRewardSlot.GetComponent<RectTransform>();

			// 최대 4개까지 한 홈에 보여준다
			if (rtResultSlot.childCount >= _gridLayoutRewardSlot.constraintCount)
				_gridLayoutRewardSlot.constraintCount++;
			fcUI_RewardCommonItem itemDragInfo = CreateRewardItem(_gridLayoutRewardSlot.gameObject, _gridLayoutRewardSlot.cellSize);
			//골드가 중복으로 획득할수 있고 서버에서 리워드 카운트를 분리해서 보내오기 때문에
			itemDragInfo.SetData_Common(fcE_REWARD_TYPE.Player_Point, 0, gold_list[i].p_reward_reason);
			yield return StartCoroutine(_EndRewardAnimation(rtResultSlot, itemDragInfo));

			// 결과
			int value = 0;
			float addRate = 1.0f;
			while (value < gold)
			{
				addRate = Mathf.Clamp(addRate + UnityEngine.Time.deltaTime * 0.2f * gold, 1, gold);
				value += (int)addRate;
				if (value > gold)
					value = gold;
				itemDragInfo.SetAmountText(value, NumberConvertType.Big);

				if (!_isEnableSkip)
					yield return null;
			}
			if (!_isEnableSkip)
			{
				yield return new WaitForSeconds(0.5f);
			}
		}
	}

	/// <summary>
	/// Shows one experience slot and counts it up to obtain_exp. For hero experience, the allies'
	/// level-up bars are created first; card experience skips that. A 0.2 s pause follows unless
	/// skipping. Amounts of 0 or less end the step before anything is created.
	/// </summary>
	protected virtual IEnumerator _PlayRewardExp(int obtain_exp, bool isCardExp = false)
	{
		if(obtain_exp <= 0)
			yield break;
		if (_gridLayoutRewardSlot == null)
			yield break;
		// 아군 캐릭터 레벨업 바 생성
		if(!isCardExp)
			fcBattleUIManager.instance.CreateHeroLevelUpActionBar();

		// rtResultSlot 보상 List
		RectTransform rtResultSlot = _gridLayoutRewardSlot.GetComponent<RectTransform>();

		// 최대 4개까지 한 홈에 보여준다
		if(rtResultSlot.childCount >= _gridLayoutRewardSlot.constraintCount)
			_gridLayoutRewardSlot.constraintCount++;

		// SetData_Exp starts the slot at 0; the loop below uses the same accelerating count-up as
		// _PlayRewardGold.
		fcUI_RewardCommonItem itemDragInfo = CreateRewardItem(_gridLayoutRewardSlot.gameObject, _gridLayoutRewardSlot.cellSize);
		itemDragInfo.SetData_Exp(isCardExp, 0);
		yield return StartCoroutine(_EndRewardAnimation(rtResultSlot, itemDragInfo));

		// 결과
		int value = 0;
		float addRate = 1.0f;
		while (value < obtain_exp)
		{
            addRate = Mathf.Clamp(addRate + UnityEngine.Time.deltaTime * 0.2f * obtain_exp, 1, obtain_exp);
			value += (int)addRate;
			if(value > obtain_exp)
				value = obtain_exp;
			itemDragInfo.SetAmountText(value, NumberConvertType.Big);

			if (!_isEnableSkip)
				yield return null;
		}
		if (!_isEnableSkip)
		{
			yield return new WaitForSeconds(0.2f);
		}
	}

	/// <summary>
	/// Shows each Hero entry with its full count at once, with no count-up or pause between
	/// entries. The unique effect plays for heroes whose data rarity is Unique. A missing list, an
	/// empty list or a missing grid ends the step.
	/// </summary>
	protected virtual IEnumerator _PlayRewardHero(fcContentRewardInfo content_reward_info)
	{
		if (content_reward_info == null)
			yield break;

		List<fcUI_RewardInfo> hero_list = content_reward_info._reward_info_list.FindAll(delegate (fcUI_RewardInfo item)
		{
			return item.rewardType == UI_RewardListPopup.RewardType.Hero;
		});
		if (hero_list == null)
			yield break;

		if (hero_list.Count <= 0)
			yield break;

		if (_gridLayoutRewardSlot == null)
			yield break;


		// Fetched once, since every slot goes under the same grid.
		RectTransform rtResultSlot = _gridLayoutRewardSlot.GetComponent<RectTransform>();

		for (int i = 0; i < hero_list.Count; i++)
		{
			if (hero_list[i] == null)
				continue;
			// 최대 4개까지 한 홈에 보여준다
			if (rtResultSlot.childCount >= _gridLayoutRewardSlot.constraintCount)
				_gridLayoutRewardSlot.constraintCount++;

			HeroInfo hero_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(hero_list[i].p_serial_no);
			fcUI_RewardCommonItem heroDragInfo = CreateRewardItem(_gridLayoutRewardSlot.gameObject, _gridLayoutRewardSlot.cellSize);
			heroDragInfo.SetData_SerialNo(fcE_REWARD_TYPE.Hero_Key, hero_list[i].p_serial_no, hero_list[i].p_add_count, hero_list[i].p_reward_reason);
			// hero_info comes from the player's hero list by serial number; its hero_key gives the
			// rarity through the data manager.
			yield return StartCoroutine(_EndRewardAnimation(rtResultSlot, heroDragInfo, fcSingleton<fcDataManager>.Instance.GetHeroRarity(hero_info.hero_key) == HERO_RARITY_TYPE.Unique));
			heroDragInfo.ShowRewardReasonAni();
		}
	}

	/// <summary>
	/// Same flow as _PlayRewardHero for Item entries. The unique effect depends on the item table's
	/// _itemRarity, looked up through the player item's _key.
	/// </summary>
	protected virtual IEnumerator _PlayRewardItem(fcContentRewardInfo content_reward_info)
	{
		if (content_reward_info == null)
			yield break;

		List<fcUI_RewardInfo> item_list = content_reward_info._reward_info_list.FindAll(delegate (fcUI_RewardInfo item)
		{
			return item.rewardType == UI_RewardListPopup.RewardType.Item;
		});
		if (item_list == null)
			yield break;

		if (item_list.Count <= 0)
			yield break;

		if (_gridLayoutRewardSlot == null)
			yield break;


		RectTransform rtResultSlot = _gridLayoutRewardSlot.GetComponent<RectTransform>();

		for (int i = 0; i < item_list.Count; i++)
		{
			if (item_list[i] == null)
				continue;
			// 최대 4개까지 한 홈에 보여준다
			if (rtResultSlot.childCount >= _gridLayoutRewardSlot.constraintCount)
				_gridLayoutRewardSlot.constraintCount++;

			ItemInfo item_info = fcSingleton<fcPlayerInfo>.Instance.GetItemInfo(item_list[i].p_serial_no);
			fcUI_RewardCommonItem itemDragInfo = CreateRewardItem(_gridLayoutRewardSlot.gameObject, _gridLayoutRewardSlot.cellSize);
			fcDataInfoItem itemData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>((int)item_info._key, fcE_DATAINFO_TYPE.Item);
			itemDragInfo.SetData_SerialNo(fcE_REWARD_TYPE.Item_Key, item_list[i].p_serial_no, item_list[i].p_add_count, item_list[i].p_reward_reason);
			// Each slot finishes its effect before the next entry starts, because the loop waits
			// for this coroutine.
			yield return StartCoroutine(_EndRewardAnimation(rtResultSlot, itemDragInfo, itemData._itemRarity == ITEM_RARITY_TYPE.Unique));
			itemDragInfo.ShowRewardReasonAni();
		}
	}
	/// <summary>
	/// Same flow as _PlayRewardItem for Jewel entries, with the unique effect taken from the player
	/// jewel's p_isGetSpecial flag.
	/// </summary>
	protected virtual IEnumerator _PlayRewardJewel(fcContentRewardInfo content_reward_info)
	{
		if (content_reward_info == null)
			yield break;

		List<fcUI_RewardInfo> item_list = content_reward_info._reward_info_list.FindAll(delegate (fcUI_RewardInfo item)
		{
			return item.rewardType == UI_RewardListPopup.RewardType.Jewel;
		});
		if (item_list == null)
			yield break;

		if (item_list.Count <= 0)
			yield break;

		if (_gridLayoutRewardSlot == null)
			yield break;


		RectTransform rtResultSlot = _gridLayoutRewardSlot.GetComponent<RectTransform>();

		for (int i = 0; i < item_list.Count; i++)
		{
			// 최대 4개까지 한 홈에 보여준다
			if (rtResultSlot.childCount >= _gridLayoutRewardSlot.constraintCount)
				_gridLayoutRewardSlot.constraintCount++;

			fcJewelInfo jewelinfo = fcSingleton<fcPlayerInfo>.Instance.GetJewelInfo(item_list[i].p_serial_no);
			fcUI_RewardCommonItem itemDragInfo = CreateRewardItem(_gridLayoutRewardSlot.gameObject, _gridLayoutRewardSlot.cellSize);
			itemDragInfo.SetData_SerialNo(fcE_REWARD_TYPE.Jewel_Key, item_list[i].p_serial_no, item_list[i].p_add_count, item_list[i].p_reward_reason);
			yield return StartCoroutine(_EndRewardAnimation(rtResultSlot, itemDragInfo, jewelinfo.p_isGetSpecial));
			itemDragInfo.ShowRewardReasonAni();
		}
	}
	/// <summary>
	/// Same flow for Equipment entries; equipment whose data rarity is Unique gets the unique
	/// effect.
	/// </summary>
	protected virtual IEnumerator _PlayRewardEquip(fcContentRewardInfo content_reward_info)
	{
		if (content_reward_info == null)
			yield break;

		List<fcUI_RewardInfo> equipment_list = content_reward_info._reward_info_list.FindAll(delegate (fcUI_RewardInfo item)
		{
			return item.rewardType == UI_RewardListPopup.RewardType.Equipment;
		});
		if (equipment_list == null)
			yield break;

		if (equipment_list.Count <= 0)
			yield break;

		if (_gridLayoutRewardSlot == null)
			yield break;


		RectTransform rtResultSlot = _gridLayoutRewardSlot.GetComponent<RectTransform>();

		for (int i = 0; i < equipment_list.Count; i++)
		{
			if (equipment_list[i] == null)
				continue;
			// 최대 4개까지 한 홈에 보여준다
			if (rtResultSlot.childCount >= _gridLayoutRewardSlot.constraintCount)
				_gridLayoutRewardSlot.constraintCount++;

			EquipmentInfo equipment_info = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo(equipment_list[i].p_serial_no);
			fcUI_RewardCommonItem equipmentDragInfo = CreateRewardItem(_gridLayoutRewardSlot.gameObject, _gridLayoutRewardSlot.cellSize);
			equipmentDragInfo.SetData_SerialNo(fcE_REWARD_TYPE.Equipment_Key, equipment_list[i].p_serial_no, equipment_list[i].p_add_count, equipment_list[i].p_reward_reason);
			yield return StartCoroutine(_EndRewardAnimation(rtResultSlot, equipmentDragInfo, fcSingleton<fcDataManager>.Instance.GetEquipmentRarity(equipment_info.key) == ITEM_RARITY_TYPE.Unique));
			equipmentDragInfo.ShowRewardReasonAni();
		}
	}

	/// <summary>
	/// Shows every stamina entry whose type lies in the enum range AdventureStamina through
	/// FriendStamina, inclusive. Each one counts up, then spawns the stamina HUD effect, plays the
	/// reason animation and pauses 0.5 s unless skipping.
	/// </summary>
	protected virtual IEnumerator _PlayRewardStamina(fcContentRewardInfo content_reward_info)
	{
		if (content_reward_info == null)
			yield break;

		List<fcUI_RewardInfo> stamina_list = content_reward_info._reward_info_list.FindAll(delegate (fcUI_RewardInfo item)
		{
			// This range test depends on the declared order of RewardType: any member placed
			// between these two values is treated as stamina here.
			return item.rewardType >= UI_RewardListPopup.RewardType.AdventureStamina
		 && item.rewardType <= UI_RewardListPopup.RewardType.FriendStamina
			;
		});
		if (stamina_list == null)
			yield break;

		if (stamina_list.Count <= 0)
			yield break;

		if (_gridLayoutRewardSlot == null)
			yield break;

		RectTransform rtResultSlot = _gridLayoutRewardSlot.GetComponent<RectTransform>();

		for (int i = 0; i < stamina_list.Count; i++)
		{
			if (stamina_list[i] == null)
				continue;

			// 최대 4개까지 한 홈에 보여준다
			if (rtResultSlot.childCount >= _gridLayoutRewardSlot.constraintCount)
				_gridLayoutRewardSlot.constraintCount += 1;

			// Entries of 0 or less are skipped after the constraint check above, so they can still
			// have raised constraintCount.
			int stamina = stamina_list[i].p_add_count;
			if (stamina <= 0)
				continue;

			// 최대 4개까지 한 홈에 보여준다
			if (rtResultSlot.childCount >= _gridLayoutRewardSlot.constraintCount)
				_gridLayoutRewardSlot.constraintCount += 1;

			fcUI_RewardCommonItem itemDragInfo = CreateRewardItem(_gridLayoutRewardSlot.gameObject, _gridLayoutRewardSlot.cellSize);
			itemDragInfo.SetData_Common(fcUIUtil.ConvertRewardListTypeToRewardType(stamina_list[i].rewardType), stamina, stamina_list[i].p_reward_reason);
			yield return StartCoroutine(_EndRewardAnimation(rtResultSlot, itemDragInfo));
		
			// 결과
			int value = 0;
			float addRate = 1.0f;
			while (value < stamina)
			{
				addRate = Mathf.Clamp(addRate + UnityEngine.Time.deltaTime * 0.2f * stamina, 1, stamina);
				value += (int)addRate;

				if (value > stamina)
					value = stamina;
				// The count-up rewrites the slot through SetData_Common with REWARD_REASON.Max
				// instead of calling SetAmountText.
				itemDragInfo.SetData_Common(fcUIUtil.ConvertRewardListTypeToRewardType(stamina_list[i].rewardType), value, REWARD_REASON.Max);
				if (!_isEnableSkip)
					yield return null;
			}

			// Unlike _PlayEventReward, every stamina type handled here spawns the stamina HUD
			// effect.
			fcSingleton<fcUIManager>.Instance.AddPlayerStaminaEffect(stamina, itemDragInfo.transform.position, 5);
			itemDragInfo.ShowRewardReasonAni();

			if (!_isEnableSkip)
			{
				yield return new WaitForSeconds(0.5f);
			}
		}
	}

	/// <summary>
	/// Same count-up as _PlayRewardStamina for GuildPoint entries, but without a HUD effect.
	/// </summary>
	protected virtual IEnumerator _PlayRewardGuildPoint(fcContentRewardInfo content_reward_info)
	{
		if(content_reward_info == null)
			yield break;

		List<fcUI_RewardInfo> guildPoint_list = content_reward_info._reward_info_list.FindAll(delegate (fcUI_RewardInfo item)
		{
			return item.rewardType == UI_RewardListPopup.RewardType.GuildPoint;
			});

		if(guildPoint_list == null)
			yield break;

		if(guildPoint_list.Count <= 0)
			yield break;

		if(_gridLayoutRewardSlot == null)
			yield break;

		RectTransform rtResultSlot = _gridLayoutRewardSlot.GetComponent<RectTransform>();

		for(int i = 0; i < guildPoint_list.Count; i++)
		{
			// 최대 4개까지 한 홈에 보여준다
			if(rtResultSlot.childCount >= _gridLayoutRewardSlot.constraintCount)
			{
				_gridLayoutRewardSlot.constraintCount += 1;
			}
			int stamina = guildPoint_list[i].p_add_count;
			if(stamina <= 0)
			{
				continue;
			}
			// 최대 4개까지 한 홈에 보여준다
			if(rtResultSlot.childCount >= _gridLayoutRewardSlot.constraintCount)
			{
				_gridLayoutRewardSlot.constraintCount += 1;
			}
			fcUI_RewardCommonItem itemDragInfo = CreateRewardItem(_gridLayoutRewardSlot.gameObject, _gridLayoutRewardSlot.cellSize);
			itemDragInfo.SetData_Common(fcUIUtil.ConvertRewardListTypeToRewardType(guildPoint_list[i].rewardType), stamina, guildPoint_list[i].p_reward_reason);
			yield return StartCoroutine(_EndRewardAnimation(rtResultSlot, itemDragInfo));

			// 결과
			int value = 0;
			float addRate = 1.0f;
			while(value < stamina)
			{
				addRate = Mathf.Clamp(addRate + UnityEngine.Time.deltaTime * 0.2f * stamina, 1, stamina);
				value += (int)addRate;
				if(value > stamina)
					value = stamina;
				// Like the stamina step, this passes REWARD_REASON.Max on each count-up frame.
				itemDragInfo.SetData_Common(fcUIUtil.ConvertRewardListTypeToRewardType(guildPoint_list[i].rewardType), value, REWARD_REASON.Max);

				if(!_isEnableSkip)
					yield return null;
			}
			// The reason animation plays once the count has reached the entry's amount.
			itemDragInfo.ShowRewardReasonAni();
			if(!_isEnableSkip)
			{
				yield return new WaitForSeconds(0.5f);
			}
		}
	}

	/// <summary>
	/// Closing step. After one frame it allows scroll input again and removes the current content
	/// type's reward info from the UI manager.
	/// </summary>
	protected virtual IEnumerator _PlayRewardEnd()
	{
		yield return null;
		if(_canvasGroupRewardSlotScroll)
		{
			_canvasGroupRewardSlotScroll.blocksRaycasts = true;
		}
        // The content type is resolved the same way StartResult resolved it, so the entry removed
        // is the one that run used.
        ContentsRewardType reward_type = fcSingleton<fcUIManager>.Instance.GetContentRewardType(fcSingleton<fcBattleManager>.Instance.currentStageType);
        fcSingleton<fcUIManager>.Instance.RemoveContentsRewardInfoList(reward_type);
	}

	#endregion

	#region play animation
	/// <summary>
	/// Waits one frame, then plays the normal reward effect and sound on the slot. After 0.5 s
	/// (skipped while skipping), unique rewards get a second, unique effect on top.
	/// </summary>
	IEnumerator _CreateRewardEffect(GameObject goTarget, bool isRewardUnique = false)
	{
		yield return null;

		// 평범한 보상 획득
		CreateEffect(fcE_EFFECT_TYPE.AddReward, goTarget, 2);
		fcSingleton<fcSoundManager>.Instance.PlaySound( fcE_SOUND_TYPE.COMMON_REWARD_EFF_1, true );

		if (!_isEnableSkip)
		{
			yield return new WaitForSeconds(0.5f);
		}

		// Unique
		if(isRewardUnique)
		{
			// The unique effect is recorded in _lstRewardEffect like the normal one.
			CreateEffect(fcE_EFFECT_TYPE.AddReward_Unique, goTarget, 1);
		}
	}

	/// <summary>
	/// Brings the newest slot into view before its effect plays. Example with _slideRewardSlotCount
	/// 5: for slots one to five, constraintCount equals 5, so the scroll snaps to the end and waits
	/// 0.2 s; from the sixth on it slides.
	/// </summary>
	IEnumerator _NextRewardSlotDelay()
	{
		if(_scrollRectRewardSlot && _gridLayoutRewardSlot.constraintCount >= _slideRewardSlotCount)
		{
            // Equality holds while the grid still has its starting constraint, meaning the content
            // has not grown past the first row.
            if(_gridLayoutRewardSlot.constraintCount == _slideRewardSlotCount)
            {
                _scrollRectRewardSlot.horizontalNormalizedPosition = 1;
                if ( !_isEnableSkip )
                {
                    yield return new WaitForSeconds( 0.2f );
                }
            }
            else
            {
                // A negative position is clamped to 0 first, so the slide starts from the left
                // edge.
                if( _scrollRectRewardSlot.horizontalNormalizedPosition < 0.0f )
                    _scrollRectRewardSlot.horizontalNormalizedPosition = 0.0f;
                // The distance is captured once, and each frame advances by distance*6*deltaTime.
                // Any slide therefore lasts about 1/6 s; for example, going from 0.8 to 1 at 60
                // fps takes 10 frames of 0.02.
                float distance = (1 - _scrollRectRewardSlot.horizontalNormalizedPosition);

                float normalized = _scrollRectRewardSlot.horizontalNormalizedPosition;
                while ( normalized < 1.0f )
                {
                    // Clamped to 1.0 so the loop ends exactly at the right edge.
                    normalized = Mathf.Min( normalized + UnityEngine.Time.deltaTime * distance * 6.0f, 1.0f );
                    _scrollRectRewardSlot.horizontalNormalizedPosition = normalized;
                    if ( !_isEnableSkip ) yield return null;
                }
                if ( !_isEnableSkip ) yield return new WaitForSeconds( 0.1f );
            }
		}
        else if ( !_isEnableSkip ) yield return new WaitForSeconds( 0.2f );
	}

	/// <summary>
	/// Reveals one slot. It resizes the grid's content width to fit the new slot, hides the slot,
	/// scrolls it into view, plays its effects and only then makes it visible.
	/// </summary>
	IEnumerator _EndRewardAnimation(RectTransform rtResultSlot, fcUI_RewardCommonItem rewardItem, bool isRewardUnique = false)
	{
		// UI가 보기 편하도록 끝날때 width를 조절해준다.
		_gridLayoutRewardSlot.CalculateLayoutInputHorizontal();
		// Forcing both layout passes makes preferredWidth include the slot that was just activated
		// before the width is read.
		_gridLayoutRewardSlot.CalculateLayoutInputVertical();
        // With a scroll rect, the width never drops below the scroll's defaultContentSize.x;
        // without one it matches the grid's preferred width.
        if ( _scrollRectRewardSlot )
        {
            rtResultSlot.sizeDelta = new Vector2(
                Mathf.Max( _gridLayoutRewardSlot.preferredWidth, _scrollRectRewardSlot.defaultContentSize.x ),
                rtResultSlot.sizeDelta.y);
        }
        else
        {
            rtResultSlot.sizeDelta = new Vector2(
                _gridLayoutRewardSlot.preferredWidth,
                rtResultSlot.sizeDelta.y);
        }

        // The slot stays hidden during the scroll and the effect, and is shown only after they
        // finish.
        rewardItem.SetActiveAlpha( false );
        // Started by method name, unlike the other coroutines here.
        yield return StartCoroutine("_NextRewardSlotDelay");
        yield return StartCoroutine(_CreateRewardEffect(rewardItem.gameObject, isRewardUnique));
		rewardItem.SetActiveAlpha(true);
	}
	#endregion

	#region end animation
	/// <summary>
	/// The end sequence. It shows one popup for each level gained, with its reward number, and
	/// collects contents unlocked by those levels or by a newly cleared stage. It then opens their
	/// popups, may show the app-review prompt and cancel repeat battles, sets _isAnimationDone, and
	/// opens the growth guide after defeats.
	/// </summary>
	protected virtual IEnumerator _EndAnimation()
	{

		yield return null;

		// 레벨업
		fcContentRewardInfo content_reward_info = null;
		// The lookup result is not checked; a null out value means no level-up happened and the
		// level-up part is skipped.
		fcSingleton<fcUIManager>.Instance.GetContentsRewardInfoList(ContentsRewardType.PlayerLevelUp, out content_reward_info);

        // 컨텐츠 오픈 할 것
        List<CONTENT_TYPE> content_type_list = new List<CONTENT_TYPE>();
		if(content_reward_info != null)
		{
			// 레벨에 따른 보상 번호 정렬 필요
			content_reward_info._reward_no_list.Sort((int x, int y) => { return x.CompareTo(y); });
			// _int_param is the number of levels gained. Example: current level 12 with _int_param
			// 2 gives startLv 10, and popups for levels 11 and 12 use reward numbers [0] and [1]
			// in ascending order.
			int startLv = fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level - content_reward_info._int_param;
            for (int i = 0; i < content_reward_info._int_param; i++)
            {
                // 플레이어 레벨을 위에서 이미 UpdateLevel(content_reward_info._int_param); 의 함수로 증가 했기 때문에
                fcUI_PlayerLevelUpPopup.LevelUpInfo levelup_info = new fcUI_PlayerLevelUpPopup.LevelUpInfo();
                levelup_info._player_level = startLv + (i+1);
				// Requires _reward_no_list to hold at least _int_param entries; with fewer, the
				// list indexer throws ArgumentOutOfRangeException.
				levelup_info._reward_no = content_reward_info._reward_no_list[i];

                fcDataInfoPlayerLevelUp playerLevelUpData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlayerLevelUp>(levelup_info._player_level, fcE_DATAINFO_TYPE.PlayerLevelUp);
                // Levels with no level-up data get neither a popup nor an unlock check.
                if (playerLevelUpData == null)
                {
                    continue;
                }
                fcSingleton<fcUIManager>.Instance.OpenUI (fcE_UI_Type.Popup_Common_PlayerLevelUp, levelup_info, fcE_Canvas_SortOrder.Popup);

                for (int t = 0; t < (int)CONTENT_TYPE.Count; t++)
                {
                    CONTENT_TYPE type = (CONTENT_TYPE)t;
                    if(type == CONTENT_TYPE.Buddy)
                    {
                        continue;
                    }
                    fcOtherData.fcOpenContentsLevel open_data = fcSingleton<fcDataManager>.Instance._other_data.GetOpenContentLevel(type);
                    if(open_data == null)
                        continue;

                    // A content type is collected only at the exact level its open data names, and
                    // only if IsOpenContents confirms it for that level.
                    if(open_data._player_level != levelup_info._player_level)
                        continue;

                    // 오픈 하는 컨텐츠가 있습니다.
                    if(fcPlayerInfo.IsOpenContents(type, levelup_info._player_level))
                    {
                        content_type_list.Add(type);
                    }
                }
            }
        }
        //  클리어 컨텐츠 오픈 지역 함쳐서 보여준다.
        if (fcBattleUIManager.instance != null && fcBattleUIManager.instance.p_new_clear_record != null)
        {
            // Unlocks tied to the newly cleared stage must match its continent, difficulty, region
            // and stage exactly, and are checked against the current level.
            StageRecordInfo record_info = fcBattleUIManager.instance.p_new_clear_record;

            int curLv = fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level;
            for (int t = 0; t < (int)CONTENT_TYPE.Count; t++)
            {
                CONTENT_TYPE type = (CONTENT_TYPE)t;
                if (type == CONTENT_TYPE.Buddy)
                {
                    continue;
                }
                fcOtherData.fcOpenContentsLevel open_data = fcSingleton<fcDataManager>.Instance._other_data.GetOpenContentLevel(type);
                if (open_data == null)
                    continue;

                if(record_info._continent != open_data._continent)
                    continue;
                if(record_info._difficulty != open_data._difficulty)
                    continue;
                if(record_info._region != open_data._region)
                    continue;
                if(record_info._stage != open_data._stage)
                    continue;
                
                // 오픈 하는 컨텐츠가 있습니다.
                if(fcPlayerInfo.IsOpenContents(type, curLv) && !content_type_list.Contains(type))
                {
                    // The Contains check keeps a type found by both the level and stage checks
                    // from opening two popups.
                    content_type_list.Add(type);
                }
            }

            // 갱신 한 스테이지를 보낸다
            fcUIManager.SendUIMessage(fcE_UI_Type.Panel_Battle_UI, (int)fcE_BATTLEPANEL_UI_Message.Battle_End_StageRecord, null);
        }

        // 오픈 컨텐츠 출력
        if(content_type_list.Count > 0)
        {
            // 오픈 하는 컨텐츠가 있습니다.
            for(int t = 0; t < content_type_list.Count; t++ )
            {
                // Each unlocked type is added to the open-contents tab list and gets its own
                // popup, in the order collected.
                fcSingleton<fcUIManager>.Instance.AddOpenContentsTabList(content_type_list[t]);
                fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_OpenContents, content_type_list[t] ,fcE_Canvas_SortOrder.Popup);
            }
        }

		// 레벨업 시에 리뷰하기 팝업 출력
		if(content_reward_info != null)
		{
			// Passes the level before the level-ups plus the number gained, the same start level
			// used above.
			int level = fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level - content_reward_info._int_param;
			if(fcSingleton<fcUIManager>.Instance.ShowLevelUpAppReview(level, content_reward_info._int_param) == true)
			{
				// 반복이 켜져있으면 취소해야한다.
				if (fcSingleton<fcBattleManager>.Instance.IsRepeatStageType() == true)
				{
					// When the review prompt opens during a repeating stage, the local repeat type
					// is reset if it exists, and a request with REPEATE_BATTLE_TYPE.None is sent
					// for the selected stage.
					if (fcSingleton<fcPlayerInfo>.Instance._repeat_battle_info != null)
					{
						// 반복 설정 초기화.
						fcSingleton<fcPlayerInfo>.Instance._repeat_battle_info._repeat_battle_type = (int)REPEATE_BATTLE_TYPE.None;
					}
					// 반복 전투 취소
					fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.RepeatBattleReq(REPEATE_BATTLE_TYPE.None, 0, fcSingleton<fcBattleManager>.Instance.SelectStageKey);
				}
			}
		}

		// Set before the optional 2 s wait, so callers polling isAnimationDone proceed while the
		// growth guide is still pending.
		_isAnimationDone = true;

		// 패배인 경우에는 성장 가이드 보여주기.
		StageType stagetype = fcSingleton<fcBattleManager>.Instance.currentStageType;
		// The growth guide opens only after a failure or timeout in Adventure or Normal
		// stages.
		if(_battleResult == BattleResult.Failed || _battleResult == BattleResult.TimeOver)
		{
			// Other stage types end without the guide.
			if(stagetype == StageType.Adventure || stagetype == StageType.Normal)
			{
				// 2초 뒤에 열리도록 한다
				yield return new WaitForSeconds(2.0f);
				fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Battle_GrowthGuide, null, fcE_Canvas_SortOrder.Popup);
			}
		}
    }
	#endregion

    #region extend function
	/// <summary>
	/// Base answer for tooltip use; subclasses override it.
	/// </summary>
	public virtual bool IsUseToolTip()
	{
		return false;
	}

	/// <summary>
	/// Next battle is enabled only when the shared result instance allows both the next battle and
	/// requests.
	/// </summary>
	public virtual bool IsEnableNextBattle()
	{
		if(!fcBattleUI_Result.instance.isEnableNextBattle)
			return false;
		return fcBattleUI_Result.instance.isEnableRequest;
	}
	public virtual bool IsActiveNextBattle()
	{
		return true;
	}
	/// <summary>
	/// Try-again, like return-to-world-map, depends only on whether the shared result instance
	/// allows requests.
	/// </summary>
	public virtual bool IsEnableTryAgain()
	{
		return fcBattleUI_Result.instance.isEnableRequest;
	}
	/// <summary>
	/// Hidden when the menu type is Show_NextStageOnly; shown in every other case.
	/// </summary>
	public virtual bool IsActiveTryAgain()
	{
		if(fcBattleUI_Result.instance.menuType == fcE_BATTLE_RESULT_MENU_TYPE.Show_NextStageOnly)
		{
			return false;
		}
		return true;
	}
	public virtual bool IsEnableReturnWorldMap()
	{
		return fcBattleUI_Result.instance.isEnableRequest;
	}
	/// <summary>
	/// Uses the same Show_NextStageOnly rule as IsActiveTryAgain.
	/// </summary>
	public virtual bool IsActiveReturnWorldMap()
	{
		if(fcBattleUI_Result.instance.menuType == fcE_BATTLE_RESULT_MENU_TYPE.Show_NextStageOnly)
		{
			return false;
		}
		return true;
	}


	#region heroinfo
	/// <summary>
	/// Tabs of the hero statistics view; _ChangeTap selects battle totals and per-hero values by
	/// this value. Count marks the number of tabs.
	/// </summary>
	public enum fcE_battle_resultTap : int
	{
		Attack = 0,
		Defense,
		Support,
		Count,
	}
	/// <summary>
	/// Display data for one hero row, filled either from the hero's battle character or, if none
	/// matched, from the hero table.
	/// </summary>
	protected class ResultHeroInfoData
	{
		public bool _isLive = false;
		public float _aliveTick = 0;

		public string _name = string.Empty;
		public string _iconName = string.Empty;
        /// <summary>
        /// Stays true unless the fallback path finds no battle character with this hero number.
        /// </summary>
        public bool _sortie = true;
	}
    /// <summary>
    /// Widgets and bar-animation state for one statistics row. The widgets are found by the child
    /// names HeroIcon, HeroName, Text and DamageText, and the slider is the first one among the
    /// children.
    /// </summary>
    protected class Result_HeroInfo
    {
        internal GameObject _obj;
        internal Slider _slider;
        internal Image _heroIcon;
        internal Text _heroName;
        internal Text _amount_text;
        internal Text _damageText;
        internal float _resultPercent;
        internal float _tempValue;
        internal bool _complete = false;

        internal float _amountValue = 0.0f;
        internal float _totalValue = 0.0f;
        internal float _addRate = 0.01f;

        public Result_HeroInfo(GameObject obj)
        {
            _obj = obj;
            // With a null object, every widget field stays null.
            if (_obj == null)
                return;
            _slider = _obj.GetComponentInChildren<Slider>();
            _heroIcon = fcUIUtil.FindComponent<Image>(_obj, "HeroIcon");
            _heroName = fcUIUtil.FindComponent<Text>(_obj, "HeroName");
            _amount_text = fcUIUtil.FindComponent<Text>(_obj, "Text");
            _damageText = fcUIUtil.FindComponent<Text>(_obj, "DamageText");

        }
        /// <summary>
        /// Loads one hero's name, icon, total and amount, and resets the animation state so the bar
        /// restarts from zero on every tab change.
        /// </summary>
        public virtual void SetData(ResultHeroInfoData heroInfo, float total, float amount)
        {
            _resultPercent = 0.0f;
            _tempValue = 0.0f;
            _addRate = 0.01f;
            _complete = false;
            _amountValue = amount;
            _totalValue = total;
            _heroName.text = heroInfo._name;
            fcUIUtil.UISpriteAsyncSet(heroInfo._iconName, _heroIcon, fcE_Preload_Type.None, null);

            // A zero total gives 0 rather than a division by zero; for example, amount 500 of
            // total 2000 gives 0.25.
            _resultPercent = (total == 0.0f) ? 0.0f: amount / total;
        }
    }

    /// <summary>
    /// Handle of the running bar animation, so that _ChangeTap can stop it before rebuilding the
    /// rows.
    /// </summary>
    protected Coroutine _heroInfo_corutine;
    /// <summary>
    /// Rows filled in deck order; _ChangeTap needs at least as many rows as there are non-null
    /// heroes in the deck, or the row index throws IndexOutOfRangeException.
    /// </summary>
    protected Result_HeroInfo[] _heroInfos;
    /// <summary>
    /// Overridable entry point for the bar animation; the base starts _HeroInfoResult.
    /// </summary>
    protected virtual Coroutine _StartHeroStatisticeInfo()
	{
		return StartCoroutine(_HeroInfoResult());
	}
	/// <summary>
	/// Rebuilds the rows for the chosen tab. It stops the running animation, walks the deck used
	/// for the current stage type and matches each hero to its battle log. It then fills one row
	/// per non-null hero with the tab's battle total and that hero's value, hides the rows left
	/// over and restarts the animation.
	/// </summary>
	protected virtual void _ChangeTap(fcE_battle_resultTap tap, bool isOn)
	{
		// Calls with isOn false return at once, so only the tab being switched on rebuilds the
		// rows.
		if (isOn == false)
		{
			return;
		}
		// 실행되고 있는 코루틴은 제거해준다.
		if (_heroInfo_corutine != null)
			StopCoroutine(_heroInfo_corutine);

		// 덱 정보
		int use_hero_deck = fcSingleton<fcPlayerInfo>.Instance.GetContentUseHeroDeckIndex(fcSingleton<fcBattleManager>.Instance.currentStageType);
		HeroInfo[] heroinfos = fcSingleton<fcPlayerInfo>.Instance.deckInfo[use_hero_deck];
		// 전투 로그
		HeroBattleLog[] heroBattleLog = fcSingleton<fcBattleManager>.Instance.p_Hero_battle_log;

		int loopCnt = 0;
		// 덱 정보 루프(오우거스 순서)
		for (int fori = 0; fori < heroinfos.Length; fori++)
		{
			if (heroinfos[fori] == null)
                continue;

            ulong hero_no = heroinfos[fori].hero_no;
            HeroBattleLog heroBattleLogInfo = null;
			ResultHeroInfoData heroData = null;

			// A log matches when the character behind its battle id has the same hero_no; the
			// first match wins.
			foreach (HeroBattleLog battlelog in heroBattleLog)
			{
				if (battlelog == null)
					continue;

                fcCharacter battlechar = fcSingleton<fcBattleManager>.Instance.GetCharacter(battlelog._battle_id);
				if (battlechar == null || battlechar.p_Heroinfo == null)
					continue;

                if (battlechar.p_Heroinfo.hero_no == hero_no)
				{
					heroBattleLogInfo = battlelog;
                    heroData = new ResultHeroInfoData();
                    heroData._name = battlechar.characterData._name;
                    heroData._iconName = battlechar.characterData._icon;
                    heroData._isLive = battlechar.isLiveInBattle;
                    heroData._aliveTick = battlechar.p_Alive_tick;
                    break;
				}
			}

			// Fallback for heroes without a matching log: names and icons come from the hero
			// table, the hero counts as alive with no alive time, and _sortie records whether any
			// battle character has this hero number.
			if (heroData == null)
			{
				fcDataInfoHero dataHeroInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(heroinfos[fori].hero_key, fcE_DATAINFO_TYPE.Hero);
                heroData = new ResultHeroInfoData();
				if(dataHeroInfo != null)
				{
					heroData._name = dataHeroInfo._name;
					heroData._iconName = dataHeroInfo._icon;
				}
				heroData._isLive = true;
				heroData._aliveTick = 0.0f;
				heroData._sortie = fcSingleton<fcBattleManager>.Instance.GetCharacterFromHeroNo(hero_no) == null ? false : true;
			}

			// 못찾는 경우
			if (heroBattleLogInfo == null)
			{
				// A zeroed log, so the tab values below read 0 for this hero.
				heroBattleLogInfo = new HeroBattleLog();
				heroBattleLogInfo._attack_damage = 0.0f;
				heroBattleLogInfo._defense_damage = 0.0f;
				heroBattleLogInfo._heal = 0.0f;
			}

			// Both values stay 0 for a tab value without a case, which gives that row a 0 percent
			// bar.
			float total_amount = 0.0f;
			float amount = 0.0f;
			// 준 대미지
			switch (tap)
			{
				case fcE_battle_resultTap.Attack:
					total_amount = fcSingleton<fcBattleManager>.Instance.p_battle_Attack_total;
					amount = heroBattleLogInfo._attack_damage;
					break;
				case fcE_battle_resultTap.Defense:
					total_amount = fcSingleton<fcBattleManager>.Instance.p_battle_Defence_total;
					amount = heroBattleLogInfo._defense_damage;
					break;
				case fcE_battle_resultTap.Support:
					total_amount = fcSingleton<fcBattleManager>.Instance.p_battle_Heal_total;
					amount = heroBattleLogInfo._heal;
					break;
			}
			// loopCnt counts only non-null deck heroes, so the rows stay packed with no gaps.
			_heroInfos[loopCnt]._obj.SetActive(true);
			_heroInfos[loopCnt].SetData(heroData, total_amount, amount);
			++loopCnt;
		}

		// 나머지 actor off
		for (int fori = 0; fori < _heroInfos.Length; fori++)
		{
			// Rows below loopCnt were just filled; the rest are hidden.
			if (fori < loopCnt)
			{
				continue;
			}
			_heroInfos[fori]._obj.SetActive(false);
		}
        // 갱신
		_heroInfo_corutine = _StartHeroStatisticeInfo();
	}
    /// <summary>
    /// Animates every row at once by round-robin: loof visits each row once per pass, and a pass
    /// ends with one frame of waiting. count tracks finished rows, and the loop ends when all rows,
    /// hidden ones included, are complete.
    /// </summary>
    protected virtual IEnumerator _HeroInfoResult()
    {
        if (_heroInfos == null)
            yield break;
        
        // One frame of waiting before the first update, so the first visible values appear a frame
        // after the rows were filled.
        yield return null;

        int count = 0;
        int loof = 0;
        while (count < _heroInfos.Length)
        {
            Result_HeroInfo process = _heroInfos[loof];
            if(!process._complete)
            {
                // The per-row step grows by deltaTime*amount*0.2 and is clamped to between 1 and
                // the total. Example: amount 500 of 2000 at 60 fps grows by about 1.67 per frame
                // and finishes in about 25 frames.
                process._addRate = Mathf.Clamp(process._addRate + UnityEngine.Time.deltaTime * process._amountValue * 0.2f, 1, process._totalValue);
                process._tempValue += process._addRate;
                // Overshooting snaps the value back to the amount and marks the row complete; an
                // amount of 0 finishes on the first step because the step is at least 1.
                if(process._amountValue < process._tempValue)
                {
                    process._tempValue = process._amountValue;
                    process._complete = true;
                    count++;
                }
                // Progress is relative to the battle total, so the example row ends at "25.0%"
                // with its slider at 0.25.
                float progess = process._totalValue != 0 ? process._tempValue / process._totalValue : 0;
                process._amount_text.text = string.Format("{0:f1}%", progess * 100);
                process._slider.value = progess;
                process._damageText.text = fcUIUtil.ConvertNumberToString(Mathf.RoundToInt(process._tempValue));

            }
            // Reaching the last row wraps the index to 0 and waits one frame before the next pass.
            if (++loof >= _heroInfos.Length)
            {
				loof = 0;
                yield return null;
            }
        }
    }
	#endregion
    #endregion
}

/*
 * Fills a pooled grid of reward slots from a list of reward entries and animates them in.
 * CreateRewardList reuses slots from _lstRewardItem in order, creates new prefab instances only
 * when the pool runs out, sets up each slot by its converted reward type, and hides the leftovers.
 * Hero rewards tied to an owned hero are recorded in dicShowHeroStatus, so the owning popup can
 * later play card animations from those slots. After filling, the layout coroutine repositions
 * children and then plays costume experience effects for the active costume slots. p_tooltipAnchor
 * must be set before any new slot is created.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class fcUI_RewardListGroupItem : fcUI_GridLayoutGroup
{
	// compenent ---------------------------------------
	protected Text	_item_name = null;										// 전체보상 아이템 이름
	protected RectTransform _tooltipAnchor = null;

	// manage ---------------------------------------
	private Dictionary<ulong, GameObject>	_dicShowHeroStatus = new Dictionary<ulong, GameObject>();
	/// <summary>
	/// Pool of slots in display order. It only grows, and index n is reused for the n-th shown
	/// reward.
	/// </summary>
	private List<fcUI_RewardCommonItem>		_lstRewardItem = new List<fcUI_RewardCommonItem>();			// 아이템 리스트
	private List<fcEffectObject>				_rewardEffect = new List<fcEffectObject>();

	private List<GameObject>			_reason_list = new List<GameObject>();				// 보상 사유 리스트

	// property ----------------------------------------------------------------------
	public Text p_item_name { set { _item_name = value; } }
	public RectTransform p_tooltipAnchor { set { _tooltipAnchor = value; } }
	public Dictionary<ulong, GameObject> dicShowHeroStatus	{ get { return _dicShowHeroStatus; } }
	public List<fcUI_RewardCommonItem> lstRewardItem { get { return _lstRewardItem; } }

	// private ----------------------------------------------------------------------------
	private void SetActiveList(int count)
	{
		// When the pool is larger than count, this hides slots from index max(0, count - 1)
		// onward. For example, 5 slots and count 3 hide indices 2 to 4, and a null or empty list
		// hides every slot. The fill loop reactivates any slot it reuses.
		if (_lstRewardItem.Count > count)
		{
			int nMaxLoop = Mathf.Max(0, count - 1);

			for (int i = nMaxLoop; i < _lstRewardItem.Count; ++i)
			{
				fcUIUtil.SetActive(_lstRewardItem[i], false);
			}
		}
	}

	private void _ClearEffectList()
	{
		foreach (fcEffectObject effect in _rewardEffect)
		{
			if (effect != null)
			{
				Destroy(effect.gameObject);
			}
		}
		_rewardEffect.Clear();

		for (int i = 0; i < _reason_list.Count; ++i)
		{
			if (_reason_list[i])
				Destroy(_reason_list[i]);
		}
		_reason_list.Clear();
	}

	// public -----------------------------------------------------------------------------
	//  보상 목록 생성
	public void CreateRewardList(ref List<fcUI_RewardInfo> rewardList)
	{
		SetActiveList((rewardList == null) ? 0 : rewardList.Count);

		if (rewardList == null || rewardList.Count == 0) return;


		if (_item_name)
		{
			_item_name.text = string.Empty;
		}

		// These are cleared only after the empty check, so a null or empty list leaves the
		// previous hero map and effects in place.
		_dicShowHeroStatus.Clear();
		_ClearEffectList();

		int nActiveItemCount = 0;

		for (int i = 0; i < rewardList.Count; ++i)
		{
			fcUI_RewardInfo rewardInfo = rewardList[i];
			if (rewardInfo == null) continue;
			if (rewardInfo.rewardType == fcUI_Define.UI_RewardListPopup.RewardType.Count) continue;

			fcE_REWARD_TYPE rewardType = fcUIUtil.ConvertRewardListTypeToRewardType(rewardInfo.rewardType);

			REWARD_REASON reward_reason = rewardInfo.p_reward_reason;
			
			// 보상 아이템 생성
			fcUI_RewardCommonItem itemDragInfo = null;
			// nActiveItemCount is the next pool index. It advances only for rewards that are
			// shown, so a skipped keyed reward leaves its slot for the next entry.
			if (_lstRewardItem.Count > nActiveItemCount)
			{
				itemDragInfo = _lstRewardItem[nActiveItemCount];
			}
			else
			{
				GameObject goItem = null;
				itemDragInfo = CreateItemDragInfo(out goItem, AssetName.Prefab.REWARD_COMMON_ITEM);
				if (goItem)
				{
					AddScrollItem(goItem);
				}
			}

			// 보상 아이템 셋팅
			switch (rewardType)
			{
				case fcE_REWARD_TYPE.Item_Key:
				case fcE_REWARD_TYPE.Hero_Key:
				case fcE_REWARD_TYPE.Equipment_Key:
				case fcE_REWARD_TYPE.Costume_Key:
				case fcE_REWARD_TYPE.PlayerBuff:
				case fcE_REWARD_TYPE.Jewel_Key:
				{
					// 실제 보유 중인 리스트에서 매핑되는 정보로 셋팅
					var activeFlag = (rewardInfo.p_serial_no != 0);
					// A zero serial hides the slot and skips the entry without advancing
					// nActiveItemCount.
					fcUIUtil.SetActive(itemDragInfo, activeFlag);
					if (!activeFlag)
						continue;
					
					// When this is set, p_serial_no carries a data key rather than an inventory
					// serial, and it is narrowed to int.
					if (rewardInfo.p_is_not_serial_no)
					{
						// 접근할 때 key 값으로 접근
						itemDragInfo.SetData_ItemKey(rewardType, (int)rewardInfo.p_serial_no, rewardInfo.p_add_count);
					}
					else
					{
						itemDragInfo.SetData_SerialNo(rewardType, rewardInfo.p_serial_no, rewardInfo.p_add_count, reward_reason);
						

						if (rewardType == fcE_REWARD_TYPE.Hero_Key)
						{
							HeroInfo heroInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(rewardInfo.p_serial_no);
							// Only the first slot for a given hero number is kept.
							if (!dicShowHeroStatus.ContainsKey(heroInfo.hero_no))
							{
								dicShowHeroStatus.Add(heroInfo.hero_no, itemDragInfo.gameObject);
							}
						}
					}
					break;
				}
				//특정 영웅에 대한 보상이 아닌 
				case fcE_REWARD_TYPE.Hero_Region:
				case fcE_REWARD_TYPE.Hero_All:
				case fcE_REWARD_TYPE.Equipment_All:
				case fcE_REWARD_TYPE.Equipment_Weapon_All:
				case fcE_REWARD_TYPE.Equipment_Armor_All:
				case fcE_REWARD_TYPE.Equipment_Accessory1_All:
				case fcE_REWARD_TYPE.Equipment_Accessory2_All:
				{	// 전체 보상등에서 채광 레벨로 결정되는 경우에 대한 디폴트 셋팅
					// 채광 레벨이 7 이상인 경우는 서버에서 ENUM을 내려주므로 고려의 대상이 아님
					// 미리 정해진 룰이 없는 경우 잠정적으로 최초 획득 보상을 지급
					fcDataInfoReward data = new fcDataInfoReward();
					// Builds a placeholder definition with Common output rarity, so the slot can
					// show a type-wide reward.
					data._rewardType = rewardType;
					data._rewardValue = rewardInfo.p_add_count;
					if (rewardType == fcE_REWARD_TYPE.Hero_All || rewardType == fcE_REWARD_TYPE.Hero_Region)
					{
						data._heroOutputRarity = HERO_RARITY_TYPE.Common;
					}
					else
					{
						data._itemOutputRarity = ITEM_RARITY_TYPE.Common;
					}
					
					fcUIUtil.SetActive(itemDragInfo, true);
					itemDragInfo.SetData_TypeRandom(data, true, reward_reason);
					break;
				}
				default:
				{	// 공통 아이템이나 돌발형 아이템
					fcUIUtil.SetActive(itemDragInfo, true);
					itemDragInfo.SetData_Common(rewardType, rewardInfo.p_add_count, reward_reason);
					break;
				}
			}
			if (itemDragInfo != null)
			{
				itemDragInfo.ShowRewardReasonAni();
			}
			
			++nActiveItemCount;
		}

		// Hides pool slots beyond the last one filled.
		for (int i = nActiveItemCount; i < _lstRewardItem.Count; ++i)
		{
			fcUIUtil.SetActive(_lstRewardItem[i], false);
		}

		// Note : 스크롤 영역 국한된 오브젝트 위치 갱신
		if (gameObject.activeInHierarchy)
		{
			// Started only while active in the hierarchy, because Unity does not start coroutines
			// on inactive objects.
			StartCoroutine("UpdateChildrenPosition");
		}
	}

	/// <summary>
	/// Instantiates the named prefab, takes its fcUI_RewardCommonItem, places its tooltip at
	/// _tooltipAnchor and appends it to the pool. The caller then adds the object to the grid.
	/// </summary>
	private fcUI_RewardCommonItem CreateItemDragInfo(out GameObject goItem, string prefabName)
	{
		fcUIUtil.CreateUIInstanceObject(out goItem, fcResourceManager.LoadPrefab(prefabName, fcE_Preload_Type.None), null);
		fcUI_RewardCommonItem info = goItem.GetComponent<fcUI_RewardCommonItem>();
		info.SetPosTooltipPos(_tooltipAnchor.anchoredPosition3D);
		info.AttachToolTip();
		info.AttachCanvasGroup();

		_lstRewardItem.Add(info);

		return info;
	}

	protected override IEnumerator _UpdateChildrenPosition()
	{
		// Runs the base layout coroutine to completion, waiting one frame per step whatever the
		// base yields, then pauses 0.1 s.
		IEnumerator baseUpdate = base._UpdateChildrenPosition();
		while (baseUpdate.MoveNext())
		{
			yield return null;
		}
		yield return new WaitForSeconds(0.1f);

		//카드보상 애니를 위하여 따로 보상 아이템을 돌려서 카드 애니를 준다.
		foreach( fcUI_RewardCommonItem each in _lstRewardItem)
		{
			if(each.isActiveAndEnabled == false)
				continue;

			if( each.p_rewardType == fcE_REWARD_TYPE.Costume_Key )
			{
				fcDataInfoCostume costumeData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCostume>( each.p_key, fcE_DATAINFO_TYPE.Costume );
				
				if(costumeData != null)
				{
					fcSingleton<fcUIManager>.Instance.AddPlayerCostumeExpEffect(costumeData._costumeExp, each.transform.position);
					// One frame between costume effects spreads them out.
					yield return null;
				}
			}
		 }
	}
}

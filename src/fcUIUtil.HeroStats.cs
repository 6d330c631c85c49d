/*
 * Collects static UI helpers, most of them for hero and monster stat math. The hero stat path
 * starts in GetHeroStateValueWithOutPassive, which builds a value for every stat type. For an
 * owned hero it sums the stored stats with the equipment, talent, card-count and costume jewel
 * bonuses. GetHeroStateValue then clamps those values with the min/max tables, zeroes the attack
 * stat that does not match the hero's attack type, and adds passive skill bonuses.
 * ComputeHeroScore weighs the result with score tables, and _CalcPassiveSkillStat computes passive
 * bonuses from the no-passive stats. The other helpers bind fields by reflection, route shop items
 * to shortcuts, convert event dungeon deck types and check continent unlocks, all reading the
 * fcDataManager and fcPlayerInfo singletons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static partial class fcUIUtil
{
	/// <summary>
	/// Autos the set UI comp.
	/// </summary>
	/// <typeparam name="T">Class derived Monobehavior</typeparam>
	/// <param name="behaviour">Behaviour.</param>
	public static void Reflection_UI_AutoSetComp<T>(GameObject RootObject, T behaviour) where T : class
	{
		// Returns quietly on null input. The cast below also makes implementing fcI_AutoSetUIComp
		// a requirement: a behaviour without it is left untouched even if its fields carry the
		// attribute.
		if (RootObject == null || behaviour == null)
			return;

		fcI_AutoSetUIComp autoSetComp = behaviour as fcI_AutoSetUIComp;
		if (autoSetComp == null)
			return;

		// GetType gives the runtime type, so fields of the concrete subclass are found even when T
		// is a base type. Private fields declared on base classes are not returned by GetFields
		// with these flags.
		Type type = behaviour.GetType();
		BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

		FieldInfo[] fieldInfos = type.GetFields(flags);
		foreach (FieldInfo info in fieldInfos)
		{
			if (info == null)
				continue;

			// Inherited attributes are not searched, and when several attributes are present only
			// the first one is used.
			object[] attrs = info.GetCustomAttributes(typeof(fcUIAttrAutoSetUICompAttribute), false);

			if (attrs.Length == 0)
				continue;

			fcUIAttrAutoSetUICompAttribute attr = (fcUIAttrAutoSetUICompAttribute)attrs[0];

            GameObject parentObj;
            // An empty parent name searches from RootObject directly. Otherwise the parent is
            // found first and the target is searched only beneath it. If either lookup fails, the
            // field keeps its current value.
            if ( attr._parentObj_name == String.Empty )
            {
                parentObj = RootObject;
            }
            else
            {
                parentObj = FindChild(RootObject, attr._parentObj_name);
            }

            GameObject foundObj;
			if (parentObj != null)
			{
				foundObj = FindChild(parentObj, attr._findObj_name);
				if (foundObj != null)
				{
					// GameObject fields receive the found object itself. Any other field type is
					// taken as a component type, and a missing component writes null into the
					// field.
					if (info.FieldType == typeof(GameObject))
					{
						info.SetValue(behaviour, foundObj);
					}
					else
					{
						Component foundComp = foundObj.GetComponent(info.FieldType);
						info.SetValue(behaviour, foundComp);
					}
				}
			}
		}
	}

	/// <summary>
	/// Channel bytes are divided by 255f because Unity colors use floats in the 0 to 1 range.
	/// </summary>
	public static readonly Color HERO_UPGRADE_ON_COLOR = new Color(36 / 255f, 251 / 255f, 255 / 255f, 255 / 255f);
	/// <summary>
	/// The three-argument Color constructor sets alpha to 1.
	/// </summary>
	public static readonly Color HERO_UPGRADE_OFF_COLOR = new Color(1, 216 / 255f, 0 / 255f); //ffd800ff

	/// <summary>
	/// The seed is the current second of the minute, so it always falls in 0 to 59.
	/// </summary>
	public static System.Random _random = new System.Random(DateTime.Now.Second);

	/// <summary>
	/// Null shop data does nothing: no panel is focused and no message is sent.
	/// </summary>
	public static void GoToShopItem(fcDataInfoShopBase shopData)
	{
		if (shopData == null)
		{
			return;
		}
		// ShortcutContent.Count marks that no shortcut was found. Any product and category pair
		// not matched below keeps it, so no shortcut message is sent.
		ShortcutContent shortcut = ShortcutContent.Count;
		// Set to true only for Carat products that really are fcDataInfoCashShop. The flag is
		// passed unchanged in the shop panel message.
		bool member = false;
		switch (shopData._product_type)
		{
			case ProductType.Jewel:
				shortcut = ShortcutContent.Shop_Jewel;
				break;
			// Card exp potions route only by category: Gold goes to Shop_Carat, Mileage goes to
			// Shop_Mileage, and any other category leaves no shortcut.
			case ProductType.Item_CardExpPotion:
				switch (shopData.GetShop_Category())
				{
					case Shop_Category.Gold:
						shortcut = ShortcutContent.Shop_Carat;
						break;
					case Shop_Category.Mileage:
						shortcut = ShortcutContent.Shop_Mileage;
						break;
				}
				break;
			case ProductType.Carat:
				// For example, a cash shop item of type Term gives Shop_Package with member set to
				// true. A Carat product that is not a cash shop instance gets no shortcut.
				fcDataInfoCashShop cashShopData = shopData as fcDataInfoCashShop;
				if (cashShopData != null)
				{
					member = true;
					switch (cashShopData._cashProductType)
					{
						case fcE_CashProductType.Basic:
							shortcut = ShortcutContent.Shop_Carat;
							break;
						case fcE_CashProductType.Account_Growth:
						case fcE_CashProductType.Account_Pension:
						case fcE_CashProductType.Term:
						case fcE_CashProductType.Term_Pension:
							shortcut = ShortcutContent.Shop_Package;
							break;
					}
				}
				break;
			case ProductType.Gold:
			case ProductType.Stamina_Normal:
			case ProductType.TimeLeap:
				shortcut = ShortcutContent.Shop_Carat;
				break;
			// Any product type not listed above falls back to its shop category. Gold and Stamina
			// categories share the Shop_Carat tab.
			default:
				switch (shopData.GetShop_Category())
				{
					case Shop_Category.Gold:
					case Shop_Category.Stamina:
						shortcut = ShortcutContent.Shop_Carat;
						break;
					case Shop_Category.Mileage:
						shortcut = ShortcutContent.Shop_Mileage;
						break;
				}
				break;
		}

		// The shop list is focused even when no shortcut matched, and this happens before the
		// shortcut message is sent.
		if (fcUI_MainSlidePanelView.instance != null)
		{
			fcUI_MainSlidePanelView.instance.SetFocusPanel(fcE_UI_Type.Slide_Shop_List);
		}

		if (shortcut != ShortcutContent.Count)
		{
			// The message carries the sub type OpenShortcut, the shortcut as an int, the item key
			// and the member flag, in that order.
			fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Shop_Panel, (int)fcUI_ShopPanel.fcE_Sub_Type.OpenShortcut, (int)shortcut, shopData._key, member);
		}
	}

	/// <summary>
	/// Starting the coroutine on the global object ties its lifetime to that object rather than to
	/// the calling MonoBehaviour.
	/// </summary>
	public static Coroutine EntrustCorutineToGlobal(IEnumerator enumerator)
	{
		return fcGlobalObject.p_GlobalObject.StartCoroutine(enumerator);
	}

	/// <summary>
	/// The grade letters B, A, S and SS map to the rarity preview sprites Common, Magic, Rare and
	/// Unique. Class values map to class icons, and any other value returns an empty string. The
	/// mapping must stay in step with the two converters below.
	/// </summary>
	public static string GetSpriteImgNameByEventDungeonType(fcE_EventDungeonDeckTypeValue type)
	{
		switch (type)
		{
			case fcE_EventDungeonDeckTypeValue.B:
				return GetHeroRarityHeroPreviewSpritename(HERO_RARITY_TYPE.Common);

			case fcE_EventDungeonDeckTypeValue.A:
				return GetHeroRarityHeroPreviewSpritename(HERO_RARITY_TYPE.Magic);

			case fcE_EventDungeonDeckTypeValue.S:
				return GetHeroRarityHeroPreviewSpritename(HERO_RARITY_TYPE.Rare);

			case fcE_EventDungeonDeckTypeValue.SS:
				return GetHeroRarityHeroPreviewSpritename(HERO_RARITY_TYPE.Unique);

			case fcE_EventDungeonDeckTypeValue.Defender:
				return GetHeroClassIcon(fcE_HERO_CLASS.Defender);

			case fcE_EventDungeonDeckTypeValue.MeleeAttacker:
				return GetHeroClassIcon(fcE_HERO_CLASS.MeleeAttacker);

			case fcE_EventDungeonDeckTypeValue.RangeAttacker:
				return GetHeroClassIcon(fcE_HERO_CLASS.RangeAttacker);

			case fcE_EventDungeonDeckTypeValue.MeleeHybrider:
				return GetHeroClassIcon(fcE_HERO_CLASS.MeleeHybrider);

			case fcE_EventDungeonDeckTypeValue.RangeHybrider:
				return GetHeroClassIcon(fcE_HERO_CLASS.RangeHybrider);

			case fcE_EventDungeonDeckTypeValue.Supporter:
				return GetHeroClassIcon(fcE_HERO_CLASS.Supporter);

			default:
				return String.Empty;
		}
	}

	/// <summary>
	/// 이벤트 던전 도전덱 밸리데이션 체크를 위한 타입 변환 함수
	/// </summary>
	public static HERO_RARITY_TYPE ConvertHeroRarityByEventDungeonType(fcE_EventDungeonDeckTypeValue type)
	{
		// Only the grade letters convert here. Class values return None, so any deck type gives a
		// non-None result from at most one of this method and ConvertHeroClassByEventDungeonType.
		switch (type)
		{
			case fcE_EventDungeonDeckTypeValue.B:
				return HERO_RARITY_TYPE.Common;

			case fcE_EventDungeonDeckTypeValue.A:
				return HERO_RARITY_TYPE.Magic;

			case fcE_EventDungeonDeckTypeValue.S:
				return HERO_RARITY_TYPE.Rare;

			case fcE_EventDungeonDeckTypeValue.SS:
				return HERO_RARITY_TYPE.Unique;

			default:
				return HERO_RARITY_TYPE.None;
		}
	}

	/// <summary>
	/// 이벤트 던전 도전덱 밸리데이션 체크를 위한 타입 변환 함수
	/// </summary>
	public static fcE_HERO_CLASS ConvertHeroClassByEventDungeonType(fcE_EventDungeonDeckTypeValue type)
	{
		// Mirrors the rarity converter: only the class values map, and the grade letters return
		// None.
		switch (type)
		{
			case fcE_EventDungeonDeckTypeValue.Defender:
				return fcE_HERO_CLASS.Defender;

			case fcE_EventDungeonDeckTypeValue.MeleeAttacker:
				return fcE_HERO_CLASS.MeleeAttacker;

			case fcE_EventDungeonDeckTypeValue.RangeAttacker:
				return fcE_HERO_CLASS.RangeAttacker;

			case fcE_EventDungeonDeckTypeValue.MeleeHybrider:
				return fcE_HERO_CLASS.MeleeHybrider;

			case fcE_EventDungeonDeckTypeValue.RangeHybrider:
				return fcE_HERO_CLASS.RangeHybrider;

			case fcE_EventDungeonDeckTypeValue.Supporter:
				return fcE_HERO_CLASS.Supporter;

			default:
				return fcE_HERO_CLASS.None;
		}
	}

	/// <summary>
	/// 코스튬의 현재컨티넨트 활성화 여부
	/// </summary>
	/// <param name="continent"></param>
	public static bool EnableContinent(int continent)
	{
		// Continents numbered 1 or lower are always enabled without any data lookup.
		if (continent <= 1)
		{
			return true;
		}

		// Example: if continent 5 sits in sequence 3, every continent in sequence 2 must have a
		// stage record marked clear. A missing record counts as not cleared.
		int sequence = fcSingleton<fcDataManager>.Instance._other_data.GetSequenceFromContinent(continent);
		List<int> prevList = fcSingleton<fcDataManager>.Instance._other_data.GetContinentListFromSequence(sequence - 1);
		// When the previous sequence has no continents, the result is false rather than true.
		if (prevList.Count == 0)
		{
			return false;
		}

		for (int i = 0; i < prevList.Count; ++i)
		{
			StageRecordInfo info = fcSingleton<fcPlayerInfo>.Instance.GetStageRecord(prevList[i]);
			if (info == null)
			{
				return false;
			}
			if (info._is_clear == false)
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Each stat is weighted by the hero score table and summed. For example, a weight of 2 on an
	/// Attack value of 50 adds 100. Stats with no weight are skipped, and a null info gives 0.
	/// </summary>
	public static float GetEquipmentScore(EquipmentInfo info)
	{
		if (info == null)
		{
			return 0f;
		}

		float score = 0f;

		foreach (EquipmentStatInfo statinfo in info.stat_info)
		{
			float value = 0f;
			// The stat type is cast straight to HERO_STAT_TYPE, so the numbering of this field
			// must match that enum.
			if (fcSingleton<fcDataManager>.Instance._other_data.dicHeroScoreStatValue.TryGetValue((HERO_STAT_TYPE)statinfo.type, out value) == false)
			{
				continue;
			}

			score += value * statinfo.value;
		}

		return score;
    }

	public static Dictionary<HERO_STAT_TYPE, float> GetHeroStateValueWithOutPassive(int herokey, int presetIndex, bool withoutBase = false)
	{
		// Every stat from Attack up to Count (exclusive) gets an entry whenever heroData exists. A
		// missing heroData returns an empty dictionary, so callers indexing by stat type must
		// allow for that case.
		Dictionary<HERO_STAT_TYPE, float> dicStat = new Dictionary<HERO_STAT_TYPE, float>();
		fcDataInfoHero heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(herokey, fcE_DATAINFO_TYPE.Hero);

		if (heroData == null)
		{
			return dicStat;
		}

		int level = 1;
		int grade = 1;
		HeroInfo heroInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(herokey);
		// An unowned hero gets base table stats at grade 1, level 1, or zeroes when withoutBase is
		// set. It returns early, so it receives no equipment, talent, card or jewel bonuses.
		if (heroInfo == null)
		{
			for (HERO_STAT_TYPE type = HERO_STAT_TYPE.Attack; type < HERO_STAT_TYPE.Count; ++type)
			{
				if (withoutBase == true)
				{
					dicStat.Add(type, 0);
				}
				else
				{
					dicStat.Add(type, heroData.GetStatValue(type, grade, level));
				}
			}
			return dicStat;
		}
		else
		{
			if (heroInfo != null)
			{
				level = heroInfo.level;
				grade = heroInfo.grade;
			}

			for (HERO_STAT_TYPE type = HERO_STAT_TYPE.Attack; type < HERO_STAT_TYPE.Count; ++type)
			{
				// withoutBase drops only the stored base value; the bonuses below are still added.
				// Example: stored Attack 100, equipment 20, talent 5 and card bonus 3 give 128,
				// while withoutBase gives 28.
				if (withoutBase == true)
				{
					dicStat.Add(type, 0);
				}
				else if (heroInfo.stat_value.ContainsKey(type))
				{
					dicStat.Add(type, heroInfo.stat_value[type]);
				}
				else
				{
					dicStat.Add(type, 0);
				}

                //장비 + 특성 스탯
                dicStat[type] += GetEquipmentStatALL(type, herokey);
                dicStat[type] += GetPlayerTalentInfoStatALL(presetIndex, type, herokey);
				//카드 스탯
				if (heroInfo.card_cnt > 0)
				{
					if (heroInfo.cardCount_stat_value.ContainsKey(type))
					{
						dicStat[type] += heroInfo.cardCount_stat_value[type];
					}
				}
			}
		}

		//코스튬 보옥 스탯 추가
		List<fcJewelInfo> jewelList = fcSingleton<fcPlayerInfo>.Instance.GetHeroCurrentEquipCostumeJewelList(heroData._key, CostumeType.Count);
		// Only jewels mounted on a costume count, and only the first stat entry of each is used.
		// That entry's type is converted to a hero stat type, and a converted type with no key in
		// dicStat is skipped. This point is reached only for owned heroes.
		for (int i = 0; i < jewelList.Count; ++i)
		{
			fcJewelInfo jewelInfo = jewelList[i];
			if (jewelInfo.p_CurrentCostumeKey == 0)
			{
				continue;
			}

			HERO_STAT_TYPE heroStatType = GetHeroStatTypeByEquipmentStatType((EquipmentStatType)jewelInfo.p_Statinfo[0]._type);

			if (dicStat.ContainsKey(heroStatType) == false)
			{
				continue;
			}

			dicStat[heroStatType] += jewelInfo.p_Statinfo[0]._value;
		}
		return dicStat;
	}

	/// <summary>
	/// The parameter order is presetIndex first, then herokey, which is the reverse of
	/// GetHeroStateValueWithOutPassive.
	/// </summary>
	public static Dictionary<HERO_STAT_TYPE, float> GetHeroStateValue(int presetIndex, int herokey, bool withoutBase = false, bool ignoreAttackSpeedMinCheck = false)
	{
		Dictionary<HERO_STAT_TYPE, float> dicStat = GetHeroStateValueWithOutPassive(herokey, presetIndex, withoutBase);
		fcDataInfoHero heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(herokey, fcE_DATAINFO_TYPE.Hero);

		if (heroData == null)
		{
			return dicStat;
		}

		int level = 1;
		int grade = 1;
		HeroInfo heroInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(herokey);
		// An unowned hero has each entry overwritten with the grade 1, level 1 table value, or
		// zero. These values get no clamp and no passive bonuses.
		if (heroInfo == null)
		{
			for (HERO_STAT_TYPE type = HERO_STAT_TYPE.Attack; type < HERO_STAT_TYPE.Count; ++type)
			{
				float value = withoutBase == true ? 0 : heroData.GetStatValue(type, grade, level);

				if (dicStat.ContainsKey(type))
				{
					dicStat[type] = value;
				}
				else
				{
					dicStat.Add(type, value);
				}
			}

			return dicStat;
		}
		else
		{
			if (heroInfo != null)
			{
				level = heroInfo.level;
				grade = heroInfo.grade;
			}

			// The attack stat that matches the hero's attack type is kept, and the other attack
			// stat is forced to 0 below.
			HERO_STAT_TYPE statType = heroData._attackType == HERO_ATTACK_TYPE.Attack ? HERO_STAT_TYPE.Attack : HERO_STAT_TYPE.MagicAttack;

			for (HERO_STAT_TYPE type = HERO_STAT_TYPE.Attack; type < HERO_STAT_TYPE.Count; ++type)
			{
				if (IsAddStatType(statType, type))
				{
					// The min clamp is skipped only for AttackSpeed when ignoreAttackSpeedMinCheck
					// is set; the max clamp always applies. Example: an AttackSpeed of 0.3 with a
					// minimum of 0.5 becomes 0.5 unless the flag is set.
					if (type != HERO_STAT_TYPE.AttackSpeed || ignoreAttackSpeedMinCheck == false)
					{
						if (fcSingleton<fcDataManager>.Instance._other_data.dicMinStatValue.ContainsKey(type))
						{
							dicStat[type] = Mathf.Max(fcSingleton<fcDataManager>.Instance._other_data.dicMinStatValue[type], dicStat[type]);
						}
					}

					if (fcSingleton<fcDataManager>.Instance._other_data.dicMaxStatValue.ContainsKey(type))
					{
						dicStat[type] = Mathf.Min(fcSingleton<fcDataManager>.Instance._other_data.dicMaxStatValue[type], dicStat[type]);
					}
				}
				else
				{
					dicStat[type] = 0;
				}
			}

			//패시브
			List<fcDataInfoSkill> passiveSkillList = heroData.FindPassiveSkillDataList();
			for (int i = 0; i < passiveSkillList.Count; ++i)
			{
				fcDataInfoSkill passiveSkillData = passiveSkillList[i];
				if (passiveSkillData == null)
				{
					continue;
				}

				HeroSkillInfo heroSkillInfo = null;
				fcSingleton<fcPlayerInfo>.Instance.dicHeroSkillInfo.TryGetValue(passiveSkillData._key, out heroSkillInfo);

				Dictionary<HERO_STAT_TYPE, float> _dicStat = new Dictionary<HERO_STAT_TYPE, float>();

				// Without stored skill info, the passive is computed at skill level 1. Otherwise
				// the stored per-preset values are used, indexed by presetIndex.
				if (heroSkillInfo == null)
				{
					_dicStat = CalcPassiveSkillStat(presetIndex, herokey, passiveSkillData._key, 1);
				}
				else
				{
					_dicStat = heroSkillInfo.stat_value[presetIndex];
				}

				// Only stat types named by the skill's abnormal entries are added. When two
				// entries map to the same type, that type's value is added once per entry.
				for (int j = 0; j < passiveSkillData._list_skill_abnormal.Count; ++j)
				{
					HERO_STAT_TYPE type = GetHeroStatTypeByAbnormalType(passiveSkillData._list_skill_abnormal[j]._abnormal_type);
					if (type == HERO_STAT_TYPE.Count)
					{
						continue;
					}
					if (_dicStat.ContainsKey(type))
					{
						dicStat[type] += _dicStat[type];
					}
				}
			}
		}

		return dicStat;
	}

	/// <summary>
	/// 장착한 장비 스텟 계산
	/// </summary>
	/// <param name="type"></param>
	/// <param name="herokey"></param>
	/// <returns></returns>
	public static float GetEquipmentStatALL(HERO_STAT_TYPE type, int herokey)
	{
		// Every slot from Equipment_Weapon up to Count is checked, and each equipped item's value
		// for the converted stat type is summed. An unowned hero gives 0.
		float value = 0;
		HeroInfo heroInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(herokey);
		if (heroInfo != null)
		{
			for (EQUIPMENT_TYPE equipType = EQUIPMENT_TYPE.Equipment_Weapon; equipType < EQUIPMENT_TYPE.Count; ++equipType)
			{
				EquipmentInfo info = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfoByEquipHero(heroInfo, equipType);
				if (info != null)
				{
					value += info.GetStatValue(GetEquipmentStatTypeByHeroStatType(type));
				}
			}
		}

		return value;
	}

	/// <summary>
	/// 플레이어 특성 스탯 계산
	/// </summary>
	public static float GetPlayerTalentInfoStatALL(int presetIndex, HERO_STAT_TYPE type, int herokey)
	{
		// The result is 0 when the hero data or its class talent group is missing. Otherwise it is
		// the talent value for the preset, the hero class and the converted stat type.
		float value = 0;
		fcDataInfoHero heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(herokey, fcE_DATAINFO_TYPE.Hero);
		if (heroData == null)
		{
			return value;
		}

		fcDataInfoPlayerTalentGroup talentGroupData = fcSingleton<fcDataManager>.Instance.GetPlayerTalentGroupData(heroData._heroClass);
		if (talentGroupData != null)
		{
			value = fcSingleton<fcPlayerInfo>.Instance.playerTalentInfo.GetStatValueByHeroStatType(presetIndex, heroData._heroClass, ConvertHeroStatTypeToTalentStatType(type));
		}

		return value;
	}

	/// <summary>
	/// A score is produced only when both the data row for key and the HeroInfo for hero_no exist.
	/// The stats themselves are looked up by key, while hero_no serves only as the ownership check.
	/// </summary>
	public static float ComputeHeroScore(int presetIndex, int key, ulong hero_no)
	{
		float score = 0f;
		fcDataInfoHero heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(key, fcE_DATAINFO_TYPE.Hero);
		if (heroData == null)
		{
			return score;
		}

		HeroInfo heroInfo = null;
		heroInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(hero_no);

		if (heroInfo == null)
		{
			return score;
		}

		// grade stays at 1, so the grade weight always comes from the grade 1 entry, whatever the
		// hero's actual grade.
		int grade = 1;
		HERO_STAT_TYPE statType = heroData._attackType == HERO_ATTACK_TYPE.Attack ? HERO_STAT_TYPE.Attack : HERO_STAT_TYPE.MagicAttack;
		// GetHeroStateValue already applies the clamps, but it adds passives afterwards. The
		// repeated clamp below therefore also bounds those passive bonuses, with no AttackSpeed
		// exemption.
		Dictionary<HERO_STAT_TYPE, float> dicStat = GetHeroStateValue(presetIndex, key);

		float value = 0f;
		fcSingleton<fcDataManager>.Instance._other_data.dicHeroScoreRarityValue.TryGetValue(heroData._heroRarity, out value);
		score += value;

		value = 0f;
		fcSingleton<fcDataManager>.Instance._other_data.dicHeroScoreGradeValue.TryGetValue((HERO_GRADE_TYPE)grade, out value);
		score += value;

		// The score is rarity weight plus grade weight plus the sum of each weight times its
		// clamped stat, then rounded. Example: a weight of 0.5 on an Attack of 200 adds 100.
		for (HERO_STAT_TYPE type = HERO_STAT_TYPE.Attack; type < HERO_STAT_TYPE.Count; ++type)
		{
			value = 0f;
			if (fcSingleton<fcDataManager>.Instance._other_data.dicHeroScoreStatValue.TryGetValue(type, out value) == false)
			{
				continue;
			}

			if (IsAddStatType(statType, type))
			{
				if (fcSingleton<fcDataManager>.Instance._other_data.dicMinStatValue.ContainsKey(type))
				{
					dicStat[type] = Mathf.Max(fcSingleton<fcDataManager>.Instance._other_data.dicMinStatValue[type], dicStat[type]);
				}

				if (fcSingleton<fcDataManager>.Instance._other_data.dicMaxStatValue.ContainsKey(type))
				{
					dicStat[type] = Mathf.Min(fcSingleton<fcDataManager>.Instance._other_data.dicMaxStatValue[type], dicStat[type]);
				}

				score += value * dicStat[type];
			}
			else
			{
				dicStat[type] = 0;
			}
		}

		score = RoundValue(score);
		return score;
	}

	/// <summary>
	/// The monster version has the same shape as the hero version but uses the monster min/max
	/// tables with the hero score weights. grade only decides which passives are active, and
	/// skill_level selects the level-up row.
	/// </summary>
	public static float ComputeMonsterScore(fcDataInfoMonster monster_data, int grade, int level, int skill_level)
	{
		float score = 0f;
		HERO_ATTACK_TYPE attackType = monster_data._attackType;

		Dictionary<HERO_STAT_TYPE, float> dicStat = new Dictionary<HERO_STAT_TYPE, float>();
		fcDataInfoMonsterStat statGroupData = fcSingleton<fcDataManager>.Instance.GetMonsterStatData(monster_data._statGroupKey);

		for (HERO_STAT_TYPE type = HERO_STAT_TYPE.Attack; type < HERO_STAT_TYPE.Count; ++type)
		{
			dicStat.Add(type, monster_data.GetStatValue(statGroupData, type, level));

			// Monsters are clamped once before passives and once more in the scoring loop. The
			// attack stat that does not match the monster's attack type is zeroed both times.
			if (IsAddStatType(attackType, type))
			{
				if (fcSingleton<fcDataManager>.Instance._other_data.dicMonsterMinStatValue.ContainsKey(type))
				{
					dicStat[type] = Mathf.Max(fcSingleton<fcDataManager>.Instance._other_data.dicMonsterMinStatValue[type], dicStat[type]);
				}

				if (fcSingleton<fcDataManager>.Instance._other_data.dicMonsterMaxStatValue.ContainsKey(type))
				{
					dicStat[type] = Mathf.Min(fcSingleton<fcDataManager>.Instance._other_data.dicMonsterMaxStatValue[type], dicStat[type]);
				}
			}
			else
			{
				dicStat[type] = 0;
			}
		}

		List<fcDataInfoSkill> passiveSkillList = monster_data.FindPassiveSkillDataList();
		for (int i = 0; i < passiveSkillList.Count; ++i)
		{
			fcDataInfoSkill passiveSkillData = passiveSkillList[i];
			if (passiveSkillData == null)
			{
				continue;
			}

			// GetArrayNumSkillKey gives a 0-based index, and adding 1 turns it into the 1-based
			// slot number that IsEnableSkillPerGrade checks.
			if (IsEnableSkillPerGrade((HERO_GRADE_TYPE)grade, monster_data.GetArrayNumSkillKey(passiveSkillData._key) + 1) == false)
			{
				continue;
			}

			for (int j = 0; j < passiveSkillData._list_skill_abnormal.Count; ++j)
			{
				fcDataInfoAbnormal abnormalbuff = passiveSkillData._list_skill_abnormal[j];

				fcDataInfoSkillLevelUp skillLevelData = null;

				List<fcDataInfoSkillLevelUp> skillLevelList = null;

				fcSingleton<fcDataManager>.Instance._skill_levelup_list.TryGetValue(abnormalbuff._skill_levelup_group_key, out skillLevelList);
				if (skillLevelList != null)
				{
					// Find returns null when no row matches skill_level. In that case only the
					// abnormal's own parameters count.
					skillLevelData = skillLevelList.Find(item =>
					{
						return item._skill_level == skill_level;
					});
				}

				HERO_STAT_TYPE type = GetHeroStatTypeByAbnormalType(abnormalbuff._abnormal_type);
				if (type != HERO_STAT_TYPE.Count)
				{
					float statValue = 0f;
					// Example: a base of 1000 with percent 10 plus level percent 5 gives 150, and
					// abs 20 makes 170. The percent base is _hero_stat_param when set; Count means
					// the target stat itself. dicStat changes inside this loop, so later entries
					// read bonuses added by earlier ones.
					float percentValue = abnormalbuff._param_value_percent + (skillLevelData == null ? 0F : skillLevelData._param_value_percent);
					if (percentValue > 0)
					{
						if (abnormalbuff._hero_stat_param != HERO_STAT_TYPE.Count)
						{
							float basestat = dicStat[abnormalbuff._hero_stat_param];
							float addstat = (basestat * percentValue * 0.01f);
							statValue += addstat;
						}
						else
						{
							float basestat = dicStat[type];
							float addstat = (basestat * percentValue * 0.01f);
							statValue += addstat;
						}
					}

					statValue += abnormalbuff._param_value_abs + (skillLevelData == null ? 0F : skillLevelData._param_value_abs);

					// Only a positive total is added, so a net negative bonus leaves the stat
					// unchanged.
					if (statValue > 0)
					{
						if (dicStat.ContainsKey(type))
						{
							dicStat[type] += statValue;
						}
						else
						{
							dicStat.Add(type, statValue);
						}
					}
				}
			}
		}

		float value = 0f;
		for (HERO_STAT_TYPE type = HERO_STAT_TYPE.Attack; type < HERO_STAT_TYPE.Count; ++type)
		{
			value = 0f;
			if (fcSingleton<fcDataManager>.Instance._other_data.dicHeroScoreStatValue.TryGetValue(type, out value) == false)
			{
				continue;
			}

			if (IsAddStatType(attackType, type))
			{
				if (fcSingleton<fcDataManager>.Instance._other_data.dicMonsterMinStatValue.ContainsKey(type))
				{
					dicStat[type] = Mathf.Max(fcSingleton<fcDataManager>.Instance._other_data.dicMonsterMinStatValue[type], dicStat[type]);
				}

				if (fcSingleton<fcDataManager>.Instance._other_data.dicMonsterMaxStatValue.ContainsKey(type))
				{
					dicStat[type] = Mathf.Min(fcSingleton<fcDataManager>.Instance._other_data.dicMonsterMaxStatValue[type], dicStat[type]);
				}

				score += value * dicStat[type];
			}
			else
			{
				dicStat[type] = 0;
			}
		}

		score = RoundValue(score);
		return score;
	}

	/// <summary>
	/// Returns false only for the opposite attack stat: source Attack with target MagicAttack, or
	/// the reverse. Every other pairing, such as Attack with Defense, returns true.
	/// </summary>
	private static bool IsAddStatType(HERO_STAT_TYPE srcType, HERO_STAT_TYPE destType)
	{
		if (srcType == HERO_STAT_TYPE.Attack && destType == HERO_STAT_TYPE.MagicAttack)
		{
			return false;
		}

		if (srcType == HERO_STAT_TYPE.MagicAttack && destType == HERO_STAT_TYPE.Attack)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// The same rule as the overload above, keyed by attack type. Monster scoring uses this form.
	/// </summary>
	private static bool IsAddStatType(HERO_ATTACK_TYPE srcType, HERO_STAT_TYPE destType)
	{
		if (srcType == HERO_ATTACK_TYPE.Attack && destType == HERO_STAT_TYPE.MagicAttack)
		{
			return false;
		}

		if (srcType == HERO_ATTACK_TYPE.MagicAttack && destType == HERO_STAT_TYPE.Attack)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// 코스튬 보옥 sTAT
	/// </summary>
	/// <param name="stat_type"></param>
	/// <param name="heroinfo"></param>
	/// <returns></returns>
	public static float GetHeroAddStatbyCostumeJewel(HERO_STAT_TYPE stat_type, HeroInfo heroinfo, fcDataInfoHero heroData)
	{
		// Sums the first stat value of every costume-mounted jewel whose equipment stat type
		// equals the converted requested type.
		List<fcJewelInfo> jewelList = fcSingleton<fcPlayerInfo>.Instance.GetHeroCurrentEquipCostumeJewelList(heroData._key, CostumeType.Count);
		EquipmentStatType statype = GetEquipmentStatTypeByHeroStatType(stat_type);

		float value = 0.0f;
		foreach (fcJewelInfo j in jewelList)
		{
			if (j.p_CurrentCostumeKey == 0)
				continue;
			EquipmentStatType jstatType = (EquipmentStatType)j.p_Statinfo[0]._type;
			if (jstatType == statype)
			{
				// A jewel whose stat type is EquipmentStatType.Attack counts only when the
				// requested stat is the hero's own attack stat. That means Attack for Attack-type
				// heroes and MagicAttack for MagicAttack-type heroes.
				if (statype == EquipmentStatType.Attack)
				{
					if (heroData._attackType == HERO_ATTACK_TYPE.Attack && stat_type == HERO_STAT_TYPE.Attack)
					{
						value += j.p_Statinfo[0]._value;
					}
					else if (heroData._attackType == HERO_ATTACK_TYPE.MagicAttack && stat_type == HERO_STAT_TYPE.MagicAttack)
					{
						value += j.p_Statinfo[0]._value;
					}
				}
				else
				{
					value += j.p_Statinfo[0]._value;
				}
			}
		}

		return value;
	}

	/// <summary>
	/// 영웅 강화개수 스탯 증가 추가
	/// </summary>
	/// <param name="stat_type"></param>
	/// <param name="heroData"></param>
	/// <param name="heroGrade"></param>
	/// <param name="count"></param>
	/// <returns></returns>
	public static float GetHeroAddStatbyCardNumMulti(HERO_STAT_TYPE stat_type, fcDataInfoHero heroData, int heroGrade, int count)
	{
		// A hero at max grade gets 0, as does a hero missing the upgrade row or the stat row for
		// its grade or the grade above.
		if (heroGrade >= fcSingleton<fcDataManager>.Instance._other_data._heroMaxGrade)
		{
			return 0;
		}

		fcDataInfoHeroUpgrade heroUpgradeData = fcSingleton<fcDataManager>.Instance.GetHeroUpgradeData(heroData._heroRarity, (HERO_GRADE_TYPE)heroGrade);
		if (heroUpgradeData == null)
		{
			return 0;
		}

		fcDataInfoStat statData = fcSingleton<fcDataManager>.Instance.GetStatData(heroData._statGroupKey, heroGrade);
		fcDataInfoStat nextstatData = fcSingleton<fcDataManager>.Instance.GetStatData(heroData._statGroupKey, heroGrade + 1);

		if (statData == null || nextstatData == null)
		{
			return 0;
		}

		float heroStat = 0;
		float nextHeroStat = 0;
		// Only the five stats below are handled. Any other stat, or an attack stat that does not
		// match the hero, leaves heroStat at 0 and returns 0.
		switch (stat_type)
		{
			case HERO_STAT_TYPE.Attack:
				if (heroData._attackType == HERO_ATTACK_TYPE.Attack)
				{
					heroStat = statData._baseAttack;
					nextHeroStat = nextstatData._baseAttack;
				}
				break;
			case HERO_STAT_TYPE.MagicAttack:
				if (heroData._attackType == HERO_ATTACK_TYPE.MagicAttack)
				{
					heroStat = statData._baseMagicAttack;
					nextHeroStat = nextstatData._baseMagicAttack;
				}
				break;
			case HERO_STAT_TYPE.Defense:
				heroStat = statData._baseDefense;
				nextHeroStat = nextstatData._baseDefense;
				break;
			case HERO_STAT_TYPE.ResMagic:
				heroStat = statData._baseResMagic;
				nextHeroStat = nextstatData._baseResMagic;
				break;
			case HERO_STAT_TYPE.MaxHp:
				heroStat = statData._baseHp;
				nextHeroStat = nextstatData._baseHp;
				break;
		}
		if (heroStat > 0)
		{
			// The bonus is (next − current) × rate × min(count / heroCardNum, 1). Example: Defense
			// rising from 100 to 140, a rate of 0.5 and 3 of 6 cards gives 40 × 0.5 × 0.5 = 10.
			float rateValue = Mathf.Clamp((float)count / (float)heroUpgradeData._heroCardNum, 0, 1);
			return (nextHeroStat - heroStat) * fcSingleton<fcDataManager>.Instance._other_data._heroCardNumAddStatMultiRate * rateValue;
		}

		return 0;
	}

	// passive skill 계산
	private static Dictionary<HERO_STAT_TYPE, float> _CalcPassiveSkillStat(int presetIndex, HeroInfo hero_Info, int skill_key, int skillLevel)
	{
		// Returns an empty dictionary when the hero, its data or the passive skill is missing, or
		// when the skill is not active.
		Dictionary<HERO_STAT_TYPE, float> dicPassiveSkillStat = new Dictionary<HERO_STAT_TYPE, float>();
		if (hero_Info != null && hero_Info != null)
		{
			fcDataInfoHero heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(hero_Info.hero_key, fcE_DATAINFO_TYPE.Hero);
			if (heroData != null)
			{
				fcDataInfoSkill skillData = heroData.GetpassiveSkill(skill_key);
				if (skillData != null)
				{
					bool isCreate = true;
					int jewelLevel = GetJewelSkillValue(hero_Info.hero_key, heroData.GetArrayNumSkillKey(skillData._key), CostumeType.Count);

					// A special skill is active only when its jewel level is above 0. Any other
					// skill is gated by the hero's grade and its 1-based slot number.
					if (skillData.IsSpecialSkill())
					{
						isCreate = jewelLevel > 0;
					}
					else
					{
						isCreate = IsEnableSkillPerGrade((HERO_GRADE_TYPE)hero_Info.grade, heroData.GetArrayNumSkillKey(skillData._key) + 1);
					}
					if (isCreate)
					{
						// Percentages use the no-passive stats, and this dictionary is never
						// modified, so passives do not compound with each other here. Monster
						// scoring differs on this point.
						Dictionary<HERO_STAT_TYPE, float> dicStat = fcUIUtil.GetHeroStateValueWithOutPassive(hero_Info.hero_key, presetIndex);

						// Example: a skill level of 3 plus a jewel level of 2 selects the level-up
						// row for level 5.
						skillLevel += jewelLevel;	// 보옥 스킬의 추가 레벨을 합친다.
						for (int i = 0; i < skillData._list_skill_abnormal.Count; ++i)
						{
							fcDataInfoAbnormal abnormalbuff = skillData._list_skill_abnormal[i];

							fcDataInfoSkillLevelUp skillLevelData = null;
							List<fcDataInfoSkillLevelUp> skillLevelList = null;

							fcSingleton<fcDataManager>.Instance._skill_levelup_list.TryGetValue(abnormalbuff._skill_levelup_group_key, out skillLevelList);
							if (skillLevelList != null)
							{
								skillLevelData = skillLevelList.Find(item =>
								{
									return item._skill_level == skillLevel;
								});
							}

							HERO_STAT_TYPE type = GetHeroStatTypeByAbnormalType(abnormalbuff._abnormal_type);
							if (type != HERO_STAT_TYPE.Count)
							{
								float stat = 0f;

								float percentValue = abnormalbuff._param_value_percent + (skillLevelData == null ? 0F : skillLevelData._param_value_percent);
								if (percentValue > 0)
								{
									if (abnormalbuff._hero_stat_param != HERO_STAT_TYPE.Count)
									{
										float basestat = dicStat[abnormalbuff._hero_stat_param];
										float addstat = (basestat * percentValue * 0.01f);
										stat += addstat;
									}
									else
									{
										float basestat = dicStat[type];
										float addstat = (basestat * percentValue * 0.01f);
										stat += addstat;
									}
								}

								stat += abnormalbuff._param_value_abs + (skillLevelData == null ? 0F : skillLevelData._param_value_abs);

								// As in monster scoring, only a positive total per entry is
								// recorded. Entries mapping to the same type are summed.
								if (stat > 0)
								{
									if (dicPassiveSkillStat.ContainsKey(type) == true)
									{
										dicPassiveSkillStat[type] += stat;
									}
									else
									{
										dicPassiveSkillStat.Add(type, stat);
									}
								}
							}
						}
					}
				}
			}
		}

		return dicPassiveSkillStat;
	}

	/// <summary>
	/// Resolves the hero by key. An unowned hero gives null HeroInfo and therefore an empty result.
	/// </summary>
	public static Dictionary<HERO_STAT_TYPE, float> CalcPassiveSkillStat(int presetIndex, int hero_key, int skill_key, int skillLevel)
	{
		return _CalcPassiveSkillStat(presetIndex, fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(hero_key), skill_key, skillLevel);
	}

	/// <summary>
	/// Resolves the hero by its hero_no instead of its key; the computation is otherwise identical.
	/// </summary>
	public static Dictionary<HERO_STAT_TYPE, float> CalcPassiveSkillStat(int presetIndex, ulong hero_no, int skill_key, int skillLevel)
	{
		return _CalcPassiveSkillStat(presetIndex, fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(hero_no), skill_key, skillLevel);
	}

	/// <summary>
	/// These builders are static, so every caller shares one instance per field. Each use must
	/// clear the builder first and finish before another use begins.
	/// </summary>
	private static StringBuilder _sb_colorText = new StringBuilder();
	private static StringBuilder _sbCalcValueText = new StringBuilder();
	private static StringBuilder _sbStatvaluetext = new StringBuilder();
	private static StringBuilder _sbConvertNumberAscii = new StringBuilder();

	/// <summary>
	/// Owns two lists of reward places, _Nomal and _Special. Subclasses implement
	/// CollectRewardPlaceInfo and IsEnableRewardData to fill and judge them.
	/// </summary>
	public abstract class RewardPlaceInfoBase
	{
		protected List<fcUI_RewardPlaceInfo> _lstRewardPlaceInfo_Nomal = new List<fcUI_RewardPlaceInfo>();
		protected List<fcUI_RewardPlaceInfo> _lstRewardPlaceInfo_Special = new List<fcUI_RewardPlaceInfo>();


		/// <summary>
		/// Returns the stored list itself, so changes made by a caller alter the base object's
		/// contents.
		/// </summary>
		public List<fcUI_RewardPlaceInfo> p_LstRewardPlaceInfo_Nomal
		{
			get
			{
				return _lstRewardPlaceInfo_Nomal;
			}
		}
		public List<fcUI_RewardPlaceInfo> p_LstRewardPlaceInfo_Special
		{
			get
			{
				return _lstRewardPlaceInfo_Special;
			}
		}

		/// <summary>
		/// Subclasses decide per reward row whether it is accepted.
		/// </summary>
		protected abstract bool IsEnableRewardData(fcDataInfoReward rewardData);
		public abstract void CollectRewardPlaceInfo();
	}
}

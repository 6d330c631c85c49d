/*
 * Gathers static UI helpers that keep no state of their own. They read enum attributes for UI
 * types, attach particle effects and sorting canvases to UI objects, and translate between the
 * reward, present, reward-list and stat enumerations. They also test whether granting a present
 * would push a player total past a cap, and fetch sprites and localized names. Shared data comes
 * only through singletons: fcPlayerInfo for what the player owns, fcDataManager for static tables,
 * fcGameText for localized text and fcUIManager for message boxes. Methods are independent except
 * where one calls another, as the equipment error message builds its text key from
 * ConvertStringEquipmentType and the region goal point caps itself with GetRegionRewardMaxCount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using fcUI_Define;
using DG.Tweening;


public static partial class fcUIUtil
{
    /// <summary> 해당 UI타입의 슬라이드 패널 만드는 법 </summary>
    public static fcE_UI_Type GetUIAttrSlideType(fcE_UI_Type e)
    {
        // When the enum member carries no attribute the caller gets None rather than an exception,
        // so None also covers "no slide panel configured".
        var attr = _GetUITypeAttribute(e);
        if( attr == null )
            return fcE_UI_Type.None;
        return attr.p_slide_panel_type;
    }

    /// <summary> 해당 UI타입의 팝업 알림패널 만듬 </summary>
    public static fcE_UI_Popup_Type GetUIAttrPopupType(fcE_UI_Type e)
    {
        // Same pattern as the slide lookup: a missing attribute yields fcE_UI_Popup_Type.None.
        var attr = _GetUITypeAttribute(e);
        if( attr == null )
            return fcE_UI_Popup_Type.None;
        return attr.p_popup_type;
    }

    /// <summary> ScrollRect Item 같은 Ui 에서 사용 가능한 이펙트입니다 </summary>
    public static fcEffectObject CreateScrollItemUIEffect(fcE_EFFECT_TYPE type, GameObject attachParent)
    {
        // The effect type is cast to an index into the manager's effect list, so that list must be
        // ordered to match the enum; the file name found there is handed to the string overload.
        var data = fcEffectManager.Instance.p_lstEffectListInfos[(int)type];
        return CreateScrollItemUIEffect(data._fileName, attachParent);
    }
    public static fcEffectObject CreateScrollItemUIEffect(string effectname, GameObject attachParent)
    {
        // An empty name means no effect is configured, and null is returned before the manager is
        // asked to create anything; callers must handle null from here and from a failed creation
        // below.
        if( effectname == string.Empty )
            return null;

        var effectObj = fcEffectManager.Instance.CreateUIEffect(effectname, attachParent.gameObject);
        if( effectObj == null )
            return null;

        // The effect is centred on its parent, switched to UI particle rendering, and moved with
        // all its children onto the UI layer, so a scroll item's effect is drawn with the rest of
        // the UI rather than on whatever layer the prefab carried.
        effectObj.transform.localPosition = Vector3.zero;
        effectObj.SetUIParticleSystem();
        fcUIUtil.SetLayerRecursively(effectObj.gameObject, fcLayer.p_ui);

        return effectObj;
    }

    /// <summary>
    /// Adds the Canvas at once but sets its sorting through a coroutine, so on the frame it is
    /// returned the canvas does not yet have overrideSorting or the requested order. The coroutine
    /// runs on the global object because a static class has no MonoBehaviour to call StartCoroutine
    /// on.
    /// </summary>
    public static Canvas AddCanvasWithOrder(GameObject attachObject, int sortOrder)
    {
        var canvas = attachObject.AddComponent<Canvas>();
        fcGlobalObject.p_GlobalObject.StartCoroutine(_AddCanvas(canvas, sortOrder));
        return canvas;
    }
    static IEnumerator _AddCanvas(Canvas canvas, int sortOrder)
    {    
        // Waits one frame before applying the sort settings; if the canvas was destroyed in that
        // frame, Unity's null comparison for destroyed objects makes the check below end the
        // coroutine without touching it.
        yield return null;

        if( canvas == null )
            yield break;

        canvas.overrideSorting = true;
        canvas.sortingOrder = sortOrder;
    }


    /// <summary>
    /// Only weapon, armor and the first accessory slot have names; any other slot returns an empty
    /// string, which callers splice into text keys as is.
    /// </summary>
    static public string ConvertStringEquipmentType(EQUIPMENT_TYPE type)
    {
        switch(type)
        {
        case EQUIPMENT_TYPE.Equipment_Weapon:
            return "Weapon";
        case EQUIPMENT_TYPE.Equipment_Armor:
            return "Armor";
        case EQUIPMENT_TYPE.Equipment_Accessory1:
            return "Accessory";
        }

        return string.Empty;
    }


    /// <summary>
    /// All six jewel reward types collapse into one Jewel category, and any type not listed, such
    /// as Hero_Key or Honor, falls through to Count, which callers can treat as "no category".
    /// </summary>
    static public fcUI_Define.UI_RewardListPopup.RewardType ConvertRewardTypeToRewardListType(fcE_REWARD_TYPE type)
    {
        switch(type)
        {
        case fcE_REWARD_TYPE.Gold:
            return fcUI_Define.UI_RewardListPopup.RewardType.Gold;

        case fcE_REWARD_TYPE.Carat:
            return fcUI_Define.UI_RewardListPopup.RewardType.Carat;

        case fcE_REWARD_TYPE.Mileage:
            return fcUI_Define.UI_RewardListPopup.RewardType.Mileage;

        case fcE_REWARD_TYPE.Item_Key:
            return fcUI_Define.UI_RewardListPopup.RewardType.Item;

        case fcE_REWARD_TYPE.Equipment_Key:
            return fcUI_Define.UI_RewardListPopup.RewardType.Equipment;

        case fcE_REWARD_TYPE.Player_Point:
            return fcUI_Define.UI_RewardListPopup.RewardType.TalentPoint;

        case fcE_REWARD_TYPE.Costume_Key:
            return fcUI_Define.UI_RewardListPopup.RewardType.Costume;

        case fcE_REWARD_TYPE.Stamina_Normal:
            return fcUI_Define.UI_RewardListPopup.RewardType.NormalStamina;

        case fcE_REWARD_TYPE.Stamina_Arena:
            return fcUI_Define.UI_RewardListPopup.RewardType.ArenaStamina;

        case fcE_REWARD_TYPE.Stamina_Outpost:
            return fcUI_Define.UI_RewardListPopup.RewardType.OutpostStamina;

        case fcE_REWARD_TYPE.Stamina_Adventure:
            return fcUI_Define.UI_RewardListPopup.RewardType.AdventureStamina;

        case fcE_REWARD_TYPE.Stamina_NotoriousBoss:
            return fcUI_Define.UI_RewardListPopup.RewardType.GuildBossStamina;

        case fcE_REWARD_TYPE.Stamina_WorldBoss:
            return fcUI_Define.UI_RewardListPopup.RewardType.WorldBossStamina;

        case fcE_REWARD_TYPE.PlayerBuff:
            return fcUI_Define.UI_RewardListPopup.RewardType.PlayerBuff;

        case fcE_REWARD_TYPE.Guild_Point:
            return fcUI_Define.UI_RewardListPopup.RewardType.GuildPoint;

        case fcE_REWARD_TYPE.Jewel_Key:
        case fcE_REWARD_TYPE.Jewel_All:
        case fcE_REWARD_TYPE.Jewel_Emerald_All:
        case fcE_REWARD_TYPE.Jewel_Topaz_All:
        case fcE_REWARD_TYPE.Jewel_Ruby_All:
        case fcE_REWARD_TYPE.Jewel_Sapphire_All:
            return fcUI_Define.UI_RewardListPopup.RewardType.Jewel;
        }

        return fcUI_Define.UI_RewardListPopup.RewardType.Count;
    }

    /// <summary>
    /// Not a full inverse of the mapping above: Jewel always comes back as Jewel_Key whatever jewel
    /// type went in, and Hero maps to Hero_Key here although the forward mapping has no Hero_Key
    /// case. Unlisted categories return NoGain.
    /// </summary>
    static public fcE_REWARD_TYPE ConvertRewardListTypeToRewardType(fcUI_Define.UI_RewardListPopup.RewardType type)
    {
        switch(type)
        {
        case fcUI_Define.UI_RewardListPopup.RewardType.Gold:
            return fcE_REWARD_TYPE.Gold;

        case fcUI_Define.UI_RewardListPopup.RewardType.Carat:
            return fcE_REWARD_TYPE.Carat;

        case fcUI_Define.UI_RewardListPopup.RewardType.Mileage:
            return fcE_REWARD_TYPE.Mileage;

        case fcUI_Define.UI_RewardListPopup.RewardType.Item:
            return fcE_REWARD_TYPE.Item_Key;

        case fcUI_Define.UI_RewardListPopup.RewardType.Hero:
            return fcE_REWARD_TYPE.Hero_Key;

        case fcUI_Define.UI_RewardListPopup.RewardType.Equipment:
            return fcE_REWARD_TYPE.Equipment_Key;

        case fcUI_Define.UI_RewardListPopup.RewardType.TalentPoint:
            return fcE_REWARD_TYPE.Player_Point;

        case fcUI_Define.UI_RewardListPopup.RewardType.Costume:
            return fcE_REWARD_TYPE.Costume_Key;

        case fcUI_Define.UI_RewardListPopup.RewardType.NormalStamina:
            return fcE_REWARD_TYPE.Stamina_Normal;

        case fcUI_Define.UI_RewardListPopup.RewardType.ArenaStamina:
            return fcE_REWARD_TYPE.Stamina_Arena;

        case fcUI_Define.UI_RewardListPopup.RewardType.OutpostStamina:
            return fcE_REWARD_TYPE.Stamina_Outpost;

        case fcUI_Define.UI_RewardListPopup.RewardType.AdventureStamina:
            return fcE_REWARD_TYPE.Stamina_Adventure;

        case fcUI_Define.UI_RewardListPopup.RewardType.WorldBossStamina:
            return fcE_REWARD_TYPE.Stamina_WorldBoss;
        
        case fcUI_Define.UI_RewardListPopup.RewardType.PlayerBuff:
            return fcE_REWARD_TYPE.PlayerBuff;

        case fcUI_Define.UI_RewardListPopup.RewardType.GuildBossStamina:
            return fcE_REWARD_TYPE.Stamina_NotoriousBoss;

        case fcUI_Define.UI_RewardListPopup.RewardType.GuildPoint:
            return fcE_REWARD_TYPE.Guild_Point;

        case fcUI_Define.UI_RewardListPopup.RewardType.Jewel:
            return fcE_REWARD_TYPE.Jewel_Key;
        }
        
        return fcE_REWARD_TYPE.NoGain;
    }

    /// <summary>
    /// Present types map one to one onto reward types of the same name, with Jewel_key becoming
    /// Jewel_Key; anything outside the listed cases returns NoGain.
    /// </summary>
    static public fcE_REWARD_TYPE ConvertPresentTypeToRewardType(PRESENT_TYPE type)
    {
        switch (type)
        {
        case PRESENT_TYPE.Gold:
            return fcE_REWARD_TYPE.Gold;

        case PRESENT_TYPE.Carat:
            return fcE_REWARD_TYPE.Carat;

        case PRESENT_TYPE.Mileage:
            return fcE_REWARD_TYPE.Mileage;

        case PRESENT_TYPE.Honor:
            return fcE_REWARD_TYPE.Honor;

        case PRESENT_TYPE.Item_Key:
            return fcE_REWARD_TYPE.Item_Key;

        case PRESENT_TYPE.Hero_Region:
            return fcE_REWARD_TYPE.Hero_Region;

        case PRESENT_TYPE.Hero_Key:
            return fcE_REWARD_TYPE.Hero_Key;

        case PRESENT_TYPE.Hero_All:
            return fcE_REWARD_TYPE.Hero_All;

        case PRESENT_TYPE.Equipment_Key:
            return fcE_REWARD_TYPE.Equipment_Key;

        case PRESENT_TYPE.Equipment_All:
            return fcE_REWARD_TYPE.Equipment_All;

        case PRESENT_TYPE.Equipment_Weapon_All:
            return fcE_REWARD_TYPE.Equipment_Weapon_All;

        case PRESENT_TYPE.Equipment_Armor_All:
            return fcE_REWARD_TYPE.Equipment_Armor_All;

        case PRESENT_TYPE.Equipment_Accessory1_All:
            return fcE_REWARD_TYPE.Equipment_Accessory1_All;

        case PRESENT_TYPE.Equipment_Accessory2_All:
            return fcE_REWARD_TYPE.Equipment_Accessory2_All;

        case PRESENT_TYPE.Player_Point:
            return fcE_REWARD_TYPE.Player_Point;

        case PRESENT_TYPE.Costume_Key:
            return fcE_REWARD_TYPE.Costume_Key;

        case PRESENT_TYPE.Stamina_Arena:
            return fcE_REWARD_TYPE.Stamina_Arena;

        case PRESENT_TYPE.Stamina_Outpost:
            return fcE_REWARD_TYPE.Stamina_Outpost;

        case PRESENT_TYPE.Stamina_Adventure:
            return fcE_REWARD_TYPE.Stamina_Adventure;

        case PRESENT_TYPE.Stamina_Normal:
            return fcE_REWARD_TYPE.Stamina_Normal;

        case PRESENT_TYPE.Stamina_NotoriousBoss:
            return fcE_REWARD_TYPE.Stamina_NotoriousBoss;

        case PRESENT_TYPE.Stamina_WorldBoss:
            return fcE_REWARD_TYPE.Stamina_WorldBoss;
        
        case PRESENT_TYPE.PlayerBuff:
            return fcE_REWARD_TYPE.PlayerBuff;
        
        case PRESENT_TYPE.Guild_Point:
            return fcE_REWARD_TYPE.Guild_Point;
        
        case PRESENT_TYPE.Jewel_key:
            return fcE_REWARD_TYPE.Jewel_Key;

        case PRESENT_TYPE.Jewel_All:
            return fcE_REWARD_TYPE.Jewel_All;

        case PRESENT_TYPE.Jewel_Emerald_All:
            return fcE_REWARD_TYPE.Jewel_Emerald_All;

        case PRESENT_TYPE.Jewel_Topaz_All:
            return fcE_REWARD_TYPE.Jewel_Topaz_All;

        case PRESENT_TYPE.Jewel_Ruby_All:
            return fcE_REWARD_TYPE.Jewel_Ruby_All;

        case PRESENT_TYPE.Jewel_Sapphire_All:
            return fcE_REWARD_TYPE.Jewel_Sapphire_All;


        
        }

        return fcE_REWARD_TYPE.NoGain;
    }

    /// <summary>
    /// The slot name is spliced into the key, so a Weapon slot looks up UI_EquipmentSlotTypeWeapon;
    /// the failure text and that slot name are shown on two lines in an OK box, with openSound
    /// passed through to the message box.
    /// </summary>
    static public void ShowLimitEquipmentErrMassege(EQUIPMENT_TYPE type, string openSound = "")
    {
        var slotTypeString = ConvertStringEquipmentType(type);
        var Text1 = fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_EquipmentSlotType{0}", slotTypeString), true);

        fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_EquipmentSlot_UnequipFail_NotEmptySlot", true) + "\n" + Text1, fcE_MESSAGEBOX_TYPE.OK, null, 0f, openSound);
    }
    
    /// <summary>
    /// Each costume part is hidden by one bit of CheckViewCostume: 16 for weapon, 8 for body and
    /// hip, 1 for head, 2 for face and glasses, 4 for the back piece. A set bit returns false; a
    /// value of 9 (8 + 1) hides body and head but still shows the weapon. Parts not listed are
    /// always shown.
    /// </summary>
    static public bool CanShowCostume(byte CheckViewCostume, CostumeType type)
    {
        switch(type)
        {
        case CostumeType.Weapon:
            return !((CheckViewCostume & 16) > 0);
        
        case CostumeType.Hip:
        case CostumeType.Body:
            return !((CheckViewCostume & 8) > 0);

        case CostumeType.Head:
            return !((CheckViewCostume & 1) > 0);

        case CostumeType.Glasses:
        case CostumeType.Face:
            return !((CheckViewCostume & 2) > 0);

        case CostumeType.BackSpine:
            return !((CheckViewCostume & 4) > 0);
        }
        return true;
    }

    static public bool IsHeroUpgrade(out fcDataInfoHeroUpgrade upgradeData, HeroInfo hero_info
                                        , int joker_card_count
                                        , bool is_show_message
                                        , bool is_check_gold = true)
    {
        // Cleared first so every early return before the upgrade row is found leaves the out value
        // null; once found it stays set even when the card or gold check fails, so callers can
        // still read the requirement.
        upgradeData = null;

        // Checks run in a fixed order: max grade, hero table row, upgrade row for the hero's
        // rarity and current grade, card count, then gold; the first failure returns false.
        if (hero_info.grade >= fcDataManager.Instance._other_data._heroMaxGrade)
            return false;

        var hero_data = fcDataManager.Instance.GetDataInfo<fcDataInfoHero>(hero_info.hero_key, fcE_DATAINFO_TYPE.Hero);
        if (hero_data == null)
            return false;

        upgradeData = fcDataManager.Instance.GetHeroUpgradeData(hero_data._heroRarity, (HERO_GRADE_TYPE)hero_info.grade);
        if (upgradeData == null)
            return false;

        
        // 카드 수량 체크
        if (hero_info.card_cnt + joker_card_count < upgradeData._heroCardNum)
        {
            // Reached when owned cards plus jokers fall short: 3 owned and 2 jokers against 10
            // required gives 5 and fails. The message is shown only when the caller asked for it.
            if (is_show_message)
            {
                // The required count is wrapped in a rich-text color tag using the hero's rarity
                // color, falling back to white when the rarity render data is missing.
                UnityEngine.Color rarityColor = hero_data._heroRarityRender != null ? hero_data._heroRarityRender.rarityColor : Color.white;
                string nameHex = "<color={rarity}>";

                nameHex = nameHex.Replace("{rarity}", ConvertColorString(rarityColor));

                // SetText, Replace and the read of p_temp_text all work on the same static text in
                // fcGameText, so these calls must stay in this order.
                fcGameText.SetText("UI_HeroUpgrade_ErrorMessage_NotEnoughCard");
                fcGameText.Replace("{Count}", nameHex + upgradeData._heroCardNum.ToString() + "</color>");

                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcGameText.p_temp_text, fcE_MESSAGEBOX_TYPE.OK, null, 0f);
            }
            
            return false;
        }

        // 골드 체크
        if (is_check_gold
            && !fcPaymentConfirm.CheckGold(upgradeData._costGold, is_show_message))
        {
            // Gold is checked only when is_check_gold is true, and CheckGold is given
            // is_show_message as well.
            return false;
        }

        return true;
    }

    public static void UISpriteAsyncSet(string iconName, Image ImgComponent, fcE_Preload_Type preloadType = fcE_Preload_Type.None, System.Action afterAction = null)
    {
        // An empty icon name or a missing Image leaves everything untouched, and afterAction is
        // not run.
        if( iconName == string.Empty)
            return;
        
        if (ImgComponent == null )
            return;
        
        // 프리로드가 되어있지 않다면 비동기 로드를 한다.
        if (fcResourceManager.IsPreload(iconName + ".psd") == false)
        {
            // 로딩중에는 Hide
            ImgComponent.gameObject.SetActive(false); //  오브젝트 전체를 끄는 이유는 페이드 인을 체크하기 위한 컴포넌트를 켜주기 위해서
            // The preload check and the async request both use iconName plus a ".psd" suffix,
            // while the preloaded branch below loads by the bare name, so callers pass the name
            // without the suffix.
            fcResourceManager.AddAsyncLoadData(preloadType, iconName + ".psd", typeof(Sprite), 
                (string name, UnityEngine.Object obj, object param) =>
                {
                    // The callback can arrive after the Image was destroyed; Unity's null
                    // comparison then skips all work, and the object is not reactivated.
                    if( ImgComponent == null )
                        return;
                    
                    // overrideSprite is set rather than sprite, so the Image's assigned sprite
                    // stays underneath; if the loaded object is not a Sprite, the as cast assigns
                    // null.
                    ImgComponent.overrideSprite = obj as Sprite;

                    // afterAction runs before the object is turned back on, so it sees the Image
                    // still inactive.
                    if (afterAction != null)
                        afterAction();

                    //  오브젝트 전체를 켜준다
                    ImgComponent.gameObject.SetActive(true);

                    // The fade-in component is added only when absent, so repeated loads on one
                    // object reuse the existing one.
                    fcUI_CanvasGroup_AlphaOnce fadeInCP = ImgComponent.gameObject.GetComponent<fcUI_CanvasGroup_AlphaOnce>();
                    // 아이콘이 로딩되고 사용할때 이펙트를 보여주기 위해서 AlphaOnce를 컴포넌트에 추가한다
                    if (fadeInCP == null)
                        fadeInCP = ImgComponent.gameObject.AddComponent<fcUI_CanvasGroup_AlphaOnce>();
                }, 
                null, true);
        }
        else
        {
            // Preloaded icons are set synchronously and the active state is not changed, so no
            // fade-in component is added on this path.
            ImgComponent.overrideSprite = fcResourceManager.Load<Sprite>(iconName);

            if (afterAction != null)
                afterAction();
        }
    }

    /// <summary>
    /// Returns true when the present can be granted without passing a cap: the current total plus
    /// amount must be no greater than the limit. Types without a case, and keyed types whose table
    /// row is missing, return true.
    /// </summary>
    static public bool CheckPresentAmount(PRESENT_TYPE type, int key, int amount)
    {
        switch (type)
        {
            case PRESENT_TYPE.Gold:
            {
                const long Limit = 2000000000;
                // With 1,999,999,000 gold, an amount of 1,000 reaches exactly 2,000,000,000 and
                // passes, while 1,001 fails. Carat, mileage and the stamina cases compare against
                // the same limit.
                return Limit >= fcSingleton<fcPlayerInfo>.Instance.CurrentGold + amount;
            }
                
            case PRESENT_TYPE.Carat:
            {
                const long Limit = 2000000000;
                return Limit >= fcSingleton<fcPlayerInfo>.Instance.CurrentCarat + amount;
            }
                
            case PRESENT_TYPE.Honor:
            {
                // Honor uses the much smaller cap of 30000, so 29,990 honor plus 20 fails.
                const int Limit = 30000;
                return Limit >= fcSingleton<fcPlayerInfo>.Instance.CurrentHonor + amount;
            }
                
            case PRESENT_TYPE.Mileage:
            {
                const long Limit = 2000000000;
                return Limit >= fcSingleton<fcPlayerInfo>.Instance.CurrentMileage + amount;
            }
                
            case PRESENT_TYPE.Stamina_Arena:
            {
                const long Limit = 2000000000;
                return Limit >= fcSingleton<fcPlayerInfo>.Instance.ArenaStamina + amount;
            }
                
            case PRESENT_TYPE.Stamina_Outpost:
            {
                const long Limit = 2000000000;
                return Limit >= fcSingleton<fcPlayerInfo>.Instance.OutpostStamina + amount;
            }
                
            // Adventure and normal stamina presents are both measured against CurrentStamina.
            case PRESENT_TYPE.Stamina_Adventure:
            case PRESENT_TYPE.Stamina_Normal:
            {
                const long Limit = 2000000000;
                return Limit >= fcSingleton<fcPlayerInfo>.Instance.CurrentStamina + amount;
            }
                
            case PRESENT_TYPE.Stamina_NotoriousBoss:
            {
                const int Limit = 2000000000;
                return Limit >= fcSingleton<fcPlayerInfo>.Instance.NotoriousStamina + amount;
            }
                
            case PRESENT_TYPE.Item_Key:
                // Item presents are checked only when the item key exists in the table; an item
                // the player does not own counts as 0.
                var itemD = fcDataManager.Instance.GetDataInfo<fcDataInfoItem>(key, fcE_DATAINFO_TYPE.Item);
                if (itemD != null)
                {
                    const long Limit = 2000000000;
                    var itemInfo = fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey(key);
                    return Limit >= (itemInfo == null ? 0 : itemInfo._value) + amount;
                }

                break;
                
            case PRESENT_TYPE.Hero_Key:
                // Hero presents cap the hero's card count at 30000; an unowned hero starts from 0
                // cards.
                var heroD = fcDataManager.Instance.GetDataInfo<fcDataInfoHero>(key, fcE_DATAINFO_TYPE.Hero);
                if (heroD != null)
                {
                    const int Limit = 30000;
                    var heroInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(key);
                    return Limit >= (heroInfo == null ? 0 : heroInfo.card_cnt) + amount;        
                }
                
                break;
                
            case PRESENT_TYPE.Equipment_Key:
                // Equipment is counted per equipment type, not per key: every owned piece with
                // hero_no 0 and the same type as the new piece counts, and that count plus amount
                // may not pass 50, so 48 such weapons plus 3 more gives 51 and fails. Owned pieces
                // whose key has no table row are skipped.
                var equipD = fcDataManager.Instance.GetDataInfo<fcDataInfoEquipment>(key, fcE_DATAINFO_TYPE.Equipment);
                if (equipD != null)
                {
                    var count = 0;
                    
                    foreach (var item in fcSingleton<fcPlayerInfo>.Instance.dicEquipmentList.Values)
                    {
                        var itemData = fcDataManager.Instance.GetDataInfo<fcDataInfoEquipment>(item.key, fcE_DATAINFO_TYPE.Equipment);
                        if (itemData == null)
                            continue;
                        
                        if (item.hero_no == 0 && equipD._equipmentType == itemData._equipmentType)
                        {
                            count++;
                        }   
                    }
                    
                    return 50 >= count + amount;
                }
                break;
        }

        return true;
    }

    static public ItemInfo CanBuyFreeByTicketItem(fcDataInfoShopBase data)
    {
        // Returns the player's item record for the shop entry's ticket item key, whatever that
        // lookup yields; no count is checked here.
        return fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey(data._ticketItemKey);
    }
    
    /// <summary>
    /// Hip shares the body icon and face shares the glasses icon; other types, including Count,
    /// return null without touching the resource manager.
    /// </summary>
    static public Sprite GetCostumeTypeIconSprite(CostumeType type)
    {
        string iconName = string.Empty;

        switch(type)
        {
        case CostumeType.Weapon:
            iconName = "UI_CostumeIcon_Weapon";
            break;

        case CostumeType.Head:
            iconName = "UI_CostumeIcon_Head";
            break;

        case CostumeType.Hip:
        case CostumeType.Body:
            iconName = "UI_CostumeIcon_Body";
            break;

        case CostumeType.Glasses:
        case CostumeType.Face:
            iconName = "UI_CostumeIcon_Glasses";
            break;

        case CostumeType.BackSpine:
            iconName = "UI_CostumeIcon_BackSpine";
            break;

        default:
            break;
        }

        if (iconName != string.Empty)
            return fcResourceManager.Load<Sprite>(iconName);

        return null;
    }

    /// <summary>
    /// Uses the same grouping as the icon lookup, except that face and glasses read the
    /// UI_CostumeType_Face key; unlisted types return an empty string.
    /// </summary>
    static public string GetCostumeTypeName(CostumeType type)
    {
        string retVal = string.Empty;

        switch (type)
        {
        case CostumeType.Weapon:
            retVal = fcSingleton<fcGameText>.Instance.GetText("UI_CostumeType_Weapon", true);
            break;

        case CostumeType.Head:
            retVal = fcSingleton<fcGameText>.Instance.GetText("UI_CostumeType_Head", true);
            break;

        case CostumeType.Hip:
        case CostumeType.Body:
            retVal = fcSingleton<fcGameText>.Instance.GetText("UI_CostumeType_Body", true);
            break;

        case CostumeType.Glasses:
        case CostumeType.Face:
            retVal = fcSingleton<fcGameText>.Instance.GetText("UI_CostumeType_Face", true);
            break;

        case CostumeType.BackSpine:
            retVal = fcSingleton<fcGameText>.Instance.GetText("UI_CostumeType_BackSpine", true);
            break;

        default:
            break;
        }

        return retVal;
    }

    /// <summary>
    /// Sums the skill level at index across every jewel returned for the hero's current costumes,
    /// with ignoreCostumePart passed through to that lookup; three jewels with levels 1, 0 and 2
    /// give 3, and no jewels give 0. index must be valid for every jewel's p_SkillLevel.
    /// </summary>
    static public int GetJewelSkillValue(int herokey, int index, CostumeType ignoreCostumePart = CostumeType.Count)
    {
        var retVal = 0;
        var current_jewels = fcSingleton<fcPlayerInfo>.Instance.GetHeroCurrentEquipCostumeJewelList(herokey, ignoreCostumePart);

        for ( var j = 0; j < current_jewels.Count; j++)
        {
            retVal += current_jewels[j].p_SkillLevel[index];
        }

        return retVal;
    }

    /// <summary>
    /// Currency and normal stamina rewards return their localized name at once. Item, hero and
    /// equipment rewards find the player's owned instance by serial_no and return the table name
    /// for its key; an instance not found, or any other reward type, gives an empty string.
    /// </summary>
    static public string GetRewardTypeName(fcE_REWARD_TYPE rewardType, ulong serial_no)
    {
        var retVal = string.Empty;

        switch (rewardType)
        {
            case fcE_REWARD_TYPE.Gold:
                return fcSingleton<fcGameText>.Instance.GetText("SYSTEM_Gold", true);

            case fcE_REWARD_TYPE.Carat:
                return fcSingleton<fcGameText>.Instance.GetText("SYSTEM_Carat", true);

            case fcE_REWARD_TYPE.Honor:
                return fcSingleton<fcGameText>.Instance.GetText("SYSTEM_Honor", true);

            case fcE_REWARD_TYPE.Mileage:
                return fcSingleton<fcGameText>.Instance.GetText("SYSTEM_Mileage", true);

            case fcE_REWARD_TYPE.Stamina_Normal:
                return fcSingleton<fcGameText>.Instance.GetText("SYSTEM_Stamina", true);

            case fcE_REWARD_TYPE.Item_Key:
            {
                var reward = fcSingleton<fcPlayerInfo>.Instance.GetItemInfo(serial_no);
                if (reward != null)
                    retVal = fcDataManager.Instance.GetDataInfo<fcDataInfoItem>((int)reward._key, fcE_DATAINFO_TYPE.Item)._name;
            }
            break;

            case fcE_REWARD_TYPE.Hero_Key:
            {
                var reward = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(serial_no);
                if (reward != null)
                    retVal = fcDataManager.Instance.GetDataInfo<fcDataInfoHero>(reward.hero_key, fcE_DATAINFO_TYPE.Hero)._name;
            }
            break;

            case fcE_REWARD_TYPE.Equipment_Key:
            case fcE_REWARD_TYPE.Equipment_All:
            case fcE_REWARD_TYPE.Equipment_Weapon_All:
            case fcE_REWARD_TYPE.Equipment_Armor_All:
            case fcE_REWARD_TYPE.Equipment_Accessory1_All:
            case fcE_REWARD_TYPE.Equipment_Accessory2_All:
            {
                var reward = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo(serial_no);
                if (reward != null)
                    retVal = fcDataManager.Instance.GetDataInfo<fcDataInfoEquipment>(reward.key, fcE_DATAINFO_TYPE.Equipment)._name;
            }
            break;
        }

        return retVal;
    }

    // 쥬얼 아이콘 구해오기
    static public string GetJewelTypeIcon(JewelType jeweltype, ITEM_RARITY_TYPE rarity)
    {
        string iconName = string.Empty;
        Dictionary<int, string> dataDic = null;

        // Icon names are stored per jewel type, then per rarity. If the type is absent the empty
        // string set above is returned; if the type exists but the rarity does not, TryGetValue
        // overwrites iconName with null, so callers can receive either.
        if (fcSingleton<fcDataManager>.Instance._dataJewelIcon.TryGetValue((int)jeweltype, out dataDic))
        {
            dataDic.TryGetValue((int)rarity, out iconName);
        }

        return iconName;
    }

    static public string GetRarityString(ITEM_RARITY_TYPE rarity)
    {
        // The enum value is formatted by its member name, so the text key is UI_Rarity_Filter_
        // followed by that name.
        return fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_Rarity_Filter_{0}", rarity), true);
    }

    public static bool GetContentsRewardOutPost(fcDataInfoOutpostReward data, fcUI_OutpostRewardPopup.eDay eDay
                                                , out fcDataInfoReward out_gold_reward
                                                , out List<fcDataInfoReward> out_item_reward)
    {
        // Both outs are assigned before any early return, gold as null and items as an empty list,
        // so a false result never leaves them unset.
        out_gold_reward = null;
        out_item_reward = new List<fcDataInfoReward>();

        // eDay picks the reward group by position in lstReward; a day beyond the list yields -1,
        // as does a stored key of -1, and both return false. With three entries, an eDay of value
        // 3 fails.
        var reward_group_key = data.lstReward.Count > (int)eDay ? data.lstReward[(int)eDay] : -1;
        if (reward_group_key == -1)
            return false;

        var reward_datas = fcSingleton<fcDataManager>.Instance.GetRewardGroupData(reward_group_key);

        // 골드 보상만 보여준다
        out_gold_reward = reward_datas.Find(item => item._rewardType == fcE_REWARD_TYPE.Gold);
        // Only the first gold entry is kept; a group without gold returns false with the item list
        // still empty.
        if (out_gold_reward == null)
            return false;

        // 아이템 보상은 전부 보여준다
        out_item_reward = reward_datas.FindAll(item => item._groupRate > 0 && item._rewardType == fcE_REWARD_TYPE.Item_Key);
        // Item rewards need a positive _groupRate; if none qualify, false is returned although
        // out_gold_reward is already set.
        if (out_item_reward.Count == 0)
            return false;

        return true;
    }

    public static float GetRegionRewardGoalPoint(int continent, int complete_count)
    {
        // N번째 달성 보상
        var next_goal_count = complete_count + 1;
        // The point is for the next completion, so with 4 completions goal 5 is read. If that goal
        // lies beyond the maximum allowed by stage progress the point becomes 0, so a maximum of 4
        // turns goal 5 into 0. A point of 0 or less from the table is returned without checking
        // the maximum.
        var goal_point = fcSingleton<fcDataManager>.Instance._other_data.GetRegionRewardGoalPoint(next_goal_count);
        if (goal_point > 0)
        {
            var max_goal_count = GetRegionRewardMaxCount(continent);
            if (next_goal_count > max_goal_count)
                goal_point = 0;
        }

        return goal_point;
    }

    public static int GetRegionRewardMaxCount(int continent)
    {
        // Progress comes from the continent's stage record: an uncleared record at difficulty 3
        // counts as 2, a cleared one as 3, and no record as 0; that value selects the maximum
        // count from the table.
        var data = fcSingleton<fcPlayerInfo>.Instance.GetStageRecord(continent);
        var last_clear_difficulty = data != null ? data._difficulty - 1 : 0;
        if (data != null && data._is_clear == true)
            last_clear_difficulty = data._difficulty;

        return fcSingleton<fcDataManager>.Instance._other_data.GetRegionRewardMaxCount(last_clear_difficulty);
    }

    public static bool CheckFontStr(Text textComp)
    {
        // Returns false on the first Hangul syllable whose entry in the font's characterInfo has a
        // glyph no larger than 2 by 2, treating it as one the font cannot draw. Other characters,
        // and syllables with no entry, pass. The Text and its font must not be null.
        var chars = textComp.text.ToCharArray();
        var charInfos = textComp.font.characterInfo;

        foreach (var c in chars)
        {
            var unicodeCategori = char.GetUnicodeCategory(c);
            // Only OtherLetter characters are examined, which includes Hangul syllables; Latin
            // letters, digits and punctuation are skipped.
            if (unicodeCategori == System.Globalization.UnicodeCategory.OtherLetter)
            {
                var unicode = System.Convert.ToInt32(c);
                //유니코드 한글 범위 (0x3131 ~ 0xD79D)
                //완성형문자(가 ~ 힣) (0xAC00 ~ 0xD7AF) - 폰트 지원 x(wiki.unity3d.com/index.php/FontCharacters)
                //정상적인 자모 (0x3131 ~ 0x318E)
                //자모 확장(ꥠ ~ ퟿) (0xA960 ~ 0xD7FF) - 폰트 지원 x(wiki.unity3d.com/index.php/FontCharacters)

                if (c >= '가' && c <= '힝')
                {
                    // Each syllable scans every character entry, so the cost grows with text
                    // length times the number of entries.
                    foreach (var charInfo in charInfos)
                    {
                        if (charInfo.index == unicode)
                        {
                            if (charInfo.glyphHeight <= 2 && charInfo.glyphWidth <= 2)
                            {
                                return false; //폰트 에러 출력
                            }
                        }
                    }
                }

            }
        }

        return true;
    }
    
    /// <summary>
    /// Twelve stat types have talent counterparts with the HTST_ prefix; any other stat returns
    /// HTST_Count.
    /// </summary>
    public static HERO_TALENT_STAT_TYPE ConvertHeroStatTypeToTalentStatType(HERO_STAT_TYPE type)
    {
        switch (type)
        {
            case HERO_STAT_TYPE.Attack:
                return HERO_TALENT_STAT_TYPE.HTST_Attack;
            case HERO_STAT_TYPE.MagicAttack:
                return HERO_TALENT_STAT_TYPE.HTST_MagicAttack;
            case HERO_STAT_TYPE.Defense:
                return HERO_TALENT_STAT_TYPE.HTST_Defense;
            case HERO_STAT_TYPE.ResMagic:
                return HERO_TALENT_STAT_TYPE.HTST_ResMagic;
            case HERO_STAT_TYPE.MaxHp:
                return HERO_TALENT_STAT_TYPE.HTST_MaxHp;
            case HERO_STAT_TYPE.Critical:
                return HERO_TALENT_STAT_TYPE.HTST_Critical;
            case HERO_STAT_TYPE.Dodge:
                return HERO_TALENT_STAT_TYPE.HTST_Dodge;
            case HERO_STAT_TYPE.Block:
                return HERO_TALENT_STAT_TYPE.HTST_Block;
            case HERO_STAT_TYPE.CoolDownSpeed:
                return HERO_TALENT_STAT_TYPE.HTST_CoolDownSpeed;
            case HERO_STAT_TYPE.ResCC:
                return HERO_TALENT_STAT_TYPE.HTST_ResCC;
            case HERO_STAT_TYPE.ResDebuff:
                return HERO_TALENT_STAT_TYPE.HTST_ResDebuff;
            case HERO_STAT_TYPE.Recovery:
                return HERO_TALENT_STAT_TYPE.HTST_Recovery;
        }

        return HERO_TALENT_STAT_TYPE.HTST_Count;
    }

    /// <summary>
    /// Inverse of the mapping above for the same twelve stats; anything else returns
    /// HERO_STAT_TYPE.Count.
    /// </summary>
    public static HERO_STAT_TYPE ConvertTalentStatTypeToHeroStatType(HERO_TALENT_STAT_TYPE type)
    {
        switch (type)
        {
            case HERO_TALENT_STAT_TYPE.HTST_Attack:
                return HERO_STAT_TYPE.Attack;
            case HERO_TALENT_STAT_TYPE.HTST_MagicAttack:
                return HERO_STAT_TYPE.MagicAttack;
            case HERO_TALENT_STAT_TYPE.HTST_Defense:
                return HERO_STAT_TYPE.Defense;
            case HERO_TALENT_STAT_TYPE.HTST_ResMagic:
                return HERO_STAT_TYPE.ResMagic;
            case HERO_TALENT_STAT_TYPE.HTST_MaxHp:
                return HERO_STAT_TYPE.MaxHp;
            case HERO_TALENT_STAT_TYPE.HTST_Critical:
                return HERO_STAT_TYPE.Critical;
            case HERO_TALENT_STAT_TYPE.HTST_Dodge:
                return HERO_STAT_TYPE.Dodge;
            case HERO_TALENT_STAT_TYPE.HTST_Block:
                return HERO_STAT_TYPE.Block;
            case HERO_TALENT_STAT_TYPE.HTST_CoolDownSpeed:
                return HERO_STAT_TYPE.CoolDownSpeed;
            case HERO_TALENT_STAT_TYPE.HTST_ResCC:
                return HERO_STAT_TYPE.ResCC;
            case HERO_TALENT_STAT_TYPE.HTST_ResDebuff:
                return HERO_STAT_TYPE.ResDebuff;
            case HERO_TALENT_STAT_TYPE.HTST_Recovery:
                return HERO_STAT_TYPE.Recovery;
        }

        return HERO_STAT_TYPE.Count;
    }
}

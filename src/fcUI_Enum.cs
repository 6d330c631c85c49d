/*
 * Defines integer layer values for the hero, NPC and shop canvases, plus the damage display
 * styles. Several members share one value. Each trailing Count follows the last explicit member,
 * so it is one above that value rather than a count of members.
 */
using UnityEngine;
using DG.Tweening;

//=========== Hero SortOrder ===========
public enum fcE_Hero_Canvas_SortOrder
{
    HeroTab_EffectObject     = 5,
    HeroTab_Menu             = 6,
    HeroTab_EquipmentToggle  = 7,
    HeroTab_EquipmentInfo    = 8,
    HeroTab_MatarialInfo     = 8,
    HeroTab_PartyDeck        = 9,
    HeroTab_Hero_Dragitem    = 12,
    Menu_Tab                 = 17,
    /// <summary>
    /// Count is 18 here, one past Menu_Tab's 17.
    /// </summary>
    Count
}
//=========== Hero SortOrder ===========

//=========== Npc SortOrder ===========
public enum fcE_NPC_Canvas_SortOrder
{
    NPC_EffectObject        = 5, 
    NPC_Contents_BG         = 6,
    Break_Hero_Top          = 6,
    Break_Equip_Top         = 6,
    Break_Hero_TopDragItem  = 7,
    Break_Equip_TopDragItem = 7,
    Company_Icon            = 8,
    Menu_Tab                = 9,
    /// <summary>
    /// Count is 10, one past Menu_Tab's 9.
    /// </summary>
    Count
}
//=========== Npc SortOrder ===========

//=========== Shop SortOrder ===========
public enum fcE_Shop_Canvas_SortOrder
{
    ScrollItem_BG          = 9, 
    ShopDragItem           = 10,
    ShopListPanel          = 11,
    ShopMenu               = 11,
    /// <summary>
    /// Count is 12, one past the two members at 11.
    /// </summary>
    Count
}
//=========== Shop SortOrder ===========


//=== Damage Effect Source ===
public enum fcE_SHOW_DAMAGE_TYPE
{
	/// <summary>
	/// With no explicit values, these members take 0 through 3 in declaration order.
	/// </summary>
	Soft,
 	Dynamic,
	Dynamic2,
	Dynamic3,
}
//=== Damage Effect Source ===

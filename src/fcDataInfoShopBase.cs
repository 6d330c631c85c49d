/*
 * Holds the product columns shared by shop rows: sort order, reward group, images, effect, ticket
 * item key, and the name and short description text. Load reads these columns after the base load
 * and fails on the first one it cannot read. DoAfterLoad registers the product with the data
 * manager under GetShop_Category(), which a subclass such as fcDataInfoShop overrides.
 * GetProduct_Category maps the product type to a shop category. It falls back to the row's own
 * shop category for Carat products and for any type it does not list.
 */
using UnityEngine;

public class fcDataInfoShopBase : fcDataInfoBase
{
    /// <summary>
    /// This Load does not read _product_type. fcDataInfoShop sets it from its ProductType column.
    /// </summary>
    public ProductType _product_type;
    public int _sort_order = 0;
    public int _reward_group_key = 0;
    public int _ticketItemKey = 0;

    public string _product_name_key = string.Empty;
    public string _product_name = string.Empty;
    public string _simple_desc_key = string.Empty;
    public string _simple_desc = string.Empty;
    public string _product_res_img = string.Empty;
    public string _product_back_res_img = string.Empty;
    public string _res_eff = string.Empty;

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT ret = base.Load(dataSheet);
        if (ret != fcE_DATA_LOAD_RESULT.OK)
            return ret;

        if (dataSheet.GetData<int>("SortOrder", ref _sort_order, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("RewardGroupKey", ref _reward_group_key, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<string>("ProductResImg", ref _product_res_img, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<string>("ProductBackResImg", ref _product_back_res_img, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<string>("ResEff", ref _res_eff, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (dataSheet.GetData<int>("TicketItem_Key", ref _ticketItemKey, false) == false)
            return fcE_DATA_LOAD_RESULT.FAIL;

        return fcE_DATA_LOAD_RESULT.OK;
    }

    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        // Each call fills a key and text pair, with load_text passed through unchanged.
        Load_Trans_String(dataSheet, "ProductName", ref _product_name_key, ref _product_name, load_text);
        Load_Trans_String(dataSheet, "SimpleDesc", ref _simple_desc_key, ref _simple_desc, load_text);
        
        return true;
    }

    /// <summary>
    /// 상점 카테고리.
    /// </summary>
    public virtual Shop_Category GetShop_Category()
    {
        // A row of this base type reports Count, so its products are registered under Count.
        return Shop_Category.Count;
    }

    public override bool DoAfterLoad()
    {
        // GetShop_Category is virtual, so a subclass's category decides the registration key, not
        // this class's Count.
        fcSingleton<fcDataManager>.Instance.SetShopData(GetShop_Category(), this);
        
        return true;
    }

    public Shop_Category GetProduct_Category()
    {
        // Several product types share one category. For example, Equipment_Weapon_List returns
        // Equipment, and any of the five Stamina types listed returns Stamina.
        switch (_product_type)
        {
            // A Carat product takes the row's shop category. In fcDataInfoShop that is the parsed
            // Category, and in a base-only row it is Count.
            case ProductType.Carat:                                         return GetShop_Category();

            case ProductType.Hero:                                          return Shop_Category.Hero;
            case ProductType.Hero_List:                                     return Shop_Category.Hero;
            case ProductType.Hero_List_10:                                  return Shop_Category.Hero;

            case ProductType.Equipment:                                     return Shop_Category.Equipment;
            case ProductType.Equipment_List:                                return Shop_Category.Equipment;
            case ProductType.Equipment_Weapon:                              return Shop_Category.Equipment;
            case ProductType.Equipment_Weapon_List:                         return Shop_Category.Equipment;
            case ProductType.Equipment_Armor:                               return Shop_Category.Equipment;
            case ProductType.Equipment_Armor_List:                          return Shop_Category.Equipment;
            case ProductType.Equipment_Accessory1:                          return Shop_Category.Equipment;
            case ProductType.Equipment_Accessory1_List:                     return Shop_Category.Equipment;
            case ProductType.Equipment_Accessory2:                          return Shop_Category.Equipment;
            case ProductType.Equipment_Accessory2_List:                     return Shop_Category.Equipment;

            case ProductType.Gold:                                          return Shop_Category.Gold;
            case ProductType.Mileage:                                       return Shop_Category.Mileage;
            case ProductType.FixedHero:                                     return Shop_Category.FixedHero;
            case ProductType.Stamina_Arena:                                 return Shop_Category.Stamina;
            case ProductType.Stamina_Outpost:                               return Shop_Category.Stamina;
            case ProductType.Stamina_Adventure:                             return Shop_Category.Stamina;
            case ProductType.Stamina_Normal:                                return Shop_Category.Stamina;
            case ProductType.Stamina_NotoriousBoss:                         return Shop_Category.Stamina;
            // Experience potions, package boxes and random boxes all go to Etc. The card
            // experience potion below has a category of its own.
            case ProductType.Item_ExpPotion:                                return Shop_Category.Etc;
            case ProductType.PackageBox:                                    return Shop_Category.Etc;
            case ProductType.RandomBox:                                     return Shop_Category.Etc;
            case ProductType.Item_CardExpPotion:                            return Shop_Category.Item_CardExpPotion;
            case ProductType.Jewel:                                         return Shop_Category.Jewel;
            // Any product type not listed above falls back to the row's shop category, just as
            // Carat does.
            default:                                                        return GetShop_Category();
        }
    }
}

/*
 * Sets up six shop tabs that share one attach object and labels each tab's toggle with its shop
 * category name from the shared data manager. It opens the first tab both on awake and when an
 * OpenShortcut message arrives. It also counts products that can be bought for free across every
 * shop list.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcUI_ShopPanel : fcUI_MainPanelBase
{
	public enum fcE_Sub_Type
	{
		OpenShortcut = 0,
	}

	[SerializeField] GameObject _attach_object = null;

	public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Slide_Shop_Panel; } }

	protected override void _OnAwake()
	{
		_AddTabInfo(fcE_UI_Type.Slide_Shop_List, "Tab_Shop", _attach_object);
		_AddTabInfo(fcE_UI_Type.Slide_Shop_List1, "Tab_Shop1", _attach_object);
		_AddTabInfo(fcE_UI_Type.Slide_Shop_List2, "Tab_Shop2", _attach_object);
		_AddTabInfo(fcE_UI_Type.Slide_Shop_List3, "Tab_Shop3", _attach_object);
		_AddTabInfo(fcE_UI_Type.Slide_Shop_List4, "Tab_Shop4", _attach_object);
		_AddTabInfo(fcE_UI_Type.Slide_Shop_List5, "Tab_Shop5", _attach_object);
		foreach (TabInfo tab in _tab_info_list)
		{
			// Picks the category whose shopclass equals this tab's numeric offset from
			// Slide_Shop_List; a tab with no matching category keeps the label it already had.
			fcDataInfoShopCategory category = fcSingleton<fcDataManager>.Instance._dataShopCategory.Find(x => x.shopclass == tab._ui_type - fcE_UI_Type.Slide_Shop_List);
			if (category != null)
				fcSingleton<fcUIManager>.Instance.SetUILabel(tab._toggle.gameObject, "Text", category.shopclassName);
		}
		if (_tab_info_list.Count > 0)
			_ChangeTab(_tab_info_list[0]._ui_type);
	}

	protected override void _BindFunction(fcUIMessage_Basic ui_info)
	{
		switch ((fcE_Sub_Type)ui_info._sub_type)
		{
			case fcE_Sub_Type.OpenShortcut:
				if (_tab_info_list.Count > 0)
					_ChangeTab(_tab_info_list[0]._ui_type);
				break;
		}
	}

	public int GetFreeCountTotal()
	{
		int total = 0;
		// Counts over every list in the shop data dictionary, so a product that appears in more
		// than one list is counted once for each list.
		foreach (List<fcDataInfoShopBase> list in fcSingleton<fcDataManager>.Instance._dataShop.Values)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (fcUIUtil.IsEnableShopFreeBuyProduct(list[i]))
					total++;
			}
		}
		return total;
	}
}

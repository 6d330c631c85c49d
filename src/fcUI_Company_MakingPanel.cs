/*
 * Runs the NPC making slide as a sub panel around a company scroll list. Entering the tab or an
 * OpenShortcut message refreshes every slot and the content size, FocusProduct scrolls to the
 * company that makes a given product, and refreshes and status changes also ask the bottom bar to
 * recheck its new icon.
 */
using UnityEngine;

public class fcUI_Company_MakingPanel : fcUIBase, fcUI_ISubPanel
{
	public enum fcE_Sub_Type
	{
		OpenShortcut = 0,
		FocusProduct = 1,
		RefreshStatus = 2,
		ProductComplete = 3,
	}

	[SerializeField] fcUI_CompanyScrollPanel _scrollPanel = null;

	public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Slide_Npc_Making; } }

	fcUI_CompanyScrollPanel _ScrollPanel
	{
		// When the field isn't assigned, children are searched, inactive ones included, and the
		// result is kept once found.
		get
		{
			if (_scrollPanel == null)
				_scrollPanel = GetComponentInChildren<fcUI_CompanyScrollPanel>(true);
			return _scrollPanel;
		}
	}

	public void Refresh()
	{
		if (_ScrollPanel != null)
		{
			_ScrollPanel.UpdateAllSlot();
			_ScrollPanel.UpdateContentObjectSize();
		}
		_UpdateBottomNewIcon();
	}

	protected override void _BindFunction(fcUIMessage_Basic ui_info)
	{
		switch ((fcE_Sub_Type)ui_info._sub_type)
		{
			case fcE_Sub_Type.OpenShortcut:
				Refresh();
				break;
			case fcE_Sub_Type.FocusProduct:
				_FocusProduct(ui_info._data_int1);
				break;
			case fcE_Sub_Type.RefreshStatus:
			case fcE_Sub_Type.ProductComplete:
				_UpdateBottomNewIcon();
				break;
		}
	}

	void _FocusProduct(int productKey)
	{
		int companyKey;
		// An unknown product key does nothing; the product maps to its company through the data
		// manager's lookup table.
		if (_ScrollPanel == null || !fcSingleton<fcDataManager>.Instance._companyKeyByProductKey.TryGetValue(productKey, out companyKey))
			return;

		int index = _ScrollPanel.GetCompanyScrollIndex(companyKey);
		// An index past the tab list is ignored, so a company missing from the scroll list focuses
		// nothing.
		if (index < _ScrollPanel.lstTabObject.Count)
			_ScrollPanel.SetFocusChildObject(_ScrollPanel.lstTabObject[index]);
	}

	void _UpdateBottomNewIcon()
	{
		fcUIManager.SendUIMessage(fcE_UI_Type.Panel_Main_Bottom, (int)fcUI_Global_Bottom.fcE_Sub_Type.UpdateNewIconStatus);
	}

	public void Enter()
	{
		Refresh();
	}

	public void Leave()
	{
	}

	public void SlideCompletion()
	{
	}
}

/*
 * Shared context menu for jewel items. ShowMenu moves the menu onto the chosen item and shows only
 * the actions that item allows. Each button relays its action back to that item by message.
 */
using UnityEngine;

public class fcUI_JewelItemMenu : fcMono
{
	[SerializeField] RectTransform _rt = null;
	[SerializeField] fcUIButton _btnUpgrade = null;
	[SerializeField] fcUIButton _btnDecomposition = null;
	[SerializeField] fcUIButton _btnDropInfo = null;

	fcUI_JewelItem _jewelItem = null;

	public RectTransform p_rtTransform
	{
		get
		{
			if (_rt == null)
				_rt = GetComponent<RectTransform>();
			return _rt;
		}
	}

	void Awake()
	{
		_InitButton(_btnUpgrade, "UI_JewelDragInfoMenu_Upgrade", fcUI_JewelItem.fcE_MenuType.Upgrade);
		_InitButton(_btnDecomposition, "UI_JewelDragInfoMenu_Discomposition", fcUI_JewelItem.fcE_MenuType.Decomposition);
		_InitButton(_btnDropInfo, "UI_JewelDragInfoMenu_DropInfo", fcUI_JewelItem.fcE_MenuType.DropInfo);
	}

	void _InitButton(fcUIButton button, string textKey, fcUI_JewelItem.fcE_MenuType menu)
	{
		if (button == null)
			return;
		fcUIUtil.SetGameTextToChild(button.gameObject, "Text", textKey);
		// The lambda captures this call's menu value, so each button reports its own action.
		button.onClick.AddListener(() => OnHandleClickedMenu(menu));
	}

	public void ShowMenu(fcUI_JewelItem jewelItem)
	{
		_jewelItem = jewelItem;
		if (jewelItem == null)
			return;

		p_rtTransform.anchoredPosition3D = jewelItem.rectTransform.anchoredPosition3D;
		// The flags are indexed by the menu enum's values, so the array must have an entry for
		// every action.
		bool[] open = jewelItem.lstIsOpenMenu;
		fcUIUtil.SetActive(_btnUpgrade, open[(int)fcUI_JewelItem.fcE_MenuType.Upgrade]);
		fcUIUtil.SetActive(_btnDecomposition, open[(int)fcUI_JewelItem.fcE_MenuType.Decomposition]);
		fcUIUtil.SetActive(_btnDropInfo, open[(int)fcUI_JewelItem.fcE_MenuType.DropInfo]);
	}

	public void OnHandleClickedMenu(fcUI_JewelItem.fcE_MenuType menu)
	{
		if (_jewelItem != null)
			_jewelItem.SendMessage("_OnHandleClickedMenu", menu.ToString());
	}
}

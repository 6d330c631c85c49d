/*
 * Fills one figure action card with text and button state for a FigureType and routes its button
 * click by that type. SetData stores the type, picks title, description and button label keys, and
 * sets the button state from isComplete. A click dispatches on the stored type; the connect and
 * call cases send UI messages to the figure popup. Until SetData runs, the type is Count, so a
 * click matches no case and does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class fcUI_FigureItem : fcMono
{
	//=================================================================================
	//
	//=================================================================================
	[SerializeField] Text _txtTitle;
	[SerializeField] Text _txtContent;
	[SerializeField] fcUIButton _btn;
	[SerializeField] Text _txtBtn;
	bool _isComplete = false;

	/// <summary>
	/// Count stands for no type yet; _OnHandle_Confirm has no case for it.
	/// </summary>
	fcUI_FigurePopup.FigureType _type = fcUI_FigurePopup.FigureType.Count;

	//=================================================================================
	//
	//=================================================================================
	void Awake()
	{
		if (_btn)
			_btn.onClick.AddListener(_OnHandle_Confirm);
	}

	public void SetData(fcUI_FigurePopup.FigureType type, bool isComplete = false)
	{
		_type = type;

		string strTitle = string.Empty;
		string strContent = string.Empty;
		string strBtn = string.Empty;

		switch (type)
		{
			case fcUI_FigurePopup.FigureType.Connect_Figure:
				strTitle = fcSingleton<fcGameText>.Instance.GetText("UI_Figure_ConnectTitle");
				strContent = fcSingleton<fcGameText>.Instance.GetText("UI_Figure_ConnectDesc");
				// Connect shows a finished label once complete and turns the button component off,
				// the reverse of the other types.
				strBtn = fcSingleton<fcGameText>.Instance.GetText(isComplete ? "UI_Figure_ConnectComplete" : "UI_Figure_Connect");
				if (_btn)
					_btn.enabled = !isComplete;
				break;

			case fcUI_FigurePopup.FigureType.Call_Figure:
				strTitle = fcSingleton<fcGameText>.Instance.GetText("UI_Figure_SummonTitle");
				strContent = fcSingleton<fcGameText>.Instance.GetText("UI_Figure_SummonDesc");
				// Call switches from the ready label to the summon label and is clickable only
				// once complete.
				strBtn = fcSingleton<fcGameText>.Instance.GetText(isComplete ? "UI_Figure_Summon" : "UI_Figure_Ready");
				if (_btn)
					_btn.interactable = isComplete;
				break;

			case fcUI_FigurePopup.FigureType.Lock_Figure:
				strTitle = fcSingleton<fcGameText>.Instance.GetText("UI_Figure_LockTitle");
				strContent = fcSingleton<fcGameText>.Instance.GetText("UI_Figure_LockDesc");
				strBtn = fcSingleton<fcGameText>.Instance.GetText(isComplete ? "UI_Figure_Lock" : "UI_Figure_Ready");
				if (_btn)
					_btn.interactable = isComplete;
				break;

			case fcUI_FigurePopup.FigureType.Buy_Figure:
				strTitle = fcSingleton<fcGameText>.Instance.GetText("UI_Figure_ProductBuyTitle");
				strContent = fcSingleton<fcGameText>.Instance.GetText("UI_Figure_ProductBuyDesc");
				// The purchase label is the same either way, but the button is clickable only when
				// isComplete is true.
				strBtn = fcSingleton<fcGameText>.Instance.GetText("UI_Figure_ProductBuyVisit");
				if (_btn)
					_btn.interactable = isComplete;

				break;
		}

		// A type with no case leaves all three strings empty, which clears the texts.
		if (_txtTitle)
			_txtTitle.text = strTitle;
		if (_txtContent)
			_txtContent.text = strContent;
		if (_txtBtn)
			_txtBtn.text = strBtn;
	}

	void _OnHandle_Confirm()
	{
		switch (_type)
		{
			case fcUI_FigurePopup.FigureType.Connect_Figure:
				_SetConnect();
				break;

			case fcUI_FigurePopup.FigureType.Call_Figure:
				_CallFigure();
				break;

			case fcUI_FigurePopup.FigureType.Lock_Figure:
				_LockFigure();
				break;

			case fcUI_FigurePopup.FigureType.Buy_Figure:
				_VisitHompage();
				break;
		}
	}

	void _SetConnect()
	{
		// Asks the figure popup to start the Bluetooth setup, passing true.
		fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_FigurePopup, (int)fcUI_FigurePopup.fcE_Sub_Type.InitBuluetooth, true);
	}

	void _CallFigure()
	{
		// Asks the figure popup to open the connect popup.
		fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_FigurePopup, (int)fcUI_FigurePopup.fcE_Sub_Type.OpenFigureConnectPopup);
	}

	void _LockFigure()
	{

	}

	void _VisitHompage()
	{

	}
}

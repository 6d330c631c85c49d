/*
 * Popup that asks to summon a figure whose code arrives as the open parameter. The body text and
 * the confirm label depend on whether a code is present and whether the scan is complete. Confirm
 * either sends a fixed command to the Bluetooth device, when one exists, and then the reward
 * request with the code, or closes the popup. A Complete UI message closes it.
 */
using UnityEngine;
using UnityEngine.UI;


public class fcUI_FigureConnectPopup : fcUI_PopupBase
{
	public enum fcE_Sub_Type
	{
		Complete = 0,
	}

	//=================================================================================
	//
	//=================================================================================
	[SerializeField] Text _txtTitle;
	[SerializeField] Text _txt;
	[SerializeField] fcUIButton _btnConfirm;
	Text _txtConfirm;
	GameObject goRawImage;
	/// <summary>
	/// Set through _ScanComplete; a completed scan turns the confirm button back into a close
	/// button.
	/// </summary>
	bool _complete = false;
	/// <summary>
	/// Decides what confirm does: true sends the summon, false closes.
	/// </summary>
	bool _isSummon = false;

	string _result = string.Empty;
	string _code = string.Empty;
	string _rev_data = string.Empty;

	//=================================================================================
	//
	//=================================================================================

    public override fcE_UI_Type p_ui_type
    {
        get { return fcE_UI_Type.Popup_Hero_Lobby_FigureConnectPopup; }
    }

    protected override void OnAwake()
    {
		if (_txtTitle)
			_txtTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_Figure_SummonTitle");

		if (_btnConfirm)
		{
			_btnConfirm.onClick.AddListener(_OnHandle_Confirm);
			_txtConfirm = fcUIUtil.FindComponent<Text>(_btnConfirm.gameObject, "Text");
		}

		goRawImage = fcUIUtil.FindChild(gameObject, "RawImage");
		// The raw image child starts hidden.
		fcUIUtil.SetActive(goRawImage, false);
	}

	protected override void _OpenUI(System.Object param = null)
	{
		base._OpenUI(param);

		// The param must be a string or null; null is treated as no code.
		_rev_data = (string)param ?? string.Empty;

		// Each opening starts with the scan not complete.
		_complete = false;
		_SetData(_complete);
	}

	//=================================================================================
	//
	//=================================================================================
	void _SetData(bool complete)
	{
		if (_txt)
			_txt.text = (_rev_data == string.Empty) ? "포드에 소환 시킬 피규어를 올려주세요." : string.Format("Code : {0} 를 소환 하시겠습니까?", _rev_data);

		// Summoning is offered only when a code exists and the scan is not complete; an empty code
		// always yields the close label.
		_isSummon = (_rev_data != string.Empty && complete == false) ? true : false;

		if (_txtConfirm)
			_txtConfirm.text = _isSummon == true ? "소환" : "닫기";
	}

	void _ScanComplete(bool complete)
	{
		_complete = complete;

		_SetData(_complete);
	}

	void _OnHandle_Confirm()
	{
		if (_isSummon == true)
		{
			// The Bluetooth command is skipped without a device instance, but the reward request
			// still goes out.
			if (fcBluetoothLE.p_instance != null)
				fcBluetoothLE.p_instance.SendData("L21");

			fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_SyriRoFigureRewardReq(_rev_data);
		}
		else
			_CloseWindow();
	}

	protected override void _BindFunction(fcUIMessage_Basic ui_info)
	{
		fcE_Sub_Type subType = (fcE_Sub_Type)ui_info._sub_type;
		// Only Complete is handled; other sub types are ignored.
		switch (subType)
		{
			case fcE_Sub_Type.Complete:
				_CloseWindow();
				break;
		}
	}
}

/*
 * Fills the texts and sprites once from the fcJewelInfo passed as the open parameter. The confirm
 * button only closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The jewel just bought in the jewel shop (Popup_JewelDrawingPopup, queued): its name, icon, costume
/// slot and first stat.
/// </summary>
public class fcUI_JewelDrawingPopup : fcUI_PopupBase
{
	[SerializeField] Text _txtName = null;
	[SerializeField] Image _imgIcon = null;
	[SerializeField] Image _imgSlotIcon = null;
	[SerializeField] Text _txtSlot = null;
	[SerializeField] Text _txtStat = null;
	[SerializeField] fcUIButton _btnConfirm = null;

	public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_JewelDrawingPopup; } }

	protected override void OnAwake()
	{
		_btnConfirm.onClick.AddListener(_CloseWindow);
		fcUIUtil.SetGameTextToChild(_btnConfirm.gameObject, "Text", "GT_OK");
	}

	protected override void _OpenUI(object param)
	{
		base._OpenUI(param);

		fcJewelInfo info = param as fcJewelInfo;
		// Any other parameter, or a jewel without data, leaves the previous contents showing.
		if (info == null || info.JewelData == null)
			return;

		_txtName.text = info.p_JewelName;
		_imgIcon.sprite = info.p_JewelIcon;
		_imgSlotIcon.sprite = info.p_JewelSlotIcon;
		_txtSlot.text = fcUIUtil.GetCostumeTypeName(info.JewelData._slot_type);
		// Shows the first stat's name and raw value, so the jewel must carry at least one stat.
		_txtStat.text = info.GetJewelStatString(0) + " " + info.p_Statinfo[0]._value;
	}
}

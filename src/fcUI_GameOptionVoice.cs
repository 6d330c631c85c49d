/*
 * Shows the current voice setting and opens the voice-selection popup. The voice name is read once
 * in Awake, and UpdateOption does nothing, so the label is not refreshed later.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_GameOptionVoice : fcUI_GameOptionBase
{
	[SerializeField]
	private Text _sub_title_voice;
	[SerializeField]
	private Text _label_voice;
	[SerializeField]
	private Text _label_voice_select;
	[SerializeField]
	private fcUIButton _button_voice_select;
	[SerializeField]
	private Text _text_button_voice_select;

	private void Awake()
	{
		fcUI_TextExtend.SetTextKey(_sub_title_voice, "UI_GameOption_Voice_Title");
		fcUI_TextExtend.SetTextKey(_label_voice, "UI_GameOption_Voice_Current");
		fcUI_TextExtend.SetTextKey(_text_button_voice_select, "UI_GameOption_Voice_Select");
		// The text key is "GT_SelectSound_" followed by the enum member name.
		_label_voice_select.text = fcSingleton<fcGameText>.Instance.GetText("GT_SelectSound_" + fcGameServiceType.VOICE_TYPE.ToString());
	}

	protected override void SetListener()
	{
		_button_voice_select.onClick.AddListener(_Select);
	}

	private void _Select()
	{
		fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_Option_Voice, null, fcE_Canvas_SortOrder.Popup);
	}

	public override void UpdateOption()
	{
	}
}

/*
 * Popup that takes either a chat channel number together with a channel type, or a whisper target
 * name. _OpenUI reads an fcE_Input_Type parameter, shows the matching fields and rewires the
 * confirm button. The channel type is chosen in a separate type popup opened by tapping the type
 * text. Closing that popup sends a SelectChannel message back, which _BindFunction writes into the
 * type text. Confirming a channel builds a 64-bit room index from the type and the number and
 * requests a room move; confirming a whisper requests the named player's info.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class fcUI_ChannelInputWindow : fcUI_PopupBase
{
	public enum fcE_Sub_Type
	{
		SelectChannel,
	}

	public enum fcE_Input_Type
	{
		Channel = 0,
		ChannelFirst,
		Whisper,
	}

	private Text _input_placeholder_text = null;
	private InputField _input_Field = null;

	private Text _input_title_text = null;
	private Text _input_desc_text = null;
	private Text _input_confirm_button_text = null;
	private fcUIButton _input_confirm_button = null;

	private Text _input_channel_placeholder_text = null;
	private InputField _input_channel_field = null;

	private Text _input_country_placeholder_text = null;
	private InputField _input_county_field = null;

	private fcE_Input_Type _type = fcE_Input_Type.Channel;

	public override fcE_UI_Type p_ui_type
	{
		get { return fcE_UI_Type.Popup_Common_Channel_Input; }
	}

	protected override void OnAwake()
	{
		fcUIButton close_button = null;
		fcUIUtil.FindComponent<fcUIButton>(gameObject, "Cover", ref close_button);
		close_button.onClick.AddListener(() =>
		{
			_CloseWindow();
		});

		// 채널번호
		GameObject input = fcUIUtil.FindChild(this.gameObject, "Input_Channel");
		// These checks only guard the lookups: the fields are used unconditionally further down,
		// so the prefab is expected to contain these children.
		if (input != null)
		{
			fcUIUtil.FindComponent<Text>(input, "Placeholder", ref _input_channel_placeholder_text);
			_input_channel_field = input.GetComponent<InputField>();
		}

		// 국가코드
		GameObject countryCodeInput = fcUIUtil.FindChild(this.gameObject, "Input_CountryCode");
		if (countryCodeInput != null)
		{
			fcUIUtil.FindComponent<Text>(countryCodeInput, "Placeholder", ref _input_country_placeholder_text);
			_input_county_field = countryCodeInput.GetComponent<InputField>();
			Text tmpTxt = null;
			fcUIUtil.FindComponent<Text>(countryCodeInput, "Text", ref tmpTxt);
			tmpTxt.raycastTarget = false;	// 텍스트에 Raycast가 True이면 Field에 커서 박을 떄 Canvas의 UIInput 쓰레기가 날라감!
		}

		// The placeholder text itself becomes the button, because the country field is made
		// non-interactable below.
		fcUIButton button_type = _input_country_placeholder_text.gameObject.AddComponent<fcUIButton>();
		button_type.onClick.AddListener(() =>
		{
			List<fcUIBase> ui = fcSingleton<fcUIManager>.Instance.GetUIList(fcE_UI_Type.Popup_Common_Channel_Type);
			// Loads the type popup once if none exists and forces its canvas to the chatting sort
			// order, then opens it with the current type so that type is preselected.
			if (ui.Count == 0)
			{
				var popup = fcSingleton<fcUIManager>.Instance.LoadUI<fcUIBase>(fcE_UI_Type.Popup_Common_Channel_Type, fcE_Canvas_SortOrder.Chatting);
				if (popup != null)
				{
					var canvas = popup.gameObject.GetComponent<Canvas>();
					if (canvas != null)
					{
						canvas.sortingOrder = (int)fcE_Canvas_SortOrder.Chatting;
					}
				}
			}
			fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_Channel_Type, _input_country_placeholder_text.text, fcE_Canvas_SortOrder.Chatting);
		});

		// The type can be changed only through the type popup, never by typing.
		_input_county_field.interactable = false;

		// 입력폼
		GameObject idInput = fcUIUtil.FindChild(this.gameObject, "ID_Input");
		if (idInput != null)
		{
			fcUIUtil.FindComponent<Text>(idInput, "Placeholder", ref _input_placeholder_text);
			_input_Field = idInput.GetComponent<InputField>();
		}

		// 확인 버튼
		GameObject btn_confirm = fcUIUtil.FindChild(this.gameObject, "Btn_OK");
		if (btn_confirm != null)
		{
			_input_confirm_button = btn_confirm.GetComponent<fcUIButton>();
			fcUIUtil.FindComponent<Text>(btn_confirm, "Text", ref _input_confirm_button_text);
		}

		// 타이틀, 주의
		fcUIUtil.FindComponent<Text>(this.gameObject, "NameText", ref _input_title_text);
		fcUIUtil.FindComponent<Text>(this.gameObject, "DescText", ref _input_desc_text);

		// As the last sibling it draws above its siblings.
		this.gameObject.transform.SetAsLastSibling();
		_input_Field.text = string.Empty;
		_input_channel_field.text = string.Empty;
		_input_county_field.text = string.Empty;
	}

	protected override void _CloseWindow()
	{
		base._CloseWindow();

		_input_Field.text = string.Empty;
		_input_channel_field.text = string.Empty;
		_input_county_field.text = string.Empty;
	}

	protected override void _OpenUI(object param = null)
	{
		base._OpenUI(param);

		// The parameter must be a boxed fcE_Input_Type; any other value throws at this cast.
		_type = (fcE_Input_Type)param;

		// Clearing listeners stops repeated opens from stacking several confirm handlers.
		_input_confirm_button.onClick.RemoveAllListeners();

		_input_channel_field.text = string.Empty;
		_input_channel_field.gameObject.SetActive(false);
		_input_county_field.gameObject.SetActive(false);

		_input_Field.text = string.Empty;
		_input_Field.gameObject.SetActive(false);
		_input_confirm_button_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_SYSTEM_Confirm");

		switch (_type)
		{
			case fcE_Input_Type.ChannelFirst:
			case fcE_Input_Type.Channel:
				// ChannelFirst uses the same setup as Channel and additionally opens the type
				// popup right away.
				_input_confirm_button.onClick.AddListener(_ChannelConfirm);
				string channel = fcSingleton<fcGameText>.Instance.GetText("UI_Chat_Input_Channel_PlaceHolder");
				// This text uses a capitalised "{Value}" token.
				channel = channel.Replace("{Value}", fcSingleton<fcChatManager2>.Instance.GetCurrentChannelNumber());
				_input_channel_placeholder_text.text = channel;
				_input_desc_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_Chat_Input_Channel_Help1");
				_input_title_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_Chat_Input_Channel_Title");
				_input_country_placeholder_text.text = fcSingleton<fcChatManager2>.Instance.GetCurrentChannelType();
				_input_channel_field.gameObject.SetActive(true);
				_input_county_field.gameObject.SetActive(true);

				if (_type == fcE_Input_Type.ChannelFirst)
				{
					fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_Channel_Type, _input_country_placeholder_text.text, fcE_Canvas_SortOrder.Chatting);
				}
				break;
			
			case fcE_Input_Type.Whisper:
				_input_confirm_button.onClick.AddListener(_WhisperConfirm);
				_input_placeholder_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_Chat_Input_Whisper_PlaceHolder");
				_input_desc_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_Chat_Input_Whisper_Help1");
				_input_title_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_Chat_Input_Whisper_Title");				
				_input_Field.gameObject.SetActive(true);
				break;
		}
	}

	private void _WhisperConfirm()
	{
		// An empty name closes the window without sending anything.
		if (_input_Field.text == string.Empty)
		{
			_CloseWindow();
			return;
		}
		// Whispering to yourself shows an error instead of sending a request.
		if (_input_Field.text == fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.name)
		{
			fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Chat_Whisper_Error2"), fcE_MESSAGEBOX_TYPE.OK, null);
			_CloseWindow();
			return;
		}
		
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.GetChatPlayerInfoReq(_input_Field.text);

		_CloseWindow();
	}

	private void _ChannelConfirm()
	{
		// A blank field falls back to the current channel number.
		if(_input_channel_field.text == string.Empty)
		{
			_input_channel_field.text = fcSingleton<fcChatManager2>.Instance.GetCurrentChannelNumber();
		}

		uint channelNumber = 0;
		// Non-numeric, negative or out-of-range input fails the parse and shows an error.
		if (uint.TryParse(_input_channel_field.text, out channelNumber) == false)
		{
			fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Chat_Input_Error1"), fcE_MESSAGEBOX_TYPE.OK, null);
			_CloseWindow();
			return;
		}

		// The selected type is stored in the placeholder text, so it is read from there.
		string input_channelType = _input_country_placeholder_text.text;
		
		// The window closes before the range check, so a later error message appears after it has
		// already closed.
		_CloseWindow();

		string nowChannelType = fcSingleton<fcChatManager2>.Instance.GetCurrentChannelType();
		string nowChannelNumber = fcSingleton<fcChatManager2>.Instance.GetCurrentChannelNumber();
		
		// Choosing the room you are already in does nothing.
		if (input_channelType == nowChannelType && nowChannelNumber == channelNumber.ToString())
		{
			return;
		}

		// Valid numbers run from 1 to 999; ChannelFirst also accepts 0. For example, "0" passes
		// under ChannelFirst but shows an error under Channel.
		if ((_type != fcE_Input_Type.ChannelFirst && channelNumber < 1) || channelNumber > 999)
		{
			fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Chat_Input_Error1"), fcE_MESSAGEBOX_TYPE.OK, null);
			return;
		}

		// The room index puts the type's hash in the high 32 bits and the channel number in the
		// low 32 bits; channel 5 sets the low bits to 5.
		ulong tmp = (ulong)input_channelType.Hash() << 32;
		ulong roomIndex = tmp | channelNumber;

		fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.MoveChatRoomReq( fcSingleton<fcChatManager2>.Instance.p_Current_room_no , roomIndex);

	}

	protected override void _BindFunction(fcUIMessage_Basic ui_info)
	{
		fcE_Sub_Type subtype = (fcE_Sub_Type)ui_info._sub_type;
		switch (subtype)
		{
			case fcE_Sub_Type.SelectChannel:

				_input_country_placeholder_text.text = ui_info._data_string;

				// In ChannelFirst mode a chosen type immediately joins channel 0 of that type; an
				// empty selection only closes the window.
				if (_type == fcE_Input_Type.ChannelFirst)
				{
					if (_input_country_placeholder_text.text.Length > 0)
					{	// 입력중 채널 선택을 누르면..
						_input_channel_field.text = "0";
						_ChannelConfirm();
					}
					_CloseWindow();
				}
				break;
		}
	}
}

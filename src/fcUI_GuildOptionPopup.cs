/*
 * Shows the guild option popup, where the guild master edits the notice, introduction, join mode
 * and minimum join level, and where a name change can be opened. OnAwake fills localized labels
 * and wires the buttons. It also turns the notice and introduction Text objects into
 * fcUIInputField editors whose end-edit events send requests. On each open, Refresh reloads
 * everything from the player's guild. _BindFunction reacts to UI messages by restoring saved text
 * or refreshing again. After each send, a coroutine disables the sending control for SEND_DELAY
 * seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class fcUI_GuildOptionPopup : fcUI_PopupBase {
	/// <summary>
	/// Sub types read from incoming UI messages in _BindFunction. Count has no case there and is
	/// ignored.
	/// </summary>
	public enum fcE_Sub_Type {
		Notice,
		Introduce,
		GuildJoinOption,
		GuildJoinLimitLevel,
		Refresh,
		Count,
	}

	//! 전송후 딜레이.
	const float SEND_DELAY = 3.0f;

	//! 길드 타이틀.
	[SerializeField] Text		_title;

	//! 나가기 버튼.
	[SerializeField] fcUIButton _exit_button;

	//! 화면가리는 나가기 버튼.
	[SerializeField] fcUIButton _cover_exit_button;

	//! 공지사항 변경.
	[SerializeField] fcUIButton _notice_change_button;

	//! 소개 변경.
	[SerializeField] fcUIButton _introdution_change_button;

	//! 확인 버튼.
	[SerializeField] fcUIButton _ok_button;

	//! 확인 버튼 텍스트.
	[SerializeField] Text		_ok_button_lable;

	//! 공지사항 변경 버튼 텍스트.
	[SerializeField] Text		_notice_change_button_lable;

	//! 소개 변경 버튼 텍스트.
	[SerializeField] Text		_introdution_change_button_lable;

	//! 공지사항 라벨.
	[SerializeField] Text		_notice_lable;

	//! 공지사항.
	[SerializeField] Text		_notice;

	//! 소개 라벨.
	[SerializeField] Text		_introdution_lable;

	//! 소개.
	[SerializeField] Text		_introdution;

	//! 자동가입.
	[SerializeField] Toggle		_free_join;

	//! 자동가입 텍스트.
	[SerializeField] Text		_free_join_lable;

	//! 승인후 가입.
	[SerializeField] Toggle		_approve_join;

	//! 승인후 가입 텍스트.
	[SerializeField] Text		_approve_join_lable;

	//! 가입 조건.
	[SerializeField] Text		_join_condition_lable;

	//! 레벨 제한.
	[SerializeField] Text		_join_condition_limit_lable;

	//! 레벨 제한 인풋 필드
	[SerializeField] InputField _limit_level_inputField;

	//! 길드 이름 변경
	[SerializeField] Text _name_change_lable;

	//! 길드 이름 변경 설명
	[SerializeField] Text _name_change_desc;

	//! 길드 이름 변경 버튼 텍스트
	[SerializeField] Text _name_change_btn_text;

	//! 길드 이름 변경 버튼
	[SerializeField] fcUIButton _name_change_btn;
	/// <summary>
	/// Editors added at runtime in OnAwake onto the _notice and _introdution Text objects.
	/// </summary>
	fcUIInputField _noticeInput;
	fcUIInputField _introInput;
	fcGuildInfo _player_guildInfo;
	/// <summary>
	/// Texts saved when a change button is clicked. _BindFunction puts them back for the Notice and
	/// Introduce sub types.
	/// </summary>
	string _prev_notice = string.Empty;
	string _prev_intro = string.Empty;

	bool _freeJoin = true;
	/// <summary>
	/// Stays non-null while the join-option cooldown runs. Refresh checks it so that it does not
	/// enable the toggles early.
	/// </summary>
	Coroutine _joinoption_coroutine;

	public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_Hero_Lobby_Guild_Option; } }

	/// <summary>
	/// Notice and Introduce put the saved text back into their editors. The join option, limit
	/// level and Refresh sub types read the guild again.
	/// </summary>
	protected override void _BindFunction( fcUIMessage_Basic ui_info ) {
		var t = (fcE_Sub_Type)ui_info._sub_type;
		switch ( t ) {
		case fcE_Sub_Type.Notice:
			_noticeInput.text = _prev_notice;
			break;
		case fcE_Sub_Type.Introduce:
			_introInput.text = _prev_intro;
			break;
		case fcE_Sub_Type.GuildJoinLimitLevel:
		case fcE_Sub_Type.GuildJoinOption:
		case fcE_Sub_Type.Refresh:
			Refresh();
			break;
		}
	}

	protected override void OnAwake() {
		_title.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Option_Title", true);
		_ok_button_lable.text = fcSingleton<fcGameText>.Instance.GetText("UI_SYSTEM_Confirm", true);
		_notice_change_button_lable.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Option_ChangeText", true);
		_introdution_change_button_lable.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Option_ChangeText", true);
		_notice_lable.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Main_GuildNotice", true);
		_introdution_lable.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Option_GuildIntro", true);
		_free_join_lable.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Option_Join_Free", true);
		_approve_join_lable.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Option_Join_Approve", true);
		_join_condition_lable.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Option_Join_Condition", true);
		_join_condition_limit_lable.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Option_Join_Condition_Level", true);
		
		_name_change_lable.text = fcSingleton<fcGameText>.Instance.GetText("UI_ChangeName_Title_GuildNick", true);
		_name_change_btn_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Option_NameChange_Btn", true);
		_name_change_desc.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Option_NameChange_Desc", true);

		_name_change_btn.onClick.AddListener(_OnClick_NameChange);

		_exit_button.onClick.AddListener( _CloseWindow );
		_cover_exit_button.onClick.AddListener( _CloseWindow );
		_ok_button.onClick.AddListener( _CloseWindow );
		_notice_change_button.onClick.AddListener( _OnClick_NoticeChange );
		_introdution_change_button.onClick.AddListener( _OnClick_IntroChange );

		// The character limits cap what the user can type: 128 for the notice and 75 for the
		// introduction.
		_noticeInput = _notice.gameObject.AddComponent<fcUIInputField>();
		_noticeInput.textComponent = _notice;
		_noticeInput.text = string.Empty;
		_noticeInput.lineType = InputField.LineType.MultiLineNewline;
		_noticeInput.characterLimit = 128;
		_noticeInput.onEndEdit.AddListener( _SendNoticeChange );

		_introInput = _introdution.gameObject.AddComponent<fcUIInputField>();
		_introInput.textComponent = _introdution;
		_introInput.text = string.Empty;
		_introInput.lineType = InputField.LineType.MultiLineNewline;
		_introInput.characterLimit = 75;
		_introInput.onEndEdit.AddListener( _SendIntroChange );

		// Keeps one of the two join toggles switched on, so the group always shows a join mode.
		_free_join.group.allowSwitchOff = false;

		_player_guildInfo = fcSingleton<fcGuildManager>.Instance.p_Player_guild;

		_limit_level_inputField.onEndEdit.AddListener(_SendLimitLevel);

		// Ends with the same close handler that the exit and OK buttons use.
		_CloseWindow();
	}

	/// <summary>
	/// Toggle listeners are added here, after OnAwake. From then on, Refresh setting isOn raises
	/// onValueChanged whenever the value changes, and the handler of the toggle turned on sends the
	/// join option.
	/// </summary>
	void Start() {
		_free_join.onValueChanged.AddListener( _OnSelect_AutoJoin );
		_approve_join.onValueChanged.AddListener( _OnSelect_ApproveJoin );
	}

	protected override void _OpenUI( object param = null ) {
		base._OpenUI( null );
		// Drops any cooldown coroutine reference, so Refresh sets the toggles' interactable state
		// from master rights.
		_joinoption_coroutine = null;
		Refresh();
	}

	void Refresh() {
		_player_guildInfo = fcSingleton<fcGuildManager>.Instance.p_Player_guild;
		// Without a guild, every control keeps its current state.
		if ( _player_guildInfo == null ) {
			return;
		}

		_freeJoin = _player_guildInfo.p_Guild_option == GUILD_JOIN_OPTION.GJO_AUTO;
		_free_join.isOn = _freeJoin;
		_approve_join.isOn = !_freeJoin;

		if ( _joinoption_coroutine == null ) {
			_free_join.interactable = _IsMaster();
			_approve_join.interactable = _IsMaster();
		}

		// Only the guild master may edit; other members see the values read-only.
		_notice_change_button.interactable = _IsMaster();
		_introdution_change_button.interactable = _IsMaster();
		_limit_level_inputField.interactable = _IsMaster();
		
		_noticeInput.text = _player_guildInfo.p_Guild_notice;
		_introInput.text = _player_guildInfo.p_Guild_introduce;
		_limit_level_inputField.text = _player_guildInfo.p_limit_level.ToString();

		// Name change is enabled only while the player holds at least one of the item configured
		// as the guild-name change item.
		var item = fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey(fcSingleton<fcDataManager>.Instance._other_data._guildName_ChangeItemKey);
		if (item != null && item._value > 0)
		{
			_name_change_btn.interactable = true;
		}
		else
		{
			_name_change_btn.interactable = false;
		}
	}

	bool _IsMaster() {
		return fcSingleton<fcGuildManager>.Instance.p_Player_memberInfo.p_isMaster;
	}

	protected override void _CloseWindow() {
		base._CloseWindow();
	}

	void _OnClick_NameChange()
	{
		fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_ChangeNickName, fcUI_ChangeNickName.ChangeType.GuildName_Change, fcE_Canvas_SortOrder.TopUI);
	}

	/// <summary>
	/// Input that byte.TryParse rejects, such as text, negatives or values above 255, is dropped
	/// with no request or message. A parsed value above the maximum player level shows an error and
	/// resets the field to the guild's current limit. For example, 90 with a maximum of 80 shows
	/// the error with {Level} replaced by 80. Zero passes and is sent.
	/// </summary>
	void _SendLimitLevel(string strlevel)
	{
		byte level = 0;
		if (byte.TryParse(strlevel, out level))
		{
			if (level > fcSingleton<fcDataManager>.Instance._other_data._playerLevelMax)
			{
				var msg = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Option_Join_Condition_Err1", true);
				msg = msg.Replace("{Level}", fcSingleton<fcDataManager>.Instance._other_data._playerLevelMax.ToString());
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(msg, fcE_MESSAGEBOX_TYPE.OK, null, 0f, string.Empty);

				_limit_level_inputField.text = _player_guildInfo.p_limit_level.ToString();
				return;
			}
			
			fcNetManagerExtend.Send(new fcPacket_SetGuildJoinLimitLevelReq() { limit_level = level }, false, 10f);
		}
	}

	/// <summary>
	/// Saves the current notice before editing so that _BindFunction can restore it. The text is
	/// assigned again after activation, and the caret moves to the end.
	/// </summary>
	void _OnClick_NoticeChange() {
		_prev_notice = _noticeInput.text;

		_noticeInput.ActivateInputField();
		_noticeInput.text = _prev_notice;
		_noticeInput.MoveTextEnd(true);
	}

	/// <summary>
	/// Same steps as _OnClick_NoticeChange, for the introduction.
	/// </summary>
	void _OnClick_IntroChange() {
		_prev_intro = _introInput.text;

		_introInput.ActivateInputField();
		_introInput.text = _prev_intro;
		_introInput.MoveTextEnd(true);
	}

	void _SendJoinOption() {
		// Sends the mode as a byte: auto join when _freeJoin is true, approval otherwise. It then
		// starts the cooldown.
		fcNetManagerExtend.Send( new fcPacket_SetGuildJoinOptionReq() { guild_join_option = _freeJoin == true ? (byte)GUILD_JOIN_OPTION.GJO_AUTO : (byte)GUILD_JOIN_OPTION.GJO_APPROVAL }, false, 10f );
		_joinoption_coroutine = StartCoroutine( _SendJoinOptionDelay() );
	}

	/// <summary>
	/// Disables both toggles for SEND_DELAY seconds, then sets them from master rights and clears
	/// the coroutine reference.
	/// </summary>
	IEnumerator _SendJoinOptionDelay() {
		_free_join.interactable = false;
		_approve_join.interactable = false;
		yield return new WaitForSeconds( SEND_DELAY );

		_free_join.interactable = _IsMaster();
		_approve_join.interactable = _IsMaster();
		_joinoption_coroutine = null;
	}

	/// <summary>
	/// Switching the group turns one toggle off and the other on. The off event is ignored, so one
	/// switch sends one request.
	/// </summary>
	void _OnSelect_AutoJoin( bool isOn ) {
		if ( isOn == false ) {
			return;
		}

		_freeJoin = true;
		_SendJoinOption();
	}

	void _OnSelect_ApproveJoin( bool isOn ) {
		if ( isOn == false ) {
			return;
		}

		_freeJoin = false;
		_SendJoinOption();
	}

	/// <summary>
	/// The parameter is not read; the request uses the editor's current text, which is also stored
	/// in fcGuildManager as the pending notice. CopyTo writes those characters into the packet's
	/// guild_notice array starting at index 0.
	/// </summary>
	void _SendNoticeChange( string notice ) {
		fcSingleton<fcGuildManager>.Instance.p_To_change_notice_str = _noticeInput.text;

		fcPacket_SetGuildNoticeReq req = new fcPacket_SetGuildNoticeReq();
		_noticeInput.text.CopyTo( 0, req.guild_notice, 0, _noticeInput.text.Length );
		fcNetManagerExtend.Send( req, false, 10f );

		StartCoroutine( _SendNoticeDelay() );
	}

	/// <summary>
	/// Sets the button back to interactable after SEND_DELAY seconds.
	/// </summary>
	IEnumerator _SendNoticeDelay() {
		_notice_change_button.interactable = false;
		yield return new WaitForSeconds( SEND_DELAY );
		_notice_change_button.interactable = true;
	}

	/// <summary>
	/// Same flow as _SendNoticeChange, for the introduction, stored as the pending intro.
	/// </summary>
	void _SendIntroChange( string intro ) {
		fcSingleton<fcGuildManager>.Instance.p_To_change_intro_str = _introInput.text;

		fcPacket_SetGuildIntroduceReq req = new fcPacket_SetGuildIntroduceReq();
		_introInput.text.CopyTo( 0, req.guild_introduce, 0, _introInput.text.Length );
		fcNetManagerExtend.Send( req, false, 10f );

		StartCoroutine( _SendIntroDelay() );
	}

	IEnumerator _SendIntroDelay() {
		_introdution_change_button.interactable = false;
		yield return new WaitForSeconds( SEND_DELAY );
		_introdution_change_button.interactable = true;
	}
}

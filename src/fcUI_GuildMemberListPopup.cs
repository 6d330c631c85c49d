/*
 * Shows the player's guild member list, with leave and management controls. It binds to the
 * Guild_Member_Update notification, caches the player's guild and member info in OnAwake, and then
 * closes itself. _OpenUI refuses to open without a cached guild. Each open starts out of
 * management mode and rebuilds the scroll list. The management button toggles _management, passes
 * it to the group and its visible rows, and switches the button label. A member update re-reads
 * the cached info, resets the mode and decides whether the management button is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class fcUI_GuildMemberListPopup : fcUI_PopupBase
{
	#region For Inspector
	[SerializeField]
	fcUIButton _exit_button;
	[SerializeField]
	fcUIButton _cover_exit_button;
	[SerializeField]
	fcUIButton _secession_button;
	[SerializeField]
	fcUIButton _management_button;
	[SerializeField]
	Text _title_guild_name;
	[SerializeField]
	Text _secession_button_lable;
	[SerializeField]
	Text _management_button_lable;
	[SerializeField]
	Text _member_count_lable;
	[SerializeField]
	fcUI_ScrollRect _scroll;
	[SerializeField]
	fcUI_GuildMemberGroupItem _groupItem;
	#endregion
	
	#region Enumeration
	public enum fcE_MemberButtonType
	{
		None = 0,
		ManageMent,
		Join,
		Count,
	}
	#endregion
	
	#region Value
	/// <summary>
	/// Read from the guild manager only in OnAwake and in _OnNotify_MemberUpdate. _OpenUI relies on
	/// this cached value.
	/// </summary>
	fcGuildInfo _player_guildInfo;
	fcGuildMemberInfo _player_guildMemberInfo;
	
	bool _management = false;
	#endregion

	#region Properties
	/// <summary>
	/// 생성된 UI의 종류 리턴
	/// </summary>
	public override fcE_UI_Type p_ui_type
	{
		get { return fcE_UI_Type.Popup_Hero_Lobby_Guild_Memeber ; }
	}
	#endregion

	/// <summary>
	/// Notify 이벤트 바인드
	/// </summary>
	protected override void _Inner_Bind()
	{
		this.Bind<fcSyncSendInfo_Basic>( fcE_SyncSpecific.Guild_Member_Update, _OnNotify_MemberUpdate);
	}
	
	/// <summary>
	/// Notify 이벤트 Unbind
	/// </summary>
	protected override void _Inner_UnBind()
	{
		this.UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Guild_Member_Update, _OnNotify_MemberUpdate);
	}
	/// <summary>
	/// ui 컴포넌트 세팅 초기화
	/// </summary>
	protected override void OnAwake()
	{
		_exit_button.onClick.AddListener(_CloseWindow);
		_cover_exit_button.onClick.AddListener(_CloseWindow);
		_secession_button.onClick.AddListener(_OnClick_Secession);
		_management_button.onClick.AddListener(_OnClick_Management);

		_secession_button_lable.text    = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Member_Secession");
		_management_button_lable.text   = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Member_Management");


		_player_guildInfo 			= fcSingleton<fcGuildManager>.Instance.p_Player_guild;
		_player_guildMemberInfo		= fcSingleton<fcGuildManager>.Instance.p_Player_memberInfo;
		
		if(_player_guildInfo != null)
		{
			_UpdatePanelInfo();
		}
		
		_CloseWindow();
	}

	protected override void _OpenUI( object param = null )
	{	
		// Without a cached guild the popup stays closed.
		if( _player_guildInfo == null)
			return;		
		
		base._OpenUI();
						
		// Every open starts out of management mode, whatever state it was closed in.
		_management = false;
		_UpdateScrollItem();
		_ChangeMenagement();		
	}
	void _UpdatePanelInfo()
	{
		if(_player_guildInfo == null)
			return;
		
		_title_guild_name.text      = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Main_GuildMember");
		_member_count_lable.text = _player_guildInfo.p_Member_count_string;		
	}

	void _OnClick_Secession()
	{		
		fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Leave_Help"),
									   					 fcE_MESSAGEBOX_TYPE.OKCANCEL,
									   					 ( fcE_MESSAGEBOX_CONFIRM_TYPE type ) => {
															if( type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
															{
																fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.LeaveGuildReq();
															}
																								   });
	}

	void _OnClick_Management()
	{
		_management = !_management;
		_ChangeMenagement();		
	}

	void _UpdateScrollItem()
	{		
		// Positions are reset before the content is resized and the rows are refilled.
		ResetMovePosition();		
		
		if(_scroll)
		{
			//스크롤바 사이즈 최신화.
			_scroll.UpdateContentObjectSize(_groupItem, fcSingleton<fcGuildManager>.Instance.p_Guild_members.Count, 1.0f);
		}

		if(_groupItem)
		{
			//스크롤 아이템.
			_groupItem.RefreshGuildList( fcSingleton<fcGuildManager>.Instance.p_Guild_members, _management );		
		}
	}

	void _ChangeMenagement()
	{
		// Rows are switched only while the popup is active, but the button label below is updated
		// either way.
		if(_groupItem && IsActive)
		{
			_groupItem.SetManagement(_management);
			_groupItem.lstGuildMemberItem.ForEach((fcUI_GuildMemberItem x) => x.SetManageMent_Mode(_management));
		}

		string button_text = string.Empty;
		// While managing, the button offers the back text; otherwise it offers the management
		// text.
		if(_management)
		{
			button_text = "UI_Guild_Back";
		}
		else
		{
			button_text = "UI_Guild_Member_Management";
		}

		_management_button_lable.text   = fcSingleton<fcGameText>.Instance.GetText(button_text);

	}

	void _OnNotify_MemberUpdate(fcSyncSendInfo_Basic sendInfo)
	{
		// The list is rebuilt only when visible, but the cached info, panel text and mode are
		// always refreshed.
		if(gameObject.activeInHierarchy)
			_UpdateScrollItem();

		_player_guildMemberInfo = fcSingleton<fcGuildManager>.Instance.p_Player_memberInfo;
		_player_guildInfo = fcSingleton<fcGuildManager>.Instance.p_Player_guild;
		_UpdatePanelInfo();
		_management = false;
		_ChangeMenagement();
		// Only the guild master sees the management button; it stays hidden when the player has no
		// member info.
		_management_button.SetActive(_player_guildMemberInfo != null && _player_guildMemberInfo.p_isMaster);
	}

	/// <summary>
	/// Resets both the scroll rect and the group's own position. Either one may be unassigned, so
	/// each is checked on its own.
	/// </summary>
	void ResetMovePosition()
	{
		if(_scroll)
		{
			_scroll.ResetMovePosition();
		}
		if(_groupItem)
		{
			_groupItem.ResetPosition();
		}
	}
}

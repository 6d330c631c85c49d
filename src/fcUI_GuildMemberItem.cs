/*
 * Draws one guild member row and handles the actions a player can take on that member. _OnAwake
 * sets fixed labels, wires every button and hides the management and join panels. SetData,
 * UpdateItem and Refresh redraw the text and return the row to normal mode. SetManageMent_Mode
 * chooses the visible buttons from the mode and from whether the member is the master, the player
 * themselves, an existing friend or a join requester. SetData must have stored a member before
 * Refresh or SetManageMent_Mode run, because both read _memberinfo directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_GuildMemberItem : ScrollItem
{
	#region For Inspector
	[SerializeField]
	Text        _master_lable;
	[SerializeField]
	Text        _submaster_lable;

	[SerializeField]
	Text        _level;
	[SerializeField]
	Text        _userId;
	[SerializeField]
	Text        _point;
	[SerializeField]
	Text        _timeText;

	[SerializeField]
	fcUIButton _visit_button;
	[SerializeField]
	fcUIButton _fight_arena_button;
	[SerializeField]
	fcUIButton _assign_master_button;
	[SerializeField]
	fcUIButton _kick_out_button;
	[SerializeField]
	fcUIButton _accept_join_button;
	[SerializeField]
	fcUIButton _reject_join_button;
	[SerializeField]
	fcUIButton _addFriend_button;

	#endregion


	#region Val

	/// <summary>
	/// Found by child name under _point in _OnAwake, not assigned in the Inspector.
	/// </summary>
	Image        _point_icon;
	Image        _point_iconBg;

	fcGuildMemberInfo _memberinfo = null;

	#endregion

	#region Properties

	public fcGuildMemberInfo p_Memberinfo
	{
		get { return _memberinfo;}
	}

	#endregion


	protected override void _OnAwake()
	{
		base._OnAwake();

		_master_lable.text 			= fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Master");
		_submaster_lable.text 			= fcSingleton<fcGameText>.Instance.GetText("UI_Guild_SubMaster");
		

		_visit_button.onClick.AddListener(( ) => _OnClick_Visit() );
		_fight_arena_button.onClick.AddListener(( ) => _OnClick_Figth() );
		_assign_master_button.onClick.AddListener(() => _OnClick_AssignMaster() );
		_kick_out_button.onClick.AddListener(     () => _OnClick_KickOut() );
		_accept_join_button.onClick.AddListener(  () => _OnClick_AcceptJoin() );
		_reject_join_button.onClick.AddListener(  () => _OnClick_RejectJoin() );
		_addFriend_button.onClick.AddListener(  () => _OnClick_addfriend() );

		// Both panels start hidden; only SetManageMent_Mode shows them again.
		_assign_master_button.transform.parent.gameObject.SetActive(false);
		_accept_join_button.transform.parent.gameObject.SetActive(false);

		_point_icon = fcUIUtil.FindComponent<Image>(_point.gameObject, "GuildPoint_Icon");
		_point_iconBg = fcUIUtil.FindComponent<Image>(_point.gameObject, "GuildPointBG");
		
		// The sub-master label is hidden here, and nothing in this class shows it again.
		_submaster_lable.transform.parent.gameObject.SetActive(false);
	}


	public void SetData(fcGuildMemberInfo memberinfo)
	{
		// A null member, for example when UpdateItem finds no match, leaves the row showing its
		// previous member.
		if( memberinfo == null)
			return;

		_memberinfo = memberinfo;
		
		_RefreshText();
		SetManageMent_Mode(false);
	}

	public void Refresh()
	{
		_RefreshText();
		SetManageMent_Mode(false);
	}

	private void _RefreshText()
	{
		_userId.text 		= _memberinfo.p_player_name;
		_level.text 		= _memberinfo.p_Level.ToString();
		
		
		
		// Join requesters show a request label instead of points and no time text. The point icons
		// below are hidden for them too.
		if( _memberinfo.p_isRequestUser )
		{			
			_point.text 		= fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Option_Join_RequestUser");
			_timeText.text = string.Empty;
		}
		else
		{
			string point_string = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Point");
			point_string = point_string.Replace("{Value}", _memberinfo.p_Point.ToString());
			_point.text 		= point_string;
			_timeText.text 	= _memberinfo.p_Time_desc;
		}

		_point_icon.enabled	  = !_memberinfo.p_isRequestUser;
		_point_iconBg.enabled = !_memberinfo.p_isRequestUser;

		// The master label's parent is visible only on the master's row.
		_master_lable.transform.parent.gameObject.SetActive(_memberinfo.p_isMaster);
	}

	public void SetManageMent_Mode(bool modeOn)
	{
		// On the master's row, turning management on is ignored, so its buttons stay as they were.
		// Turning it off still runs the rest of the method.
		if(_memberinfo.p_isMaster && modeOn)
		{
			return;
		}
		_visit_button.gameObject.SetActive(!modeOn);
		// Fighting is hidden in management mode and on the player's own row.
		_fight_arena_button.gameObject.SetActive(!modeOn && p_Memberinfo.p_Player_no != fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.player_no);
		// Add-friend is hidden on the player's own row and, just below, for anyone already in the
		// friend list, whatever the mode.
		_addFriend_button.gameObject.SetActive(p_Memberinfo.p_Player_no != fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.player_no);
		if(_addFriend_button.gameObject.activeSelf)
		{
			BuddyInfo buddyInfo = fcSingleton<fcPlayerInfo>.Instance.p_community_info.GetBuddyInfo(fcE_Buddy_Type.Friend, p_Memberinfo.p_Player_no);
			_addFriend_button.gameObject.SetActive(buddyInfo == null);
		}
		// The assign-master panel follows the mode, but a join requester always gets the
		// accept/reject panel instead, even outside management mode.
		_assign_master_button.transform.parent.gameObject.SetActive(modeOn);

		if(_memberinfo.p_isRequestUser)
		{
			_assign_master_button.transform.parent.gameObject.SetActive(false);
			_accept_join_button.transform.parent.gameObject.SetActive(true);
		}
		else
		{
			_accept_join_button.transform.parent.gameObject.SetActive(false);
		}
	}

	//방문하기
	void _OnClick_Visit()
	{
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.GetPlayerDetailInfoReq(p_Memberinfo.p_Player_no, 0);
	}

	//대전하기
	void _OnClick_Figth()
	{
		// A friendly fight needs the Buddy content to be open. Otherwise the message box shows
		// that content's level description.
		bool open_conditon = fcSingleton<fcPlayerInfo>.Instance.IsOpenContents(CONTENT_TYPE.Buddy);
		
		if( open_conditon == false )
		{
			//아직 사용 불가.
			fcOtherData.fcOpenContentsLevel level_info = fcSingleton<fcDataManager>.Instance._other_data.GetOpenContentLevel(CONTENT_TYPE.Buddy);
			
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(level_info.GetDesc());	
			return; 
		}

		// If the deck check fails, this method returns without showing a message of its own.
		if(fcSingleton<fcPlayerInfo>.Instance.CheckStageEnterDeckCount(StageType.Buddy, (int)HeroDeckType.Arena) == false )
		{
			return;
		}

		string message = fcSingleton<fcGameText>.Instance.GetText("UI_Friendly_Arena_Success");

		fcSingleton<fcUIManager>.Instance.ShowMessageBox(message.Replace("{Value}", p_Memberinfo.p_player_name),
													    fcE_MESSAGEBOX_TYPE.OKCANCEL,
									   					( fcE_MESSAGEBOX_CONFIRM_TYPE type ) => {
														if( type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
														{        
															  // The player's own guild name is read from the guild
															  // manager when OK is pressed.
															  fcSingleton<fcNetManager>.Instance.m_packetHandler_Arena.StartBattleBuddyReq( 
																p_Memberinfo.p_Player_no, 
																p_Memberinfo.p_player_name,
																fcSingleton<fcGuildManager>.Instance.p_Player_guild.p_Name 
																);
				
														
														}
			    });
	}
	
	//길드장 권한 주기
	void _OnClick_AssignMaster()
	{
		string message = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Mandate");
		fcSingleton<fcUIManager>.Instance.ShowMessageBox(message.Replace("{Name}",p_Memberinfo.p_player_name),
													   	 fcE_MESSAGEBOX_TYPE.OKCANCEL,
													   	 ( fcE_MESSAGEBOX_CONFIRM_TYPE type ) => {
															if( type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
															{
																// The target member is stored on the guild manager
																// before the grade change request that makes them
																// master is sent.
																fcSingleton<fcGuildManager>.Instance.p_ToMasterMemberInfo = p_Memberinfo;
																fcNetManagerExtend.Send(new fcPacket_ChangeGuildMemberGradeReq{ to_player_no = p_Memberinfo.p_Player_no, to_guild_member_grade = (int)GUILD_MEMBER_GRADE.GMG_MASTER }, false, 10f);
															}
																								   });
	}

	//길드원 내보내기.
	void _OnClick_KickOut()
	{
		string message = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Secede_Ask");
		message = message.Replace("{Name}",p_Memberinfo.p_player_name);


		fcSingleton<fcUIManager>.Instance.ShowMessageBox(message,
													   	 fcE_MESSAGEBOX_TYPE.OKCANCEL,
													   	 ( fcE_MESSAGEBOX_CONFIRM_TYPE type ) => {
															if( type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
															{
																// Removing a member goes through SecedeGuild with
																// that member's player number.
																fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.SecedeGuild(p_Memberinfo.p_Player_no);															
															}
																								   });

	}


	//길드 입단 수락.
	void _OnClick_AcceptJoin()
	{	
		//길드 입단 수락  모든인원 가능.
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.AcceptGuildReq(p_Memberinfo.p_Player_no);
	}

	//길드 입단 거부.
	void _OnClick_RejectJoin()
	{
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.RejectGuildReq(p_Memberinfo.p_Player_no);
	}

	void _OnClick_addfriend()
	{
		fcSingleton<fcUIManager>.Instance.ShowSystemMessageBosFromGameText("UI_FriendPopup_Do_Request_Friend",
													   	 fcE_MESSAGEBOX_TYPE.OKCANCEL,
													   	 ( fcE_MESSAGEBOX_CONFIRM_TYPE type ) => {
															if( type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
															{
																
																// The member is added to the local chat friend list
																// before the buddy request is sent.
																fcSingleton<fcPlayerInfo>.Instance.p_community_info.AddChatFriendPlayer(p_Memberinfo.p_Player_no);
																fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.DoRequestBuddyReq(p_Memberinfo.p_Player_no);

															}
																								   });
	}

	/// <summary>
	/// key is the player number that fcUI_GuildMemberGroupItem stored for this scroll index.
	/// </summary>
	public override void UpdateItem(ulong key)
	{
		fcGuildMemberInfo memberinfo = fcSingleton<fcGuildManager>.Instance.FindGuildMemberInfo( key )	;
		SetData(memberinfo);
	}
}

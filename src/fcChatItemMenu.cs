/*
 * Popup opened on a chat message, offering actions against its sender: friend request, whisper,
 * block list and ranking, plus, for admins, a chat ban and a contact-ban popup. OnAwake binds
 * every button and localized label once. _OpenUI takes the fcChatItemUIInfo parameter and shows or
 * hides buttons by the local player's auth level. Each action reads _currentUIInfo, so it relies
 * on _OpenUI having stored one; most go through an OK/Cancel message box before sending a request
 * through the community packet handler.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;


public class fcChatItemMenu : fcUI_PopupBase, fcI_AutoSetUIComp
{
    #region Enum
    /// <summary>
    /// Sub-messages routed through _BindFunction. Only Close has a handler, and Count marks the
    /// size.
    /// </summary>
    public enum fcE_Sub_Type
    {
        Close,        
        Count,
    }
    #endregion

    #region Variable
    [fcUIAttrAutoSetUICompAttribute("CoverImage", "")]
    private fcUIButton _coverClose                      = null;

    [fcUIAttrAutoSetUICompAttribute("PlayerNameText", "PlayerName")]
    private Text PlayerName_label                       = null;

    [fcUIAttrAutoSetUICompAttribute("Btn_FriendRequest", "")]
    private fcUIButton _addFriend                       = null;

    [fcUIAttrAutoSetUICompAttribute("Text", "Btn_FriendRequest")]
    private Text _addFriend_label                       = null;

    [fcUIAttrAutoSetUICompAttribute("Btn_ShowRank", "")]
    private fcUIButton _showRank                        = null;

    [fcUIAttrAutoSetUICompAttribute("Text", "Btn_ShowRank")]
    private Text _showRank_label                        = null;

    [fcUIAttrAutoSetUICompAttribute("Btn_Whisper", "")]
    private fcUIButton _sendwhisper                     = null;

    [fcUIAttrAutoSetUICompAttribute("Text", "Btn_Whisper")]
    private Text _sendwhisper_label                     = null;

    [fcUIAttrAutoSetUICompAttribute("Btn_AddBlackList", "")]
    private fcUIButton _addBlackList                    = null;

    [fcUIAttrAutoSetUICompAttribute("Text", "Btn_AddBlackList")]
    private Text _addBlackList_label                    = null;

    [fcUIAttrAutoSetUICompAttribute("Btn_BanUser", "")]
    private fcUIButton _blockChatting                   = null;

    [fcUIAttrAutoSetUICompAttribute("Text", "Btn_BanUser")]
    private Text _blockChatting_label                   = null;

    [fcUIAttrAutoSetUICompAttribute("Btn_BanChat", "")]
    private fcUIButton _contactbanUser                  = null;

    [fcUIAttrAutoSetUICompAttribute("Text", "Btn_BanChat")]
    private Text _contactbanUser_label                  = null;

    /// <summary>
    /// Set by _OpenUI and read by every click handler; it describes the message the popup was
    /// opened for.
    /// </summary>
    private fcChatItemUIInfo _currentUIInfo             = null;
    #endregion

    #region Property
    public override fcE_UI_Type p_ui_type               { get{ return fcE_UI_Type.Popup_Common_ChatItemMenu; } }
    #endregion


    #region Functions
    protected override void OnAwake()
    {        
        base.OnAwake();
        _coverClose.onClick.AddListener(_CloseWindow);
        _addFriend.onClick.AddListener(_OnClick_addfriend);
        _sendwhisper.onClick.AddListener(_OnClick_sendwisper);
        _addBlackList.onClick.AddListener(_OnClick_addBlackList);
        _showRank.onClick.AddListener(_OnClick_ShowRank);
        _blockChatting.onClick.AddListener(_OnClick_blockChatting);
        _contactbanUser.onClick.AddListener(_OnClick_contactBanUser);

        _addFriend_label.text = fcSingleton<fcGameText>.Instance.GetText("UI_ChatMenu_AddFriend");       
        _sendwhisper_label.text = fcSingleton<fcGameText>.Instance.GetText("UI_ChatMenu_Sendwhisper");       
        _addBlackList_label.text = fcSingleton<fcGameText>.Instance.GetText("UI_ChatMenu_AddBlackList");        
        _showRank_label.text = fcSingleton<fcGameText>.Instance.GetText("UI_ChatMenu_ShowRank");      
        _blockChatting_label.text = fcSingleton<fcGameText>.Instance.GetText("UI_ChatMenu_BlockChatting");

        _contactbanUser_label.text = fcSingleton<fcGameText>.Instance.GetText("UI_ChatMenu_ContactbanUser");

        
    }

    protected override void _OpenUI(object param)
    {
        base._OpenUI(param);
        _currentUIInfo = param as fcChatItemUIInfo;
        // A parameter that is not an fcChatItemUIInfo closes the popup at once, so the popup is
        // not left open without info.
        if(_currentUIInfo == null)
        {
            _CloseWindow();
            return;
        }

        _SetUI(fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.authlevel == AUTH_LEVEL.Admin);
    }

    protected override void _CloseWindow()
    {                
        base._CloseWindow();
    }
    
    /// <summary>
    /// Admins see the ban and contact-ban buttons but not friend request, and other players see the
    /// reverse. Whisper, block list and ranking are shown to everyone.
    /// </summary>
    private void _SetUI(bool admin)
    {
        PlayerName_label.text = _currentUIInfo.p_Sender_name;

        _addFriend.SetActive(!admin);   //   거절당을 위험이 있다. (테스트 하기가 어렵다)
        _sendwhisper.SetActive(true);
        _addBlackList.SetActive(true);
        _showRank.SetActive(true);
        _blockChatting.SetActive(admin);
        _contactbanUser.SetActive(admin);       // 클라에서 막아 버리자 
    }
    
    //   친구 요청
    private void _OnClick_addfriend()
    {
        fcSingleton<fcUIManager>.Instance.ShowSystemMessageBosFromGameText("UI_FriendPopup_Do_Request_Friend", fcE_MESSAGEBOX_TYPE.OKCANCEL, (fcE_MESSAGEBOX_CONFIRM_TYPE type) =>
        {
            // On OK, the friend is recorded in the local community info before the request is
            // sent. Cancel does nothing.
            if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK) 
            {
                fcSingleton<fcPlayerInfo>.Instance.p_community_info.AddChatFriendPlayer(_currentUIInfo.Sender_player_No);
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.DoRequestBuddyReq(_currentUIInfo.Sender_player_No);
            }
        });
    }

    private void _OnClick_sendwisper()
    {
        // Self-whisper is detected by comparing display names, not player numbers. The popup
        // closes only in this case and stays open after a normal request.
        if (_currentUIInfo.p_Sender_name == fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.name)
        {
            fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Chat_Whisper_Error2"), fcE_MESSAGEBOX_TYPE.OK);
            _CloseWindow();
            return;
        }
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.GetChatPlayerInfoReq(_currentUIInfo.p_Sender_name);
	}
	
	private void _OnClick_addBlackList()
	{
		// {name} in the localized prompt becomes the sender name. On OK, the true flag asks to add
		// the block, and the popup stays open whichever button is pressed.
		string wtext = fcSingleton<fcGameText>.Instance.GetText("UI_ChatMenu_AddBlackList_Desc1");
		wtext = wtext.Replace("{name}", _currentUIInfo.p_Sender_name);
		
		// 차단에 대한 질문 팝업을 띄운다.
		fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(wtext, fcE_MESSAGEBOX_TYPE.OKCANCEL, (fcE_MESSAGEBOX_CONFIRM_TYPE type) =>
		{
			if(type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
			{
				//네트워크 BlacklistAdd 처리
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.SetChatBlockPlayerReq(_currentUIInfo.Sender_player_No, _currentUIInfo.p_Sender_name, true);
				// 이 다음 인포메이션 메세지 ==> 이건 네트워크에서 처리가 된다.
			}
		});
	}

    private void _OnClick_blockChatting()
    {
        // The prompt joins two localized texts, then fills {name} with the sender and {value} with
        // the configured restriction keep time, the same value sent in the ban request.
        string wtext = fcSingleton<fcGameText>.Instance.GetText("UI_ChatMenu_BlockChatting_Desc1")
                     + fcSingleton<fcGameText>.Instance.GetText("UI_ChatMenu_BlockChatting_Desc2");
        wtext = wtext.Replace("{name}", _currentUIInfo.p_Sender_name);
        wtext = wtext.Replace("{value}", fcSingleton<fcDataManager>.Instance._other_data.p_ChatRestriction._restriction_KeepTime.ToString());

        fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(wtext, fcE_MESSAGEBOX_TYPE.OKCANCEL, (fcE_MESSAGEBOX_CONFIRM_TYPE type) =>
        {
            if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.SetChatBanReq(_currentUIInfo.Sender_player_No, fcSingleton<fcDataManager>.Instance._other_data.p_ChatRestriction._restriction_KeepTime);
            }
            // The popup closes whether OK or Cancel was chosen.
            _CloseWindow();
        });
    }

    private void _OnClick_contactBanUser()
    {
        // Passes the same info object to the contact-ban popup, opened in the chatting sort order.
        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_ChatItemMenu_ContactBanUser, _currentUIInfo, fcE_Canvas_SortOrder.Chatting);
    }

	private void _OnClick_ShowRank()
	{
        // Sends a ranking request for the sender's player number without asking for confirmation.
        fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.GetChatPlayerRankingInfoReq(_currentUIInfo.Sender_player_No);
	}

    protected override void _BindFunction(fcUIMessage_Basic ui_info )
    {
        fcE_Sub_Type sub_type = (fcE_Sub_Type)ui_info._sub_type;
        switch(sub_type)
        {            
            case fcE_Sub_Type.Close :     _CloseWindow();                        break;
        }        
    }
    #endregion
}

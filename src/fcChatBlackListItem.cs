/*
 * One row of the chat block list: it shows the blocked user's name and, after OK on a confirmation
 * box, asks the server to lift the block. Awake fills the attribute-tagged UI fields by reflection
 * and binds the button; SetData then supplies the row's info.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class fcChatBlackListItem : MonoBehaviour, fcI_AutoSetUIComp
{
	
	[fcUIAttrAutoSetUICompAttribute("UserIDText", "")]
	private Text _userId = null;
	
	
	
	[fcUIAttrAutoSetUICompAttribute("Btn_Unblock", "")]
	private fcUIButton _unblockBtn;
	
	[fcUIAttrAutoSetUICompAttribute("Text", "Btn_Unblock")]
	private Text _unblock_label;
	
	
	fcBlackListItemInfo _blacklistInfo;
	
	private void Awake()
    {        
        fcUIUtil.Reflection_UI_AutoSetComp<fcChatBlackListItem>(gameObject, this);
		_unblockBtn.onClick.AddListener(_OnClick_UnBlock);
		
		
		_unblock_label.text = fcSingleton<fcGameText>.Instance.GetText("UI_ChatMenu_AddBlackList_Desc4");
	}
	
	
	public void SetData(fcBlackListItemInfo info)
	{
		_blacklistInfo = info;
		
		
		// A null info is stored, but the label keeps showing the previous name.
		if(_blacklistInfo == null)
			return;
			
		_SetUI();
	}
	
	private void _SetUI()
	{
		
		_userId.text = _blacklistInfo.p_UserName;
	}
	
	private void _OnClick_UnBlock()
	{
		string wtext = fcSingleton<fcGameText>.Instance.GetText("UI_ChatMenu_AddBlackList_Desc5");
		wtext = wtext.Replace("{name}", _blacklistInfo.p_UserName);
		
		
		// The callback reads _blacklistInfo when OK is pressed, so it uses the row's data at that
		// moment. The false flag sends an unblock, where the chat menu sends true to block.
		fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(wtext, fcE_MESSAGEBOX_TYPE.OKCANCEL,(fcE_MESSAGEBOX_CONFIRM_TYPE type) =>
		{
			if(type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.SetChatBlockPlayerReq(_blacklistInfo.p_PlayerNo, _blacklistInfo.p_UserName, false);
			}

		});
	}
	
	
	
}

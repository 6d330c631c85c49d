/*
 * Popup in which the player enters another player's name as a recommender. The fields are tagged
 * with child names for the auto-set attribute. OnAwake wires the buttons, fills the localized
 * texts and shows the first reward of the invite reward group. Confirming sends the name to the
 * server, unless the player has already recommended someone or entered their own name.
 * _BindFunction handles the Refresh and Close messages.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_RecommendPlayerPopup : fcUI_PopupBase, fcI_AutoSetUIComp 
{
	public enum fcE_Sub_Type
	{
		Refresh,
		Close,
	}
	
#region Component
	[fcUIAttrAutoSetUIComp("CoverImage")]
	fcUIButton _coverX;
	
	[fcUIAttrAutoSetUIComp("Button_X")]
	fcUIButton _X_Close;

	[fcUIAttrAutoSetUIComp("Main")]
	GameObject _mainObject;

	[fcUIAttrAutoSetUIComp("Input")]
	InputField _recommend_InputField;

	[fcUIAttrAutoSetUIComp("DescText")]
	Text _desc;

	[fcUIAttrAutoSetUIComp("Btn_OK")]
	fcUIButton _confirm_btn;

	[fcUIAttrAutoSetUIComp("Text", "Btn_OK")]
	Text _confirm_Text;

	[fcUIAttrAutoSetUIComp("Icon")]
	Image _rewardIcon; 

	[fcUIAttrAutoSetUIComp("CardAmountText")]
	Text _rewardAmountText;

#endregion

	public override fcE_UI_Type p_ui_type
	{
		get { return fcE_UI_Type.Popup_RecommendPlayer; }
	}

	protected override void _Inner_Bind()
	{
	}

	protected override void _Inner_UnBind()
	{
	}

	protected override void OnAwake()
	{
		base.OnAwake ();

		// Both the cover image and the X button close the popup.
		_coverX.onClick.AddListener (_CloseWindow);
		_X_Close.onClick.AddListener (_CloseWindow);
		_confirm_btn.onClick.AddListener (_Onclick_confirm);

		// recommend_inputText 초기페이지 설정
		(_recommend_InputField.placeholder.GetComponent<Text>()).text = fcSingleton<fcGameText>.Instance.GetText("UI_RecommendPlayerPopup_Placeholder");

		// Desc_Text
		_desc.text = fcSingleton<fcGameText>.Instance.GetText("UI_RecommendPlayerPopup_Desc");
		// text /RewardGroupKey 
		System.Collections.Generic.List<fcDataInfoReward> reward_dataList = fcSingleton<fcDataManager>.Instance.GetRewardGroupData ( fcSingleton<fcDataManager>.Instance._other_data.p_InviteRecommendActive_rewardGroupKey );

		// RewardAmount to intValue
		_rewardAmountText.text 	= string.Format ("{0}", reward_dataList [0]._rewardValue);

		// update reward-icon
		_rewardIcon.sprite = fcResourceManager.Load<Sprite> ( fcUIUtil.GetRewardIconName ( reward_dataList [ 0 ] ) );

		// Confirm text
		_confirm_Text.text = fcSingleton<fcGameText>.Instance.GetText ("UI_SYSTEM_Confirm");
	}

	protected override void _OpenUI ( object param = null )
	{
		base._OpenUI ( param );

		// Clears the input on every open, so earlier text never carries over.
		_recommend_InputField.text = string.Empty;
	}

	protected override void _CloseWindow()
	{
		base._CloseWindow ();
	}

	void _Onclick_confirm()
	{
		// A player who has already recommended someone gets no response at all.
		if ( fcSingleton<fcPlayerInfo>.Instance.p_Recommended == true )
		{
			return;
		}

		// A CompareTo result of 0 means the entered name equals the player's own name. In that
		// case a failure message is shown instead of a request.
		if ( fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.name.CompareTo ( _recommend_InputField.text ) == 0 )
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_RecommendPlayer_Fail3"));
			return;
		}
		else
		{
			// InviteRecommend packetSend 
			// Network_Send
			fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_RecommendPlayerReq ( _recommend_InputField.text );
		}
	}

	protected override void _BindFunction ( fcUIMessage_Basic ui_info )
	{
		switch((fcE_Sub_Type)ui_info._sub_type)
		{
			case fcE_Sub_Type.Refresh:
			// A refresh clears the input only while the popup is active.
			if(gameObject.activeSelf == false)
			{
				break;
			}
			_recommend_InputField.text = string.Empty;
			break;

			case fcE_Sub_Type.Close:
			_CloseWindow();
			break;
		}
	}
}

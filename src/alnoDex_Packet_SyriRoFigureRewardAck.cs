/*
 * Handles a figure reward reply. SetData casts the raw result to the packet's result enum. On
 * success Update sends the figure popup message 5; on any other result it shows a box naming the
 * result. It then reopens the figure connect popup on every path.
 */
using UnityEngine;

public class alnoDex_Packet_SyriRoFigureRewardAck : fcGameMessage
{
	fcPacket_SyriRoFigureRewardAck.result_type _result;

	public alnoDex_Packet_SyriRoFigureRewardAck()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		fcPacket_SyriRoFigureRewardAck rewardAck = new fcPacket_SyriRoFigureRewardAck();
		rewardAck.ByteToPacket(pData);

		// A value with no matching enum member still casts, and ToString then yields its number.
		// The default case shows that number.
		_result = (fcPacket_SyriRoFigureRewardAck.result_type)rewardAck.result;
	}
	
	public override bool Update()
	{
		switch(_result)
		{
		case fcPacket_SyriRoFigureRewardAck.result_type.success:
			fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_FigurePopup, 5);
			break;
		case fcPacket_SyriRoFigureRewardAck.result_type.exception:
		case fcPacket_SyriRoFigureRewardAck.result_type.invalid_hero_key:
		case fcPacket_SyriRoFigureRewardAck.result_type.disconnect_web_manager_server:
		case fcPacket_SyriRoFigureRewardAck.result_type.db_error_etc:
		case fcPacket_SyriRoFigureRewardAck.result_type.db_error_cool_time:
		case fcPacket_SyriRoFigureRewardAck.result_type.db_error_duplicate_hero_key:
			// The listed failures and the default case build the same text, so they show identical
			// boxes.
			string strError = "alnoDex_Packet_SyriRoFigureRewardAck - result : " + _result.ToString();
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(strError, fcE_MESSAGEBOX_TYPE.OK);
			break;
		default:
			string strDefault = "alnoDex_Packet_SyriRoFigureRewardAck - result : " + _result.ToString();
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(strDefault, fcE_MESSAGEBOX_TYPE.OK);
			break;
		}

		// 피겨 인식 연결 화면을 연다.
		if(fcBluetoothLE.p_instance != null) fcBluetoothLE.p_instance.SendData("L02");
		// The third argument is true only on success, so a failed reward still reopens the connect
		// popup with false.
		fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_Lobby_FigureConnectPopup, 
			(int)fcE_WorldFigureConnect.Connect,
			(_result == fcPacket_SyriRoFigureRewardAck.result_type.success) ? true : false);
		
		return false;
	}
}

/*
 * Reports a coupon result. SetData keeps the result byte. For 0, Update shows a system box with
 * the success text. Otherwise it shows the general failure text followed by a reason.
 */
using UnityEngine;

public class alnoDex_Packet_UseCouponAck : fcGameMessage
{
	byte			_result;
	
	public alnoDex_Packet_UseCouponAck()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		fcPacket_UseCouponAck info = new fcPacket_UseCouponAck();
		info.ByteToPacket(pData);
		
		_result = info.result;
	}
	
	public override bool Update()
	{
		if(_result == 0)
		{
			fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(
				fcSingleton<fcGameText>.Instance.GetText("UI_Coupon_Success"),
				fcE_MESSAGEBOX_TYPE.OK);
		}
		else
		{
			string strReason = string.Empty;
			
			switch(_result)
			{
			case 1:
				strReason = fcSingleton<fcGameText>.Instance.GetText("UI_Coupon_Fail1");
				break;
			case 2:
				strReason = fcSingleton<fcGameText>.Instance.GetText("UI_Coupon_Fail2");
				break;
			case 3:
				strReason = fcSingleton<fcGameText>.Instance.GetText("UI_Coupon_Fail3");
				break;
			case 4:
				strReason = fcSingleton<fcGameText>.Instance.GetText("UI_Coupon_Fail4");
				break;
			case 100:
				strReason = fcSingleton<fcGameText>.Instance.GetText("UI_Coupon_Fail5");
				break;
			}
			
			// Codes 1 to 4 and 100 add a reason on its own line. For example, result 2 shows the
			// UI_Coupon_Fail text, a line break, then the UI_Coupon_Fail2 text. Any other code
			// shows the general text alone.
			if(strReason != string.Empty)
				strReason = "\n" + strReason;
			
			fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(
				fcSingleton<fcGameText>.Instance.GetText("UI_Coupon_Fail") + strReason,
				fcE_MESSAGEBOX_TYPE.OK);
		}
		
		return false;
	}
}

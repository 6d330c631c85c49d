/*
 * Handles the server reply to breaking jewels. On a nonzero result Update shows a localized
 * failure message with the code appended and stops. Otherwise it removes each listed jewel from
 * player info, rechecks the HasJewel tutorial condition and makes sure a JewelBreak reward info
 * exists. When it has to create that info, it shows a waiting indicator for the reward packet. In
 * the main scene it also notifies the break panel.
 */
using UnityEngine;

public class alnoDex_Packet_BreakJewelAck : fcGameMessage
{
    public fcPacket_BreakJewelAck _ack = new fcPacket_BreakJewelAck();

	public alnoDex_Packet_BreakJewelAck()
	{

	}

	public override void SetData(byte[] pData)
	{
		_ack.ByteToPacket(pData);	
	}

	public override bool Update()
	{
        if (_ack.result != 0)
        {
            string message = fcSingleton<fcGameText>.Instance.GetText("UI_Company_BreakJewel_BreakFailed");
            // For example, result 3 yields the failure text followed by "[3]".
            message += string.Format("[{0}]", _ack.result);

            fcSingleton<fcUIManager>.Instance.ShowMessageBox(message, fcE_MESSAGEBOX_TYPE.OK);

            return false;
        }

        for (var i = 0; i < _ack.jewelNo.Length; i++)
        {
            // Zero entries are empty places in the array and are skipped.
            if (_ack.jewelNo[i] > 0)
            {
                fcSingleton<fcPlayerInfo>.Instance.RemoveJewelInfo(_ack.jewelNo[i]);
            }
        }

        fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.HasJewel);

        fcContentRewardInfo pContentsRewardInfo;
        if (!(fcSingleton<fcUIManager>.Instance.GetContentsRewardInfoList(ContentsRewardType.JewelBreak, out pContentsRewardInfo)))
        {
            pContentsRewardInfo = fcSingleton<fcUIManager>.Instance.CreateContentsRewardInfo(ContentsRewardType.JewelBreak);

            fcUI_WaitingMessageManager.instance.Show(fcPacketType.Packet_RewardAck, 10.0f);
        }

        if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
        {
            fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Npc_BreakJewel, (int)fcUI_Company_BreakJewelPanel.fcE_Sub_Type.BreakJewel, (int)_ack.result);
        }		

		return false;
	}
}

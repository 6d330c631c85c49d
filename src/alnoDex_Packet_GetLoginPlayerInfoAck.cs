/*
 * Finishes the login step once the server answers the player info request. SetData keeps the
 * result code and turns the continue battle byte into a bool. On success Update marks login done
 * and, unless a battle is being resumed, starts a pregame tutorial battle or moves to the main
 * scene. On failure it closes the connection and shows a message holding the code.
 */
using System;

public class alnoDex_Packet_GetLoginPlayerInfoAck : fcGameMessage
{
    private byte _result;
    private bool _is_continue_battle;

    public alnoDex_Packet_GetLoginPlayerInfoAck()
    {
		
    }
	
    public override void SetData(byte[] pData)
    {
	    fcPacket_GetLoginPlayerInfoAck p = new fcPacket_GetLoginPlayerInfoAck();
	    p.ByteToPacket(pData);

        this._result = p.result;
        // Only a byte of exactly 1 means a battle is being resumed; 0 or any other value means it
        // is not.
        this._is_continue_battle = (p.is_continue_battle == 1);
    }

    public override bool Update()
    {
        // The waiting indicator closes before the result is checked, so it goes away on success
        // and failure alike.
        fcUI_WaitingMessageManager.instance.Close();
        if (this._result == 0)
        {
            fcGameManager.loginStep = fcGameManager.LoginStep.Done;

            if (!this._is_continue_battle)
            {
                // A nonzero index selects a pregame stage; its stage key is set as the selected
                // stage before the tutorial start request is sent.
                int _index = fcSingleton<fcTutorialManager>.Instance.CheckPregame();
                if (_index != 0)
                {
                    int _stage_key = fcSingleton<fcDataManager>.Instance._other_data.GetPregameStageKey(_index);
                    fcSingleton<fcBattleManager>.Instance.SetSelectStageKey(_stage_key);
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.StartTutorialReq(_stage_key, _index);
                }
                else
                {
                    fcSingleton<fcGameManager>.Instance.ChangeScene(fcE_GAME_SCENE_TYPE.MainScene);
                }
            }

            // Runs on every success, whether or not a battle is being resumed.
            fcSingleton<fcTutorialManager>.Instance.Init();
        }
        else if (this._result != 0)
        {
            fcSingleton<fcNetManager>.Instance.NetClose(fcE_NetCloseReason.None);
            // The code replaces {Value} in the text, so result 7 shows as 7 in the message.
            string _text = fcSingleton<fcGameText>.Instance.GetText("SYSTEM_LoginPlayerInfo_Failed", true);
            _text = _text.Replace("{Value}", this._result.ToString());
            fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(_text, fcE_MESSAGEBOX_TYPE.OK,null,0f);
            
            return false;
        }

        return false;
    }
}

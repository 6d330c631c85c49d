//필요한 namespace를 추가하는 부분입니다.
using UnityEngine;

//필요한 다른 파일을 지정할 수 있습니다.
//유니티에서 선언해준 타입을 쓸 수 있습니다.
public class fcPacketHandler_Outpost : fcPacketHandler
{
	#region override 함수

	/// <summary>
	/// 외부에서 해당 타입의 패킷을 핸들러에 존재하는지 찾는 함수
	/// </summary>
	public override fcGameMessage FindPacketMessage(fcPacketType eType)
	{
		// Each listed outpost packet type yields a new acknowledgement object, and any other type
		// returns null.
		fcGameMessage pMessage = null;
        switch (eType)
        {
            case fcPacketType.Packet_StartOutpostAck:
                pMessage = new alnoDex_Packet_StartOutpostAck();
                break;
            case fcPacketType.Packet_FinishOutpostAck:
                pMessage = new alnoDex_Packet_FinishOutpostAck();
                break;
            case fcPacketType.Packet_GetOutpostInfoAck:
                pMessage = new alnoDex_Packet_GetOutpostInfoAck();
                break;

            case fcPacketType.Packet_ClearOutpostStepAck:
                pMessage = new alnoDex_Packet_ClearOutpostStepAck();
                break;
        }
		                
		return pMessage;
	}
	#endregion override 함수

	#region 외부 호출 함수 선언
    public bool StartOutpostReq(int stage_key, bool is_restart, int heroDeckIndex, int preset_index, bool continuestep = false )
    {
        fcPacket_StartOutpostReq req = new fcPacket_StartOutpostReq();
        // stage_key is narrowed to ushort, and heroDeckIndex and preset_index to byte, before
        // sending.
        req.stage_key = (ushort)stage_key;
        req.is_restart = is_restart;
        // The auto-play flag and the battle speed type are read from the battle manager at the
        // moment of the call.
        req.is_auto_play = fcSingleton<fcBattleManager>.Instance.isAutoPlay;
        req.hero_deck_index = (byte)heroDeckIndex;
        req.continue_step = continuestep;

		req.preset_index = (byte)preset_index;

        req.battle_speed_type = fcSingleton<fcBattleManager>.Instance.GetBattleSpeedTypeRequest(StageType.Outpost);

        // The continue flag and the talent preset are written to local player state before
        // sending, so they change even if the start is later refused.
        fcSingleton<fcPlayerInfo>.Instance.outpostInfo.is_continued = continuestep;

		fcSingleton<fcPlayerInfo>.Instance.p_talentPointPreset = preset_index;

        fcSingleton<fcNetManager>.Instance.Send(req, true, 10f);
        // Always returns true once the request has been sent.
        return true;
    }

    public void GetOutpostInfoReq()
    {
        fcPacket_GetOutpostInfoReq req = new fcPacket_GetOutpostInfoReq();
        fcSingleton<fcNetManager>.Instance.Send(req, true, 10f);
    }
    #endregion 외부 호출 함수 선언
}

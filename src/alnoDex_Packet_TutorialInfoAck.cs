using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The server sends the list of completed tutorial keys. Keys that are zero are treated as empty
/// slots and dropped.
/// </summary>
public class alnoDex_Packet_TutorialInfoAck : fcGameMessage
{
    List<int> tutorial_key = new List<int>();

    bool _send_complete = false;

    /// <summary>
    /// 튜토리얼을 진행하는 도중 실 사용 데이터를 확인하기 위한 ACK
    /// </summary>
    public alnoDex_Packet_TutorialInfoAck()
    {

    }

    /// <summary>
    /// 데이터 설정
    /// </summary>
    /// <param name="pData"></param>
    public override void SetData(byte[] pData)
    {
        fcPacket_TutorialInfoAck packet = new fcPacket_TutorialInfoAck();
        packet.ByteToPacket(pData);

        // Only the first tutorial_key_cnt entries are read, and the rest of the array is ignored.
        for (int i = 0; i < packet.tutorial_key_cnt; i++)
        {
            if (packet.tutorial_key[i] != 0)
                tutorial_key.Add( packet.tutorial_key[i] );
        }

        // Only the value 1 counts as true. Any other value is false.
        _send_complete = packet.send_complete == 1 ? true : false;
    }

    /// <summary>
    /// 각 튜토리얼 시작하기 직전
    /// 튜토리얼 진행을 위한 데이터를 서버로 부터 받아옵니다
    /// </summary>
    /// <returns></returns>
    public override bool Update()
    {
        // 서버에서 받는 튜토리얼 정보는 완료 된 튜토리얼 리스트입니다
        fcSingleton<fcTutorialManager>.Instance.AddTutorialCompleteKey( tutorial_key );

        return false;
    }
}

//필요한 namespace를 추가하는 부분입니다.
using UnityEngine;
using System.Security.Cryptography;

//필요한 다른 파일을 지정할 수 있습니다.
//유니티에서 선언해준 타입을 쓸 수 있습니다.
public class fcPacketHandler_LoadBalancer : fcPacketHandler
{
	public fcPacketHandler_LoadBalancer()
	{
		
	}
	
	#region override 함수

	/// <summary>
	/// 외부에서 해당 타입의 패킷을 핸들러에 존재하는지 찾는 함수
	/// </summary>
	public override fcGameMessage FindPacketMessage(fcPacketType eType)
	{
		// The only reply this handler maps is the waiting client info; all other types return
		// null.
		fcGameMessage pMessage = null;
		switch(eType)
		{
            case fcPacketType.Packet_WaitingClientInfoAck:
                pMessage = new alnoDex_Packet_WaitingClientInfoAck();
                break;
		}
		                
		return pMessage;
	}
	#endregion override 함수

	#region 외부 호출 함수 선언

	#endregion 외부 호출 함수 선언
}

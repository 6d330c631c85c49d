/// <summary>
/// Each reason has an explicit value, so these codes stay fixed even if members are reordered. A
/// new reason should take the next unused number, 16.
/// </summary>
public enum fcE_NetCloseReason {
    None                            = 0,

    OpenException                   = 1,        // 네트워크 open 실패
    PacketWriteException            = 2,        // 패킷 writer에 서버로 보낼 패킷 쓰는 중 문제가 생김.
    PacketEndWriteException         = 3,        // 패킷 writer 에 쓰는 행위는 성공했으나, 보내질 때마다 정상적으로 Network Stream 에 쓰지 못함.
    SocketEndConnectException       = 4,        // TCP Client의 BeginConnect가 서버와의 연결에 실패함( WSAGetLastError() )
    PacketEndReadException          = 5,        // 패킷 reader에 서버로부터 받은 패킷 내용을 역직렬화 하는 데 실패함.
    PacketReadException             = 6,        // 서버로부터 받은 패킷의 첫 단계인 Size Check  단계까지 내려왔으나, 패킷 데이터 자체 혹은 사이즈가 assert됨.
    PacketReadCountZero             = 7,        // 서버로부터 받은 패킷의 첫 단계인 Size Check까지 내려와서, 정상적으로 받아왔으나, 패킷의 Size가 0인 경우가 연이어서 들어옴. ( 뭔가 문제가 있음을 의미함.. )
    NetOpenFailed                   = 8,        // 네트워크 초기화하는 단계에서 서버 연결관련 정보가 빠져있음.
    ReachabilityIncorrect           = 9,        // 에러 없이 TCP client가 Timeout됨(모종의 이유로 (굳이 이유를 찾으려거든 CheckRefresh의 NRI를 켜보면 됨) 통신이 끊어져 버린 경우등이 포함되어 있음.  물론 이 이유외의 내용으로도 NetWork.Stream에 대한 유효성이나 NRI등을 활용. )
    PacketObjectDisposedException   = 10,       // 현재 네트워크에 사용하는 Stream이 유효하지 않거나..., 네트워크가 연결되지 않은 상태에서..패킷을 write/read/flush하였을 때
    ConnectionTimeout               = 11,       // 시스템 차원에서 Timeout됨. ( Client를 Closed하던지 Abort하던지... )
    TcpClientIsNull                 = 12,       // 특정 다른 문제로 인해 Reset하는 과정에서, 서버와 연결이 끊어진 상태 ( NRI도 true가 되며, socketError는 Shutdown )
    CheckSendTimeOut                = 13,       // checkSend에 의한 Client 콜백사이드에서의 Timeout.. 보낸건 보냈으나, 콜백이 안옴(네트워크 끊김)
    CheckReceiveKeepAlive           = 14,       // checkReceiveKeepAlive에 의한 Client 콜러사이드에서의 Timeout.. ReceiveKeepAlive를 보낸건 보냈으나, 응답이 안옴( 네트워크 끊김 )
    MaintenanceWorldException       = 15,
}

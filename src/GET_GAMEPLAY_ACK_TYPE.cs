/// <summary>
/// Only SECCESS is explicit, and SYSTEM_ERROR is 6 by order.
/// </summary>
public enum GET_GAMEPLAY_ACK_TYPE
{
    SECCESS = 0,

    REGISTER_WAITING_QUEUE,
    ALREADY_REGISTERED_WAITING_QUEUE,
    LIMITED_WAITING_QUEUE,                      // 대기열이 가득차서 더이상 대기열에 등록할수 없음
    REGISTRATION_FAIL_WAITING_QUEUE,            // 대기열이 넘쳐서 등록 실패

	TRYING_TO_CONNECT,							// 유저수 체크 한 후 연결 시도 중
	SYSTEM_ERROR,
}

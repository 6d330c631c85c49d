/// <summary>
/// Game is zero, the default for an unset server choice.
/// </summary>
public enum fcE_NET_TYPE {
    Game,       // 인게임 서버
    Community,  // 커뮤니티 서버
    LoadBalancer,
}

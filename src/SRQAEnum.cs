public enum SCENARIO_ACTIVESTATE
{
    CreateCharacter = 0,
    DeleteCharacter,
    Speech,
    ServerSelect,
    InputName,

}


public enum SPEECH_BUBBLE_RES
{
    Normal = 0,
    Think,
    Shout,
}

public enum iOSLoadSpriteType
{
    Cache = 0,
    Custom,
    ContentDelivery,
}

// 지불타입
// None은 처음 코드 사용시
// Click_Cash 과금 상점에서 상품 클릭시
// Login_Game 게임 로긴시
public enum fcE_Billing_CheckType
{
    /// <summary>
    /// None is 0, so a field of this type that was never assigned reads as the first-use state.
    /// </summary>
    None = 0,
    Click_Cash,
    Login_Game,
}

// 다운로드 상태 정의
public enum fcE_Down_State
{
    Idle = 0,
    Download,
    Error,
    Stop,
}
// iOS EncryptPlist Save / Load 정의
public enum fcE_Plist_oSSave_Type
{
    None = 0,
    Unity,
    Token,
    Device,
    UserData,
}

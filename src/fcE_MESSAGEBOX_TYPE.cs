/// <summary>
/// NONE is zero. WAIT is 4.
/// </summary>
public enum fcE_MESSAGEBOX_TYPE // 팝업의 버튼 타입.
{
    NONE,
    OK,
    CANCEL,
    OKCANCEL,
    WAIT,
}

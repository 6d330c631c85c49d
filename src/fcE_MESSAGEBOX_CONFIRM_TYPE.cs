/// <summary>
/// OK is zero, the default value for an unset result.
/// </summary>
public enum fcE_MESSAGEBOX_CONFIRM_TYPE // 팝업 버튼의 상태
{
    OK,
    CANCEL,
}

/// <summary>
/// And is zero, so an unset operator reads as And.
/// </summary>
public enum fcE_LogicalOperatorType {
    And,// 모두 true이면 그 때 동시 실행
    Or,// 하나라도 true이면 그 때 동시 실행
}

using UnityEngine;
using DG.Tweening;

/// <summary>
/// 로얄카드 뽑기시 데이터가 변경되는 UI View.
/// </summary>
public class fcUI_RoyalCardPluckViewChange : MonoBehaviour
{

    /// <summary>
    /// OnEnable has no body, so enabling this view changes nothing here.
    /// </summary>
    void OnEnable()
    {
    }
}

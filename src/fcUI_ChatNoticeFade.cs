/*
 * Fades a UI object out through a CanvasGroup it adds hidden at alpha 0. FadeStart shows the
 * object fully, then a coroutine lowers alpha each frame by the elapsed time and calls _endAction
 * once the remaining time reaches zero.
 */
using UnityEngine;
using System.Collections;

public class fcUI_ChatNoticeFade : MonoBehaviour
{
  private CanvasGroup _canvasGroup;
  private float _fadeTime = 1.0f;
  public System.Action _endAction;

  void Awake()
  {
    _canvasGroup = gameObject.AddComponent<CanvasGroup>();
    _canvasGroup.alpha = 0.0f;
    _canvasGroup.interactable = false;
    _canvasGroup.blocksRaycasts = false;
  }

  public void ResetTime()
  {
    // Stopping a fade that is still running keeps it from calling _endAction after the reset.
    StopAllCoroutines();
    _fadeTime = 1.0f;
    _canvasGroup.alpha = 0.0f;
  }

  public void FadeStart()
  {
    _canvasGroup.alpha = 1.0f;
    StartCoroutine(_Run());
  }

  public void SetDestroyTime(float remain)
  {
    _fadeTime = remain;
  }

  IEnumerator _Run()
  {
    while (true)
    {
      _fadeTime -= Time.deltaTime;
      // Alpha is set to the remaining seconds, so a fade time of 1 goes from opaque to clear over
      // one second.
      _canvasGroup.alpha = _fadeTime;
      if (_fadeTime <= 0.0f)
      {
        if (_endAction != null) _endAction();
        break;
      }
      yield return null;
    }
  }
}

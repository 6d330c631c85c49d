/*
 * Fades a GameObject in once when it is enabled: a CanvasGroup, fetched or added, goes from alpha
 * 0 to 1, and then it and this component are destroyed.
 */
using UnityEngine;
using System.Collections;

public class fcUI_CanvasGroup_AlphaOnce : MonoBehaviour {
    CanvasGroup _group;

    void SetCanvasGroup()
    {
        _group = gameObject.GetComponent<CanvasGroup>();
        if (_group == null)
            _group = gameObject.AddComponent<CanvasGroup>();
    }

	void OnEnable () {
        if (gameObject.activeInHierarchy == false)
            return;
        
        StopAllCoroutines();
        StartCoroutine(updateAlpha());
	}

    IEnumerator updateAlpha()
    {
        SetCanvasGroup();
        
        _group.alpha = 0;
        while(_group.alpha < 1)
        {
            // Adding frame time makes the fade take about one second at any frame rate.
            _group.alpha += Time.deltaTime;
            yield return null;
        }
        
        _group.alpha = 1;
        Destroy(_group);
        Destroy(this);
    }
}

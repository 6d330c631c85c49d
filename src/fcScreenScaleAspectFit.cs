/*
 * At start, scales the object and its anchored position by the larger of the screen-to-rect width
 * and height ratios, so the rect covers the whole screen.
 */
using UnityEngine;

public class fcScreenScaleAspectFit : MonoBehaviour {
	void Start () 
	{
		RectTransform rectTransform = gameObject.GetComponent<RectTransform> ();
		if ( rectTransform )
		{
			float updateScale = Mathf.Max(Screen.width/rectTransform.sizeDelta.x, Screen.height/rectTransform.sizeDelta.y );
            gameObject.transform.localScale = Vector3.one * updateScale;
           
            rectTransform.anchoredPosition *= updateScale;
		}
	}
}

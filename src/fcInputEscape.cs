/*
 * Forwards an Escape key press, checked once per frame, to the UI manager singleton.
 */
using UnityEngine;

public class fcInputEscape : MonoBehaviour 
{
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape) == true)
		{
			fcSingleton<fcUIManager>.Instance.SetInputKeyEscape();
		}
	}
}

// Stand-in for the in-app web view plugin (WebViewObject): no embedded browser here, so a page is handed to Application.OpenURL.
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public static void OpenURL(string url) { Application.OpenURL(url); }
}

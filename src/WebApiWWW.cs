/*
 * Creates a GameObject that is kept across scene loads and hosts a WebComponent, then hands each
 * packet to that component. Initialize must run first, or Request finds a null component.
 */
using UnityEngine;

public class WebApiWWW : fcSingleton<WebApiWWW>
{
    private GameObject _wwwObject;
    private WebComponent _wwwComponent;

    public WebApiWWW() { }

    public void Initialize()
    {
        _wwwObject = new GameObject("WebApi");
        _wwwComponent = _wwwObject.AddComponent<WebComponent>();
        GameObject.DontDestroyOnLoad(_wwwObject);
    }

    public void Request(WebApiPacket packet, bool show_loading = true)
    {
        _wwwComponent.Request(packet, show_loading);
    }

    public void Dispatch()
    {
    }
}

/*
 * Forwards Initialize, Request and Dispatch to the WebApiWWW singleton; here show_loading defaults
 * to false, while WebApiWWW defaults it to true.
 */
using UnityEngine;
using SimpleJSON;

public class WebApi : fcSingleton<WebApi>
{
    public WebApi() { }

    public void Initialize()
    {
        fcSingleton<WebApiWWW>.Instance.Initialize();
    }

    public void Request(WebApiPacket packet, bool show_loading = false)
    {
        fcSingleton<WebApiWWW>.Instance.Request(packet, show_loading);
    }

    public void Dispatch()
    {
        fcSingleton<WebApiWWW>.Instance.Dispatch();
    }
}

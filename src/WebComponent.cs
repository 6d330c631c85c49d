/*
 * Sends a WebApiPacket through Unity's WWW in a coroutine and reports back through the packet's
 * callbacks. A non-GET request carries the packet JSON as a UTF-8 body; authorized packets add the
 * header from CreateAuthorizeParameter. A transport error or a parse failure calls
 * OnExceptionOccurred; otherwise OnResponded runs, with or without a body.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WebComponent : MonoBehaviour
{
	private IEnumerator _Request(WebApiPacket packet)
	{
		Dictionary<string, string>	headers		= new Dictionary<string, string>();
		byte[]						body		= null;

		var							path		= packet.RequestUri;

		if (packet.Method != WebApiPacket.MethodType.GET)
		{
            body = System.Text.Encoding.UTF8.GetBytes(packet.jsonString);
			headers.Add("Content-Type", "application/json");
			// An empty JSON string becomes one zero byte, so a non-GET request never hands WWW an
			// empty body.
			if (body.Length <= 0)
			{
				body			= new byte[1];
			}
		}

		if (packet.Authorized)
		{
			headers.Add("Authorization", packet.CreateAuthorizeParameter());
		}

		var							www			= new WWW(path, body, headers);
		                                    
		yield return www;
		
		var							error		= www.error;
		var							response	= www.text;
		
		if (!string.IsNullOrEmpty(error))
		{
			packet.OnExceptionOccurred("exception occurred in the request.");
			yield break;
		}

		if (!string.IsNullOrEmpty(response))
		{
			try
			{
				packet.Deserialize(SimpleJSON.JSON.Parse(response));
			}
			catch (System.Exception)
			{
				packet.OnExceptionOccurred("exception occurred in the response.");
				yield break;
			}
			packet.OnResponded();
		}
		else
        {                                    
			packet.OnResponded();
		}
	}
	
	public void Request(WebApiPacket packet, bool show_loading)
	{
		StartCoroutine(_Request(packet));
	}
}

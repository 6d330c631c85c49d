/*
 * Holds a link with its source kind, URL and optional sender identifiers. ParseJsonString reads
 * the text with Unity's JsonUtility into the JsonLink container, whose lowercase field names must
 * match the JSON keys, and CreateLink copies them into the read-only properties.
 */
using System;
using UnityEngine;

namespace PelreRa.Sdk.Data
{
	
	public class PCOLink
	{
		public const int SOURCE_UNKNOWN = 0;
		public const int SOURCE_DIRECT = 3;
		public const int SOURCE_NFC = 1;
		public const int SOURCE_QRCODE = 2;
		public const int SOURCE_WEBLINK = 5;
		
		public PCOLink () {}
		
		public int Source { get; private set; }
		public string Url { get; private set; }
		public string SenderAppId { get; private set; }
		public string SenderAdCampaignId { get; private set; }
		
		public static PCOLink ParseJsonString (string json)
		{
			JsonLink jl = JsonUtility.FromJson<JsonLink>(json);
			return jl.CreateLink();
		}
		
		/// <summary>
		/// Url is always written, even when null, while the two sender fields appear only when set.
		/// </summary>
		public string ToJsonString() {
			var resultString = "{";
			resultString += "Source:"+Source;
			resultString += ",Url:"+Url;
			if(SenderAppId != null) {
				resultString += ",SenderAppId:"+SenderAppId;
			}
			if(SenderAdCampaignId != null) {
				resultString += ",SenderAdCampaignId:"+SenderAdCampaignId;
			}
			resultString += "}";
			return resultString;
		}
			
		// JSON container
		[Serializable]
		public class JsonLink
		{
			public int source;
			public String url;
			public String senderappid;
			public String senderadcampid;
			
			public PCOLink CreateLink() {
				var link = new PCOLink();
				link.Source = source;
				link.Url = url;
				link.SenderAppId = senderappid;
				link.SenderAdCampaignId = senderadcampid;
				return link;
			}
		}
	}

}

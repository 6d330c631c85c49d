/*
 * Turns JSON texts from the code scanner into typed event data. The PCOCodeScannerEventArgs
 * constructor picks a parser by event type. A detected code goes to PCOCode.ParseJsonString, and a
 * link goes to PCOLink.ParseJsonString. A returned result goes to
 * PCOScannerResult.ParseJsonString, and its code is also exposed as Code. PCOScannerResult is read
 * in two passes through Unity's JsonUtility: first into the JsonCode container, whose code field
 * holds a further JSON text that is then parsed on its own. The ToJsonString methods rebuild a
 * compact text form of whatever was parsed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using PelreRa.Sdk.Code;
using PelreRa.Sdk.Data;

namespace PelreRa.Sdk.Code
{
	public class PCOCodeScannerEventArgs : System.EventArgs
	{
	  public const int EVENTTYPE_CODEDETECTED = 1;
	  public const int EVENTTYPE_RESULTRETURNED = 2;
	  public const int EVENTTYPE_LINKDETECTED = 3;
	  
	  public PCOCodeScannerEventArgs (
	    int eventType,
	    string jsonString
	  ) {
	    EventType = eventType;
	    
	    // An unknown type leaves Code, ScannerResult and Link all null.
	    switch (eventType)
	    {
	    case EVENTTYPE_CODEDETECTED:
	      Code = PCOCode.ParseJsonString(jsonString);
	      break;
	      
	    case EVENTTYPE_RESULTRETURNED:
	      ScannerResult = PCOScannerResult.ParseJsonString(jsonString);
	      // Code mirrors the nested result code, so it is null when the result carried no code
	      // text.
	      Code = ScannerResult.Code;
	      break;
	      
	    case EVENTTYPE_LINKDETECTED:
	      Link = PCOLink.ParseJsonString(jsonString);
	      break;
	    }
	  }
	  
	  public int EventType { get; private set; }
	  public PCOCode Code { get; private set; }
	  public PCOScannerResult ScannerResult { get; private set; }
	  public PCOLink Link { get; private set; }

		/// <summary>
		/// Writes only the member that matches EventType; a null member concatenates as an empty
		/// string, e.g. "{EventType:3,Link:}", and an unknown type writes just "{EventType:n}".
		/// </summary>
		public string ToJsonString() {
			var resultString = "{";
			resultString += "EventType:" + EventType;

			if(EventType == EVENTTYPE_CODEDETECTED) {
				resultString += ",Code:" + (Code != null ? Code.ToJsonString() : null);
			}
			else if (EventType == EVENTTYPE_RESULTRETURNED) {
				resultString += ",ScannerResult:" + (ScannerResult != null ? ScannerResult.ToJsonString() : null);
			}
			else if (EventType == EVENTTYPE_LINKDETECTED) {
				resultString += ",Link:" + (Link != null ? Link.ToJsonString() : null);
			}

			resultString += "}";
			return resultString;
		}
	}
	
	public class PCOScannerResult
	{
		private const int RESULT_INVALID = -1;
		public const int RESULT_CANCELLED = 0;
		public const int RESULT_SUCCESS = 1;
		public const int RESULT_FAILED = 2;
		
		public const int ERROR_NOERROR = 0;
		public const int ERROR_UNKNOWNERROR = 1;
		public const int ERROR_NETWORKNOTAVAILABLE = 3;
		public const int ERROR_INVALIDCODE = 4;
		public const int ERROR_INVALIDREQUEST = 5;
		public const int ERROR_INVALIDAUTHENTICATION = 6;
		public const int ERROR_NOTFORTHISAPP = 7;
		public const int ERROR_CANNOTACTIVATEAGAIN = 8;

		public PCOScannerResult () {}
		
		public int ResultCode { get; private set; }
		public int ErrorCode { get; private set; }
		public PCOCode Code { get; private set; }
		
		public static PCOScannerResult ParseJsonString (string json)
		{
			JsonCode jc = JsonUtility.FromJson<JsonCode>(json);
			return jc.CreateScannerResult();
		}

		public string ToJsonString() {
			var resultString = "{";
			resultString += "ResultCode:"+ResultCode;
			resultString += ",ErrorCode:"+ErrorCode;

			if(Code != null) {
				resultString += ",Code:"+Code.ToJsonString();
			}
			
			resultString += "}";
			return resultString;
		}
		
		// JSON container
		[Serializable]
		public class JsonCode
		{
			public int resultCode;
			public int errorCode;
			public String code;
			
			/// <summary>
			/// Copies the two integer codes as read; a field absent from the JSON keeps its default
			/// 0, which reads as RESULT_CANCELLED and ERROR_NOERROR.
			/// </summary>
			public PCOScannerResult CreateScannerResult() {
				var scannerResult = new PCOScannerResult();
				scannerResult.ResultCode = resultCode;
				scannerResult.ErrorCode = errorCode;
				// Code stays null when there was no code text, and ToJsonString then omits the
				// Code part entirely.
				if(code != null) {
					scannerResult.Code = PCOCode.ParseJsonString(code);
				}
				return scannerResult;
			}
		}
	}

}

using System;
using SimpleJSON;

/// <summary>
/// Base of the web API requests. WebComponent sends Method to RequestUri (with jsonString as the
/// body for POST) and calls OnExceptionOccurred on a transport or HTTP error, otherwise
/// Deserialize then OnResponded. Responded reports success while Error.Code is 0.
/// </summary>
public class WebApiPacket
{
	public enum MethodType
	{
		GET,
		POST,
	}

	public class ErrorInfo
	{
		public int Code;
		public int Subcode;
	}

	private readonly string _baseUrl;
	private readonly string _path;

	protected JSONClass _jsonClass = new JSONClass();

	public event Action<bool> Responded;
	public event Action<string> ExceptionOccurred;

	public WebApiPacket(MethodType method, string baseUrl, string path)
	{
		Method = method;
		_baseUrl = baseUrl;
		_path = path;
		Error = new ErrorInfo();
	}

	public MethodType Method { get; private set; }
	public bool Authorized { get; set; }
	public ErrorInfo Error { get; private set; }
	public string RequestUri { get { return _baseUrl + _path; } }
	public string jsonString { get { return _jsonClass.ToString(); } }

	public virtual string CreateAuthorizeParameter()
	{
		return string.Empty;
	}

	public virtual void Deserialize(JSONNode jsonNode)
	{
	}

	public void OnResponded()
	{
		if (Responded != null)
		{
			Responded(Error.Code == 0);
		}
	}

	public void OnExceptionOccurred(string message)
	{
		if (ExceptionOccurred != null)
		{
			ExceptionOccurred(message);
		}
	}
}

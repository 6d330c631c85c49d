/// <summary>
/// Delegate called with download info and a bError flag that reports a failure.
/// </summary>
public delegate void DownCallback(fcDownInfo down_info, bool bError);

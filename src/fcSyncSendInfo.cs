/*
 * Base class for sync payloads. Notify sends a payload to the sync UI manager under its p_type, or
 * logs an error and skips it when the type is None.
 */
using UnityEngine;

public abstract class fcSyncSendInfoBase
{
	public abstract fcE_SyncSpecific p_type { get; }
}

public static class fcSyncSendInfoExtend
{
	public static void Notify(this fcSyncSendInfoBase info)
	{
		if (info.p_type == fcE_SyncSpecific.None)
		{
			Debug.LogError("Please set fcE_SyncSpecific Type - it's not Notified");
			return;
		}

		fcSingleton<fcSyncUIManager>.Instance.Notify(info.p_type, info);
	}
}

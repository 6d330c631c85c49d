/*
 * Extension that passes a UI message to the shared fcSyncUIManager after logging and refusing any
 * message whose type is None.
 */
using UnityEngine;

public static class fcSyncUIInfoExtend
{
	public static void Notify(this fcSyncUIInfoBase info)
	{
		if (info.p_type == fcE_UI_Type.None)
		{
			Debug.LogError("Please set fcE_UI_Type Type - it's not Notified");
			return;
		}

		fcSingleton<fcSyncUIManager>.Instance.Notify(info.p_type, info);
	}
}

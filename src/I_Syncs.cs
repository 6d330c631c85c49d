/*
 * Declares interfaces for binding and unbinding typed callbacks by a sync or UI enum key, plus a
 * set-up and cleanup pair for syncers.
 */
using System;
using UnityEngine;


public interface fcI_SyncBind
{
    //SyncSpecific용.
    void Bind<T>(fcE_SyncSpecific uiType, Action<T> action) where T : fcSyncSendInfoBase;
    void UnBind<T>(fcE_SyncSpecific uiType, Action<T> action) where T : fcSyncSendInfoBase;

    //UI용.
    void Bind<T>(fcE_UI_Type uiType, Action<T> action) where T : fcSyncUIInfoBase;
    void UnBind<T>(fcE_UI_Type uiType, Action<T> action) where T : fcSyncUIInfoBase;
}
public interface fcI_Syncer
{
    void SetUp();
    void Cleanup();
}

/*
 * Contract for the resource loader: synchronous Load by name and type, start-bundle and caching
 * phases polled through IsCompleteLoadStartBundles and IsBundleLoadComplete, and preloads from a
 * name-to-type list. It also has an async queue read through GetAsyncInfo and IsAsyncLoadComplete.
 */
using System;
using System.Collections.Generic;

public interface fcResource
{
	void Init();
	UnityEngine.Object Load(string upper_name, Type type, bool is_log = true);
	void Refresh();
	void LoadStartBundles();
	bool IsCompleteLoadStartBundles();
	void StartCachingBundles();
	bool IsBundleLoadComplete();
	void StartPreload(Dictionary<string, KeyValuePair<fcE_Preload_Type, Type>> preload_list, PreloadCallback preload_call);
	void AddAsyncLoadData(fcAsyncLoadQueueInfo async_info);
	void ClearAsyncList();
	fcAsyncLoadQueueInfo GetAsyncInfo(string file_name, Type type);
	bool IsAsyncLoadComplete();
	bool IsExistResource(string file_name);
	void Clear();
}

/*
 * Declares plain data holders for asset bundles: a bundle name with its asset names, a list of
 * bundle records (URL, version hash, size, streaming and download flags), and a per-download
 * record pairing a UnityEngine.WWW handle with a callback.
 */
#define USE_COMPRESS_DLL

using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Hash128 = System.String;

/// <summary>
/// 번들 정보를 받아옴
/// </summary>
public class fcBundleAssetList
{
	public string bundleName;
	public string[] AssetNames;
}
/// <summary>
/// 번들 리스트 정보
/// </summary>
public class fcBundleInfoList
{
	public System.Collections.Generic.List<fcBundleInfo> _bundle_info_list = new System.Collections.Generic.List<fcBundleInfo>();
}

public class fcBundleInfo
{
	public string _bundle_name = string.Empty;
	public string _url = string.Empty;
	public System.Collections.Generic.List<string> _asset_names = new System.Collections.Generic.List<string>();
	/// <summary>
	/// Written fully qualified because this file aliases Hash128 to string.
	/// </summary>
	public UnityEngine.Hash128 _version;
	public long _file_size;
	public bool _is_streaming;
	public bool _is_download;
}

public class fcDownInfo
{
	public UnityEngine.WWW _down;
	public DownCallback _call_back_func;
	public bool _is_compress;
	public string _file_name = string.Empty;
	public string _web_url = string.Empty;
	public bool _add_result = true;
	
	public fcDownInfo(string file_name, string web_url, DownCallback call_back = null, bool add_result = true)
	{
		_file_name = file_name;
		_call_back_func = call_back;
		_web_url = web_url;
		_add_result = add_result;
		// Case-sensitive substring test: "ui.bundle.compress" is marked compressed, "ui.COMPRESS"
		// is not. A null file_name throws here.
		_is_compress = file_name.Contains(AssetName.COMPRESS_EXT);
	}
}

/*
 * Loads Unity asset bundles and resolves asset names to loaded assets, including per-language and
 * voice variants. LoadStartBundles queues the StreamingAssets and server bundle lists; their
 * callbacks record shipped hashes, pick each bundle's URL and mark which must download.
 * StartCachingBundles then queues every bundle, and Update advances one caching enumerator per
 * frame, storing finished bundles in _dic_bundle. When the queue drains, asset names of cached
 * bundles are sorted into Korean, other-language and voice tables and merged by Refresh into
 * _dic_res_data, read by Load and the async loaders. Update also completes pending async asset
 * requests.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
using System.Linq;

public class fcResourcesAssetBundles : MonoBehaviour, fcResource
{

    /// <summary>
    /// True from LoadStartBundles until the caching queue has drained and the asset tables are
    /// rebuilt in Update; IsBundleLoadComplete reports its negation.
    /// </summary>
    private bool _is_load_caching = false;
    private bool _is_complete_start_load_bundles = false;

    /// <summary>
    /// Bundle name to finished WWW, filled by _CachingResource; only bundles present here
    /// contribute assets in _UpdateAssetList.
    /// </summary>
    private Dictionary<string, WWW> _dic_bundle = new Dictionary<string, WWW>();
    /// <summary>
    /// Active lookup table built by Refresh: upper-case asset name, with the current language or
    /// voice suffix removed, to asset info.
    /// </summary>
    private Dictionary<string, fcAssetInfo> _dic_res_data = new Dictionary<string, fcAssetInfo>();
    /// <summary>
    /// Source tables split by _AddAssetInfos into Korean, other-language, Korean-voice and
    /// other-voice assets; they share no keys because all four are split from one dictionary.
    /// </summary>
    private Dictionary<string, fcAssetInfo> _dic_res_data_kor = new Dictionary<string, fcAssetInfo>();
    private Dictionary<string, fcAssetInfo> _dic_res_data_other = new Dictionary<string, fcAssetInfo>();
    private Dictionary<string, fcAssetInfo> _dic_res_data_voice_kor = new Dictionary<string, fcAssetInfo>();
    private Dictionary<string, fcAssetInfo> _dic_res_data_voice_other = new Dictionary<string, fcAssetInfo>();

    /// <summary>
    /// The _CachingResource run in progress, stepped once per frame by Update; null when no bundle
    /// is being cached.
    /// </summary>
    private IEnumerator _caching_enumerator = null;
    private Queue<fcLoadQueueInfo> _queue_load_bundles = new Queue<fcLoadQueueInfo>();

    /// <summary>
    /// Per-bundle arguments for _CachingResource; a _file_size of 0 makes the bundle add nothing to
    /// the downloaded-byte progress.
    /// </summary>
    private class fcLoadQueueInfo
    {
        public Hash128 _verion;
        public long _file_size;
        public string _bundle_name = string.Empty;
        public string _url = string.Empty;

        public fcLoadQueueInfo(string name, string url, Hash128 ver, long file_size)
        {
            _bundle_name = name;
            _url = url;
            _verion = ver;
            _file_size = file_size;
        }
    }

    /// <summary>
    /// Bundles kept from the server list; _SetAssetList only appends, so Clear (via Init) must run
    /// before another LoadStartBundles.
    /// </summary>
    private List<fcBundleInfo> _resource_bundles = new List<fcBundleInfo>();
    /// <summary>
    /// Bundle name to the hash of the copy shipped in StreamingAssets, used to serve matching
    /// bundles locally instead of from the CDN.
    /// </summary>
    private Dictionary<string, Hash128> _streaming_crc_list = new Dictionary<string, Hash128>();

    private void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    #region 경로 및 번들목록

    ///<summary> 플랫폼별 ASSET경로 </summary> 
    private string _GetPlatformPath()
    {
        string strPlatformPath = string.Empty;
        string strPlatformName = string.Empty;
        strPlatformName = "Android";
        // Bundle URLs are this base plus the bundle name, so it ends with a slash; the platform
        // folder is fixed to Android.
        strPlatformPath = fcVersionInfo.s_cdn + strPlatformName + "/";
        return strPlatformPath;
    }

    #endregion

    internal class AsyncLoadBundleInfo
    {
        internal fcAsyncLoadQueueInfo _async_info;
        internal AssetBundleRequest _bundlereq;

        public AsyncLoadBundleInfo(fcAsyncLoadQueueInfo info, AssetBundleRequest req)
        {
            _async_info = info;
            _bundlereq = req;
        }
    }

    List<AsyncLoadBundleInfo> _AsyncLoadReqList = new List<AsyncLoadBundleInfo>();

    private void Update()
    {

        // The index advances only when nothing was removed, because RemoveAt shifts the next entry
        // into slot i.
        for (int i = 0; i < _AsyncLoadReqList.Count; )
        {
            var async_info = _AsyncLoadReqList[i]._async_info;
            var bundlereq = _AsyncLoadReqList[i]._bundlereq;
            if (bundlereq != null && bundlereq.isDone == true)
            {
                string name = async_info._file_name;
                UnityEngine.Object asset = bundlereq.asset;
                List<LoadAsyncCallback> call_list = async_info._complete_call_list;
                List<object> param_list = async_info._param_list;
                // The asset is registered as preloaded before callbacks run; callback j receives
                // param_list[j], so both lists must have the same length.
                fcResourceManager.AddPreloadObject(async_info._preload_type, name, asset);
                if (call_list.Count > 0)
                {
                    for (int j = 0; j < call_list.Count; j++)
                    {
                        call_list[j](name, asset, param_list[j]);
                    }
                }

                _AsyncLoadReqList.RemoveAt(i);
            }
            else
            {
                ++i;
            }
        }


        if (_caching_enumerator != null)
        {
            // When the current bundle's enumerator finishes, the next queued bundle starts on
            // following frames; with the queue empty, caching ends and the asset tables are
            // rebuilt from whatever reached _dic_bundle.
            if (!_caching_enumerator.MoveNext())
            {
                _caching_enumerator = null;
                if (_queue_load_bundles.Count == 0)
                {
                    _is_load_caching = false;
                    _UpdateAssetList();
                }
                else
                {
                    fcLoadQueueInfo queue_info = _queue_load_bundles.Dequeue();
                    _caching_enumerator = _CachingResource(queue_info._bundle_name, queue_info._url, queue_info._verion, queue_info._file_size);
                }
            }
        }
    }

    #region 초기화 및 로드

    public void Init()
    {
        Clear();

        bool is_use_cache = true;
        if (is_use_cache == false)
        {
            fcLog.Log(string.Format("AssetBundle - Disabled Cache"), null, "green");
            return;
        }
        Caching.maximumAvailableDiskSpace = 2147483648;
    }

    /// <summary>
    /// upper_name must be a key of the merged _dic_res_data, while the bundle is asked for the
    /// stored name m_strFileName. Each failure returns null, logging only when is_log is true.
    /// </summary>
    public UnityEngine.Object Load(string upper_name, Type type, bool is_log = true)
    {
        fcAssetInfo asset_info = null;
        if (_dic_res_data.TryGetValue(upper_name, out asset_info) == false)
        {
            if (is_log == true)
            {
                fcLog.LogWarning(string.Format("There is no Resource Info : {0}", upper_name));
            }
            return null;
        }

        if (asset_info.m_www == null)
        {
            if (is_log == true)
            {
                fcLog.LogError(string.Format("Failed to Load From AssetBundle (www == null) - FileName : {0} / Bundle : {1} / Convert : {2} / AssetPath : {3} "
                    , upper_name, asset_info.m_strBundleName, upper_name, asset_info.m_strFileName));
            }
            return null;
        }

        if (asset_info.m_www.assetBundle == null)
        {
            if (is_log == true)
            {
                fcLog.LogError(string.Format("Failed to Load From AssetBundle (assetBundle == null) - FileName : {0} / Bundle : {1} / Convert : {2} / AssetPath : {3} "
                    , upper_name, asset_info.m_strBundleName, upper_name, asset_info.m_strFileName));
            }
            return null;
        }

        return asset_info.m_www.assetBundle.LoadAsset(asset_info.m_strFileName, type);
    }

    /// <summary>
    /// Returns null for an unknown name; AddAsyncLoadData treats that null as not found and calls
    /// the callbacks with a null asset.
    /// </summary>
    AssetBundleRequest _LoadAsync(string upper_name, Type type)
    {
        fcAssetInfo asset_info = null;
        if (_dic_res_data.TryGetValue(upper_name, out asset_info) == false)
        {
            return null;
        }

        if (asset_info == null)
        {
            return null;
        }

        AssetBundleRequest req = asset_info.m_www.assetBundle.LoadAssetAsync(asset_info.m_strFileName, type);

        return req;
    }

    /// <summary>
    /// Starts from a fresh copy of the Korean table plus Korean voice entries, then lets
    /// current-language and current-voice assets override or extend it under suffix-free names. Add
    /// of Korean voice entries cannot collide because those tables share no keys.
    /// </summary>
    public void Refresh()
    {
        //언어 > 보이스 순으로 갱신 (보이스가 비용이 높으므로)

        //한국어기본 에셋 등록
        _dic_res_data = new Dictionary<string, fcAssetInfo>(_dic_res_data_kor);

        //보이스는 언어 상관없이 외부에서 쓰일수 있다. [보이스는 한국어 파일만 우선 등록한다.]
        foreach (var voice_info in _dic_res_data_voice_kor)
        {
            _dic_res_data.Add(voice_info.Key, voice_info.Value);
        }

        //현재 언어 모드가 한국이 아니면 다른 언어를 등록한다.
        if (fcGameServiceType.LANGUAGE_TYPE != fcE_LANGUAGE_TYPE.KOR)
        {
            // Only entries of the current language are used; other languages stay out of the
            // active table.
            foreach (var asset_info in _dic_res_data_other)
            {
                if (fcGameServiceType.LANGUAGE_TYPE != asset_info.Value.m_eLanguageType)
                {
                    continue;
                }

                string upper_name = asset_info.Key;
                // Example: with language CHN, "TITLE_CHN.PNG" becomes "TITLE.PNG" and replaces the
                // Korean entry of that name; Replace removes every "_CHN" in the key, not just the
                // suffix.
                upper_name = upper_name.Replace("_" + asset_info.Value.m_eLanguageType.ToString().ToUpper(), string.Empty);

                if (_dic_res_data.ContainsKey(upper_name) == true)
                {
                    _dic_res_data[upper_name] = asset_info.Value;
                }
                else
                {
                    _dic_res_data.Add(upper_name, asset_info.Value);
                }

                
            }
        }

        // Voice overrides run after language overrides, so a voice entry wins when both produce
        // the same key.
        if (fcGameServiceType.VOICE_TYPE != fcE_VOICE_TYPE.KOR)
        {
            foreach (var voice_info in _dic_res_data_voice_other)
            {
                if (fcGameServiceType.VOICE_TYPE != voice_info.Value._voice_type)
                {
                    continue;
                }

                string upper_name = voice_info.Key;
                // The removed suffix is the voice type's name, so a voice asset whose file suffix
                // differs keeps its suffixed key and is added alongside.
                upper_name = upper_name.Replace("_" + voice_info.Value._voice_type.ToString().ToUpper(), string.Empty);

                if (_dic_res_data.ContainsKey(upper_name) == true)
                {
                    _dic_res_data[upper_name] = voice_info.Value;
                }
                else
                {
                    _dic_res_data.Add(upper_name, voice_info.Value);
                }
                
            }
        }
    }
    #endregion

    #region AssetBundle 로딩

    #region 번들리스트 및 Bundle 리소스 로드

    public void LoadStartBundles()
    {
        fcLog.Log(string.Format("AssetBundle - Load Start Bundles"));

        _dic_bundle.Clear();

        _is_load_caching = true;
        _is_complete_start_load_bundles = false;

        string strBundleList = "BundleInfoList" + AssetName.COMPRESS_EXT;

        //StreamingAssets폴더에서 파일 목록을 가져온다.
        fcDownloadManager.Instance.AddDown(new fcDownInfo(strBundleList, _GetBundleStreamingPath(), _SetStreamingAssetList, true));

        // The StreamingAssets list is queued first; _SetAssetList uses only shipped hashes already
        // stored by _SetStreamingAssetList, and otherwise takes every bundle from the CDN.
        string strPlatform = _GetPlatformPath();
        //Patch서버로부터 번들리스트 파일 목록가져온다.
        fcDownloadManager.Instance.AddDown(new fcDownInfo(strBundleList, strPlatform, _SetAssetList, true));
        

    }

    public bool IsCompleteLoadStartBundles()
    {
        return _is_complete_start_load_bundles;
    }

    public bool IsBundleLoadComplete()
    {
        return !_is_load_caching;
    }

    /// <summary>
    /// Example: one bundle cached at its version, one streaming and one remote of 5000 bytes give
    /// _total_download_size 5000, _is_download true, and _is_first_caching false because something
    /// was cached.
    /// </summary>
    private void _SetBundleList(List<fcBundleInfo> bundles)
    {
        fcResourceManager._is_download = false;
        fcResourceManager._total_download_size = 0;
        fcResourceManager._current_download_size = 0;
        fcResourceManager._is_first_caching = true;

        for (int i = 0; i < bundles.Count; i++)
        {
            string strBundleName = bundles[i]._bundle_name;
            string strURL = bundles[i]._url;
            Hash128 iVersion = bundles[i]._version;

            string strCachingURL = strURL + strBundleName;
            // The cache key is the full URL plus version, so the same bundle from a different base
            // path counts as not cached.
            if (Caching.IsVersionCached(strCachingURL, iVersion))
            {
                if (Caching.MarkAsUsed(strCachingURL, iVersion))
                {
                    fcLog.Log(string.Format("MarkAsUsed : {0}", strCachingURL));
                }
                bundles[i]._is_download = false;
                fcResourceManager._is_first_caching = false;
                continue;
            }

            if (bundles[i]._is_streaming == false)//스트리밍 에셋은 첫설치 다운로드에서 제외
            {
                fcResourceManager._is_download = true;
                fcResourceManager._total_download_size += bundles[i]._file_size;
                bundles[i]._is_download = true;
            }
            else
            {
                bundles[i]._is_download = false;
            }
        }

        _is_complete_start_load_bundles = true;
    }

    public void StartCachingBundles() //번들 로드 시작
    {
        _SetBundleLoadStart(_resource_bundles);
    }

    private void _SetBundleLoadStart(List<fcBundleInfo> bundles)
    {
        _queue_load_bundles.Clear();
        for (int i = 0; i < bundles.Count; ++i)
        {
            // Every bundle is queued so the completed count can reach the total; non-download
            // bundles carry size 0 so downloaded bytes track only real downloads.
            _queue_load_bundles.Enqueue(new fcLoadQueueInfo(bundles[i]._bundle_name, bundles[i]._url, bundles[i]._version
                , bundles[i]._is_download ? bundles[i]._file_size : 0)); //다운로드 처리가 아니면 스킵되게 0 처리
        }
        fcResourceManager._progress_total_count = _queue_load_bundles.Count;
        fcResourceManager._progress_complete_count = 0;
        fcResourceManager._current_download_size = 0;

        // The list must not be empty, since Dequeue on an empty queue throws; the first bundle
        // starts here and Update chains the rest.
        fcLoadQueueInfo queue_info = _queue_load_bundles.Dequeue();
        _caching_enumerator = _CachingResource(queue_info._bundle_name, queue_info._url, queue_info._verion, queue_info._file_size);
    }

    /// <summary>번들 StreamingAsset경로</summary>
    private string _GetBundleStreamingPath()
    {
        string strBundleStreamingPath = string.Empty;
        strBundleStreamingPath = Application.streamingAssetsPath + "/";
        return strBundleStreamingPath;
    }

    /// <summary>
    /// Binary layout: an Int32 bundle count, then per bundle a length-prefixed name, hash text,
    /// Int64 size, Int32 asset count and that many asset names. URL and streaming flag are left to
    /// the caller.
    /// </summary>
    private fcBundleInfoList _LoadBundleInfoList(byte[] read_bytes)
    {
        fcBundleInfoList asset_list = new fcBundleInfoList();

        MemoryStream stream = new MemoryStream(read_bytes);
        BinaryReader reader = new BinaryReader(stream);

        int nSize = reader.ReadInt32();

        for (int i = 0; i < nSize; ++i)
        {
            fcBundleInfo info = new fcBundleInfo();
            info._bundle_name = reader.ReadString();
            string strHash128 = reader.ReadString();
            info._version = Hash128.Parse(strHash128);
            info._file_size = reader.ReadInt64();

            int nCount = reader.ReadInt32();
            for (int j = 0; j < nCount; ++j)
            {
                string strAssetName = reader.ReadString();
                info._asset_names.Add(strAssetName);
            }
            asset_list._bundle_info_list.Add(info);
        }
        return asset_list;
    }

    private void _SetAssetList(fcDownInfo down_info, bool bError)
    {
        // On failure only the error key is set; _SetBundleList never runs, so
        // IsCompleteLoadStartBundles stays false.
        if (bError == true)
        {
            fcResourceManager._error_key = "GT_Web_Down_Error_AssetList";
            return;
        }

        byte[] bytes = fcDownloadManager.Instance.GetDownloadBytes(down_info._file_name);
        var bundle_info_list = _LoadBundleInfoList(bytes);

        for (int i = 0; i < bundle_info_list._bundle_info_list.Count; i++)
        {
            fcBundleInfo info = bundle_info_list._bundle_info_list[i];

            //보이스
            if (info._bundle_name.Contains(fcResourceUtil.VOICE_VARIANT) == true)
            {
                //보이스 타입이 다르면 무시
                fcE_LANGUAGE_TYPE language_type = fcResourceUtil.GetLanguageType(info._bundle_name);
                // A voice bundle is kept only when its suffix language maps to the current voice
                // type; a _CHN voice bundle, for example, maps to KOR voice.
                fcE_VOICE_TYPE voice_type = fcResourceUtil.ConvertToVoice(language_type);
                if (fcGameServiceType.VOICE_TYPE != voice_type)
                {
                    continue;
                }
            }
            if (info._bundle_name.Contains("soundcutscene.assetbundle") == true && fcGameServiceType.VOICE_TYPE == fcE_VOICE_TYPE.KOR)
            {
                continue;
            }
            info._url = _GetPlatformPath();
            info._is_streaming = false;

            Hash128 streaming_hash128;
            // A server hash equal to the shipped hash switches the bundle to StreamingAssets; a
            // mismatch or missing entry keeps the CDN URL.
            if (_streaming_crc_list.Count > 0 &&
                _streaming_crc_list.TryGetValue(info._bundle_name, out streaming_hash128))
            {
                if (streaming_hash128 == info._version)
                {
                    info._url = _GetBundleStreamingPath();
                    info._is_streaming = true;
                }
            }
            _resource_bundles.Add(info);
        }

        _SetBundleList(_resource_bundles);
    }

    private void _SetStreamingAssetList(fcDownInfo down_info, bool bError)
    {
        if (bError == true)
        {
            fcResourceManager._error_key = "GT_Web_Down_Error_AssetList";
            return;
        }

        byte[] bytes = fcDownloadManager.Instance.GetDownloadBytes(down_info._file_name);
        var bundle_info_list = _LoadBundleInfoList(bytes);
        _streaming_crc_list.Clear();
        for (int i = 0; i < bundle_info_list._bundle_info_list.Count; i++)
        {
            fcBundleInfo info = bundle_info_list._bundle_info_list[i];

            _streaming_crc_list.Add(info._bundle_name, info._version);
        }

        fcDownloadManager.Instance.RemoveDown(down_info._file_name);
    }

    /// <summary>
    /// Parses a text manifest: after the "Assets:" header each line yields a file name until a
    /// "Dependencies:" line; names containing "FBX" (case-sensitive) are skipped, and a line
    /// without "Assets/" causes one extra line to be read. Example: "- Assets/UI/a.png", "-
    /// Assets/UI/b.FBX", "Dependencies:" yields only "a.png".
    /// </summary>
    private void _SetManifest(fcDownInfo down_info, bool bError)
    {
        if (bError == true)
        {
            fcResourceManager._error_key = "GT_Web_Down_Error_BundleList";
            return;
        }

        var bundle_asset_list = new fcBundleAssetList();
        bundle_asset_list.bundleName = down_info._file_name.Replace(".manifest", string.Empty);
        List<string> list = new List<string>();


        int nAssetsStartIndex = down_info._down.text.IndexOf("Assets:");
        if (nAssetsStartIndex != -1)
        {
            StringReader reader = new StringReader(down_info._down.text.Substring(nAssetsStartIndex));

            string strAssetPath = string.Empty;
            // The first read returns the "Assets:" header itself, so the second read gives the
            // first asset.
            string vName = reader.ReadLine();
            vName = reader.ReadLine();
            while (vName != null)
            {
                vName = Path.GetFileName(vName);
                if (vName.Contains("FBX") == false)
                {
                    list.Add(vName);
                }
                strAssetPath = vName;
                vName = reader.ReadLine();

                if (vName != null)
                {
                    if (vName.Contains("Dependencies:") == true)
                    {
                        break;
                    }
                    else if (vName.Contains("Assets/") == false)
                    {
                        vName = reader.ReadLine(); ;
                    }
                }
            }
        }

        bundle_asset_list.AssetNames = list.ToArray();
    }


    /// <summary>
    /// Keys are upper-cased; when two bundles hold the same name, the earlier bundle in
    /// _resource_bundles wins. Bundles missing from _dic_bundle, such as ones whose caching failed,
    /// add nothing.
    /// </summary>
    private void _UpdateAssetList()
    {
        var asset_info_list = new Dictionary<string, fcAssetInfo>();

        for (int i = 0; i < _resource_bundles.Count; ++i)
        {
            fcBundleInfo bundle_info = _resource_bundles[i];

            if (bundle_info == null)
            { continue; }
            WWW www = null;
            if (_dic_bundle.TryGetValue(bundle_info._bundle_name, out www) == false)
            {
                continue;
            }


            bool is_voice_bundle = bundle_info._bundle_name.Contains(fcResourceUtil.VOICE_VARIANT);
            for (int j = 0; j < bundle_info._asset_names.Count; j++)
            {
                fcE_LANGUAGE_TYPE language_type = fcResourceUtil.GetLanguageType(bundle_info._asset_names[j]);
                string upper_name = bundle_info._asset_names[j].ToUpper();
                if (asset_info_list.ContainsKey(upper_name) == false)
                {
                    // Non-voice assets get the Count value as voice type; only voice bundles
                    // derive one from the file's language suffix.
                    fcE_VOICE_TYPE voice_type = fcE_VOICE_TYPE.Count;//기본으로 사용한다
                    if (is_voice_bundle)
                    {
                        voice_type = fcResourceUtil.ConvertToVoice(language_type);
                    }
                    asset_info_list.Add(upper_name, new fcAssetInfo(upper_name, bundle_info._bundle_name, www, language_type, voice_type));
                }
            }
        }
        _AddAssetInfos(asset_info_list);
        Refresh();
    }

    /// <summary>
    /// Clears all four tables, then splits entries by the voice flag and by Korean versus other
    /// language or voice.
    /// </summary>
    private void _AddAssetInfos(Dictionary<string, fcAssetInfo> asset_info)
    {
        _dic_res_data_kor.Clear();
        _dic_res_data_other.Clear();
        _dic_res_data_voice_kor.Clear();
        _dic_res_data_voice_other.Clear();

        foreach (var pair in asset_info)
        {
            if (pair.Value.p_is_voice == true) //보이스
            {
                var container = (pair.Value._voice_type == fcE_VOICE_TYPE.KOR ? _dic_res_data_voice_kor : _dic_res_data_voice_other);
                if (container.ContainsKey(pair.Key) == false)
                {
                    container.Add(pair.Key, pair.Value);
                }

                continue;
            }
            //일반
            {
                var container = (pair.Value.m_eLanguageType == fcE_LANGUAGE_TYPE.KOR ? _dic_res_data_kor : _dic_res_data_other);
                if (container.ContainsKey(pair.Key) == false)
                {
                    container.Add(pair.Key, pair.Value);
                }
            }
        }
    }

    private IEnumerator _CachingResource(string bundle_name, string url_path, Hash128 iVersion, long file_size)
    {
        while (!Caching.ready)
        { yield return null; }

        // Progress example: with 4000 bytes already counted, file_size 1000 and progress 0.25, the
        // current size reads 4250.
        long prev_download_size = fcResourceManager._current_download_size;
        double compute_file_size = file_size;
        string url = url_path + bundle_name;

        var www = WWW.LoadFromCacheOrDownload(url, iVersion);
        while (!www.isDone)
        {
            fcResourceManager._progress = www.progress;
            fcResourceManager._current_download_size = prev_download_size + (long)(compute_file_size * fcResourceManager._progress);

            bool bRetry = false;
            // While an error is reported and the network is reachable, the request is started
            // again; with no network the failed request completes and is handled below.
            if (www.error != null && Application.internetReachability != NetworkReachability.NotReachable)
            {
                bRetry = true;
            }

            if (bRetry == true)
            {
                www = WWW.LoadFromCacheOrDownload(url, iVersion);
            }

            yield return null;
        }

        // A failed bundle is logged and dropped: not added to _dic_bundle and not counted as
        // complete, so its assets stay unavailable.
        if (www.error != null)
        {
            fcLog.LogError(string.Format("Cache Error : {0}", url));
            yield break;
        }

        // Add throws if the same bundle name was already cached since the last Clear; on success
        // the exact file size replaces the progress estimate.
        _dic_bundle.Add(bundle_name, www);
        fcResourceManager._progress_complete_count += 1;
        fcResourceManager._current_download_size = prev_download_size + file_size;
    }

    #endregion

    #region 예약 로드

    /// <summary>
    /// Each entry goes through fcResourceManager.AddAsyncLoadData with the preload type as the
    /// callback parameter, which the callback casts back. Every completion bumps the counter;
    /// preload_call runs only for non-null assets. The caller's dictionary is emptied afterward.
    /// </summary>
    public void StartPreload(Dictionary<string, KeyValuePair<fcE_Preload_Type, Type>> preload_list, PreloadCallback preload_call)
    {
        fcResourceManager._progress = 0;
        fcResourceManager._progress_complete_count = 0;
        fcResourceManager._progress_total_count = preload_list.Count;
        foreach (var key_pair in preload_list)
        {
            fcResourceManager.AddAsyncLoadData(key_pair.Value.Key, key_pair.Key, key_pair.Value.Value, (name, obj, param) =>
            {
                fcResourceManager._progress_complete_count += 1;
                fcResourceManager._progress = fcResourceManager._progress_complete_count / fcResourceManager._progress_total_count;
                if (obj != null)
                {
                    preload_call(name, (fcE_Preload_Type)param, obj);
                }
            }
                , key_pair.Value.Key);
        }

        preload_list.Clear();

    }
    #endregion

    #region 예약 로드
    /// <summary>
    /// Names not yet preloaded start an async request that Update finishes, or, when unknown, get
    /// their callbacks at once with a null asset. Preloaded names are loaded synchronously through
    /// fcResourceManager and their callbacks run immediately.
    /// </summary>
    public void AddAsyncLoadData(fcAsyncLoadQueueInfo async_info)
    {
        if (async_info == null)
        {
            return;
        }

        AssetBundleRequest req = null;

        if (fcResourceManager.IsPreload(async_info._file_name) == false)
        {
            req = _LoadAsync(async_info._file_name, async_info._type);
            if (req == null && async_info != null)
            {
                fcLog.Log("Looking for search =DATA : " + async_info._file_name, null, "white", "black", 20);
                for (int i = 0; i < async_info._complete_call_list.Count; i++)
                {
                    async_info._complete_call_list[i](async_info._file_name, null, async_info._param_list[i]);
                }
            }
        }
        else
        {
            if (async_info._complete_call_list.Count > 0)
            {
                UnityEngine.Object obj = fcResourceManager.Load(async_info._file_name, async_info._type);
                for (int i = 0; i < async_info._complete_call_list.Count; i++)
                {
                    async_info._complete_call_list[i](async_info._file_name, obj, async_info._param_list[i]);
                }
            }
        }

        if (req != null)
        {
            _AsyncLoadReqList.Add(new AsyncLoadBundleInfo(async_info, req));
        }
    }

    public void ClearAsyncList()
    {
        _AsyncLoadReqList.Clear();
    }

    /// <summary>
    /// Returns the first pending request whose name matches ignoring case and whose type matches
    /// exactly; null when none is pending.
    /// </summary>
    public fcAsyncLoadQueueInfo GetAsyncInfo(string file_name, Type type)
    {
        for (int i = 0; i < _AsyncLoadReqList.Count; i++)
        {
            var info = _AsyncLoadReqList[i]._async_info;
            if (string.Compare(info._file_name, file_name, System.StringComparison.OrdinalIgnoreCase) == 0
                && info._type == type)
            {
                return info;
            }
        }
       
        return null;
    }

    public bool IsAsyncLoadComplete()
    {
        return _AsyncLoadReqList.Count == 0;
    }
    #endregion

    #endregion

    /// <summary>
    /// Case-sensitive test on the active table, so file_name must be the upper-case, suffix-free
    /// key that Refresh produces.
    /// </summary>
    public bool IsExistResource(string file_name)
    {
        return _dic_res_data.ContainsKey(file_name);
    }

    public void Clear()
    {
        _dic_res_data.Clear();
        _dic_res_data_kor.Clear();
        _dic_res_data_other.Clear();
        _queue_load_bundles.Clear();

        _AsyncLoadReqList.Clear();
        _resource_bundles.Clear();

        _streaming_crc_list.Clear();

        foreach (var pair in _dic_bundle)
        {
            // Unload(false) frees the bundle but leaves assets already loaded from it in use.
            pair.Value.assetBundle.Unload(false);
            pair.Value.Dispose();
        }

        _dic_bundle.Clear();
    }
}

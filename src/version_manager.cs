using UnityEngine;
using System.Collections.Generic;

public sealed class fcVersionInfo
{
	/// <summary>
	/// Result of comparing the server's ver_android with s_bundle_version in _Info_Version; stays
	/// None when the server version is equal, lower or absent.
	/// </summary>
	public enum fcE_Client_Update_Type
	{
		None,
		Necessary,
		Advice
	}

	private static bool _IsReviewMode = false;
	private static bool _IsTestMode = false;

	/// <summary>
	/// Set only when review_android or test_android equals the bundle version; a non-empty value
	/// makes LoadInfo skip every later reader.
	/// </summary>
	public static string		s_next_ver_name = "";

	/// <summary>
	/// Only ever raised by _Info_Version, never reset to None, so a second LoadInfo keeps an
	/// earlier result.
	/// </summary>
	private static fcE_Client_Update_Type _client_update_type = fcE_Client_Update_Type.None;

	public static bool p_IsReviewMode
	{
		get { return _IsReviewMode; }
	}	
	public static bool p_IsTestMode
	{
		get { return _IsTestMode; }
	}
	public static fcE_Client_Update_Type p_client_update_type
	{
		get { return _client_update_type; }
	}

	public static string			s_bundle_version		= "1.0.0";
	public static string			s_store_link			= "";
	public static string			s_streaming_path		= "";

	// ASSETBUNDLE.
	public static string			s_cdn					= "";
	public static string			s_data_cdn				= "";
	public static string			s_notice_url			= "";
	public static string			s_web_api_url			= "";
	public static string			s_web_auth_url			= "";

	public static int				s_data_version			= 0;
	public static int				s_data_text_version		= 0;
	public static int				s_start_text_version	= 0;

	public static bool				s_use_store_obb			= true;

	private static string			s_ad_unit_id_global		= "";
	private static string			s_ad_unit_id_kakao		= "";

	/// <summary>
	/// Chooses the kakao or global ad id by the player's region flag at each read, so both ids can
	/// be loaded before the region is known.
	/// </summary>
	public static string s_ad_unit_id
	{
		get
		{
			return fcSingleton<fcPlayerInfo>.Instance.Is_Korea_ForKakao ? s_ad_unit_id_kakao : s_ad_unit_id_global;
		}
	}

	public static string s_input_text = string.Empty;

	/// <summary>
	/// 초기화 부분.
	/// </summary>
	public static void Init()
	{
		string temp = string.Empty;

		// 1. ANDROID 에서 버전 정보 얻어옴.
		temp = fcGetPhoneStatus.GetVersion();
		// An empty result keeps the "1.0.0" default, which the review, test and version checks
		// then compare against.
		if (temp != string.Empty)
		{
			s_bundle_version = temp;
		}

		s_streaming_path = _GetBundleStreamingPath();
	}

	/// <summary>
	/// 가져온 파일 파싱.
	/// </summary>
	public static void LoadInfo(string strInfo)
	{
		// Keys are stored lowercased; a key repeated on two lines, even with different case, makes
		// Dictionary.Add throw.
		Dictionary<string, string> mapVersionInfo = new Dictionary<string, string>();

		// Dropping '\r' lets CRLF and LF files split the same way on '\n'.
		strInfo = strInfo.Replace("\r", "");
		// 65279 is U+FEFF, the byte order mark; it is stripped so the first key is not prefixed by
		// it. strInfo must be non-empty or indexing [0] throws.
		if (strInfo[0] == 65279)
		{
			strInfo = strInfo.Substring(1, strInfo.Length - 1);
		}

		string[] strs = strInfo.Split('\n');
		for (int _i = 0; _i < strs.Length; _i++)
		{
			if (strs[_i].Length == 0)
				continue;
			// Lines starting with ';' are comments.
			if (strs[_i][0] == ';')
				continue;

			string info = strs[_i];
			int idx = info.IndexOf('=');
			if (idx == -1)
				continue;
			// A line like "cdn=" with nothing after '=' is skipped, so an empty value never
			// overwrites a default.
			if (idx + 1 >= info.Length)
				continue;

			string str_left = info.Substring(0, idx);
			// Only the first '=' splits, so "url=a=b" gives value "a=b"; the value is neither
			// trimmed nor lowercased.
			string str_right = info.Substring(idx + 1, info.Length - (idx + 1));

			string key = str_left.ToLower();

			mapVersionInfo.Add(key, str_right);
		}

		// Test runs after review, so if both versions match the bundle, s_next_ver_name and the
		// URL type end up as the test ones.
		_Info_ReviewMode(mapVersionInfo);
		_Info_TestVersion(mapVersionInfo);

		// Non-empty only when a review or test entry matched; the remaining settings are expected
		// from that other file instead.
		if (s_next_ver_name.Length > 0)
		{
			// 리뷰 모드 이므로 이 이상 진로 하지 않음. 
			return;
		}

		_Info_Version(mapVersionInfo);
		_Info_Data_CDN_Url(mapVersionInfo);
		_Info_CDN_Url(mapVersionInfo);
		_Info_MarketLink(mapVersionInfo);
		_Info_NoticeUrl(mapVersionInfo);
		_Info_WebApiUrl(mapVersionInfo);
		_Info_WebAuthUrl(mapVersionInfo);
		_Info_UseStoreOBB(mapVersionInfo);
		_Info_AdUnitID(mapVersionInfo);
		_Info_CountryList(mapVersionInfo);
		_Info_LanguageList(mapVersionInfo);
		_Info_PassLowSpec(mapVersionInfo);
		_Info_BlockCountry(mapVersionInfo);
		_Info_BlockCountryMessage(mapVersionInfo);
		_Info_ServiceCenter(mapVersionInfo);
	}

	private static void _Info_ReviewMode(Dictionary<string, string> mapVersionInfo)
	{
		string str = string.Empty;
		str = "review_android";

		if (mapVersionInfo.ContainsKey(str) == false)
			return;

		string strReviewVer = mapVersionInfo[str];

		// Compared as exact strings, so "1.2.0" does not match "1.2".
		if (strReviewVer != s_bundle_version)
		{
			return;
		}

		_IsReviewMode = true;

		// Gives the name of the next file to read and switches the download manager to the
		// review_android/ URL type.
		s_next_ver_name = str + ".txt";
		fcDownloadManager.SetUrlType(str + "/");
	}

	private static void _Info_TestVersion(Dictionary<string, string> mapVersionInfo)
	{
		string str = string.Empty;
		str = "test_android";

		if (mapVersionInfo.ContainsKey(str) == false)
			return;

		string strReviewVer = mapVersionInfo[str];

		if (strReviewVer != s_bundle_version)
		{
			return;
		}

		_IsTestMode = true;

		s_next_ver_name = str + ".txt";
		fcDownloadManager.SetUrlType(str + "/");
	}

	/// <summary>
	/// Compares major, minor and build as integers; int.Parse throws on a non-numeric part, and
	/// fewer than three parts on either side leaves the type unchanged.
	/// </summary>
	private static void _Info_Version(Dictionary<string, string> mapVersionInfo)
	{
		string str = string.Empty;
		str = "ver_android";

		if (mapVersionInfo.ContainsKey(str) == false)
			return;

		string strMarketVer = mapVersionInfo[str];

		string[] strVers = strMarketVer.Split('.');
		if (strVers.Length < 3)
			return;

		int n_major = int.Parse(strVers[0]);
		int n_minor = int.Parse(strVers[1]);
		int n_build = int.Parse(strVers[2]);

		string[] strMyVers = s_bundle_version.Split('.');
		if (strMyVers.Length < 3)
			return;

		int n_my_major = int.Parse(strMyVers[0]);
		int n_my_minor = int.Parse(strMyVers[1]);
		int n_my_build = int.Parse(strMyVers[2]);

		// Example: server 1.3.0 against bundle 1.2.5 gives Necessary; server 1.2.7 against 1.2.5
		// gives Advice; server 1.2.4 changes nothing. Extra parts beyond the third are ignored.
		if (n_major > n_my_major)
		{
			_client_update_type = fcE_Client_Update_Type.Necessary;
		}
		else if (n_major == n_my_major && n_minor > n_my_minor)
		{
			_client_update_type = fcE_Client_Update_Type.Necessary;
		}
		else if (n_major == n_my_major && n_minor == n_my_minor && n_build > n_my_build)
		{
			_client_update_type = fcE_Client_Update_Type.Advice;
		}
	}

	private static void _Info_MarketLink(Dictionary<string, string> mapVersionInfo)
	{
		string str = string.Empty;
		str = "link_android";

		if (mapVersionInfo.ContainsKey(str) == false)
			return;

		s_store_link = mapVersionInfo[str];
	}

	public static void Info_LoadGameData()
	{
		string fileName = string.Empty;
		string url = string.Empty;

		// Reads the local copy only when the stored "Data" version equals s_data_version and the
		// file exists; otherwise fetches the compressed name from s_data_cdn.
		if (_CheckReadFile("Data", s_data_version, AssetName.GameData.GAME_DATA))
		{
			fileName = AssetName.GameData.GAME_DATA;
			url = "file://" + _GetLocalPath();
		}
		else
		{
			url = s_data_cdn;
			fileName = AssetName.GameData.GAME_DATA_NAME + AssetName.COMPRESS_EXT;
		}

		// _SaveGameData runs when the download finishes, whether it was read locally or from the
		// CDN.
		fcDownloadManager.Instance.AddDown(new fcDownInfo(fileName, url, _SaveGameData, true));
	}

	/// <summary>
	/// On error only the error key is set; nothing is saved.
	/// </summary>
	private static void _SaveGameData(fcDownInfo downInfo, bool error)
	{
		if (error)
		{
			fcDownloadManager.Instance._error_key = "GT_Web_Down_Error_GameData";
			return;
		}

		// A local read is not compressed, so _SaveBytes finds the same version and an existing
		// file and returns without writing.
		_SaveBytes("Data", s_data_version, downInfo);

		if (downInfo._is_compress)
		{
			fcDownloadManager.Instance.SetDownInfo(AssetName.GameData.GAME_DATA, downInfo);
		}
	}

	/// <summary>
	/// Writes downloaded bytes to persistentDataPath and records the version under save_key,
	/// skipping the write when the same version is already stored with its file present.
	/// </summary>
	private static void _SaveBytes(string save_key, int check_version, fcDownInfo down_info)
	{
		byte[] bytes = down_info._down.bytes;
		string file_name = down_info._file_name;

		// For compressed downloads, the version comes from the decompressed payload rather than
		// the caller's check_version.
		if (down_info._is_compress)
		{
			byte[] unzipped_bytes = fcDownloadManager.Decompress(bytes);
			// A failed decompression returns silently, leaving the config and file untouched.
			if (unzipped_bytes == null)
			{
				return;
			}

			bytes = unzipped_bytes;
			// The last 4 bytes hold the version as an Int32 read in host byte order; those bytes
			// stay in the file that is written.
			int _n_bytes = bytes.Length - 4;
			check_version = System.BitConverter.ToInt32(bytes, _n_bytes);

			// 이렇게 전환 시킨다.	
			file_name = file_name.Replace(AssetName.COMPRESS_EXT, ".bytes");
		}

		string str_cur_version = string.Empty;
		// Unchanged version plus an existing file means there is nothing to rewrite.
		if (fcGameConfig.Get(save_key, ref str_cur_version) && str_cur_version == check_version.ToString() && System.IO.File.Exists(_GetLocalPath() + file_name))
		{
			return;
		}

		// 새로 다운 받은 파일 저장 및 버전 정보 업데이트(저장).
		if (save_key.Length > 0)
		{
			// The config version is saved before the file is written; an empty save_key writes the
			// file without recording any version.
			fcGameConfig.Set(save_key, check_version.ToString());
			fcGameConfig.Save();
		}

		System.IO.File.WriteAllBytes(_GetLocalPath() + file_name, bytes);
	}

	/// <summary>
	/// 게임 텍스트.
	/// </summary>
	public static void Info_GameTextDown(DownCallback downCall)
	{
		string fileName = string.Empty;
		string url = string.Empty;

		// The config key includes the language, so each language keeps its own stored text
		// version.
		if (_CheckReadFile("text_ver_" + fcGameServiceType.LANGUAGE_TYPE.ToString(), s_data_text_version, fcSingleton<fcGameText>.Instance.p_bin_text_file_service_name))
		{
			fileName = fcSingleton<fcGameText>.Instance.p_bin_text_file_service_name;
			url = "file://" + _GetLocalPath();
		}
		else
		{
			url = s_data_cdn;
			// Korean uses the bare text name; every other language appends "_" and its enum name
			// before the compressed extension.
			if (fcGameServiceType.LANGUAGE_TYPE != fcE_LANGUAGE_TYPE.KOR)
			{
				fileName = AssetName.GameText.GAME_TEXT_NAME + "_" + fcGameServiceType.LANGUAGE_TYPE.ToString() + AssetName.COMPRESS_EXT;
			}
			else
			{
				fileName = AssetName.GameText.GAME_TEXT_NAME + AssetName.COMPRESS_EXT;
			}
		}
		// Only one pending callback is kept; a second call before completion replaces the first.
		s_call_back_text = downCall;

		fcDownloadManager.Instance.AddDown(new fcDownInfo(fileName, url, _SaveGameText, true));
	}

	/// <summary>
	/// The callback is invoked only after a successful save; on error it is not called.
	/// </summary>
	private static DownCallback s_call_back_text = null;
	private static void _SaveGameText(fcDownInfo downInfo, bool error)
	{
		if (error)
		{
			fcDownloadManager.Instance._error_key = "GT_Web_Down_Error_GameText";
			return;
		}

		_SaveBytes("text_ver_" + fcGameServiceType.LANGUAGE_TYPE.ToString(), s_data_text_version, downInfo);

		if(downInfo._is_compress)
		{
			fcDownloadManager.Instance.SetDownInfo(fcSingleton<fcGameText>.Instance.p_bin_text_file_service_name, downInfo);
		}
		if(s_call_back_text != null)
		{
			s_call_back_text(downInfo, error);
		}
	}
	public static void Info_StartGameTextDown(DownCallback downCall)
	{
		// The local file name is checked first; it is replaced with the CDN name only when no
		// matching local copy exists.
		string fileName = fcSingleton<fcGameText>.Instance.p_bin_start_text_file_service_name;
		string url = string.Empty;

		if (_CheckReadFile("start_text_ver_" + fcGameServiceType.LANGUAGE_TYPE.ToString(), s_start_text_version, fileName))
		{
			url = "file://" + _GetLocalPath();
		}
		else
		{
			url = s_data_cdn;
			// Unlike the game text, every language, including Korean, gets the language suffix
			// here.
			fileName = AssetName.GameText.GAME_START_TEXT_NAME + "_" + fcGameServiceType.LANGUAGE_TYPE.ToString() + AssetName.COMPRESS_EXT;	
		}
		s_call_back_start_text = downCall;

		fcDownloadManager.Instance.AddDown(new fcDownInfo(fileName, url, _SaveStartGameText, true));
	}
	/// <summary>
	/// Same single-slot callback rule as s_call_back_text.
	/// </summary>
	private static DownCallback s_call_back_start_text = null;
	private static void _SaveStartGameText(fcDownInfo downInfo, bool error)
	{
		if (error)
		{
			fcDownloadManager.Instance._error_key = "GT_Web_Down_Error_GameText";
			return;
		}

		_SaveBytes("start_text_ver_" + fcGameServiceType.LANGUAGE_TYPE.ToString(), s_start_text_version, downInfo);

		if (downInfo._is_compress)
		{
			string fileName = fcSingleton<fcGameText>.Instance.p_bin_start_text_file_service_name;
			fcDownloadManager.Instance.SetDownInfo(fileName, downInfo);
		}
		if (s_call_back_start_text != null)
		{
			s_call_back_start_text(downInfo, error);
		}
	}

	/// <summary>
	/// Asset bundle CDN; game data and text are fetched from s_data_cdn instead.
	/// </summary>
	private static void _Info_CDN_Url(Dictionary<string, string> mapVersionInfo)
	{
		string key = "cdn";
		if (mapVersionInfo.ContainsKey(key) == false)
			return;

		s_cdn = mapVersionInfo[key];
	}

	private static void _Info_Data_CDN_Url(Dictionary<string, string> mapVersionInfo)
	{
		string key = "data_cdn";
		if (mapVersionInfo.ContainsKey(key) == false)
			return;

		s_data_cdn = mapVersionInfo[key];
	}

	private static string _GetBundleStreamingPath()
	{
		string path = string.Empty;
		path = Application.streamingAssetsPath + "/";

		return path;
	}

	private static void _Info_NoticeUrl(Dictionary<string, string> mapVersionInfo)
	{
		string key = "notice_url";

		if (mapVersionInfo.ContainsKey(key) == false)
			return;

		s_notice_url = mapVersionInfo[key];
	}

	private static void _Info_WebApiUrl(Dictionary<string, string> mapVersionInfo) {
		string key = "web_api_url";

		if (mapVersionInfo.ContainsKey(key) == false) {
			return;
		}

		s_web_api_url = mapVersionInfo[key];
	}

	private static void _Info_WebAuthUrl(Dictionary<string, string> mapVersionInfo)
	{
		string key = "web_auth_url";

		if (mapVersionInfo.ContainsKey(key) == false)
			return;

		s_web_auth_url = mapVersionInfo[key];
	}

	private static void _Info_UseStoreOBB(Dictionary<string, string> mapVersionInfo)
	{
		string key = "use_store_obb";
		if (mapVersionInfo.ContainsKey(key) == false)
			return;

		string str_bool = mapVersionInfo[key];
		str_bool = str_bool.ToLower();

		// Any value containing "true" in any case enables it, e.g. "True" or "not_true".
		s_use_store_obb = str_bool.Contains("true");
	}

	/// <summary>
	/// Each id is set independently, so an absent key keeps the previous value or the empty
	/// default.
	/// </summary>
	private static void _Info_AdUnitID(Dictionary<string, string> mapVersionInfo)
	{
		string key_global = string.Empty;
		string key_kakao = string.Empty;

		key_global = "ad_id_android";
		key_kakao = "kakao_ad_id_android";

        if (mapVersionInfo.ContainsKey(key_global))
        {
            s_ad_unit_id_global = mapVersionInfo[key_global];
        }

        if (mapVersionInfo.ContainsKey(key_kakao))
        {
            s_ad_unit_id_kakao = mapVersionInfo[key_kakao];
        }
    }

	#region COUNTRY

	/// <summary>
	/// [ 국가 목록 ]
	/// -> 특정 국가에서만 서비스 가능한 컨텐츠의 경우 국가 목록 정보를 설정!
	/// </summary>
	public static List<string> s_country_list = new List<string>();
	/// <summary>
	/// Cleared first, so an absent "country" key leaves the list empty.
	/// </summary>
	private static void _Info_CountryList(Dictionary<string, string> mapVersionInfo)
	{
		s_country_list.Clear();

		string _value = string.Empty;
		string _key = "country";

		if (!mapVersionInfo.TryGetValue(_key, out _value))
			return;

		// Split never returns an empty array, so this check does not trigger; entries keep any
		// spaces around commas.
		string[] _str_split = _value.Split(',');

		if (_str_split.Length == 0)
			return;

		s_country_list.AddRange(_str_split);
	}

	#endregion

	#region LANGUAGE

	/// <summary>
	/// [ 언어 목록 ]
	/// -> 특정 언어에서만 서비스 가능한 컨텐츠의 경우 언어 목록을 설정.
	/// </summary>
	public static List<fcE_LANGUAGE_TYPE> s_language_list = new List<fcE_LANGUAGE_TYPE>();
	/// <summary>
	/// Each comma-separated code is mapped through fcGameServiceType.GetLanguageType, and the
	/// result is added even when a code has no match.
	/// </summary>
	private static void _Info_LanguageList(Dictionary<string, string> mapVersionInfo)
	{
		s_language_list.Clear();

		string _value = string.Empty;
		string _key = "language";

		if (!mapVersionInfo.TryGetValue(_key, out _value))
			return;

		string[] _str_split = _value.Split(',');    // [국가 ISO Code] 로 나열 되어 있음.

		if (_str_split.Length == 0)
			return;

		for (int i = 0; i < _str_split.Length; ++i)
		{
			// 언어 국가코드로 언어 타입 찾기.
			s_language_list.Add(fcGameServiceType.GetLanguageType(_str_split[i]));
		}
	}

	#endregion

	#region LOW_SPEC

	public static bool s_pass_low_spec = false;
	/// <summary>
	/// Left unchanged when the key is absent; same Contains("true") rule as use_store_obb.
	/// </summary>
	private static void _Info_PassLowSpec(Dictionary<string, string> mapVersionInfo)
	{
		string _value = string.Empty;
		string _key = "pass_low_spec";

		if (!mapVersionInfo.TryGetValue(_key, out _value))
			return;

		_value = _value.ToLower();

		s_pass_low_spec = _value.Contains("true");
	}

	#endregion

	#region BLOCK_COUNTRY
	public static List<string> s_block_country = new List<string>();
	/// <summary>
	/// Codes are uppercased before splitting, so "kr,jp" becomes "KR" and "JP"; the list is not
	/// cleared, so each LoadInfo appends.
	/// </summary>
	private static void _Info_BlockCountry(Dictionary<string, string> mapVersionInfo)
	{
		string _value = string.Empty;
		string _key = "block_country";

		if (!mapVersionInfo.TryGetValue(_key, out _value))
			return;

		_value = _value.ToUpper();
		string[] _str_split = _value.Split(',');

		s_block_country.AddRange(_str_split);
	}
	public static string s_block_country_message = string.Empty;
	/// <summary>
	/// The config file stores line breaks as the two characters backslash and n.
	/// </summary>
	private static void _Info_BlockCountryMessage(Dictionary<string, string> mapVersionInfo)
	{
		string _value = string.Empty;
		string _key = "block_country_message";

		if (!mapVersionInfo.TryGetValue(_key, out _value))
			return;

		s_block_country_message = _value;
		// \\n 을 \n으로 바꿔주어야 한다.
		s_block_country_message = s_block_country_message.Replace("\\n", "\n");
	}
	#endregion

	#region SERVICE_CENTER

	public static string s_service_center = string.Empty;
	/// <summary>
	/// Raw value, kept as written.
	/// </summary>
	private static void _Info_ServiceCenter(Dictionary<string, string> mapVersionInfo)
	{
		string _value = string.Empty;
		string _key = "service_center";

		if (!mapVersionInfo.TryGetValue(_key, out _value))
			return;

		s_service_center = _value;
	}

	#endregion

	#region 로컬 경로 읽고 쓰기

	/// <summary>
	/// 로컬 경로 완성.
	/// </summary>
	private static string _GetLocalPath()
	{
		// All saved and reused files live directly under persistentDataPath.
		string path = string.Empty;
		path = Application.persistentDataPath + "/";

		return path;
	}

	/// <summary>
	/// 읽을 파일이 있는지 체크.
	/// </summary>
	private static bool _CheckReadFile(string check_key, int version, string file_name)
	{
		// An empty key always means no local copy is used.
		if (check_key.Length <= 0)
		{
			return false;
		}

		// Only the file name part is checked, so a name with folders is looked up directly under
		// the local path.
		string _act_file_name = System.IO.Path.GetFileName(file_name);

		string _cur_version = string.Empty;
		if (fcGameConfig.Get(check_key, ref _cur_version) == false)
		{
			return false;
		}

		// Example: s_data_version 12 with stored "12" and the file present reads locally; stored
		// "11" or a missing file forces a CDN download.
		if (version.ToString() == _cur_version && System.IO.File.Exists(_GetLocalPath() + _act_file_name) == true)
		{
			return true;
		}

		return false;
	}
	#endregion
}

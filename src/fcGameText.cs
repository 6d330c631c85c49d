/*
 * Loads localized text tables from binary assets into one key-to-string dictionary and offers
 * lookup plus formatting helpers for times, dates, numbers and Korean particles. Loading has a
 * fixed order: LoadStartText clears the dictionary and reads the start-text asset, then LoadBin
 * adds the main table on top, so a key present in both fails the load. ReloadText first checks
 * that both assets can be read before anything is cleared. Static helpers share one scratch
 * StringBuilder, _temp_text, which each call mutates and returns as a string.
 */
using System.IO;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;

/// <summary>
/// Singleton holding every loaded text as a key to string map; start texts and the main table
/// share one dictionary.
/// </summary>
public class fcGameText : fcSingleton<fcGameText>
{	
	/// <summary>
	/// Shared scratch buffer: SetText resets it and loads a text, Replace and Append change it in
	/// place, so calls chain, for example SetText(key) then Replace("{N}", "3").
	/// </summary>
	public static StringBuilder _temp_text = new StringBuilder();

	/// <summary>
	/// Records which source the start text came from, so a duplicate-key error can name it.
	/// </summary>
	string						_start_text_file_name = string.Empty;
	/// <summary>
	/// Keyed by the text's key; a key read twice fails the load.
	/// </summary>
	Dictionary<string, string>	_TextList = new Dictionary<string, string>();

	/// <summary>
	/// Reused by GetTimeString, which clears it at the start of each call.
	/// </summary>
	StringBuilder				_timeTextBuilder = new StringBuilder();
	StringBuilder				_unitTextBuilder = new StringBuilder();

	public string p_bin_text_file_service_name
	{
		get
		{
			// Non-Korean languages get GAME_TEXT_NAME_<language>.bytes; Korean uses the base
			// GAME_TEXT name.
			if(fcGameServiceType.LANGUAGE_TYPE != fcE_LANGUAGE_TYPE.KOR)
				return AssetName.GameText.GAME_TEXT_NAME + "_" + fcGameServiceType.LANGUAGE_TYPE.ToString() + ".bytes";
			return AssetName.GameText.GAME_TEXT;
		}
	}

	public string p_bin_start_text_file_service_name
	{
		get
		{
			// Always carries the language suffix, Korean included.
			return AssetName.GameText.GAME_START_TEXT_NAME + "_" + fcGameServiceType.LANGUAGE_TYPE.ToString() + ".bytes";
		}
	}

	public static void SetText(string text_key)
	{ string_Expension.Reset(_temp_text); _temp_text.Append(fcGameText.Instance.GetText(text_key)); }
	public static string p_temp_text	{ get { return _temp_text.ToString(); } }
	public static void Reset()
	{ string_Expension.Reset(_temp_text); }
	public static string Replace(string old_string, string new_string)
	{ _temp_text.Replace(old_string, new_string); return _temp_text.ToString(); }

	/// <summary>
	/// Resets the buffer, loads the text for text_key, and replaces one placeholder.
	/// </summary>
	public static string Replace(string text_key, string old_string, string new_string)
	{ SetText(text_key); return Replace(old_string, new_string); }

	public static string Append(string add_string)
	{ _temp_text.Append(add_string); return _temp_text.ToString(); }

	public static int Length()
	{ return _temp_text.Length; }

	/// <summary>
	/// Both probes must succeed before LoadStartText clears the dictionary, so a missing asset
	/// returns false and leaves the old texts in place; error_string is set only on a duplicate
	/// key.
	/// </summary>
	public bool ReloadText(ref string error_string)
	{
		byte[] load_bytes = null;
		if (false == _TryLoadStartText(out load_bytes))
			return false;

		byte[] text_asset = null;
		if( false == _TryLoadBin(out text_asset) )
			return false;

		/// => Start Text 로딩
		if( false == LoadStartText(ref error_string) )
			return false;

		if( false == LoadBin(ref error_string) )
			return false;

		return true;
	} // ReloadText(ref string error_string)

	/// <summary>
	/// Tries the resource manager with the service name first, then Resources under the current
	/// language, then Resources under English, and fails only if all three are missing.
	/// </summary>
	bool _TryLoadStartText(out byte[] load_bytes)
	{
		load_bytes = null;

		byte[] bytes = fcResourceManager.LoadBytes(p_bin_start_text_file_service_name, false);
		if(null != bytes)
		{
			load_bytes = bytes;
			_start_text_file_name = p_bin_start_text_file_service_name;
		}
		else
		{
			/// => Start Text 로딩
			_start_text_file_name = "Global/GameStartText/GameStartText_" + fcGameServiceType.LANGUAGE_TYPE.ToString();
			
			// Resources.Load takes a path relative to a Resources folder with no file extension.
			TextAsset text_asset = Resources.Load<TextAsset>(_start_text_file_name);
			if(null == text_asset)
			{
				_start_text_file_name = "Global/GameStartText/GameStartText_" + fcE_LANGUAGE_TYPE.ENG.ToString();
				text_asset = Resources.Load<TextAsset>(_start_text_file_name);
				if(null == text_asset)
					return false;
			}

			load_bytes = text_asset.bytes;
		}

		return true;
	} // _TryLoadStartText(out byte[])

	/// <summary>
	/// Clears the dictionary, so it must run before LoadBin, which only adds.
	/// </summary>
	public bool LoadStartText(ref string error_string)
	{
		byte[] load_bytes = null;
		if (false == _TryLoadStartText(out load_bytes))
			return false;

		_TextList.Clear();
		MemoryStream ms = new MemoryStream(load_bytes);
		BinaryReader binaryReader = new BinaryReader(ms);

		return LoadBinText(binaryReader, _start_text_file_name, ref error_string);
	}

	bool _AddText(string key_string, string value_string)
	{
		// A repeated key returns false and keeps the first value.
		if(_TextList.ContainsKey(key_string))
			return false;
		
		// Turns the two-character sequence backslash-n into a real newline.
		value_string = value_string.Replace("\\n", "\n");

		// The "[E]" marker opts a value into emoticon substitution: the marker is removed, then
		// each bracketed emoticon code is replaced by its emoticon. Values without the marker keep
		// codes as literal text.
		string enom_msg = "[E]";
		if (value_string.Contains(enom_msg) == true)
		{
			value_string = value_string.Replace(enom_msg, string.Empty);

			string edcode = string.Empty;
			foreach (fcE_EMOTICON_TYPE type in Enum.GetValues(typeof(fcE_EMOTICON_TYPE)))
			{
				edcode = "[" + fcUIManager.Instance.GetEmoticonCode(type) + "]";
				if (value_string.Contains(edcode) == true)
				{
					value_string = value_string.Replace("[" + fcUIManager.Instance.GetEmoticonCode(type) + "]", fcUIManager.Instance.GetEmoticon(type));
				} // if
			} // foreach
		} // if

		_TextList.Add(key_string, value_string);

		return true;
	} // _AddText()

	bool _TryLoadBin(out byte[] text_asset)
	{
		text_asset = fcResourceManager.LoadBytes(AssetName.GameText.GAME_TEXT);
		
		// A null or zero-length asset counts as failure.
		if( null == text_asset || 0 == text_asset.Length )
		{
			return false;
		} // if

		return true;
	}

	public bool LoadBin(ref string strError)
	{
		byte[] text_asset = null;
		if( false == _TryLoadBin( out text_asset ) )
			return false;

		MemoryStream ms = new MemoryStream( text_asset );
		BinaryReader binaryReader = new BinaryReader(ms);
		
		return LoadBinText(binaryReader, AssetName.GameText.GAME_TEXT, ref strError);
	} // LoadBin(ref string strError)

	/// <summary>
	/// Reads an Int32 count, then that many key/value string pairs through fcUtil.ReadString.
	/// Entries added before a duplicate or a read exception stay in the dictionary. The exception
	/// path returns false and leaves strError unchanged.
	/// </summary>
	public bool LoadBinText(BinaryReader binaryReader, string file_name, ref string strError)
	{
		try
		{
			int iCnt = binaryReader.ReadInt32();
			for (int i = 0; i < iCnt; ++i )
			{
				string key = fcUtil.ReadString(binaryReader);
				string value = fcUtil.ReadString(binaryReader);

				if( false == _AddText(key, value) )
				{
					strError = "Error Duplicate key : " +file_name + "("+key+")";
					return false;
				} // if
			} // for
		} // try
		catch (Exception)
		{
			return false;
		} // catch

		return true;
	} // LoadBinText(BinaryReader binaryReader, string file_name, ref string strError)

	public bool IsHasText(string strKey)
	{
		string nIndex = strKey;

		return _TextList.ContainsKey(nIndex);
	} // IsHasText()

	public string GetText(string strKey, bool is_error_log = true)
	{
		string text = null;
		string nIndex = strKey;

		if( _TextList.TryGetValue(nIndex, out text) )
		{
			return text;
		} // if

		// A missing key yields an empty string rather than null.
		return string.Empty;
	} // GetText()

	/// <summary>
	/// Replaces every bracketed emoticon code whether or not the text was stored with the [E]
	/// marker.
	/// </summary>
	public string GetTextEmoticon(string key)
	{
		string result = GetText(key);

		foreach (fcE_EMOTICON_TYPE edtype in Enum.GetValues(typeof(fcE_EMOTICON_TYPE)))
		{
			result = result.Replace("[" + fcUIManager.Instance.GetEmoticonCode(edtype) + "]", fcUIManager.Instance.GetEmoticon(edtype));
		} // foreach

		return result;
	} // GetTextEmoticon()

	/// <summary>
	/// Returns true when the name should be rejected; empty input is rejected. ASCII digits and
	/// letters always pass. Korean also allows Hangul syllables U+AC00–U+D7A3. Japanese also allows
	/// CJK ideographs U+4E00–U+9FCF, hiragana U+3040–U+309F and katakana U+30A0–U+30FF. In other
	/// languages non-ASCII characters are not rejected. For example, "abc!" under Korean returns
	/// true at '!'.
	/// </summary>
	public bool IsFilterName(string strString)
	{
		if (strString.Length <= 0) { return true; }

		// english & korean check
		char ch;
		foreach (char ch2 in strString)
		{
			ch = ch2;
			if( ch >= 48 && ch <= 57 )		{ continue; }
			if( ch >= 97 && ch <= 122 )		{ continue; }
			if( ch >= 65 && ch <= 90 )		{ continue; }

			if(fcGameServiceType.LANGUAGE_TYPE == fcE_LANGUAGE_TYPE.KOR)
			{
				if(ch >= 44032 && ch <= 55203)	{ continue; }
				return true;
			}
			else if(fcGameServiceType.LANGUAGE_TYPE == fcE_LANGUAGE_TYPE.JPN)
			{
				if(ch >= 19968 && ch <= 40911)	{ continue; }
				if(ch >= 12352 && ch <= 12447)	{ continue; }
				if(ch >= 12448 && ch <= 12543)	{ continue; }
				return true;
			} // if
		} // foreach

		return false;
	} // IsFilterName()

	public bool IsEnglishOrNumber(string strText)
	{
		// The * quantifier lets an empty string match.
		string pattern = "^[a-zA-Z0-9]*$";
		return System.Text.RegularExpressions.Regex.IsMatch(strText, pattern);
	} // IsEnglishOrNumber()

	public bool IsAlphabet(string strText)
	{
		// Matches exactly one letter, so "ab" is false.
		string pattern = "^[a-zA-Z]$";
		return System.Text.RegularExpressions.Regex.IsMatch(strText, pattern);
	} // IsAlphabet()

	public DateTime ConvertRemainTime(ulong remain_time)
	{
		// Local time plus the given seconds.
		return DateTime.Now.AddSeconds(remain_time);
	}

	#region 시간에 대한 Text 변환

	// 남은 시간을 일수를 포함한 포맷된 문자열로 반환
	public string GetTimeStringMulti(TimeSpan ts, bool bOtherUnitString = false)
	{
		// Spans with days go through GetTimeString; shorter spans use hh:mm:ss.
		if(ts.Days > 0) { return GetTimeString("{Day}{Hours}{Minutes}{Seconds}", ts.Days, ts.Hours, ts.Minutes, ts.Seconds, bOtherUnitString); }

		return GetTimeShortString(ts);
	} // GetTimeStringMulti()

	// 시간텍스트를 반환
	public string GetTimeString(string strMessage, int iDays, int iHours, int iMinutes, int iSeconds, bool bOtherUnitString = false)
	{
		_timeTextBuilder.Remove(0, _timeTextBuilder.Length);
		_timeTextBuilder.Append(strMessage);

		if(iDays <= 0 && iHours <= 0 && iMinutes <= 0 && iSeconds <= 0)
		{
			_timeTextBuilder.Replace("{Day}", "00:00");
			_timeTextBuilder.Replace("{Hours}", string.Empty);
			_timeTextBuilder.Replace("{Minutes}", string.Empty);
			_timeTextBuilder.Replace("{Seconds}", string.Empty);

			return _timeTextBuilder.ToString();
		} // if

		// Day
		if(iDays > 0)
		{
			_unitTextBuilder.Remove(0, _unitTextBuilder.Length);
			// bOtherUnitString selects the alternate keys Day2, Hours2, Minutes2 and Seconds2.
			_unitTextBuilder.Append(fcGameText.Instance.GetText(bOtherUnitString == false ? "Day" : "Day2"));
			_unitTextBuilder.Replace("{Value}", iDays.ToString());

			_timeTextBuilder.Replace("{Day}", _unitTextBuilder.ToString());
		} // if
		else { _timeTextBuilder.Replace("{Day}", string.Empty); } // else

		// Hours
		if(iHours > 0)
		{
			_unitTextBuilder.Remove(0, _unitTextBuilder.Length);
			_unitTextBuilder.Append(fcGameText.Instance.GetText(bOtherUnitString == false ? "Hours" : "Hours2"));
			_unitTextBuilder.Replace("{Value}", iHours.ToString());

			// The leading space separates this unit from the unit written before it.
			if(iDays > 0) { _unitTextBuilder.Insert(0, " "); }

			_timeTextBuilder.Replace("{Hours}", _unitTextBuilder.ToString());
		} // if
		else { _timeTextBuilder.Replace("{Hours}", string.Empty); } // else

		// Minutes
		if(iDays == 0 && iMinutes > 0)
		{
			_unitTextBuilder.Remove(0, _unitTextBuilder.Length);
			_unitTextBuilder.Append(fcGameText.Instance.GetText(bOtherUnitString == false ? "Minutes" : "Minutes2"));
			_unitTextBuilder.Replace("{Value}", iMinutes.ToString());

			if(iDays > 0 || iHours > 0) { _unitTextBuilder.Insert(0, " "); }

			_timeTextBuilder.Replace("{Minutes}", _unitTextBuilder.ToString());
		}
		else { _timeTextBuilder.Replace("{Minutes}", string.Empty); } // else

		// Seconds
		if(iDays == 0 && iHours == 0 && iSeconds > 0)
		{
			_unitTextBuilder.Remove(0, _unitTextBuilder.Length);
			_unitTextBuilder.Append(fcGameText.Instance.GetText(bOtherUnitString == false ? "Seconds" : "Seconds2"));
			_unitTextBuilder.Replace("{Value}", iSeconds.ToString());

			if(iDays > 0 || iHours > 0 || iMinutes > 0) { _unitTextBuilder.Insert(0, " "); }

			_timeTextBuilder.Replace("{Seconds}", _unitTextBuilder.ToString());
		}
		else { _timeTextBuilder.Replace("{Seconds}", string.Empty); } // else

		return _timeTextBuilder.ToString();
	} // GetTimeString()

	// 시,분,초의 포맷형태로 반환
	public string GetTimeShortString(TimeSpan ts)
	{
		// Negative spans show as zero.
		if(ts.TotalSeconds <= 0) { ts = TimeSpan.Zero; }

		// Rounds to the nearest second, for example 59.6 s becomes 60 and prints "00:01:00". The
		// hh format shows only the hours part, so whole days are dropped.
		ts = TimeSpan.FromSeconds(((int)(ts.TotalSeconds + 0.5f)));

		return string.Format("{0:hh\\:mm\\:ss}", ts);
	} // GetTimeShortString()

	// 현재 있는 시간지점에 대한 TimeSpan을 계산하여 GetTimeShortString() 호출.
	public string GetTimeShortString(DateTime dt)
	{
		TimeSpan ts = dt - DateTime.Now;

		return GetTimeShortString(ts);
	} // GetTimeShortString()

	// 가장 큰 시간단위의 숫자를 반환
	public string GetOnePartTimeString(DateTime dt)
	{
		// Shows only the largest positive unit, for example 1 day 5 hours gives the days text with
		// "1".
		StringBuilder strText = new StringBuilder();
		string strValue = string.Empty;
		string strUnit = string.Empty;

		TimeSpan ts = dt - DateTime.Now;

		// For a span that has passed, or is under one second, no branch matches and the unit key
		// and value stay empty.
		if(ts.Days > 0)
		{
			strUnit = "GT_Days";
			strValue = ts.Days.ToString();
		} // if
		else if(ts.Hours > 0)
		{
			strUnit = "GT_Hours";
			strValue = ts.Hours.ToString();
		} // if
		else if(ts.Minutes > 0)
		{
			strUnit = "GT_Minutes";
			strValue = ts.Minutes.ToString();
		} // if
		else if(ts.Seconds > 0)
		{
			strUnit = "GT_Seconds";
			strValue = ts.Seconds.ToString();
		} // if

		strText.Append(GetText(strUnit));
		strText.Replace("{Value}", strValue);

		return strText.ToString();
	} // GetOnePartTimeString()

	#endregion

	#region 날짜에 대한 Text 변환
	/// 콤마 추가
	public string GetNumberComma(int number)
	{
		// The n0 format adds group separators for the current culture and no decimals, for example
		// 1234567 gives "1,234,567" in en-US.
		return string.Format("{0:n0}", number);
	} // GetNumberComma();

	public string GetDateYMDW()
	{
		StringBuilder strDate = new StringBuilder();

		DateTime dt = DateTime.Now;
		strDate.Append(GetText("GT_Date"));
		strDate.Replace("{Y}", dt.Year.ToString());
		strDate.Replace("{M}", dt.Month.ToString());
		strDate.Replace("{D}", dt.Day.ToString());
		// DayOfWeek names give keys GT_Sunday to GT_Saturday, the same keys GetWeek uses.
		strDate.Replace("{W}", GetText("GT_" + dt.DayOfWeek.ToString()));

		return strDate.ToString();
	} // GetDateYMDW()

	public string GetWeek(int type)
	{
		string week = string.Empty;

		// 1 maps to Sunday through 7 to Saturday; any other value returns an empty string.
		switch(type)
		{
		case 1:		week = GetText("GT_Sunday");		break;
		case 2:		week = GetText("GT_Monday");		break;
		case 3:		week = GetText("GT_Tuesday");		break;
		case 4:		week = GetText("GT_Wednesday");		break;
		case 5:		week = GetText("GT_Thursday");		break;
		case 6:		week = GetText("GT_Friday");		break;
		case 7:		week = GetText("GT_Saturday");		break;
		} // switch

		return week;
	} // string GetWeek();
	#endregion

	public string GetWordWithPostPosition(string word, string first, string second)
	{
		// Picks a Korean particle by the last syllable. A last character outside the Hangul
		// syllable block returns the word unchanged. Syllables are laid out so that (offset % 28)
		// is the final-consonant index: '각' has offset 1 and takes first, while '가' has offset 0
		// and takes second.
		char[] chars = word.ToCharArray();
		char letter = chars[chars.Length - 1];
		if (!(letter >= '가' && letter <= '힣'))
			return word;

		string postPosition = (letter - '가') % 28 > 0 ? first : second;

		return word + postPosition;
	}
} // end fcGameText

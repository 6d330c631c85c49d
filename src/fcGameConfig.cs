/*
 * Stores settings as string key-value pairs in a JSON file under the persistent data path. The
 * dictionary loads lazily on first access and reloads whenever the path changes; a missing or
 * unreadable file leaves it empty and logs a warning. Set and Delete change only memory, so Save
 * must be called to write the file. Typed values are written with the invariant culture and read
 * back with the matching parser.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class fcGameConfig
{
	const string FILE_NAME = "GameConfig.json";

	static Dictionary<string, string> _values;
	static string _values_path;

	static string _FilePath
	{
		get { return Path.Combine(Application.persistentDataPath, FILE_NAME); }
	}

	static Dictionary<string, string> _Values
	{
		get
		{
			// Comparing with the stored path means a change of persistentDataPath drops the cached
			// values and reads the new file.
			if (_values == null || _values_path != _FilePath)
			{
				_values = new Dictionary<string, string>();
				_values_path = _FilePath;
				try
				{
					if (File.Exists(_FilePath))
					{
						Dictionary<string, string> loaded = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(_FilePath));
						// A JSON null literal deserializes to null, in which case the empty
						// dictionary is kept.
						if (loaded != null)
							_values = loaded;
					}
				}
				catch (Exception e)
				{
					Debug.LogWarning("fcGameConfig load failed: " + e.Message);
				}
			}
			return _values;
		}
	}

	public static void Save()
	{
		try
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(_FilePath, System.Text.Json.JsonSerializer.Serialize(_Values));
		}
		catch (Exception e)
		{
			Debug.LogWarning("fcGameConfig save failed: " + e.Message);
		}
	}

	public static void Delete(string key)
	{
		_Values.Remove(key);
	}

	static void _Set(string key, string value)
	{
		// A null value is stored as an empty string, so values set here are never null.
		_Values[key] = value ?? string.Empty;
	}

	public static void Set(string key, string value) { _Set(key, value); }
	public static void Set(string key, bool value) { _Set(key, value ? "1" : "0"); }
	public static void Set(string key, int value) { _Set(key, value.ToString(CultureInfo.InvariantCulture)); }
	public static void Set(string key, uint value) { _Set(key, value.ToString(CultureInfo.InvariantCulture)); }
	public static void Set(string key, long value) { _Set(key, value.ToString(CultureInfo.InvariantCulture)); }
	public static void Set(string key, ulong value) { _Set(key, value.ToString(CultureInfo.InvariantCulture)); }
	/// <summary>
	/// The "R" round-trip format writes enough digits for parsing to return the same float.
	/// </summary>
	public static void Set(string key, float value) { _Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }

	public static bool Get(string key, ref string value)
	{
		string text;
		if (!_Values.TryGetValue(key, out text))
			return false;
		value = text;
		return true;
	}

	public static bool Get(string key, ref bool value)
	{
		string text;
		if (!_Values.TryGetValue(key, out text))
			return false;
		// Accepts both the "1"/"0" that Set writes and true/false text, which bool.TryParse reads
		// regardless of case.
		if (text == "1" || text == "0")
		{
			value = text == "1";
			return true;
		}
		bool parsed;
		if (!bool.TryParse(text, out parsed))
			return false;
		value = parsed;
		return true;
	}

	public static bool Get(string key, ref int value) { return _Get(key, ref value, NumberStyles.Integer, int.TryParse); }
	public static bool Get(string key, ref uint value) { return _Get(key, ref value, NumberStyles.Integer, uint.TryParse); }
	public static bool Get(string key, ref long value) { return _Get(key, ref value, NumberStyles.Integer, long.TryParse); }
	public static bool Get(string key, ref ulong value) { return _Get(key, ref value, NumberStyles.Integer, ulong.TryParse); }
	public static bool Get(string key, ref byte value) { return _Get(key, ref value, NumberStyles.Integer, byte.TryParse); }
	public static bool Get(string key, ref float value) { return _Get(key, ref value, NumberStyles.Float, float.TryParse); }

	delegate bool TryParser<T>(string s, NumberStyles style, IFormatProvider provider, out T result);

	/// <summary>
	/// Returns false and leaves value unchanged when the key is missing or the text does not parse;
	/// for example, "300" read as a byte fails because it overflows.
	/// </summary>
	static bool _Get<T>(string key, ref T value, NumberStyles style, TryParser<T> parse)
	{
		string text;
		T parsed;
		if (!_Values.TryGetValue(key, out text) || !parse(text, style, CultureInfo.InvariantCulture, out parsed))
			return false;
		value = parsed;
		return true;
	}
}

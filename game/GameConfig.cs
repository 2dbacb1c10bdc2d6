using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The values the game's server sends. The server is not rebuilt: whatever downloads them hands
/// them to SetDownloadedValues, which replaces the held values and runs the registered callbacks.
/// </summary>
public static class GameConfig
{
	static Dictionary<string, string> values = new Dictionary<string, string>();
	static Action downloaded;

	public static bool HaveConfigValue(string key)
	{
		return values.ContainsKey(key);
	}

	public static int GetConfigValueAsInt(string key)
	{
		int v;
		int.TryParse(Get(key), out v);
		return v;
	}

	public static bool GetConfigValueAsBool(string key)
	{
		string v = Get(key);
		return v == "1" || string.Equals(v, "true", StringComparison.OrdinalIgnoreCase);
	}

	public static void RegisterConfigValuesDownloadedCallback(Action cb)
	{
		downloaded += cb;
	}

	public static void UnregisterConfigValuesDownloadedCallback(Action cb)
	{
		downloaded -= cb;
	}

	public static void SetDownloadedValues(Dictionary<string, string> v)
	{
		Debug.Log("+++ GameConfig downloaded " + v.Count + " values");
		values = new Dictionary<string, string>(v);
		if (downloaded != null)
			downloaded();
	}

	static string Get(string key)
	{
		string v;
		values.TryGetValue(key, out v);
		return v;
	}
}

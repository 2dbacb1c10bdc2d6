using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The texts of the game, read from Resources/Texts/&lt;language&gt;.txt: one "key=value" a line,
/// "\n" written as backslash-n. A missing key comes back as itself.
/// </summary>
public static class Trl
{
	static Dictionary<string, string> texts;

	public static string GetLanguage()
	{
		return "EN";
	}

	public static string Get(string key)
	{
		if (texts == null)
			Load();
		string s;
		return texts.TryGetValue(key, out s) ? s : key;
	}

	public static string GetFormat(string key, object arg)
	{
		return Get(key).Replace("{0}", arg.ToString());
	}

	static void Load()
	{
		texts = new Dictionary<string, string>();
		TextAsset a = Resources.Load("Texts/" + GetLanguage()) as TextAsset;
		if (a == null)
			return;
		foreach (string line in a.text.Split('\n'))
		{
			int i = line.IndexOf('=');
			if (i > 0)
				texts[line.Substring(0, i)] = line.Substring(i + 1).TrimEnd('\r').Replace("\\n", "\n");
		}
	}
}

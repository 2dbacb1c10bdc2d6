// Stand-in of CodeStage Anti-Cheat Toolkit's ObscuredPrefs (outside code): a small working replacement that keeps the values plainly in PlayerPrefs.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
		public static string GetString(string key) => PlayerPrefs.GetString(key);
		public static bool HasKey(string key) => PlayerPrefs.HasKey(key);
		public static void Save() { PlayerPrefs.Save(); }
	}
}

using System;
using UnityEngine;

/// <summary>
/// Premium mode and boosters run until a saved end time (PlayerPrefs strings "PremiumModeEnd" and
/// "BoosterEnd_" + booster, UTC seconds). The daily challenge: build 3 structures in a day.
/// </summary>
public static class Premium
{
	public static int bankNationsExchangeCommisionPercent = 10;

	const int dcBuildings = 3;

	static long Now() { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }

	// Seconds left until the saved end time.
	static long Left(string key) { return long.Parse(PlayerPrefs.GetString(key, "0")) - Now(); }

	public static bool IsPremiumMode() { return Left("PremiumModeEnd") > 0; }

	public static void AddPremiumModeDays(int days)
	{
		PlayerPrefs.SetString("PremiumModeEnd", (Now() + Math.Max(0, Left("PremiumModeEnd")) + days * 86400L).ToString());
		PlayerPrefs.Save();
		Debug.Log("+++ Premium.AddPremiumModeDays " + days);
	}

	public static string GetPremiumModeLeftTimeText(bool full) { return TimeText(Left("PremiumModeEnd"), full); }

	public static string GetPremiumModeText()
	{
		return IsPremiumMode() ? Trl.GetFormat("tPremiumModeActive", GetPremiumModeLeftTimeText(true)) : Trl.Get("tPremiumModeInactive");
	}

	public static bool HasBooster(int i) { return Left("BoosterEnd_" + i) > 0; }
	public static Material GetBoosterMaterial(int i) { return Resources.Load("Boosters/booster_" + i) as Material; }
	public static string GetBoosterTimeText(eBooster b, bool full) { return TimeText(Left("BoosterEnd_" + (int)b), full); }
	public static string GetBoosterName(int i) { return Trl.Get("tBoosterName_" + i); }

	public static string GetBoosterDescription(int i, bool withTime)
	{
		return Trl.Get("tBoosterDescription_" + i) + (withTime && HasBooster(i) ? "\n" + GetBoosterTimeText((eBooster)i, true) : "");
	}

	// "2d 5h" or "5h 12m"; full puts it in the "time left" text.
	static string TimeText(long seconds, bool full)
	{
		TimeSpan t = TimeSpan.FromSeconds(Math.Max(0, seconds));
		string s = t.Days > 0 ? t.Days + "d " + t.Hours + "h" : t.Hours + "h " + t.Minutes + "m";
		return full ? Trl.GetFormat("tTimeLeft", s) : s;
	}

	static int Today() { return (int)(Now() / 86400); }
	static int BuiltToday() { return PlayerPrefs.GetInt("DC_Day", -1) == Today() ? PlayerPrefs.GetInt("DC_Built", 0) : 0; }

	public static bool IsActiveDC() { return BuiltToday() < dcBuildings; }
	public static float GetDCProgress() { return (float)BuiltToday() / dcBuildings; }

	public static void BuildStructure()
	{
		PlayerPrefs.SetInt("DC_Built", BuiltToday() + 1);
		PlayerPrefs.SetInt("DC_Day", Today());
	}

	public static int GetBankValue() { return Player.GetBankNationsExchangeGold(); }

	// Nothing grants a premium mission: only premium mode opens it.
	public static bool IsPremiumMissionAvailable() { return false; }

	// Premium mode opens the whole colour editor.
	public static int GetColorEditorLevel() { return IsPremiumMode() ? 2 : 0; }
}

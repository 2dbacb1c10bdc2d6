/*
 * Load parses one nation's PlayerPrefs save into static fields, and Save writes the same keys back
 * and flushes, so Load must run first: until then nationID is null, GetNation gives -1 and
 * structures is null. The calls that change structures, planes, pilots, wounds or the bank save at
 * once; AddGold and AddSilver do not. Plane seats hold indices into pilots, which
 * GetPlayerPlaneWithPilot and GetCrewCount search. The cloud-save calls pack every nation's save
 * and the bank into lines, replace all local saves on import and reload the current nation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The save of the nation being played (PlayerPrefs string "Save_" + nation, "key=value;..." pairs)
/// and the nations' bank that all nations share (PlayerPrefs int "BankNations").
/// </summary>
public static class Player
{
	public static int finishedMissions;
	public static int[] structures;
	public static int[] skills;
	public static int planesInHangar = 2;
	public static int pilotsInBarrack = 4;
	public static int fuelInTank = 100;
	public static int repairsDone;
	public static List<Pilot> pilots = new List<Pilot>();
	public static List<PlayerPlane> planes = new List<PlayerPlane>();

	const int fuelPerPlane = 20;
	const string bankKey = "BankNations";
	// One hangar, one barracks, one full fuel tank; no planes, no pilots.
	const string newGame = "fm=0;gold=100;silver=300;fuel=100;st=1 0 1 1 0 0;sk=0 0 0 0;rep=0;tut=0;pl=;pi=";
	/// <summary>
	/// An index in this array is the nation number GetNation returns, which MissionGenerator uses
	/// to index its nations, so the order matters.
	/// </summary>
	static readonly string[] nations = { "US", "EN", "RUS", "GER", "JAP" };
	static string nationID;
	static int gold, silver, fuel;

	public static void Load(string nation)
	{
		nationID = nation;
		// A nation without a save key starts from newGame, but every key must be present in a
		// stored save: the dictionary indexer throws for a missing one, and int.Parse throws on
		// non-numbers.
		var d = Parse(PlayerPrefs.GetString("Save_" + nation, newGame));
		finishedMissions = int.Parse(d["fm"]);
		gold = int.Parse(d["gold"]);
		silver = int.Parse(d["silver"]);
		fuel = int.Parse(d["fuel"]);
		structures = Ints(d["st"]);
		skills = Ints(d["sk"]);
		repairsDone = int.Parse(d["rep"]);
		// The tutorial step lives in the save, so each nation keeps its own tutorial progress.
		Tutorial.step = int.Parse(d["tut"]);
		planes = new List<PlayerPlane>();
		// An empty "pl" splits into one empty string, which the length check skips, so a new game
		// has no planes.
		foreach (string s in d["pl"].Split('/'))
			if (s.Length > 0)
				planes.Add(PlayerPlane.FromSave(s));
		pilots = new List<Pilot>();
		foreach (string s in d["pi"].Split('/'))
			if (s.Length > 0)
				pilots.Add(Pilot.FromSave(s));
		Debug.Log("+++ Player.Load " + nation + " missions " + finishedMissions);
	}

	public static void Save()
	{
		// Pairs are split on ';' and '=', lists on '/', and numbers on ' ', so no saved value may
		// contain these characters.
		PlayerPrefs.SetString("Save_" + nationID, "fm=" + finishedMissions + ";gold=" + gold + ";silver=" + silver + ";fuel=" + fuel
			+ ";st=" + string.Join(" ", structures) + ";sk=" + string.Join(" ", skills) + ";rep=" + repairsDone + ";tut=" + Tutorial.step
			+ ";pl=" + string.Join("/", planes.ConvertAll(p => p.ToSave())) + ";pi=" + string.Join("/", pilots.ConvertAll(p => p.ToSave())));
		PlayerPrefs.Save();
	}

	public static void DeleteSave()
	{
		PlayerPrefs.DeleteKey("Save_" + nationID);
		PlayerPrefs.Save();
		// Since the key is gone, the reload gives the newGame state.
		Load(nationID);
	}

	static Dictionary<string, string> Parse(string save)
	{
		var d = new Dictionary<string, string>();
		foreach (string kv in save.Split(';'))
		{
			int i = kv.IndexOf('=');
			// The test i > 0 skips empty segments and segments with an empty key; a repeated key
			// keeps its last value, so "fm=3;fm=5" gives fm 5.
			if (i > 0)
				d[kv.Substring(0, i)] = kv.Substring(i + 1);
		}
		return d;
	}

	internal static int[] Ints(string s)
	{
		// An empty string gives an empty array, because Split would give [""] and int.Parse would
		// throw on it; "1 0 1" gives [1, 0, 1].
		return s.Length == 0 ? new int[0] : Array.ConvertAll(s.Split(' '), int.Parse);
	}

	public static bool IsInitialized() { return nationID != null; }
	public static int GetNation() { return Array.IndexOf(nations, nationID); }
	public static string GetNationID() { return nationID; }

	public static int GetGold() { return gold; }
	public static void AddGold(int n) { gold += n; }
	public static int GetSilver() { return silver; }
	public static void AddSilver(int n) { silver += n; }
	public static int GetFuel() { return fuel; }

	public static int GetBuildingsCount(int t) { return structures[t]; }

	public static void UpgradeStructure(eBuilding t)
	{
		// The building number must be below structures.Length (6 in a new game).
		structures[(int)t]++;
		Save();
	}

	// Running cost of the base: 10 a building, 20 a plane, 5 a pilot.
	public static int BaseCost()
	{
		int c = 0;
		foreach (int s in structures)
			c += s * 10;
		// In a new game, st is "1 0 1 1 0 0", which gives 3 buildings at 10 each, so 30, and the
		// save has no planes or pilots.
		return c + planes.Count * 20 + pilots.Count * 5;
	}

	public static int GetPlanesCount() { return planes.Count; }

	public static void AddPlayerPlane(PlayerPlane p)
	{
		planes.Add(p);
		Save();
	}

	public static PlayerPlane GetPlayerPlaneWithPilot(Pilot p)
	{
		int i = GetPilotIndex(p);
		// A pilot missing from the list gives -1 and null without a scan; otherwise the first
		// plane whose seats hold the index wins.
		if (i >= 0)
			foreach (PlayerPlane pp in planes)
				if (Array.IndexOf(pp.seats, i) >= 0)
					return pp;
		return null;
	}

	public static int GetPilotsCount() { return pilots.Count; }

	public static int GetCrewCount()
	{
		int c = 0;
		foreach (Pilot p in pilots)
			if (GetPlayerPlaneWithPilot(p) != null)
				c++;
		return c;
	}

	public static Pilot GetPilot(int i) { return i >= 0 && i < pilots.Count ? pilots[i] : null; }
	public static int GetPilotIndex(Pilot p) { return pilots.IndexOf(p); }

	public static void AddPilot(Pilot p)
	{
		pilots.Add(p);
		Save();
	}

	public static void HealAll()
	{
		foreach (Pilot p in pilots)
			p.wounded = false;
		Save();
	}

	// Fuel for a mission of every plane that is ready and has a crew.
	public static int GetFuelAmountForPlanes()
	{
		int c = 0;
		foreach (PlayerPlane p in planes)
			if (p.state == 0 && p.HasPilots())
				c += fuelPerPlane;
		return c;
	}

	public static bool HasRemovedAds() { return PlayerPrefs.GetInt("NoAds", 0) == 1; }
	public static bool HaveAnyInAppPurchases() { return HasRemovedAds() || PlayerPrefs.GetInt("InAppPurchased", 0) == 1; }

	//-------------------------------------------------------------------
	public static int GetBankNationsExchangeGold() { return PlayerPrefs.GetInt(bankKey, 0); }

	public static void TransferGoldToBankNationsExchange(int n)
	{
		gold -= n;
		// The commission uses integer division and rounds down: with n = 15 and 10 percent, the
		// bank gains 14 and gold loses 15. The PlayerPrefs.Save inside Save flushes the bank value
		// too.
		PlayerPrefs.SetInt(bankKey, GetBankNationsExchangeGold() + n - n * Premium.bankNationsExchangeCommisionPercent / 100);
		Save();
	}

	public static void TransferGoldFromBankNationsExchange(int n)
	{
		// Withdrawals pay no commission: the bank drops by n and gold rises by n.
		PlayerPrefs.SetInt(bankKey, GetBankNationsExchangeGold() - n);
		gold += n;
		Save();
	}

	//-------------------------------------------------------------------
	// Cloud save: "BANK:n" and one "NATION:save" line for each nation that has a save.
	public static uint GetSaveCloudUserId() { return (uint)PlayerPrefs.GetInt("CloudUserId", 0); }

	public static string ExportCloudSave()
	{
		// Saving first puts the current nation's in-memory state into the export.
		if (IsInitialized())
			Save();
		string s = "BANK:" + GetBankNationsExchangeGold();
		foreach (string n in nations)
			if (PlayerPrefs.HasKey("Save_" + n))
				s += "\n" + n + ":" + PlayerPrefs.GetString("Save_" + n);
		return s;
	}

	public static void ImportCloudSave(string cloudSave)
	{
		// Import replaces everything, so a nation with no line in the cloud save loses its local
		// save.
		DeleteAllSaves();
		foreach (string line in cloudSave.Split('\n'))
		{
			int i = line.IndexOf(':');
			// Lines without ':' are skipped. The name is the text before the first ':', and the
			// rest is the save.
			if (i < 0)
				continue;
			// Without a BANK line the bank stays deleted and reads as 0.
			if (line.StartsWith("BANK:"))
				PlayerPrefs.SetInt(bankKey, int.Parse(line.Substring(i + 1)));
			else
				PlayerPrefs.SetString("Save_" + line.Substring(0, i), line.Substring(i + 1));
		}
		PlayerPrefs.Save();
		// When the import has no save for the current nation, Load starts it as a new game.
		if (IsInitialized())
			Load(nationID);
	}

	public static void DeleteSaveOnRegisterNewCloudAccount()
	{
		DeleteAllSaves();
		PlayerPrefs.Save();
		if (IsInitialized())
			Load(nationID);
	}

	static void DeleteAllSaves()
	{
		foreach (string n in nations)
			PlayerPrefs.DeleteKey("Save_" + n);
		PlayerPrefs.DeleteKey(bankKey);
	}

	public static string GetSavePreviewLabels() { return Trl.Get("tSavePreviewLabels"); }

	public static string GetSavePreview(string save)
	{
		return string.Join("\n", Totals(save));
	}

	public static CloudSave_GameInterface.CompareSaveResult CompareSave(string save1, string save2)
	{
		int[] a = Totals(save1), b = Totals(save2);
		// Finished missions decide, and gold only breaks a tie. Planes and pilots do not count, so
		// 12 missions beat 10 whatever the gold.
		int c = a[0] != b[0] ? a[0].CompareTo(b[0]) : a[1].CompareTo(b[1]);
		if (c > 0)
			return CloudSave_GameInterface.CompareSaveResult.Save1IsBetter;
		if (c < 0)
			return CloudSave_GameInterface.CompareSaveResult.Save2IsBetter;
		return CloudSave_GameInterface.CompareSaveResult.Equal;
	}

	// Finished missions, gold, planes and pilots of every nation in a cloud save.
	static int[] Totals(string cloudSave)
	{
		var v = new int[4];
		foreach (string line in cloudSave.Split('\n'))
		{
			int i = line.IndexOf(':');
			// Bank gold is left out of the totals.
			if (i < 0 || line.StartsWith("BANK:"))
				continue;
			var d = Parse(line.Substring(i + 1));
			v[0] += int.Parse(d["fm"]);
			v[1] += int.Parse(d["gold"]);
			// A list is counted by its '/' parts, and an empty field counts 0 instead of Split's
			// 1.
			v[2] += d["pl"].Length > 0 ? d["pl"].Split('/').Length : 0;
			v[3] += d["pi"].Length > 0 ? d["pi"].Split('/').Length : 0;
		}
		return v;
	}
}

/*
 * Holds one owned plane's seats, upgrades, health and paint, and turns it into one comma-separated
 * save line and back. SetPilot grows the seat array as needed and saves the player at once. ToSave
 * appends the paint fields only when colorSetup is set, and FromSave rebuilds colorSetup only when
 * the line has more than six fields. Numbers go through the invariant culture, so the decimal
 * separator is the same on every device.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// An owned plane. Saved as "prefabID,colorID,state,hp,seats,upgrades" and, once painted,
/// ",colors,texAid,texBid,decals" (lists space-separated).
/// </summary>
public class PlayerPlane
{
	public string prefabID;
	public int colorID;
	public PlaneColorSetup colorSetup;
	// 0 ready, 1 repaired, 2 damaged
	public int state;
	public float hp = 1;
	// Pilot index for each seat, -1 when empty.
	public int[] seats = new int[0];
	public int[] upgrades = new int[0];

	public void InitPilots() { seats = new int[0]; }
	/// <summary>
	/// Four upgrade slots, each starting at 0.
	/// </summary>
	public void InitUpgrades() { upgrades = new int[4]; }

	public void InitHP()
	{
		hp = 1;
		state = 0;
	}

	public bool HasPilots()
	{
		foreach (int s in seats)
			if (s >= 0)
				return true;
		return false;
	}

	/// <summary>
	/// hp 0.75 gives (1 - 0.75) * 100 = 25; the cast truncates, so 0.755 also gives 24.
	/// </summary>
	public int RepairCost() { return (int)((1 - hp) * 100); }

	public string GetNameShort() { return PlaneBody.ShortName(prefabID); }

	public void SetPilot(int seat, int pilotIndex)
	{
		int n = seats.Length;
		if (seat >= n)
		{
			// Array.Resize fills new slots with 0, which would name pilot 0, so the loop below
			// marks the gap as empty. For example, length 1 and seat 3 resize to 4, slots 1 and 2
			// become -1, and slot 3 gets the pilot.
			Array.Resize(ref seats, seat + 1);
			for (; n < seat; n++)
				seats[n] = -1;
		}
		seats[seat] = pilotIndex;
		Player.Save();
	}

	public int GetPilotID(int seat) { return seat < seats.Length ? seats[seat] : -1; }

	static string F(float f) { return f.ToString(CultureInfo.InvariantCulture); }

	internal string ToSave()
	{
		string s = prefabID + "," + colorID + "," + state + "," + F(hp) + "," + string.Join(" ", seats) + "," + string.Join(" ", upgrades);
		if (colorSetup != null)
		{
			string c = "";
			foreach (Color col in colorSetup.colors)
				c += " " + F(col.r) + " " + F(col.g) + " " + F(col.b) + " " + F(col.a);
			// Each colour value is written with a leading space, and Substring(1) drops the first
			// one, so the list starts without one.
			s += "," + c.Substring(1) + "," + colorSetup.texAid + "," + colorSetup.texBid + "," + string.Join(" ", Array.ConvertAll(colorSetup.decals, d => d.id));
		}
		return s;
	}

	internal static PlayerPlane FromSave(string s)
	{
		string[] f = s.Split(',');
		var p = new PlayerPlane { prefabID = f[0], colorID = int.Parse(f[1]), state = int.Parse(f[2]), hp = float.Parse(f[3], CultureInfo.InvariantCulture), seats = Player.Ints(f[4]), upgrades = Player.Ints(f[5]) };
		// Only painted planes carry fields 6 to 9.
		if (f.Length > 6)
		{
			var cs = p.colorSetup = new PlaneColorSetup();
			float[] c = Array.ConvertAll(f[6].Split(' '), x => float.Parse(x, CultureInfo.InvariantCulture));
			// The new setup's colors array sets how many colours are read, four floats each in r,
			// g, b, a order as ToSave writes them.
			for (int i = 0; i < cs.colors.Length; i++)
				cs.colors[i] = new Color(c[i * 4], c[i * 4 + 1], c[i * 4 + 2], c[i * 4 + 3]);
			cs.texAid = int.Parse(f[7]);
			cs.texBid = int.Parse(f[8]);
			cs.decals = Array.ConvertAll(Player.Ints(f[9]), id => new Decal { id = id });
		}
		return p;
	}
}

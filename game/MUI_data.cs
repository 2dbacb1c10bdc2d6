using UnityEngine;

public static class MUI_data
{
	// Size of the UI in world units per layout unit.
	public static float scale = 1;

	public static void Set(int i, bool b)
	{
		PlayerPrefs.SetInt("MUI_data_" + i, b ? 1 : 0);
	}

	public static void Save()
	{
		PlayerPrefs.Save();
	}
}

/// <summary>
/// Achievements are thresholds of finished missions, planes, pilots and buildings.
/// </summary>
public static class Achievements
{
	static readonly int[][] goals = { new[] { 1, 10, 50, 100 }, new[] { 1, 3, 5 }, new[] { 1, 5, 10 }, new[] { 5, 10, 20 } };

	public static float GetTotalProgressF()
	{
		int b = 0;
		foreach (int s in Player.structures)
			b += s;
		int[] v = { Player.finishedMissions, Player.GetPlanesCount(), Player.GetPilotsCount(), b };
		int n = 0, r = 0;
		for (int i = 0; i < goals.Length; i++)
			foreach (int g in goals[i])
			{
				n++;
				if (v[i] >= g)
					r++;
			}
		return (float)r / n;
	}
}

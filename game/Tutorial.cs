/// <summary>
/// The tutorial step, kept in the nation's save (Player.Load/Save).
/// </summary>
public static class Tutorial
{
	internal static int step;

	public static int GetStep() { return step; }
	public static bool IsFinished() { return step >= (int)eTutorial.finished; }
	// Recruits are shown from step 57.
	public static bool ShowPilots() { return step >= (int)eTutorial.pilots; }
}

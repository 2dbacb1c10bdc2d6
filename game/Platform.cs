/// <summary>
/// The settings of this build: Android, free to play, with in-app purchases.
/// </summary>
public static class Platform
{
	public static bool android = true;
	public static bool iOS = false;
	public static bool useIAP = true;
	public static bool paidGame = false;
	public static bool testVersionWithoutSaves = false;
}

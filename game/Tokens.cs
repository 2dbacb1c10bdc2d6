/// <summary>
/// Values handed from one window to the next: the booster BoosterTag was clicked for.
/// </summary>
public static class Tokens
{
	public static eBooster booster;
}

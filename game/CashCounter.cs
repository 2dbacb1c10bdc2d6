/*
 * Turns an integer amount into display text, whatever the device's culture.
 */
using System.Globalization;

public static class CashCounter
{
	// Thousands are separated: 12345 gives "12,345".
	public static string GetFormattedValue(int v)
	{
		return v.ToString("N0", CultureInfo.InvariantCulture);
	}
}

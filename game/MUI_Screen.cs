/*
 * Gives the screen height in pixels, read again at each access.
 */
using UnityEngine;

public static class MUI_Screen
{
	public static int height
	{
		get { return Screen.height; }
	}
}

using UnityEngine;

// Menu sounds; audio is a device: playing a sound logs it.
public static class MUI_Sound
{
	public static void Play(int i)
	{
		Debug.Log("+++ MUI_Sound play " + i);
	}
}

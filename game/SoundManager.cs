using UnityEngine;

// Audio is a device: playing a sound logs it.
public static class SoundManager
{
	public static void Play(eSoundFX fx, GameObject go)
	{
		Debug.Log("+++ Sound play " + fx + " at " + go.name);
	}
}

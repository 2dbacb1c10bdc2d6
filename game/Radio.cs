using UnityEngine;

/// <summary>
/// Radio voice messages. Clips wait in a RadioList and a hidden "Radio" object plays them one after
/// another, each taking clipSeconds. Audio is a device: playing a clip logs its path.
/// </summary>
public class Radio : MonoBehaviour
{
	public static float clipSeconds = 2f;

	static Radio instance;

	RadioList list = new RadioList();
	float endTime;

	public static string GetRadioDir()
	{
		// The voices are kept in a folder per text language.
		return Trl.GetLanguage();
	}

	public static void MessageI(string name)
	{
		Queue("Intro/" + name);
	}

	public static void Message(eRadio m)
	{
		Queue("Message/" + m);
	}

	public static void MessageB(string name)
	{
		Queue("Briefing/" + name);
	}

	public static void MessageBase(string name)
	{
		Queue("Base/" + name);
	}

	public static void Stop()
	{
		if (instance)
		{
			instance.list.Clear();
			instance.endTime = 0;
		}
	}

	static void Queue(string clip)
	{
		if (!instance)
		{
			GameObject g = new GameObject("Radio");
			DontDestroyOnLoad(g);
			instance = g.AddComponent<Radio>();
		}
		instance.list.AddDifferent(GetRadioDir() + "/" + clip);
	}

	void Update()
	{
		if (Time.time < endTime || list.Empty())
			return;
		Debug.Log("+++ Radio play " + list.Get());
		endTime = Time.time + clipSeconds;
	}
}

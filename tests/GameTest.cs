using System.Reflection;
using UnityEngine;
using Xunit;

// The game's state is static: the tests run one at a time, each from an empty engine and empty prefs.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts as the program does: a new EN game and the SDK bridge started anew.</summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Host.Reset();
		typeof(Adunion4Unity).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Player.Load("EN");
		_ = Adunion4Unity.Instance;
	}

	protected static T Add<T>(GameObject parent = null) where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		if (parent != null) go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	/// <summary>An inactive object, so that a test can set a component's fields before Awake.</summary>
	protected static T Inactive<T>(out GameObject go) where T : Component
	{
		go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		return go.AddComponent<T>();
	}

	protected static TextMesh Text(GameObject parent = null) { return Add<TextMesh>(parent); }
}

using System;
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
		BaseMenu.hangarView = false;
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

	/// <summary>What the engine and the game log while a runs (audio is a device: what plays is logged).</summary>
	protected static string Log(Action a)
	{
		var w = new System.IO.StringWriter(); var o = Console.Out;
		Console.SetOut(w);
		try { a(); } finally { Console.SetOut(o); }
		return w.ToString();
	}

	protected static TextMesh Text(GameObject parent = null) { return Add<TextMesh>(parent); }

	/// <summary>Counts the Click messages that a button or a parent receives.</summary>
	protected class Clicked : MonoBehaviour { public int n; void Click() { n++; } }

	/// <summary>The scene's ColorSetup, which the message box and the base menu set styles on.</summary>
	protected static ColorSetup Colors()
	{
		var c = Inactive<ColorSetup>(out GameObject go);
		c.quad = Add<Renderer>().gameObject;
		c.cam = go.AddComponent<Camera>();
		c.cam2 = go.AddComponent<Camera>();
		go.SetActive(true);
		return c;
	}

	/// <summary>The scene's MessageBox: text, 7 portraits, 5 buttons, the last one buying gold.</summary>
	protected static MessageBox Box()
	{
		Colors();
		var b = Inactive<MessageBox>(out GameObject go);
		b.tm = Text(go);
		b.tm.gameObject.AddComponent<Renderer>();
		b.bkg = b.anchorL = go.transform;
		b.portraits = Array.ConvertAll(new int[7], i => new GameObject("portrait"));
		b.buttons = Array.ConvertAll(new int[5], i => Add<Clicked>(go).gameObject);
		b.buttons[4].AddComponent<TextMesh>();
		b.buttons[4].AddComponent<IAP_click_Purchase>().sku = "sku_warplanes_gold_500";
		go.SetActive(true);
		return b;
	}
}

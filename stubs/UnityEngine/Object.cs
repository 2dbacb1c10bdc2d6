// Stand-in of the Unity engine (outside code): the base object, logging, time, prefs, resources.
// Unity itself is not rebuilt; this is only what the game's scripts call, so that they run headless.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public class Object
	{
		string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && !this; }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// The stub gives just the name, unlike Unity, whose Object.ToString appends the type in
		/// parentheses, as in "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name; }

		public static void Destroy(Object o) { Host.Destroy(o); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			// The stub marks the root of the hierarchy even for a child object, unlike Unity,
			// which applies DontDestroyOnLoad only to root objects and warns on a child.
			if (go != null) go.transform.root.gameObject.dontDestroy = true;
		}
		public static Object Instantiate(Object original) { return Host.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Clone(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Host.Clone(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Host.Clone(original, position, rotation); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		public static int frameCount { get; internal set; }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Values live in memory; Save writes them to PlayerPrefs.txt beside the program, read back at the next start.</summary>
	public static class PlayerPrefs
	{
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, object> values = Read();

		static Dictionary<string, object> Read()
		{
			var d = new Dictionary<string, object>();
			if (!File.Exists(file)) return d;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				string v = p[2].Replace("\\t", "\t").Replace("\\n", "\n").Replace("\\\\", "\\");
				d[p[1]] = p[0] == "i" ? int.Parse(v) : (object)v;
			}
			return d;
		}

		internal static void Clear() { values.Clear(); }

		static T Get<T>(string key, T def) { return values.TryGetValue(key, out object v) && v is T t ? t : def; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		/// <summary>
		/// There is no GetFloat or SetFloat here as in Unity, and Save and Read keep only ints and
		/// strings.
		/// </summary>
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }

		public static void Save()
		{
			var lines = new List<string>();
			foreach (var kv in values)
			{
				string type = kv.Value is int ? "i" : "s";
				string v = Convert.ToString(kv.Value, CultureInfo.InvariantCulture).Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t");
				lines.Add(type + "\t" + kv.Key + "\t" + v);
			}
			File.WriteAllLines(file, lines);
		}
	}

	/// <summary>Loads the blank placeholders shipped in Resources/ beside the program, by extension.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			if (loaded.TryGetValue(path, out Object o)) return o;
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			string[] found = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*") : new string[0];
			if (found.Length == 0) return null;
			switch (Path.GetExtension(found[0]))
			{
				case ".mat": o = new Material(); break;
				case ".txt": o = new TextAsset(File.ReadAllText(found[0])); break;
				case ".prefab": o = new GameObject(Path.GetFileName(path), true); break;
				default: return null;
			}
			o.name = Path.GetFileName(path);
			return loaded[path] = o;
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	// Imported by AdsManager only.
	internal static class Namespace { }
}

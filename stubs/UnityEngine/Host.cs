// Stand-in of the Unity engine (outside code): the host side that Unity itself does — it calls the
// components' messages, runs frames and coroutines, clones objects, destroys them and loads scenes.
// The example and the tests drive it: Frame/Frames, SetScreen, SetTouches, Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<string[]> javaMessages = new List<string[]>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static string pendingScene;
		internal static string sceneName = string.Empty;

		// ---- what the example and the tests call ----

		public static void Frames(int n, float deltaTime = 1f / 60f) { while (n-- > 0) Frame(deltaTime); }

		/// <summary>
		/// FixedUpdate, OnGUI and the other physics or rendering messages are never called in this
		/// stub's frame, unlike Unity, which calls them on every frame where they apply.
		/// </summary>
		public static void Frame(float deltaTime = 1f / 60f)
		{
			Time.frameCount++;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;

			foreach (string[] m in javaMessages.ToArray())
			{
				javaMessages.Remove(m);
				GameObject go = GameObject.Find(m[0]);
				if (go != null) go.SendMessage(m[1], m[2]);
				else Debug.LogError("UnitySendMessage: no object " + m[0]);
			}

			for (bool any = true; any;)
			{
				any = false;
				foreach (MonoBehaviour mb in Behaviours())
					if (!mb.started && mb.awoken && mb.isActiveAndEnabled)
					{
						mb.started = any = true;
						if (Call(mb, "Start", null, false) is IEnumerator e) StartCoroutine(mb, e, null);
					}
			}
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && mb.isActiveAndEnabled) Call(mb, "Update", null, false);
			foreach (Coroutine c in coroutines.ToArray())
				if (c.steppedFrame != Time.frameCount && Ready(c)) Step(c);
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && mb.isActiveAndEnabled) Call(mb, "LateUpdate", null, false);

			foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
			toDestroy.Clear();
			if (pendingScene != null)
			{
				foreach (GameObject go in objects.ToArray())
					if (go.transform.parent == null && !go.dontDestroy) DestroyNow(go);
				sceneName = pendingScene;
				pendingScene = null;
			}
			Input.touches = new Touch[0];
		}

		public static void SetScreen(int width, int height, float dpi) { Screen.Set(width, height, dpi); }
		public static void SetTouches(params Touch[] touches) { Input.touches = touches; }

		/// <summary>Destroys every object as at quitting, clears PlayerPrefs, time, scene and the stand-ins' state.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) DestroyNow(go);
			coroutines.Clear();
			toDestroy.Clear();
			javaMessages.Clear();
			pendingScene = null;
			sceneName = string.Empty;
			PlayerPrefs.Clear();
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Time.frameCount = 0;
			Input.touches = new Touch[0];
			Screen.Set(1280, 720, 0);
			Random.Seed(0);
			com.sdkUnity.UnityApiAbsent.Reset();
			pay.unity.UnityPayAbsent.Reset();
			AdinCube.Reset();
		}

		// ---- messages ----

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			var l = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is MonoBehaviour mb) l.Add(mb);
			return l;
		}

		static MethodInfo Find(Type type, string name, object value, bool hasValue)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo[] found))
			{
				var l = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1) l.Add(m);
				methods[(type, name)] = found = l.ToArray();
			}
			foreach (MethodInfo m in found)
			{
				ParameterInfo[] p = m.GetParameters();
				if (p.Length == 1 && hasValue && (value == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(value))) return m;
			}
			foreach (MethodInfo m in found)
				if (m.GetParameters().Length == 0) return m;
			return null;
		}

		/// <summary>Calls a message by reflection; a script's exception is logged, as Unity does.</summary>
		internal static object Call(MonoBehaviour mb, string name, object value, bool hasValue)
		{
			MethodInfo m = Find(mb.GetType(), name, value, hasValue);
			if (m == null) return null;
			try { return m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { value } : null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		internal static bool Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			if (!go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || Find(mb.GetType(), name, value, hasValue) == null) continue;
				any = true;
				if (Call(mb, name, value, hasValue) is IEnumerator e) StartCoroutine(mb, e, null);
			}
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
			return any;
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake", null, false);
			}
			if (!mb.onEnableCalled && mb.isActiveAndEnabled && !mb.destroyed)
			{
				mb.onEnableCalled = true;
				Call(mb, "OnEnable", null, false);
			}
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb.onEnableCalled) return;
			mb.onEnableCalled = false;
			Call(mb, "OnDisable", null, false);
		}

		internal static void EnableChanged(MonoBehaviour mb)
		{
			if (mb.isEnabled) Wake(mb); else Disable(mb);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (now && !was) Activate(go);
			else if (was && !now) Deactivate(go);
		}

		static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && go.activeInHierarchy) Wake(mb);
			foreach (Transform child in go.transform)
				if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb) { Disable(mb); StopCoroutines(mb, null); }
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf) Deactivate(child.gameObject);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner == (object)owner && (methodName == null || c.methodName == methodName)) End(c);
		}

		static void End(Coroutine c)
		{
			c.done = true;
			coroutines.Remove(c);
		}

		static bool Ready(Coroutine c)
		{
			if (c.wait is WaitForSeconds w) return Time.time >= w.seconds;
			if (c.wait is Coroutine inner) return inner.done;
			return true;
		}

		static void Step(Coroutine c)
		{
			c.steppedFrame = Time.frameCount;
			if (c.done) return;
			if (!c.owner || !c.owner.gameObject.activeInHierarchy) { End(c); return; }
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			// As in Unity, a routine that waits on this one goes on at once when it ends.
			if (!more) { End(c); foreach (Coroutine p in coroutines.ToArray()) if (p.wait == (object)c) Step(p); return; }
			object y = c.routine.Current;
			// WaitForSeconds keeps its end time; a nested routine runs as a coroutine of its own.
			if (y is WaitForSeconds w) y = new WaitForSeconds(Time.time + w.seconds);
			else if (y is IEnumerator e) y = StartCoroutine(c.owner, e, null);
			c.wait = y;
		}

		// ---- destroy, scenes, clones ----

		internal static void Destroy(Object o)
		{
			if (o && !toDestroy.Contains(o)) toDestroy.Add(o);
		}

		static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				go.transform.SetParentLink(null);
				objects.Remove(go);
			}
			else if (o is MonoBehaviour mb)
			{
				if (mb.gameObject.activeInHierarchy) Disable(mb);
				StopCoroutines(mb, null);
				if (mb.awoken) Call(mb, "OnDestroy", null, false);
				mb.gameObject.components.Remove(mb);
			}
			else if (o is Component c && !(o is Transform)) c.gameObject.components.Remove(c);
			o.destroyed = true;
		}

		internal static void LoadScene(string name) { pendingScene = name; }

		internal static void QueueJavaMessage(string objectName, string method, string text)
		{
			javaMessages.Add(new[] { objectName, method, text });
		}

		/// <summary>Clones the whole hierarchy with its components' serialized fields; references to
		/// objects inside the original point at the clone's copies, as Unity's Instantiate does.</summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var pairs = new List<Component>();
			GameObject copy = CloneTree(src, null, map, pairs);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = position ?? src.transform.position;
			copy.transform.localRotation = rotation ?? src.transform.rotation;
			for (int i = 0; i < pairs.Count; i += 2) CopyFields(pairs[i], pairs[i + 1], map);
			if (copy.activeInHierarchy) Activate(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> pairs)
		{
			var go = new GameObject(src.name) { active = src.active };
			map[src] = go;
			Transform t = go.transform;
			map[src.transform] = t;
			t.SetParentLink(parent);
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = go;
				go.components.Add(cc);
				map[c] = cc;
				pairs.Add(c);
				pairs.Add(cc);
			}
			foreach (Transform child in src.transform) CloneTree(child.gameObject, t, map, pairs);
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			bool script = src is MonoBehaviour;
			for (Type t = src.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (script && !Serialized(f)) continue;
					object v = Copy(f.GetValue(src), map, script, 0);
					if (v != Skip) f.SetValue(dst, v);
				}
			if (src is Behaviour b) ((Behaviour)dst).isEnabled = b.isEnabled;
			dst.OnCloned(src);
		}

		static bool Serialized(FieldInfo f)
		{
			return !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
		}

		static readonly object Skip = new object();

		/// <summary>A field's value for the clone: scripts' plain data is copied deep, references into
		/// the original hierarchy are remapped, what Unity does not serialize is skipped.</summary>
		static object Copy(object v, Dictionary<Object, Object> map, bool script, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			if (!script) return v;
			if (depth > 7) return Skip;
			if (v is Array a)
			{
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e = Copy(a.GetValue(i), map, true, depth + 1);
					if (e == Skip) return Skip;
					r.SetValue(e, i);
				}
				return r;
			}
			if (v is IList list && t.IsGenericType)
			{
				var r = (IList)Activator.CreateInstance(t);
				foreach (object item in list)
				{
					object e = Copy(item, map, true, depth + 1);
					if (e == Skip) return Skip;
					r.Add(e);
				}
				return r;
			}
			if (!t.IsSerializable || typeof(Delegate).IsAssignableFrom(t)) return Skip;
			object c = Activator.CreateInstance(t, true);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!Serialized(f)) continue;
				object e = Copy(f.GetValue(v), map, true, depth + 1);
				if (e != Skip) f.SetValue(c, e);
			}
			return c;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		/// <summary>Takes effect at the end of the frame: every object not kept by DontDestroyOnLoad
		/// is destroyed and the named scene becomes the active one. No scene is written: it is empty.</summary>
		public static void LoadScene(string sceneName) { Host.LoadScene(sceneName); }
		/// <summary>
		/// Before any LoadScene, and after Reset, this stub gives an empty name, unlike Unity,
		/// where the active scene at start is the scene the player opened, with that scene's name.
		/// </summary>
		public static Scene GetActiveScene() { return new Scene { name = Host.sceneName }; }
	}
}

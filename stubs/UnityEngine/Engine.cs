// Stand-in for the Unity engine's player loop and scene manager: steps frames of a fixed length on a
// simulated clock, runs the scripts' lifecycle messages, Invoke and coroutines, and loads the scenes
// whose builders the host registered. Not part of the engine's API: the host and tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Invocation> invocations = new List<Invocation>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static int loading, frameCount;
		internal static double now;
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static int pendingLevel = -1;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>Every line printed so far; tests read it.</summary>
		public static List<string> Lines = new List<string>();
		public static bool QuitRequested;
		public static Action<string> Output = Console.WriteLine;

		public static void Print(string line)
		{
			Lines.Add(line);
			Output(line);
		}

		/// <summary>Registers a scene under the next build index; build makes its objects.</summary>
		public static void RegisterScene(string name, Action build)
		{
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		internal static void RequestLoad(int index) { pendingLevel = index; }
		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

		/// <summary>All live objects of the loaded scenes, in creation order.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed); } }

		public static void Step(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames && !QuitRequested; i++) Frame();
		}

		/// <summary>One frame; input (the host's click) comes after the Start calls, as touches do.</summary>
		public static void Frame(Action input = null)
		{
			frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			now += Time.deltaTime;
			Time.time = (float)now;
			// Advances by the fixed frame length, not by wall-clock time as Unity's
			// realtimeSinceStartup does.
			Time.realtimeSinceStartup += FrameTime;
			foreach (Component c in Live())
				if (!c.started && Runs(c)) { c.started = true; Call(c, "Start"); }
			if (input != null) input();
			// FixedUpdate runs exactly once per frame in this stub, whereas Unity runs it on its
			// own fixed timestep, zero or more times a frame.
			foreach (Component c in Live()) if (c.started && Runs(c)) Call(c, "FixedUpdate");
			foreach (Component c in Live()) if (c.started && Runs(c)) Call(c, "Update");
			foreach (Invocation inv in invocations.OrderBy(i => i.at).ToList())
			{
				if (inv.cancelled || !inv.target) { invocations.Remove(inv); continue; }
				if (inv.at > now + 1e-6) continue;
				if (inv.repeat > 0) inv.at += inv.repeat; else invocations.Remove(inv);
				CallMethod(inv.target, inv.method);
			}
			foreach (Coroutine co in coroutines.ToList()) co.Resume();
			coroutines.RemoveAll(c => c.done);
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
			if (pendingLevel >= 0) LoadNow();
			Input.Clear();
		}

		static List<Component> Live() { return components.Where(c => !c.destroyed).ToList(); }

		static bool Runs(Component c)
		{
			return c.awoken && !c.go.asset && c.go.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled);
		}

		static void LoadNow()
		{
			int index = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject o in objects.Where(o => !o.destroyed && o.transform.parent == null && !o.persistent).ToList())
				DestroyNow(o);
			destroyQueue.Clear();
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			Print("[scene] " + scenes[index].Key);
			Build(scenes[index].Value);
			foreach (GameObject o in objects.ToList()) Activate(o);
		}

		/// <summary>Makes objects without running their lifecycle, as a scene's loader does.</summary>
		public static void Build(Action build)
		{
			loading++;
			try { build(); } finally { loading--; }
		}

		/// <summary>Takes an object out of the scene: a prefab or asset that scripts copy.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.asset = true;
			objects.Remove(go);
			foreach (Component c in go.components) components.Remove(c);
			foreach (Transform child in go.transform) MakePrefab(child.gameObject);
			return go;
		}

		// Awake then OnEnable for every component of the hierarchy that has become active.
		internal static void Activate(GameObject go)
		{
			if (loading > 0 || go.asset || go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToList())
			{
				if (c.destroyed || !go.activeInHierarchy) return;
				if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
				if (!c.isOn && (!(c is Behaviour) || ((Behaviour)c).enabled) && go.activeInHierarchy) { c.isOn = true; Call(c, "OnEnable"); }
			}
			foreach (Transform child in go.transform) Activate(child.gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToList())
				if (c.isOn) { c.isOn = false; Call(c, "OnDisable"); }
			foreach (Transform child in go.transform) Deactivate(child.gameObject);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (loading > 0 || b.go == null || b.go.asset || !b.awoken || !b.go.activeInHierarchy) return;
			if (b.enabled && !b.isOn) { b.isOn = true; Call(b, "OnEnable"); }
			else if (!b.enabled && b.isOn) { b.isOn = false; Call(b, "OnDisable"); }
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			var go = o as GameObject;
			if (go == null)
			{
				var c = (Component)o;
				if (c.isOn) { c.isOn = false; Call(c, "OnDisable"); }
				if (c.awoken) Call(c, "OnDestroy");
				c.destroyed = true;
				c.go.components.Remove(c);
				components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform) DestroyNow(child.gameObject);
			foreach (Component c in go.components.ToList()) DestroyNow(c);
			go.destroyed = true;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			objects.Remove(go);
		}

		// Copies a hierarchy with its components' serialized fields; references into the copied
		// hierarchy point at the copies.
		internal static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = null;
			Build(() =>
			{
				copy = CopyObject(original, null, map);
				copy.name = original.name + "(Clone)";
				foreach (var pair in map.ToList())
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			});
			copy.transform.parent = null;
			Activate(copy);
			return copy;
		}

		static GameObject CopyObject(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag, isActive = source.isActive };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localEulerAngles = source.transform.localEulerAngles;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Skip(1))
			{
				var clone = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform) CopyObject(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized)
						f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v is Delegate || v.GetType().IsValueType) return v;
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			if (v is Array)
			{
				var a = (Array)v;
				Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map), i);
				return r;
			}
			if (v is IList)
			{
				var r = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in (IList)v) r.Add(CopyValue(x, map));
				return r;
			}
			// Unity's serializer does not copy dictionaries, so a real Instantiate leaves them as
			// the new script's initializer made them; this stub copies their entries.
			if (v is IDictionary)
			{
				var r = (IDictionary)Activator.CreateInstance(v.GetType());
				foreach (DictionaryEntry e in (IDictionary)v) r[e.Key] = CopyValue(e.Value, map);
				return r;
			}
			// The copy shares this object with the original, whereas Unity leaves a field of a
			// non-serializable class as the new script's initializer made it.
			if (!v.GetType().IsSerializable) return v;
			object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(v.GetType());
			foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				f.SetValue(copy, CopyValue(f.GetValue(v), map));
			return copy;
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			return methods[key] = m;
		}

		static void Call(Component c, string message) { CallMethod(c, message, false); }

		// Runs a script's method by name; an exception is printed and play goes on, as in the engine.
		internal static void CallMethod(Component c, string name, bool required = true)
		{
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null)
			{
				if (required) Debug.LogError("Method " + name + " not found on " + c);
				return;
			}
			try
			{
				object result = m.Invoke(c, null);
				if (result is IEnumerator && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine((IEnumerator)result);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}
	}

	internal class Invocation
	{
		public MonoBehaviour target;
		public string method;
		public double at;
		public float repeat;
		public bool cancelled;
	}

	public static class Time
	{
		public static float time, deltaTime, realtimeSinceStartup;
		public static float timeScale = 1f;
		public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
	}

	public static class Input
	{
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static bool mouse;

		/// <summary>The host's key press: down for the next frame.</summary>
		public static void Press(KeyCode key) { keys.Add(key); }
		/// <summary>The host's tap: mouse button 0 down for the next frame.</summary>
		public static void Tap() { mouse = true; }
		internal static void Clear() { keys.Clear(); mouse = false; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// Only button 0 can be down in this stub; Unity reports the other mouse buttons as well.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouse; }
	}

	public static class Application
	{
		public static string persistentDataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "cheer-game");
		public static int loadedLevel = -1;
		public static string loadedLevelName = "";
		public static string version = "1.0";
		public static RuntimePlatform platform = RuntimePlatform.Android;
		/// <summary>Reachable unless the host switches the network off.</summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
		/// <summary>
		/// A name that was never registered gives index -1, which leaves no load pending, so
		/// nothing happens; Unity logs an error instead.
		/// </summary>
		public static void LoadLevel(string name) { Engine.RequestLoad(Engine.SceneIndex(name)); }
		public static void OpenURL(string url) { Engine.Print("[open url] " + url); }

		public static void Quit()
		{
			Engine.Print("[quit]");
			Engine.QuitRequested = true;
		}
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public static class Debug
	{
		public static bool isDebugBuild = true;
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Log("[error] " + message); }
		public static void LogException(Exception e) { Log("[exception] " + e); }
	}

	public static class Resources
	{
		static Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();
		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static Dictionary<string, Type> artFolders = new Dictionary<string, Type>();

		/// <summary>The host's prefab: built on first load, outside the scene.</summary>
		public static void Register(string path, Func<GameObject> build) { builders[path] = build; }

		/// <summary>The host's art folder: every path in it loads a blank placeholder of that type.</summary>
		public static void RegisterArt(string folder, Type type) { artFolders[folder] = type; }

		public static Object Load(string path)
		{
			GameObject prefab;
			if (!prefabs.TryGetValue(path, out prefab) && builders.ContainsKey(path))
			{
				Engine.Build(() => prefab = Engine.MakePrefab(builders[path]()));
				prefabs[path] = prefab;
			}
			if (prefab != null) return prefab;
			int slash = path.LastIndexOf('/');
			Type art;
			if (slash < 0 || !artFolders.TryGetValue(path.Substring(0, slash), out art)) return null;
			// Each call makes a new placeholder, whereas Unity hands back the same loaded asset
			// for a path.
			var asset = (Object)Activator.CreateInstance(art);
			asset.name = path;
			return asset;
		}

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}
}

// Stand-in for Unity's engine API: the host side (scenes, frame loop, editor frame, messages), driven by the example.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float DeltaTime = 1f / 30f;

		internal sealed class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal double due;
			internal int frame;
		}

		static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
		static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

		static bool loaded;
		static int building;
		internal static bool editing;
		internal static int frameCount;
		internal static double now, levelLoadTime;
		internal static string loadedLevelName = "";
		static int pendingLevel = -1, pendingFrame;
		static AsyncOperation pendingOp;

		public static void AddScene(int index, string name, Action build) { scenes[index] = new KeyValuePair<string, Action>(name, build); }

		public static void AddPrefab(string resourcePath, GameObject prefab) { prefabs[resourcePath] = Asset(prefab); }

		public static GameObject Asset(GameObject go)
		{
			foreach (Transform t in go.transform.Hierarchy())
			{
				t.gameObject.isAsset = true;
				scene.Remove(t.gameObject);
				foreach (Component c in t.gameObject.components)
					if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c);
			}
			return go;
		}

		public static IEnumerable<GameObject> SceneObjects
		{
			get
			{
				for (int i = 0; i < scene.Count; i++)
					if (!scene[i].destroyed && !scene[i].isAsset) yield return scene[i];
			}
		}

		public static void LoadNow(int index) { Load(index); }
		public static void LoadNow(string name) { Load(IndexOf(name)); }

		internal static int IndexOf(string name)
		{
			foreach (var s in scenes)
				if (s.Value.Key == name) return s.Key;
			return -1;
		}

		internal static void RequestLoad(int index, AsyncOperation op)
		{
			if (!scenes.ContainsKey(index))
			{
				Console.Error.WriteLine("Level " + index + " couldn't be loaded");
				return;
			}
			pendingLevel = index;
			pendingOp = op;
			pendingFrame = frameCount + (op != null ? 2 : 0); // an async load shows the old scene two frames more
		}

		static void Load(int index)
		{
			KeyValuePair<string, Action> s;
			if (!scenes.TryGetValue(index, out s)) throw new ArgumentException("no scene " + index);
			AsyncOperation op = pendingOp;
			pendingLevel = -1;
			pendingOp = null;
			// This stub destroys every root object of the old scene; Unity keeps objects marked
			// with DontDestroyOnLoad.
			foreach (GameObject go in scene.ToArray())
				if (!go.destroyed && !go.isAsset && go.transform.parentT == null) DestroyNow(go);
			scene.Clear();
			behaviours.Clear();
			invokes.Clear();
			coroutines.Clear();
			destroys.RemoveAll(d => d.Key.destroyed);
			loadedLevelName = s.Key;
			levelLoadTime = now;
			Console.WriteLine("[level] " + index + " " + s.Key);
			loaded = true;
			building++;
			try { s.Value(); }
			finally { building--; }
			foreach (GameObject go in scene.ToArray())
				if (!go.destroyed && !go.isAsset && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour) Activate((MonoBehaviour)c);
			AudioSource.Tick();
			if (op != null) op.isDone = true;
		}

		public static void Frame()
		{
			frameCount++;
			now += DeltaTime;
			Input.BeginFrame();
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.started && Ready(b))
				{
					b.started = true;
					var routine = Call(b, "Start", null, false) as IEnumerator;
					if (routine != null) b.StartCoroutine(routine);
				}
			Each("Update");
			RunInvokes();
			StepCoroutines();
			AudioSource.Tick();
			Each("LateUpdate");
			// This stub calls OnGUI once a frame; Unity calls it at least twice a frame, for
			// layout and repaint, and again for each input event.
			Each("OnGUI");
			RunDestroys();
			if (pendingLevel >= 0 && frameCount >= pendingFrame) Load(pendingLevel);
		}

		public static void EditFrame()
		{
			editing = true;
			try
			{
				Input.BeginFrame();
				foreach (MonoBehaviour b in behaviours.ToArray())
					if (Ready(b) && b.GetType().IsDefined(typeof(ExecuteInEditMode), true)) Call(b, "Update", null, false);
				foreach (GameObject go in new List<GameObject>(SceneObjects))
				{
					if (!go.activeInHierarchy) continue;
					int before = Gizmos.LineCount;
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour) Call((MonoBehaviour)c, "OnDrawGizmos", null, false);
					if (Gizmos.LineCount > before) Console.WriteLine("[gizmos] " + go.name + " " + (Gizmos.LineCount - before));
				}
			}
			finally { editing = false; }
		}

		internal static void Register(GameObject go) { scene.Add(go); }

		static bool Ready(MonoBehaviour b)
		{
			return !b.destroyed && b.enabledFlag && b.awoken && !b.go.isAsset && b.go.activeInHierarchy;
		}

		static bool Live(MonoBehaviour b)
		{
			return loaded && building == 0 && !b.destroyed && !b.go.isAsset && !b.go.destroyed && b.go.activeInHierarchy;
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && Ready(b)) Call(b, message, null, false);
		}

		// Awake (once) and OnEnable for a behaviour that is now live, active and enabled.
		internal static void Activate(MonoBehaviour b)
		{
			if (!Live(b)) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake", null, false);
			}
			if (b.enabledFlag && !b.onEnabled && Live(b))
			{
				b.onEnabled = true;
				Call(b, "OnEnable", null, false);
			}
		}

		internal static void Deactivate(MonoBehaviour b, bool stopCoroutines)
		{
			if (b.onEnabled)
			{
				b.onEnabled = false;
				Call(b, "OnDisable", null, false);
			}
			if (stopCoroutines) coroutines.RemoveAll(c => c.owner == b);
		}

		// After an activation or parent change: messages for every behaviour under root.
		internal static void Refresh(Transform root)
		{
			if (root.gameObject.isAsset || root.gameObject.destroyed) return;
			foreach (Transform t in root.Hierarchy())
				foreach (Component c in t.gameObject.components.ToArray())
				{
					var b = c as MonoBehaviour;
					if (b == null) continue;
					if (t.gameObject.activeInHierarchy) Activate(b);
					else Deactivate(b, true);
				}
		}

		static MethodInfo Find(Type type, string name, bool oneArg)
		{
			var key = (type, name, oneArg);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == (oneArg ? 1 : 0)) { found = m; break; }
			methods[key] = found;
			return found;
		}

		// Calls a method by name (with one argument if given and the method takes one); exceptions are reported, as Unity does.
		internal static object Call(MonoBehaviour b, string name, object arg, bool withArg)
		{
			MethodInfo m = withArg ? Find(b.GetType(), name, true) : null;
			object[] args = null;
			if (m != null)
			{
				Type p = m.GetParameters()[0].ParameterType;
				if (p.IsEnum && arg != null && !p.IsInstanceOfType(arg)) arg = arg is string ? Enum.Parse(p, (string)arg, true) : Enum.ToObject(p, arg);
				args = new[] { arg is IConvertible && !(arg is string) && p.IsPrimitive && !p.IsInstanceOfType(arg) ? Convert.ChangeType(arg, p) : arg };
			}
			else m = Find(b.GetType(), name, false);
			if (m == null) return null;
			try { return m.Invoke(b, args); }
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine("[exception] " + b.GetType().Name + "." + name + ": " + e.InnerException);
				return null;
			}
		}

		internal static void Send(GameObject go, string name, object arg, bool withArg)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Call((MonoBehaviour)c, name, arg, withArg);
		}

		internal static void AddInvoke(MonoBehaviour b, string name, float delay)
		{
			if (Find(b.GetType(), name, false) == null) Console.Error.WriteLine("Trying to Invoke method: " + b.GetType().Name + "." + name + " couldn't be called.");
			invokes.Add(new Invocation { owner = b, method = name, due = now + delay, frame = frameCount });
		}

		static void RunInvokes()
		{
			// a 0 s Invoke made during this frame's Update runs after it, before the next Update (BossEnemy pauses the move its waypoint starts so)
			var due = invokes.FindAll(i => i.frame <= frameCount && now + 1e-6 >= i.due);
			due.Sort((a, b) => a.due.CompareTo(b.due));
			foreach (Invocation i in due)
				if (invokes.Remove(i) && !i.owner.destroyed) Call(i.owner, i.method, null, false);
		}

		internal static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e)
			{
				Console.Error.WriteLine("[exception] " + c.owner.GetType().Name + " coroutine: " + e);
				more = false;
			}
			// In this stub only an AsyncOperation holds the coroutine back; any other yielded
			// value, such as WaitForSeconds or a nested Coroutine, resumes it on the next frame,
			// unlike in Unity, which waits as the instruction says.
			if (more) c.wait = c.routine.Current as AsyncOperation;
			else coroutines.Remove(c);
		}

		static void StepCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!coroutines.Contains(c) || c.frame >= frameCount || (c.wait != null && !c.wait.isDone)) continue;
				if (c.owner.destroyed) { coroutines.Remove(c); continue; }
				c.frame = frameCount;
				Step(c);
			}
		}

		internal static void ScheduleDestroy(Object obj, float t) { destroys.Add(new KeyValuePair<Object, double>(obj, now + t)); }

		static void RunDestroys()
		{
			var due = destroys.FindAll(d => now + 1e-6 >= d.Value);
			destroys.RemoveAll(d => now + 1e-6 >= d.Value);
			foreach (var d in due) DestroyNow(d.Key);
			scene.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			var go = obj as GameObject;
			var comp = obj as Component;
			if (go != null)
			{
				List<Transform> all = go.transform.Hierarchy();
				foreach (Transform t in all)
					foreach (Component c in t.gameObject.components.ToArray())
						if (c is MonoBehaviour) Deactivate((MonoBehaviour)c, true);
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				// In this stub, scripts get OnDisable above but never an OnDestroy message, which
				// Unity sends to each destroyed behaviour whose object had been active.
				foreach (Transform t in all)
				{
					foreach (Component c in t.gameObject.components)
					{
						c.destroyed = true;
						c.OnHostDestroy();
					}
					t.gameObject.destroyed = true;
					t.gameObject.OnHostDestroy();
				}
			}
			else if (comp != null)
			{
				// Destroying a Transform does nothing and reports nothing in this stub; Unity
				// refuses it with an error that says to destroy the game object instead.
				if (comp is Transform) return;
				if (comp is MonoBehaviour) Deactivate((MonoBehaviour)comp, true);
				comp.gameObject.components.Remove(comp);
				comp.destroyed = true;
				comp.OnHostDestroy();
			}
			else
			{
				obj.destroyed = true;
				obj.OnHostDestroy();
			}
		}
	}
}

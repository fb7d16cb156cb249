// Stand-in for Unity's engine (Unity 4): the player loop (message calls by reflection in Unity's order, Invoke timers,
// coroutines, deferred Destroy, level loading), Time, Debug, YieldInstruction, WaitForSeconds and Coroutine.
//
// Host-facing hooks (not in Unity):
//   Engine.Step(float deltaTime)    runs one frame: pending Start calls, FixedUpdate, physics (trigger and collision
//                                   messages), Update, due Invoke calls and coroutines, LateUpdate, then the deferred
//                                   Destroy calls and a pending Application.LoadLevel.
//   Engine.Reset()                  destroys every object (no messages) and puts all engine state back to its start
//                                   values (time, input, screen, language, level, sceneBuilder, physics contacts,
//                                   Resources and PlayerPrefs caches; PlayerPrefs.filePath is kept).
//   Engine.Build(Action build)      runs `build` and holds back Awake/OnEnable of every component added meanwhile until
//                                   it returns, then calls them in creation order, as when Unity loads a scene (so the
//                                   inspector fields set in `build` are seen by Awake). LoadLevel runs sceneBuilder so.
//   Engine.Prefab(GameObject go)    marks `go` (and its children) as a prefab: outside the scene (never active, no
//                                   messages, not found, kept by LoadLevel) but instantiated as an active object.
//   Engine.frame                    the number of frames run.
//   Application.sceneBuilder, Application.loadedLevelName {set}, Application.systemLanguage {set}, Screen.width/height
//   {set}, Input.SetKey/SetMouseButton/mousePosition {set}, PlayerPrefs.filePath, Random.seed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Component> pendingWake = new List<Component>();
		internal static int building;
		public static int frame { get; private set; }

		internal class Invocation { public MonoBehaviour owner; public MethodInfo method; public float due; public int frame; }

		public static void Step(float deltaTime)
		{
			frame++;
			Time.Advance(deltaTime);
			for (int pass = 0; pass < 10; pass++)
			{
				bool any = false;
				foreach (Behaviour b in Behaviours())
					if (!b.started && b.awoken && b.enabled && b.go.activeInHierarchy) { b.started = true; any = true; Send(b, "Start"); }
				if (!any) break;
			}
			Call("FixedUpdate");
			Physics.Step(Time.deltaTime);
			Call("Update");
			RunInvokes();
			RunCoroutines();
			Call("LateUpdate");
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
			components.RemoveAll(c => c.destroyed);
			objects.RemoveAll(g => g.destroyed);
			Application.LoadPending();
			Input.EndFrame();
		}

		public static void Reset()
		{
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); components.Clear(); invokes.Clear(); coroutines.Clear(); destroyQueue.Clear(); pendingWake.Clear();
			building = 0; frame = 0;
			Time.Reset(); Input.Reset(); Screen.Reset(); Application.Reset(); Physics.Reset(); Resources.Reset(); PlayerPrefs.Reset();
		}

		public static void Build(Action build)
		{
			building++;
			try { build(); }
			finally { EndBuild(); }
		}

		public static GameObject Prefab(GameObject go)
		{
			bool was = go.activeInHierarchy;
			go.isPrefab = true;
			ActivationChanged(go, was);
			return go;
		}

		internal static void EndBuild()
		{
			if (--building > 0) return;
			Component[] list = pendingWake.ToArray();
			pendingWake.Clear();
			foreach (Component c in list) Wake(c);
		}

		static Behaviour[] Behaviours()
		{
			var list = new List<Behaviour>();
			foreach (Component c in components) if (c is Behaviour && !c.destroyed) list.Add((Behaviour)c);
			return list.ToArray();
		}

		static void Call(string message)
		{
			foreach (Behaviour b in Behaviours())
				if (b.started && b.enabled && !b.destroyed && b.go.activeInHierarchy) Send(b, message);
		}

		// Awake (once, on an active object), then OnEnable when enabled
		internal static void Wake(Component c)
		{
			if (building > 0) { pendingWake.Add(c); return; }
			if (c.destroyed || !c.go.activeInHierarchy) return;
			if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
			if (c is Behaviour && ((Behaviour)c).enabled && !c.destroyed && c.go.activeInHierarchy) Send(c, "OnEnable");
		}

		// after SetActive or a parent change: wake the components that became active, disable those that did not stay
		internal static void ActivationChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now == wasActive) return;
			var list = new List<Component>();
			Subtree(go, list, now);
			foreach (Component c in list)
				if (now) Wake(c);
				else if (c.awoken && c is Behaviour && ((Behaviour)c).enabled) Send(c, "OnDisable");
		}

		// the components of go and of its children whose own activeSelf lets the change reach them
		static void Subtree(GameObject go, List<Component> list, bool activating)
		{
			if (!go.activeSelf && activating) return;
			list.AddRange(go.components);
			foreach (Transform child in go.transform.children)
				if (child.gameObject.activeSelf) Subtree(child.gameObject, list, activating);
		}

		internal static void QueueDestroy(Object o) { if (!destroyQueue.Contains(o)) destroyQueue.Add(o); }

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				var list = new List<GameObject>();
				AllObjects(go, list);
				bool active = go.activeInHierarchy;
				foreach (GameObject g in list)
					foreach (Component c in g.components.ToArray()) Remove(c, active && g.activeInHierarchy);
				foreach (GameObject g in list) g.destroyed = true;
				if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
			}
			else if (o is Transform) Debug.LogError("Destroying the transform component is not allowed.");
			else if (o is Component)
			{
				Component c = (Component)o;
				Remove(c, c.go.activeInHierarchy);
				c.go.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void AllObjects(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.children) AllObjects(child.gameObject, list);
		}

		static void Remove(Component c, bool active)
		{
			if (c.awoken)
			{
				if (active && c is Behaviour && ((Behaviour)c).enabled) Send(c, "OnDisable");
				Send(c, "OnDestroy");
			}
			c.destroyed = true;
		}

		// Loading a level: the root objects not kept by DontDestroyOnLoad go, with their messages
		internal static void DestroyScene()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parentTransform == null && !go.keepOnLoad && !go.isPrefab) DestroyNow(go);
			components.RemoveAll(c => c.destroyed);
			objects.RemoveAll(g => g.destroyed);
		}

		internal static void SendToAll(string message)
		{
			foreach (Behaviour b in Behaviours())
				if (!b.destroyed && b.go.activeInHierarchy) Send(b, message);
		}

		static void RunInvokes()
		{
			invokes.RemoveAll(i => i.owner.destroyed);
			Invocation[] due = invokes.FindAll(i => i.frame < frame && i.due <= Time.time).ToArray();
			Array.Sort(due, (a, b) => a.due.CompareTo(b.due));
			foreach (Invocation i in due)
			{
				invokes.Remove(i);
				if (!i.owner.destroyed) Call(i.owner, i.method, null);
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.frame == frame) continue;
				if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
				if (co.waitTime > Time.time || (co.waitWww != null && !co.waitWww.isDone) || (co.waitFor != null && !co.waitFor.done)) continue;
				Resume(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// runs a coroutine to its next yield and records what it waits for
		internal static void Resume(Coroutine co)
		{
			co.frame = frame;
			co.waitTime = 0; co.waitWww = null; co.waitFor = null;
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
			}
			catch (Exception e) { co.done = true; LogException(e); return; }
			object y = co.routine.Current;
			if (y is WaitForSeconds) co.waitTime = Time.time + ((WaitForSeconds)y).seconds;
			else if (y is WWW) co.waitWww = (WWW)y;
			else if (y is Coroutine) co.waitFor = (Coroutine)y;
			else if (y is IEnumerator) co.waitFor = co.owner.StartCoroutine((IEnumerator)y);
		}

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// the method of that name in the type or its bases, public or not, with at most maxParams parameters (cached)
		internal static MethodInfo FindMethod(Type type, string name, int maxParams)
		{
			string key = type.FullName + ":" + name + ":" + maxParams;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= maxParams && !m.ContainsGenericParameters) { found = m; break; }
			return methods[key] = found;
		}

		// a Unity message: calls the method if the script declares one; an IEnumerator result runs as a coroutine
		internal static void Send(Component c, string message, object arg = null)
		{
			MethodInfo m = FindMethod(c.GetType(), message, 1);
			if (m != null) Call(c, m, arg);
		}

		static void Call(Component c, MethodInfo m, object arg)
		{
			object r;
			try { r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg }); }
			catch (TargetInvocationException e) { LogException(e.InnerException); return; }
			catch (ArgumentException e) { LogException(e); return; }
			if (r is IEnumerator && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
		}

		// like Unity, an exception in a script is logged and the frame goes on
		static void LogException(Exception e)
		{
			string where = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			Debug.LogError(e.GetType().Name + ": " + e.Message + " " + where);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		// game time: the sum of the scaled frame times
		public static float time { get; private set; }
		public static float timeScale = 1;
		// the sum of the unscaled frame times (the host runs the frames)
		public static float realtimeSinceStartup { get; private set; }

		internal static void Advance(float dt)
		{
			deltaTime = dt * timeScale;
			time += deltaTime;
			realtimeSinceStartup += dt;
		}

		internal static void Reset() { deltaTime = time = realtimeSinceStartup = 0; timeScale = 1; }
	}

	public static class Debug
	{
		static string Line(object o) { return o == null ? "Null" : o.ToString().Replace("\r\n", " ").Replace('\n', ' '); }

		public static void Log(object message) { Console.WriteLine(Line(message)); }
		public static void LogWarning(object message) { Console.WriteLine("WARNING: " + Line(message)); }
		public static void LogError(object message) { Console.WriteLine("ERROR: " + Line(message)); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int frame;
		internal float waitTime;
		internal WWW waitWww;
		internal Coroutine waitFor;
	}
}

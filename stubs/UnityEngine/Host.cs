// Stand-in for the Unity player loop (the Unity engine is not available here). The start (play/) builds the
// scenes and steps the frames: each frame runs Start, FixedUpdate at Time.fixedDeltaTime, Update, the due
// Invokes and coroutines, LateUpdate, OnGUI, then the Destroys and a level load asked for during the frame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal sealed class Timer { public string method; public float at; public float repeat; }
		internal static readonly object NextFrame = new WaitForSeconds (0f);

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		static readonly List<(Object target, float at)> toDestroy = new List<(Object, float)> ();
		static readonly HashSet<Component> awake = new HashSet<Component> ();
		static string levelToLoad;
		static float fixedAccumulator;

		/// <summary>Builds the scene of that name (set by the start).</summary>
		public static Action<string> SceneBuilder;
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;
		/// <summary>Where Debug output and errors of the scripts go.</summary>
		public static Action<string> Logger = s => Console.Error.WriteLine (s);
		internal static MonoBehaviour CurrentGUIOwner;
		// Run at the start of each frame: the network stand-ins handle what came in since the last frame.
		internal static Action Pump;

		internal static void Log (string message) { Logger?.Invoke (message); }

		internal static MethodInfo FindMethod (Type type, string name)
		{
			if (methods.TryGetValue ((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo c in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (c.Name == name && c.GetParameters ().Length <= 1 && !c.IsGenericMethodDefinition) { m = c; break; }
			return methods [(type, name)] = m;
		}

		internal static void Invoke (Component target, MethodInfo m, object[] args)
		{
			try {
				object result = m.Invoke (target, args);
				if (result is System.Collections.IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine (routine);
			} catch (TargetInvocationException e) {
				Log (target.GetType ().Name + "." + m.Name + ": " + e.InnerException);
			}
		}

		// Calls a message such as "Update" on a script, if it has one.
		internal static void Call (Component target, string name)
		{
			if (!(target is MonoBehaviour)) return;
			MethodInfo m = FindMethod (target.GetType (), name);
			if (m != null && m.GetParameters ().Length == 0) Invoke (target, m, null);
		}

		internal static void Awake (Component c)
		{
			awake.Add (c);
			Call (c, "Awake");
		}
		internal static bool WasAwake (Component c) { return awake.Contains (c); }
		internal static void Forget (Component c) { awake.Remove (c); }

		internal static void ScheduleDestroy (Object target, float at) { toDestroy.Add ((target, at)); }

		/// <summary>Makes an object a prefab: kept out of the scene, never run, only copied by Instantiate.</summary>
		public static GameObject Prefab (GameObject go)
		{
			foreach (Transform t in go.transform.SelfAndDescendants ()) {
				t.gameObject.isAsset = true;
				t.gameObject.keepOnLoad = true;
				GameObject.all.Remove (t.gameObject);
			}
			return go;
		}

		internal static void LoadLevel (string name) { levelToLoad = name; }

		// The behaviours that run this frame, in the order their objects were made.
		static List<MonoBehaviour> Running ()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour> ();
			foreach (GameObject go in GameObject.all.ToArray ())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed && WasAwake (mb)) list.Add (mb);
			return list;
		}

		// A script made during this frame gets its Start before its first message, as in Unity.
		static void Each (string message)
		{
			foreach (MonoBehaviour mb in Running ()) {
				if (!mb.started && !mb.destroyed) {
					mb.started = true;
					Call (mb, "Start");
				}
				if (!mb.destroyed && mb.isActiveAndEnabled) Call (mb, message);
			}
		}

		/// <summary>Runs one frame that lasts dt seconds of real time.</summary>
		public static void Step (float dt)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			Time.realtimeSinceStartup += dt;
			Time.deltaTime = dt * Time.timeScale;
			Input.BeginFrame ();
			Pump?.Invoke ();

			foreach (MonoBehaviour mb in Running ()) if (!mb.started && !mb.destroyed) {
				mb.started = true;
				Call (mb, "Start");
			}
			fixedAccumulator += Time.deltaTime;
			float frameEnd = Time.time + Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f) {
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.time += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each ("FixedUpdate");
			}
			Time.time = frameEnd;
			Time.deltaTime = dt * Time.timeScale;
			Each ("Update");
			foreach (MonoBehaviour mb in Running ()) {
				foreach (Timer t in mb.invokes.ToArray ()) {
					if (t.at > Time.time || mb.destroyed || !mb.invokes.Contains (t)) continue;
					if (t.repeat >= 0f) t.at += Mathf.Max (t.repeat, 0.0001f);
					else mb.invokes.Remove (t);
					MethodInfo m = FindMethod (mb.GetType (), t.method);
					if (m != null) Invoke (mb, m, null);
				}
				foreach (Coroutine co in mb.coroutines.ToArray ()) if (!mb.destroyed) co.Step (mb);
			}
			NavMeshAgent.MoveAll (Time.deltaTime);
			Each ("LateUpdate");
			RunGUI ();
			EndFrame ();
		}

		// OnGUI runs once for the layout and repaint, and once more for each input event of the frame,
		// the scripts with the lowest GUI.depth first for input and last for repaint (they draw on top).
		static void RunGUI ()
		{
			List<Event> events = Input.FrameEvents ();
			events.Add (new Event { type = EventType.Layout });
			events.Add (new Event { type = EventType.Repaint });
			GUI.BeginFrame ();
			foreach (Event e in events) {
				List<MonoBehaviour> scripts = Running ().FindAll (mb => FindMethod (mb.GetType (), "OnGUI") != null);
				scripts.Sort ((a, b) => e.type == EventType.Repaint ? b.guiDepth.CompareTo (a.guiDepth) : a.guiDepth.CompareTo (b.guiDepth));
				foreach (MonoBehaviour mb in scripts) {
					if (mb.destroyed || !mb.isActiveAndEnabled) continue;
					Event.current = e;
					CurrentGUIOwner = mb;
					GUI.BeginScript ();
					Call (mb, "OnGUI");
				}
			}
			Event.current = new Event { type = EventType.Ignore };
			CurrentGUIOwner = null;
		}

		static void EndFrame ()
		{
			foreach (var d in toDestroy.ToArray ()) {
				if (d.at > Time.time) continue;
				toDestroy.Remove (d);
				d.target.DestroyNow ();
			}
			if (levelToLoad != null) {
				string name = levelToLoad;
				levelToLoad = null;
				foreach (GameObject go in GameObject.all.ToArray ())
					if (go.transform.parent == null && !go.keepOnLoad) go.DestroyNow ();
				Application.loadedLevelName = name;
				SceneBuilder?.Invoke (name);
			}
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static void LoadLevel (string name) { Host.LoadLevel (name); }
		public static AsyncOperation LoadLevelAsync (string name)
		{
			Host.LoadLevel (name);
			return new AsyncOperation ();
		}
		public static void Quit () { Host.QuitRequested = true; }
		public static void OpenURL (string url) { Console.WriteLine ("OpenURL " + url); }
	}

	// A level load asked for this frame: done once the frame has ended.
	public class AsyncOperation : YieldInstruction
	{
		readonly int frame = Time.frameCount;
		public bool isDone { get { return Time.frameCount > frame; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public bool allowSceneActivation = true;
		internal override bool KeepWaiting { get { return !isDone; } }
	}
}

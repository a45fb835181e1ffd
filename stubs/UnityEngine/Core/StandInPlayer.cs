// The stand-in engine's own player loop (not a Unity API): runs frames of the scene's scripts with a fixed 1/60 s step,
// coroutines, delayed calls, deferred destroys and scene loads. The start (player/) and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class StandInPlayer
	{
		static readonly List<GameObject> sceneObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
		static readonly List<DelayedCall> invokes = new List<DelayedCall>();
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		static readonly List<string> openedUrls = new List<string>();
		static SceneLoad pendingLoad;
		static bool endOfFramePhase;

		/// <summary>True once Application.Quit was called; Run returns then.</summary>
		public static bool QuitRequested { get; private set; }

		/// <summary>The addresses Application.OpenURL was asked to open, oldest first.</summary>
		public static IList<string> OpenedUrls
		{
			get { return openedUrls.AsReadOnly(); }
		}

		/// <summary>Raised for every Debug message (text, true for errors and exceptions), on the thread that logged it.</summary>
		public static event Action<string, bool> Logged;

		internal static void OnLogged(string text, bool isError)
		{
			Action<string, bool> handler = Logged;
			if (handler != null)
				handler(text, isError);
		}

		internal static void Quit()
		{
			QuitRequested = true;
		}

		internal static void OpenUrl(string url)
		{
			lock (openedUrls)
				openedUrls.Add(url);
		}

		/// <summary>Runs frames paced in real time (60 a second) until Application.Quit or until the condition holds.</summary>
		public static void Run(Func<bool> until = null)
		{
			Stopwatch clock = Stopwatch.StartNew();
			long frames = 0;
			while (!QuitRequested && (until == null || !until())) {
				Frame();
				frames++;
				long due = frames * 1000 / 60 - clock.ElapsedMilliseconds;
				if (due > 0)
					Thread.Sleep((int)due);
			}
		}

		/// <summary>Runs frames as fast as they go until the condition holds; false when maxFrames passed first.
		/// sleepMs lets background threads (network, web) work between frames.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames = 600, int sleepMs = 1)
		{
			for (int i = 0; i < maxFrames; i++) {
				if (condition())
					return true;
				Frame();
				if (sleepMs > 0)
					Thread.Sleep(sleepMs);
			}
			return condition();
		}

		/// <summary>Runs the given number of frames.</summary>
		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
				Frame();
		}

		/// <summary>Clears the scene without sending messages, and resets time, input, quit state and the PlayerPrefs copy.</summary>
		public static void Reset()
		{
			foreach (GameObject g in sceneObjects.ToArray()) {
				foreach (Component c in g.components)
					c.destroyed = true;
				g.destroyed = true;
			}
			sceneObjects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			invokes.Clear();
			lock (openedUrls)
				openedUrls.Clear();
			pendingLoad = null;
			QuitRequested = false;
			Time.ResetClock();
			Input.ResetState();
			SceneManager.ResetScene();
			PlayerPrefs.Reload();
			Caching.Reset();
			Screen.Reset();
			QualitySettings.Reset();
		}

		/// <summary>One frame: scene load, Start, FixedUpdate, Update, coroutines, delayed calls, LateUpdate, end of frame, destroys.</summary>
		public static void Frame()
		{
			Time.Advance();
			Input.BeginFrame();
			// A requested load completes in one step at the start of the next frame. Unity's
			// asynchronous load can take several frames and reports progress along the way.
			if (pendingLoad != null && pendingLoad.requestedFrame < Time.frameCount)
				CompleteSceneLoad();
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.started && Runs(b)) {
					b.started = true;
					SendEngineMessage(b, "Start");
				}
			// FixedUpdate runs exactly once a frame while time runs. Unity runs it zero or more
			// times a frame to keep pace with its fixed timestep.
			if (Time.timeScale > 0f)
				Broadcast("FixedUpdate");
			Broadcast("Update");
			StepCoroutines();
			RunInvokes();
			Broadcast("LateUpdate");
			endOfFramePhase = true;
			StepCoroutines();
			endOfFramePhase = false;
			RunDestroys();
		}

		static bool Runs(MonoBehaviour b)
		{
			return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && Runs(b))
					SendEngineMessage(b, message);
		}

		// ---- registry ----

		internal static void Register(GameObject g)
		{
			sceneObjects.Add(g);
		}

		internal static void Unregister(GameObject g)
		{
			sceneObjects.Remove(g);
		}

		internal static List<GameObject> SceneObjects()
		{
			List<GameObject> live = new List<GameObject>();
			foreach (GameObject g in sceneObjects)
				if (!g.destroyed)
					live.Add(g);
			return live;
		}

		internal static void Track(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if ((object)b != null && !c.gameObject.isAsset)
				behaviours.Add(b);
		}

		internal static void Forget(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if ((object)b == null)
				return;
			behaviours.Remove(b);
			coroutines.RemoveAll(co => co.owner == b);
		}

		// ---- activation ----

		/// <summary>The objects of this subtree that are active in the hierarchy now.</summary>
		internal static List<GameObject> ActiveSubtree(GameObject root)
		{
			List<GameObject> found = new List<GameObject>();
			if ((object)root != null && root.activeInHierarchy)
				CollectActive(root, found);
			return found;
		}

		static void CollectActive(GameObject g, List<GameObject> found)
		{
			if (!g.activeSelf)
				return;
			found.Add(g);
			foreach (Transform child in g.transform.ChildList())
				CollectActive(child.gameObject, found);
		}

		/// <summary>Sends Awake/OnEnable to objects that became active and OnDisable to those that stopped being active.</summary>
		internal static void ApplyActivation(List<GameObject> before, GameObject root)
		{
			if ((object)root == null)
				return;
			List<GameObject> after = ActiveSubtree(root);
			foreach (GameObject g in before)
				if (!after.Contains(g)) {
					foreach (Component c in g.components.ToArray()) {
						Behaviour b = c as Behaviour;
						if ((object)b != null && c.awoken && b.enabled && !c.destroyed)
							SendEngineMessage(c, "OnDisable");
					}
					coroutines.RemoveAll(co => (object)co.owner != null && co.owner.gameObject == g);
				}
			foreach (GameObject g in after)
				if (!before.Contains(g))
					foreach (Component c in g.components.ToArray())
						if (!c.destroyed && g.activeInHierarchy)
							Awaken(c);
		}

		internal static void Awaken(Component c)
		{
			if (!c.awoken) {
				c.awoken = true;
				SendEngineMessage(c, "Awake");
			}
			Behaviour b = c as Behaviour;
			if ((object)b != null && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy)
				SendEngineMessage(c, "OnEnable");
		}

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			lock (methodCache) {
				MethodInfo cached;
				if (methodCache.TryGetValue(key, out cached))
					return cached;
				MethodInfo found = null;
				for (Type t = type; t != null && found == null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1) {
							found = m;
							if (m.GetParameters().Length == 0)
								break;
						}
				methodCache[key] = found;
				return found;
			}
		}

		/// <summary>Calls a script message if the script has it; an exception is logged and the loop goes on, as in Unity.</summary>
		internal static void SendEngineMessage(Component target, string message, object argument = null)
		{
			if (!(target is MonoBehaviour))
				return;
			MethodInfo m = FindMethod(target.GetType(), message);
			if (m == null)
				return;
			try {
				object[] args = m.GetParameters().Length == 1 ? new object[] { argument } : new object[0];
				object result = m.Invoke(target, args);
				IEnumerator routine = result as IEnumerator;
				if (routine != null)
					StartCoroutine((MonoBehaviour)target, routine, message);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException ?? e);
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine co = new Coroutine(owner, routine, methodName);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == owner && co.methodName == methodName) {
					co.finished = true;
					coroutines.Remove(co);
				}
		}

		static void StepCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.finished && (co.lastStepFrame != Time.frameCount || co.waitingFor is WaitForEndOfFrame) && Ready(co))
					Step(co);
			coroutines.RemoveAll(co => co.finished);
		}

		static bool Ready(Coroutine co)
		{
			object wait = co.waitingFor;
			if (wait == null)
				return !endOfFramePhase;
			if (wait is WaitForEndOfFrame)
				return endOfFramePhase;
			if (wait is WaitForSeconds)
				return !endOfFramePhase && Time.time >= co.resumeAt;
			if (wait is Coroutine)
				return ((Coroutine)wait).finished;
			// Any yielded object with a bool isDone property is waited on here. Unity waits only
			// on its own yield instructions and treats any other yielded object like null,
			// resuming it the next frame.
			PropertyInfo done = wait.GetType().GetProperty("isDone");
			if (done != null && done.PropertyType == typeof(bool))
				return (bool)done.GetValue(wait);
			return !endOfFramePhase;
		}

		static void Step(Coroutine co)
		{
			co.lastStepFrame = Time.frameCount;
			try {
				if (!co.routine.MoveNext()) {
					co.finished = true;
					return;
				}
			} catch (Exception e) {
				co.finished = true;
				Debug.LogException(e);
				return;
			}
			object current = co.routine.Current;
			IEnumerator nested = current as IEnumerator;
			if (nested != null)
				current = StartCoroutine(co.owner, nested, null);
			co.waitingFor = current;
			WaitForSeconds seconds = current as WaitForSeconds;
			if (seconds != null)
				co.resumeAt = Time.time + seconds.seconds;
		}

		// ---- delayed calls and destroys ----

		sealed class DelayedCall
		{
			public MonoBehaviour owner;
			public string method;
			public float at;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add(new DelayedCall { owner = owner, method = method, at = Time.time + delay });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(d => d.owner == owner && d.method == method);
		}

		static void RunInvokes()
		{
			foreach (DelayedCall d in invokes.ToArray()) {
				if (Time.time < d.at)
					continue;
				invokes.Remove(d);
				if (d.owner)
					SendEngineMessage(d.owner, d.method);
			}
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			destroyQueue.Add(new KeyValuePair<float, Object>(Time.time + delay, obj));
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<float, Object> entry in destroyQueue.ToArray()) {
				if (entry.Key > Time.time)
					continue;
				destroyQueue.Remove(entry);
				Object.DestroyImmediate(entry.Value);
			}
		}

		// ---- scenes ----

		sealed class SceneLoad
		{
			public string name;
			public int requestedFrame;
			public AsyncOperation operation;
		}

		internal static AsyncOperation RequestSceneLoad(string name)
		{
			AsyncOperation op = new AsyncOperation();
			pendingLoad = new SceneLoad { name = name, requestedFrame = Time.frameCount, operation = op };
			return op;
		}

		static void CompleteSceneLoad()
		{
			SceneLoad load = pendingLoad;
			pendingLoad = null;
			foreach (GameObject g in SceneObjects())
				if (g.transform.parent == null && !g.keptOnLoad)
					g.DestroyNow();
			int level = SceneManager.SetLoaded(load.name);
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed && b.gameObject.activeInHierarchy)
					SendEngineMessage(b, "OnLevelWasLoaded", level);
			load.operation.Complete();
		}
	}
}

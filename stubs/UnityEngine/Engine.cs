// Stand-in for the Unity engine: the player loop and its statics (Time, Input, KeyCode, Screen,
// SleepTimeout), plus Engine, the host-facing entry point (not Unity's API) that builds scenes,
// steps frames, feeds input and resets the world for a test.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27
	}

	public static class Time
	{
		internal static float sDeltaTime;
		internal static float sUnscaledDeltaTime;
		internal static float sTimeScale = 1f;
		internal static float sFixedDeltaTime = 0.02f;
		internal static double sTime;

		/// <summary>Scaled frame time; the fixed step inside FixedUpdate.</summary>
		public static float deltaTime { get { return sDeltaTime; } }

		/// <summary>Real frame time.</summary>
		public static float unscaledDeltaTime { get { return sUnscaledDeltaTime; } }

		public static float timeScale
		{
			get { return sTimeScale; }
			set { sTimeScale = value < 0f ? 0f : value; }
		}

		public static float fixedDeltaTime
		{
			get { return sFixedDeltaTime; }
			set { sFixedDeltaTime = value; }
		}

		internal static float time { get { return (float)sTime; } }

		internal static void Reset()
		{
			sDeltaTime = 0f; sUnscaledDeltaTime = 0f; sTimeScale = 1f; sFixedDeltaTime = 0.02f; sTime = 0;
		}
	}

	public static class Input
	{
		internal static bool sMouseHeld, sMouseDown, sMouseUp;
		internal static Vector3 sMousePosition;
		internal static readonly HashSet<KeyCode> sKeysDown = new HashSet<KeyCode>();

		internal struct Event
		{
			public int Kind; // 0 move, 1 down, 2 up, 3 key
			public Vector3 Point;
			public KeyCode Key;
		}

		internal static readonly List<Event> sQueue = new List<Event>();

		public static Vector3 acceleration { get { return new Vector3(0f, 0f, 0f); } }

		public static Vector3 mousePosition { get { return sMousePosition; } }

		public static bool GetMouseButton(int button) { return button == 0 && sMouseHeld; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && sMouseDown; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && sMouseUp; }

		public static bool GetKeyDown(KeyCode key) { return sKeysDown.Contains(key); }

		/// <summary>Start of a frame: clears the one-frame flags and applies queued input, one press or
		/// release (and one key press) per frame.</summary>
		internal static void BeginFrame()
		{
			sMouseDown = false; sMouseUp = false; sKeysDown.Clear();
			// One key press per frame.
			for (int k = 0; k < sQueue.Count; k++)
			{
				if (sQueue[k].Kind != 3) continue;
				sKeysDown.Add(sQueue[k].Key);
				sQueue.RemoveAt(k);
				break;
			}
			// Mouse: moves in order, up to and including one press or release.
			int i = 0;
			while (i < sQueue.Count)
			{
				Event e = sQueue[i];
				if (e.Kind == 3) { i++; continue; }
				sQueue.RemoveAt(i);
				sMousePosition = new Vector3(e.Point.x, e.Point.y, 0f);
				if (e.Kind == 1) { sMouseDown = true; sMouseHeld = true; break; }
				if (e.Kind == 2) { sMouseUp = true; sMouseHeld = false; break; }
			}
		}

		internal static void Reset()
		{
			sMouseHeld = sMouseDown = sMouseUp = false;
			sMousePosition = new Vector3(0f, 0f, 0f);
			sKeysDown.Clear();
			sQueue.Clear();
		}
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }

		public static int height { get { return 720; } }

		internal static int sSleepTimeout;

		public static int sleepTimeout { get { return sSleepTimeout; } set { sSleepTimeout = value; } }
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	/// <summary>Finds and calls message methods by name, as Unity does (private ones and those declared in
	/// base classes included; the most derived declaration wins).</summary>
	internal static class Messages
	{
		static readonly Dictionary<(Type, string, bool), MethodInfo> sCache = new Dictionary<(Type, string, bool), MethodInfo>();

		/// <summary>The message method: with no argument, a parameterless method; with an argument, one taking
		/// one parameter (preferred) or none. Searched from the most derived class down to MonoBehaviour.</summary>
		internal static MethodInfo Find(Type type, string name, bool hasArg)
		{
			MethodInfo found;
			if (sCache.TryGetValue((type, name, hasArg), out found)) return found;
			found = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				MethodInfo zero = null, one = null;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == 0 && zero == null) zero = m;
					else if (n == 1 && one == null) one = m;
				}
				found = hasArg ? (one ?? zero) : zero;
				if (found != null) break;
			}
			sCache[(type, name, hasArg)] = found;
			return found;
		}

		/// <summary>Calls the message on the script if it has it. Exceptions from the game are not swallowed.</summary>
		internal static bool Send(MonoBehaviour mb, string name, object arg, bool hasArg)
		{
			MethodInfo m = Find(mb.GetType(), name, hasArg);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args;
			if (ps.Length == 0) args = null;
			else
			{
				if (arg != null && !ps[0].ParameterType.IsInstanceOfType(arg)) return false;
				args = new object[] { arg };
			}
			m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
			return true;
		}

	}

	/// <summary>Host-facing driver of the stand-in engine (not Unity's API): scenes, frames, input, reset.</summary>
	public static class Engine
	{
		static long sSerial;
		static List<GameObject> sObjects = new List<GameObject>();
		static List<Component> sComponents = new List<Component>();
		static bool sComponentsDirty;
		static List<Object> sPendingDestroy = new List<Object>();
		static Dictionary<string, Action> sScenes = new Dictionary<string, Action>();
		static string sPendingScene;
		static bool sInFrame;
		static double sFixedAccumulator;

		// Awake/OnEnable deferral while a scene is built or a copy is made.
		static int sDeferDepth;
		static List<MonoBehaviour> sDeferred = new List<MonoBehaviour>();
		static HashSet<MonoBehaviour> sDeferredSet = new HashSet<MonoBehaviour>();

		class PendingInvoke
		{
			public MonoBehaviour Target;
			public string Method;
			public double Due;
			public long Order;
		}
		static List<PendingInvoke> sInvokes = new List<PendingInvoke>();

		// ---------------- host API ----------------

		/// <summary>Destroys everything without messages and clears all engine state and recorders.</summary>
		public static void Reset()
		{
			foreach (GameObject go in sObjects)
			{
				go.mDestroyed = true;
				foreach (Component c in go.mComponents) c.mDestroyed = true;
			}
			sObjects = new List<GameObject>();
			sComponents = new List<Component>();
			sComponentsDirty = false;
			sPendingDestroy = new List<Object>();
			sScenes = new Dictionary<string, Action>();
			sPendingScene = null;
			sInFrame = false;
			sFixedAccumulator = 0;
			sDeferDepth = 0;
			sDeferred = new List<MonoBehaviour>();
			sDeferredSet = new HashSet<MonoBehaviour>();
			sInvokes = new List<PendingInvoke>();
			PhysicsWorld.Reset();
			PlayerPrefs.DeleteAll();
			Input.Reset();
			Time.Reset();
			Random.InitState(0);
			Application.ResetRecorders();
			Social.ResetRecorders();
			AndroidJavaObject.Calls.Clear();
			AudioSource.Played.Clear();
			GL.sRevertBackfacing = false;
			Screen.sSleepTimeout = 0;
		}

		public static void RegisterScene(string name, Action build)
		{
			sScenes[name] = build;
		}

		/// <summary>Runs build with Awake/OnEnable deferred, then sends them (Awake, then OnEnable, per component)
		/// to every component created during build that is on an active scene object, in creation order.</summary>
		public static void BuildScene(Action build)
		{
			int start = BeginDefer();
			try
			{
				build();
			}
			catch
			{
				AbortDefer(start);
				throw;
			}
			EndDefer(start);
		}

		/// <summary>A root GameObject outside the scene (a prefab): it and everything under it gets no messages
		/// and is not found by Find, Camera.main, raycasts or physics.</summary>
		public static GameObject CreatePrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.mPrefabRoot = true;
			return go;
		}

		/// <summary>One frame of the given real length.</summary>
		public static void Step(float seconds)
		{
			if (sInFrame) throw new InvalidOperationException("Engine.Step called inside a frame");
			if (sPendingScene != null) DoLoadScene();
			sInFrame = true;
			try
			{
				Input.BeginFrame();
				float scaled = seconds * Time.sTimeScale;
				Time.sUnscaledDeltaTime = seconds;
				Time.sTime += scaled;
				Time.sDeltaTime = scaled;

				RunStarts();
				if (Time.sTimeScale > 0f && Time.sFixedDeltaTime > 0f)
				{
					sFixedAccumulator += scaled;
					double fixedStep = Time.sFixedDeltaTime;
					while (sFixedAccumulator + 1e-7 >= fixedStep)
					{
						sFixedAccumulator -= fixedStep;
						Time.sDeltaTime = Time.sFixedDeltaTime;
						PhysicsWorld.Step(Time.sFixedDeltaTime);
						Broadcast("FixedUpdate");
					}
					if (sFixedAccumulator < 0) sFixedAccumulator = 0;
				}
				Time.sDeltaTime = scaled;
				RunStarts();
				Broadcast("Update");
				RunInvokes();
				Broadcast("LateUpdate");
				ProcessDestroys();
			}
			finally
			{
				sInFrame = false;
			}
			if (sPendingScene != null) DoLoadScene();
		}

		/// <summary>Steps frames of `frame` seconds (the last one shorter) until `seconds` of real time passed.</summary>
		public static void Run(float seconds, float frame = 1f / 30f)
		{
			double t = 0;
			while (t < seconds - 1e-6)
			{
				float dt = (float)Math.Min(frame, seconds - t);
				Step(dt);
				t += dt;
			}
		}

		public static void MouseDown(Vector3 screenPoint) { Input.sQueue.Add(new Input.Event { Kind = 1, Point = screenPoint }); }

		public static void MouseMove(Vector3 screenPoint) { Input.sQueue.Add(new Input.Event { Kind = 0, Point = screenPoint }); }

		public static void MouseUp(Vector3 screenPoint) { Input.sQueue.Add(new Input.Event { Kind = 2, Point = screenPoint }); }

		public static void KeyDown(KeyCode key) { Input.sQueue.Add(new Input.Event { Kind = 3, Key = key }); }

		// ---------------- registry ----------------

		internal static void RegisterObject(GameObject go)
		{
			go.mSerial = ++sSerial;
			sObjects.Add(go);
		}

		internal static void RegisterComponent(Component c)
		{
			c.mSerial = ++sSerial;
			sComponents.Add(c);
		}

		internal static List<GameObject> AllObjects()
		{
			return sObjects;
		}

		/// <summary>A snapshot of the live components, in creation order (safe while scripts run).</summary>
		internal static List<Component> LiveComponents()
		{
			return new List<Component>(Components());
		}

		/// <summary>The live components themselves, in creation order: only for scans that run no game code.</summary>
		internal static List<Component> Components()
		{
			if (sComponentsDirty)
			{
				sComponents.RemoveAll(c => c.mDestroyed);
				sComponentsDirty = false;
			}
			return sComponents;
		}

		// ---------------- lifecycle ----------------

		internal static int BeginDefer()
		{
			sDeferDepth++;
			return sDeferred.Count;
		}

		internal static void EndDefer(int start)
		{
			sDeferDepth--;
			if (sDeferDepth > 0) return;
			List<MonoBehaviour> todo = sDeferred.GetRange(start, sDeferred.Count - start);
			sDeferred.RemoveRange(start, sDeferred.Count - start);
			foreach (MonoBehaviour mb in todo) sDeferredSet.Remove(mb);
			foreach (MonoBehaviour mb in todo) Refresh(mb);
		}

		/// <summary>After a failure inside a deferred scope: leaves the scope without sending the held messages,
		/// so the first error is the one reported.</summary>
		internal static void AbortDefer(int start)
		{
			sDeferDepth--;
			if (sDeferDepth > 0) return;
			for (int i = start; i < sDeferred.Count; i++) sDeferredSet.Remove(sDeferred[i]);
			sDeferred.RemoveRange(start, sDeferred.Count - start);
		}

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour mb) Refresh(mb);
		}

		internal static void RefreshComponent(Component c)
		{
			if (c is MonoBehaviour mb) Refresh(mb);
		}

		internal static void RefreshTree(GameObject go)
		{
			if ((object)go == null || go.mDestroyed) return;
			foreach (Component c in go.mComponents.ToArray())
				if (c is MonoBehaviour mb) Refresh(mb);
			foreach (Transform child in go.mTransform.mChildren.ToArray())
				RefreshTree(child.mGameObject);
		}

		/// <summary>Brings a script's Awake/OnEnable/OnDisable state in line with its object's state.</summary>
		static void Refresh(MonoBehaviour mb)
		{
			if (mb.mDestroyed) return;
			GameObject go = mb.mGameObject;
			if (sDeferDepth > 0)
			{
				if (sDeferredSet.Add(mb)) sDeferred.Add(mb);
				return;
			}
			bool active = go.InScene && go.activeInHierarchy;
			if (active && !mb.mAwoken)
			{
				mb.mAwoken = true;
				Messages.Send(mb, "Awake", null, false);
				if (mb.mDestroyed) return;
				active = go.InScene && go.activeInHierarchy;
			}
			bool shouldBeEnabled = active && mb.mAwoken && mb.mEnabled;
			if (shouldBeEnabled && !mb.mEnabledState)
			{
				mb.mEnabledState = true;
				Messages.Send(mb, "OnEnable", null, false);
			}
			else if (!shouldBeEnabled && mb.mEnabledState)
			{
				mb.mEnabledState = false;
				Messages.Send(mb, "OnDisable", null, false);
			}
		}

		static bool Receives(MonoBehaviour mb)
		{
			return !mb.mDestroyed && mb.mEnabled && mb.mAwoken && mb.mGameObject.InScene && mb.mGameObject.activeInHierarchy;
		}

		static void RunStarts()
		{
			foreach (Component c in LiveComponents())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || mb.mStarted || !Receives(mb)) continue;
				mb.mStarted = true;
				Messages.Send(mb, "Start", null, false);
			}
		}

		static void Broadcast(string message)
		{
			foreach (Component c in LiveComponents())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || !mb.mStarted || !Receives(mb)) continue;
				Messages.Send(mb, message, null, false);
			}
		}

		/// <summary>Sends a message with an argument to the enabled scripts of an active scene object.</summary>
		internal static void SendToObject(GameObject go, string message, object arg)
		{
			if (go.mDestroyed || !go.InScene || !go.activeInHierarchy) return;
			foreach (Component c in go.mComponents.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || !Receives(mb)) continue;
				Messages.Send(mb, message, arg, true);
			}
		}

		// ---------------- Invoke ----------------

		static long sInvokeOrder;

		internal static void AddInvoke(MonoBehaviour mb, string method, float delay)
		{
			if (delay < 0f) delay = 0f;
			sInvokes.Add(new PendingInvoke { Target = mb, Method = method, Due = Time.sTime + delay, Order = ++sInvokeOrder });
		}

		/// <summary>Runs the invokes that are due (scaled time), earliest first. Like Unity, an invoke still runs
		/// while its script is disabled or its object inactive; it is dropped when the script is destroyed.</summary>
		static void RunInvokes()
		{
			while (true)
			{
				PendingInvoke next = null;
				foreach (PendingInvoke p in sInvokes)
				{
					if (p.Due > Time.sTime + 1e-6) continue;
					if (next == null || p.Due < next.Due || (p.Due == next.Due && p.Order < next.Order)) next = p;
				}
				if (next == null) return;
				sInvokes.Remove(next);
				if (next.Target.mDestroyed) continue;
				if (!Messages.Send(next.Target, next.Method, null, false))
					Debug.Log("Trying to Invoke method: " + next.Target.GetType().Name + "." + next.Method + " couldn't be called.");
			}
		}

		// ---------------- Destroy ----------------

		internal static void RequestDestroy(Object obj)
		{
			if (obj.mDestroyed) return;
			if (obj is Transform) { Debug.Log("Destroying the transform component is not allowed."); return; }
			if (!sPendingDestroy.Contains(obj)) sPendingDestroy.Add(obj);
		}

		static void ProcessDestroys()
		{
			while (sPendingDestroy.Count > 0)
			{
				List<Object> list = sPendingDestroy;
				sPendingDestroy = new List<Object>();
				foreach (Object o in list) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o.mDestroyed) return;
			if (o is GameObject go)
			{
				if ((object)go.mTransform.mParent != null) go.mTransform.SetParentRaw(null);
				DestroyTree(go);
			}
			else if (o is Component c)
			{
				DestroyComponent(c);
				c.mGameObject.mComponents.Remove(c);
			}
			else
			{
				o.mDestroyed = true;
			}
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.mComponents.ToArray()) DestroyComponent(c);
			foreach (Transform child in go.mTransform.mChildren.ToArray()) DestroyTree(child.mGameObject);
			go.mDestroyed = true;
			go.mTransform.mChildren.Clear();
			sObjects.Remove(go);
		}

		static void DestroyComponent(Component c)
		{
			if (c.mDestroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null && mb.mAwoken)
			{
				if (mb.mEnabledState)
				{
					mb.mEnabledState = false;
					Messages.Send(mb, "OnDisable", null, false);
				}
				Messages.Send(mb, "OnDestroy", null, false);
			}
			c.mDestroyed = true;
			sComponentsDirty = true;
			if ((object)mb != null) sInvokes.RemoveAll(p => ReferenceEquals(p.Target, mb));
		}

		// ---------------- scenes ----------------

		internal static void RequestLoadScene(string name)
		{
			sPendingScene = name;
		}

		/// <summary>Destroys every scene root not kept by DontDestroyOnLoad (OnDestroy sent), then builds the scene.</summary>
		static void DoLoadScene()
		{
			string name = sPendingScene;
			sPendingScene = null;
			Action build;
			if (!sScenes.TryGetValue(name, out build))
			{
				Debug.Log("Scene '" + name + "' couldn't be loaded because it has not been registered.");
				return;
			}
			ProcessDestroys();
			foreach (GameObject go in sObjects.ToArray())
			{
				if (go.mDestroyed || (object)go.mTransform.mParent != null) continue;
				if (go.mPrefabRoot || go.mKeepOnLoad) continue;
				DestroyNow(go);
			}
			BuildScene(build);
		}
	}
}

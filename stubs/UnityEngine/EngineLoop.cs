// Stand-in for the Unity engine: the entry through which a host drives frames, and the scene's bookkeeping
// (objects, life-cycle messages, coroutines, invokes, destroys, level loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Drives the imitated engine. Tick advances Time, then sends Start, Update, engine-part
	/// updates, invokes, coroutines, a second Start pass, LateUpdate, end-of-frame coroutines, due
	/// destroys and queued level loads, in that order. Scene objects and assets are kept in
	/// separate lists. Objects made while assetDepth is above zero are assets and get no messages.
	/// While buildDepth is above zero, Awake and OnEnable are held back until Awaken. Delayed
	/// destroys and invokes fall due by Time.time, and level loads wait for the end of a frame, so
	/// none of them happens unless a host calls Tick.
	/// </summary>
	public static class EngineLoop
	{
		static readonly List<GameObject> sceneObjects = new List<GameObject>();
		static readonly List<Object> assets = new List<Object>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly List<LevelRequest> pendingLevels = new List<LevelRequest>();
		static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();

		// While above zero, new GameObjects are assets (prefabs): not in the scene, no messages.
		internal static int assetDepth;
		// While above zero, components added to scene objects wait for Awaken before their messages.
		internal static int buildDepth;

		class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public float at;
			public float repeat;
		}

		class LevelRequest
		{
			public string name;
			public int index;
			public bool additive;
			public AsyncOperation operation;
		}

		/// <summary>Raised when the code loads a level: (level name, level index). The host creates that scene's objects here.</summary>
		public static event Action<string, int> SceneLoadRequested;

		/// <summary>Scene names by build index, set by the host so LoadLevel(int) and LoadLevel(string) agree.</summary>
		public static string[] SceneNames { get; set; } = new string[0];

		/// <summary>Whether the level being loaded in SceneLoadRequested is added to the scene (LoadLevelAdditive).</summary>
		public static bool LoadingAdditive { get; private set; }

		#region Frame

		/// <summary>Runs one frame that lasts the given seconds of real time.</summary>
		public static void Tick(float seconds)
		{
			if (seconds < 0f)
				seconds = 0f;
			Time.frameCount++;
			Time.unscaledDeltaTime = seconds;
			Time.unscaledTime += seconds;
			Time.realtimeSinceStartup += seconds;
			// Scaled time is clamped before scaling. For example, a 1-second tick with
			// maximumDeltaTime 0.25 and timeScale 2 adds 1 to unscaledTime but 0.5 to time.
			float dt = Math.Min(seconds, Time.maximumDeltaTime) * Time.timeScale;
			Time.deltaTime = dt;
			Time.time += dt;

			RunStarts();
			foreach (MonoBehaviour mb in LiveBehaviours())
			{
				if (mb.started && mb.isActiveAndEnabled)
					Messages.Send(mb, "Update", null);
			}
			foreach (GameObject go in sceneObjects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy)
					continue;
				foreach (Component c in go.ComponentList())
				{
					Behaviour b = c as Behaviour;
					if (!(c is MonoBehaviour) && !c.destroyed && (b == null || b.enabled))
						c.FrameUpdate();
				}
			}
			RunInvokes();
			RunRoutines(false);
			RunStarts();
			foreach (MonoBehaviour mb in LiveBehaviours())
			{
				if (mb.started && mb.isActiveAndEnabled)
					Messages.Send(mb, "LateUpdate", null);
			}
			RunRoutines(true);
			RunDestroys();
			RunLevelLoads();
		}

		/// <summary>Destroys every scene object and starts the clock again, for a host that runs more than one session.</summary>
		public static void Reset()
		{
			foreach (GameObject root in GetRootObjects())
				DestroyGameObject(root);
			routines.Clear();
			invokes.Clear();
			pendingDestroys.Clear();
			pendingLevels.Clear();
			Time.time = 0f;
			Time.deltaTime = 0f;
			Time.unscaledTime = 0f;
			Time.unscaledDeltaTime = 0f;
			Time.realtimeSinceStartup = 0f;
			Time.frameCount = 0;
			Time.levelLoadTime = 0f;
			Time.timeScale = 1f;
			Application.loadedLevel = 0;
			Application.loadedLevelName = string.Empty;
		}

		/// <summary>Runs frames of the given length until the count is reached.</summary>
		public static void Run(int frames, float secondsPerFrame)
		{
			for (int i = 0; i < frames; i++)
				Tick(secondsPerFrame);
		}

		static void RunStarts()
		{
			// Scripts created inside another script's Start get their own Start in a later pass of
			// the same call. After ten passes the rest wait for the next RunStarts.
			for (int pass = 0; pass < 10; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in LiveBehaviours())
				{
					if (mb.awoken && !mb.started && mb.isActiveAndEnabled)
					{
						mb.started = true;
						any = true;
						Messages.Send(mb, "Start", null);
					}
				}
				if (!any)
					break;
			}
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in sceneObjects.ToArray())
			{
				if (go.destroyed)
					continue;
				foreach (Component c in go.components)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.destroyed)
						list.Add(mb);
				}
			}
			return list;
		}

		#endregion

		#region Registry

		internal static void Register(GameObject go)
		{
			if (assetDepth > 0)
			{
				go.isAsset = true;
				assets.Add(go);
			}
			else
			{
				sceneObjects.Add(go);
			}
		}

		internal static void RegisterAsset(Object o)
		{
			assets.Add(o);
		}

		internal static void UnregisterAsset(Object o)
		{
			assets.Remove(o);
		}

		internal static List<GameObject> AllGameObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in sceneObjects)
			{
				if (!go.destroyed)
					list.Add(go);
			}
			return list;
		}

		/// <summary>The root objects of the scene now.</summary>
		public static GameObject[] GetRootObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in AllGameObjects())
			{
				if (ReferenceEquals(go.transform.parent, null))
					list.Add(go);
			}
			return list.ToArray();
		}

		internal static List<Object> FindAll(Type type, bool includeInactive)
		{
			List<Object> found = new List<Object>();
			if (type == null)
				return found;
			if (typeof(GameObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type) || type.IsInterface)
			{
				foreach (GameObject go in AllGameObjects())
				{
					if (!includeInactive && !go.activeInHierarchy)
						continue;
					if (type.IsInstanceOfType(go))
						found.Add(go);
					foreach (Component c in go.components)
					{
						if (!c.destroyed && type.IsInstanceOfType(c))
							found.Add(c);
					}
				}
			}
			foreach (Object o in assets.ToArray())
			{
				if (o.destroyed || !type.IsInstanceOfType(o))
					continue;
				if (o is GameObject && !includeInactive)
					continue;
				found.Add(o);
			}
			return found;
		}

		/// <summary>A class by its name, looked up across the loaded assemblies (the game's scripts first).</summary>
		public static Type FindType(string className)
		{
			if (string.IsNullOrEmpty(className))
				return null;
			Type found;
			if (typesByName.TryGetValue(className, out found))
				return found;
			List<Assembly> order = new List<Assembly>();
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				string an = a.GetName().Name;
				if (an.StartsWith("System") || an.StartsWith("Microsoft") || an == "mscorlib" || an == "netstandard" || a.IsDynamic)
					continue;
				if (an == "Assembly-CSharp")
					order.Insert(0, a);
				else
					order.Add(a);
			}
			foreach (Assembly a in order)
			{
				Type[] types;
				try
				{
					types = a.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type candidate in types)
				{
					if (candidate != null && !candidate.IsNested && (candidate.Name == className || candidate.FullName == className))
					{
						found = candidate;
						break;
					}
				}
				if (found != null)
					break;
			}
			// Caches misses as null too. The static constructor clears the cache whenever an
			// assembly loads, so a class loaded later can still be found.
			typesByName[className] = found;
			return found;
		}

		static EngineLoop()
		{
			AppDomain.CurrentDomain.AssemblyLoad += (sender, e) => typesByName.Clear();
		}

		#endregion

		#region Life cycle

		internal static void ComponentAdded(Component c)
		{
			GameObject go = c.gameObject;
			if (go.isAsset || buildDepth > 0)
				return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && go.activeInHierarchy)
				Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Messages.Send(mb, "Awake", null);
			}
			if (!mb.destroyed && mb.enabledFlag && !mb.enabledCalled && mb.gameObject.activeInHierarchy)
			{
				mb.enabledCalled = true;
				Messages.Send(mb, "OnEnable", null);
			}
		}

		static void Sleep(MonoBehaviour mb)
		{
			if (mb.enabledCalled)
			{
				mb.enabledCalled = false;
				Messages.Send(mb, "OnDisable", null);
			}
		}

		/// <summary>Sends Awake and OnEnable to the scripts of a hierarchy built with messages held back.</summary>
		public static void Awaken(GameObject root)
		{
			if (ReferenceEquals(root, null) || root.isAsset || root.destroyed || !root.activeInHierarchy)
				return;
			ActiveChanged(root, true);
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (go.isAsset || buildDepth > 0)
				return;
			List<GameObject> subtree = new List<GameObject>();
			Collect(go, subtree);
			foreach (GameObject g in subtree)
			{
				if (g.destroyed || g.activeInHierarchy != nowActive)
					continue;
				foreach (Component c in g.ComponentList())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed)
						continue;
					if (nowActive)
					{
						Wake(mb);
					}
					else
					{
						Sleep(mb);
						StopAllRoutines(mb);
					}
				}
			}
		}

		internal static void EnabledChanged(Behaviour b, bool value)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || mb.destroyed || mb.gameObject.isAsset || buildDepth > 0 || !mb.gameObject.activeInHierarchy)
				return;
			if (value)
				Wake(mb);
			else
				Sleep(mb);
		}

		static void Collect(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.transform.ChildList())
				Collect(child.gameObject, into);
		}

		#endregion

		#region Destroy

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (obj.destroyPending && delay > 0f)
				return;
			obj.destroyPending = true;
			pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
		}

		static void RunDestroys()
		{
			for (int pass = 0; pass < 10 && pendingDestroys.Count > 0; pass++)
			{
				bool any = false;
				foreach (KeyValuePair<Object, float> p in pendingDestroys.ToArray())
				{
					if (p.Value > Time.time)
						continue;
					pendingDestroys.Remove(p);
					any = true;
					if (!p.Key.destroyed)
						p.Key.DestroyNow();
				}
				if (!any)
					break;
			}
		}

		internal static void DestroyGameObject(GameObject go)
		{
			if (go.destroyed)
				return;
			List<GameObject> subtree = new List<GameObject>();
			Collect(go, subtree);
			if (!go.isAsset)
			{
				foreach (GameObject g in subtree)
				{
					foreach (Component c in g.ComponentList())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && !mb.destroyed)
							Sleep(mb);
					}
				}
				foreach (GameObject g in subtree)
				{
					foreach (Component c in g.ComponentList())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && !mb.destroyed && mb.awoken)
							Messages.Send(mb, "OnDestroy", null);
					}
				}
			}
			foreach (GameObject g in subtree)
			{
				foreach (Component c in g.ComponentList())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null)
					{
						StopAllRoutines(mb);
						CancelInvokes(mb, null);
					}
					c.destroyed = true;
				}
				g.destroyed = true;
			}
			sceneObjects.RemoveAll(g => g.destroyed);
			assets.RemoveAll(o => o is GameObject && ((GameObject)o).destroyed);
			go.transform.DropParent();
		}

		internal static void DestroyComponent(Component c)
		{
			if (c.destroyed)
				return;
			if (c is Transform)
			{
				Debug.LogError("Destroying a Transform is not allowed; destroy the GameObject instead.");
				return;
			}
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !c.gameObject.isAsset)
			{
				Sleep(mb);
				if (mb.awoken)
					Messages.Send(mb, "OnDestroy", null);
				StopAllRoutines(mb);
				CancelInvokes(mb, null);
			}
			c.destroyed = true;
			c.gameObject.RemoveComponent(c);
		}

		#endregion

		#region Coroutines

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.root = routine;
			c.methodName = methodName;
			c.stack.Push(routine);
			routines.Add(c);
			Step(c);
			return c;
		}

		static void Finish(Coroutine c)
		{
			c.finished = true;
			c.stack.Clear();
			routines.Remove(c);
		}

		static void Step(Coroutine c)
		{
			c.waitUntil = -1f;
			c.waitFrameEnd = false;
			c.waitObject = null;
			c.resumeFrame = 0;
			int guard = 0;
			while (!c.finished)
			{
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
				{
					Finish(c);
					return;
				}
				if (c.stack.Count == 0)
				{
					Finish(c);
					return;
				}
				// A routine that goes through 100000 steps without waiting is stopped with an
				// error, where Unity would keep running it inside the frame.
				if (++guard > 100000)
				{
					Debug.LogError("Coroutine " + c.methodName + " on " + c.owner.name + " does not yield; stopped.");
					Finish(c);
					return;
				}
				IEnumerator top = c.stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e, c.owner);
					Finish(c);
					return;
				}
				if (c.finished)
					return;
				if (!moved)
				{
					c.stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y == null)
				{
					c.resumeFrame = Time.frameCount + 1;
					return;
				}
				WaitForSeconds wfs = y as WaitForSeconds;
				if (wfs != null)
				{
					c.waitUntil = Time.time + wfs.seconds;
					c.resumeFrame = Time.frameCount + 1;
					return;
				}
				if (y is WaitForEndOfFrame)
				{
					c.waitFrameEnd = true;
					return;
				}
				if (y is Coroutine || y is AsyncOperation || y is WWW)
				{
					c.waitObject = y;
					if (!Ready(c))
						return;
					c.waitObject = null;
					continue;
				}
				IEnumerator nested = y as IEnumerator;
				if (nested != null)
				{
					c.stack.Push(nested);
					continue;
				}
				c.resumeFrame = Time.frameCount + 1;
				return;
			}
		}

		static bool Ready(Coroutine c)
		{
			if (c.waitObject != null)
			{
				Coroutine other = c.waitObject as Coroutine;
				if (other != null)
					return other.finished;
				AsyncOperation op = c.waitObject as AsyncOperation;
				if (op != null)
					return op.isDone;
				WWW www = c.waitObject as WWW;
				if (www != null)
					return www.isDone;
				return true;
			}
			if (Time.frameCount < c.resumeFrame)
				return false;
			if (c.waitUntil >= 0f && Time.time < c.waitUntil)
				return false;
			return true;
		}

		static void RunRoutines(bool frameEnd)
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.finished)
					continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
				{
					Finish(c);
					continue;
				}
				if (frameEnd)
				{
					if (c.waitFrameEnd)
						Step(c);
					continue;
				}
				if (!c.waitFrameEnd && Ready(c))
					Step(c);
			}
		}

		internal static void StopRoutines(MonoBehaviour owner, IEnumerator routine, Coroutine handle, string methodName)
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (!ReferenceEquals(c.owner, owner))
					continue;
				if ((routine != null && ReferenceEquals(c.root, routine)) || (handle != null && ReferenceEquals(c, handle)) || (methodName != null && c.methodName == methodName))
					Finish(c);
			}
		}

		internal static void StopAllRoutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (ReferenceEquals(c.owner, owner))
					Finish(c);
			}
		}

		#endregion

		#region Invoke

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			if (owner.destroyed)
				return;
			InvokeEntry e = new InvokeEntry();
			e.owner = owner;
			e.method = method;
			e.at = Time.time + Math.Max(0f, delay);
			e.repeat = repeat;
			invokes.Add(e);
		}

		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(e => ReferenceEquals(e.owner, owner) && (method == null || e.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return invokes.Exists(e => ReferenceEquals(e.owner, owner) && (method == null || e.method == method));
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (!invokes.Contains(e))
					continue;
				if (e.owner.destroyed)
				{
					invokes.Remove(e);
					continue;
				}
				if (e.at > Time.time || !e.owner.gameObject.activeInHierarchy)
					continue;
				if (e.repeat > 0f)
					e.at += e.repeat;
				else
					invokes.Remove(e);
				Messages.Send(e.owner, e.method, null);
			}
		}

		#endregion

		#region Levels

		internal static AsyncOperation RequestLevel(string name, int index, bool additive)
		{
			LevelRequest r = new LevelRequest();
			if (name == null)
			{
				r.index = index;
				// An index outside SceneNames still loads, with its digits as the name (index 7
				// gives "7"), where Unity refuses a level that is not in the build. A name not in
				// SceneNames gets index -1.
				r.name = index >= 0 && index < SceneNames.Length ? SceneNames[index] : index.ToString();
			}
			else
			{
				r.name = name;
				r.index = Array.IndexOf(SceneNames, name);
			}
			r.additive = additive;
			r.operation = new AsyncOperation();
			pendingLevels.Add(r);
			return r.operation;
		}

		static void RunLevelLoads()
		{
			while (pendingLevels.Count > 0)
			{
				LevelRequest r = pendingLevels[0];
				pendingLevels.RemoveAt(0);
				if (!r.additive)
				{
					foreach (GameObject root in GetRootObjects())
					{
						if (!root.keepOnLoad && !root.destroyed)
							DestroyGameObject(root);
					}
					Application.loadedLevel = r.index;
					Application.loadedLevelName = r.name;
					Time.levelLoadTime = Time.time;
				}
				LoadingAdditive = r.additive;
				Action<string, int> handler = SceneLoadRequested;
				if (handler != null)
					handler(r.name, r.index);
				LoadingAdditive = false;
				r.operation.Complete();
				if (!r.additive)
				{
					foreach (MonoBehaviour mb in LiveBehaviours())
					{
						if (mb.isActiveAndEnabled)
							Messages.Send(mb, "OnLevelWasLoaded", r.index);
					}
				}
			}
		}

		/// <summary>True while a level load waits for the end of the frame.</summary>
		public static bool LevelLoadPending
		{
			get { return pendingLevels.Count > 0; }
		}

		#endregion

		/// <summary>Sends a message (for example OnApplicationPause or OnApplicationQuit) to every active script.</summary>
		public static void SendToAll(string methodName, object value)
		{
			foreach (MonoBehaviour mb in LiveBehaviours())
			{
				if (mb.isActiveAndEnabled)
					Messages.Send(mb, methodName, value);
			}
		}

		#region Building

		/// <summary>
		/// Creates a blank object in the scene as a missing prefab loads: named after className, carrying
		/// that script (when a class of that name exists) and blank children for its serialized references.
		/// Awake and OnEnable run once it is built.
		/// </summary>
		public static GameObject CreateSceneObject(string className)
		{
			return Placeholders.BuildInScene(className, FindType(className));
		}

		#endregion
	}
}

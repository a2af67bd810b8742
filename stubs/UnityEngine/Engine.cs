// Stand-in for the Unity engine's player loop (not a Unity class): the host drives it frame by frame.
// Fixed 1/60 s frames with no real-time waiting; Awake, Start, FixedUpdate and physics, Update,
// coroutines, LateUpdate, then destruction and scene loading at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static int deferWake, frameCount;
		internal static float time, fixedTime;
		static List<Object> destroyQueue = new List<Object>();
		static string levelToLoad;

		/// <summary>Builds the named scene's objects: set by the host.</summary>
		public static Action<string> sceneBuilder;
		/// <summary>Returns the prefab or asset declared for a Resources path, or null: set by the host.</summary>
		public static Func<string, Object> resourceProvider;
		/// <summary>Called by Application.Quit.</summary>
		public static Action quitHandler;
		public static string loadedLevelName = "";

		/// <summary>Every live object, in creation order.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		/// <summary>An object's components, its transform first.</summary>
		public static Component[] Components(GameObject g) { return g.components.ToArray(); }

		/// <summary>A prefab root: not in the scene, its scripts asleep until it is instantiated.</summary>
		public static GameObject CreateAsset(string name)
		{
			GameObject go = new GameObject(name);
			go.isAsset = true;
			return go;
		}

		/// <summary>Builds a scene as Unity loads one: every object first, then the Awake calls.</summary>
		public static void LoadScene(string name)
		{
			loadedLevelName = name;
			deferWake++;
			try { if (sceneBuilder != null) sceneBuilder(name); }
			finally { deferWake--; }
			foreach (GameObject g in objects.ToArray()) g.AfterActivation();
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (b.awoken || !b.gameObject.activeInHierarchy) return;
			// While a scene or a clone is being built, the Awake calls wait until it is whole.
			if (deferWake > 0) return;
			b.awoken = true;
			Call(b, "Awake");
		}

		internal static void Deactivated(GameObject g)
		{
			// Coroutines stop when their object is deactivated, as in Unity.
			foreach (Component c in g.components) if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
			foreach (Transform child in g.transform.children) Deactivated(child.gameObject);
		}

		/// <summary>Runs one frame.</summary>
		public static void Step()
		{
			frameCount++;
			float dt = FrameTime * Time.timeScale;
			time += dt;
			Time.realtime += FrameTime;
			Time.deltaTime = dt;

			foreach (MonoBehaviour b in Behaviours()) StartIfNeeded(b);

			// Fixed steps in scaled time; a time scale of 0 freezes physics.
			while (fixedTime + Time.fixedDeltaTime <= time)
			{
				fixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (MonoBehaviour b in Behaviours()) Call(b, "FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = dt;

			foreach (MonoBehaviour b in Behaviours()) { StartIfNeeded(b); Call(b, "Update"); }
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null) continue;
					foreach (Coroutine co in b.coroutines.ToArray()) if (co.lastFrame != frameCount) Resume(co);
					b.coroutines.RemoveAll(x => x.done);
				}
			foreach (MonoBehaviour b in Behaviours()) Call(b, "LateUpdate");
			EndOfFrame();
			Input.NextFrame();
		}

		/// <summary>Sends OnApplicationPause to every active script.</summary>
		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour b in Behaviours()) Call(b, "OnApplicationPause", paused);
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
					{
						MonoBehaviour b = c as MonoBehaviour;
						if (b != null && b.awoken && b.enabled) list.Add(b);
					}
			return list;
		}

		static void StartIfNeeded(MonoBehaviour b)
		{
			if (b.started || b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) return;
			b.started = true;
			MethodInfo m = FindMethod(b.GetType(), "Start");
			if (m == null) return;
			object r = Invoke(b, m, null);
			if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
		}

		internal static void Resume(Coroutine c)
		{
			if (c.done) return;
			object w = c.waitFor;
			if (w is WaitForSeconds && time < ((WaitForSeconds)w).seconds) return;
			if (w is Coroutine && !((Coroutine)w).done) return;
			c.lastFrame = frameCount;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Report(c.owner, e); more = false; }
			if (!more) { c.done = true; return; }
			w = c.routine.Current;
			// A WaitForSeconds is turned into the scaled time at which it ends.
			if (w is WaitForSeconds) w = new WaitForSeconds(time + ((WaitForSeconds)w).seconds);
			c.waitFor = w;
		}

		internal static void Destroy(Object obj)
		{
			if (!ReferenceEquals(obj, null) && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
		}

		static void EndOfFrame()
		{
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (o is GameObject) DestroyTree((GameObject)o);
				else if (o is Component && !o.destroyed) { ((Component)o).gameObject.components.Remove((Component)o); Kill(o); }
				else o.destroyed = true;
			}
			if (levelToLoad != null)
			{
				string name = levelToLoad;
				levelToLoad = null;
				foreach (GameObject g in objects.ToArray())
				{
					Transform root = g.transform.root;
					if (!g.destroyed && root == g.transform && !g.keepOnLoad && !g.isAsset) DestroyTree(g);
				}
				LoadScene(name);
			}
		}

		static void DestroyTree(GameObject g)
		{
			if (g.destroyed) return;
			foreach (Transform child in g.transform.children.ToArray()) DestroyTree(child.gameObject);
			foreach (Component c in g.components.ToArray()) Kill(c);
			if (g.transform.m_parent != null) g.transform.m_parent.children.Remove(g.transform);
			g.destroyed = true;
			objects.Remove(g);
		}

		static void Kill(Object c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				b.StopAllCoroutines();
				if (b.awoken) Call(b, "OnDestroy");
			}
			c.destroyed = true;
		}

		internal static void LoadLevel(string name) { levelToLoad = name; }

		/// <summary>Finds a script's method by name, the most derived declaration first, any visibility.</summary>
		internal static MethodInfo FindMethod(Type t, string name)
		{
			for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name) return m;
			return null;
		}

		internal static void Call(MonoBehaviour b, string name, params object[] args)
		{
			if (b.destroyed) return;
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null) return;
			object r = Invoke(b, m, m.GetParameters().Length == 0 ? null : args);
			if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
		}

		static object Invoke(MonoBehaviour b, MethodInfo m, object[] args)
		{
			try { return m.Invoke(b, args); }
			catch (TargetInvocationException e) { Report(b, e.InnerException); return null; }
		}

		// As in Unity, an exception in a script is logged and the frame goes on.
		// The same error again in a row is printed once.
		static string lastError;
		static void Report(MonoBehaviour b, Exception e)
		{
			string error = b.GetType().Name + ": " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace;
			if (error != lastError) Debug.LogError(error);
			lastError = error;
		}
	}
}

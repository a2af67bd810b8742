using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>What the rule tests share: a fresh saved-data file and an empty engine per test, objects built in place, and a restart of the game's code.</summary>
static class Kit
{
	static bool hostStarted;

	/// <summary>An empty PlayerPrefs file, no objects, normal time.</summary>
	public static void Fresh()
	{
		if (Path.GetFileName(PlayerPrefs.path).StartsWith("rule-prefs-")) File.Delete(PlayerPrefs.path);
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "rule-prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		PlayerPrefs.Reload();
		foreach (GameObject g in Engine.Objects)
			if (g.transform.parent == null) Object.Destroy(g);
		Time.timeScale = 1;
		Engine.Step();
	}

	/// <summary>Lets the host install its scene and prefab table in the engine: the host started with no commands.</summary>
	public static void HostTable()
	{
		if (hostStarted) return;
		hostStarted = true;
		Fresh();
		TextReader input = Console.In;
		TextWriter output = Console.Out;
		Console.SetIn(new StringReader(""));
		Console.SetOut(TextWriter.Null);
		try { Program.Main(new string[0]); }
		finally { Console.SetIn(input); Console.SetOut(output); }
	}

	/// <summary>An object with script T, its empty inspector fields filled with blank parts.</summary>
	public static T Make<T>(string name, Component parent = null) where T : Component
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		T s = g.AddComponent<T>();
		Fill(s);
		return s;
	}

	/// <summary>Fills each empty engine-typed field: a child holding that part (a GameObject gets a GUITexture and a Renderer, a button a GUITexture).</summary>
	public static void Fill(Component s)
	{
		foreach (FieldInfo f in s.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			Type t = f.FieldType;
			bool part = t == typeof(GameObject) || t == typeof(MyButton) || typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(Object).Assembly;
			if (!part || (Object)f.GetValue(s) != null) continue;
			GameObject g = new GameObject(f.Name);
			g.transform.parent = s.transform;
			if (t == typeof(GameObject)) { g.AddComponent<GUITexture>(); g.AddComponent<Renderer>(); f.SetValue(s, g); continue; }
			if (t == typeof(MyButton)) g.AddComponent<GUITexture>();
			f.SetValue(s, t == typeof(Transform) ? (object)g.transform : g.AddComponent(t));
		}
	}

	/// <summary>The game's code loaded afresh, as at a restart, reading the saved-data file again.</summary>
	public static Type Restarted(string type)
	{
		PlayerPrefs.Reload();
		AssemblyLoadContext context = new AssemblyLoadContext("restart", true);
		return context.LoadFromAssemblyPath(typeof(GameData).Assembly.Location).GetType(type);
	}

	public static object Call(Type t, string method, params object[] args)
	{
		return t.GetMethod(method).Invoke(null, args);
	}
}

/// <summary>Runs PlayerMove.MoveUpdate each frame, as GameLogic.Update does.</summary>
class MoveDriver : MonoBehaviour
{
	void Update() { PlayerMove.MoveUpdate(); }
}

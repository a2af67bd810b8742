using System;
using System.IO;
using System.Runtime.Loader;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>What the rule tests share: a fresh saved-data file and an empty engine per test, the host's table, and a restart of the game's code.</summary>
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
